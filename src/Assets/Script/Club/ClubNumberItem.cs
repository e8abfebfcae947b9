/*
 * Shows one member row of a club list and acts on that member. SetClubItemInfo fills the labels
 * and decides which buttons the viewer may use. Removing a member asks for confirmation and sends
 * a web request. On success, the list panel named ClubContent reloads its first page, and then
 * this row closes itself.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ClubNumberItem : MonoBehaviour {


    public UILabel lb_NiceName;
    public UILabel lb_UserID;
    public UILabel lb_Level;
    public GameObject btn_GiveDiamond;
    public GameObject btn_SearchDiamond;
    public GameObject btn_DeleteFromClub;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(btn_GiveDiamond).onClick = BtnGiveDiamondOnClick;
        UIEventListener.Get(btn_SearchDiamond).onClick = BtnSearchDiaondOnClick;
        UIEventListener.Get(btn_DeleteFromClub).onClick = BtnExitFromClubOnClick;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// A qunzhutag of "1" labels the row 主席; anything else labels it 成员. id must parse as a uint,
    /// or uint.Parse throws.
    /// </summary>
    public void SetClubItemInfo(string nicename,string id,string qunzhutag)
    {
        lb_NiceName.text = nicename;
        lb_UserID.text = id;
        if(qunzhutag == "1")
        {
            lb_Level.text = "主席";
        }
        else
        {
            lb_Level.text = "成员";
        }
        // The remove button is shown only when the viewer owns the club. It is hidden again on the
        // viewer's own row, so an owner cannot remove themselves here.
        if(ClubMainManager.m_GameClub.dwOwnerID == DataManager.Instance.UserData.userID)
        {

            btn_DeleteFromClub.SetActive(true);
            if(DataManager.Instance.UserData.userID == uint.Parse(id))
            {
                btn_DeleteFromClub.SetActive(false);
            }
            else
            {
                btn_DeleteFromClub.SetActive(true);
            }
        }
        // The diamond buttons appear only on the viewer's own row, and only when the viewer has
        // QunZhu 1 and the row is tagged "1".
        if(DataManager.Instance.UserData.userID == uint.Parse(id) && DataManager.Instance.UserData.QunZhu == 1 && qunzhutag == "1")
        {
            btn_GiveDiamond.SetActive(true);
            btn_SearchDiamond.SetActive(true);
        }
    }

    private void BtnGiveDiamondOnClick(GameObject btn)
    {
        GameObject go = Resources.Load("Prefabs/Club/ZhuXiOperate/ClubGiveDiamond") as GameObject;
        go = NGUITools.AddChild(GameObject.Find("UI Root"), go);

    }

    private void BtnSearchDiaondOnClick(GameObject btn)
    {
        GameObject go = Resources.Load("Prefabs/Club/ZhuXiOperate/ClubZhuXiOperate") as GameObject;
        go = NGUITools.AddChild(GameObject.Find("UI Root"), go);
        go.GetComponent<ClubZhuXiOperate>().SetType(1);
    }

    private void BtnExitFromClubOnClick(GameObject btn)
    {
        // The removal runs only if the user confirms; DeleteFromClubOnClick is the confirm
        // callback.
        UIManage.Instance.ShowMessageBox(string.Empty, "你确定要移除该玩家吗？", DeleteFromClubOnClick, null);
    }

    void DeleteFromClubOnClick(GameObject btn)
    {
        string url = Define.Web_server + "/webservice/mingxiaClubUserid.aspx";
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("myid", DataManager.Instance.UserData.userID.ToString());
        dict.Add("kindid", ClubMainManager.m_KindID.ToString());
        // A ShenHeAndTuichu value of 2 selects removal on this endpoint. The member id is read
        // back from the label that SetClubItemInfo filled.
        dict.Add("ShenHeAndTuichu", "2");
        dict.Add("userid",lb_UserID.text);
        dict.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, dict, DeleteMemberHttpFinish);
    }

    void DeleteMemberHttpFinish(bool success, string content)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "由于网络原因，移除玩家失败，请稍候再试！www download fail," + content, true, "确定", null);
        }
        else
        {
            JsonData json = JsonMapper.ToObject(content);
            // Only code 0 refreshes the list. The server's msg is shown whatever the code, and the
            // confirmation box and this row are destroyed in both cases.
            if ((int)json["code"] == 0)
            {
                GameObject go = GameObject.Find("ClubContent");
                if (go != null)
                {
                    go.GetComponent<ClubNumberManager>().StartReuqest(1, ClubMemberManager.m_CurrentClubID);
                }
                NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
            }
            UIManage.Instance.ShowAlert(string.Empty, json["msg"].ToString(), true, "确定", null);
            NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
            NGUITools.Destroy(this.gameObject);
        }
    }
    
}
