/*
 * Runs a second create-room rule panel on the same pattern. Start restores saved choices, and
 * OnCreateBtnClick gathers the round and diamond source and broadcasts m_KindID. OnLoginFinish
 * then sends the request through SendCreateRoomCmd. The QuHong and YiPaoShuangXiang toggle buttons
 * write straight into m_Rule when clicked, so unlike the round and payer fields they are not reset
 * on create. OnToggleValueChange only shows or hides the base score group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HPRule3 : MonoBehaviour
{
    public int m_Code;
    public GameObject PlayMethod;
    public GameObject BaseScoreGroup;
    public GameObject PayDiamondGroup;
    /// <summary>
    /// The two buttons are paired with m_Rule fields; RoundGroup entries are parents that each hold
    /// a Checkbox child, and their names are the lookup keys.
    /// </summary>
    public GameObject btn_QuHong; public GameObject btn_YiPaoShuangXiang; public GameObject[] RoundGroup;
    public GameObject ui_Dia2;
    public GameObject ui_Dia4;

    //---设置玩法
    private int m_KindID = 334;

    /// <summary>
    /// Holds the rule between the create click and SendCreateRoomCmd; m_DelRedCard and
    /// m_MutiPlayerHu change only through the restore helpers and button clicks.
    /// </summary>
    private SDZRule m_Rule = new SDZRule();
    private static Dictionary<string, int> m_RoundMap = new Dictionary<string, int> { { "Round1", 8 }, { "Round2", 16 }, { "Round3", 24 } };

    void Start()
    {
        // Registers on every active UIToggle in the scene, so OnToggleValueChange filters by
        // parent.
        UIToggle[] checkboxesArr = FindObjectsOfType<UIToggle>();
        EventDelegate onChangeDele = new EventDelegate(this, "OnToggleValueChange");
        foreach (UIToggle toggle in checkboxesArr)
        {
            EventDelegate.Add(toggle.onChange, new EventDelegate.Callback(OnToggleValueChange));
        }

        // Must come before ReGetInit, which only restores the payer when this group is active.
        if (DataManager.Instance.UserData.dwSpearID != 0)
        {
            PayDiamondGroup.SetActive(true);
        }

        UIEventListener.Get(btn_QuHong).onClick = BtnQuHongOnClick;
        UIEventListener.Get(btn_YiPaoShuangXiang).onClick = BtnYiPaoShuangXiangOnClick;
        ReGetInit();

        // A saved 2 restores each option as on; other values leave the button and field as
        // initialised.
        int value = PlayerPrefs.GetInt("QiRedCard");
        ReCoverChooseDelRedCard(value);
        int value2 = PlayerPrefs.GetInt("YiPaoDuoXiang");
        RecoverChooseHuUsers(value2);
        RecoverRound();

        // Hides ui_Dia2 and ui_Dia4 only for channel 1 when Global.ServerContral is below
        // Define.ClientContral.
        if ((Define.ChannelID == 1) && (Global.ServerContral < Define.ClientContral))
        {
            ui_Dia2.SetActive(false);
            ui_Dia4.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the round toggle: a saved RoundCount of 2 builds "Round2", turns that entry's
    /// Checkbox on and the rest off. If no entry has that name, all are turned off and then the
    /// first is forced on, so a nonzero value always leaves one round selected.
    /// </summary>
    private void RecoverRound()
    {
        int spearID = PlayerPrefs.GetInt("RoundCount");
        if (spearID == 0)
        {
            return;
        }
        else
        {
            string name = "Round" + spearID;
            bool findRound = false;
            for (int i = 0; i < RoundGroup.Length; i++)
            {
                if (RoundGroup[i].transform.name.Equals(name))
                {
                    RoundGroup[i].transform.FindChild("Checkbox").GetComponent<UIToggle>().value = true;
                    findRound = true;
                }

                else
                {
                    RoundGroup[i].transform.FindChild("Checkbox").GetComponent<UIToggle>().value = false;
                }
            }

            if (!findRound)
            {
                RoundGroup[0].transform.FindChild("Checkbox").GetComponent<UIToggle>().value = true;
            }
        }
    }

    /// <summary>
    /// Value 2 sets the QuHong sprite to btn_create-room_06 and m_DelRedCard to 2, the same pair a
    /// click produces.
    /// </summary>
    private void ReCoverChooseDelRedCard(int index)
    {
        if (index == 2)
        {
            btn_QuHong.GetComponent<UISprite>().spriteName = "btn_create-room_06";
            m_Rule.m_DelRedCard = 2;
        }
    }

    /// <summary>
    /// Value 2 sets the sprite to btn_create-room_06 and m_MutiPlayerHu to 2, matching the click
    /// handler's on state.
    /// </summary>
    private void RecoverChooseHuUsers(int index)//多家一炮多响
    {
        if (index == 2)
        {
            btn_YiPaoShuangXiang.GetComponent<UISprite>().spriteName = "btn_create-room_06";
            m_Rule.m_MutiPlayerHu = 2;
        }
    }

    /// <summary>
    /// Flips sprite and field together: btn_create-room_06 becomes btn_create-room_07 with 1,
    /// anything else becomes btn_create-room_06 with 2, so the sprite always shows the value that
    /// will be sent.
    /// </summary>
    void BtnQuHongOnClick(GameObject btn)
    {
        if (btn_QuHong.GetComponent<UISprite>().spriteName.Equals("btn_create-room_06"))
        {
            btn_QuHong.GetComponent<UISprite>().spriteName = "btn_create-room_07";
            m_Rule.m_DelRedCard = 1;
        }
        else
        {
            btn_QuHong.GetComponent<UISprite>().spriteName = "btn_create-room_06";
            m_Rule.m_DelRedCard = 2;
        }
    }

    /// <summary>
    /// Same paired flip for m_MutiPlayerHu.
    /// </summary>
    void BtnYiPaoShuangXiangOnClick(GameObject btn)
    {
        if (btn_YiPaoShuangXiang.GetComponent<UISprite>().spriteName.Equals("btn_create-room_06"))
        {
            btn_YiPaoShuangXiang.GetComponent<UISprite>().spriteName = "btn_create-room_07";
            m_Rule.m_MutiPlayerHu = 1;
        }
        else
        {
            btn_YiPaoShuangXiang.GetComponent<UISprite>().spriteName = "btn_create-room_06";
            m_Rule.m_MutiPlayerHu = 2;
        }
    }

    /// <summary>
    /// 获取一些初始化信息
    /// </summary>
    private void ReGetInit()
    {
        //计算钻石
        if (PayDiamondGroup.activeSelf)
        {
            // Only 1 switches from Ower to QunZhu; this panel spells the child QunZhu, and
            // OnCreateBtnClick matches the same spelling.
            int pay = PlayerPrefs.GetInt("PayDiamond");
            if (pay == 1)
            {
                GameObject tmp = PayDiamondGroup.transform.FindChild("Ower").gameObject;
                tmp.transform.FindChild("Checkbox").GetComponent<UIToggle>().value = false;
                GameObject tmp1 = PayDiamondGroup.transform.FindChild("QunZhu").gameObject;
                tmp1.transform.FindChild("Checkbox").GetComponent<UIToggle>().value = true;
            }
        }
        else
        {
            // With the group hidden the saved payer is reset to 0, the owner value.
            PlayerPrefs.SetInt("PayDiamond", 0);
        }
    }

    /// <summary>
    /// Resets rounds to 4, piao to 0 and payer to owner, then overrides them from the toggles;
    /// m_DelRedCard and m_MutiPlayerHu keep their button-driven values.
    /// </summary>
    void OnCreateBtnClick(int code)
    {
        if (m_Code != code) { return; }

        m_Rule.m_Round = 4;
        m_Rule.m_PiaoKind = 0;
        m_Rule.m_PayDiamond = 0;
        //局数
        for (int i = 0; i < RoundGroup.Length; i++)
        {
            GameObject checkbox = RoundGroup[i].transform.FindChild("Checkbox").gameObject;
            if (checkbox.GetComponent<UIToggle>().value)
            {
                // First toggled round wins; the parent name is looked up in
                // RoomOperateManager.m_RoundMultiMap, and the indexer throws if the name is
                // absent.
                m_Rule.m_Round = RoomOperateManager.Instance.m_RoundMultiMap[checkbox.transform.parent.name];
                break;
            }
        }

        //钻石来源
        for (int i = 0; i < PayDiamondGroup.transform.childCount; i++)
        {
            // Expects every child of PayDiamondGroup to have a Checkbox child; Ower gives 0 and
            // QunZhu gives 1.
            GameObject checkbox = PayDiamondGroup.transform.GetChild(i).FindChild("Checkbox").gameObject;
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
                }
            }
        }

        //广播出去
        Global.CurGameType = GameType.SDRSDZ;
        // Only the kind id is broadcast; the rule stays in m_Rule for SendCreateRoomCmd.
        MessageEvent.Instance.SendMessage("BaoFang_Room_Event_CreateRoom", m_KindID);
    }

    /// <summary>
    /// Sends only for the matching code and only when the local player's status is US_FREE or
    /// US_SIT.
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
    /// 按坡计分时显示底分
    /// </summary>
    void OnToggleValueChange()
    {
        // UIToggle.current is the toggle that fired; only PoScore or HuScore turning on under
        // PlayMethod changes anything.
        Transform item = UIToggle.current.transform.parent;		
        Debug.LogWarning("checkbox:" + item + ",checkbox parent:" + item.parent.name);		
        if (item.name.Equals("PoScore") && UIToggle.current.value && item.parent.gameObject.Equals(PlayMethod))
        {
            BaseScoreGroup.SetActive(true);
        }
        else if (item.name.Equals("HuScore") && UIToggle.current.value && item.parent.gameObject.Equals(PlayMethod))
        {
            BaseScoreGroup.SetActive(false);
        }
    }
    /// <summary>
    /// m_Type 0 builds an invite request, anything else a club request with the club id. Both send
    /// two game-info values, m_DelRedCard then m_MutiPlayerHu. Example: QuHong on and
    /// YiPaoShuangXiang off give {2, 1}.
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

            userSitReq.dwExtendAttr = new int[10];
            for (int i = 0; i < userSitReq.dwExtendAttr.Length; i++)
            {
                userSitReq.dwExtendAttr[i] = 0;
            }

            userSitReq.cbArrayLen = 2; //规则数
            userSitReq.dwGameInfoArray = new uint[userSitReq.cbArrayLen];

            userSitReq.dwGameInfoArray[0] = m_Rule.m_DelRedCard;
            userSitReq.dwGameInfoArray[1] = m_Rule.m_MutiPlayerHu; //一炮多响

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

            userSitReq.cbArrayLen = 2; //规则数
            userSitReq.dwGameInfoArray = new uint[userSitReq.cbArrayLen];

            userSitReq.dwGameInfoArray[0] = m_Rule.m_DelRedCard;
            userSitReq.dwGameInfoArray[1] = m_Rule.m_MutiPlayerHu; //一炮多响
            userSitReq.dwClubID = (ushort)ClubMainManager.m_GameClub.dwClubID;
            Debug.LogWarning(" userSitReq.cbPayDiamondFrom:" + userSitReq.cbPayDiamondFrom);
            SocketManage.Instance.SendData(SocketCode.GameServer, (ushort)CmdClub.MDM_GF_CLUB, 1, userSitReq.ToArray(), true);
        }
    }
}
