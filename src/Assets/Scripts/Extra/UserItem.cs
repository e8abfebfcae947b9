using UnityEngine;

public class UserItem : MonoBehaviour
{
    public UILabel UserID;
    public UILabel UserName;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The name comes first and the id second, the reverse of the field order.
    /// </summary>
    public void SetInfo(string name, string userid)
    {
        UserID.text = userid;
        UserName.text = name;
    }
}
