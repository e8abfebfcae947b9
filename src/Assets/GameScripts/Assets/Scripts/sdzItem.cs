/*
 * Shows one player's id, score and head image in a record row. The head is loaded from a cached
 * file when present; otherwise the row requests a download and waits for the finish message
 * carrying a matching user id.
 */
using UnityEngine;
using System.IO;

public class sdzItem : MonoBehaviour,DFICommand {
	
	public GameObject ui_HeadImg;
	public UILabel lb_UserID;
	public UILabel lb_Score;
	
	private uint m_UserId;
	
	//图片路径
	private string HeadPath = string.Empty;
	
	private string[] m_Messages = new string[] {"Common_Event_DownLoadFace_Finish"
	};
	
	void Awake()
	{
		MessageEvent.Instance.RegMultiCmd(this,m_Messages);
	}
	
	// Use this for initialization
	void Start () {
	}

	void Update () {
	
	}
	
	void OnDestroy()
	{
		MessageEvent.Instance.RemoveMultiCmd(this,m_Messages);
	}
	
	public void Execute(Message message)
	{
		switch (message.Name)
		{
		case "Common_Event_DownLoadFace_Finish":
			EventDownLoadFinish((uint)message.Body);
			break;
		default:
			break;
		}
	}
	
	
	public void SetSdzItem(string id,string score,string faceurl)
	{
		lb_UserID.text = id;
		lb_Score.text = score;
		// id must parse as an unsigned integer, or uint.Parse throws before the head image is
		// handled.
		m_UserId = uint.Parse (id);
		HeadPath = Application.persistentDataPath + "/head" + m_UserId + ".jpg";
		if (File.Exists(HeadPath)) {
			StartCoroutine(DownLoadManager.Instance.WaitLoadByID(m_UserId, ui_HeadImg));
		} else {
			DownLoadManager.Instance.StartDownLoadFace(faceurl,m_UserId);
		}
		
	}
	
	/// <summary>
	/// 头像下载完成刷新头像
	/// </summary>
	void EventDownLoadFinish(uint userid)
	{
		// The finish message reaches every registered row, so each row ignores ids other than its
		// own.
		if (userid == m_UserId) {
			StartCoroutine(DownLoadManager.Instance.WaitLoadByID(userid, ui_HeadImg));
		}
	}
	
}
