/*
 * Makes one tab in a row of rule buttons. A highlighted object and a plain object, each with a
 * label, show by their visibility whether this tab is selected. A click selects this tab and
 * broadcasts Game_Event_On_RuleBtn_Click with m_Code, and OnRuleBtnClick selects the tab whose
 * code matches and deselects the rest. SetInfo gives the tab its code and label text.
 */
using UnityEngine;

public class RuleButton : MonoBehaviour
{
    public GameObject ui_ValueBtn;
    public GameObject ui_UnValueBtn;
    public GameObject lb_ValueBtn;
    public GameObject lb_UnValueBtn;

    /// <summary>
    /// Set only by SetInfo; until then it stays 0.
    /// </summary>
    private int m_Code;
    void Start()
    {
        UIEventListener.Get(ui_ValueBtn).onClick = OnBtnClick;
        UIEventListener.Get(ui_UnValueBtn).onClick = OnBtnClick;
    }

    /// <summary>
    /// Selects itself directly instead of waiting for its own broadcast, then tells the other tabs.
    /// </summary>
    void OnBtnClick(GameObject go)
    {
        ui_ValueBtn.SetActive(true);
        ui_UnValueBtn.SetActive(false);
        MessageEvent.Instance.SendMessage("Game_Event_On_RuleBtn_Click", m_Code);
    }

    void OnRuleBtnClick(int code)
    {
        if (m_Code == code)
        {
            ui_ValueBtn.SetActive(true);
            ui_UnValueBtn.SetActive(false);
        }
        else
        {
            ui_ValueBtn.SetActive(false);
            ui_UnValueBtn.SetActive(true);
        }
    }

    /// <summary>
    /// 设置信息
    /// </summary>
    public void SetInfo(int code, int game)
    {
        m_Code = code;
        // Game 0 takes names from HuaPaiRoomManager.m_RuleName and preselects code 1. Game 1 uses
        // FLSRoomManager.m_RuleName and preselects code 0, unless m_Type is 3, when the tab turns
        // itself on and broadcasts its code at once. Any other game value only stores the code.
        if (game == 0)
        {
            if (m_Code == 1)
            {
                ui_ValueBtn.SetActive(true);
            }

            lb_ValueBtn.GetComponent<UILabel>().text = HuaPaiRoomManager.m_RuleName[m_Code];
            lb_UnValueBtn.GetComponent<UILabel>().text = HuaPaiRoomManager.m_RuleName[m_Code];
        }
        else if (game == 1)
        {
            if (RoomOperateManager.Instance.m_Type == 3)
            {
                ui_ValueBtn.SetActive(true);
                lb_ValueBtn.GetComponent<UILabel>().text = FLSRoomManager.m_RuleName[m_Code];
                lb_UnValueBtn.GetComponent<UILabel>().text = FLSRoomManager.m_RuleName[m_Code];
                MessageEvent.Instance.SendMessage("Game_Event_On_RuleBtn_Click", (int)m_Code);
            }
            else
            {
                if (m_Code == 0)
                {
                    ui_ValueBtn.SetActive(true);
                }

                lb_ValueBtn.GetComponent<UILabel>().text = FLSRoomManager.m_RuleName[m_Code];
                lb_UnValueBtn.GetComponent<UILabel>().text = FLSRoomManager.m_RuleName[m_Code];
            }
        }
    }
}
