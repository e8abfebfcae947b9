/*
 * Collects a club name and introduction, lets the user pick one of five game types by toggle, and
 * shows that game's rule panel. Create broadcasts the game code, name and introduction as
 * "Create_Game_Club_Event". Each rule panel registered for that message checks the code, and only
 * the matching one (DangYangFanJingClub for code 2) builds the request. For editing, SetType
 * stores the saved rule list and ticks the saved game's toggle. The toggle change then reaches
 * SetGamePanel, which passes the list to that panel's SetRule.
 */
using System.Collections;


using UnityEngine;

public class CreateSDRClub : MonoBehaviour
{

    /// <summary>
    /// Five game-type toggles, in the same order as the codes {4, 5, 6, 2, 3} in SetGameType.
    /// </summary>
    public GameObject[] GameGroup;

    public UIInput ui_ClubName;

    public UIInput ui_ClubIntroduce;

    public GameObject btn_Create;

    public GameObject btn_Exit;

    public int m_GameType = 4;//游戏类型: 4 YCLJ, 5 ZGLJ, 6 XSLJ, 2 DYFJ, 3 YAFJ

    /// <summary>
    /// 1 turns on the empty-field checks; SetType stores the caller's value, and 2 makes
    /// SetGamePanel forward the saved rules.
    /// </summary>
    private int m_Type = 1; //创建 or 修改

    /// <summary>
    /// Indexed by GamePanelType, so element 3 must carry DangYangFanJingClub, and likewise for the
    /// others.
    /// </summary>
    public GameObject[] GamePanel;
    /// <summary>
    /// Filled only by SetType; SetGamePanel reads it only when m_Type is 2.
    /// </summary>
    private ArrayList list;

    /// <summary>
    /// These values are GamePanel indexes, not the game codes held in m_GameType.
    /// </summary>
    private enum GamePanelType
    {
        YCLJ = 0,
        ZGLJ = 1,
        XSLJ = 2,
        DYFJ = 3,
        YAFJ = 4
    };

    private GamePanelType PanelType;


    void Start()
    {

        if (btn_Create != null) UIEventListener.Get(btn_Create).onClick = BtnCreateClubOnClick;

        if (btn_Exit != null) UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;

        //单选事件监听
        UIToggle[] eventList_Toggle = GameObject.FindObjectsOfType<UIToggle>();
        // Every active UIToggle in the scene is hooked, including other panels' toggles;
        // OnToggleValueChange ignores names it doesn't know.
        foreach (UIToggle toggle in eventList_Toggle)
        {
            EventDelegate.Add(toggle.onChange, new EventDelegate.Callback(this.OnToggleValueChange));
        }
    }

    void Update()
    {

    }


    void BtnCreateClubOnClick(GameObject btn)
    {

        if (m_Type == 1)
        {
            if (ui_ClubName.value == string.Empty || ui_ClubName.value == null)
            {
                UIManage.Instance.ShowAlert(string.Empty, "俱乐部名称不能为空", true, "确定", null);
                return;
            }
            if (ui_ClubIntroduce.value == string.Empty || ui_ClubIntroduce.value == null)
            {
                UIManage.Instance.ShowAlert(string.Empty, "俱乐部介绍不能为空", true, "确定", null);
                return;
            }
        }

        // Local list, not the field; receivers read it by index as [game code, name,
        // introduction].
        ArrayList list = new ArrayList();
        list.Add(m_GameType);
        list.Add(ui_ClubName.value);
        list.Add(ui_ClubIntroduce.value);

        MessageEvent.Instance.SendMessage("Create_Game_Club_Event", list);

    }

    void OnToggleValueChange()
    {
        Transform transform = UIToggle.current.transform;
        // Only the toggle turning on matches, since the one turning off fires with value false.
        // Example: checking DangYangFanJingCheckBox shows GamePanel[3] and sets m_GameType to 2.
        if (transform.name.Equals("YiChangLaojingCheckBox") && UIToggle.current.value)
        {
            PanelType = GamePanelType.YCLJ;
            SetGamePanel(PanelType);
            m_GameType = 4;
        }
        else if (transform.name.Equals("ZiGuiLaoJingCheckBox") && UIToggle.current.value)
        {
            PanelType = GamePanelType.ZGLJ;
            SetGamePanel(PanelType);
            m_GameType = 5;
        }
        else if (transform.name.Equals("XingShanLaoJingCheckBox") && UIToggle.current.value)
        {
            PanelType = GamePanelType.XSLJ;
            SetGamePanel(PanelType);
            m_GameType = 6;
        }
        else if (transform.name.Equals("DangYangFanJingCheckBox") && UIToggle.current.value)
        {
            PanelType = GamePanelType.DYFJ;
            SetGamePanel(PanelType);
            m_GameType = 2;
        }
        else if (transform.name.Equals("YuanAnFanJingCheckBox") && UIToggle.current.value)
        {
            PanelType = GamePanelType.YAFJ;
            SetGamePanel(PanelType);
            m_GameType = 3;
        }

    }

    private void SetGamePanel(GamePanelType type)
    {
        for (int i = 0; i < GamePanel.Length; i++)
        {
            if (i == (int)type)
            {
                GamePanel[i].SetActive(true);

                if (type == GamePanelType.YCLJ && m_Type == 2)
                    GamePanel[i].GetComponent<YiChangLaoJingClub>().SetRule(list);

                if (type == GamePanelType.ZGLJ && m_Type == 2)
                    GamePanel[i].GetComponent<ZiGUiLaoJingClub>().SetRule(list);

                if (type == GamePanelType.XSLJ && m_Type == 2)
                    GamePanel[i].GetComponent<XingShanLaoJingClub>().SetRule(list);

                if (type == GamePanelType.DYFJ && m_Type == 2)
                    GamePanel[i].GetComponent<DangYangFanJingClub>().SetRule(list);

                if (type == GamePanelType.YAFJ && m_Type == 2)
                    GamePanel[i].GetComponent<YuanAnFanJingClub>().SetRule(list);
            }
            else
                GamePanel[i].SetActive(false);
        }

    }


    void BtnExitOnClick(GameObject btn)
    {
        NGUITools.Destroy(gameObject);
    }

    public void SetType(int type, ArrayList RuleList)
    {
        m_Type = type;

        string name = (string)RuleList[2];
        string intro = (string)RuleList[3];

        ui_ClubName.value = name;
        ui_ClubIntroduce.value = intro;

        // Stored before SetGameType because ticking a toggle reaches SetGamePanel, which needs
        // m_Type 2 and this list to prime the panel.
        list = RuleList;

        int gameType = (int)RuleList[6];
        SetGameType(gameType);

    }

    private void SetGameType(int index)
    {
        Debug.LogWarning("------------index:" + index);
        // Example: code 2 matches i = 3, so GameGroup[3] is ticked and the other four unticked; an
        // unknown code unticks all five.
        int[] gameType = { 4, 5, 6, 2, 3 };
        for (int i = 0; i < 5; i++)
        {
            if (index == gameType[i])
            {
                GameGroup[i].transform.GetComponent<UIToggle>().value = true;
            }
            else
            {
                GameGroup[i].transform.GetComponent<UIToggle>().value = false;
            }
        }
    }

}
