/*
 * Drives a room-creation rules panel. It restores saved choices into toggles and checkbox-like
 * buttons, reads them back into an FlsRule, and sends that rule to the game server. Each checkbox
 * button keeps its state only in its UISprite name, which flips between "check_box_2" and
 * "choose_btn_1", and every reader compares against those two strings. OnCreateBtnClick fills
 * m_Rule and raises the "BaoFang_Room_Event_CreateRoom" message. OnLoginFinish sends m_Rule as it
 * stands through SendCreateRoomCmd, so it carries whatever the last OnCreateBtnClick left.
 * RoomOperateManager.Instance.m_Type picks the behaviour: 3 adds club overrides, and 0 selects the
 * non-club request.
 */
using UnityEngine;
using System.Collections.Generic;
using static CmdBaofang;
using static Message;


public class FlsRule1 : MonoBehaviour
{
    /// <summary>
    /// OnLoginFinish and OnCreateBtnClick both return at once unless their code argument equals
    /// this value.
    /// </summary>
    public int m_Code;
    public GameObject[] ScoreGroup;
    public GameObject DaiHongGroup;
    public GameObject[] PayDiamondGroup;
    public GameObject btn_DaiMaoDaiKan;
    public GameObject btn_HuScorelimite;
    public GameObject btn_ZiMoDaiHong;
    public GameObject btn_QieMao;
    public GameObject btn_ChaYingTing;
    public GameObject btn_ChaRuanTing;
    public GameObject[] DiamondGroup;

    /// <summary>
    /// Passed as the argument of the "BaoFang_Room_Event_CreateRoom" message at the end of
    /// OnCreateBtnClick.
    /// </summary>
    private int m_KindID = 300;

    /// <summary>
    /// Holds the rule between calls. OnCreateBtnClick resets most fields to defaults but not
    /// m_Round or m_Xueliu, and SendCreateRoomCmd reads it as it stands.
    /// </summary>
    FlsRule m_Rule = new FlsRule();

    private static Dictionary<string, int> jc;

    private static Dictionary<string, int> jd;

    public GameObject[] RoundGrooup;

    /// <summary>
    /// Round toggles come from the FLSRoomManager singleton, not from the RoundGrooup field of this
    /// component.
    /// </summary>
    public GameObject[] RoundGroup
    {
        get { return FLSRoomManager.Instance.RoundGroup; }
    }

    private void Start()
    {
        // FindObjectsOfType returns every active UIToggle in the scene, not only this panel's, so
        // a change on any of them reruns OnToggleValueChange and refreshes the diamond labels.
        UIToggle[] array = FindObjectsOfType<UIToggle>();
        foreach (UIToggle toggle in array)
        {
            EventDelegate.Add(toggle.onChange, OnToggleValueChange);
        }
        // Each of these four buttons just flips its sprite through OnClickEvent, and a button not
        // assigned in the inspector is skipped.
        if (btn_DaiMaoDaiKan != null)
            UIEventListener.Get(btn_DaiMaoDaiKan).onClick = (btn) => OnClickEvent(btn_DaiMaoDaiKan);
        if (btn_HuScorelimite != null)
            UIEventListener.Get(btn_HuScorelimite).onClick = (btn) => OnClickEvent(btn_HuScorelimite);
        if (btn_ZiMoDaiHong != null)
            UIEventListener.Get(btn_ZiMoDaiHong).onClick = (btn) => OnClickEvent(btn_ZiMoDaiHong);
        if (btn_QieMao != null)
            UIEventListener.Get(btn_QieMao).onClick = (btn) => OnClickEvent(btn_QieMao);

        // The two ChaTing buttons get their own handlers because choosing one unchooses the other.
        if (btn_ChaRuanTing != null)
            UIEventListener.Get(btn_ChaRuanTing).onClick = BtnChaRuanTingOnClick;
        if (btn_ChaYingTing != null)
            UIEventListener.Get(btn_ChaYingTing).onClick = BtnChaYingTingOnClick;

        // Saved choices are restored only outside mode 3. In mode 3 the club's settings are
        // applied later, by SetClubParater, when the room is created.
        if (RoomOperateManager.Instance.m_Type != 3)
        {
            // Outside mode 3 the whole parent object of the second pay option is hidden.
            PayDiamondGroup[1].transform.parent.gameObject.SetActive(false);

            // PlayerPrefs.GetInt returns 0 for a missing key, so with nothing saved each button
            // keeps the sprite set in the scene.
            if (PlayerPrefs.GetInt("MaoKan") == 2)
            {
                btn_DaiMaoDaiKan.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }

            if (PlayerPrefs.GetInt("SaveQiMao") == 2)
            {
                btn_QieMao.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }

            if (PlayerPrefs.GetInt("SaveZiMoDaiHongToLocal") == 2)
            {
                btn_ZiMoDaiHong.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }

            if (PlayerPrefs.GetInt("SanShiYiHu") == 1)
            {
                btn_HuScorelimite.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }

            // One saved key covers both ChaTing buttons: 2 restores YingTing and 3 restores
            // RuanTing, so at most one of them comes back chosen.
            if (PlayerPrefs.GetInt("SaveChaTing") == 2)
            {
                btn_ChaYingTing.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }
            if (PlayerPrefs.GetInt("SaveChaTing") == 3)
            {
                btn_ChaRuanTing.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }

            RecoverBaseScore();
        }
    }

