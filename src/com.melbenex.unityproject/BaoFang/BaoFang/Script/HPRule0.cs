/*
 * Builds the room-creation rules for this panel from its toggles and a sprite-state button, shows
 * the matching diamond costs, and sends the rules to the game server. Start hooks every scene
 * toggle to OnToggleValueChange. That handler switches the base-score panel and the BaoChong
 * button by scoring mode, picks the visible cost label and rewrites the cost numbers. Outside club
 * mode, Start also restores saved choices from PlayerPrefs. OnCreateBtnClick resets m_Rule, reads
 * the UI into it, applies club overrides when m_Type is 3 and raises the create-room event.
 * OnLoginFinish then serializes m_Rule, so the two must run in that order.
 */
using UnityEngine;
using static CmdBaofang;

public class HPRule0 : MonoBehaviour
{
    /// <summary>
    /// Round toggles belong to HuaPaiRoomManager. The first checked one is looked up in
    /// RoomOperateManager's m_RoundMap.
    /// </summary>
    public GameObject[] RoundGroup
    {
        get
        {
            return HuaPaiRoomManager.Instance.RoundGroup;
        }
    }

    public int m_Code;
    private int m_KindID = 301;
    /// <summary>
    /// Scoring-mode toggles, told apart by parent name: HuScore gives m_ScoreKind 2 and PoScore
    /// gives 1.
    /// </summary>
    public GameObject[] PlayMethodPanel;//选择玩法
    /// <summary>
    /// Base-score toggles sit under parents named Score1, Score2, Score3 or Score5. The
    /// great-grandparent of entry 0 is the panel that gets shown or hidden as a whole.
    /// </summary>
    public GameObject[] BaseScoreGroup;//选择底分
    public GameObject[] PayDiamondGroup;//支付方式
    /// <summary>
    /// The button's sprite is its state: choose_btn_1 sends m_BaoChong 2 and any other name sends
    /// 1. While the button is hidden it sends 1, unless the club forces 2.
    /// </summary>
    public GameObject btn_BaoChong;
    /// <summary>
    /// Toggles whose parents are named NoJiaJing, Jia1KanJing and Jia2DiHua give m_YiKanJing 1, 2
    /// and 3.
    /// </summary>
    public GameObject[] DiHuaGroup;//地花
    /// <summary>
    /// When toggle i is checked, DiamondGroup[i] becomes the only visible cost label.
    /// </summary>
    public GameObject[] GroudGroup;
    /// <summary>
    /// Each entry has a child named count whose label SetDiaMond writes.
    /// </summary>
    public GameObject[] DiamondGroup;
    private ThreeAndFiveGoldRule m_Rule = new ThreeAndFiveGoldRule();
    void Start()
    {
        // Every active UIToggle in the scene gets the handler, so any toggle change reruns the
        // full panel refresh.
        UIToggle[] toggles = FindObjectsOfType<UIToggle>();
        EventDelegate ed = new EventDelegate(this, "OnToggleValueChange");
        foreach (UIToggle t in toggles)
        {
            EventDelegate.Add(t.onChange, new EventDelegate.Callback(OnToggleValueChange));
        }
        if (btn_BaoChong != null)
        {
            UIEventListener.Get(btn_BaoChong).onClick = OnClickEvent;
        }
        // Outside club mode, PayDiamondGroup[1] itself is hidden and the saved choices are
        // restored. Missing PlayerPrefs keys read as 0, which each restore method treats as
        // nothing saved.
        if (RoomOperateManager.Instance.m_Type != 3)
        {
            PayDiamondGroup[1].SetActive(false);
            int baoChongType = PlayerPrefs.GetInt("HPBaoChong");
            int jiayikanjing = PlayerPrefs.GetInt("HPJiaYiKanJing");
            ReCoveChooseRule(baoChongType, jiayikanjing);
            ReCoverDiHuaGroup(jiayikanjing);
            int scoreType = PlayerPrefs.GetInt("ScoreType");
            ReCoveScoreType(scoreType);
        }
        else
        {
            // In club mode, dwRules[0] fixes the scoring mode. A value of 1 shows the base-score
            // panel and hides BaoChong, and any other value does the reverse, as
            // OnToggleValueChange does for PoScore and HuScore.
            tagGameClub club = ClubMainManager.m_GameClub;
            if (club.dwRules[0] == 1)
            {
                btn_BaoChong.SetActive(false);
                BaseScoreGroup[0].transform.parent.transform.parent.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                BaseScoreGroup[0].transform.parent.transform.parent.transform.parent.gameObject.SetActive(false);
                btn_BaoChong.SetActive(true);
            }
            // A club with a fixed round count (any value except byte.MaxValue) hides the parent of
            // the first cost label.
            if (club.cbRoundNumber != byte.MaxValue)
            {
                DiamondGroup[0].transform.parent.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// A stored 2 checks PlayMethodPanel[0]. Any other nonzero value checks PlayMethodPanel[1] and
    /// also restores the saved base score.
    /// </summary>
    private void ReCoveScoreType(int type)
    {
        if (type == 0)
        {
            return;
        }
        if (type == 2)
        {
            PlayMethodPanel[0].transform.GetComponent<UIToggle>().value = true;
            PlayMethodPanel[1].transform.GetComponent<UIToggle>().value = false;
        }
        else
        {
            PlayMethodPanel[0].transform.GetComponent<UIToggle>().value = false;
            PlayMethodPanel[1].transform.GetComponent<UIToggle>().value = true;
            RecoverBaseScore();
        }
    }
    /// <summary>
    /// The saved number picks a toggle by parent name; for example, 3 checks the one under Score3
    /// and unchecks the rest. A number with no matching parent unchecks all of them.
    /// </summary>
    private void RecoverBaseScore()
    {
        int type = PlayerPrefs.GetInt("BaseScore");
        if (type == 0)
        {
            return;
        }
        string name = "Score" + type;
        for (int i = 0; i <BaseScoreGroup.Length; i++)
        {
            if (BaseScoreGroup[i].transform.parent.name.Equals(name))
            {
                BaseScoreGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                BaseScoreGroup[i].GetComponent<UIToggle>().value = false;
            }
        }
    }
    /// <summary>
    /// Only a baochongtype of 2 has an effect, showing choose_btn_1. jiayikanjing is only logged
    /// here; ReCoverDiHuaGroup is the method that applies it.
    /// </summary>
    private void ReCoveChooseRule(int baochongtype,int jiayikanjing)
    {
        Debug.LogWarning("----------baochongtype:" + baochongtype + ",,jiayikanjing:" + jiayikanjing);
        if (baochongtype == 2)
        {
            btn_BaoChong.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        
    }
    /// <summary>
    /// A saved 1 checks entry 0, 2 checks entry 2, and 3 checks entry 1. A value of 0, or any value
    /// outside 1 to 3, leaves the toggles unchanged.
    /// </summary>
    private void ReCoverDiHuaGroup(int index)
    {
        if (index == 0)
        {
            return;
        }
        if (index == 1)
        {
            DiHuaGroup[0].GetComponent<UIToggle>().value = true;
            DiHuaGroup[1].GetComponent<UIToggle>().value = false;
            DiHuaGroup[2].GetComponent<UIToggle>().value = false;
        }
        if(index == 2)
        {
            DiHuaGroup[0].GetComponent<UIToggle>().value = false;
            DiHuaGroup[1].GetComponent<UIToggle>().value = false;
            DiHuaGroup[2].GetComponent<UIToggle>().value = true;
        }
        if (index == 3)
        {
            DiHuaGroup[0].GetComponent<UIToggle>().value = false;
            DiHuaGroup[1].GetComponent<UIToggle>().value = true;
            DiHuaGroup[2].GetComponent<UIToggle>().value = false;
        }
    }
    /// <summary>
    /// Flips the sprite between check_box_2 and choose_btn_1. Any other starting name becomes
    /// check_box_2.
    /// </summary>
    private void OnClickEvent(GameObject btn)
    {
        Debug.LogWarning("name:" + btn.GetComponent<UISprite>().spriteName);
        if (btn.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            btn.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        else
        {
            btn.GetComponent<UISprite>().spriteName = "check_box_2";
        }     
    }

    void OnCreateBtnClick(int code)
    {
        if (m_Code != code)
        {
            return;
        }
        // Every call resets the defaults, so no earlier choice carries over. m_Round stays 4 if no
        // round toggle is checked, and m_ScoreKind stays 2 if no mode toggle matches.
        m_Rule.m_Round = 4;
        m_Rule.m_PiaoKind = 0;
        m_Rule.m_PayDiamond = 0;
        m_Rule.m_ScoreKind = 2;
        m_Rule.m_GanTaHu = 0;
        m_Rule.m_TableGoldHalve = 0;
        m_Rule.m_DiScore = 1;
        m_Rule.m_BaoChong = 1;
        m_Rule.m_YiKanJing = 1;

        for (int i = 0; i < RoundGroup.Length; i++ )
        {
            GameObject checkbox = RoundGroup[i];
            if (checkbox.GetComponent<UIToggle>().value)
            {
                m_Rule.m_Round = RoomOperateManager.Instance.m_RoundMap[checkbox.transform.parent.name];
                break;
            }
            
        }
      
        for (int i = 0; i < PlayMethodPanel.Length; i++)
        {
            GameObject checkbox = PlayMethodPanel[i];
            if (checkbox.GetComponent<UIToggle>().value)
            {
                if (checkbox.transform.parent.name.Equals("HuScore"))
                {
                    m_Rule.m_ScoreKind = 2;
                }
                else if (checkbox.transform.parent.name.Equals("PoScore"))
                {
                    m_Rule.m_ScoreKind = 1;
                }
                break;
            }

        }
        // This loop and the next two have no break. If several toggles read on, the last one in
        // array order wins, and an unrecognised parent name keeps the default.
        for (int i = 0; i < BaseScoreGroup.Length; i++)
        {
            GameObject checkbox = BaseScoreGroup[i];
            if (checkbox.GetComponent<UIToggle>().value)
            {
                switch (checkbox.transform.parent.name)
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
        for (int i = 0; i < PayDiamondGroup.Length; i++)
        {
            GameObject checkbox = PayDiamondGroup[i];
            if (checkbox.GetComponent<UIToggle>().value)
            {
                switch (checkbox.transform.parent.name)
                {
                    case "Ower":
                        m_Rule.m_PayDiamond = 0;
                        break;
                    case "AA":
                        m_Rule.m_PayDiamond = 2;
                        break;
                    case "QunZhu":
                        m_Rule.m_PayDiamond = 1;
                        break;
                }
            }
        }
        for (int i = 0; i < DiHuaGroup.Length; i++)
        {
            GameObject checkbox = DiHuaGroup[i];
            if (checkbox.GetComponent<UIToggle>().value)
            {
                Debug.LogWarning("-------------checkbox.transform.parent.name:" + checkbox.transform.parent.name);
                switch (checkbox.transform.parent.name)
                {
                    case "NoJiaJing":
                        m_Rule.m_YiKanJing = 1;
                        break;
                    case "Jia2DiHua":
                        m_Rule.m_YiKanJing = 3;
                        break;
                    case "Jia1KanJing":
                        m_Rule.m_YiKanJing = 2;
                        break;
                }
            }
        }
        // activeSelf checks only the button's own flag, so a hidden button leaves m_BaoChong at
        // its default of 1.
        if (btn_BaoChong.activeSelf)
        {
            if (btn_BaoChong.GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
            {
                m_Rule.m_BaoChong = 2;
            }
        }
        
        Global.CurGameType = GameType.SDR3A;
        // Club overrides run last, so they replace what was read from the UI.
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            SetClubRule();
        }
        MessageEvent.Instance.SendMessage("BaoFang_Room_Event_CreateRoom", m_KindID);
    }
    /// <summary>
    /// Sends the built rule only when the local player's status is 0 or 1.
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
    
    #region Create Room Event

    void OnToggleValueChange()
    {
        // UIToggle.current is the toggle whose change fired. The mode switch reacts only when a
        // PoScore or HuScore toggle becomes checked, not when one is cleared.
        Transform tr = UIToggle.current.transform.parent;
        if (tr.name.Equals("PoScore") && UIToggle.current.value)
        {
            BaseScoreGroup[0].transform.parent.transform.parent.transform.parent.gameObject.SetActive(true);
            btn_BaoChong.SetActive(false);
        }
        else if (tr.name.Equals("HuScore") && UIToggle.current.value)
        {
            BaseScoreGroup[0].transform.parent.transform.parent.transform.parent.gameObject.SetActive(false);
            btn_BaoChong.SetActive(true);
        }
        // In club mode, the club's scoring mode is reapplied after the player's switch, so the
        // panel always follows dwRules[0]. A dwRules[4] of 2 also hides BaoChong, and SetClubRule
        // then sets m_BaoChong to 2 whatever the button shows.
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            tagGameClub club = ClubMainManager.m_GameClub;
            if (club.dwRules[0] == 1)
            {
                btn_BaoChong.SetActive(false);
                BaseScoreGroup[0].transform.parent.transform.parent.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                BaseScoreGroup[0].transform.parent.transform.parent.transform.parent.gameObject.SetActive(false);
                btn_BaoChong.SetActive(true);
            }
            if (club.dwRules[4] == 2)
            {
                btn_BaoChong.SetActive(false);
            }
        }
        // If more than one of these toggles is checked, the label of the last checked one is left
        // visible.
        for (int i = 0; i < GroudGroup.Length; i++)
        {
            if (GroudGroup[i].GetComponent<UIToggle>().value)
            {
                ShowDiamond(i);
            }

        }

        // PayDiamondGroup[2] gives type 1; otherwise PayDiamondGroup[0] gives type 2. A club whose
        // cbPayDiamondFrom is 1 then overwrites either with type 3.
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
    /// Label i gets count[i] with a minus sign; for type 2, the four labels read -2, -3, -4 and -6.
    /// A type other than 1, 2 or 3 changes nothing.
    /// </summary>
    private void SetDiaMond(int type)
    {
        int[] count = null;
        if (type == 1)
        {
            count = new int[] { 1, 1, 2, 2 };
        }
        if (type == 1)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].transform.FindChild("count").GetComponent<UILabel>().text = "-" + count[i];
            }
        }
        if (type == 2)
        {
            count = new int[] { 2, 3, 4, 6 };
        }
        if (type == 2)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].transform.FindChild("count").GetComponent<UILabel>().text = "-" + count[i];
            }
        }
        if (type == 3)
        {
            count = new int[] { 2, 2, 4, 4 };
        }
        if (type == 3)
        {
            for (int i = 0; i < DiamondGroup.Length; i++)
            {
                DiamondGroup[i].transform.FindChild("count").GetComponent<UILabel>().text = "-" + count[i];
            }
        }
    }
    /// <summary>
    /// Shows only the entry at index and hides the rest; an index outside the array hides them all.
    /// </summary>
    private void ShowDiamond(int index)
    {
        for (int i = 0; i < DiamondGroup.Length; i++)
        {
            if (index == i)
            {
                DiamondGroup[i].SetActive(true);
            }
            else
            {
                DiamondGroup[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// m_Type 0 sends an invite-create request with code 404. Any other type sends a club host-sit
    /// request with code 405 that carries the club ID.
    /// </summary>
    private void SendCreateRoomCmd()
    {
        if (RoomOperateManager.Instance.m_Type == 0)
        {
            CMD_GR_InviteCreateTableReq req = new CMD_GR_InviteCreateTableReq();
            req.wTableID = ushort.MaxValue;
            req.wChairID = ushort.MaxValue;
            req.cbPassLen = 0;
            req.cbRoundNumber = m_Rule.m_Round;//局数
            req.cbPiao = m_Rule.m_PiaoKind;//飘分
            req.cbPayDiamondFrom = m_Rule.m_PayDiamond;//支付方式
            req.dwExtendAttr = new int[10];
            for (int i = 0; i < req.dwExtendAttr.Length; i++)
            {
                req.dwExtendAttr[i] = 0;
            }
            // Six rule slots, and each slot holds the same field in both branches.
            req.cbArrayLen = 6;//规则
            req.dwGameInfoArray = new uint[req.cbArrayLen];
            req.dwGameInfoArray[0] = m_Rule.m_ScoreKind;
            req.dwGameInfoArray[1] = m_Rule.m_GanTaHu;
            req.dwGameInfoArray[2] = m_Rule.m_TableGoldHalve;
            req.dwGameInfoArray[3] = m_Rule.m_DiScore;
            req.dwGameInfoArray[4] = m_Rule.m_BaoChong;
            req.dwGameInfoArray[5] = m_Rule.m_YiKanJing;
            Debug.LogWarning("m_YiKanJing:" + m_Rule.m_YiKanJing);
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
            userSitReq.cbArrayLen = 6;//规则
            userSitReq.dwGameInfoArray = new uint[userSitReq.cbArrayLen];
            userSitReq.dwGameInfoArray[0] = m_Rule.m_ScoreKind;
            userSitReq.dwGameInfoArray[1] = m_Rule.m_GanTaHu;
            userSitReq.dwGameInfoArray[2] = m_Rule.m_TableGoldHalve;
            userSitReq.dwGameInfoArray[3] = m_Rule.m_DiScore;
            userSitReq.dwGameInfoArray[4] = m_Rule.m_BaoChong;
            userSitReq.dwGameInfoArray[5] = m_Rule.m_YiKanJing;
            userSitReq.dwClubID = (ushort)ClubMainManager.m_GameClub.dwClubID;
            Debug.LogWarning(" userSitReq.cbPayDiamondFrom:" + userSitReq.cbPayDiamondFrom);
            SocketManage.Instance.SendData(SocketCode.GameServer, 405, 1, userSitReq.ToArray(), true);
        }
    }
    /// <summary>
    /// 设置俱乐部房间规则
    /// </summary>
    private void SetClubRule()
    {
        // Each dwRules index used here (0, 3, 4 and 5) equals the dwGameInfoArray slot of the
        // field it sets. m_ScoreKind is copied unconditionally. m_DiScore and m_YiKanJing keep the
        // UI value when the club holds byte.MaxValue (255), and m_BaoChong can only be forced to
        // 2.
        tagGameClub club = ClubMainManager.m_GameClub;
        if (club.cbRoundNumber != byte.MaxValue)
        {
            m_Rule.m_Round = club.cbRoundNumber;
        }
        if (club.cbPayDiamondFrom == 1)
        {
            m_Rule.m_PayDiamond = club.cbPayDiamondFrom;
        }
        m_Rule.m_ScoreKind = club.dwRules[0];
        if (club.dwRules[3] != byte.MaxValue)
        {
            m_Rule.m_DiScore = club.dwRules[3];
        }
        if (club.dwRules[4] == 2)
        {
            m_Rule.m_BaoChong = 2;
        }
        if (club.dwRules[5] != byte.MaxValue)
        {
            m_Rule.m_YiKanJing = club.dwRules[5];
        }
    }
    #endregion
}
