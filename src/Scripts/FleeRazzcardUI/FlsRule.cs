/*
 * Builds the room-creation request for this game from a panel of toggles and sprite-based
 * checkboxes, then sends it to the game server. Start wires every UIToggle and the five rule
 * buttons, and outside club mode it restores the base score and checkbox looks saved in
 * PlayerPrefs. OnCreateBtnClick reads the panel into the shared m_Rule, applies club overrides
 * when in club mode, and raises the create-room message. OnLoginFinish later calls
 * SendCreateRoomCmd, which serializes m_Rule into one of two request types. OnCreateBtnClick must
 * therefore run before SendCreateRoomCmd, or stale or default rule values are sent.
 */
using UnityEngine;
using static CmdBaofang;
public class FlsRule0 : MonoBehaviour {
    public int m_Code;
    /// <summary>
    /// Kind ID passed with the create-room message in OnCreateBtnClick.
    /// </summary>
    private int m_KindID = 300;
    /// <summary>
    /// Single rule object filled by OnCreateBtnClick and SetClubParater and read by
    /// SendCreateRoomCmd; it is reused, so fields not reset there keep earlier values.
    /// </summary>
    private FlsRule m_Rule = new FlsRule();
    public GameObject PlayMethodGroup;
    public GameObject[] ScoreGroup;
    public GameObject[] PayDiamondGroup;
    public GameObject btn_DaiMaoDaiKan;
    public GameObject btn_31Hu;
    public GameObject btn_ZiMoFanBei;
    public GameObject btn_CheAnMao;
    public GameObject btn_BaoChong;
    public GameObject[] DiamondGroup;
    public GameObject[] RoundGrooup;
    
    /// <summary>
    /// Round toggles come from FLSRoomManager rather than from a field on this component.
    /// </summary>
    public GameObject[] RoundGroup
    {
        get { return FLSRoomManager.Instance.RoundGroup; }
    }
    
    void Start()
    {
        // Subscribes every UIToggle in the scene, not only this panel's, so any toggle change
        // refreshes the diamond cost labels.
        UIToggle[] toggles = GameObject.FindObjectsOfType<UIToggle>();
        EventDelegate eDelegate = new EventDelegate(this, "OnToggleValueChange");
        foreach (var item in toggles)
        {
            EventDelegate.Add(item.onChange, OnToggleValueChange);
        }
        if (btn_DaiMaoDaiKan != null)
        {
            UIEventListener.Get(btn_DaiMaoDaiKan).onClick = (btn) =>
            {
                OnClickEvent(btn_DaiMaoDaiKan);
            };
        }

        if (btn_31Hu != null)
        {
            UIEventListener.Get(btn_31Hu).onClick = (btn) =>
            {
                OnClickEvent(btn_31Hu);
            };
        }


        if (btn_ZiMoFanBei != null)
        {
            UIEventListener.Get(btn_ZiMoFanBei).onClick = (btn) =>
            {
                OnClickEvent(btn_ZiMoFanBei);
            };
        }

        if (btn_CheAnMao != null)
        {
            UIEventListener.Get(btn_CheAnMao).onClick = (btn) =>
            {
                OnClickEvent(btn_CheAnMao);
            };
        }

        if (btn_BaoChong != null)
        {
            UIEventListener.Get(btn_BaoChong).onClick = (btn) =>
            {
                OnClickEvent(btn_BaoChong);
            };
        }
        // Type 3 is treated as club mode throughout; the saved-state restore below runs only
        // outside it.
        if (RoomOperateManager.Instance.m_Type != 3)
        {
            // Hides the container of the second pay option outside club mode.
            PayDiamondGroup[1].transform.parent.gameObject.SetActive(false);
            RecoverBaseScore();
            // A saved value of 2 marks the box as selected by giving it the "choose_btn_1" sprite,
            // the same sprite OnCreateBtnClick reads as selected.
            if (PlayerPrefs.GetInt("SaveSanShiHuToLocal") == 2)
            {
                btn_31Hu.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }

            if (PlayerPrefs.GetInt("SaveZiMoFanToLocal")  == 2)
            {
                btn_ZiMoFanBei.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }

            if (PlayerPrefs.GetInt("MaoKan") == 2)
            {
                btn_DaiMaoDaiKan.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }
            if (PlayerPrefs.GetInt("SaveCheAnMao") == 2)
            {
                btn_CheAnMao.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }
            if (PlayerPrefs.GetInt("BaoChong") == 2)
            {
                btn_BaoChong.GetComponent<UISprite>().spriteName = "choose_btn_1";
            }
        }
    }

