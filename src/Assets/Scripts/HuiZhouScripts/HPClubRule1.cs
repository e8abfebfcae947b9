/*
 * When RoomOperateManager's m_Type is 3, Start swaps selection panels for read-only labels taken
 * from ClubMainManager.m_GameClub, the same way HPClubRule0 does. It also checks two more flags,
 * dwRules[1] and dwRules[2], which hide named children of PlayPanel. 包铳 hides the separate
 * ui_BaoChong object instead of a PlayPanel child. The checks are independent, so any combination
 * of labels can appear.
 */
using UnityEngine;

public class HPClubRule1 : MonoBehaviour {

    //显示按胡 算分方式
    public UILabel SuanFengRule;
    public UILabel BaoChongRule;
    public UILabel YiKanJingRule;
    public UILabel GanTaHuRule;
    public UILabel TableGoldNoGold;

    //显示底分
    public UILabel BaseScoreRule;
    public UILabel PayDiamondRule;

    //包铳隐藏
    public GameObject ui_BaoChong;
    public GameObject SuanFengPanel;
    public GameObject PlayPanel;
    public GameObject ChooseDiHuaPanel;
    public GameObject BaseScorePanel;
    public GameObject PayDiamondPanel;

    // Use this for initialization
    void Start()
    {
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            tagGameClub gameClub = ClubMainManager.m_GameClub;
            // The scoring label is shown whenever this branch runs: 1 gives 按坡计分, and any other
            // value gives 按胡计分.
            SuanFengPanel.SetActive(false);
            SuanFengRule.gameObject.SetActive(true);
            //算法1（按坡计分）算法0（按胡计分）
            if (gameClub.dwRules[0] == 1)
            {
                SuanFengRule.text = "按坡计分";
            }
            else
            {
                SuanFengRule.text = "按胡计分";
            }

            //底分
            if (gameClub.dwRules[3] != 255)
            {

                // A value of 255 keeps the base-score panel; 4 would show as 4分.
                BaseScoreRule.gameObject.SetActive(true);
                BaseScorePanel.SetActive(false);
                BaseScoreRule.text = gameClub.dwRules[3] + "分";
            }

            //支付方式
            if (gameClub.cbPayDiamondFrom == 0)
            {
                // A pay value of 0 hides only QunZhu. Any nonzero value hides the whole pay panel
                // and labels it 群主.
                PayDiamondPanel.transform.FindChild("QunZhu").gameObject.SetActive(false);
            }
            else
            {
                PayDiamondPanel.SetActive(false);
                PayDiamondRule.gameObject.SetActive(true);
                PayDiamondRule.text = "群主";
            }
            //包铳
            if (gameClub.dwRules[4] == 2)
            {
                // This hides the dedicated ui_BaoChong object rather than looking up a child under
                // PlayPanel.
                ui_BaoChong.SetActive(false);
                BaoChongRule.gameObject.SetActive(true);
                BaoChongRule.text = "包铳";
            }

            //底花（砍精）
            if (gameClub.dwRules[5] != 255)
            {

                // Any value other than 255 hides ChooseDiHuaPanel and shows the label. Only 1, 2
                // and 3 set its text, so other values keep the label's previous text.
                ChooseDiHuaPanel.SetActive(false);
                YiKanJingRule.gameObject.SetActive(true);

                //不加精
                if (gameClub.dwRules[5] == 1)
                {
                    YiKanJingRule.text = "不加精";
                }

                //加一砍精
                if (gameClub.dwRules[5] == 2)
                {
                    YiKanJingRule.text = "加一砍精";
                }

                //加两花精
                if (gameClub.dwRules[5] == 3)
                {
                    YiKanJingRule.text = "加两花精";
                }
            }
            //显示赶踏不胡
            if (gameClub.dwRules[1] == 2)
            {
                // dwRules[1] equal to 2 shows 赶踏不胡 and hides the GanTaHu child. The name must
                // match the scene, because a null from FindChild makes the chained call throw.
                GanTaHuRule.gameObject.SetActive(true);
                GanTaHuRule.text = "赶踏不胡";
                PlayPanel.transform.FindChild("GanTaHu").gameObject.SetActive(false);
            }
            //显示桌面精不算主精
            if (gameClub.dwRules[2] == 2)
            {
                // dwRules[2] equal to 2 hides ZhuoMianJingBuSuanJing, and the other PlayPanel
                // children remain.
                TableGoldNoGold.gameObject.SetActive(true);
                TableGoldNoGold.text = "桌面精不算主精";
                PlayPanel.transform.FindChild("ZhuoMianJingBuSuanJing").gameObject.SetActive(false);
            }
        }
    }



    // Update is called once per frame
    void Update()
    {

    }
}
