/*
 * On a room-creation screen opened with RoomOperateManager m_Type 3, fixes the club's preset rules
 * from ClubMainManager.m_GameClub. Each value other than 255 hides the matching selectable panel
 * and shows a read-only label. The round count, piao, payment source and play method from
 * dwRules[0] are handled in turn, and each is independent of the others. Payment only changes the
 * UI when it is 1.
 */
using UnityEngine;

public class XueLiuClubRoom : MonoBehaviour {

	/// <summary>
	/// 初始化
	/// </summary>
	public GameObject Grid;          //Grid
	public GameObject ui_RoundPanel;
    public GameObject ui_PiaoPanel;
    public GameObject ui_DiamondPanel;
    public GameObject ui_PlayMethodPanel;
	public GameObject ui_RoundRule; //局数
    public GameObject ui_PiaoRule; //漂
    public GameObject ui_DiamondRule; //砖石支付方式
    public GameObject ui_PlayMethodRule; //玩法

    void Start()
    {
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            tagGameClub info = ClubMainManager.m_GameClub;
            if (info.cbRoundNumber != 255)
            {
                ui_RoundPanel.SetActive(false);
                ui_RoundRule.SetActive(true);
                // For example, cbRoundNumber 4 shows 4局.
                ui_RoundRule.GetComponent<UILabel>().text = info.cbRoundNumber + "局";
            }
            //漂分
            Debug.LogWarning("--------club.cbPiao :" + info.cbPiao);
            if (info.cbPiao!= 255)
            {
                ui_PiaoPanel.SetActive(false);
                ui_PiaoRule.SetActive(true);
                // The piao value follows its prefix, e.g. cbPiao 2 shows 漂2.
                ui_PiaoRule.GetComponent<UILabel>().text = "漂" + info.cbPiao;

            }
            if (info.cbPayDiamondFrom != 255)
            {
                // Payment 0 and any code other than 1 keep the diamond panel selectable.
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
            Debug.LogWarning("dwExtendAttr:" + info.cbPayDiamondFrom);
            Debug.LogWarning("Length:" + info.cbArrayLen);
            Debug.LogWarning("dwRules Length:" + info.dwRules[0]);
            //房间规则
            if (info.dwRules[0] != 255)
            {
                ui_PlayMethodPanel.SetActive(false);
                ui_PlayMethodRule.SetActive(true);
                if (info.dwRules[0] == 0)
                    ui_PlayMethodRule.GetComponent<UILabel>().text = "换三张";
                if (info.dwRules[0] == 1)
                    ui_PlayMethodRule.GetComponent<UILabel>().text = "甩三张";
                if(info.dwRules[0] ==2)
                    ui_PlayMethodRule.GetComponent<UILabel>().text = "先换后甩";
            }

        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