    /// <summary>
    /// Restores the saved base score by matching toggle parent names; for example a saved 3 checks
    /// the toggle under "score3" and clears the rest.
    /// </summary>
    private void RecoverBaseScore()
    {
        int sc = PlayerPrefs.GetInt("BaseScore");
        // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved score the toggles keep
        // their scene state.
        if (sc == 0)
        {
            return;
        }
        string curCheck = "score" + sc;
        bool isActive = false;
        for (int i = 0; i < ScoreGroup.Length; i++)
        {
            if (ScoreGroup[i].transform.parent.name.Equals(curCheck))
            {
                ScoreGroup[i].GetComponent<UIToggle>().value = true;
                isActive = true;
            }
            else
            {
                ScoreGroup[i].GetComponent<UIToggle>().value = false;
            }          
        }
        // A saved score with no matching toggle, such as 4, falls back to selecting the first
        // score toggle.
        if (!isActive)
        {
            ScoreGroup[0].GetComponent<UIToggle>().value = true;
        }
    }

    /// <summary>
    /// Checkbox state lives only in the sprite name: "check_box_2" flips to "choose_btn_1", and any
    /// other name, including "choose_btn_1", flips to "check_box_2".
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
    /// Responds only when the code matches this panel's m_Code, so several panels can share the
    /// same event.
    /// </summary>
    void OnCreateBtnClick(int code)
    {
        Debug.LogWarning(name+":OnCreateBtnClick m_Code = "+ m_Code);
        if (code != m_Code)
        {
            return;
        }

        // The first checked round toggle wins; its parent name is looked up in m_RoundFLSMap, and
        // with none checked m_Round keeps its previous value.
        for (int i = 0; i < RoundGroup.Length; i++)
        {
            GameObject go = RoundGroup[i];
            if (go.GetComponent<UIToggle>().value)
            {
                m_Rule.m_Round = RoomOperateManager.Instance.m_RoundFLSMap[go.transform.parent.name];
                break;
            }
        }

        // Resets every rule to its default before reading the panel, so earlier choices do not
        // carry over.
        m_Rule.m_PoScore = 1;   //破分局
        m_Rule.m_BaoChong = 1;   //报冲
        m_Rule.m_CheAnMao = 1;   //扯合毛
        m_Rule.m_DaiMaoDaiKan = 1;   //带毛带坎
        m_Rule.m_DiScore = 1;   //底分
        m_Rule.m_GameType = 4;
        m_Rule.m_SanShiYiHu = 0;   //三十一胡
        m_Rule.m_ZiMoFanBei = 0;   //自摸翻倍
        m_Rule.m_OneTree = 0;  //一张不能摸一张
        m_Rule.m_TwoSentence = 0; //二句话
        m_Rule.m_ZiMoDaiHong = 0;  //自摸带红
        m_Rule.m_PayDiamond = 0;
        m_Rule.m_QieMao = 0; //切毛
        m_Rule.m_ChaTing = 0; //插听
        m_Rule.m_PiaoKind = 0; // 飘
        // A checked toggle whose parent name is not listed leaves the base score at the default 1.
        for (int i = 0; i < ScoreGroup.Length; i++)
        {
            GameObject btn = ScoreGroup[i];
            if (btn.GetComponent<UIToggle>().value)
            {
                switch (btn.transform.parent.name)
                {
                    case "score1":
                        m_Rule.m_DiScore = 1;
                        break;
                    case "score2":
                        m_Rule.m_DiScore = 2;
                        break;
                    case "score3":
                        m_Rule.m_DiScore = 3;
                        break;
                    case "score5":
                        m_Rule.m_DiScore = 5;
                        break;
                }
            }
        }

        // If more than one pay toggle is checked, the last one in the array decides m_PayDiamond.
        for (int i = 0; i < PayDiamondGroup.Length; i++)
        {
            GameObject btn = PayDiamondGroup[i];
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

        // These three options are 1 by default and become 2 only when the box shows the selected
        // sprite.
        if (btn_CheAnMao.GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
        {
            m_Rule.m_CheAnMao = 2;
        }

        if (btn_BaoChong.GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
        {
            m_Rule.m_BaoChong = 2;
        }

        if (btn_DaiMaoDaiKan.GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
        {
            m_Rule.m_DaiMaoDaiKan = 2;
        }
        
        m_Rule.m_SanShiYiHu = 0;

        m_Rule.m_ZiMoFanBei = 0;

        // In club mode the club's settings can replace round, pay source and scores chosen on the
        // panel.
        if(RoomOperateManager.Instance.m_Type==3)
        {
            SetClubParater();

        }

        Global.CurGameType = GameType.FLS;
        MessageEvent.Instance.SendMessage("BaoFang_Room_Event_CreateRoom", m_KindID);
    }


    /// <summary>
    /// Sends the create request only while the local player is free or seated; any other status
    /// does nothing.
    /// </summary>
    void OnLoginFinish(int code)
    {
        Debug.LogWarning(name + ":OnLoginFinish m_Code = " + m_Code);
        if (code != m_Code)
        {
            return;
        }
        GamePlayer myInfo = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);
        switch (myInfo.cbUserStatus)
        {
            case (byte)CmdGlobal.US_FREE:
            case (byte)CmdGlobal.US_SIT:
                SendCreateRoomCmd();
                break;
        }
    }

    /// <summary>
    /// Reads btn_31Hu's sprite: "Check_box_2" maps to no limit, any other name to Limit13; the
    /// result is also saved under the key Start reads.
    /// </summary>
    byte GetLimiteHuCounr(GameObject btn)
    {
        byte result = 0;
        if (btn_31Hu.GetComponent<UISprite>().spriteName.Equals("Check_box_2"))
        {
            result = (byte)LimitedCardType.LimitedCard_NoLimited;
        }
        else
        {
            result = (byte)LimitedCardType.LimitedCard_Limit13;
        }
        PlayerPrefs.SetInt("SaveSanShiHuToLocal",result);
        return result;
    }

    /// <summary>
    /// Returns the doubling type when the button shows "btn_create-room_07", otherwise the default,
    /// and saves it under the key Start reads.
    /// </summary>
    byte GetZiMoDoubleType(GameObject btn)
    {
        byte result = 0;
        if (btn_ZiMoFanBei.GetComponent<UISprite>().spriteName.Equals("btn_create-room_07"))
        {
            result = (byte)ZiMoDobuleType.ZiMoDoubleType;
        }
        else
        {
            result = (byte)ZiMoDobuleType.ZiMoDoubleTypeDEFAULT;
        }
        PlayerPrefs.SetInt("SaveZiMoFanToLocal", result);
        return result;
    }

    /// <summary>
    /// Third pay toggle checked gives labels -1 and -2; otherwise the first gives -3 and -6; a club
    /// paying diamonds from source 1 then overrides both with -2 and -4.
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
        if(RoomOperateManager.Instance.m_Type==3&&ClubMainManager.m_GameClub.cbPayDiamondFrom==1)
        {
            SetDiaMond(3);
        }
    }
    /// <summary>
    /// Writes one label per DiamondGroup entry from a two-element array, so DiamondGroup may hold
    /// at most two labels; a type outside 1 to 3 changes nothing.
    /// </summary>
    private void SetDiaMond(int type)
    {
        int[] diamonds = null;
        if (type == 1)
        {
            diamonds = new int[] { 1, 2 };
        }
        if (type == 1)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + diamonds[i].ToString();
            }
        }
        if (type == 2)
        {
            diamonds = new int[] { 3, 6 };
        }
        if (type == 2)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + diamonds[i].ToString();
            }
        }
        if(type==3)
        {
            diamonds = new int[] { 2,4 };

        }
        if (type == 3)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].GetComponent<UILabel>().text = "-" + diamonds[i].ToString();
            }
        }
    }
    /// <summary>
    /// Copies club settings over m_Rule; 255 in the round or base-score slot leaves the panel
    /// value.
    /// </summary>
    private void SetClubParater()
    {
        tagGameClub club=ClubMainManager.m_GameClub;
        if(club.cbRoundNumber!=255)
        {
            m_Rule.m_Round = club.cbRoundNumber;
        }
        // Only pay source 1 is taken from the club; other club values keep the panel's choice.
        if(club.cbPayDiamondFrom==1)
        {
            m_Rule.m_PayDiamond = club.cbPayDiamondFrom;

        }
        if(club.dwRules[8]!=255)
        {
            m_Rule.m_DiScore = club.dwRules[8];

        }
        Debug.LogWarning("------club.dwRules[12]:"+club.dwRules[12]+",club.dwRules[11]:"+ club.dwRules[11] + ",club.dwRules[1]:" + club.dwRules[1]);
        // These three rules are copied only when the club value is 2, so a club can raise an
        // option from 1 to 2 but never clear one the panel selected.
        if (club.dwRules[12] == 2)
        {
            m_Rule.m_BaoChong = club.dwRules[12];
        }
        if (club.dwRules[11] == 2)
        {
            m_Rule.m_CheAnMao = club.dwRules[11];
        }
        if (club.dwRules[1] == 2)
        {
            m_Rule.m_DaiMaoDaiKan = club.dwRules[1];

        }

    }
    /// <summary>
    /// Type 0 sends the invite-create request; every other type, including club mode, sends the
    /// club host-sit request with the club ID.
    /// </summary>
    void SendCreateRoomCmd()
    {
        if (RoomOperateManager.Instance.m_Type == 0)
        {
            CmdBaofang.CMD_GR_InviteCreateTableReq createRoom = new CmdBaofang.CMD_GR_InviteCreateTableReq();
            createRoom.wTableID = 0xffff;
            createRoom.wChairID = 0xffff;
            createRoom.cbPassLen = 0;
            createRoom.cbRoundNumber = m_Rule.m_Round;
            createRoom.cbPiao = m_Rule.m_PiaoKind;
            createRoom.cbPayDiamondFrom = m_Rule.m_PayDiamond;

            createRoom.dwExtendAttr = new int[10];
            for (int i = 0; i < createRoom.dwExtendAttr.Length; ++i)
            {
                createRoom.dwExtendAttr[i] = 0;
            }
            // The 14 slots follow a fixed order the server reads by index, for example slot 8
            // carries the base score and slot 12 the BaoChong flag.
            createRoom.cbArrayLen = 14;
            createRoom.dwGameInfoArray = new uint[createRoom.cbArrayLen];

            createRoom.dwGameInfoArray[0] = m_Rule.m_PoScore;
            createRoom.dwGameInfoArray[1] = m_Rule.m_DaiMaoDaiKan;
            createRoom.dwGameInfoArray[2] = m_Rule.m_GameType;
            createRoom.dwGameInfoArray[3] = m_Rule.m_SanShiYiHu;
            createRoom.dwGameInfoArray[4] = m_Rule.m_ZiMoFanBei;
            createRoom.dwGameInfoArray[5] = m_Rule.m_OneTree;
            createRoom.dwGameInfoArray[6] = m_Rule.m_TwoSentence;
            createRoom.dwGameInfoArray[7] = m_Rule.m_ZiMoDaiHong;
            createRoom.dwGameInfoArray[8] = m_Rule.m_DiScore;
            createRoom.dwGameInfoArray[9] = m_Rule.m_QieMao;
            createRoom.dwGameInfoArray[10] = m_Rule.m_ChaTing;
            createRoom.dwGameInfoArray[11] = m_Rule.m_CheAnMao;    //扯合毛
            createRoom.dwGameInfoArray[12] = m_Rule.m_BaoChong;    //报冲
            createRoom.dwGameInfoArray[13] = m_Rule.m_Xueliu;  //血流规则
            Debug.LogWarning("m_Rule.m_DaiMaoDaiKan;:"+ m_Rule.m_DaiMaoDaiKan);
            SocketManage.Instance.SendData(SocketCode.GameServer, 404, 1, createRoom.ToArray(), true);
        }
        else
        {
            // Same payload layout as the type-0 branch, plus dwClubID.
            CMD_GR_Club_TableHostSitReq createRoom = new CMD_GR_Club_TableHostSitReq();
            createRoom.wTableID = 0xffff;
            createRoom.wChairID = 0xffff;
            createRoom.cbPassLen = 0;
            createRoom.cbRoundNumber = m_Rule.m_Round;
            createRoom.cbPiao = m_Rule.m_PiaoKind;
            createRoom.cbPayDiamondFrom = m_Rule.m_PayDiamond;

            createRoom.dwExtendAttr = new int[10];
            for (int i = 0; i < createRoom.dwExtendAttr.Length; ++i)
            {
                createRoom.dwExtendAttr[i] = 0;
            }
            createRoom.cbArrayLen = 14;
            createRoom.dwGameInfoArray = new uint[createRoom.cbArrayLen];

            createRoom.dwGameInfoArray[0] = m_Rule.m_PoScore;
            createRoom.dwGameInfoArray[1] = m_Rule.m_DaiMaoDaiKan;
            createRoom.dwGameInfoArray[2] = m_Rule.m_GameType;
            createRoom.dwGameInfoArray[3] = m_Rule.m_SanShiYiHu;
            createRoom.dwGameInfoArray[4] = m_Rule.m_ZiMoFanBei;
            createRoom.dwGameInfoArray[5] = m_Rule.m_OneTree;
            createRoom.dwGameInfoArray[6] = m_Rule.m_TwoSentence;
            createRoom.dwGameInfoArray[7] = m_Rule.m_ZiMoDaiHong;
            createRoom.dwGameInfoArray[8] = m_Rule.m_DiScore;
            createRoom.dwGameInfoArray[9] = m_Rule.m_QieMao;
            createRoom.dwGameInfoArray[10] = m_Rule.m_ChaTing;
            createRoom.dwGameInfoArray[11] = m_Rule.m_CheAnMao;    //扯合毛
            createRoom.dwGameInfoArray[12] = m_Rule.m_BaoChong;    //报冲
            createRoom.dwGameInfoArray[13] = m_Rule.m_Xueliu;  //血流规则
            createRoom.dwClubID =(ushort)ClubMainManager.m_GameClub.dwClubID;
           
            Debug.LogWarning("m_Rule.m_DiScore:" + m_Rule.m_DiScore);
            SocketManage.Instance.SendData(SocketCode.GameServer, 405, 1, createRoom.ToArray(), true);

        }
    }
}
