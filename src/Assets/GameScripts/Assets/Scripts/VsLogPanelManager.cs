/*
 * Fills one match-record panel and handles its replay and share buttons. SetLogInfo must run
 * before the buttons are used, because it stores the replay download address and builds the share
 * code from the given code plus part of the room number. The replay button downloads the file in a
 * coroutine and saves it under the persistent data path. It then hands that path to
 * PlayBackManager and loads a replay scene chosen by the file name. The share button sends the
 * code through Wechat.Share.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.IO;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class VsLogPanelManager : MonoBehaviour {

	public UILabel lb_time;
	public UILabel lb_RoomID;
	public UILabel lb_Index;
	public GameObject[] Player1Info;
	public GameObject[] Player2Info;
	public GameObject[] Player3Info;
	public GameObject btn_PlayBack;

	string[] CommondID;
	string RoomID;
    string roomid = string.Empty;
	string BackCode = string.Empty;
	string BackUrl = string.Empty;
	public GameObject btn_Share;

	void Start () {

		UIEventListener.Get(btn_PlayBack).onClick = PlayBackOnClick;
		if (btn_Share != null) {
			UIEventListener.Get (btn_Share).onClick = ShareOnClickEvent;
		}

	}

	/// <summary>
	/// list1 holds a zero-based index, the record time and the room number; each user list holds
	/// nickname, account and score in that order. The room number must have at least six
	/// characters, or reading index 5 throws.
	/// </summary>
	public void SetLogInfo (ArrayList list1,ArrayList user1Info,ArrayList user2Info,ArrayList user3Info,string Code,string url) {

		int index = (int)list1[0];
		// Shown one-based: index 0 displays as 1.
		lb_Index.text = (index + 1).ToString ();
		lb_time.text = "[3F3E3EFF]" + list1[1].ToString()  + "[-]";
        string tempRoomID = list1[2].ToString();
		lb_RoomID.text = "[3F3E3EFF]房号: [-][E08921FF]" + tempRoomID + "[-]";
		BackUrl = url;
        // Takes the fifth and sixth characters: room 123456 gives 56, so code AB becomes AB56.
        string substring = tempRoomID[4].ToString() + tempRoomID[5].ToString();
		BackCode = Code + substring;

		roomid = list1[2].ToString ();

		Player1Info[0].GetComponent<UILabel>().text = "[3F3E3EFF]昵称:  " + user1Info [0].ToString () + "[-]";
		Player1Info[1].GetComponent<UILabel>().text = "[3F3E3EFF]账号:  " + user1Info [1].ToString () + "[-]";
		Player1Info[2].GetComponent<UILabel>().text = "[3F3E3EFF]分数:  [-][FF4200FF]" + user1Info [2].ToString () + "[-]";

		Player2Info[0].GetComponent<UILabel>().text = "[3F3E3EFF]昵称:  " + user2Info [0].ToString () + "[-]";
		Player2Info[1].GetComponent<UILabel>().text = "[3F3E3EFF]账号:  " + user2Info [1].ToString () + "[-]";
		Player2Info[2].GetComponent<UILabel>().text = "[3F3E3EFF]分数:  [-][FF4200FF]" + user2Info [2].ToString () + "[-]";

		Player3Info[0].GetComponent<UILabel>().text = "[3F3E3EFF]昵称:  " + user3Info [0].ToString () + "[-]";
		Player3Info[1].GetComponent<UILabel>().text = "[3F3E3EFF]账号:  " + user3Info [1].ToString () + "[-]";
		Player3Info[2].GetComponent<UILabel>().text = "[3F3E3EFF]分数:  [-][FF4200FF]" + user3Info [2].ToString () + "[-]";

	}

	/*
	 
	* @name 回放按钮点击
	 
	*/

	void PlayBackOnClick(GameObject go){

		// An empty url means no replay exists; it is still the initial value if SetLogInfo was
		// never called.
		if (BackUrl == string.Empty) {
			UIManage.Instance.ShowAlert(string.Empty,"本局无效或回放记录不存在",true,"确定",null);	
			return;
		}

	    StartCoroutine(StartDownload(BackUrl));

        Debug.LogWarning("下载URL：" + BackUrl);
		UIManage.Instance.ShowLoading(4);
	}

	IEnumerator StartDownload(string url)

	{
		yield return new WaitForSeconds (0.1f);

		WWW www = new WWW(url);
		yield return www;
		// Only a url containing a slash yields a file name; otherwise the coroutine ends without
		// saving or changing scene.
		if (url.Contains("/"))
		{
			string[] content = url.Split ('/');
			int length = content.Length - 1;

			if (length > 0)
			{
                // The last path segment names the saved file: a url ending in /300_x.dat is
                // written as 300_x.dat.
                string filename = content[length];

                Debug.LogWarning("fileName:"+filename);
                Debug.LogWarning("www.error:" + www.error);
                if (www.error == null)
				{
					File.WriteAllBytes(Application.persistentDataPath + "/" + filename, www.bytes);
					PlayBackManager.path = Application.persistentDataPath + "/" + filename;

					string[] GameKindID = filename.Split ('_');
					// The part before the first underscore picks the scene: 300 loads FLSBackGame,
					// anything else loads BackGame.
					if (GameKindID [0].Equals ("300")) {
						Application.LoadLevel ("FLSBackGame");
					} else {
						Application.LoadLevel ("BackGame");
					}
					
				}
				else
				{
					UIManage.Instance.ShowAlert(string.Empty,"回放记录不存在",true,"确定",null);	
				}
			}
		}

	}

    void ShareOnClickEvent(GameObject btn)

    {

        string Uri = string.Empty;
        Debug.LogWarning("BackCode:" + BackCode);

        SoundManager.Instance.PlayButtonSound();
        string url = "http://www.club-site.example/hpclub";
        string title = "来这玩花牌";
        string description = "你的好友分享了一个回放码" + BackCode + "，赶紧进入游戏，点击战绩，输入回放码查看当局的对战吧！";
        Wechat.Share(url, title, description, "112", true);
    }
}
