/*
 * Builds an FlsRule from the create-room panel's NGUI toggles and two sprite-state buttons, then
 * sends it to the game server as a create-table request. Start hooks every UIToggle in the scene
 * to the diamond-cost label refresh and wires the two buttons to flip their sprite. Outside m_Type
 * 3, it also hides the second pay option and restores the saved base score and button states from
 * PlayerPrefs. OnCreateBtnClick resets m_Rule, reads the panel, applies club overrides when m_Type
 * is 3 and posts the create-room message. OnLoginFinish later serializes that same m_Rule, so it
 * relies on OnCreateBtnClick having run first; otherwise it sends default or earlier values.
 */
using UnityEngine;
using System.Linq;
using Regedit;
using static CmdBaofang;

public class FlsRule2 : MonoBehaviour {
    /// <summary>
    /// OnLoginFinish and OnCreateBtnClick both return at once unless the code passed in equals this
    /// value, so only the panel whose m_Code matches acts on the call.
    /// </summary>
    public int m_Code;
    //分数等级
    public GameObject[] ScoreGroup;
    /// <summary>
    /// The parent name ("Ower", "QunZhu" or "AA") picks m_PayDiamond. Indexes 0 and 2 also drive
    /// the cost labels, and outside m_Type 3 Start hides the parent of index 1.
    /// </summary>
    public GameObject[] PayDiamondGroup;
    /// <summary>
    /// Sent as the payload of the create-room message.
    /// </summary>
    private int m_KindID = 300;
    /// <summary>
    /// The sprite name is this button's state: "check_box_2" reads as 1 in m_DaiMaoDaiKan, and any
    /// other sprite reads as 2.
    /// </summary>
    public GameObject btn_DaiMaoDaiKan;
    /// <summary>
    /// Read by sprite name: "choose_btn_1" sets m_CheAnMao to 2, otherwise the default of 1 stays.
    /// </summary>
    public GameObject btn_CheAnMao;
    /// <summary>
    /// Label i receives the i-th entry of the two-value table that SetDiaMond picks.
    /// </summary>
    public GameObject[] DiamondGroup;//钻石赋值
    public GameObject[] RoundGrooup;
    /// <summary>
    /// Fetched from FLSRoomManager.Instance on every access, so the round toggles come from that
    /// shared manager.
    /// </summary>
    public GameObject[] RoundGroup { get { return FLSRoomManager.Instance.RoundGroup; } }


    /// <summary>
    /// Filled by OnCreateBtnClick and serialized by SendCreateRoomCmd. It lives as long as this
    /// component, so a field the click does not reset keeps its last value.
    /// </summary>
    private FlsRule m_Rule = new FlsRule();
    void Start()
    {
        // Finds every active UIToggle in the scene, not only this panel's, so a change to any of
        // them refreshes the cost labels.
        var checkBox = GameObject.FindObjectsOfType<UIToggle>();
        var changeDelegate = new EventDelegate(this, "OnToggleValueChange");
        //html5提示：如果循环绑定，但是开辟内存比较多
        foreach (var cb in checkBox)
        {
            EventDelegate.Add(cb.onChange, OnToggleValueChange);
        }
        if (btn_DaiMaoDaiKan != null)
        {
            UIEventListener.Get(btn_DaiMaoDaiKan).onClick =delegate(GameObject btn) { OnClickEvent(btn_DaiMaoDaiKan); };
        }
        if (btn_CheAnMao != null)
        {
            UIEventListener.Get(btn_CheAnMao).onClick = delegate(GameObject btn)  { OnClickEvent(btn_CheAnMao); };
        }

        //小结界面邀请好友
        if (RoomOperateManager.Instance.m_Type != 3)
        {
            // Outside club mode (m_Type 3), the second pay option is hidden and saved choices are
            // restored; in club mode the panel keeps its scene state.
            PayDiamondGroup[1].transform.parent.gameObject.SetActive(false);
            RecoverBaseScore();
            // Only a saved 2 shows the button as chosen. Any other value, including the 0 that
            // GetInt returns for a missing key, leaves the sprite as set in the scene.
            if (PlayerPrefs.GetInt("MaoKan") == 2)
            {
                btn_DaiMaoDaiKan.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }
            if (PlayerPrefs.GetInt("SaveCheAnMao") == 2)
            {
                btn_CheAnMao.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }
        }
    }

