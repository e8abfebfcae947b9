/*
 * Shows one club's name and icon in a club list and opens that club's table plaza on Enter. The
 * icon is loaded from a local file when one exists. Otherwise a download is started, and the item
 * waits for the download-finished message carrying its club id.
 */
using UnityEngine;
using System.IO;

public class ClubTableItem : MonoBehaviour,DFICommand
{


    public GameObject ui_HeadImg;
    public UILabel lb_Name;
    public GameObject btn_Enter;
    private tagGameClub m_tagGameClub;
    private string[] m_Messages = new string[]
    {
        "Common_Event_DownLoadFace_Finish",
    };
	// Use this for initialization
    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }
	void Start () {
        UIEventListener.Get(btn_Enter).onClick = BtnEnterOnClick;

	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    #region  MessageEvent

    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "Common_Event_DownLoadFace_Finish":
                OnDownLoadFaceFinish((uint)message.Body);
                break;
        }
    }
    #endregion

    public void SetInfo(tagGameClub info)
    {
        m_tagGameClub = info;
        lb_Name.text = Utility.GetPlatfromEncodingString(info.szClubName);

        // The cached file is named after the club id, and the same id keys the download request.
        if (File.Exists(DownLoadManager.headpath + "/head" + m_tagGameClub.dwClubID + ".jpg"))
        {
            StartCoroutine(DownLoadManager.Instance.WaitLoadByID(m_tagGameClub.dwClubID, ui_HeadImg));
        }
        else
        {
            DownLoadManager.Instance.StartDownLoadFace(Utility.GetPlatfromEncodingString(info.szClubIcon), m_tagGameClub.dwClubID);
        }
    }

    public void OnDownLoadFaceFinish(uint ClubID)
    {
        // Every item receives each download-finished message, so it loads the image only for its
        // own club id.
        if (ClubID == m_tagGameClub.dwClubID )
        {
            StartCoroutine(DownLoadManager.Instance.WaitLoadByID(m_tagGameClub.dwClubID, ui_HeadImg));
        }
    }

    void BtnEnterOnClick(GameObject btn)
    {
        // A club with dwStatus 0 cannot be entered.
        if(m_tagGameClub.dwStatus == 0)
        {
            return;
        }
        // Sets the club that other club panels read through ClubMainManager.m_GameClub, before the
        // plaza opens.
        ClubMainManager.m_GameClub = m_tagGameClub;

        UIManage.Instance.ShowPrefabs("Prefabs/Club/ClubTable/ClubTablePlzza", GameObject.Find("MainPanel"));

        if (GameObject.Find("ClubTableView(Clone)") != null)
        {
            NGUITools.Destroy(GameObject.Find("ClubTableView(Clone)"));
        }
    }
    
}
