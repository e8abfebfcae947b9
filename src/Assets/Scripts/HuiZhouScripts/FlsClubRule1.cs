/*
 * When RoomOperateManager's m_Type is 3, Start turns entries of ClubMainManager.m_GameClub.dwRules
 * into read-only labels. Each matching entry shows its label and hides one named child under
 * ui_PlayMethodPanel, found with FindChild, so the rest of that panel stays usable. Base score and
 * pay source hide whole panels instead. The checks are independent, so several labels can show at
 * once. The child names must match the scene hierarchy: if FindChild returns null, the chained
 * gameObject access throws.
 */
using UnityEngine;

public class FlsClubRule1 : MonoBehaviour {

    //显示查听
    public UILabel lb_ChaTingRule;
    // 显示二十一胡
    public UILabel lb_ErShiYiHuRule;
    // 显示不带毛坎
    public UILabel lb_BuDaiMaoKanRule;
    //显示帖毛加分
    public UILabel lb_TieMaoJiaFengRule;
    //显示自摸带红
    public UILabel lb_ZiMoDaiHongRule;
    //显示底分
    public UILabel lb_BaseScoreRule;
    public UILabel lb_PayRule;

    
    //玩法隐藏
    public GameObject ui_PlayMethodPanel;
    public GameObject ui_BaseScorePanel;
    public GameObject ui_PayPanel;

    // Use this for initialization
    void Start()
    {
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            tagGameClub gameClub = ClubMainManager.m_GameClub;
            // Both values 3 and 2 at dwRules[10] hide the ChaRuanTing and ChaYingTing children and
            // differ only in the label text. Any other value leaves both choices visible.
            if (gameClub.dwRules[10] == 3)//软听
            {
                lb_ChaTingRule.gameObject.SetActive(true);
                lb_ChaTingRule.text = "查软听";
                ui_PlayMethodPanel.transform.FindChild("ChaRuanTing").gameObject.SetActive(false);
                ui_PlayMethodPanel.transform.FindChild("ChaYingTing").gameObject.SetActive(false);
            }
            if (gameClub.dwRules[10] == 2)//硬听
            {
                lb_ChaTingRule.gameObject.SetActive(true);
                lb_ChaTingRule.text = "查硬听";
                ui_PlayMethodPanel.transform.FindChild("ChaRuanTing").gameObject.SetActive(false);
                ui_PlayMethodPanel.transform.FindChild("ChaYingTing").gameObject.SetActive(false);
            }
            // This check matches 1, not 2 like the other flags. Only dwRules[3] equal to 1 shows
            // 二十一胡 and hides HuScorelimit.
            if (gameClub.dwRules[3] == 1)//21胡
            {
                lb_ErShiYiHuRule.gameObject.SetActive(true);
                lb_ErShiYiHuRule.text = "二十一胡";
                ui_PlayMethodPanel.transform.FindChild("HuScorelimit").gameObject.SetActive(false);
            }
            if (gameClub.dwRules[1] == 2)//带毛坎
            {
                lb_BuDaiMaoKanRule.gameObject.SetActive(true);
                lb_BuDaiMaoKanRule.text = "不带毛坎";
                ui_PlayMethodPanel.transform.FindChild("DaiKanDaiMao").gameObject.SetActive(false);
            }
            if (gameClub.dwRules[9] == 2)//贴毛加分
            {
                lb_TieMaoJiaFengRule.gameObject.SetActive(true);
                lb_TieMaoJiaFengRule.text = "贴毛加分";
                ui_PlayMethodPanel.transform.FindChild("qieMao").gameObject.SetActive(false);
            }
            if (gameClub.dwRules[7] == 2)//自摸带红
            {
                lb_ZiMoDaiHongRule.gameObject.SetActive(true);
                lb_ZiMoDaiHongRule.text = "自摸带红";
                ui_PlayMethodPanel.transform.FindChild("ZiMoDaihong").gameObject.SetActive(false);
            }
            // Index 8 is the base score. A value of 255 keeps the panel, and any other value is
            // shown with 分, so 10 becomes 10分.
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
                // Pay values other than 1 keep the pay panel but hide its QunZhu child.
                ui_PayPanel.transform.FindChild("QunZhu").gameObject.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
