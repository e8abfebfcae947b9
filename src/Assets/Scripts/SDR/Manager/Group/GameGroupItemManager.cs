using UnityEngine;

public class GameGroupItemManager : MonoBehaviour {
    public static GameGroupItemManager _instance;
    public int[] KindIDs;
    public static GameGroupItemManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Each Awake overwrites the static instance, so the most recently woken component is the one
    /// Instance returns.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


}
