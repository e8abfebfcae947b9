/*
 * 该类主要用于Unity与IOS适应平台之间的交互
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class IOSBridge : MonoBehaviour {

    // Use this for initialization
    void Start () 
	{
        // Setting name on the component renames its GameObject, so the bridge can be looked up
        // under that name, and DontDestroyOnLoad keeps it and these callbacks alive across scene
        // loads.
        this.name = "UnityIOSBridge";
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update () 
    {
    }


    /// <summary>
    /// 微信回调方法
    /// </summary>
    /// <param name="str"></param>
    public void WechatCallback(string str)
    {
        Debug.Log("-------------------------WechatCallback-------------------------");
        Debug.Log("str length=" + (str == null ? 0 : str.Length));

        // str is expected as key=value pairs joined by '&', where the exec key chooses the action
        // and, for login, the code key carries the value sent on to the server.
        Dictionary<string, string> args = ParseArgs(str);

        // The installed action is the one that tells the player WeChat is missing.
        if (args["exec"].Equals("installed"))
        {
            UIManage.Instance.ShowAlert("提示", "未安装微信，请安装微信后再使用微信登录", true, "确定");
        }
        else if (args["exec"].Equals("login"))
        {
            try
            {
                string apiUrl = Define.Web_server + "/webservice/weixinLogin.aspx";

                        Dictionary<string, string> parameter = new Dictionary<string, string>();
                        parameter.Add("code", args["code"]);
                        parameter.Add("game", "clubhuapai");  //接入平台的游戏添加此参数。
                        // The request finishes asynchronously in WechatLoginHttpFinish, so the
                        // catch here only covers errors raised before Get returns, such as a
                        // missing code key throwing KeyNotFoundException.
                        HttpManage.Instance.Get(apiUrl, parameter, WechatLoginHttpFinish);
            }
            catch(Exception e)
            {
                Debug.Log("微信登录，接口异常消息：" + e.Message);
                UIManage.Instance.ShowAlert("提示", "微信登录异常,请稍候再试！json Interence noVailded", true, "确定", null);
            }
        }
    }

    private void WechatLoginHttpFinish(bool success,string content)
    {
        Debug.Log("IOS微信登录：" + success);
        if (!success)
        {
            UIManage.Instance.ShowAlert("提示", "微信登录失败,请检查你的网络连接，稍候再试！www download error" + content, true, "确定", null);
            return;
        }

        try
        {
            JsonData data = JsonMapper.ToObject(content);

            // A code of 0 means the server resolved the login. The unionid then serves as both
            // username and password, and both are set before the message is sent, so anything that
            // reacts to it synchronously already sees them.
            if ((int)data["code"] == 0)
            {
                UIManage.Instance.ShowLoading(0);
                string unionid = (string)data["unionid"];
				Global.wechatHeadImgUrl=(string)data["headimgurl"];
                LoginManager.Instance.Username = unionid;
                LoginManager.Instance.Password = unionid;
                SocketManage.Instance.CloseSoket(SocketCode.LoginSever);
                MessageEvent.Instance.SendMessage("WeChat_Login_ConnetctSerevr", null);
                Global.isShowSystemM = true;  //微信登录的情况下   弹出系统公告
            }else{
				string code=data["code"].ToString();
            UIManage.Instance.ShowAlert("提示", "微信登录异常,请稍候再试！code!=0"+code+",unionid:"+(string)data["unionid"], true, "确定", null);
		}
        }
        catch(Exception ex)
        {
            Debug.Log("微信账号获取到，登录异常：" + ex.Message);
            UIManage.Instance.ShowAlert("提示", "微信登录异常，请稍候再试！json Explain Failed"+content, true, "确定", null);
        }

    }

    /// <summary>
    /// ios直接进入分享的房间回调
    /// </summary>
    /// <param name="str">房间号</param>
    public void Callback(string str)
    {
        try
        {
            Debug.Log("str = " + str);
            // Nothing is stored while a Game instance exists, so a shared room number that arrives
            // mid-game is dropped rather than kept.
            if (Game.Instance != null)
            {
                return;
            }
            // A non-numeric or out-of-range str throws FormatException or OverflowException, which
            // the catch below logs, while a null str converts to 0 without throwing.
            Global.TarRoomid = Convert.ToUInt32(str);
            Debug.Log("Global.TarRoomid = " + Global.TarRoomid);

            // If the group view does not exist yet, TarRoomid simply stays set in Global.
            if (GameGroupView.Instance != null)
            {
                Debug.Log("直接进入房间");
                GameGroupView.Instance.CheckJoinRoom();
            }

        }
        catch (Exception)
        {
            Debug.LogWarning("无法解析房间号：" + str);
            return;
        }
    }

    private Dictionary<string, string> ParseArgs(string strArgs)
    {
        Dictionary<string, string> args = null;

        // A string without any '&' returns null rather than an empty dictionary, so a lone
        // key=value pair is not parsed.
        if (strArgs.IndexOf("&") != -1)
        {
            args = new Dictionary<string, string>();

            string[] array_args = strArgs.Split('&');

            foreach (string temp in array_args)
            {
                // Pieces without '=' are skipped. For the rest, only the text between the first
                // and second '=' becomes the value, and a repeated key makes Add throw
                // ArgumentException.
                if (temp.IndexOf("=") != -1)
                {
                    string[] key_value = temp.Split('=');
                    args.Add(key_value[0], key_value[1]);
                }
            }

            List<string> keyList = new List<string>(args.Keys);
            foreach (string key in keyList)
            {
                Log.Debug("key=" + key);
            }
        }

        return args;
    }
}
