/*
 * Requests the current user's match records for one game kind and builds a row per record under
 * grid. It then asks for yesterday's and today's match counts to fill lb_VsCount. The count
 * request is sent only from the first request's callback, so the counts arrive after the rows are
 * built, or without any rows when the code is nonzero.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System;
public class sdzVsLog : MonoBehaviour {

	public GameObject grid;

	public UILabel lb_VsCount;

	// Use this for initialization
	void Start () {
		string url = Define.Web_server + "/webservice/hpdzjl.aspx";
		Dictionary<string,string> parms = new Dictionary<string, string>();
		parms.Add("userid",DataManager.Instance.UserData.userID.ToString());
		parms.Add("KINDID","334");
		HttpManage.Instance.Get(url,parms,HttpFinish);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void HttpFinish(bool success, string content)

	{
		Debug.LogWarning ("content:" + content);
		
		// A failed request stops here, so the count request is never sent.
		if (!success) {

			return;
			
		}

		JsonData dJson = JsonMapper.ToObject(content);
		
		if (((int)dJson["code"]) == 0) {

			int length = (int)dJson["count"];

			for (int i = 0;i<length;i++){

				string[] UserID = new string[8];
				string[] Score = new string[8];
				string[] FaceUrl = new string[8];

				// Every record has eight player slots keyed UserID1 to UserID8, with matching
				// GameScore and FaceUrl keys.
				for (int j =0 ;j<8;j++){

					int index = j + 1;
					string key01 = "UserID" + index;
					string key02 = "GameScore" + index;
					string key03 = "FaceUrl" + index;

					UserID[j] = (string)dJson["arrays"][i][key01];
					Score[j] = (string)dJson["arrays"][i][key02];
					FaceUrl[j] = (string)dJson["arrays"][i][key03];

				}

				GameObject item = Resources.Load("Prefabs/UI/VsLog/SDZVsLogItem") as GameObject;
				
				item = NGUITools.AddChild(grid, item);
				item.GetComponent<sdzVsLogItem>().SetSdzVsLogItem((string)dJson["arrays"][i]["TableID"],(string)dJson["arrays"][i]["RecordDate"],UserID,Score,FaceUrl);
				
			}

			grid.GetComponent<UIGrid>().Reposition();
			grid.GetComponent<UIGrid>().repositionNow = true;

		}

		SearchVsLogCount ();

	}

	void SearchVsLogCount()

	{

		DateTime dt = System.DateTime.Now;
		string time = dt.ToString("yyyy-MM-dd");
		string url = Define.Web_server + "/webservice/TodayDZJLHP.aspx";
		Dictionary<string,string> parms = new Dictionary<string, string>();
		parms.Add("userid",DataManager.Instance.UserData.userID.ToString());
		parms.Add("kindid","334");
		parms.Add("todayAndYesToday","1");
		parms.Add("FromToken",DataManager.Instance.UserData.token);
		HttpManage.Instance.Get(url,parms,HttpFinishVsLogCount);

	}

	void HttpFinishVsLogCount(bool success, string content)

	{

		if (!success) return;

		JsonData dJson = JsonMapper.ToObject(content);

		if (((int)dJson["code"]) == 0) {

			int length = (int)dJson["count"];

			// A single entry's d field says which day it counts; the other day is shown as 0.
			if (length == 1){

				string count = (string)dJson["arrays"][0]["c"];
				string str = (string)dJson["arrays"][0]["d"];

				if (str.Equals("todayCount")){
					lb_VsCount.text = "昨日对战：0 局     今日对战：" + count + " 局";
				}

				if (str.Equals("yestodyCount")){
					lb_VsCount.text = "昨日对战：" + count + " 局    今日对战：0 局";
				}


			}

			// With two entries the first is taken as yesterday and the second as today, so c
			// values 3 and 5 show 3 for yesterday and 5 for today.
			if (length == 2){

				string[] str = new string[2];
				str[0] = (string)dJson["arrays"][0]["c"];
				str[1] = (string)dJson["arrays"][1]["c"];
				lb_VsCount.text = "昨日对战：" + str[0] + " 局    今日对战：" + str[1] + " 局";

			}

		}

	}

}
