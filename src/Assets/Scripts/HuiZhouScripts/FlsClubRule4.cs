/*
 * When RoomOperateManager's m_Type is 3, Start reads four flags, dwRules 1, 5, 6 and 7, plus
 * cbPayDiamondFrom from ClubMainManager.m_GameClub. Each flag equal to 2 shows its label and hides
 * one named child of ui_PlayMethodPanel, so the rest of that panel stays usable. The pay source
 * hides either the whole pay panel or only its QunZhu child. No base score is read here.
 */
using UnityEngine;

public class FlsClubRule4 : MonoBehaviour {

    //显示不带毛坎
    public UILabel lb_MaoKanRule;
    //显示一颗树
    public UILabel lb_ATreeRule;
    //显示两圆局
    public UILabel lb_LiangYuanJuRule;
    //显示自摸带红
    public UILabel lb_ZiMoDaiHongRule;
    public UILabel lb_PayRule;

    //玩法隐藏
    public GameObject ui_PlayMethodPanel;
    public GameObject ui_PayPanel;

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
                // FindChild must find DaiKanDaiMao under ui_PlayMethodPanel, or the chained
                // gameObject access throws before the later checks run.
                ui_PlayMethodPanel.transform.FindChild("DaiKanDaiMao").gameObject.SetActive(false);
            }
            if (gameClub.dwRules[5] == 2)//一颗树
            {
                lb_ATreeRule.gameObject.SetActive(true);
                lb_ATreeRule.text = "一颗树";
                ui_PlayMethodPanel.transform.FindChild("YiKeShu").gameObject.SetActive(false);
            }
            if (gameClub.dwRules[6] == 2)//两元局
            {
                lb_LiangYuanJuRule.gameObject.SetActive(true);
                lb_LiangYuanJuRule.text = "两圆句";
                ui_PlayMethodPanel.transform.FindChild("LiangYuanJu").gameObject.SetActive(false);
            }
            if (gameClub.dwRules[7] == 2)//自摸带红
            {
                lb_ZiMoDaiHongRule.gameObject.SetActive(true);
                lb_ZiMoDaiHongRule.text = "自摸带红";
                // Child names must match this scene's hierarchy exactly. ZiMoDaiHong here differs
                // in letter case from the name FlsClubRule1 looks up.
                ui_PlayMethodPanel.transform.FindChild("ZiMoDaiHong").gameObject.SetActive(false);
            }
            if (gameClub.cbPayDiamondFrom == 1)//群主
            {
                lb_PayRule.gameObject.SetActive(true);
                lb_PayRule.text = "群主";
                ui_PayPanel.SetActive(false);
            }
            else
            {
                // Any pay value other than 1 keeps the pay panel and hides only its QunZhu child.
                ui_PayPanel.transform.FindChild("QunZhu").gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
