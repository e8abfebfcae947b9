/*
 * Drives one create-room rule panel. When it starts, it restores earlier choices from PlayerPrefs.
 * It keeps the score-type toggles and two toggle buttons in step, and turns the panel's state into
 * a room request. Start registers OnToggleValueChange on every active UIToggle, hooks the two
 * buttons and runs the restore helpers. OnCreateBtnClick reads toggles and button sprites into
 * m_Rule and broadcasts the kind id. OnLoginFinish later calls SendCreateRoomCmd, which packs
 * whatever m_Rule holds into an invite or club request, and both handlers ignore codes other than
 * m_Code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HPRule2 : MonoBehaviour
{
    /// <summary>
    /// Panel identifier; OnCreateBtnClick and OnLoginFinish act only when the code they receive
    /// equals it.
    /// </summary>
    public int m_Code;
    public GameObject PiaoGroup;
    public GameObject PlayMethodGroup;
    public GameObject ScoreTypeGroup;
    public GameObject BaseScoreGroup;
    public GameObject PayDiamondFromGroup;
    /// <summary>
    /// Toggle button whose sprite name is its state: btn_create-room_06 counts as on and yields
    /// FangPaoType 2 when the room is created.
    /// </summary>
    public GameObject btnFangPaoType;
    /// <summary>
    /// Toggle button read the same way as btnFangPaoType, but its btn_create-room_06 state yields
    /// FangPaoType 3.
    /// </summary>
    public GameObject btnBanBianChong;
    //---设置玩法
    private int m_KindID = 303;
    /// <summary>
    /// Round toggles are shared from HuaPaiRoomManager; each entry is itself the checkbox, and its
    /// parent's name is the key into RoomOperateManager.m_RoundMap.
    /// </summary>
    public GameObject[] RoundGroup { get { return HuaPaiRoomManager.Instance.RoundGroup; } }

    /// <summary>
    /// Rule being built: OnCreateBtnClick overwrites its fields and SendCreateRoomCmd reads them,
    /// so it carries the choices from one message to the next.
    /// </summary>
    private SBGRule m_Rule = new SBGRule();

    private static Dictionary<string, int> m_RoundMap = new Dictionary<string, int> { { "Round1", 4 }, { "Round2", 8 }, { "Round3", 16 } };
    private static Dictionary<string, int> m_PiaoKind = new Dictionary<string, int> { { "Nothing", 0 }, { "Piao1", 1 }, { "Piao2", 2 }, { "Piao3", 3 } };
    private static Dictionary<string, int> m_BaseScoreMap = new Dictionary<string, int> { { "score1", 1 }, { "score2", 2 }, { "score3", 3 }, { "score5", 5 } };
    void Start()
    {
        // FindObjectsOfType returns every active UIToggle in the scene, not only this panel's,
        // which is why OnToggleValueChange checks that the toggle sits under ScoreTypeGroup.
        UIToggle[] checkboxesArr = FindObjectsOfType<UIToggle>();
        EventDelegate onChangeDele = new EventDelegate(this, "OnToggleValueChange");
        foreach (UIToggle toggle in checkboxesArr)
        {
            EventDelegate.Add(toggle.onChange, new EventDelegate.Callback(OnToggleValueChange));
        }
        if (btnFangPaoType != null)
        {
            UIEventListener.Get(btnFangPaoType).onClick = FangPaoOnClickEvent;
        }

        if (btnBanBianChong != null)
        {
            UIEventListener.Get(btnBanBianChong).onClick = BanBianChongOnClickEvent;
        }
        // The diamond-source choice is offered only when dwSpearID is nonzero; this has to run
        // before ReGetInit, which branches on the group being active.
        if (DataManager.Instance.UserData.dwSpearID != 0)
        {
            PayDiamondFromGroup.SetActive(true);
        }

        ReGetInit();
        //reGetInofrom data
        int type = PlayerPrefs.GetInt("ScoreType");
        // GetInt returns 0 when ScoreType was never saved, and ReCoveScoreType treats 0 as nothing
        // to restore.
        ReCoveScoreType(type);
    }

    /// <summary>
    /// Restores the score type: 2 turns on child 0 of ScoreTypeGroup and, if FangPaoType was 3, the
    /// BanBianChong button; any other nonzero value turns on child 1, restores the base score and,
    /// if FangPaoType was 2, the FangPao button. These pairings match the values OnCreateBtnClick
    /// derives from the same buttons.
    /// </summary>
    private void ReCoveScoreType(int type)
    {
        if (type == 0)
        {
            return;
        }
        if (type == 2)
        {
            ScoreTypeGroup.transform.GetChild(0).transform.FindChild("Checkbox").transform.GetComponent<UIToggle>().value = true;
            ScoreTypeGroup.transform.GetChild(1).transform.FindChild("Checkbox").transform.GetComponent<UIToggle>().value = false;

            int pao = PlayerPrefs.GetInt("FangPaoType");
            Debug.LogWarning("--------FangPaoType:" + pao);
            if (pao == 3)
            {
                btnBanBianChong.GetComponent<UISprite>().spriteName = "btn_create-room_06";
            }
        }
        else
        {
            ScoreTypeGroup.transform.GetChild(0).transform.FindChild("Checkbox").transform.GetComponent<UIToggle>().value = false;
            ScoreTypeGroup.transform.GetChild(1).transform.FindChild("Checkbox").transform.GetComponent<UIToggle>().value = true;
            RecoverBaseScore();
            int pao = PlayerPrefs.GetInt("FangPaoType");
            if (pao == 2)
            {
                btnFangPaoType.GetComponent<UISprite>().spriteName = "btn_create-room_06";
            }
        }
    }

    /// <summary>
    /// Restores the base score by name: a saved 5 builds "score5", whose Checkbox is set on while
    /// every other child's is set off. A saved 0 means nothing stored and leaves the toggles as
    /// laid out.
    /// </summary>
    private void RecoverBaseScore()
    {
        int index = PlayerPrefs.GetInt("BaseScore");
        if (index == 0)
        {
            return;
        }

        string name = "score" + index;
        for (int i = 0; i < BaseScoreGroup.transform.childCount; i++)
        {
            if (BaseScoreGroup.transform.GetChild(i).transform.name.Equals(name))
            {
                BaseScoreGroup.transform.GetChild(i).transform.FindChild("Checkbox").GetComponent<UIToggle>().value = true;
            }
            else
            {
                BaseScoreGroup.transform.GetChild(i).transform.FindChild("Checkbox").GetComponent<UIToggle>().value = false;
            }
        }

    }
    /// <summary>
    /// 获取一些初始化信息
    /// </summary>
    private void ReGetInit()
    {
        //计算钻石
        if (PayDiamondFromGroup.activeSelf)
        {
            // Only a saved 1 moves the choice from Ower to qunzhu; any other value leaves the
            // toggles as they are.
            int pay = PlayerPrefs.GetInt("PayDiamond");
            if (pay == 1)
            {
                GameObject tmp = PayDiamondFromGroup.transform.FindChild("Ower").gameObject;
                tmp.transform.FindChild("Checkbox").GetComponent<UIToggle>().value = false;
                GameObject tmp1 = PayDiamondFromGroup.transform.FindChild("qunzhu").gameObject;
                tmp1.transform.FindChild("Checkbox").GetComponent<UIToggle>().value = true;
            }
        }
        else
        {
            // With the group hidden the saved choice is reset to 0, the same payer value
            // OnCreateBtnClick uses when no qunzhu toggle is on.
            PlayerPrefs.SetInt("PayDiamond", 0);
        }

    }

    /// <summary>
    /// Flips the button between btn_create-room_06 and btn_create-room_07; the sprite name is the
    /// only record of the choice and is read back in OnCreateBtnClick.
    /// </summary>
    private void FangPaoOnClickEvent(GameObject btn)
    {
        if (btnFangPaoType.GetComponent<UISprite>().spriteName.Equals("btn_create-room_06"))
        {
            btnFangPaoType.GetComponent<UISprite>().spriteName = "btn_create-room_07";
        }
        else
        {
            btnFangPaoType.GetComponent<UISprite>().spriteName = "btn_create-room_06";
        }
    }

    /// <summary>
    /// Same flip for BanBianChong; its btn_create-room_06 state becomes FangPaoType 3.
    /// </summary>
    private void BanBianChongOnClickEvent(GameObject btn)
    {
        if (btnBanBianChong.GetComponent<UISprite>().spriteName.Equals("btn_create-room_06"))
        {
            btnBanBianChong.GetComponent<UISprite>().spriteName = "btn_create-room_07";
        }
        else
        {
            btnBanBianChong.GetComponent<UISprite>().spriteName = "btn_create-room_06";
        }
    }

    /// <summary>
    /// Collects the panel's choices into m_Rule and broadcasts the create-room event with m_KindID;
    /// the network request itself is built later by SendCreateRoomCmd.
    /// </summary>
    void OnCreateBtnClick(int code)
    {
        if (m_Code != code) { return; }

        // Defaults kept when no toggle in a group is on or a name is not recognised: 4 rounds,
        // piao 0, owner pays, base score 1, FangPaoType 1, ScoreKind 2.
        m_Rule.m_Round = 4;
        m_Rule.m_PiaoKind = 0;
        m_Rule.m_PayDiamond = 0;
        m_Rule.m_DiScore = 1;
        m_Rule.m_FangPaoType = 1;
        m_Rule.m_ScoreKind = 2;
        //局数
        for (int i = 0; i < RoundGroup.Length; i++)
        {
            GameObject checkbox = RoundGroup[i];
            // The first toggled round wins; its parent name, such as Round2, goes through the
            // Dictionary indexer, which throws if RoomOperateManager.m_RoundMap lacks it.
            if (checkbox.GetComponent<UIToggle>().value)
            {
                m_Rule.m_Round = RoomOperateManager.Instance.m_RoundMap[checkbox.transform.parent.name];
                break;
            }
        }
        //底分
        for (int i = 0; i < BaseScoreGroup.transform.childCount; i++)
        {
            // Children without a Checkbox are skipped. This loop runs whether or not
            // BaseScoreGroup is shown, and if several are on, the last in child order decides.
            var item =BaseScoreGroup.transform.GetChild(i).FindChild("Checkbox");
            if (item == null)
            {
                continue;
            }
            GameObject checkbox = item.gameObject;
            if (checkbox.GetComponent<UIToggle>().value)
            {
                switch (checkbox.transform.parent.name)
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
        //玩法
        for (int i = 0; i < ScoreTypeGroup.transform.childCount; i++)
        {
            var item = ScoreTypeGroup.transform.GetChild(i).FindChild("Checkbox");
            if (item == null)
            {
                continue;
            }
            GameObject checkbox = item.gameObject;
            if (checkbox.GetComponent<UIToggle>().value)
            {
                // HuType gives ScoreKind 2 and PoType gives 1; any other child name keeps the
                // default 2.
                switch (checkbox.transform.parent.name)
                {
                    case "HuType":
                        m_Rule.m_ScoreKind = 2;
                        break;
                    case "PoType":
                        m_Rule.m_ScoreKind = 1;
                        break;
                }
            }
        }
        //钻石来源
        for (int i = 0; i < PayDiamondFromGroup.transform.childCount; i++)
        {
            var item = PayDiamondFromGroup.transform.GetChild(i).FindChild("Checkbox");
            if (item == null)
            {
                continue;
            }
            GameObject checkbox = item.gameObject;
            if (checkbox.GetComponent<UIToggle>().value)
            {
                // Ower maps to 0 and qunzhu to 1, the same values ReGetInit restores from
                // PayDiamond.
                switch (checkbox.transform.parent.name)
                {
                    case "Ower":
                        m_Rule.m_PayDiamond = 0;
                        break;
                    case "qunzhu":
                        m_Rule.m_PayDiamond = 1;
                        break;
                }
            }
        }

        // A button counts only while its parent is active, which OnToggleValueChange sets from the
        // chosen score type.
        if (btnFangPaoType.transform.parent.gameObject.activeSelf)
        {
            GameObject checkbox = btnFangPaoType;
            if (checkbox.GetComponent<UISprite>().spriteName.Equals("btn_create-room_06"))
            {
                m_Rule.m_FangPaoType = 2;
            }
        }
        // Checked after FangPao, so if both parents were active and both sprites were
        // btn_create-room_06, 3 would replace 2. Example: HuType with BanBianChong on gives
        // ScoreKind 2 and FangPaoType 3.
        if (btnBanBianChong.transform.parent.gameObject.activeSelf)
        {
            GameObject checkbox = btnBanBianChong;
            if (checkbox.GetComponent<UISprite>().spriteName.Equals("btn_create-room_06"))
            {
                m_Rule.m_FangPaoType = 3;
            }
        }
        //广播出去
        Global.CurGameType = GameType.SDRSBG;
        // Only the kind id travels with the event; the rule itself stays in m_Rule for
        // SendCreateRoomCmd.
        MessageEvent.Instance.SendMessage("BaoFang_Room_Event_CreateRoom", m_KindID);
    }

    /// <summary>
    /// Sends the create request only for the matching code and only when the local player's status
    /// is US_FREE or US_SIT; any other status does nothing.
    /// </summary>
    void OnLoginFinish(int code)
    {
        Debug.LogWarning(gameObject.name + ":OnLoginFinish m_Code = " + m_Code);
        if (code != m_Code)
        {
            return;
        }

        GamePlayer owner = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);
        switch (owner.cbUserStatus)
        {
            case (byte)CmdGlobal.US_FREE:
            case (byte)CmdGlobal.US_SIT:
                {
                    SendCreateRoomCmd();
                }
                break;
        }
    }

    /// <summary>
    /// 要将按坡计分和按胡计分的UI显示隔离
    /// </summary>
    void OnToggleValueChange()
    {
        // UIToggle.current is the toggle whose change fired this callback; its parent's name picks
        // the score type.
        Transform item = UIToggle.current.transform.parent;
        // Only a toggle turning on under ScoreTypeGroup counts. PoType shows the base score and
        // the FangPao button's parent and hides BanBianChong's; HuType does the reverse, so after
        // either fires only one button feeds FangPaoType.
        if (item.name.Equals("PoType") && UIToggle.current.value && item.parent.gameObject.Equals(ScoreTypeGroup))
        {
            Debug.LogWarning("按坡计分");
            BaseScoreGroup.SetActive(true);
            btnFangPaoType.transform.parent.gameObject.SetActive(true);
            btnBanBianChong.transform.parent.gameObject.SetActive(false);
        }
        else if (item.name.Equals("HuType") && UIToggle.current.value && item.parent.gameObject.Equals(ScoreTypeGroup))
        {
            Debug.LogWarning("按胡计分");
            BaseScoreGroup.SetActive(false);
            btnFangPaoType.transform.parent.gameObject.SetActive(false);
            btnBanBianChong.transform.parent.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// m_Type 0 builds an invite request under MDM_GF_INVITE; any other value builds a club request
    /// under MDM_GF_CLUB that also carries the club id. Both send the same round, piao and diamond
    /// fields with table and chair fixed at 65535.
    /// </summary>
    void SendCreateRoomCmd()
    {
        if (RoomOperateManager.Instance.m_Type == 0)
        {
            CmdBaofang.CMD_GR_InviteCreateTableReq userSitReq = new CmdBaofang.CMD_GR_InviteCreateTableReq();
            userSitReq.wTableID = 65535;
            userSitReq.wChairID = 65535;
            userSitReq.cbPassLen = 0;
            userSitReq.cbRoundNumber = m_Rule.m_Round;
            userSitReq.cbPiao = m_Rule.m_PiaoKind;
            userSitReq.cbPayDiamondFrom = m_Rule.m_PayDiamond;

            // Ten extended attributes, all sent as zero.
            userSitReq.dwExtendAttr = new int[10];
            for (int i = 0; i < userSitReq.dwExtendAttr.Length; i++)
            {
                userSitReq.dwExtendAttr[i] = 0;
            }
            // Three game-info slots in fixed order: score kind, FangPao type, base score. Example:
            // PoType, score3 and the FangPao button on give {1, 2, 3}.
            userSitReq.cbArrayLen = 3;
            userSitReq.dwGameInfoArray = new uint[userSitReq.cbArrayLen];

            userSitReq.dwGameInfoArray[0] = m_Rule.m_ScoreKind; //计算方式类型
            userSitReq.dwGameInfoArray[1] = m_Rule.m_FangPaoType; //放炮类型
            userSitReq.dwGameInfoArray[2] = m_Rule.m_DiScore; //底分

            SocketManage.Instance.SendData(SocketCode.GameServer, (ushort)CmdBaofang.MDM_GF_INVITE, 1, userSitReq.ToArray(), true);
        }
        else
        {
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
            userSitReq.cbArrayLen = 3;
            userSitReq.dwGameInfoArray = new uint[userSitReq.cbArrayLen];

            // Same three slots and order as the invite branch, so the server sees one layout for
            // both request types.
            userSitReq.dwGameInfoArray[0] = m_Rule.m_ScoreKind; //计算方式类型
            userSitReq.dwGameInfoArray[1] = m_Rule.m_FangPaoType; //放炮类型
            userSitReq.dwGameInfoArray[2] = m_Rule.m_DiScore; //底分
            userSitReq.dwClubID = (ushort)ClubMainManager.m_GameClub.dwClubID;
            Debug.LogWarning(" userSitReq.cbPayDiamondFrom:" + userSitReq.cbPayDiamondFrom);
            SocketManage.Instance.SendData(SocketCode.GameServer, (ushort)CmdClub.MDM_GF_CLUB, 1, userSitReq.ToArray(), true);
        }
    }
}
