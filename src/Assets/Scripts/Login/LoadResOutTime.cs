/*
 * Timeout panel opened by LoadResManager. SetText writes the given text into the errorNum object's
 * UILabel, and the exit button quits the application. The first instance created registers itself
 * as Instance.
 */
using UnityEngine;

public class LoadResOutTime : MonoBehaviour
{

    public GameObject btn_Exit;

    /// <summary>
    ///     错误编号
    /// </summary>
    public GameObject errorNum;


    private static LoadResOutTime _instance;
    public static LoadResOutTime Instance { get { return _instance; } }
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

	// Use this for initialization
	void Start ()
	{
	    if (btn_Exit != null)
	    {
            UIEventListener.Get(btn_Exit).onClick = callback;
	    }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetText(string error)
    {
        errorNum.GetComponent<UILabel>().text = error;
    }

    private void callback(GameObject bt)
    {
        Debug.Log("退出");
          Application.Quit();
    }
}
