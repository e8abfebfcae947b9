/*
 * Runs the room-rule picker for one club game kind. Start finds the rule whose kind ID equals
 * ClubMainManager.m_KindID, creates its button, shows that rule's panel and description, and
 * applies the club's round limit. Rule changes and create or login events arrive in Execute
 * through MessageEvent. Execute keeps m_CurrentCode and passes it by BroadcastMessage to the
 * button grid or to the rule panels' parent. m_Describe, m_RuleName and m_RuleKindID are parallel
 * arrays indexed by that code.
 */
using UnityEngine;
using System;

public class HuaPaiRoomManager : MonoBehaviour, DFICommand {
    private static HuaPaiRoomManager _instance;

    public GameObject[] ui_RulePanel;

    public GameObject ui_BtnGrid;

    public GameObject lb_Describe;

    public GameObject[] RoundGroup;
    public GameObject sdzRoundGroup;

    public GameObject ui_warn;
    public GameObject ui_Diamond2;
    public GameObject ui_Diamond4;

    public UILabel lb_RoundRule;
    public GameObject RoundPanel;
    public static string[] m_Describe = new string[]{
		"三五七主精", 
		"乙三五七九主精",
		"三五七主精 赖子当三五七花精",
		"乙三五七九主精 多人同玩"
	};
    public static string[] m_RuleName = new string[]{ "三精花牌", "五精花牌", "双别杆", "耍刁子" };
    /// <summary>
    /// The index into these arrays is the rule code. For example, kind 303 is at index 2, so code 2
    /// selects the third panel and the third description.
    /// </summary>
    public static int[] m_RuleKindID = new int[] { 301, 333, 303, 334 };
    string[] m_Messages = new string[] {
		"Game_Event_On_RuleBtn_Click",
		"Game_Event_On_Create_Room_Click",
        "MDM_GR_LOGON_SUB_GR_LOGON_FINISH"
	};
    /// <summary>
    /// Stays 1 when no rule kind matches the club kind in Start.
    /// </summary>
    int m_CurrentCode = 1;
    public static HuaPaiRoomManager Instance {
        get {
            return _instance;
        }
    }