    private void RecoverBaseScore()
    {
        // 0 is also what GetInt returns when the key was never saved, so in that case the score
        // toggles stay as the scene set them.
        int baseScore = PlayerPrefs.GetInt("BaseScore");
        if (baseScore == 0)
        {
            return;
        }

        // For example, a saved 3 gives "Score3", which is matched against the name of each
        // toggle's parent, not the toggle's own name.
        string groupName = "Score" + baseScore;
        bool isFound = false;
        for (int i = 0; i < ScoreGroup.Length; i++)
        {
            if (ScoreGroup[i].transform.parent.name.Equals(groupName))
            {
                ScoreGroup[i].GetComponent<UIToggle>().value = true;
                isFound = true;
            }
            else
            {
                ScoreGroup[i].GetComponent<UIToggle>().value = false;
            }
        }

        // A saved value with no matching group, such as 4 giving "Score4", has just turned every
        // toggle off, so the first score toggle is switched on to keep one chosen.
        if (!isFound)
        {
            ScoreGroup[0].GetComponent<UIToggle>().value = true;
        }
    }

    private void OnClickEvent(GameObject btn)
    {
        // Any sprite other than "check_box_2", including an unexpected one, becomes "check_box_2",
        // so a click always leaves the button in one of the two known states.
        if (btn.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            btn.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        else
        {
            btn.GetComponent<UISprite>().spriteName = "check_box_2";
        }
    }

    void OnLoginFinish(int code)
    {
        string m = this.gameObject.name + ":OnLoginFinish m_Code = " + this.m_Code;
        Debug.LogWarning(m);
        if (code != m_Code)
        {
            return;
        }
        GamePlayer myself = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);

        // Only a player whose status is US_NULL or US_FREE triggers the create request; any other
        // status makes this call do nothing.
        switch (myself.cbUserStatus)
        {
            case (byte)CmdGlobal.US_NULL:
            case (byte)CmdGlobal.US_FREE:
            {
                SendCreateRoomCmd();
                break;
            }
            default:
            {
                break;
            }
        }
    }

