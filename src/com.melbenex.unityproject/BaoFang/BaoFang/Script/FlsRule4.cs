/*
 * Builds the room-creation rules for this panel from its toggles and option buttons, shows the
 * matching diamond costs, and sends the rules to the game server. Start hooks every scene toggle
 * to OnToggleValueChange, which rewrites the cost labels. It also gives each option button a click
 * handler that flips its sprite between two names, and that sprite name is the option's state.
 * OnCreateBtnClick reads the toggles and sprites into the shared m_Rule, applies club overrides
 * when RoomOperateManager m_Type is 3, and raises the create-room event. OnLoginFinish later
 * serializes m_Rule, so OnCreateBtnClick must run first for the request to carry the player's
 * choices.
 */
using UnityEngine;
using static CmdBaofang;
using System;

public class FlsRule4 : MonoBehaviour
{
    /// <summary>
    /// OnLoginFinish and OnCreateBtnClick return at once when the code they receive differs from
    /// this value, so only the panel whose m_Code matches acts on a call.
    /// </summary>
    public int m_Code;
    /// <summary>
    /// Passed as the argument of the BaoFang_Room_Event_CreateRoom message at the end of
    /// OnCreateBtnClick.
    /// </summary>
    private int m_KindID = 300;

    /// <summary>
    /// The round-count toggles belong to FLSRoomManager, not to this component. OnCreateBtnClick
    /// turns the first checked one into a round count.
    /// </summary>
    public GameObject[] RoundGroup
    {
        get
        {
            return FLSRoomManager.Instance.RoundGroup;
        }
    }

    /// <summary>
    /// Each option button stores its state in its UISprite name. OnCreateBtnClick reads check_box_2
    /// as 1 and any other name as 2, and ReCoverGameRule shows choose_btn_1 for a saved 2.
    /// </summary>
    public GameObject btn_DaiKanDaiMao;
    public GameObject btn_YiKeShu;
    public GameObject btn_LiangYuanJu;
    public GameObject btn_ZiMoDaiHong;
    public GameObject btn_XueLiuPlay;

