/*
 * Shows the dismissal vote panel for games other than SDRSDZ. BaoFangManager creates it and calls
 * SetInfo, which fills in the applicant and the other seated players and starts a once-per-second
 * countdown. The static Instance, set in Awake, lets BaoFangManager push each vote in through
 * setUserStatus. The vote buttons send the choice and then hide, and the
 * Game_Event_DisGame_Panel_Btn_Exit_True message stops the timer and shows the exit button.
 */
using UnityEngine;
using System.Collections.Generic;


public class DismissionGameView : MonoBehaviour, DFICommand
{
    static DismissionGameView _instance;
    public static DismissionGameView Instance
    {
        get { return _instance; }
    }

    [SerializeField]
    UILabel UI_ApplyUser;
    [SerializeField]
    UILabel[] UI_OtherUser;

    /// <summary>
    /// Holds the chair number shown in each UI_OtherUser slot, using the same index; SetInfo sizes
    /// it to two.
    /// </summary>
    ushort[] OtherUserChair;
    [SerializeField]
    UILabel UI_Timer;
    [SerializeField]
    GameObject UI_BtnAgree;
    [SerializeField]
    GameObject UI_Refuse;
    [SerializeField]
    GameObject UI_Exit;

    /// <summary>
    /// Maps a chair number to the label showing that player's status.
    /// </summary>
    Dictionary<int, UILabel> m_ChairMap = new Dictionary<int, UILabel>();

    string[] m_Events =  new string[]
    {
        "MDM_GF_GAME_SUB_S_APPLY_DISMISSION_REPLY",
        "Game_Event_DisGame_Panel_Btn_Exit_True"
    };

    /// <summary>
    /// Remaining seconds of the vote, counted down by TimeStart.
    /// </summary>
    private uint m_TimeoutSec;


    void Awake()
    {
        // Each panel that wakes replaces the static instance, so Instance points at the most
        // recent one.
        _instance = this;
        MessageEvent.Instance.RegMultiCmd(this, m_Events);
    }
    // Use this for initialization
    void Start()
    {
        // After one click both vote buttons are hidden, so a player casts only one vote from this
        // panel.
        UIEventListener.Get(UI_BtnAgree).onClick = (GameObject go) =>
        {
            SendUtilsGame.SendDismissionAsk(true);
            UI_BtnAgree.SetActive(false);
            UI_Refuse.SetActive(false);
        };

        UIEventListener.Get(UI_Refuse).onClick = (GameObject go) =>
        {
            SendUtilsGame.SendDismissionAsk(false);
            UI_BtnAgree.SetActive(false);
            UI_Refuse.SetActive(false);
        };

        UIEventListener.Get(UI_Exit).onClick = (GameObject go) =>
        {
            UIManage.Instance.HidePrefabs(GameObject.Find("DismissionGame(Clone)"));
        };

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Events);
    }

    /// <summary>
    /// 分去消息类型请自行定义
    /// </summary>
    /// <param name="msg"></param>
    public void Execute(Message msg)
    {
        switch (msg.Name)
        {
            case "MDM_GF_GAME_SUB_S_APPLY_DISMISSION_REPLY":
                break;

            case "Game_Event_DisGame_Panel_Btn_Exit_True":
                // Approval from the server ends the countdown, shows 00:00 and reveals the exit
                // button.
                if (IsInvoking("TimeStart"))
                    CancelInvoke("TimeStart");
                UI_Timer.text = "00:00";
                UI_Exit.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void SetInfo(CmdBaofang.CMD_S_ApplyDissmissionGameReq cmd)
    {
        m_ChairMap = new Dictionary<int, UILabel>();
        m_ChairMap.Clear();
        GamePlayer _otherPlayer = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, cmd.wChairID);


        string test = _otherPlayer != null ? Utility.GetPlatfromEncodingString(_otherPlayer.szName) : string.Empty;
        Debug.LogWarning("-----------name:" + test);
        if (_otherPlayer != null)
        {
            UI_ApplyUser.text = "玩家" + test + "申请解散房间";
        }

        int num = 0;
        // The applicant does not vote, so its vote buttons are hidden.
        if ((ushort)DataManager.Instance.GameData.meChairID == cmd.wChairID)
        {
            UI_BtnAgree.SetActive(false);
            UI_Refuse.SetActive(false);
        }

        // Label slots are filled in chair order, skipping the applicant and empty chairs. For
        // example, with the applicant at chair 1, chairs 0 and 2 go to slots 0 and 1.
        OtherUserChair = new ushort[2];
        for (int i = 0; i < cmd.bAgreeDismission.Length; i++)
        {
            Debug.LogWarning("--------cmd.wChairID:" + cmd.wChairID);
            if (i == cmd.wChairID)
                continue;
            if (UI_OtherUser[num] != null)
            {
                GamePlayer _otherPlayer1 = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, i);
                if (_otherPlayer1 != null)
                {
                    string test1 = Utility.GetPlatfromEncodingString(_otherPlayer1.szName);
                    Debug.LogWarning("-----------AgreeName:" + test1);
                    UI_OtherUser[num].text = "玩家" + test1 + "等待选择";
                    OtherUserChair[num] = (ushort)i;
                    m_ChairMap.Add(i, UI_OtherUser[num]);
                    num++;
                }
            }
        }

        m_TimeoutSec = cmd.dwLeftTime;
        // The first tick runs at once and then one follows every second.
        InvokeRepeating("TimeStart", 0, 1);
    }

    /// <summary>
    /// Stops counting at zero but keeps showing 00:00 until the repeating call is cancelled. There
    /// is no zero padding, so 125 seconds shows as "2:5".
    /// </summary>
    void TimeStart()
    {
        if (m_TimeoutSec == 0)
        {
            UI_Timer.text = "00:00";
            return;
        }
        UI_Timer.text = string.Format("{0}:{1}", m_TimeoutSec / 60, m_TimeoutSec % 60);
        m_TimeoutSec--;
    }

    /// <summary>
    /// Finds the slot whose chair matches the voter. An approval updates that label, and a refusal
    /// raises an alert instead.
    /// </summary>
    public void setUserStatus(CmdBaofang.CMD_S_ApplyDissmissionGameReply cmd)
    {
        GamePlayer _otherPlayer = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, cmd.wChairID);
        if (_otherPlayer == null)
            return;
        for (int i = 0; i < 2; i++)
        {
            if (OtherUserChair[i] == _otherPlayer.wChairID)
            {
                if (cmd.bAgree)
                {
                    string name = Utility.GetPlatfromEncodingString(_otherPlayer.szName);
                    UI_OtherUser[i].text = "玩家" + name + "同意解散房间";
                }
                else
                {
                    UIManage.Instance.ShowAlert(string.Empty, "玩家[" + Utility.GetPlatfromEncodingString(_otherPlayer.szName) + "]拒绝解散房间", true, "确定", null);
                }

            }
        }
    }
}
