/*
 * Shows, one page at a time, the transfer log requested with type 0, ten rows per page, using the
 * same TransDiamondLog prefab as the type 1 list. SendReq sends the page request, and
 * OutHttpFinish derives allNum from count, sets the page label and rebuilds Grid. curNum and
 * allNum are shared with the left/right buttons, which keep curNum within 1..allNum.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ZhuanOutDiamondManager : MonoBehaviour {
	public GameObject Grid;
	public GameObject lb_Page;
	public GameObject btn_Left;
	public GameObject btn_Right;
	
	private int curNum = 1;
	private int allNum = 1;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(btn_Left).onClick = btn_leftOnClick;
		UIEventListener.Get(btn_Right).onClick = btn_rightOnClick;
		// curNum starts at 1, so the first request is for page 1.
		SendReq(curNum);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void btn_leftOnClick(GameObject go)
	{
		if(curNum > 1)
		{
			curNum --;
			SendReq(curNum);
		}
	}
	void btn_rightOnClick(GameObject go)
	{
		if(curNum < allNum)
		{
			curNum ++;
			SendReq(curNum);
		}
	}
	
	void SendReq(int page)
	{
		var url = Define.Web_server + "/webservice/TransferLogClub.aspx";
		Dictionary<string, string> prame = new Dictionary<string, string>();	
		
		prame.Add("userid",DataManager.Instance.UserData.userID.ToString());
		prame.Add("pageid",page.ToString());
		prame.Add("type",  "0");  //0转出钻石   1转入钻石
		prame.Add("Token",DataManager.Instance.UserData.token);
		HttpManage.Instance.Get (url, prame, OutHttpFinish);
	}
	
	void OutHttpFinish(bool success,string content)
	{
		if(!success)
		{
			UIManage.Instance.ShowAlert(string.Empty, "www download ", true,"确定",null);
			return;
		}
		
		JsonData jd= JsonMapper.ToObject(content);
		int con = (int)jd["code"];
		if(con != 0)
		{
			UIManage.Instance.ShowAlert(string.Empty, (string)jd["msg"], true,"确定",null);
			return;
		}

		int count = (int)jd["count"];
		// Worked example: count 37 gives 37 / 10 + 1 = 4 pages, and the last page shows 37 % 10 =
		// 7 rows. count 30 gives 3 pages, with 10 rows on the last one.
		allNum = count / 10 + 1;
		if(count % 10 == 0)
		{
			allNum = count / 10;
		}
		
		Debug.Log("总页数：" + allNum);
		lb_Page.GetComponent<UILabel>().text = curNum +"/"+ allNum;
		// A count of 0 gives allNum 0, so the label is reset here and the right button stays
		// inactive.
		if(count == 0)
		{
			UIManage.Instance.ShowAlert(string.Empty, "没有转出记录", true,"确定",null);
			lb_Page.GetComponent<UILabel>().text = "1 / 1";
			return;
		}
		int len = 0;
		if(curNum == allNum)
		{
			len = count % 10 == 0 ? 10 :count % 10;
		}else{
			len = 10;
		}
		
		// Old rows are removed only after the code and count checks pass, so an error or empty
		// reply leaves the previous page visible.
		while(Grid.transform.childCount != 0)
		{
			NGUITools.Destroy(Grid.transform.GetChild(0));
		}
		
		for(int i = 0;i < len;i ++)
		{
			GameObject TransDiamondLog = Resources.Load ("Prefabs/Club/ZhuXiOperate/TransDiamondLog") as GameObject;
			
			// The text fields are filled on the loaded prefab before AddChild clones it into Grid.
			TransDiamondLog.GetComponent<TransDiamondItem>().SetDiamondLog((string)jd["arrays"][i]["addtime"],(string)jd["arrays"][i]["userid"],(string)jd["arrays"][i]["Diamond"],(string)jd["arrays"][i]["accounts"]);
			NGUITools.AddChild(Grid,TransDiamondLog);		
		}
		
		Grid.GetComponent<UIGrid>().Reposition();
		Grid.GetComponent<UIGrid>().repositionNow = true;
	}
}