    void Awake() {
        // Registration happens in Awake, before any Start runs, and OnDestroy undoes it.
        _instance = this;
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }
    // Use this for initialization
    void Start() {

        for (int i = 0; i < m_RuleName.Length; i++) {
            Debug.LogWarning("--------------ClubMainManager.m_KindID:" + ClubMainManager.m_KindID);
            // Only the first match creates a button, because the break then ends the search.
            if (ClubMainManager.m_KindID == m_RuleKindID[i]) {
                GameObject go = UIManage.Instance.ShowPrefabs("Prefabs/UI/Main/RoomManage/BtnRule", ui_BtnGrid);
                go.GetComponent<RuleButton>().SetInfo(i,0);
                m_CurrentCode = i;
                for (int j = 0; j < ui_RulePanel.Length; j++) {
                    if (j == m_CurrentCode) {
                        ui_RulePanel[j].SetActive(true);
                    } else if (ui_RulePanel[j].activeSelf) {
                        ui_RulePanel[j].SetActive(false);
                    }
                }
                // BroadcastMessage calls OnRuleBtnClick on every component under the grid, passing
                // the selected code.
                ui_BtnGrid.BroadcastMessage("OnRuleBtnClick", m_CurrentCode);
                sdzInit(m_CurrentCode);
                lb_Describe.GetComponent<UILabel>().text = m_Describe[m_CurrentCode];

                break;
            }
        }
        UIToggle[] list = FindObjectsOfType<UIToggle>();
        ui_BtnGrid.GetComponent<UIGrid>().Reposition();
        RoundGroup[0].GetComponent<UIToggle>().value = true;
        // When the channel is 1 and the server control value is below the client's, the warning
        // and diamond cost objects stay hidden.
        if (Define.ChannelID == 1 && Global.ServerContral < Define.ClientContral) {
            ui_warn.SetActive(false);
            ui_Diamond2.SetActive(false);
            ui_Diamond4.SetActive(false);
        }

        foreach (UIToggle toggle in list) {
        }
        #region 亲友圈信息
        if (RoomOperateManager.Instance.m_Type == 3) {
            tagGameClub info = ClubMainManager.m_GameClub;
            // A club round count of 255 leaves the round toggles usable. Any other value, say 8,
            // shows the fixed text 8局 and hides the round panel.
            if (info.cbRoundNumber != 255) {
                   lb_RoundRule.gameObject.SetActive(true);
                   lb_RoundRule.text = info.cbRoundNumber + "局";
                   RoundPanel.SetActive(false);
               
            }
        }
        #endregion
    }
    void OnDestroy() {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    #region Events
    public void Execute(Message message) {
        // Messages are dropped while this object is inactive.
        if (!this.gameObject.activeSelf) {
            return;
        }
        switch (message.Name) {
            case "Game_Event_On_RuleBtn_Click":
                try {
                    // A non-int body throws InvalidCastException here, before anything changes,
                    // and the exception is only logged.
                    m_CurrentCode = (int)message.Body;
                    for (int i = 0; i < ui_RulePanel.Length; i++) {
                        if (i == m_CurrentCode) {
                            ui_RulePanel[i].SetActive(true);
                        } else if (ui_RulePanel[i].activeSelf) {
                            ui_RulePanel[i].SetActive(false);
                        }
                    }
                    ui_BtnGrid.BroadcastMessage("OnRuleBtnClick", m_CurrentCode);
                    sdzInit(m_CurrentCode);
                    lb_Describe.GetComponent<UILabel>().text = m_Describe[m_CurrentCode];
                } catch (Exception e) {
                    Debug.LogError(e.Message);
                }
                break;
            case "Game_Event_On_Create_Room_Click":
                Debug.LogWarning("当前code = " + m_CurrentCode);
                // All rule panels share one parent, so every component under them receives
                // OnCreateBtnClick with the current code.
                ui_RulePanel[0].transform.parent.BroadcastMessage("OnCreateBtnClick", m_CurrentCode);
                break;
            case "MDM_GR_LOGON_SUB_GR_LOGON_FINISH":
                Debug.LogWarning("登录完成 HuaPaiRoomManager");
                ui_RulePanel[0].transform.parent.BroadcastMessage("OnLoginFinish", m_CurrentCode);
                break;
            default:
                break;
        }
    }
    #endregion Events

    #region CallBack
    void OnToggleValueChange() {

        var currentTransform = UIToggle.current.transform.parent;
    }
    #endregion CallBack
    void sdzInit(int code) {
        // Code 3 is the last rule. It uses its own round group and hides the container two levels
        // above the common round toggles.
        if (code == 3) {
            sdzRoundGroup.SetActive(true);
            RoundGroup[0].transform.parent.transform.parent.gameObject.SetActive(false);
        } else {
            sdzRoundGroup.SetActive(false);
            RoundGroup[0].transform.parent.transform.parent.gameObject.SetActive(true);
        }

    }
    void Recoverui(string gamename) {
        // Names not listed keep code 1. The chosen code travels only in the message, and Execute
        // stores it.
        int m_CurrentCode = 1;
        if (gamename.Equals("三精")) {
            m_CurrentCode = 0;
        }
        if (gamename.Equals("五精")) {
            m_CurrentCode = 1;
        }
        if (gamename.Equals("双别杠")) {
            m_CurrentCode = 2;
        }
        if (gamename.Equals("耍刁子")) {
            m_CurrentCode = 3;
        }
        MessageEvent.Instance.SendMessage("Game_Event_On_RuleBtn_Click", m_CurrentCode);
    }
    //恢复用户选择的局数
    void RecoverRound() {
        int round = PlayerPrefs.GetInt("RoundCount");
        // GetInt returns 0 when the key is absent, so if nothing was saved, nothing changes.
        if (round == 0) {
            return;
        }
        string roundStr = "Round" + round;
        bool recover = false;
        // A saved value of 9 builds the name Round9, which is compared with the parent names of
        // the first four round toggles. If none matches, the first toggle is selected.
        for (int i = 0; i < 4; i++) {
            if (RoundGroup[i].transform.parent.name.Equals(roundStr)) {
                RoundGroup[i].GetComponent<UIToggle>().value=true;
                recover = true;
            } else {
                RoundGroup[i].GetComponent<UIToggle>().value=false;
            }
        }
        if (!recover) {
            RoundGroup[0].GetComponent<UIToggle>().value = true;
        }
    }
}
