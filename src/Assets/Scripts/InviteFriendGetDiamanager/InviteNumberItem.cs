/*
 * Shows the player's own invite code and lets them share it or bind someone else's. The code is
 * the numeric user id written in base 34 using the X34 table. Binding reverses that conversion and
 * sends the id with a B suffix to the invite web service. Start also fetches the reward amounts
 * from a text file on the web server. Until that succeeds, the defaults 3, 3, 3 and 6 stay in use,
 * including in the bind-success alert.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System;


public class InviteNumberItem : MonoBehaviour
{
    //自己的推荐码

    private string InviteNumber = string.Empty;

    //34进制字符表
    const string X34="123456789abcdefghijklmnpqrstuvwxyz";
    /// <summary>
    ///  推荐码
    /// </summary>
    public UILabel lbTitle;

    /// <summary>
    /// 微信分享
    /// </summary>
    public GameObject btn_Share;

    public GameObject btn_Bind;

    /// <summary>
    /// 绑定输入框
    /// </summary>
    public UIInput InputInviteNumber;


    /// <summary>
    /// 被推下人奖励碎片
    /// </summary>
    public UILabel lb_BeiTuiJianA;

    /// <summary>
    /// 推荐当亲奖励
    /// </summary>
    public UILabel lb_TuiJIanA;

    /// <summary>
    ///  被推荐人得到钻石碎片数量
    /// </summary>
    public UILabel lb_BeiTuiJianB;
    /// <summary>
    /// 推荐人得到钻石碎片数量
    /// </summary>
    public UILabel lb_TuiJianB;

    /// <summary>
    /// 被推荐的碎片
    /// </summary>
    private  int BeiTuiJiangRenJiangliA = 3;
    /// <summary>
    /// 推荐人的奖励
    /// </summary>
    private   int TuiJiangRenJiangliA = 3;

    /// <summary>
    /// 被推荐人得到钻石
    /// </summary>
    private int BeiTuiJiangRenJiangliB = 3;

    /// <summary>
    /// 推荐人得到钻石
    /// </summary>
    private  int TuiJiangRenJiangliB = 6;


	// Use this for initialization
	void Start ()
    {
	 
        InviteNumber = DataManager.Instance.UserData.userID.ToString();
        // int.Parse turns the id string back into an int for the conversion; for example, user id
        // 100 becomes "3y".
        InviteNumber = CovvertTo34(int.Parse(InviteNumber));
        lbTitle.text = InviteNumber;

        if (btn_Share != null)
        {
            UIEventListener.Get(btn_Share).onClick = ShareOnClickEvent;
        }


        if (btn_Bind != null)
        {
            UIEventListener.Get(btn_Bind).onClick = BindOnClickEvent;
        }


        // The request carries no parameters; the JSON reply is handled in
        // BindInviteManRewardDiaCountHttpFinish.
        string url = Define.Web_server + "/webservice/bd.txt";
        Dictionary<string, string> vals = new Dictionary<string, string>();

        HttpManage.Instance.Get(url, vals, BindInviteManRewardDiaCountHttpFinish);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 服务器钻石信息
    /// </summary>
    /// <param name="success"></param>
    /// <param name="content"></param>
    void BindInviteManRewardDiaCountHttpFinish(bool success, string content)
    {
        if (!success)
            return;

        JsonData json = JsonMapper.ToObject(content);


        if ((int)json["code"] == 0)
        {
            Debug.LogWarning("钻石数量获取成功");
            // All four amounts come from the second element of the arrays list (index 1). Fields
            // and labels are only rewritten when code is 0.
            BeiTuiJiangRenJiangliA = (int)json["arrays"][1]["beituijiangrenjiangliA"];
            TuiJiangRenJiangliA = (int)json["arrays"][1]["tuijiangrenjiangliA"];
            BeiTuiJiangRenJiangliB = (int)json["arrays"][1]["beituijiangrenjiangliB"];
            TuiJiangRenJiangliB = (int)json["arrays"][1]["tuijiangrenjiangliB"];

            lb_BeiTuiJianA.text = BeiTuiJiangRenJiangliA + "颗钻石";
            lb_TuiJIanA.text = TuiJiangRenJiangliA + "颗钻石";
            lb_BeiTuiJianB.text = BeiTuiJiangRenJiangliB + "颗钻石";
            lb_TuiJianB.text = TuiJiangRenJiangliB + "颗钻石";
        }
    }


    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="btn"></param>
    void ShareOnClickEvent(GameObject btn)
    {
        string nickname =   DataManager.Instance.UserData.dtp_user_accounts;


        string appUrl = "http://www.game.example/share/index.html";            //应用下载地址
        string appTitle = "来这玩花牌";                  //分享标题
        string appContent = "你的好友[" + nickname + "]分享了一个邀请码："+InviteNumber+"赶紧绑定好友，领取钻石吧";   //分享内容

        // The invite code is passed both inside appContent and as a separate argument.
        Wechat.ShareInviteMa(appUrl, appTitle, appContent, "23", DataManager.Instance.UserData.dtp_user_accounts, InviteNumber);



    }

    /// <summary>
    /// 绑定
    /// </summary>
    /// <param name="btn"></param>
    void BindOnClickEvent(GameObject btn)
    { 
        // An empty field stops here; anything else is decoded. A result of 0 or below is rejected
        // at the next check, such as from "1" (digit value 0) or from any character outside X34
        // (which returns -1).
        if(string.IsNullOrEmpty(InputInviteNumber.value))
        {
            UIManage.Instance.ShowAlert(string.Empty, "邀请码不能为空", true, "确定");
            return;

            
        }
        
        
        int myId  = ConvertTo10(InputInviteNumber.value);

        string UserId = myId.ToString() + "B";

        if (myId <= 0)
        {
            UIManage.Instance.ShowAlert(string.Empty, "请输入正确的邀请码", true, "确定");
            return;
        }

        Debug.LogWarning("邀请码：" + myId+"B");
      

        string url = Define.Web_server + "/webservice/YaoQingMa.aspx";
        Dictionary<string, string> vals = new Dictionary<string, string>();

        // Request type 2 carries the decoded id with a B appended in YQM; for example, code "3y"
        // is sent as 100B.
        vals.Add("type", "2");
        vals.Add("userid", DataManager.Instance.UserData.userID.ToString());
        vals.Add("YQM", myId.ToString() + "B");
        vals.Add("FromToken", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, vals, HttpFinish);
    }


    private void HttpFinish(bool success, string content)
    { 
        if(!success)
        {

            UIManage.Instance.ShowAlert(string.Empty, "由于网络原因，绑定好友失败！请稍后再试", true, "确定");
           
            return;
        }

        JsonData json = JsonMapper.ToObject(content);


        // On code 0 the alert reports BeiTuiJiangRenJiangliA, which holds the server value only if
        // the earlier fetch succeeded. The handler then reconnects the login socket, asks for user
        // info and copies the current DataManager diamond count into the main screen label.
        if ((int)json["code"] == 0)
        {
            UIManage.Instance.ShowAlert(string.Empty, "绑定成功，获得"+BeiTuiJiangRenJiangliA+"颗钻石奖励", true, "确定");
            SocketManage.Instance.ConnectLoginServer();
            SendUtilsPlatform.SendRequestUserInfo();
            MainManager.Instance.uiPlayerDiamond.GetComponent<UILabel>().text = DataManager.Instance.UserData.Diamond.ToString();
        }
        else
        {
            // Any non-zero code shows the server's msg text unchanged.
            UIManage.Instance.ShowAlert(string.Empty, json["msg"].ToString(), true, "确定");

        }
        
    }



    /// <summary>
    /// 转化为34进制字符串
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    string CovvertTo34(int val)
    {
        // Digits are produced least significant first and prepended. The remaining value below 34
        // is written whenever it is not negative, so 0 gives "1" and a negative input leaves the
        // string empty. Example for 100: 100 % 34 = 32 gives 'y', then 100 / 34 = 2 gives '3', so
        // the result is "3y".
        string str = string.Empty;

       for(;val>=34;val = val/34)
       {
           str = X34[val%34] + str;
       }

       if (val >= 0)
       {
           str = X34[val] + str;
       }
       return str;
    }

   /// <summary>
    /// 34进制字符串转化为10进制数
   /// </summary>
   /// <param name="str"></param>
   /// <returns></returns>
    int ConvertTo10(string str)
    {
        int sum = 0;
        //计算长度
        int TempLen = str.Length;
        // Walks from the last character, weighting each by 34 to the power of its distance from
        // the end. For "3y": 'y' at index 32 times 1, plus '3' at index 2 times 34, totals 100.
        // Math.Pow returns a double, which is converted back with Convert.ToInt32.
        for (int i = TempLen; i > 0; i--)
        {
            int idx = X34.IndexOf(str[i - 1]);
            if (idx < 0)
            {
                return -1;
            }
            sum += idx * Convert.ToInt32(Math.Pow(34, TempLen - i));
        }
        return sum;
    }
}