    /// <summary>
    /// Payment toggles are identified by their parent's name (Ower, QunZhu or AA). Entries 0 and 2
    /// also decide which costs DiamondGroup shows.
    /// </summary>
    public GameObject[] PayDiamondGroup;
    /// <summary>
    /// Labels showing the diamond cost, written by SetDiaMond; label i shows count[i].
    /// </summary>
    public GameObject[] DiamondGroup;
    /// <summary>
    /// OnCreateBtnClick fills this, SetClubParater overrides parts of it, and SendCreateRoomCmd
    /// serializes it into the request.
    /// </summary>
    private FlsRule m_Rule = new FlsRule();
    public GameObject[] RoundGrooup;
    void Start()
    {

        // FindObjectsOfType returns every active UIToggle in the loaded scenes, not only those
        // under this object, so a change to any toggle refreshes the cost labels.
        UIToggle[] toggles = FindObjectsOfType<UIToggle>();
        EventDelegate ed = new EventDelegate(this, "OnToggleValueChange");
        foreach (UIToggle t in toggles)
        {
            EventDelegate.Add(t.onChange, new EventDelegate.Callback(OnToggleValueChange));
        }
        if (btn_DaiKanDaiMao != null)
        {
            UIEventListener.Get(btn_DaiKanDaiMao).onClick = (go) =>
            {
                OnClickEvent(btn_DaiKanDaiMao);
            };
        }
        if (btn_YiKeShu != null)
        {
            UIEventListener.Get(btn_YiKeShu).onClick = (go) =>
            {
                OnClickEvent(btn_YiKeShu);
            };
        }
        if (btn_LiangYuanJu != null)
        {
            UIEventListener.Get(btn_LiangYuanJu).onClick = (go) =>
            {
                OnClickEvent(btn_LiangYuanJu);
            };
        }
        if (btn_ZiMoDaiHong != null)
        {
            UIEventListener.Get(btn_ZiMoDaiHong).onClick = (go) =>
            {
                OnClickEvent(btn_ZiMoDaiHong);
            };
        }
        if (btn_XueLiuPlay != null)
        {
            UIEventListener.Get(btn_XueLiuPlay).onClick = (go) =>
            {
                OnClickEvent(btn_XueLiuPlay);
            };
        }
        // Outside club mode (m_Type 3), the parent holding PayDiamondGroup[1] is hidden and the
        // saved choices are restored. In club mode nothing is restored, and SetClubParater applies
        // the club's values when the room is created.
        if (RoomOperateManager.Instance.m_Type != 3)
        {
            PayDiamondGroup[1].transform.parent.gameObject.SetActive(false);
            ReCoverGameRule();
        }

    }
    /// <summary>
    /// 恢复之前的选择规则
    /// </summary>
    private void ReCoverGameRule()
    {
        // PlayerPrefs.GetInt yields 0 for a missing key, so only a stored 2 changes a button. Any
        // other value leaves the sprite as it was authored.
        int un_DaiKanDaiMao = PlayerPrefs.GetInt("MaoKan");
        if (un_DaiKanDaiMao == 2)
        {
            btn_DaiKanDaiMao.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        int SaveOneTreeToLocal = PlayerPrefs.GetInt("SaveOneTreeToLocal");
        if (SaveOneTreeToLocal == 2)
        {
            btn_YiKeShu.GetComponent<UISprite>().spriteName = "choose_btn_1";

        }
        int SaveTwoSentenceToLocal = PlayerPrefs.GetInt("SaveTwoSentenceToLocal");
        if (SaveTwoSentenceToLocal == 2)
        {
            btn_LiangYuanJu.GetComponent<UISprite>().spriteName = "choose_btn_1";

        }
        int SaveZiMoDaiHongToLocal = PlayerPrefs.GetInt("SaveZiMoDaiHongToLocal");
        if (SaveZiMoDaiHongToLocal == 2)
        {
            btn_ZiMoDaiHong.GetComponent<UISprite>().spriteName = "choose_btn_1";

        }
        int SaveXueLiuPlayToLocal = PlayerPrefs.GetInt("SaveXueLiuPlayToLocal");
        if (SaveXueLiuPlayToLocal == 2)
        {
            btn_XueLiuPlay.GetComponent<UISprite>().spriteName = "choose_btn_1";

        }
    }

    void Update()
    {

    }
    /// <summary>
    /// The checks run in order, and each later call overwrites the labels. If PayDiamondGroup[2] is
    /// on, the costs are 1 and 2; otherwise, if PayDiamondGroup[0] is on, they are 3 and 6. In club
    /// mode, a club whose cbPayDiamondFrom is 1 forces 2 and 4 over either. If none of these
    /// applies, the labels keep their last text.
    /// </summary>
    void OnToggleValueChange()
    {
        if (PayDiamondGroup[2].GetComponent<UIToggle>().value)
        {
            SetDiaMond(1);
        }
        else if (PayDiamondGroup[0].GetComponent<UIToggle>().value)
        {
            SetDiaMond(2);
        }
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            if (ClubMainManager.m_GameClub.cbPayDiamondFrom == 1)
            {
                SetDiaMond(3);
            }
        }
    }
    /// <summary>
    /// Writes count[i], prefixed with a minus sign, into label i; for example, type 2 gives -3 and
    /// -6. A type other than 1, 2 or 3 changes nothing.
    /// </summary>
    private void SetDiaMond(int type)
    {
        int[] count = null;
        if (type == 1)
        {
            count = new int[] { 1, 2 };
        }
        if (type == 1)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + count[i];
            }
        }
        if (type == 2)
        {
            count = new int[] { 3, 6 };
        }
        if (type == 2)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + count[i];
            }
        }
        if (type == 3)
        {
            count = new int[] { 2, 4 };
        }
        if (type == 3)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + count[i];
            }
        }
    }
    /// <summary>
    /// Flips the sprite between the two names. Any starting name other than check_box_2 becomes
    /// check_box_2 on the first click.
    /// </summary>
    private void OnClickEvent(GameObject btn)
    {
        if (btn.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            btn.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        else
        {
            btn.GetComponent<UISprite>().spriteName = "check_box_2";
        }
    }
    /// <summary>
    /// Sends the stored rule only when the local player's cbUserStatus is 0 or 1; any other status
    /// does nothing.
    /// </summary>
    void OnLoginFinish(int code)
    {
        Debug.LogWarning(this.gameObject.name + ":OnLoginFinish m_Code = " + m_Code);
        if (code != m_Code)
        {
            return;
        }
        GamePlayer player = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);
        switch (player.cbUserStatus)
        {
            case 0:
            case 1:
                SendCreateRoomCmd();
                break;

        }
    }

    void OnCreateBtnClick(int code)
    {
        Debug.LogWarning(this.gameObject.name + ":OnCreateBtnClick m_Code = " + m_Code);
        if (code != m_Code)
        {
            return;
        }
        // Fixed defaults come first, so options with no control on this panel are still sent with
        // defined values. m_Round is not reset here and keeps its previous value if no round
        // toggle is checked.
        m_Rule.m_PoScore = 1;
        m_Rule.m_DaiMaoDaiKan = 1;
        m_Rule.m_DiScore = 1;
        m_Rule.m_PayDiamond = 0;
        m_Rule.m_GameType = 3;
        m_Rule.m_OneTree = 1;
        m_Rule.m_TwoSentence = 1;
        m_Rule.m_ZiMoDaiHong = 1;
        m_Rule.m_ChaTing = 0;
        m_Rule.m_QieMao = 0;
        m_Rule.m_ZiMoFanBei = 0;
        m_Rule.m_BaoChong = 0;
        m_Rule.m_PiaoKind = 0;
        m_Rule.m_CheAnMao = 0;
        m_Rule.m_SanShiYiHu = 0;
        m_Rule.m_Xueliu = 2;
        // The first checked round toggle wins, and its parent's name is the key into
        // m_RoundFLSMap.
        for (int i = 0; i < RoundGroup.Length; i++)
        {
            GameObject checkbox = RoundGroup[i];
            if (checkbox.GetComponent<UIToggle>().value)
            {
                m_Rule.m_Round = RoomOperateManager.Instance.m_RoundFLSMap[checkbox.transform.parent.name];
                break;
            }

        }

        // This loop has no break, so if more than one toggle reads on, the last one in array order
        // sets m_PayDiamond. A parent name outside the three cases leaves it at 0.
        for (int j = 0; j < PayDiamondGroup.Length; j++)
        {
            GameObject checkbox = PayDiamondGroup[j];
            if (checkbox.GetComponent<UIToggle>().value)
            {
                switch (checkbox.transform.parent.name)
                {
                    case "Ower":
                        m_Rule.m_PayDiamond = 0;
                        break;
                    case "QunZhu":
                        m_Rule.m_PayDiamond = 1;
                        break;
                    case "AA":
                        m_Rule.m_PayDiamond = 2;
                        break;
                }
            }
        }

        if (btn_DaiKanDaiMao.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            m_Rule.m_DaiMaoDaiKan = 1;
        }
        else
        {
            m_Rule.m_DaiMaoDaiKan = 2;
        }
        if (btn_YiKeShu.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            m_Rule.m_OneTree = 1;
        }
        else
        {
            m_Rule.m_OneTree = 2;
        }
        if (btn_LiangYuanJu.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            m_Rule.m_TwoSentence = 1;
        }
        else
        {
            m_Rule.m_TwoSentence = 2;
        }
        if (btn_ZiMoDaiHong.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            m_Rule.m_ZiMoDaiHong = 1;
        }
        else
        {
            m_Rule.m_ZiMoDaiHong = 2;
        }

        if (btn_XueLiuPlay.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            m_Rule.m_Xueliu = 1;
        }
        else
        {
            m_Rule.m_Xueliu = 2;
        }
        // Club overrides run after the UI has been read, so they replace the player's choices.
        Global.CurGameType = GameType.FLS;
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            SetClubParater();
        }
        MessageEvent.Instance.SendMessage("BaoFang_Room_Event_CreateRoom", m_KindID);
    }

    /// <summary>
    /// 设置俱乐部房间
    /// </summary>
    private void SetClubParater()
    {
        // A cbRoundNumber of byte.MaxValue keeps the UI's round count. Each dwRules index used
        // here (1, 5, 6 and 7) matches the dwGameInfoArray slot of the field it sets. A club value
        // takes effect only when it is 2, so the club can force these options to 2 but never to 1.
        tagGameClub club = ClubMainManager.m_GameClub;
        if (club.cbRoundNumber != byte.MaxValue)
        {
            m_Rule.m_Round = club.cbRoundNumber;
        }
        if (club.cbPayDiamondFrom == 1)
        {
            // Only a club pay source of 1 overrides the player's pick; any other club value leaves
            // it.
            m_Rule.m_PayDiamond = club.cbPayDiamondFrom;
        }
        if (club.dwRules[1] == 2)
        {
            m_Rule.m_DaiMaoDaiKan = club.dwRules[1];
        }
        if (club.dwRules[5] == 2)
        {
            m_Rule.m_OneTree = club.dwRules[5];
        }
        if (club.dwRules[6] == 2)
        {
            m_Rule.m_TwoSentence = club.dwRules[6];
        }
        if (club.dwRules[7] == 2)
        {
            m_Rule.m_ZiMoDaiHong = club.dwRules[7];
        }
    }

    private void SendCreateRoomCmd()
    {
        // m_Type 0 sends an invite-create request with code 404. Every other type sends a club
        // host-sit request with code 405 that carries the club ID. Both use ushort.MaxValue for
        // the table and chair IDs.
        if (RoomOperateManager.Instance.m_Type == 0)
        {
            CMD_GR_InviteCreateTableReq req = new CMD_GR_InviteCreateTableReq();
            req.wTableID = ushort.MaxValue;
            req.wChairID = ushort.MaxValue;
            req.cbPassLen = 0;
            req.cbRoundNumber = m_Rule.m_Round;//局数
            req.cbPiao = m_Rule.m_PiaoKind;//飘分
            req.cbPayDiamondFrom = m_Rule.m_PayDiamond;//支付方式
            // Ten extended attributes, all zero.
            req.dwExtendAttr = new int[10];
            for (int i = 0; i < req.dwExtendAttr.Length; i++)
            {
                req.dwExtendAttr[i] = 0;
            }
            // Slot i holds the same rule field in both branches, and the 14 slots must keep this
            // order.
            req.cbArrayLen = 14;
            req.dwGameInfoArray = new uint[req.cbArrayLen];
            req.dwGameInfoArray[0] = m_Rule.m_PoScore;
            req.dwGameInfoArray[1] = m_Rule.m_DaiMaoDaiKan;
            req.dwGameInfoArray[2] = m_Rule.m_GameType;
            req.dwGameInfoArray[3] = m_Rule.m_SanShiYiHu;
            req.dwGameInfoArray[4] = m_Rule.m_ZiMoFanBei;
            req.dwGameInfoArray[5] = m_Rule.m_OneTree;
            req.dwGameInfoArray[6] = m_Rule.m_TwoSentence;
            req.dwGameInfoArray[7] = m_Rule.m_ZiMoDaiHong;
            req.dwGameInfoArray[8] = m_Rule.m_DiScore;
            req.dwGameInfoArray[9] = m_Rule.m_QieMao;
            req.dwGameInfoArray[10] = m_Rule.m_ChaTing;
            req.dwGameInfoArray[11] = m_Rule.m_CheAnMao;
            req.dwGameInfoArray[12] = m_Rule.m_BaoChong;
            req.dwGameInfoArray[13] = m_Rule.m_Xueliu;
            Debug.LogWarning("----------- req.dwGameInfoArray[13]:" + req.dwGameInfoArray[13]);
            SocketManage.Instance.SendData(SocketCode.GameServer, 404, 1, req.ToArray(), true);
        }
        else
        {
            CMD_GR_Club_TableHostSitReq userSitReq = new CMD_GR_Club_TableHostSitReq();
            userSitReq.wTableID = ushort.MaxValue;
            userSitReq.wChairID = ushort.MaxValue;
            userSitReq.cbPassLen = 0;

            userSitReq.cbRoundNumber = m_Rule.m_Round;//局数
            userSitReq.cbPiao = m_Rule.m_PiaoKind;//飘分
            userSitReq.cbPayDiamondFrom = m_Rule.m_PayDiamond;//支付方式
            userSitReq.dwExtendAttr = new int[10];
            for (int i = 0; i < userSitReq.dwExtendAttr.Length; i++)
            {
                userSitReq.dwExtendAttr[i] = 0;
            }
            userSitReq.cbArrayLen = 14;
            userSitReq.dwGameInfoArray = new uint[userSitReq.cbArrayLen];
            userSitReq.dwGameInfoArray[0] = m_Rule.m_PoScore;
            userSitReq.dwGameInfoArray[1] = m_Rule.m_DaiMaoDaiKan;
            userSitReq.dwGameInfoArray[2] = m_Rule.m_GameType;
            userSitReq.dwGameInfoArray[3] = m_Rule.m_SanShiYiHu;
            userSitReq.dwGameInfoArray[4] = m_Rule.m_ZiMoFanBei;
            userSitReq.dwGameInfoArray[5] = m_Rule.m_OneTree;
            userSitReq.dwGameInfoArray[6] = m_Rule.m_TwoSentence;
            userSitReq.dwGameInfoArray[7] = m_Rule.m_ZiMoDaiHong;
            userSitReq.dwGameInfoArray[8] = m_Rule.m_DiScore;
            userSitReq.dwGameInfoArray[9] = m_Rule.m_QieMao;
            userSitReq.dwGameInfoArray[10] = m_Rule.m_ChaTing;
            userSitReq.dwGameInfoArray[11] = m_Rule.m_CheAnMao;
            userSitReq.dwGameInfoArray[12] = m_Rule.m_BaoChong;
            userSitReq.dwGameInfoArray[13] = m_Rule.m_Xueliu;

            userSitReq.dwClubID = (ushort)ClubMainManager.m_GameClub.dwClubID;
            Debug.LogWarning(" userSitReq.cbPayDiamondFrom:" + userSitReq.cbPayDiamondFrom);
            SocketManage.Instance.SendData(SocketCode.GameServer, 405, 1, userSitReq.ToArray(), true);
        }
    }
}
