/*
 * One club entry in a list. SetInfo shows the club's name and description and loads its icon from
 * the head cache by club ID, or starts a download when the file is missing. The
 * Common_Event_DownLoadFace_Finish broadcast then loads the icon once the matching club ID
 * arrives. When the status is not 1, the join button is swapped for a tip. Joining stores this
 * club as ClubMainManager.m_GameClub and opens the club table plaza under MainPanel.
 */
using UnityEngine;
using System.IO;

public class TopItem : MonoBehaviour,DFICommand {

	//初始化
	public GameObject ui_HeadImg;
	public GameObject lb_ClubName;
	public GameObject lb_ClubDis;
	public GameObject btn_Join;
	public GameObject ui_Tip;
	/// <summary>
	/// Null until SetInfo runs; the download handler and join button both read it.
	/// </summary>
	tagGameClub m_tagGameClub;

	private string[] m_Messages = new string[]{"Common_Event_DownLoadFace_Finish"};
	void Awake()
	{
		MessageEvent.Instance.RegMultiCmd(this,m_Messages);
	}
	void Start () {
		UIEventListener.Get (btn_Join).onClick = BtnJoinOnClick;
	}



	void OnDestroy()
	{
		MessageEvent.Instance.RemoveMultiCmd(this,m_Messages);		
	}

	public void Execute( Message message)
	{
		switch ( message.Name )
		{

		    case "Common_Event_DownLoadFace_Finish":

			// The message body must be a boxed uint holding the finished ID.
			OnDownLoadFaceFinish( (uint)message.Body);

			break;
		}
	}

	public void SetInfo(tagGameClub info)
	{

		m_tagGameClub = info;

		lb_ClubName.GetComponent<UILabel> ().text = Utility.GetPlatfromEncodingString (m_tagGameClub.szClubName);
		
		lb_ClubDis.GetComponent<UILabel> ().text = Utility.GetPlatfromEncodingString (m_tagGameClub.szDescribe);

		// The icon file is head{clubID}.jpg in the shared head folder, so the cached copy is
		// reused across entries for the same club.
		if ( File.Exists ( DownLoadManager.headpath + "/head" + m_tagGameClub.dwClubID + ".jpg" ) == true )
		{
			StartCoroutine (DownLoadManager.Instance.WaitLoadByID( m_tagGameClub.dwClubID ,ui_HeadImg ));		
		}
		else
		{
			DownLoadManager.Instance.StartDownLoadFace( Utility.GetPlatfromEncodingString ( m_tagGameClub.szClubIcon ), m_tagGameClub.dwClubID );
		}

        if (m_tagGameClub.dwStatus != 1)
        {
            btn_Join.SetActive(false);
			ui_Tip.SetActive(true);
        }
	}

	public void OnDownLoadFaceFinish(uint ClubID)
	{
		// Every entry gets every download broadcast, so only the entry whose club ID matches loads
		// the image.
		if( ClubID == m_tagGameClub.dwClubID )
		{
			StartCoroutine (DownLoadManager.Instance.WaitLoadByID( m_tagGameClub.dwClubID ,ui_HeadImg ));		
		}
	}

    void BtnJoinOnClick(GameObject btn)
    {

		// Status 0 stops the join; SetInfo already hides the button for any status other than 1.
		if ( m_tagGameClub.dwStatus == 0 ) return ;

		// Set before the plaza opens, because the table cards read the club ID from
		// ClubMainManager.m_GameClub.
		ClubMainManager.m_GameClub = m_tagGameClub;

		GameObject panel = UIManage.Instance.ShowPrefabs( "Prefabs/Club/ClubTable/ClubTablePlzza" ,GameObject.Find("MainPanel") );

    }



}
