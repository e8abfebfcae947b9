/*
 * When RoomOperateManager's m_Type is 3, Start shows the club's stored choices from
 * ClubMainManager.m_GameClub as fixed labels. The two rule flags each hide their own child of
 * ui_PlayMethodPanel. Base score and pay source hide whole panels. Each check is independent, and
 * rules that do not match keep their controls.
 */
using UnityEngine;

public class FlsClubRule2 : MonoBehaviour {

    //显示不带毛坎
    public UILabel lb_MaoKanRule;
    //显示扯暗毛
    public UILabel lb_CheAnMaoRule;
    //显示底分
    public UILabel lb_BaseScoreRule;
    public UILabel lb_PayRule;

    //不带毛坎、扯暗毛隐藏
    public GameObject ui_PlayMethodPanel;
    public GameObject ui_BaseScorePanel;
    public GameObject ui_PayDiamondPanel;

    // Use this for initialization
    void Start()
    {
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            tagGameClub gameClub = ClubMainManager.m_GameClub;
            if (gameClub.dwRules[1] == 2)//带毛坎
            {
                lb_MaoKanRule.gameObject.SetActive(true);
                lb_MaoKanRule.text = "不带毛坎";
                // Only the DaiKanDaiMao child is hidden. CheAnMao under the same panel stays until
                // its own check below.
                ui_PlayMethodPanel.transform.FindChild("DaiKanDaiMao").gameObject.SetActive(false);
            }
            if (gameClub.dwRules[11] == 2)//扯暗毛
            {
                lb_CheAnMaoRule.gameObject.SetActive(true);
                lb_CheAnMaoRule.text = "扯暗毛";
                ui_PlayMethodPanel.transform.FindChild("CheAnMao").gameObject.SetActive(false);
            }
            // A value of 255 skips the base-score swap; a value of 3 would show as 3分.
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
                ui_PayDiamondPanel.SetActive(false);
            }
            else
            {
                // For pay values other than 1, only the QunZhu option is removed from
                // ui_PayDiamondPanel.
                ui_PayDiamondPanel.transform.FindChild("QunZhu").gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
