/*
 * Shows, one page at a time, the transfer log requested with type 1, ten entries per page. SendReq
 * queries the log endpoint, and GetHttpFinish works out the page count from count, updates the
 * page label and fills Grid with TransDiamondLog rows. curNum2 and allNum2 are shared with the
 * left/right buttons, which keep curNum2 within 1..allNum2.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ZhuanIndDiaondManager : MonoBehaviour {
	public GameObject Grid;
	/// <summary>
	/// lb_Page is a GameObject, and its UILabel is looked up each time the text is set.
	/// </summary>
	public GameObject lb_Page;
	public GameObject btn_Left;
	public GameObject btn_Right;
	
	private int curNum2 = 1;
	private int allNum2 = 1;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(btn_Left).onClick = btn_leftOnClick;
		UIEventListener.Get(btn_Right).onClick = btn_rightOnClick;
		SendReq(1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void btn_leftOnClick(GameObject go)
	{
		if(curNum2 > 1)
		{
			curNum2 --;
			SendReq(curNum2);
		}
	}
	void btn_rightOnClick(GameObject go)
	{
		if(curNum2 < allNum2)
		{
			curNum2 ++;
			SendReq(curNum2);
		}
	}

	void SendReq(int page)
	{
		var url = Define.Web_server + "/webservice/TransferLogClub.aspx";
		Dictionary<string, string> prame = new Dictionary<string, string>();	
		
		prame.Add("userid",DataManager.Instance.UserData.userID.ToString());
		prame.Add("pageid",page.ToString());
		prame.Add("type",  "1");  //0转出钻石   1转入钻石
		prame.Add("Token",DataManager.Instance.UserData.token);
		HttpManage.Instance.Get (url, prame, GetHttpFinish);
	}

	void GetHttpFinish(bool success,string content)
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
		// One is added first and then dropped when count divides by ten: 23 gives 3, 20 gives 2,
		// and 0 gives 0. With 0, the right button never advances, because curNum2 (1) is not below
		// 0.
		allNum2 = count / 10 + 1;
		if(count % 10 == 0)
		{
			allNum2 = count / 10;
		}
		
		Debug.Log("总页数：" + allNum2);
		lb_Page.GetComponent<UILabel>().text = curNum2 +"/"+ allNum2;
		// With no records, the label is reset to one page and the method returns before Grid is
		// touched.
		if(count == 0)
		{
			UIManage.Instance.ShowAlert(string.Empty, "没有转入记录", true,"确定",null);
			lb_Page.GetComponent<UILabel>().text = "1 / 1";
			return;
		}
		int len = 0;
		if(curNum2 == allNum2)
		{
			len = count % 10 == 0 ? 10 :count % 10;
		}else{
			len = 10;
		}
		
		while(Grid.transform.childCount != 0)
		{
			NGUITools.Destroy(Grid.transform.GetChild(0));
		}
		
		Debug.LogWarning("---------len:" + len);
		
		for(int i = 0;i < len;i ++)
		{
			// The values are written onto the loaded prefab and AddChild then clones it, so each
			// new row carries the values just set.
			GameObject TransDiamondLog = Resources.Load ("Prefabs/Club/ZhuXiOperate/TransDiamondLog") as GameObject;
			
			// In this list the ID and name come from adduser and adduserAccounts; the type 0 list
			// reads userid and accounts instead.
			TransDiamondLog.GetComponent<TransDiamondItem>().SetDiamondLog((string)jd["arrays"][i]["addtime"],(string)jd["arrays"][i]["adduser"],(string)jd["arrays"][i]["Diamond"],(string)jd["arrays"][i]["adduserAccounts"]);
			NGUITools.AddChild(Grid,TransDiamondLog);		
		}
		Grid.GetComponent<UIGrid>().Reposition();
		Grid.GetComponent<UIGrid>().repositionNow = true;
	}
}
