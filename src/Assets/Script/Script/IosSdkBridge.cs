using UnityEngine;

//ios 文档 http://anysdk.com/docs/intergration/ios
public class AndsdkBridge : MonoBehaviour
{
    // Use this for initialization

    void Start()
    {
        Log.Debug("Anysdk Start");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Private methods taking one string can still be reached by name through Unity's SendMessage.
    /// </summary>
    void IAPExternalCall(string msg)
    {

    }
    //login 
    void UserExternalCall(string msg)
    {
    }
}
