/*
 * When RoomOperateManager's m_Type is 3, Start shows the club's 毛坎 rule and pay source from
 * ClubMainManager.m_GameClub as labels and hides the matching panels. In any other mode the scene
 * stays as laid out.
 */
using UnityEngine;

public class FlsClubRule3 : MonoBehaviour {

    //显示不带毛坎
    public UILabel lb_MaoKanRule;
    public UILabel lb_PayRule;

    //不带毛坎隐藏
    public GameObject ui_MaoKanPanel;
    public GameObject ui_PayPanel;

    // Use this for initialization
    void Start()
    {
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            tagGameClub gameClub = ClubMainManager.m_GameClub;
            // Only dwRules[1] equal to 2 replaces the whole ui_MaoKanPanel with the label.
            if (gameClub.dwRules[1] == 2)//带毛坎
            {
                lb_MaoKanRule.gameObject.SetActive(true);
                lb_MaoKanRule.text = "不带毛坎";
                ui_MaoKanPanel.SetActive(false);
            }
            if (gameClub.cbPayDiamondFrom == 1)//群主
            {
                lb_PayRule.gameObject.SetActive(true);
                lb_PayRule.text = "群主";
                ui_PayPanel.SetActive(false);
            }
            else
            {
                // Pay values other than 1 keep the pay panel but drop its QunZhu child.
                ui_PayPanel.transform.FindChild("QunZhu").gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
