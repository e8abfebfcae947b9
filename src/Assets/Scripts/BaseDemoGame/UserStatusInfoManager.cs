/*
 * Lists user status records for the current game kind, ten per page, with previous/next buttons.
 * RequestUserStatusList asks for one page, and UserStatusHttpFinish clears grid, derives the page
 * count from allcount and adds one UserStatusItem row per record. curPage and AllPage are shared
 * between the handler and the buttons, and the buttons keep curPage within 1..AllPage.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UserStatusInfoManager : MonoBehaviour {
	public GameObject grid;
	public UILabel lb_Page;
	public GameObject btn_BeforeDay;
	public GameObject btn_AfterDay;
	
	private int curPage = 1;
	private int AllPage = 1;
	// Use this for initialization
	void Start () {

		// Each button is optional; a missing one is simply left unbound.
		if(btn_BeforeDay != null)
			UIEventListener.Get(btn_BeforeDay).onClick = BtnBeforeOnClick;
		if(btn_AfterDay != null)
			UIEventListener.Get(btn_AfterDay).onClick = BtnAfterOnClick;

		RequestUserStatusList (1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RequestUserStatusList(int page)
	{
		var url = Define.Web_server + "/webservice/TrustUserList.aspx";
		
		Dictionary<string, string> prame = new Dictionary<string, string>();
		prame.Add("myid",DataManager.Instance.UserData.userID.ToString());
		prame.Add("type",  "6");
		prame.Add("game", ClubMainManager.m_KindID.ToString());
		prame.Add("page",page.ToString());
		prame.Add("token",DataManager.Instance.UserData.token);
		HttpManage.Instance.Get (url, prame, UserStatusHttpFinish);
	}

	void UserStatusHttpFinish(bool success,string content)
	{
		if(!success)
		{
			// A failed request returns before clearing, so the previous page's rows stay on
			// screen.
			return;
		}

		//清除前面一页的记录
		while(grid.transform.childCount > 0)
		{
			// Clearing runs before the code check, so an error reply leaves an empty grid behind
			// the alert.
			NGUITools.Destroy(grid.transform.GetChild(0));
		}

		JsonData jd= JsonMapper.ToObject(content);
		int con = (int)jd["code"];
		if(con == 0)
		{
			// Worked example: allcount 15 gives AllPage 2, with 10 rows on page 1 and 15 % 10 = 5
			// on page 2. allcount 0 returns and leaves the grid empty.
			int allCount = (int)jd["allcount"];
			if(allCount == 0)
				return;
			if(allCount % 10 == 0)
				AllPage = allCount/10;
			else 
				AllPage = allCount/10 + 1;
			int len = allCount % 10 == 0 ? 10:allCount % 10;
			
			if(curPage == AllPage)
			{
				len = allCount % 10 == 0 ? 10:allCount % 10;
			}else{
				len = 10;
			}
			
			lb_Page.text = curPage.ToString() +" / " + AllPage.ToString();
			for(int i = 0;i < len;i ++)
			{
				string time = (string)jd["arrays"][i]["addtime"];
				string uid = (string)jd["arrays"][i]["UserID"];
				string typeText = (string)jd["arrays"][i]["type"];
				string name = (string)jd["arrays"][i]["Accounts"];
				
				GameObject ipItem = Resources.Load ("Prefabs/Club/ZhuXiOperate/UserStatusItem") as GameObject;
				ipItem = NGUITools.AddChild(grid,ipItem);
				ipItem.GetComponent<UserStatusInfoItem>().SetStatusInfo(time,name,uid,typeText);
				
			}
			// Layout is redone once, after all the rows have been added.
			grid.GetComponent<UIGrid>().Reposition();
			grid.GetComponent<UIGrid>().repositionNow = true;
			
		}else{
			UIManage.Instance.ShowAlert(string.Empty, (string)jd["msg"], true,"确定",null);
		}
		
	}
	
	/// <summary>
	/// curPage changes before the request, so the label set by the reply shows the new page.
	/// </summary>
	void BtnBeforeOnClick(GameObject btn){
		if(curPage > 1)
		{
			curPage --;
			RequestUserStatusList(curPage);
		}
	}
	void BtnAfterOnClick(GameObject btn){
		if(curPage < AllPage)
		{
			curPage ++;
			RequestUserStatusList(curPage);
		}
	}
}
