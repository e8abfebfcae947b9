/*
 * The dismissal vote panel for SDRSDZ games. BaoFangManager creates it and calls SetDisGameInfo,
 * which shows the applicant and starts the countdown. It then receives the re-broadcast
 * Game_Event_DisGame_Reply and Game_Event_DisGame_Result messages through Execute. Each approval
 * lights the next marker in User. A refusal raises an alert and destroys the panel, and an
 * approved result stops the timer and destroys it as well.
 */
using UnityEngine;


public class sdzDisGameView : MonoBehaviour, DFICommand
{

    public GameObject btn_Agree;
    public GameObject btn_Refuse;
    public GameObject btn_Exit;

    public UILabel lb_Time;
    public UILabel lb_DisGameUser;

    /// <summary>
    /// Agreement markers: index 0 is used when this player is the applicant, and later approvals
    /// light 1, 2 and so on in order of arrival.
    /// </summary>
    public GameObject[] User;

    string[] m_Events = new string[]
    { 
        "Game_Event_DisGame_Reply",
        "Game_Event_DisGame_Result"
      
    };

    private uint m_TimeoutSec;
    /// <summary>
    /// Starts at 1 because marker 0 belongs to the applicant. After two approvals, markers 1 and 2
    /// are lit and this is 3.
    /// </summary>
    private int UserIndex = 1;
    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Events);
    }
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btn_Agree).onClick = BtnAgreeOnClick;
        UIEventListener.Get(btn_Refuse).onClick = BtnRefuserOnClick;
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Events);
    }

    public void Execute(Message msg)
    {
        switch (msg.Name)
        {
            case "Game_Event_DisGame_Reply":
                SetDisGameReply((CmdBaofang.CMD_S_ApplyDissmissionGameReply)msg.Body);
                break;

            case "Game_Event_DisGame_Result":
                SetDisGameResult((CmdBaofang.CMD_S_ApplyDissmissionGameResult)msg.Body);
                break;

            default:
                break;
        }
    }

    public void SetDisGameInfo(CmdBaofang.CMD_S_ApplyDissmissionGameReq cmd)
    {
        GamePlayer _otherPlayer = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, cmd.wChairID);
        if (_otherPlayer != null)
        {
            string test = Utility.GetPlatfromEncodingString(_otherPlayer.szName);
            lb_DisGameUser.text = test + "申请解散房间";
        }

        // The applicant cannot vote, so its buttons are hidden and its own marker is lit.
        if ((ushort)DataManager.Instance.GameData.meChairID == cmd.wChairID)
        {
            btn_Agree.SetActive(false);
            btn_Refuse.SetActive(false);
            User[0].SetActive(true);
        }
        
        m_TimeoutSec = cmd.dwLeftTime;
        // The first tick runs at once and then once per second.
        InvokeRepeating("TimeStart", 0, 1);
    }

    void SetDisGameReply(CmdBaofang.CMD_S_ApplyDissmissionGameReply cmd)
    {
        if (cmd.bAgree)
        {
            User[UserIndex].SetActive(true);
            UserIndex++;
        }
        else
        {
            GamePlayer _otherPlayer = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, cmd.wChairID);
            string name = Utility.GetPlatfromEncodingString(_otherPlayer.szName);
            string info = name + "拒绝解散房间";
            UIManage.Instance.ShowAlert(string.Empty, info, true, "确定", null);
            NGUITools.Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Only an approved result acts here. The exit button and timer are reset just before the panel
    /// is destroyed, and a refusal is handled by the reply path.
    /// </summary>
    void SetDisGameResult(CmdBaofang.CMD_S_ApplyDissmissionGameResult cmd)
    {
        if (cmd.bAgree)//全部同意
        {
            btn_Exit.SetActive(true);
            CancelInvoke("TimeStart");
            lb_Time.text = "00:00";
            NGUITools.Destroy(this.gameObject);
        }
        else
        {
        }
    }

    /// <summary>
    /// Holds at 00:00 once the time runs out, and shows minutes and seconds without padding, so 65
    /// seconds reads "1:5".
    /// </summary>
    void TimeStart()
    {
        if (m_TimeoutSec == 0)
        {
            lb_Time.text = "00:00";
            return;
        }
        lb_Time.text = string.Format("{0}:{1}", m_TimeoutSec / 60, m_TimeoutSec % 60);
        m_TimeoutSec--;
    }

    /// <summary>
    /// Sends an approving vote and hides both buttons so the vote is cast once.
    /// </summary>
    void BtnAgreeOnClick(GameObject btn)
    {
        SendUtilsGame.SendDismissionAsk(true);
        btn_Agree.SetActive(false);
        btn_Refuse.SetActive(false);
    }

    /// <summary>
    /// Sends a refusing vote; the server's reply then reaches every open panel.
    /// </summary>
    void BtnRefuserOnClick(GameObject btn)
    {
        SendUtilsGame.SendDismissionAsk(false);
        btn_Agree.SetActive(false);
        btn_Refuse.SetActive(false);
    }

    void BtnExitOnClick(GameObject btn)
    {
        NGUITools.Destroy(this.gameObject);
    }
}
