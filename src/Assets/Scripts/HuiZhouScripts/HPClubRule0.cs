/*
 * When RoomOperateManager's m_Type is 3, Start fills read-only labels from
 * ClubMainManager.m_GameClub in place of the selection panels. In that mode the scoring-method
 * label is always shown. Base score, 包铳 and the 精 option replace their panels only when set. The
 * pay source decides whether the whole pay panel or only its QunZhu child is hidden. The rule
 * indexes differ from the Fls scripts; for example, the base score sits at dwRules[3].
 */
using UnityEngine;

public class HPClubRule0 : MonoBehaviour {

    //显示按胡 算分方式
    public UILabel SuanFengRule;
    public UILabel BaoChongRule;
    public UILabel YiKanJingRule;

    //显示底分
    public UILabel BaseScoreRule;
    public UILabel PayDiamondRule;

    public GameObject SuanFengPanel;
    //包铳隐藏
    public GameObject PlayPanel;
    public GameObject DiHuaPanel;
    public GameObject BaseScorePanel;
    public GameObject PayDiamondPanel;

    // Use this for initialization
    void Start()
    {
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            tagGameClub gameClub = ClubMainManager.m_GameClub;
            // The scoring mode is shown unconditionally: a value of 1 reads 按坡计分, and every other
            // value, not only 0, reads 按胡计分.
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
               
                // A value of 255 leaves the base-score panel; any other value, such as 2, is shown
                // as 2分.
                BaseScoreRule.gameObject.SetActive(true);
                BaseScorePanel.SetActive(false);
                BaseScoreRule.text = gameClub.dwRules[3] + "分";
            }

            //支付方式
            if (gameClub.cbPayDiamondFrom == 0)
            {
                // This check tests for 0, unlike the Fls scripts. Any nonzero pay value, not only
                // 1, hides the whole pay panel and shows 群主.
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
                // dwRules[4] equal to 2 hides only the BaoChong child of PlayPanel, so other play
                // options stay.
                PlayPanel.transform.FindChild("BaoChong").gameObject.SetActive(false);
                BaoChongRule.gameObject.SetActive(true);
                BaoChongRule.text = "包铳";
            }


            // Any value other than 255 hides DiHuaPanel and shows the label. Only 1, 2 and 3 set
            // its text, so any other value shows the label with whatever text it already had.
            if (gameClub.dwRules[5] != 255)
            {
               
                DiHuaPanel.SetActive(false);
                YiKanJingRule.gameObject.SetActive(true);

                //不加精
                if (gameClub.dwRules[5] == 1)
                {
                    YiKanJingRule.text = "不加精";
                }

                //加一坎精
                if (gameClub.dwRules[5] == 2) 
                {
                    YiKanJingRule.text = "加一坎精";
                }
               
                //加两底花
                if (gameClub.dwRules[5] == 3)
                {
                    YiKanJingRule.text = "加两底花";
                }
            }
        }
    }



    // Update is called once per frame
    void Update()
    {

    }
}
