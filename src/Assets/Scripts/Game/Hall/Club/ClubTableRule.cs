/*
 * On a room-creation screen opened with RoomOperateManager m_Type 3, turns the club's preset rules
 * from ClubMainManager.m_GameClub into fixed labels. A setting equal to 255 leaves its selectable
 * panel in place. Any other value hides the panel and shows a read-only label. Rounds and piao are
 * printed as numbers with a suffix, while the payment source changes the UI only when it is 1.
 */
using UnityEngine;

public class HuangClubRoom : MonoBehaviour {

    /// <summary>
    /// 初始化
    /// </summary>
	public GameObject Grid;          //Grid
	public GameObject ui_RoundPanel;
    public GameObject ui_PiaoPanel;
    public GameObject ui_DiamondPanel;
	public GameObject ui_RoundRule; //局数
    public GameObject ui_PiaoRule; //漂
    public GameObject ui_DiamondRule; //砖石支付方式

    void Start()
    {

        if (RoomOperateManager.Instance.m_Type == 3)
        {
            tagGameClub info = ClubMainManager.m_GameClub;
            Debug.LogWarning("---------------ClubMainManager.m_GameClub :" + ClubMainManager.m_GameClub.cbRoundNumber);
            if (info.cbRoundNumber != 255)
            {
                ui_RoundPanel.SetActive(false);
                ui_RoundRule.SetActive(true);
                // For example, cbRoundNumber 8 hides the round choices and shows 8局.
                ui_RoundRule.GetComponent<UILabel>().text = info.cbRoundNumber + "局";
            }
            if (info.cbPiao != 255)
            {
                ui_PiaoPanel.SetActive(false);
                ui_PiaoRule.SetActive(true);
                ui_PiaoRule.GetComponent<UILabel>().text = info.cbPiao + "分";
            }
            if (info.cbPayDiamondFrom != 255)
            {
                // Payment 0 changes nothing, so the diamond panel stays selectable; values other
                // than 0, 1 and 255 also leave it as it is.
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
        }


    }
	void Update () {
	
	}
}
