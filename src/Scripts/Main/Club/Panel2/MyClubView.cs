using LitJson;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the club home view. Four tab buttons share one handler that swaps the background texture
/// and sets the clicked tab's sprite to "on" and the others to "off". Create and join open the same
/// forms as the club list. RqClubQunZhu asks the server whether the user is a group owner and, when
/// the reply says so and the kind is 501, opens the create form for that kind.
/// </summary>
public class MyClubView : MonoBehaviour 
{
    public GameObject btn_Exit; //退出
    public GameObject btn_CreateClub; //创建俱乐部
    public GameObject btn_JoinClub; //加入俱乐部
    public GameObject btn_FuLi;
    public GameObject btn_RongYao;
    public GameObject btn_GongNeng;
    public GameObject btn_TongDao;

    public UITexture ui_bg;

	// Use this for initialization
	void Start () 
	{
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
        UIEventListener.Get(btn_CreateClub).onClick = BtnCreateClubOnClick;
        UIEventListener.Get(btn_JoinClub).onClick = BtnJoinCOnClick;
        UIEventListener.Get(btn_FuLi).onClick = BtnOnClick;
        UIEventListener.Get(btn_RongYao).onClick = BtnOnClick;
        UIEventListener.Get(btn_GongNeng).onClick = BtnOnClick;
        UIEventListener.Get(btn_TongDao).onClick = BtnOnClick;
    }

	// Update is called once per frame
	void Update () 
	{

	}
    /// <summary>
    /// Each block compares the sender with one tab field. A sender that matches none changes
    /// nothing.
    /// </summary>
    void BtnOnClick(GameObject btn)
    {
        if (btn == btn_FuLi)
        {
            // The texture is loaded from Resources on each click and replaces ui_bg's current
            // texture.
            Texture bg = Resources.Load("Sprites/Texture/Club/club_fanli_bg") as Texture;
            ui_bg.mainTexture = bg;
            btn_FuLi.GetComponent<UISprite>().spriteName = "btn_fuli_on";
            btn_RongYao.GetComponent<UISprite>().spriteName = "btn_rongyao_off";
            btn_GongNeng.GetComponent<UISprite>().spriteName = "btn_gongneng_off";
            btn_TongDao.GetComponent<UISprite>().spriteName = "btn_tongdao_off_";
        }
        if (btn == btn_RongYao)
        {
            Texture bg = Resources.Load("Sprites/Texture/Club/club_name") as Texture;
            ui_bg.mainTexture = bg;
            btn_FuLi.GetComponent<UISprite>().spriteName = "btn_fuli_off";
            btn_RongYao.GetComponent<UISprite>().spriteName = "btn_rongyao_on";
            btn_GongNeng.GetComponent<UISprite>().spriteName = "btn_gongneng_off";
            btn_TongDao.GetComponent<UISprite>().spriteName = "btn_tongdao_off_";
        }
        if (btn == btn_GongNeng)
        {
            Texture bg = Resources.Load("Sprites/Texture/Club/club_host_bg") as Texture;
            ui_bg.mainTexture = bg;
            btn_FuLi.GetComponent<UISprite>().spriteName = "btn_fuli_off";
            btn_RongYao.GetComponent<UISprite>().spriteName = "btn_rongyao_off";
            btn_GongNeng.GetComponent<UISprite>().spriteName = "btn_gongneng_on";
            btn_TongDao.GetComponent<UISprite>().spriteName = "btn_tongdao_off_";
        }
        if (btn == btn_TongDao)
        {
            Texture bg = Resources.Load("Sprites/Texture/Club/club_tongdao_bg") as Texture;
            ui_bg.mainTexture = bg;
            btn_FuLi.GetComponent<UISprite>().spriteName = "btn_fuli_off";
            btn_RongYao.GetComponent<UISprite>().spriteName = "btn_rongyao_off";
            btn_GongNeng.GetComponent<UISprite>().spriteName = "btn_gongneng_off";
            btn_TongDao.GetComponent<UISprite>().spriteName = "btn_tongdao_on";
        }
    }
    void BtnExitOnClick(GameObject btn)
    {
        // The view is hidden through UIManage.HidePrefabs rather than destroyed.
        UIManage.Instance.HidePrefabs(this.gameObject);
    }
    //点击创建俱乐部
    void BtnCreateClubOnClick(GameObject btn)
    {
        // Same kind-to-form choice as in MyClubListManager: only 333, 301 and 300 open a form.
        if (ClubMainManager.m_KindID == 333)
        {
            UIManage.Instance.ShowPrefabs("Prefabs/Club/CreateClub/CreateFiveGoldClub", null);
        }
        if (ClubMainManager.m_KindID == 301)
        {
            UIManage.Instance.ShowPrefabs("Prefabs/Club/CreateClub/CreateThreeGoldClub", null);
        }
        if (ClubMainManager.m_KindID == 300)
        {
            UIManage.Instance.ShowPrefabs("Prefabs/Club/CreateClub/CreateSDRClub", null);
        }
    }
    //点击加入俱乐部
    void BtnJoinCOnClick(GameObject btn)
    {
        // Each click adds a new JoinClubPanel under UI Root; existing panels are not checked.
        GameObject prefabItem = Resources.Load("Prefabs/Club/Panel2/JoinClubPanel") as GameObject;
        prefabItem = NGUITools.AddChild(GameObject.Find("UI Root"), prefabItem);
    }
    //向平台请求群主账号
    void RqClubQunZhu()
    {
        // Sends the user id, the current kind id and the token; the reply is handled by
        // ClubQunZhuHttpFinish.
        string url = Define.Web_server + "/webservice/ClubcheckQunzhu.aspx";
        Dictionary<string, string> Parameters = new Dictionary<string, string>();
        Parameters.Add("userid", DataManager.Instance.UserData.userID.ToString());                      //用户id
        Parameters.Add("kindid", ClubMainManager.m_KindID.ToString());                                  //游戏ID
        Parameters.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, Parameters, ClubQunZhuHttpFinish);
    }

    void ClubQunZhuHttpFinish(bool success, string content)
    {
        // A failed request is dropped with no alert.
        if (false == success)
        {
            return;
        }

        JsonData root = JsonMapper.ToObject(content);

        // A non-zero code shows nothing. Only code 0 goes on to read "arrays".
        if ((int)root["code"] == 0)
        {
            // "arrays" is cast to int, so LitJson throws if the server sends another type.
            int iUserID = (int)root["arrays"];
            // The value 1 opens the form only when the kind is 501, so for other kinds it does
            // nothing. Any other value shows the not-yet-owner alert.
            if (iUserID == 1)
            {
                if (ClubMainManager.m_KindID == 501)
                {
                    UIManage.Instance.ShowPrefabs("Prefabs/Main/Userinfo/CreateClub/createXueLiuClubManager", null);
                }
            }
            else
            {
                UIManage.Instance.ShowAlert(string.Empty, "对不起你还不是群主，赶紧申请成为群主吧!", true, "确定", null);
            }
        }
    }
}