    void OnCreateBtnClick(int code)
    {
        string m = this.gameObject.name + ":OnCreateBtnClick m_Code = " + this.m_Code;
        Debug.LogWarning(m);
        if (code != m_Code)
        {
            return;
        }

        // Takes the first round toggle that is on and maps its parent's name through
        // m_RoundFLSMap. A name absent from that dictionary makes the indexer throw
        // KeyNotFoundException, and if no toggle is on m_Round keeps its earlier value.
        for (int i = 0; i < RoundGroup.Length; i++)
        {
            GameObject target = RoundGroup[i];
            if (target.GetComponent<UIToggle>().value)
            {
                m_Rule.m_Round = RoomOperateManager.Instance.m_RoundFLSMap[target.transform.parent.name];
                break;
            }
        }
        // Defaults are written before the panel is read, so choices from an earlier click do not
        // carry into this one; the sections below only overwrite them.
        m_Rule.m_PoScore = (uint)enPoScore.PoScore0;
        m_Rule.m_ChaTing = (uint)enChaTing.FZ_VALUE_TYPE_ALL;
        m_Rule.m_DaiMaoDaiKan = (uint)enDaiMaoDaiKan.FZ_VALUE_TYPE_DAIMAODAIKAN;
        m_Rule.m_SanShiYiHu = (uint)enSanShiYiHu.FZ_VALUE_TYPE_THIRTY;
        m_Rule.m_ZiMoDaiHong = (uint)enZiMoDaiHong.FZ_VALUE_TYPE_ZIMO_HONG;
        m_Rule.m_DiScore = (uint)enDiScore.Score1;

        m_Rule.m_PayDiamond = (int)enPayDiamond.PayMyself;
        m_Rule.m_GameType = (uint)enGameType.HaMiLocalStyle;
        m_Rule.m_QieMao = (uint)enQieMao.FZ_VALUE_TYPE_QIE;
        m_Rule.m_ZiMoFanBei = (uint)enZiMoFanBei.FZ_VALUE_TYPE_ZIMO;
        m_Rule.m_BaoChong = (uint)enBaoChong.FZ_VALUE_TYPE_BAOCHONG;

        m_Rule.m_PiaoKind = (int)enPiaoKind.NoPiao;
        m_Rule.m_OneTree = (uint)enOneTree.FZ_VALUE_TYPE_NO_ONETREE;
        m_Rule.m_TwoSentence = (uint)enTwoSentence.FZ_VALUE_TYPE_NO_TWOSENTENCE;
        m_Rule.m_CheAnMao = (uint)enCheAnMao.FZ_VALUE_TYPE_NO_CHEANMAO;

        for (int i = 0; i < RoundGroup.Length; i++)
        {
            GameObject target = RoundGroup[i];
            if (target.GetComponent<UIToggle>().value)
            {
                m_Rule.m_Round = RoomOperateManager.Instance.m_RoundFLSMap[target.transform.parent.name];
                break;
            }
        }

        // Only the first toggle that is on is read. A parent name other than Score1, Score2,
        // Score3 or Score5 leaves the Score1 default.
        for (int i = 0; i < ScoreGroup.Length; i++)
        {
            GameObject target = ScoreGroup[i];
            if (target.GetComponent<UIToggle>().value)
            {
                switch (target.transform.parent.name)
                {
                    case "Score1":
                    {
                            m_Rule.m_DiScore = (uint)enDiScore.Score1;
                            break;
                    }
                    case "Score2":
                    {
                            m_Rule.m_DiScore = (uint)enDiScore.Score2;
                            break;
                    }
                    case "Score3":
                    {
                            m_Rule.m_DiScore = (uint)enDiScore.Score3;
                            break;
                    }
                    case "Score5":
                    {
                            m_Rule.m_DiScore = (uint)enDiScore.Score5;
                            break;
                    }
                }
                break;
            }
        }

        // The pay mode is picked by the parent's name, Ower, QunZhu or AA; any other name, or no
        // toggle on, keeps PayMyself.
        for (int i = 0; i < PayDiamondGroup.Length; i++)
        {
            GameObject target = PayDiamondGroup[i];
            if (target.GetComponent<UIToggle>().value)
            {
                switch (target.transform.parent.name)
                {
                    case "Ower":
                    {
                        m_Rule.m_PayDiamond = (int)enPayDiamond.PayMyself;
                            break;
                    }
                    case "QunZhu":
                    {
                        m_Rule.m_PayDiamond = (int)enPayDiamond.PayRoomCard;
                            break;
                    }
                    case "AA":
                    {
                        m_Rule.m_PayDiamond = (int)enPayDiamond.PayAA;

                        break;
                    }
                }
                break;
            }
        }
        // A button showing "choose_btn_1" selects the non-default option: THIRTYONE instead of
        // THIRTY here, and ZIMO_NO_HONG instead of ZIMO_HONG below.
        if (btn_HuScorelimite.GetComponent<UISprite>().spriteName == "choose_btn_1")
        {
            m_Rule.m_SanShiYiHu = (uint)enSanShiYiHu.FZ_VALUE_TYPE_THIRTYONE;
        }
        if (btn_ZiMoDaiHong.GetComponent<UISprite>().spriteName == "choose_btn_1")
        {
            m_Rule.m_ZiMoDaiHong = (uint)enZiMoDaiHong.FZ_VALUE_TYPE_ZIMO_NO_HONG;
        }
        // If both ChaTing sprites were "choose_btn_1", RuanTing would win because it is tested
        // second; the click handlers keep the two exclusive. When neither is chosen, the rule
        // falls back to ALL.
        if (btn_ChaYingTing.GetComponent<UISprite>().spriteName == "choose_btn_1")
        {
            m_Rule.m_ChaTing = (uint)enChaTing.FZ_VALUE_TYPE_YINGTING;
        }
        if (btn_ChaRuanTing.GetComponent<UISprite>().spriteName == "choose_btn_1")
        {
            m_Rule.m_ChaTing = (uint)enChaTing.FZ_VALUE_TYPE_RUANTING;
        }
        if (btn_ChaYingTing.GetComponent<UISprite>().spriteName != "choose_btn_1"
            && btn_ChaRuanTing.GetComponent<UISprite>().spriteName != "choose_btn_1")
        {
            m_Rule.m_ChaTing = (uint)enChaTing.FZ_VALUE_TYPE_ALL;
        }
        // These two read their button the other way round: "check_box_2" yields DAIMAODAIKAN or
        // QIE, and anything else yields NO_DAIMAODAIKAN or MEN.
        m_Rule.m_DaiMaoDaiKan = GetBtnMaoKanTypeParm(btn_DaiMaoDaiKan);
        m_Rule.m_QieMao = GetQieMaoTypeParm(btn_QieMao);
        

        // Club settings are applied last so they override whatever the panel shows.
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            this.SetClubParater();
        }
        Global.CurGameType = GameType.FLS;
        // The game type is set globally before the create-room message is sent.
        MessageEvent.Instance.SendMessage("BaoFang_Room_Event_CreateRoom", m_KindID);
    }

    //获取带猫带坎的参数
    private byte GetBtnMaoKanTypeParm(GameObject btn)
    {
        byte parm = 0;
        // Reads the btn_DaiMaoDaiKan field directly. The value is narrowed to byte here and
        // widened back to uint by the caller.
        if (btn_DaiMaoDaiKan.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            parm = (byte)enDaiMaoDaiKan.FZ_VALUE_TYPE_DAIMAODAIKAN;
        }
        else
        {
            parm = (byte)enDaiMaoDaiKan.FZ_VALUE_TYPE_NO_DAIMAODAIKAN;
        }

        return parm;
    }

    //获取切猫的参数
    private byte GetQieMaoTypeParm(GameObject btn)
    {
        byte parm = 0;
        // Reads the btn_QieMao field directly, in the same way as GetBtnMaoKanTypeParm.
        if (btn_QieMao.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            parm = (byte)enQieMao.FZ_VALUE_TYPE_QIE;
        }
        else
        {
            parm = (byte)enQieMao.FZ_VALUE_TYPE_MEN;
        }
        return parm;
    }

    private void SetClubParater()
    {
        tagGameClub clubConfigData = ClubMainManager.m_GameClub;
        // A club value of 255 leaves the panel's choice in place and any other value replaces it;
        // for example, cbRoundNumber 8 sets m_Round to 8.
        if (clubConfigData.cbRoundNumber != 255)
        {
            m_Rule.m_Round = clubConfigData.cbRoundNumber;
        }
        // Only a club pay source of 1 is copied; any other value keeps the panel's pay mode.
        if (clubConfigData.cbPayDiamondFrom == 1)
        {
            m_Rule.m_PayDiamond = clubConfigData.cbPayDiamondFrom;
        }
        if (clubConfigData.dwRules[(int)enClubDifeng.eType] != 255)
        {
            m_Rule.m_DiScore = clubConfigData.dwRules[(int)enClubDifeng.eType];
        }
        if (clubConfigData.dwRules[(int)enClubChaJiao.eType] != 255)
        {
            m_Rule.m_ChaTing = clubConfigData.dwRules[(int)enClubChaJiao.eType];
        }
        // These four are copied only when they equal one specific value, 1 for SanShiYiHu and 2
        // for the rest. Any other club value, including 255, leaves the panel's choice.
        if (clubConfigData.dwRules[(int)enClubSanShiYiHu.eType] == 1)
        {
            m_Rule.m_SanShiYiHu = clubConfigData.dwRules[(int)enClubSanShiYiHu.eType];
        }
        if (clubConfigData.dwRules[(int)enClubQieMao.eType] == 2)
        {
            m_Rule.m_QieMao = clubConfigData.dwRules[(int)enClubQieMao.eType];
        }
        if (clubConfigData.dwRules[(int)enClubMaoKan.eType] == 2)
        {
            m_Rule.m_DaiMaoDaiKan = clubConfigData.dwRules[(int)enClubMaoKan.eType];
        }
        if (clubConfigData.dwRules[(int)enClubZiMoDaiHong.eType] == 2)
        {
            m_Rule.m_ZiMoDaiHong = clubConfigData.dwRules[(int)enClubZiMoDaiHong.eType];
        }
    }

    private void OnToggleValueChange()
    {
        // Values of enPayDiamond are used as indexes into PayDiamondGroup, so the array order must
        // follow that enum. AA is checked before PayMyself, and if neither toggle is on the labels
        // keep their text.
        if (PayDiamondGroup[(int)enPayDiamond.PayAA].GetComponent<UIToggle>().value)
        {
            this.SetDiaMond(1);
        }
        else if (PayDiamondGroup[(int)enPayDiamond.PayMyself].GetComponent<UIToggle>().value)
        {
            this.SetDiaMond(2);
        }

        // In club mode with pay source 1, the labels are overwritten again with the club amounts,
        // whatever the pay toggles show.
        if (RoomOperateManager.Instance.m_Type == 3
            && ClubMainManager.m_GameClub.cbPayDiamondFrom == 1)
        {
            this.SetDiaMond(3);
        }
    }

    private void SetDiaMond(int type)
    {
        int[] diamond = null;
        // Each type picks a two-entry table that is written by position into DiamondGroup; for
        // example, type 2 writes "-3" and "-6". DiamondGroup must not hold more than two labels,
        // and a type other than 1, 2 or 3 changes nothing.
        if (type == 1)
        {
            diamond = new int[] { 1, 2 };
        }
        if (type == 1)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + diamond[i];
            }
        }
        if (type == 2)
        {
            diamond = new int[] { 3, 6 };
        }
        if (type == 2)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + diamond[i];
            }
        }

        if (type == 3)
        {
            diamond = new int[] { 2, 4 };
        }
        if (type == 3)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + diamond[i];
            }
        }
    }

    private void BtnChaYingTingOnClick(GameObject btn)
    {
        // Choosing YingTing unchooses RuanTing if it was chosen; unchoosing YingTing leaves
        // RuanTing as it is.
        if (btn_ChaYingTing.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            btn_ChaYingTing.GetComponent<UISprite>().spriteName = "choose_btn_1";
            if (btn_ChaRuanTing.GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
            {
                btn_ChaRuanTing.GetComponent<UISprite>().spriteName = "check_box_2";
            }
        }
        else
        {
            btn_ChaYingTing.GetComponent<UISprite>().spriteName = "check_box_2";
        }
    }

    private void BtnChaRuanTingOnClick(GameObject btn)
    {
        // Mirror of BtnChaYingTingOnClick: choosing RuanTing unchooses YingTing.
        if (btn_ChaRuanTing.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            btn_ChaRuanTing.GetComponent<UISprite>().spriteName = "choose_btn_1";
            if (btn_ChaYingTing.GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
            {
                btn_ChaYingTing.GetComponent<UISprite>().spriteName = "check_box_2";
            }
        }
        else
        {
            btn_ChaRuanTing.GetComponent<UISprite>().spriteName = "check_box_2";
        }
    }

    //创建房间
    private void SendCreateRoomCmd()
    {
        // Only type 0 sends the plain invite-create request. Every other type, not only 3, takes
        // the club request below.
        if (RoomOperateManager.Instance.m_Type == 0)
        {
            CMD_GR_InviteCreateTableReq date = new CMD_GR_InviteCreateTableReq();
            date.wTableID = ushort.MaxValue;
            date.wChairID = ushort.MaxValue;
            date.cbPassLen = 0;
            date.cbRoundNumber = m_Rule.m_Round;
            date.cbPiao = m_Rule.m_PiaoKind;
            date.cbPayDiamondFrom = m_Rule.m_PayDiamond;
            date.dwExtendAttr = new int[10];

            for (int i = 0; i < date.dwExtendAttr.Length; i++)
            {
                date.dwExtendAttr[i] = 0;
            }

            // The 14 rule values go in by index in a fixed order, and the club branch writes the
            // same order, so a change to one list must be made in the other too.
            date.cbArrayLen = 14;
            date.dwGameInfoArray = new uint[date.cbArrayLen];
            date.dwGameInfoArray[0] = m_Rule.m_PoScore;
            date.dwGameInfoArray[1] = m_Rule.m_DaiMaoDaiKan;
            date.dwGameInfoArray[2] = m_Rule.m_GameType;
            date.dwGameInfoArray[3] = m_Rule.m_SanShiYiHu;
            date.dwGameInfoArray[4] = m_Rule.m_ZiMoFanBei;
            date.dwGameInfoArray[5] = m_Rule.m_OneTree;
            date.dwGameInfoArray[6] = m_Rule.m_TwoSentence;
            date.dwGameInfoArray[7] = m_Rule.m_ZiMoDaiHong;
            date.dwGameInfoArray[8] = m_Rule.m_DiScore;
            date.dwGameInfoArray[9] = m_Rule.m_QieMao;
            date.dwGameInfoArray[10] = m_Rule.m_ChaTing;
            date.dwGameInfoArray[11] = m_Rule.m_CheAnMao;
            date.dwGameInfoArray[12] = m_Rule.m_BaoChong;
            date.dwGameInfoArray[13] = m_Rule.m_Xueliu;

            SocketManage.Instance.SendData(SocketCode.GameServer, 404, 1, date.ToArray(), true);
        }
        else
        {
            CMD_GR_Club_TableHostSitReq clubDate = new CMD_GR_Club_TableHostSitReq();
            clubDate.wTableID = ushort.MaxValue;
            clubDate.wChairID = ushort.MaxValue;
            clubDate.cbPassLen = 0;
            clubDate.cbRoundNumber = m_Rule.m_Round;
            clubDate.cbPiao = m_Rule.m_PiaoKind;
            clubDate.cbPayDiamondFrom = m_Rule.m_PayDiamond;
            clubDate.dwExtendAttr = new int[10];

            for (int i = 0; i < clubDate.dwExtendAttr.Length; i++)
            {
                clubDate.dwExtendAttr[i] = 0;
            }

            clubDate.cbArrayLen = 14;
            clubDate.dwGameInfoArray = new uint[clubDate.cbArrayLen];
            clubDate.dwGameInfoArray[0] = m_Rule.m_PoScore;
            clubDate.dwGameInfoArray[1] = m_Rule.m_DaiMaoDaiKan;
            clubDate.dwGameInfoArray[2] = m_Rule.m_GameType;
            clubDate.dwGameInfoArray[3] = m_Rule.m_SanShiYiHu;
            clubDate.dwGameInfoArray[4] = m_Rule.m_ZiMoFanBei;
            clubDate.dwGameInfoArray[5] = m_Rule.m_OneTree;
            clubDate.dwGameInfoArray[6] = m_Rule.m_TwoSentence;
            clubDate.dwGameInfoArray[7] = m_Rule.m_ZiMoDaiHong;
            clubDate.dwGameInfoArray[8] = m_Rule.m_DiScore;
            clubDate.dwGameInfoArray[9] = m_Rule.m_QieMao;
            clubDate.dwGameInfoArray[10] = m_Rule.m_ChaTing;
            clubDate.dwGameInfoArray[11] = m_Rule.m_CheAnMao;
            clubDate.dwGameInfoArray[12] = m_Rule.m_BaoChong;
            clubDate.dwGameInfoArray[13] = m_Rule.m_Xueliu;

            // The club request carries the same rule fields plus the club ID and is sent with code
            // 405 instead of 404.
            clubDate.dwClubID = (ushort)ClubMainManager.m_GameClub.dwClubID;
            Debug.LogWarning(" userSitReq.cbPayDiamondFrom:" + clubDate.cbPayDiamondFrom);
            SocketManage.Instance.SendData(SocketCode.GameServer, 405, 1, clubDate.ToArray(), true);
        }
    }
}
