/*
 * Receives string callbacks from native code and turns them into game actions. A login callback is
 * parsed into key=value pairs, its code is sent to the web service, and the JSON reply logs the
 * player in. A room ID string starts a room join, and a pay result shows an alert. The object
 * persists across scene loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
 
public class AndroidBridge : MonoBehaviour
{

    public AndroidBridge()
    {

    }

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {

    }

  
    public void WechatCallback(string str)
    {
        Debug.Log("-------------------------WechatCallback-------------------------");
        Debug.Log("str="+str);
        Dictionary<string, string> UrlStr = ParseArgs(str);
        // The string must contain '&' and an exec key; otherwise ParseArgs returns null or this
        // lookup throws. For example, "exec=login&code=abc" gives exec "login" and code "abc".
        if (UrlStr["exec"].Equals("installed"))
        {
             UIManage.Instance.ShowAlert("提示", "未安装微信，请安装微信后再使用微信登录", true, "确定", null);
            return;
        }
        // Only exec "login" sends a request. Any other exec value falls through and nothing
        // happens.
        if (UrlStr["exec"].Equals("login"))
        {
            try
            {
                string strUrl = Define.Web_server + "/webservice/weixinLogin.aspx";


                Dictionary<string, string> Parms = new Dictionary<string, string>();
                Parms.Add("game", "clubhuapai");
                Parms.Add("code", UrlStr["code"]);

                // Sends the game name and login code. The reply is handled asynchronously in
                // WechatLoginHttpFinish.
                HttpManage.Instance.Get(strUrl, Parms, WechatLoginHttpFinish);



                // This string is only logged and has no effect on the request already sent.
                string strParms = string.Empty;
                bool FirstParms = true;
                if ((Parms != null) && (Parms.Count > 0))
                {
                    strParms += "?";
                    foreach (KeyValuePair<string, string> p in Parms)
                    {
                        if (FirstParms) FirstParms = false;
                        else strParms += "-";
                        strParms += p.Key + "=" + p.Value;
                    }
                }
                else
                {
                    strParms = string.Empty;
                }


                Log.Debug("get url:" + strUrl + strParms);
            }
            catch (System.Exception value)
            {
                Debug.Log("微信登录异常：" + value.Message);
                UIManage.Instance.ShowAlert("提示", "微信登录异常，请稍候再试！" + "json Interence noVailed", true, "确定", null);
            }
            return;
        }
    }
    /// <summary>
    /// 微信登录
    /// </summary>
    private void WechatLoginHttpFinish(bool success, string content)
    {
        Debug.Log("Android微信登录：" + success);
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "微信登录失败,请检查你的网络连接，稍候登录！" + "www download error:" + content, true, "确定", null);
            return;
        }

        try
        {
            JsonData jsonRev = JsonMapper.ToObject(content);
            // A code of 0 means success. The unionid becomes both username and password, and the
            // login socket is closed before the reconnect message is sent.
            if ((int)jsonRev["code"] == 0)
            { 
                //登陆成功
                UIManage.Instance.ShowLoading(10);
                string userName = (string)jsonRev["unionid"];
                Global.wechatHeadImgUrl = (string)jsonRev["headimgurl"];
                LoginManager.Instance.Username = userName;
				LoginManager.Instance.Password = userName;
                SocketManage.Instance.CloseSoket(SocketCode.LoginSever);
                MessageEvent.Instance.SendMessage("WeChat_Login_ConnetctSerevr", null);
				Global.isShowSystemM = true;
            }
            else
            {
                string errmsg = (string)jsonRev["code"];
                 UIManage.Instance.ShowAlert("提示", "微信登录异常，请稍候再试！" + "code:" + errmsg + ",unionid:" + (string)jsonRev["unionid"], true, "确定", null);
            }
        }
        catch (System.Exception value)
        {
            Debug.Log("微信账号获取到，登录异常：" + value.Message);
            UIManage.Instance.ShowAlert("提示", "微信登录异常，请稍候再试！" + "Json To Explain Failed：" + content, true, "确定", null);
        }
    }

    public void AndroidCallback(string str)
    {
        Debug.Log("c_join str = " + str);
        // Ignored while a Game instance exists, so a room ID is not taken in mid-game.
        if (Game.Instance != null)
        {
            return;
        }
 
        // str must be a decimal number that fits a uint, because Convert throws otherwise and
        // nothing here catches it.
        Global.TarRoomid = Convert.ToUInt32(str);
        Debug.Log("c_join Global.TarRoomid = " + Global.TarRoomid);
        // If no RoomOperateManager exists, the ID stays in Global.TarRoomid and no join starts.
        if (RoomOperateManager.Instance != null)
        {
             Debug.Log("c_join 直接进入房间");
            RoomOperateManager.Instance.CheckJoinRoom();
        } 
    }

    private Dictionary<string, string> ParseArgs(string strArgs)
    {
        Dictionary<string, string> dictionResult = null;
         
        // Without '&' the result is null, even for a single "key=value". Pieces without '=' are
        // skipped, text after a second '=' is dropped, and a repeated key makes Add throw.
        if (strArgs.IndexOf("&") != -1)//存在&，说明有参数
        {
            dictionResult = new Dictionary<string, string>();
            string[] Arrayresult = strArgs.Split('&');
            foreach (string s in Arrayresult)
            {
                if (s.IndexOf("=") != -1)
                {
                    string[] Strval = s.Split('=');
                    dictionResult.Add(Strval[0], Strval[1]);
                }
            }
            List<string> lstKeys = new List<string>(dictionResult.Keys);
            foreach (string strKey in lstKeys)
            {
                Log.Debug("key=" + strKey + ",value=" + dictionResult[strKey]);
            }
        }
        return dictionResult;
    }


    public void WechatPayCallback(string str)
    {
        // Only the exact string "OK" shows an alert. Other results are ignored.
        if (str == "OK")
        {
             UIManage.Instance.ShowAlert(string.Empty, "支付成功!", true, "确定", null);
        }

    }
  
}
