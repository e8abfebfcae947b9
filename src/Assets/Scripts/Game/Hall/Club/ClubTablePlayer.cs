/*
 * Displays one seat of a club table: the player's name, the avatar, and the sit-button sprite when
 * the chair is empty. SetInfo fills or resets the seat from a tagClubTableUser. The avatar loads
 * from the local head cache when head{userID}.jpg exists; otherwise a download starts, and the
 * Common_Event_DownLoadFace_Finish message triggers the load when it carries this seat's user ID.
 * That message is registered in Awake and removed in OnDestroy. A click broadcasts
 * Club_Event_OnClick_Player with ui_ParentTable so the owning table script can react.
 */
using UnityEngine;
using System.IO;

public class ClubTablePlayer : MonoBehaviour , DFICommand {

	//初始化
	public GameObject ui_ParentTable;
	public GameObject m_PlayerName;
	public GameObject m_PlayerHead;
	public ushort m_ChairID;
    /// <summary>
    /// m_UserID is 0 while the seat is empty; it keys both the cached file name and the matching of
    /// download messages.
    /// </summary>
    private uint m_UserID;

    //注册消息
    private string[] m_Messages = new string[] { "Common_Event_DownLoadFace_Finish" };
    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }


    //注销消息
    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    void Start () {
		UIEventListener.Get (this.gameObject).onClick = OnSelfClick;
        // Loads the cached avatar for the current m_UserID if the file exists; before SetInfo has
        // filled the seat, the ID checked is 0.
        if (File.Exists(DownLoadManager.headpath + "/head" + m_UserID + ".jpg"))
        {
            StartCoroutine(DownLoadManager.Instance.WaitLoadByID(m_UserID, m_PlayerHead));
        }
    }


    /// <summary>
    /// 执行消息
    /// </summary>
    /// <param name="message"></param>
    public void Execute(Message message)
    {
        switch (message.Name)
        {
           //头像下载完成
           case "Common_Event_DownLoadFace_Finish":
               // Every seat receives every download-finished broadcast, so only the seat whose
               // user ID equals the message body loads the image. The body must be a boxed uint,
               // or the cast throws.
               if (m_UserID == (uint)message.Body)
               {
                   StartCoroutine(DownLoadManager.Instance.WaitLoadByID(m_UserID, m_PlayerHead));
               }
                break;
        }
    }

    void OnSelfClick(GameObject go)
	{
        // Sends the parent table rather than this seat, so each table script can compare it with
        // its own gameObject.
        MessageEvent.Instance.SendMessage("Club_Event_OnClick_Player", ui_ParentTable);  
	}
		

	public void SetInfo( tagClubTableUser user)
	{
        // A null user or a user ID of 0 marks an empty chair, so the seat is reset to its sit
        // state.
        if (user == null || user.dwUserID == 0)
        {
            //初始化Chair

            Clear();

            return;
        }
        Debug.LogWarning("Player.Setinfo()  user.dwUserID = " + user.dwUserID);
        
		m_PlayerName.GetComponent<UILabel> ().text = Utility.GetPlatfromEncodingString( user.szUserName );

        
        m_UserID = user.dwUserID;

		// The head is activated just before, so the activeSelf check below always passes for a
		// filled seat and the sit sprite is removed.
		m_PlayerHead.SetActive (true);

		if ( File.Exists( DownLoadManager.headpath + "/head" + m_UserID + ".jpg" ) == false )
		{
            DownLoadManager.Instance.StartDownLoadFace(Utility.GetPlatfromEncodingString(user.szFaceUrl), user.dwUserID);
		}
		else
		{
			
			StartCoroutine (DownLoadManager.Instance.WaitLoadByID( m_UserID, m_PlayerHead ));	
		}

		if (m_PlayerHead.activeSelf == true) {
			this.transform.GetComponent<UISprite> ().spriteName = string.Empty;
		}

	}

    void Clear()
    {
        //初始化 Player
        m_PlayerName.GetComponent<UILabel>().text = string.Empty;

        m_UserID = 0;

        m_PlayerHead.SetActive(false);

        // Restores the sit-button sprite that SetInfo removes when a player takes the chair.
        this.transform.GetComponent<UISprite>().spriteName = "club_btn_sit";


    }

}
