/*
 * Drives the FLS rule panel in the create-room dialog. Awake registers Execute with MessageEvent
 * for three messages, and OnDestroy removes it. Start builds the rule buttons: only the club's
 * rule in a friend room, otherwise one button per rule name. It then restores the last rule and
 * round count from PlayerPrefs. A rule click switches the visible panel and the description.
 * Create and login-finish messages are rebroadcast, with the current code, to the panels' parent,
 * so the panel scripts do the real work. m_RuleName, m_Describe and ui_RulePanel share one index,
 * the rule code 0 to 4.
 */
using UnityEngine;
/// <summary>
/// 花精房间管理
/// </summary>
public class FLSRoomManager : MonoBehaviour, DFICommand
{

    private static FLSRoomManager _instance;

    public static FLSRoomManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// These must be the messages Execute handles; the same array is used both to register and to
    /// unregister.
    /// </summary>
    private string[] m_Messages = new string[] { NotiConst.Game_Event_On_RuleBtn_Click, NotiConst.Game_Event_On_Create_Room_Click ,
                                            NotiConst.MDM_GR_LOGON_SUB_GR_LOGON_FINISH};

    /// <summary>
    /// Indexed by rule code, in parallel with m_RuleName; Execute shows the entry for the current
    /// code.
    /// </summary>
    public static string[] m_Describe = { "上七福三字为主精", "上七福三字为主精", "上七福三字为主精","翻出的精为主精,上为副精", "翻出的精为主精,上为副精"};

    /// <summary>
    /// The position of each name is its rule code, and RecoverUI and the friend-room mapping use
    /// the same order.
    /// </summary>
    public static string[] m_RuleName = { "宜昌老精", "秭归老精", "兴山老精", "当阳翻精", "远安翻精" };

    /// <summary>
    /// Starts at 0 and changes only on a rule-button message; the create and login-finish
    /// broadcasts pass its value.
    /// </summary>
    private int m_CurrentCode;

    public GameObject[] ui_RulePanel;
    public GameObject ui_BtnGrid;
    public GameObject lb_Describe;
    public GameObject[] RoundGroup;
    public GameObject ui_Warn;
    public GameObject ui_Diamond2;
    public GameObject ui_Diamond4;
    public UILabel lb_RoundRule;
    public GameObject ui_RoundPanel;
    void Awake()
    {
        _instance = this;
        // Registering in Awake means the message that RecoverUI sends during Start already reaches
        // Execute.
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }
    // Use this for initialization
    void Start()
    {
        ui_BtnGrid.GetComponent<UIGrid>().Reposition();
        RoundGroup[0].GetComponent<UIToggle>().value = true;

        // On channel 1, when the server control value is below the client's, the warning and both
        // diamond elements are hidden.
        if (Define.ChannelID == 1 && Global.ServerContral < Define.ClientContral)
        {
            ui_Warn.SetActive(false);
            ui_Diamond2.SetActive(false);
            ui_Diamond4.SetActive(false);
        }
        // An unset "GameName" reads as an empty string, which RecoverUI maps to code 0.
        RecoverUI(PlayerPrefs.GetString("GameName"));
        RecoverRound();
        if (RoomOperateManager.Instance.m_Type == (uint)Global.RoomType.Friend)
        {
            tagGameClub info = ClubMainManager.m_GameClub;
            // A value of 255 leaves the round choices as they are. Any other value fixes the round
            // count; for example, 8 shows "8局" and hides the round and diamond options.
            if (info.cbRoundNumber != (byte)255)
            {
                lb_RoundRule.gameObject.SetActive(true);
                lb_RoundRule.text = info.cbRoundNumber + "局";
                ui_RoundPanel.transform.FindChild("Round4").gameObject.SetActive(false);
                ui_RoundPanel.transform.FindChild("Round8").gameObject.SetActive(false);
                ui_RoundPanel.transform.FindChild("DiaMond2").gameObject.SetActive(false);
                ui_RoundPanel.transform.FindChild("DiaMond4").gameObject.SetActive(false);
            }
            // Maps the club rule value to a rule code: 4→0, 5→1, 6→2, 2→3, 3→4, and anything else
            // stays 0. For example, a value of 2 yields code 3, the fourth rule name.
            int code = 0;
            if (info.dwRules[2] == 4)
            {
                code = 0;
            }
            if (info.dwRules[2] == 5)
            {
                code = 1;
            }
            if (info.dwRules[2] == 6)
            {
                code = 2;
            }
            if (info.dwRules[2] == 2)
            {
                code = 3;
            }
            if (info.dwRules[2] == 3)
            {
                code = 4;
            }
            GameObject grid = UIManage.Instance.ShowPrefabs("Prefabs/UI/Main/RoomManage/BtnRule", ui_BtnGrid);
            grid.GetComponent<RuleButton>().SetInfo(code, 1);
        }
        else
        {
            for (int i = 0; i < m_RuleName.Length; i++)
            {
                // Each button is created with its loop index as its rule code, and the grid is
                // laid out again after every addition.
                GameObject grid = UIManage.Instance.ShowPrefabs("Prefabs/UI/Main/RoomManage/BtnRule", ui_BtnGrid);
                grid.GetComponent<RuleButton>().SetInfo(i, 1);
                ui_BtnGrid.GetComponent<UIGrid>().Reposition();
                ui_BtnGrid.GetComponent<UIGrid>().repositionNow = true;
            }
        }

    }

