/*
 * One row of the member list: it shows a name and user ID and sends an agree or refuse request for
 * that user. Both buttons call the same endpoint, with ShenHeAndTuichu set to 1 or 2, and share
 * HttpFinish. On a success code, HttpFinish asks an open ShenHeClubMember object to reload page 1
 * and requests a fresh club list; the server's msg is shown in every case.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ShenHeMemberItem : MonoBehaviour {
	public UILabel lb_Name;
	public UILabel lb_UserID;

	public GameObject btn_Agree;
	public GameObject btn_Refuse;
	// Use this for initialization
	void Start () {
		
		UIEventListener.Get(btn_Agree).onClick = BtnAgreeOnClick;
		UIEventListener.Get(btn_Refuse).onClick = BtnRefuseOnClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The user ID sent by both buttons is read back from lb_UserID, so this must run before either
	/// button is pressed.
	/// </summary>
	public void SetShenHeMemberInfo(string name,string id)
	{
		lb_Name.text = name;
		lb_UserID.text = id;
	}

	void BtnAgreeOnClick(GameObject btn) {
		var url = Define.Web_server + "/webservice/mingxiaClubUserid.aspx";
		Dictionary<string, string> prame = new Dictionary<string, string>();
		prame.Add("myid",DataManager.Instance.UserData.userID.ToString());
		prame.Add("kindid", ClubMainManager.m_KindID.ToString());
		prame.Add("ShenHeAndTuichu",  "1");
		prame.Add("userid",lb_UserID.text);
		prame.Add("token",DataManager.Instance.UserData.token);
		HttpManage.Instance.Get (url, prame, HttpFinish);
	}
	
	void HttpFinish(bool success,string content)
	{
		if(!success)
		{
			UIManage.Instance.ShowAlert(string.Empty, "由于网络原因，审核同意失败，请稍候再试！www download fail," + content, true,"确定",null);
			return;
		}
		JsonData jd= JsonMapper.ToObject(content);
		int con = (int)jd["code"];
		if(con == 0)
		{
			// The list is found by object name, so the reload happens only if an object with
			// exactly that name is in the scene.
			GameObject sholdClear = GameObject.Find("ShenHeClubMember");
			if(sholdClear !=null)
			{
				sholdClear.GetComponent<ShenHeClubMemberManager>().StartReuqest(1);
			}
		    //刷新俱乐部
			SendUtilsPlatform.SendReqClubList((ushort)(ClubMainManager.m_KindID));
		}
		// This runs for both success and error codes, so the server message is always shown.
		UIManage.Instance.ShowAlert(string.Empty, jd["msg"].ToString(), true,"确定",null);
	}
	
	void BtnRefuseOnClick(GameObject btn) {
		var url = Define.Web_server + "/webservice/mingxiaClubUserid.aspx";
		Dictionary<string, string> prame = new Dictionary<string, string>();
		prame.Add("myid",DataManager.Instance.UserData.userID.ToString());
		prame.Add("kindid", ClubMainManager.m_KindID.ToString());
		// Apart from this value, the request matches BtnAgreeOnClick, which is why both can share
		// one reply handler.
		prame.Add("ShenHeAndTuichu",  "2");
		prame.Add("userid",lb_UserID.text);
		prame.Add("token",DataManager.Instance.UserData.token);
		HttpManage.Instance.Get (url, prame, HttpFinish);
	}
}
