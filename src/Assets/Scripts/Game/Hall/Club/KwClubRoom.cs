/*
 * On a room-creation screen opened with RoomOperateManager m_Type 3, locks the club's preset rules
 * from ClubMainManager.m_GameClub. Each setting that is not 255 hides its selectable panel and
 * shows a read-only label instead. Besides the round count and payment source, it reads three
 * entries of dwRules. Index 0 drives the pig option, index 1 the piao choice and index 2 the fan
 * limit, and each maps to one of two fixed texts.
 */
using UnityEngine;

public class KwClubRoom : MonoBehaviour {

	/// <summary>
	/// 转攻牌，卡五星，
	/// </summary>
    public GameObject Grid;               //Grid
	public GameObject ui_RoundPanel;
    public GameObject ui_DiamondPanel;
    public GameObject ui_DingPiaoPanel;    //定漂
    public GameObject ui_LimiteScorePanel; //番数
    public GameObject ui_BankPigPanel;     //庄猪
	public GameObject ui_RoundRule; //局数
    public GameObject ui_DiamondRule;
    public GameObject ui_DingPiaoRule;
    public GameObject ui_LimiteScoreRule;
    public GameObject ui_BankPigRule;

    void Start()
    {
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            tagGameClub info = ClubMainManager.m_GameClub;
            //局数
            if (info.cbRoundNumber != 255)
            {
                ui_RoundPanel.SetActive(false);
                ui_RoundRule.SetActive(true);
                ui_RoundRule.GetComponent<UILabel>().text = info.cbRoundNumber + "局";
            }
            //支付方式
            if (info.cbPayDiamondFrom != 255)
            {
                // Payment 0 leaves the diamond panel selectable, as do values other than 0, 1 and
                // 255.
                if (info.cbPayDiamondFrom == 0)
                {
                    //房主支付
                }
                if (info.cbPayDiamondFrom == 1)
                {
                    ui_DiamondPanel.SetActive(false);
                    ui_DiamondRule.SetActive(true);
                    ui_DiamondRule.GetComponent<UILabel>().text = "群主";
                }
            }
            Debug.LogWarning("dwExtendAttr:" +info.cbPayDiamondFrom);
            Debug.LogWarning("Length:" + info.cbArrayLen);
            Debug.LogWarning("dwRules Length:" + info.dwRules[0]);
            //养猪
            if (info.dwRules[0] != 255)
            {
                ui_BankPigPanel.SetActive(false);
                ui_BankPigRule.SetActive(true);
                if (info.dwRules[0] == 0)
                { ui_BankPigRule.GetComponent<UILabel>().text = "不养猪"; }
                else
                { ui_BankPigRule.GetComponent<UILabel>().text = "庄猪"; }

            }

            //选漂
            if (info.dwRules[1] != 255)
            {
                ui_DingPiaoPanel.SetActive(false);
                ui_DingPiaoRule.SetActive(true);
                if (info.dwRules[1] == 0)
                { ui_DingPiaoRule.GetComponent<UILabel>().text = "不漂"; }
                else
                {
                    ui_DingPiaoRule.GetComponent<UILabel>().text = "自由选漂";
                }
            }

            //番数16 or 32
            if (info.dwRules[2] != 255)
            {
                ui_LimiteScorePanel.SetActive(false);
                ui_LimiteScoreRule.SetActive(true);
                if (info.dwRules[2] == 0)
                { ui_LimiteScoreRule.GetComponent<UILabel>().text = "16番"; }
                else
                {
                    ui_LimiteScoreRule.GetComponent<UILabel>().text = "32番";
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