    void RecoverRound()
    {
        // An unset or zero count keeps the default that Start set, which is the first toggle on.
        // For example, a count of 8 looks for a toggle whose parent is named "Round8". Only the
        // first two toggles are compared, and if neither matches, the first is switched on.
        int roundCount = PlayerPrefs.GetInt("FLSRoundCount");
        if(roundCount == 0)
        {
            return;
        }
        string round = "Round" + roundCount;
        bool isNext = false;
        for (int i = 0; i < 2; i++)
        {
            if (RoundGroup[i].transform.parent.name.Equals(round))
            {
                RoundGroup[i].GetComponent<UIToggle>().value = true;
                isNext = true;
            }
            else
            {
                RoundGroup[i].GetComponent<UIToggle>().value = false;
            }
        }
        if(!isNext)
        {
            RoundGroup[0].GetComponent<UIToggle>().value = true;
        }

    }
    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    #region 消息事件
    public void Execute(Message message)
    {
        // Messages are ignored while this panel's object is inactive.
        if (this.gameObject.activeSelf == false)
        {
            return;
        }
        switch (message.Name)
        {
            case NotiConst.Game_Event_On_RuleBtn_Click:
                try
                {
                    // A body that is not an int throws here and is only logged. A code past
                    // m_Describe's five entries throws at the description step, after the panels
                    // and buttons have already changed.
                    m_CurrentCode = (int)message.Body;
                    for (int i = 0; i < ui_RulePanel.Length; i++)
                    {
                        if (i == m_CurrentCode)
                        {
                            ui_RulePanel[i].SetActive(true);
                        }
                        else
                        {
                            // Only panels that are currently active are deactivated.
                            if (ui_RulePanel[i].activeSelf)
                            {
                                ui_RulePanel[i].SetActive(false);
                            }
                        }
                    }
                    ui_BtnGrid.BroadcastMessage("OnRuleBtnClick", m_CurrentCode);
                    Debug.LogWarning("----m_CurrentCode:" + m_CurrentCode);
                    lb_Describe.GetComponent<UILabel>().text = m_Describe[m_CurrentCode];
                }
                catch (System.Exception ex)
                {
                    Debug.LogError(ex.Message);
                }
                break;
            case NotiConst.Game_Event_On_Create_Room_Click:
                Debug.LogWarning("当前code = " + m_CurrentCode);
                // Relies on the rule panels sharing one parent, and needs at least one panel
                // assigned.
                ui_RulePanel[0].transform.parent.BroadcastMessage("OnCreateBtnClick", m_CurrentCode);
                break;
            case (NotiConst.MDM_GR_LOGON_SUB_GR_LOGON_FINISH):
                ui_RulePanel[0].transform.parent.BroadcastMessage("OnLoginFinish", m_CurrentCode);
                break;
            default:
                break;
        }
    }

    #endregion

    private void RecoverUI(string gamename)
    {
        Debug.LogWarning("----------gamename:" + gamename);
        // An empty or unknown name falls through to code 0.
        int code = 0;
        if (gamename.Equals("宜昌老精"))
        {
            code = 0;
        }
        if (gamename.Equals("秭归老精"))
        {
            code = 1;
        }
        if (gamename.Equals("兴山老精"))
        {
            code = 2;
        }
        if (gamename.Equals("当阳翻精"))
        {
            code = 3;
        }
        if (gamename.Equals("远安翻精"))
        {
            code = 4;
        }
        // Sent through MessageEvent, so Execute handles it exactly like a rule-button click.
        MessageEvent.Instance.SendMessage("Game_Event_On_RuleBtn_Click", code);
    }
}