    void Update()
    {

    }
    //恢复分数等级
    void RecoverBaseScore()
    {
        // GetInt returns 0 when the key is absent, so 0 means nothing was saved and the toggles
        // are left untouched.
        int baseScore = PlayerPrefs.GetInt("BaseScore");
        if (baseScore == 0)
        {
            return;
        }
        // For example, a saved 3 looks for the toggle whose parent is named "Score3", switches it
        // on and switches every other one off.
        string scorename = "Score" + baseScore;
        bool isFind = false;
        for (int i = 0; i < ScoreGroup.Length; i++)
        {
            if (ScoreGroup[i].transform.parent.name.Equals(scorename))
            {
                ScoreGroup[i].GetComponent<UIToggle>().value = true;
                isFind = true;
            }
            else
            {
                ScoreGroup[i].GetComponent<UIToggle>().value = false;
            }
        }
        // A saved value with no matching toggle, such as 4, leaves all of them off after the loop,
        // so the first toggle is switched on to keep one selected.
        if (!isFind)
        {
            ScoreGroup[0].GetComponent<UIToggle>().value = true;
        }
    }

    /// <summary>
    /// Flips the button between "check_box_2" and "choose_btn_1". The sprite is the only record of
    /// this choice, and OnCreateBtnClick reads it back from there.
    /// </summary>
    void OnClickEvent(GameObject btn)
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
    /// Builds and sends the request from m_Rule only when the local player's status is US_FREE or
    /// US_SIT; any other status does nothing.
    /// </summary>
    void OnLoginFinish(int code)
    {
        Debug.LogWarning(gameObject.name + ":OnLoginFinish m_Code = " + m_Code);
        if (code != m_Code)
            return;
        GamePlayer player = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);
        switch (player.cbUserStatus)
        {
            case CmdGlobal.US_FREE:
            case CmdGlobal.US_SIT:
                SendCreateRoomCmd();
                break;
        }
    }

    /// <summary>
    /// Rebuilds m_Rule on each click: every rule except m_Round is first set to a default, then
    /// panel choices and, in club mode, club settings override it. As a result, only m_Round can
    /// survive from an earlier click, and only when no round toggle is on.
    /// </summary>
    void OnCreateBtnClick(int code)
    {
        Debug.LogWarning(gameObject.name + ":OnCreateBtnClick m_Code = " + m_Code);
        if (code != m_Code)
            return;
        // Defaults for this variant: game type 6, base score 1, CheAnMao and DaiMaoDaiKan 1, and
        // every other listed option 0.
        m_Rule.m_PoScore = 1;           //破分
        m_Rule.m_CheAnMao = 1;          //撤砸错
        m_Rule.m_GameType = 6;          //开局类型
        m_Rule.m_DiScore = 1;           //低分
        m_Rule.m_DaiMaoDaiKan = 1;      //猫看走显示
        m_Rule.m_PayDiamond = 0;        //支付方式
        m_Rule.m_ChaTing = 0;           //查叫
        m_Rule.m_SanShiYiHu = 0;        //三十一胡
        m_Rule.m_ZiMoDaiHong = 0;       //自摸带红
        m_Rule.m_QieMao = 0;            //切猫
        m_Rule.m_ZiMoFanBei = 0;        //自摸翻倍
        m_Rule.m_BaoChong = 0;          //爆冲玩法
        m_Rule.m_PiaoKind = 0;          //飘分
        m_Rule.m_OneTree = 0;           //一扎
        m_Rule.m_TwoSentence = 0;       //两句话


        //房卡局数
        for (int i = 0; i < RoundGroup.Length; i++)
        {
            var btn = RoundGroup[i];
            // The first checked round toggle wins because of the break; its parent name is the key
            // into m_RoundFLSMap.
            if (btn.GetComponent<UIToggle>().value)
            {
                m_Rule.m_Round = RoomOperateManager.Instance.m_RoundFLSMap[btn.transform.parent.name];
                break;
            }
        }

        //分数等级
        for (int j = 0; j < ScoreGroup.Length; j++)
        {
            var btn = ScoreGroup[j];
            // There is no break, so the last checked toggle wins. A parent name outside the four
            // cases leaves m_DiScore at its default of 1.
            if (btn.GetComponent<UIToggle>().value)
            {
                switch (btn.transform.parent.name)
                {
                    case "Score1":
                        m_Rule.m_DiScore = 1;
                        break;
                    case "Score2":
                        m_Rule.m_DiScore = 2;
                        break;
                    case "Score3":
                        m_Rule.m_DiScore = 3;
                        break;
                    case "Score5":
                        m_Rule.m_DiScore = 5;
                        break;
                }
            }
        }

        //支付方式
        for (int i = 0; i < PayDiamondGroup.Length; i++)
        {
            var btn = PayDiamondGroup[i];
            // Same pattern as the score loop: "Ower" gives 0, "QunZhu" 1 and "AA" 2. With no
            // match, the default of 0 stays.
            if (btn.GetComponent<UIToggle>().value)
            {
                switch (btn.transform.parent.name)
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
        // Both buttons are read by sprite name; GetBtnMaoKanTypeParm turns btn_DaiMaoDaiKan's
        // sprite into 1 or 2.
        m_Rule.m_DaiMaoDaiKan = GetBtnMaoKanTypeParm(btn_DaiMaoDaiKan);
        if (btn_CheAnMao.GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
        {
            m_Rule.m_CheAnMao = 2;
        }

        Global.CurGameType = GameType.FLS;
        // Club values are applied after the panel values so that they override them.
        if (RoomOperateManager.Instance.m_Type == 3)
        {//俱乐部
            SetClubParater();
        }
        MessageEvent.Instance.SendMessage("BaoFang_Room_Event_CreateRoom", m_KindID);//创建事件

    }
    /// <summary>
    /// Reads btn_DaiMaoDaiKan's sprite: "check_box_2" returns 1, and any other sprite returns 2.
    /// </summary>
    byte GetBtnMaoKanTypeParm(GameObject btn)
    {
        byte value = 0;
        if (btn_DaiMaoDaiKan.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            value = 1;
        }
        else
        {
            value = 2;
        }
        return value;
    }

    /// <summary>
    /// Each club setting overrides only under its own condition. Round and base score apply unless
    /// the club value is 255, and payment only when it is 1. CheAnMao and DaiMaoDaiKan apply only
    /// when the club rule is 2; any other club value leaves the panel choice in place.
    /// </summary>
    void SetClubParater()
    {
        var club = ClubMainManager.m_GameClub;
        //房卡局数
        if (club.cbRoundNumber != 255)
        {
            m_Rule.m_Round = club.cbRoundNumber;
        }
        //支付方式
        if (club.cbPayDiamondFrom == 1)
        {
            m_Rule.m_PayDiamond = club.cbPayDiamondFrom;
        }
        //低分
        if (club.dwRules[8] != 255)
        {
            // dwRules shares slot numbers with dwGameInfoArray in SendCreateRoomCmd: 1 is
            // DaiMaoDaiKan, 8 is base score and 11 is CheAnMao.
            m_Rule.m_DiScore = club.dwRules[8];
        }
        //测安猫
        if (club.dwRules[11] == (uint)2)
        {
            m_Rule.m_CheAnMao = club.dwRules[11];
        }
        //猫看走显示
        if (club.dwRules[1] == (uint)2)
        {
            m_Rule.m_DaiMaoDaiKan = club.dwRules[1];
        }
    }

    /// <summary>
    /// 支付方式个钻数量显示赋值
    /// </summary>
    void OnToggleValueChange()
    {
        // Index 2 is checked before index 0, so it wins when both are on; with neither on, the
        // labels keep their text. In club mode with cbPayDiamondFrom 1, the type 3 values are
        // written afterwards and replace either.
        if (PayDiamondGroup[2].GetComponent<UIToggle>().value)
        {
            SetDiaMond(1);
        }
        else if (PayDiamondGroup[0].GetComponent<UIToggle>().value)
        {
            SetDiaMond(2);
        }
        //如果是俱乐部支付方式进来
        if (RoomOperateManager.Instance.m_Type == 3 &&
            ClubMainManager.m_GameClub.cbPayDiamondFrom == 1)
        {
            SetDiaMond(3);
        }
    }
    //减少的数量
    void SetDiaMond(int type)
    {
        // Each type picks a two-value table and writes it as negative label text. Type 1 gives
        // "-1" and "-2", type 2 gives "-3" and "-6", and type 3 gives "-2" and "-4"; any other
        // type writes nothing.
        int[] value = null;

        //AA
        if (type == 1)
        {
            value = new int[] { 1, 2 };
        }
        if (type == 1)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + value[i];
            }
        }
        //群主
        if (type == 2)
        {
            value = new int[] { 3, 6 };
        }
        if (type == 2)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + value[i];
            }
        }
        //俱乐部 当type == 3 同时用于 创建房间或者俱乐部设置
        if (type == 3)
        {
            value = new int[] { 2, 4 };
        }
        if (type == 3)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + value[i];
            }
        }

    }

    void SendCreateRoomCmd()
    {
        // m_Type 0 sends the invite request with command 404. Any other m_Type, not only 3, takes
        // the club branch with 405 and adds the club ID.
        if (RoomOperateManager.Instance.m_Type == 0)//非俱乐部
        {
            CMD_GR_InviteCreateTableReq inviteReq = new CMD_GR_InviteCreateTableReq();
            inviteReq.wTableID = 65535;
            inviteReq.wChairID = 65535;
            inviteReq.cbPassLen = 0;
            inviteReq.cbRoundNumber = m_Rule.m_Round;
            inviteReq.cbPiao = m_Rule.m_PiaoKind;
            inviteReq.cbPayDiamondFrom = m_Rule.m_PayDiamond;

            // dwExtendAttr is sent as ten zeros.
            inviteReq.dwExtendAttr = new int[10];
            for (int i = 0; i < inviteReq.dwExtendAttr.Length; i++)
            {
                inviteReq.dwExtendAttr[i] = 0;
            }
            // cbArrayLen must match the 14 slots filled below. SetClubParater's dwRules indexes
            // follow this same slot order.
            inviteReq.cbArrayLen = 14;
            inviteReq.dwGameInfoArray = new uint[inviteReq.cbArrayLen];
            inviteReq.dwGameInfoArray[0] = m_Rule.m_PoScore;
            inviteReq.dwGameInfoArray[1] = m_Rule.m_DaiMaoDaiKan;
            inviteReq.dwGameInfoArray[2] = m_Rule.m_GameType;
            inviteReq.dwGameInfoArray[3] = m_Rule.m_SanShiYiHu;
            inviteReq.dwGameInfoArray[4] = m_Rule.m_ZiMoFanBei;
            inviteReq.dwGameInfoArray[5] = m_Rule.m_OneTree;
            inviteReq.dwGameInfoArray[6] = m_Rule.m_TwoSentence;
            inviteReq.dwGameInfoArray[7] = m_Rule.m_ZiMoDaiHong;
            inviteReq.dwGameInfoArray[8] = m_Rule.m_DiScore;
            inviteReq.dwGameInfoArray[9] = m_Rule.m_QieMao;
            inviteReq.dwGameInfoArray[10] = m_Rule.m_ChaTing;
            inviteReq.dwGameInfoArray[11] = m_Rule.m_CheAnMao;
            inviteReq.dwGameInfoArray[12] = m_Rule.m_BaoChong;
            // m_Xueliu is not assigned in this class, so it carries whatever value m_Rule already
            // holds.
            inviteReq.dwGameInfoArray[13] = m_Rule.m_Xueliu;
            SocketManage.Instance.SendData(SocketCode.GameServer, 404, 1, inviteReq.ToArray(), true);
        }
        else
        {//俱乐部
            CMD_GR_Club_TableHostSitReq userSitReq = new CMD_GR_Club_TableHostSitReq();
            userSitReq.wTableID = 65535;
            userSitReq.wChairID = 65535;
            userSitReq.cbPassLen = 0;
            userSitReq.cbRoundNumber = m_Rule.m_Round;
            userSitReq.cbPiao = m_Rule.m_PiaoKind;
            userSitReq.cbPayDiamondFrom = m_Rule.m_PayDiamond;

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
            // The club ID is narrowed to ushort before sending.
            userSitReq.dwClubID = (ushort)ClubMainManager.m_GameClub.dwClubID;
            Debug.LogWarning(" userSitReq.cbPayDiamondFrom:" + userSitReq.cbPayDiamondFrom);
            SocketManage.Instance.SendData(SocketCode.GameServer, 405, 1, userSitReq.ToArray(), true);
        }
    }

}
