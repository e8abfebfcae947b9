/*
 * When RoomOperateManager's m_Type is 3, Start reads the club's rule array and pay source from
 * ClubMainManager.m_GameClub and swaps each matching rule's selection panel for a fixed label.
 * Each rule is checked on its own, so any mix of labels can appear, and rules whose value does not
 * match keep their panels. Any other m_Type leaves the scene as it was laid out.
 */
using UnityEngine;

public class FlsClubRule0 : MonoBehaviour {

    //显示包铳                        
    public UILabel lb_BaoChongRule;
    //显示扯暗毛
    public UILabel lb_CheAnMaoRule;
    //显示不带毛坎
    public UILabel lb_BuDaiMaoKanRule;
    //显示底分
    public UILabel lb_BaseScoreRule;
    public UILabel lb_PayRule;

    //包铳隐藏
    public GameObject ui_BaoChongPanel;
    //扯暗毛隐藏
    public GameObject ui_CheAnMaoPanel;
    //不带毛坎隐藏
    public GameObject ui_BuDaiMaoKanPanel;
    public GameObject ui_BaseScorePanel;
    public GameObject ui_PayPanel;


    // Use this for initialization
    void Start()
    {
        // Every other m_Type value skips the whole method, so all selection panels stay visible
        // and all rule labels keep their scene state.
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            tagGameClub gameClub = ClubMainManager.m_GameClub;
            if (gameClub.dwRules[12] == 2)//包铳
            {
                lb_BaoChongRule.gameObject.SetActive(true);
                lb_BaoChongRule.text = "包铳";
                ui_BaoChongPanel.SetActive(false);
            }
            if (gameClub.dwRules[11] == 2)//扯暗毛
            {
                lb_CheAnMaoRule.gameObject.SetActive(true);
                lb_CheAnMaoRule.text = "扯暗毛";
                ui_CheAnMaoPanel.SetActive(false);
            }
            if (gameClub.dwRules[1] == 2)//带毛坎
            {
                lb_BuDaiMaoKanRule.gameObject.SetActive(true);
                lb_BuDaiMaoKanRule.text = "不带毛坎";
                ui_BuDaiMaoKanPanel.SetActive(false);
            }
            // A value of 255 leaves the base-score panel in place; any other value is printed with
            // the 分 suffix, so 5 shows as 5分.
            if (gameClub.dwRules[8] != 255)//底分
            {
                lb_BaseScoreRule.gameObject.SetActive(true);
                lb_BaseScoreRule.text = gameClub.dwRules[8] + "分";
                ui_BaseScorePanel.SetActive(false);
            }
            if (gameClub.cbPayDiamondFrom == 1)//群主
            {
                lb_PayRule.gameObject.SetActive(true);
                lb_PayRule.text = "群主";
                ui_PayPanel.SetActive(false);
            }
            else
            {
                // For any pay value other than 1 the pay panel stays, and only its QunZhu child is
                // hidden so the other pay options remain.
                ui_PayPanel.transform.FindChild("QunZhu").gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
