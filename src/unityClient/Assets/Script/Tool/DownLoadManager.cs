/*
 * A singleton (the first Awake wins) that runs WWW downloads as coroutines. Avatars are saved as
 * head<id>.jpg under persistentDataPath, announced by an event, and later loaded into a UITexture
 * by WaitLoadByID. An install package is downloaded while Update pushes progress to the bar; it is
 * then written, opened, and the app quits. An option text file is broadcast by event. A QR code
 * image is fetched from a URL returned by a web service and cached per user.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class DownLoadManager : MonoBehaviour {
	
	private static DownLoadManager _instance;
	public  static DownLoadManager Instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// Stays empty until Start assigns persistentDataPath.
	/// </summary>
	static public string headpath = string.Empty;

	void Awake () {
		if (_instance == null) {
			_instance = this;
		}
	}

	void Start(){
		headpath = Application.persistentDataPath;
	}

	private WWW PackageWWW;
	
	void Update () {
		// Progress is pushed only while a package download is running and a BarManager exists.
		if (PackageWWW != null && !PackageWWW.isDone) {
			if (BarManager.Instance != null) {
				BarManager.Instance.SetBar (PackageWWW.progress);
			}
		}

	}

	public void StartDownLoadFace (string headUrl, uint UserID)
	{
		Log.Debug("下载头像："+UserID+",url = "+headUrl);
		StartCoroutine (DownloadFace(headUrl, UserID));
	}

	IEnumerator DownloadFace (string headUrl, uint UserID)
	{
		WWW www = new WWW (headUrl);

		yield return www;

		byte[] tex = www.bytes;
		
		// An empty download is ignored silently, with no event and no file written.
		if (tex == null || tex.Length == 0 || www == null) {

		} else {
			Debug.Log("下载头像完成："+headpath+"/head"+UserID+".jpg");
			File.WriteAllBytes(headpath+"/head"+UserID+".jpg", tex);
			MessageEvent.Instance.SendMessage("Common_Event_DownLoadFace_Finish", UserID);
		}
	}

	public IEnumerator WaitLoadByID (uint userid, GameObject headimg)
	{
		
		// Waits one frame before reading. If the file is missing, the texture is left unchanged.
		yield return null;
		
		string path = headpath + "/head" + userid+".jpg";
		
		if (File.Exists (path)) {
			byte[] tex = File.ReadAllBytes (path);
		
			// A 1x1 placeholder; LoadImage resizes it to the decoded image.
			Texture2D temp = new Texture2D (1, 1);
			
			temp.LoadImage (tex);

			headimg.GetComponent<UITexture> ().mainTexture = temp;
		} 
	}



	public void StartDownLoadInstPag(string url){
		Debug.LogWarning ("url = " + url);
		// An empty URL shows an alert. Otherwise the load bar is shown, the download starts and
		// the message box is hidden.
		if (url != string.Empty) {
			UIManage.Instance.ShowPanel ("Prefabs/UI/Common/LoadBar");
			
			StartCoroutine( DownLoadInstPag (url));

			UIManage.Instance.HideMessageBox ();
		} else {
			UIManage.Instance.ShowAlert (string.Empty, "数据提取出错，请重启游戏", true, "确定");
		}
	}

	IEnumerator DownLoadInstPag (string url)
	{

		PackageWWW = new WWW (url);
		
		yield return PackageWWW;
		
		byte[] tex = PackageWWW.bytes;
		
		// On error or empty data, the load bar clone is found by name and destroyed before the
		// alert.
		if (!string.IsNullOrEmpty(PackageWWW.error) || tex == null || tex.Length == 0 || PackageWWW == null) {
			if(GameObject.Find("LoadBar(Clone)") != null){
				NGUITools.Destroy(GameObject.Find("LoadBar(Clone)"));
			}
			UIManage.Instance.ShowAlert (string.Empty, "下载失败,请重新登录!", true, "确定");
		} else {
			File.WriteAllBytes (headpath + "/lorlelix.apk", tex);

			if (BarManager.Instance != null) {
				BarManager.Instance.HideSelf();
			}

			OpenPackage ();
			

			// Clearing PackageWWW stops Update from pushing progress before the app quits.
			PackageWWW = null;

			Application.Quit();
		}
	}
	
	private void OpenPackage(){
		Application.OpenURL (headpath+"/lorlelix.apk");
	}

	public void StartDownLoadOption(){
		Log.Debug("下载配置");
		StartCoroutine (DownloadOption());

		// The QR code request starts alongside the option download, without waiting for it.
		StartDownLoadQRCode ();
	}

	IEnumerator DownloadOption ()
	{
		WWW www = new WWW ("http://res.cardgame.example/client/hpoption.txt");
		
		yield return www;
		
		byte[] tex = www.bytes;
		string content = www.text;
		
		if (tex == null || tex.Length == 0 || www == null) {
			
		} else {
				Debug.Log("下载配置完成:"+content);
				MessageEvent.Instance.SendMessage("Common_Event_DownLoadOption_Finish", content);
		}
	}


	public void StartDownLoadQRCode(){
		string path = Application.persistentDataPath;

		// The image is already cached for this user, so no request is made.
		if (File.Exists (path + "/qrcode" + DataManager.Instance.UserData.userID + ".png")) {
			return;
		}
		Debug.LogWarning ("下载二维码");
		string url = Define.Web_server + "/webservice/CreateEWM.aspx";
		System.Collections.Generic.Dictionary<string, string> param = new System.Collections.Generic.Dictionary<string, string>();
		param.Add ("userid", DataManager.Instance.UserData.userID.ToString());
		param.Add ("game", "1");
		param.Add ("token", DataManager.Instance.UserData.token);
		HttpManage.Instance.Get (url, param, this.ReqFinish);
	}

	void ReqFinish (bool success, string content) 
	{
		Log.Debug (content); 
		
		LitJson.JsonData data = LitJson.JsonMapper.ToObject (content);
		
		// Code 0 means "msg" holds the image URL; any other code is only logged.
		if ((int)data ["code"] == 0) {
			string url = (string)data["msg"];
			Debug.LogWarning("url = " + url);
			StartCoroutine( DownloadQRCode(url)); 
		} else {
			Debug.LogWarning ("url error!");
		}
	}

	IEnumerator DownloadQRCode (string url)
	{
		WWW www = new WWW (url);
		
		yield return www;
		
		byte[] tex = www.bytes;
		
		if (tex == null || tex.Length == 0 || www == null) {
			
		} else {
			string path = Application.persistentDataPath;
			string filename = path + "/qrcode" + DataManager.Instance.UserData.userID + ".png";
			File.WriteAllBytes (filename, tex);
		}
	}
}
