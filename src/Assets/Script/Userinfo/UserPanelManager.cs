//user info panel, include diamond, user inf, change head img, vip
using UnityEngine;
using LitJson;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 用户面板
/// </summary>
public class UserPanelManager : MonoBehaviour {

    /// <summary>
    /// 单例
    /// </summary>
    static UserPanelManager _instance;
    /// <summary>
    /// 更改头像按钮
    /// </summary>
    public GameObject HeadImg;
    /// <summary>
    /// 用户名
    /// </summary>
    public GameObject uiPlayerName;
    /// <summary>
    /// 用户ID
    /// </summary>
    public GameObject uiPlayerID;
    /// <summary>
    /// 用户钻石
    /// </summary> 
    public GameObject uiPlayerDiamond;
    /// <summary>
    /// 退出按钮
    /// </summary>
    public GameObject btn_Exit;
    /// <summary>
    /// 按钮面板
    /// </summary>
    public GameObject btnPanel;
    /// <summary>
    /// Shows the level text filled in by HttpFinish; Start hides it.
    /// </summary>
    public UILabel lb_Level;

    /// <summary>
    /// Opens the transfer panel; Start hides it unless UserData.QunZhu is 1.
    /// </summary>
    public GameObject btn_Vip;

    /// <summary>
    /// Diamonds reported for binding, parsed by BindDindHttpFinish and added to the shown balance
    /// by UpdataDiamondCount.
    /// </summary>
    private int GetDiaCount;
    /// <summary>
    /// Diamonds reported for unbinding, parsed by JieBindDindHttpFinish and subtracted from
    /// UserData.Diamond once the unbind succeeds.
    /// </summary>
    private int DisDiaCount;
    public static UserPanelManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        // Always replaces the instance, so Instance points at the panel that woke most recently.
        _instance = this;
    }


    // Use this for initialization
    void Start()
    {

        int right = DataManager.Instance.UserData.UserRight & 0x100;//QunZhu
        if (DataManager.Instance.UserData.QunZhu != 1)
        {
            btn_Vip.SetActive(false);
        }
        lb_Level.gameObject.SetActive(false);
        // Labels are filled once from DataManager's user data; later changes need
        // UpdataDiamondCount or the unbind reply to refresh the diamond label.
        uiPlayerDiamond.GetComponent<UILabel>().text = DataManager.Instance.UserData.Diamond.ToString();
        uiPlayerName.GetComponent<UILabel>().text = DataManager.Instance.UserData.dtp_user_accounts;
        uiPlayerID.GetComponent<UILabel>().text = DataManager.Instance.UserData.userID.ToString();

        //头像
        if (File.Exists(MainManager.HeadPath))
        {
            // The head image loads by coroutine only when the file at MainManager.HeadPath exists.
            StartCoroutine(DownLoadManager.Instance.WaitLoadByID(DataManager.Instance.UserData.userID, HeadImg));
        }

        UIEventListener.Get(btn_Exit).onClick = ExitOnClick; 

        if (btn_Vip != null)
        {
            UIEventListener.Get(btn_Vip).onClick = VipEvent;
        }
        // When Global.ServerContral is below Define.ClientContral and Define.ChannelID is 1, the
        // parent of the diamond label is hidden.
        if (Global.ServerContral < Define.ClientContral && Define.ChannelID == 1)
        {
            uiPlayerDiamond.transform.parent.gameObject.SetActive(false);
        }

        RequestQunzhuLevel();
    }

    public void UpdataDiamondCount()
    {
        // Shows UserData.Diamond plus GetDiaCount without changing the stored balance. GetDiaCount
        // stays 0 until a bind reply has been parsed.
        int curDia = (int)DataManager.Instance.UserData.Diamond+GetDiaCount;
        uiPlayerDiamond.GetComponent<UILabel>().text = curDia.ToString();

    }


    private void ExitOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        UIManage.Instance.HidePrefabs(gameObject);
    }

    private void VipEvent(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        // Any existing clone is passed to HidePrefabs before a new one is shown.
        UIManage.Instance.HidePrefabs(GameObject.Find("QunZhuTransformDiamond(Clone)"));
        UIManage.Instance.ShowPrefabs("Prefabs/UI/Userinfo/QunZhuOperate/QunZhuTransformDiamond", "QunZhuTransformDiamond", null);
    }


    #region
    private void BindQunZhuEvent(GameObject btn)
    {
        // bd.txt gives the diamond amounts for binding and unbinding; the request sends no
        // parameters.
        string url = Define.Web_server+"/webservice/bd.txt";
        Dictionary<string, string> param = new Dictionary<string, string>();
        HttpManage.Instance.Get(url,param,BindDindHttpFinish);
    }

    private void BindDindHttpFinish(bool success, string content)
    {
        if (!success)
        {
            return;
        }

        JsonData jd = JsonMapper.ToObject(content);
        if ((int)jd["code"] == 0)
        {
            // The amounts come from the second entry of arrays, and int.Parse throws on a
            // non-numeric bangding.
            string BindDiao = (string)jd["arrays"][1]["bangding"];
            string UnBindDiao = (string)jd["arrays"][1]["jiebangding"];
            GetDiaCount = int.Parse(BindDiao);
            Debug.LogWarning("绑定获得钻石数量：" + BindDiao);
            // The bind prefab is added only after the player confirms this message box.
            UIManage.Instance.ShowMessageBox(string.Empty, "是否绑定群主？", AddBindQunZhuPrefabs);
        }
    }

    private void AddBindQunZhuPrefabs(GameObject btn)
    {
        if(GameObject.Find("MessageBox(Clone)")!=null)
        {
            // The message box is found and destroyed by its clone name before BindQunZhu is added
            // under UI Root.
            NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
        }
        GameObject obj = Resources.Load("Prefabs/UI/Userinfo/BindQunZhu") as GameObject;
        obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj);
    }

    #endregion

    #region
    private void RemoveBindQunZhuEvent(GameObject btn)
    {
        string url = Define.Web_server + "/webservice/bd.txt";
        Dictionary<string, string> param = new Dictionary<string, string>();
        HttpManage.Instance.Get(url, param, JieBindDindHttpFinish);
    }

    private void JieBindDindHttpFinish(bool success, string content)
    {
        if (!success)
        {
            return;
        }

        JsonData jd = JsonMapper.ToObject(content);
        if ((int)jd["code"] == 0)
        { 
            string UnBindDiao = (string)jd["arrays"][1]["jiebangding"];
            // The unbind amount is kept until RemoveQunZhuHttpFinish gets code 0.
            DisDiaCount =  int.Parse(UnBindDiao);
            Debug.LogWarning("绑定获得钻石数量：" + UnBindDiao);
            UIManage.Instance.ShowMessageBox(string.Empty, "是否解绑？", RemoveBindQunZhu);
        }
    }

    private void RemoveBindQunZhu(GameObject btn)
    {
        if (GameObject.Find("MessageBox(Clone)") != null)
        {
            NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
        }

        string url = Define.Web_server+"/webservice/Bdadmin.aspx";
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("userid", DataManager.Instance.UserData.userID.ToString());
        param.Add("type","12");
        param.Add("FromToken", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url,param,RemoveQunZhuHttpFinish);
    }

    private void RemoveQunZhuHttpFinish(bool success, string content)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "由于网络原因解绑群主失败，请稍候再试！www download fail:" + content, true, "确定");
            return;
        }

        JsonData jd = JsonMapper.ToObject(content);
        if((int)jd["code"] == 0)
        {
            // On success the local balance drops by DisDiaCount: 50 diamonds with DisDiaCount 10
            // shows 40. Then the login server is reconnected and user info is requested.
            DataManager.Instance.UserData.Diamond -= DisDiaCount;
            SocketManage.Instance.ConnectLoginServer();
            SendUtilsPlatform.SendRequestUserInfo();
            uiPlayerDiamond.GetComponent<UILabel>().text = DataManager.Instance.UserData.Diamond.ToString();
        }
        // The server's msg is shown whether or not the code was 0.
        UIManage.Instance.ShowAlert(string.Empty,jd["msg"].ToString(), true, "确定");
    }
    #endregion

    private void RequestQunzhuLevel()
    {
        // Only accounts with bit 0x100 of UserRight request a level: UserRight 0x101 passes, while
        // 0x001 returns here.
        if((DataManager.Instance.UserData.UserRight & 0x100)==0)//是否是群主
        {
            return;
        }
        string url = Define.Web_server+"/webservice/DailiClass.aspx";
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("userid",DataManager.Instance.UserData.userID.ToString());
        param.Add("Token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url,param,HttpFinish);
    }

    private void HttpFinish(bool success, string content)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "由于网络原因，群主等级请求失败，请稍候再试！www downlaod fail," + content, true, "确定");
            return;
        }
        JsonData jd = JsonMapper.ToObject(content);
        // Code 0 puts the class name from msg after the fixed prefix; any other code shows the
        // prefix alone.
        if ((int)jd["code"] == 0)
        {
            string ClassName = (string)jd["msg"];
            lb_Level.text = "群主 " + ClassName;
        }
        else
        {
            lb_Level.text = "群主";
        }
    }
}
