/*
 * Exposes the scene's UI root through Instance and hides that root via UIManage.HideScene when
 * BtnClose is clicked.
 */
using UnityEngine;

public class SceneUIRootManager : MonoBehaviour {
    public GameObject BtnClose;

    public static SceneUIRootManager _instance;

    public static SceneUIRootManager Instance { get { return _instance; } }


	void Awake () {
	    // Each Awake overwrites the reference, so the most recently awakened root wins.
	    _instance = this;
	}

	
	void Start ()
	{
	    if (BtnClose != null)
	    {
            UIEventListener.Get(BtnClose).onClick=this.OnBtnCloseClick;
	    }
	
	}

    private void OnBtnCloseClick(GameObject go)
    {
        Log.Debug("OnBtnCloseClick");
        UIManage.Instance.HideScene(gameObject);

    }

    void Update () {
	
	}
}
