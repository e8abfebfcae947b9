/*
 * Connects the game to native iOS functions. A purchase runs in steps: RequestBuy registers the
 * product with applepayhp.aspx, and ReqFinish then calls the native BuyPro. The native side
 * reports back through IOSIAPCallBack, which saves a successful receipt to PlayerPrefs and has
 * StartPay post it base64-encoded. HttpFinish clears the saved receipt and shows the server
 * message once the reply code is 0. AppRun tries to open another app by URL scheme and opens a web
 * page instead when that fails.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Text;
using System;
using LitJson;
using System.Collections.Generic;

public class UnityIOSBridge : MonoBehaviour
{

    private static UnityIOSBridge _instance;
    public static UnityIOSBridge Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        // Every Awake overwrites the instance, so Instance returns whichever bridge woke last.
        _instance = this;
    }


    /// <summary>
    /// __Internal binds these declarations to native functions linked into the iOS player itself.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "c_ctest")]
    private static extern void c_ctest();

    [DllImport("__Internal", EntryPoint = "OpenApp")]
    private static extern bool OpenApp(string appURL);

    [DllImport("__Internal", EntryPoint = "CanPurchase")]
    private static extern bool CanPurchase();

    [DllImport("__Internal", EntryPoint = "BuyPro")]
    private static extern void BuyPro(string prodnum);

    private void onSdrClick(GameObject go)
    {
		string appURL = "com.examplestudio.cardapp://com.examplestudio.cardapp?username=demo_user&password=PASSWORD_PLACEHOLDER";
		string url = "http://www.gamestudio.example/download/sqg.html";
		AppRun(appURL, url);
    }

    private void onLandLordClick(GameObject go)
    {
		string appURL = "com.examplestudio.lordland://com.examplestudio.lordland?username=demo_user&password=PASSWORD_PLACEHOLDER";
		string url = "http://www.gamestudio.example/download/landlord.html";
		AppRun(appURL, url);
    }

    private void AppRun(string appURL, string url)
    { 
		Debug.Log("AppRun");
		c_ctest();
		// When OpenApp returns false, the fallback page is opened with Application.OpenURL.
		bool b = OpenApp(appURL);
 
		if(!b){
			Application.OpenURL(url);
		}

    }

    private void Callback(string str)
    {
		Debug.Log("---------------Callback---------------");
		Debug.Log(str);
    }

    /// <summary>
    /// Static, so the product number survives until ReqFinish passes it to BuyPro. A second
    /// RequestBuy before the reply arrives overwrites it.
    /// </summary>
    private static string product = string.Empty;
    //购买请求
    public void RequestBuy(string productID)
    {
        product = productID;

        string url = Define.Web_server + "/webservice/applepayhp.aspx";
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("userid", DataManager.Instance.UserData.userID.ToString());
        // The server and BuyPro both get "100" followed by the number from ShopItem, so 3 becomes
        // 1003.
        dic.Add("ProductID", "100" + product);
        HttpManage.Instance.Get(url, dic, ReqFinish);
    }

    //回调
    private void IOSIAPCallBack(string msg)
    {
        Debug.Log("IOSIAPCallBack:" + msg);

        #region 购买失败
        // Matching is by substring: any occurrence of error, failed or cancelled ends handling
        // without saving or posting.
        if (msg.IndexOf("error") != -1 || msg.IndexOf("failed") != -1)
        {
            Debug.Log("IOSIAPCallBack:充值失败");
            return;
        }
        #endregion

        #region 购买取消
        if (msg.IndexOf("cancelled") != -1)
        {
            Debug.Log("IOSIAPCallBack:充值取消");
            return;
        }
        #endregion

        // The receipt is saved before posting, so it stays in PlayerPrefs unless the server
        // replies with code 0.
        AddMsg(msg);
        StartPay(msg);
    }

    public void StartPay(string msg)
    {
        Debug.Log("StartPay");
        byte[] bytes = Encoding.Default.GetBytes(msg);
        string str = Convert.ToBase64String(bytes);

        string url = Define.Web_server + "/webservice/applepayhp.aspx";
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("receipt", str);
        dic.Add("userid", DataManager.Instance.UserData.userID.ToString());
        dic.Add("GameName", "club");
        HttpManage.Instance.Post(url, dic, HttpFinish);
    }

    private void HttpFinish(bool success, string content)
    {
        Log.Debug(content);
        JsonData jd = JsonMapper.ToObject(content);
        if ((int)jd["code"] != 0)
        {
            return;
        }

        RemoveMsg();
        UIManage.Instance.ShowAlert(string.Empty, (string)jd["msg"], true, "确定", null);
    }

    private void ReqFinish(bool success, string content)
    {
        Log.Debug(content);
        JsonData jd = JsonMapper.ToObject(content);
        if ((int)jd["code"] != 0)
        {
            return;
        }

        BuyPro("100" + product);
    }

    private void AddMsg(string msg)
    {
        // Receipts form a stack in PlayerPrefs, with EndStartIndex as the top. From an unset
        // counter (0), the first receipt is saved as PayMsg1 and the counter becomes 1. RemoveMsg
        // empties the top key and lowers the counter by one.
        int index = PlayerPrefs.GetInt("EndStartIndex") + 1;
        string key = "PayMsg" + index;
        PlayerPrefs.SetInt("EndStartIndex", index);
        PlayerPrefs.SetString(key, msg);
    }

    private void RemoveMsg()
    {
        int index = PlayerPrefs.GetInt("EndStartIndex");
        string key = "PayMsg" + index;
        PlayerPrefs.SetString(key, string.Empty);

        PlayerPrefs.SetInt("EndStartIndex", index - 1);
    }
}
