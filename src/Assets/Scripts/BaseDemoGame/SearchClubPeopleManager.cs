/*
 * Looks up a single club member by the ID typed into ui_ID and shows the result in the club member
 * list. BtnOKOnClick builds the query, and HttpManage hands the reply to HttpFinish. On success,
 * HttpFinish finds the member panel's Grid by its scene path, empties it, adds one ClubNumberItem
 * for the first returned entry and then destroys the search popup. The Exit button only hides this
 * prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class SearchClubPeopleManager : MonoBehaviour {
	public GameObject btn_OK;
	public GameObject btn_Exit;
	public UIInput ui_ID;
	// Use this for initialization
	void Start () {
		// Each button is optional, so a missing one is left unbound instead of throwing.
		if(btn_OK != null)
			UIEventListener.Get(btn_OK).onClick = BtnOKOnClick;
		if(btn_Exit != null)
			UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void BtnOKOnClick(GameObject btn) {
		if (string.IsNullOrEmpty (ui_ID.value)) {
			UIManage.Instance.ShowAlert(string.Empty, "用户ID不能为空", true,"确定",null);
			return;
		}

		var url = Define.Web_server + "/webservice/mingxiaClubUserid.aspx";
		Dictionary<string, string> prame = new Dictionary<string, string>();
		prame.Add("page","1");
		prame.Add("kindid", ClubMainManager.m_KindID.ToString());
		prame.Add("myid",DataManager.Instance.UserData.userID.ToString());
		// This uses the same endpoint and page/type fields as the list request in
		// ShenHeClubMemberManager, and the extra userid narrows it to one member.
		prame.Add("type","1");
		prame.Add("clubid", ClubMainManager.m_GameClub.dwClubID.ToString());
		prame.Add("userid", ui_ID.value);
		prame.Add("token",DataManager.Instance.UserData.token);
		HttpManage.Instance.Get (url, prame, HttpFinish);
	}

	void HttpFinish(bool success,string content)
	{
		if(!success)
		{
			UIManage.Instance.ShowAlert(string.Empty, "由于网络原因，成员查找失败，请稍候再试！www download fail," + content, true,"确定",null);
			return;
		}

		JsonData jd= JsonMapper.ToObject(content);
		int con = (int)jd["code"];
		if(con == 0)
		{
			// Only element 0 of arrays is read, so any further entries in the reply are ignored.
			string UserID = (string)jd["arrays"][0]["userid"];
			string Name = (string)jd["arrays"][0]["accounts"];
			string Qunzhu = (string)jd["arrays"][0]["qunzhu"];
			string flag = (string)jd["arrays"][0]["Nulltity"];
			
			// The Grid is found by its full scene path, so a result appears only while the member
			// panel instance exists under that exact name; otherwise the method returns quietly.
			GameObject Grid = GameObject.Find("ClubNumberPanel(Clone)/ClubContent/Scroll View/Grid");
			if(Grid == null) return;
			
			// The loop ends only when childCount drops, so it depends on each Destroy taking the
			// child out of Grid at once.
			while(Grid.transform.childCount != 0 )
			{
				NGUITools.Destroy(Grid.transform.GetChild(0));
			}
			
			GameObject ClubNumberItem = Resources.Load ("Prefabs/Club/ClubNumberItem") as GameObject;
			ClubNumberItem = NGUITools.AddChild(Grid,ClubNumberItem);
			ClubNumberItem.GetComponent<ClubNumberItem>().SetClubItemInfo(Name,UserID,Qunzhu);
			if(GameObject.Find ("SearchClubPeople(Clone)") != null)
			{
				NGUITools.Destroy(GameObject.Find("SearchClubPeople(Clone)"));
			}
		}else{
			UIManage.Instance.ShowAlert(string.Empty, (string)jd["msg"], true,"确定",null);
		}
	}
	void BtnExitOnClick(GameObject btn) {
		UIManage.Instance.HidePrefabs (gameObject);
	}

}
