/*
 * Shows one page of club members from a web service, with previous and next buttons for paging.
 * Start wires the buttons and requests page 1. StartReuqest records curPage and sends a GET whose
 * callback is HttpFinish, which clears the grid, works out AllPage at 10 members per page and adds
 * one item prefab per member. The button handlers read curPage and AllPage, which only the request
 * and its callback set.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ShenHeClubMemberManager : MonoBehaviour {
	public GameObject Grid;
	public UILabel lb_Page;
	public GameObject btn_Before;
	public GameObject btn_After;

	private int curPage = 1;
	private int AllPage = 1;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(btn_Before).onClick = BtnBeforeOnClick;
		UIEventListener.Get(btn_After).onClick = BtnAfterOnClick;
		StartReuqest (1);
		lb_Page.text = "1 / 1";

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//清空丛部成员后重新开始请求当前页数据
	public void  StartReuqest(int Page)
	{
		// With no club stored for the current kind ID, an alert is shown, no request is sent and
		// curPage keeps its old value.
		if(DataManager.Instance.listGameClub.ContainsKey((int)(ClubMainManager.m_KindID)) == false)
		{
			UIManage.Instance.ShowAlert(string.Empty, "你还没有俱乐部", true,"确定",null);
			return;
		}

		// curPage is set before the reply arrives, so a failed request leaves the label and
		// AllPage from the previous page.
		curPage = Page;
		var url = Define.Web_server + "/webservice/mingxiaClubUserid.aspx";
		Dictionary<string, string> prame = new Dictionary<string, string>();
		prame.Add("page",Page.ToString());
		prame.Add("kindid", ClubMainManager.m_KindID.ToString());
		prame.Add("myid",DataManager.Instance.UserData.userID.ToString());
		prame.Add("clubid", ClubMainManager.m_GameClub.dwClubID.ToString());  //俱乐部ID
		prame.Add("type","1");  //申请成员或退出成员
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
		//清除当前所有成员
		while(Grid.transform.childCount > 0)
		{
			NGUITools.Destroy(Grid.transform.GetChild (0));
		}

		JsonData jd= JsonMapper.ToObject(content);
		int con = (int)jd["code"];
		if(con == 0)
		{
			while(Grid.transform.childCount != 0)
			{
				NGUITools.Destroy(Grid.transform.GetChild(0));
			}

			int allCount = (int)jd["allcount"];
			// An empty list returns before the label is updated, so the grid stays empty and the
			// label unchanged.
			if(allCount == 0)
				return;
			// Rounds up: allcount 23 gives 3 pages, 30 gives 3.
			if(allCount % 10 == 0)
				AllPage = allCount/10;
			else 
				AllPage = allCount/10 + 1;
			int len = allCount % 10 == 0 ? 10:allCount % 10;
			
			// The last page holds the remainder, for example 3 rows for 23 members on page 3, or
			// 10 when allcount is a multiple of 10.
			if(curPage == AllPage)
			{
				len = allCount % 10 == 0 ? 10:allCount % 10;
			}else{
				len = 10;
			}
			
			lb_Page.text = curPage.ToString() +" / " + AllPage.ToString();
			for(int i = 0;i < len;i ++)
			{
				string UserID = (string)jd["arrays"][i]["userid"];
				string Name = (string)jd["arrays"][i]["accounts"];
				string Qunzhu = (string)jd["arrays"][i]["Clubowner"];
				string flag = (string)jd["arrays"][i]["Nulltity"];

				// Entries with Nulltity "1" are skipped, so a page may show fewer than len items.
				if(flag =="1")  continue;

				GameObject ShenHeMemberItem = Resources.Load ("Prefabs/Club/ZhuXiOperate/ShenHeItem") as GameObject;
				ShenHeMemberItem = NGUITools.AddChild(Grid,ShenHeMemberItem);	
				ShenHeMemberItem.GetComponent<ShenHeMemberItem>().SetShenHeMemberInfo(Name,UserID);
				Grid.GetComponent<UIGrid>().Reposition();
				Grid.GetComponent<UIGrid>().repositionNow = true;
			}
		}else{
			// A nonzero code shows the server's msg, after the grid has already been cleared.
			UIManage.Instance.ShowAlert(string.Empty, jd["msg"].ToString(), true,"确定",null);
		}
	}

//前页
	void BtnBeforeOnClick(GameObject btn){
		// curPage stays within 1 to AllPage.
		if(curPage > 1)
		{
			curPage --;
			StartReuqest(curPage);
		}
	}
//后页
	void BtnAfterOnClick(GameObject btn){
		if(curPage < AllPage)
		{
			curPage ++;
			StartReuqest(curPage);
		}
	}
}
