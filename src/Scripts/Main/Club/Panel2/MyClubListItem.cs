/*
 * Shows one club in the player's club list. SetClubItemInfo fills the labels and the enter-button
 * sprite, and loads the cached icon or starts its download. Every row listens for
 * Common_Event_DownLoadFace_Finish, and only the row whose club id matches reloads its image.
 * Pressing enter on an approved club (status 1) stores it in ClubMainManager.m_GameClub, opens
 * ClubNumberPanel and closes the list panel.
 */
using UnityEngine;

public class MyClubListItem : MonoBehaviour ,DFICommand
{
    public GameObject ui_HeadImg;
    public UILabel lb_ClubName;
    public UILabel lb_ClubIntroduce;
    public UILabel lb_Status;
    public GameObject btnEnter;

    private uint m_ClubID;
    private tagGameClub m_tagGameClub;
    private string[] m_Messages = new string[] { 
		"Common_Event_DownLoadFace_Finish" 
	};

    void Awake()
    {
        //添加消息监听
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btnEnter).onClick = BtnEnterOnClick;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "Common_Event_DownLoadFace_Finish":
                OnDownLoadFaceFinish((uint)message.Body);
                break;
        }
    }
    //俱乐部头像下载完成
    public void OnDownLoadFaceFinish(uint ClubID)
    {
        // The finish message goes to every row, so matching the id keeps other rows from loading
        // this club's image.
        if (ClubID == m_ClubID)
        {
            StartCoroutine(DownLoadManager.Instance.WaitLoadByID(m_ClubID, ui_HeadImg));
        }
    }
    public void SetClubItemInfo(tagGameClub info)
    {
        m_tagGameClub = info;
        m_ClubID = info.dwClubID;
        lb_ClubName.text = Utility.GetPlatfromEncodingString(info.szClubName);
        lb_ClubIntroduce.text = Utility.GetPlatfromEncodingString(info.szDescribe);
        // Only status 1 clears the label. Every other status shows the pending text.
        lb_Status.text = info.dwStatus == 1 ? string.Empty : "审核中...";
        // The icon is cached on disk as head<clubID>.jpg; when it exists it is loaded at once and
        // no download is started.
        string path = DownLoadManager.headpath + "/head" + m_ClubID + ".jpg";
        if (System.IO.File.Exists(path))
        {
            StartCoroutine(DownLoadManager.Instance.WaitLoadByID(m_ClubID, ui_HeadImg));
        }
        else
        {
            DownLoadManager.Instance.StartDownLoadFace(Utility.GetPlatfromEncodingString(info.szClubIcon), m_ClubID);
        }
        // Status 0 gets the pending sprite and any other status gets "j7". BtnEnterOnClick still
        // acts only on status 1.
        if(m_tagGameClub.dwStatus == 0)
        {
            btnEnter.GetComponent<UISprite>().spriteName = "club_btn_shenhe";
        }
        else
        {
            btnEnter.GetComponent<UISprite>().spriteName = "j7";
        }

    }

    void BtnEnterOnClick(GameObject btn)
    {
        if (m_tagGameClub.dwStatus != 1)
        {
            return;
        }
        // The static m_GameClub is set before ClubNumberPanel is created, then the list panel is
        // destroyed by its clone name.
        ClubMainManager.m_GameClub = m_tagGameClub;
        GameObject prefabItem = Resources.Load("Prefabs/Club/ClubNumberPanel") as GameObject;
        prefabItem = NGUITools.AddChild(GameObject.Find("UI Root"), prefabItem);
        if(GameObject.Find("MyClubListPanel(Clone)") != null)
        { 
            NGUITools.Destroy(GameObject.Find("MyClubListPanel(Clone)"));
        }
    }

}
