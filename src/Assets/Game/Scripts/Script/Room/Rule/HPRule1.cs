/*
 * Drives a room-creation options panel. It wires NGUI toggles and three check buttons that keep
 * their state in their sprite names. On open it either restores some earlier choices from
 * PlayerPrefs or applies a club's fixed rules, and as toggles change it keeps dependent rows and
 * diamond-cost labels in step. When OnCreateBtnClick gets its own code, it resets m_Rule to
 * defaults, reads every option group into it, overlays club rules for club rooms, and sends the
 * create-room message with m_KindID. OnLoginFinish, on a matching code and user status 0 or 1, has
 * SendCreateRoomCmd copy m_Rule into a normal or club sit request, so m_Rule holds the values from
 * the last create click.
 */
using cn.sharesdk.unity3d;
using static CmdBaofang;
using LitJson;
using System;
using System.Diagnostics;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// <para>描述 娄底花牌创建房间 !!!!!!!!!!!</para>
/// </summary>

//创建房间规则输入项的注释标签脚本 
//内容布局，从上到下
//局数、人数，设置人数的标签脚本继续加在下面
//计费，分数计算方式
//加赶胡、桌面精减半 可设置
//底分
//加底花 
public class HPRule1 : MonoBehaviour
{
    public int m_Code;          //创建房间按钮的事件code
    public GameObject[] PlayMethod; //计分模式
    /// <summary>   
    /// <para>赶胡 :1  不赶:2</para> 
    /// </summary>
    public GameObject btn_GanTaHu;   //赶不赶胡的开关 
    /// <summary>   
    /// <para>桌面精减半 :1  桌面精不减半:2</para> 
    /// </summary>
    public GameObject btn_TableGoldNoGold;   //桌面精减半，不减半
    /// <summary>   
    /// <para>筑底分的选项组</para> 
    /// </summary>
    public GameObject[] BaseScoreGroup;
    /// <summary>   
    /// <para>支付的选项组</para> 
    /// </summary>
    public GameObject[] PayDiamondGroup;
    /// <summary>   
    /// <para>今钱按胡计分 抱冲钱的规则</para> 
    /// </summary>
    public GameObject btn_BaoChong;   //包冲的开关
    /// <summary>   
    /// <para>加底花 几炕精</para> 
    /// </summary>
    public GameObject[] DiHuaGroup;              // 几炕精的 选项
    /// <summary>
    /// Sent as the payload of the create-room message; no option changes it.
    /// </summary>
    int m_KindID = 333;

    public GameObject[] DiamondSprite;         //消耗的钻石精灵
    /// <summary>   
    /// <para>局数,人数，圈数</para> 
    /// </summary>
    public GameObject[] GroundGroup;             //底部的组

    /// <summary>
    /// Holds the options gathered by OnCreateBtnClick until SendCreateRoomCmd copies them into a
    /// request; each click rebuilds it from defaults first.
    /// </summary>
    private ThreeAndFiveGoldRule m_Rule = new ThreeAndFiveGoldRule();

    /// <summary>
    /// The round toggles belong to HuaPaiRoomManager, so each read goes through its shared instance
    /// rather than a field on this panel.
    /// </summary>
    public GameObject[] RoundGroup
    {
        get
        {
            return HuaPaiRoomManager.Instance.RoundGroup;
        }
    }

    private void Start()
    {
        // FindObjectsOfType returns every active UIToggle in the loaded scenes, so a change on any
        // of them reruns OnToggleValueChange.
        UIToggle[] toggleArray = FindObjectsOfType<UIToggle>();
        foreach (UIToggle t in toggleArray)
        {
            EventDelegate.Add(t.onChange, OnToggleValueChange);
        }

        // Each check button gets its click handler only if it is assigned in the inspector.
        if (btn_GanTaHu != null)
        {
            UIEventListener.Get(btn_GanTaHu).onClick = GanTaOnClickEvent;
        }

        if (btn_TableGoldNoGold != null)
        {
            UIEventListener.Get(btn_TableGoldNoGold).onClick = TableGoldNoZhuGoldOnClickEvent;
        }

        if (btn_BaoChong != null)
        {
            UIEventListener.Get(btn_BaoChong).onClick = BtnBaoChongOnClickEvent;
        }

        // m_Type 3 is the club path; any other type hides the third pay option and restores saved
        // choices.
        if (RoomOperateManager.Instance.m_Type != 3)
        {
            //一些规则设置的缓存
            PayDiamondGroup[2].SetActive(false);
            // PlayerPrefs.GetInt gives 0 for a missing key, and every ReCover method below leaves
            // the scene as it is on 0.
            int bao = PlayerPrefs.GetInt("HPBaoChong");
            int jiayikanjing = PlayerPrefs.GetInt("HPJiaYiKanJing");
            // ReCoveChooseRule only logs jiayikanjing; the toggles for that option are set by
            // ReCoverDiHuaGroup.
            ReCoveChooseRule(bao, jiayikanjing);
            ReCoverDiHuaGroup(jiayikanjing);
            int Scoretype = PlayerPrefs.GetInt("ScoreType");
            ReCoveScoreType(Scoretype);
            int gantatype = PlayerPrefs.GetInt("GanTa");
            int tablegoldtype = PlayerPrefs.GetInt("ZhuJinJianBan");
            ReCoverGanTaAndTableGold(gantatype, tablegoldtype);
        }
        else
        {

            // For a club, dwRules[0] is the fixed score kind: 1 shows the base score rows and
            // hides the bao-chong row, and any other value does the reverse. This matches what
            // OnToggleValueChange does for PoScore and HuScore.
            tagGameClub Rules = ClubMainManager.m_GameClub;
            if (Rules.dwRules[0] == 1)//赶胡的状态显示
            {
                btn_BaoChong.transform.parent.gameObject.SetActive(false);
                // The base score container sits three levels above the first score toggle, so the
                // hierarchy must keep that depth.
                BaseScoreGroup[0].transform.parent.parent.parent.gameObject.SetActive(true);
            }
            else
            {
                BaseScoreGroup[0].transform.parent.parent.parent.gameObject.SetActive(false);
                btn_BaoChong.transform.parent.gameObject.SetActive(true);
            }

            // 255 counts as "round count not fixed", as in SetClubRule. Any fixed count hides the
            // parent of the first diamond sprite.
            if (Rules.cbRoundNumber != 255)//圈数，局数
            {
                DiamondSprite[0].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only a saved 2 changes anything: that button switches to its unchecked sprite. Any other
    /// value keeps the sprite set in the scene.
    /// </summary>
    private void ReCoverGanTaAndTableGold(int gantatype, int tablegoldtype)
    {
        if (gantatype == 2)//不赶胡
        {
            btn_GanTaHu.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }

        if (tablegoldtype == 2)//桌面精不减半
        {
            btn_TableGoldNoGold.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
    }

    /// <summary>
    /// 0 means nothing saved. 2 leaves the score mode untouched, and any other nonzero value goes
    /// on to RecoverBaseScore.
    /// </summary>
    private void ReCoveScoreType(int type)
    {
        if (type == 0)
        {
            //没有任何的 设置  为默认
            return;
        }

        if (type == 2)
        {
            //按胡计分  模式
        }
        else
        {
            //按坡计分
            RecoverBaseScore();  //缓存筑底分
        }
    }

    /// <summary>
    /// Reads the saved base score and logs it; no toggle is set from it.
    /// </summary>
    private void RecoverBaseScore()
    {
        int basescore = PlayerPrefs.GetInt("BaseScore");
        UnityEngine.Debug.LogWarning("----basescore:" + basescore);
    }

    /// <summary>
    /// The saved value does not pick toggles in array order: 1 selects DiHuaGroup[0], 2 selects [2]
    /// and 3 selects [1]. 0 returns early, and values above 3 leave all three as they are.
    /// </summary>
    private void ReCoverDiHuaGroup(int index)
    {
        if (index == 0)
        {
            return;
        }

        if (index == 1)
        {
            DiHuaGroup[0].GetComponent<UIToggle>().value = true;
            DiHuaGroup[1].GetComponent<UIToggle>().value = false;
            DiHuaGroup[2].GetComponent<UIToggle>().value = false;
        }
        if (index == 2)
        {
            DiHuaGroup[0].GetComponent<UIToggle>().value = false;
            DiHuaGroup[1].GetComponent<UIToggle>().value = false;
            DiHuaGroup[2].GetComponent<UIToggle>().value = true;
        }
        if (index == 3)
        {
            DiHuaGroup[0].GetComponent<UIToggle>().value = false;
            DiHuaGroup[1].GetComponent<UIToggle>().value = true;
            DiHuaGroup[2].GetComponent<UIToggle>().value = false;
        }
    }

    /// <summary>
    /// Only the bao-chong value is applied, and only 2 changes the button, to its unchecked sprite.
    /// </summary>
    private void ReCoveChooseRule(int baochongtype, int jiayikanjing)
    {
        UnityEngine.Debug.LogWarning("----------baochongtype:" + baochongtype + ",,jiayikanjing:" + jiayikanjing);
        if (baochongtype == 2)
        {
            btn_BaoChong.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
    }

    /// <summary>
    /// The sprite name is the button's only state. check_box_2 flips to choose_btn_1, and any other
    /// name flips to check_box_2, so a button with an unexpected sprite reads as on after one
    /// click. OnCreateBtnClick reads the same sprite.
    /// </summary>
    private void GanTaOnClickEvent(GameObject btn)
    {
        UnityEngine.Debug.LogWarning("----赶踏胡");
        if (btn_GanTaHu.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            btn_GanTaHu.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        else
        {
            btn_GanTaHu.GetComponent<UISprite>().spriteName = "check_box_2";
        }
    }

    /// <summary>
    /// Same two-sprite flip as the gan-hu button; OnCreateBtnClick reads this sprite for
    /// m_TableGoldHalve.
    /// </summary>
    private void TableGoldNoZhuGoldOnClickEvent(GameObject btn)
    {
        UnityEngine.Debug.LogWarning("----桌面精不算主精");
        if (btn_TableGoldNoGold.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            btn_TableGoldNoGold.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        else
        {
            btn_TableGoldNoGold.GetComponent<UISprite>().spriteName = "check_box_2";
        }
    }

    /// <summary>
    /// Same two-sprite flip; OnCreateBtnClick turns choose_btn_1 here into m_BaoChong 2.
    /// </summary>
    private void BtnBaoChongOnClickEvent(GameObject btn)
    {
        if (btn_BaoChong.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            btn_BaoChong.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        else
        {
            btn_BaoChong.GetComponent<UISprite>().spriteName = "check_box_2";
        }
    }

    //创建房间按钮点击事件回调
    void OnCreateBtnClick(int code)
    {
        // Returns at once unless the code matches this panel's m_Code, leaving m_Rule untouched.
        if (m_Code != code)
            return;

        /**
         * 1.局数选择
2.胡算法、坡算法 
3.赶底胡
4.桌面精减半算黑精
5.底分(1分、2分、3分、5分)
6.是否抱冲
7.几炕精（不加精、加1炕精、加2底花）
8.支付方式
         * 查找选项 
         * */
        m_Rule.m_Round = 4;
        // Defaults for any group with no selected toggle or an unmatched parent name: four rounds,
        // pay 0, score kind 2, gan-hu 1, table half 1, base score 1, bao-chong 1, jing 1.
        m_Rule.m_PiaoKind = 0;
        m_Rule.m_PayDiamond = 0;
        m_Rule.m_ScoreKind = 2;
        m_Rule.m_GanTaHu = 1;
        m_Rule.m_TableGoldHalve = 1;
        m_Rule.m_DiScore = 1;
        m_Rule.m_BaoChong = 1;
        m_Rule.m_YiKanJing = 1;

        // The first selected round toggle wins, and its parent's name is the key into m_RoundMap.
        for (int i = 0; i < RoundGroup.Length; i++)
        {
            GameObject round = RoundGroup[i];
            if (round.GetComponent<UIToggle>().value)
            {
                m_Rule.m_Round = RoomOperateManager.Instance.m_RoundMap[round.transform.parent.name];
                break;
            }
        }

        // The parent name decides the mode: HuScore gives 2 and PoScore gives 1. Any other name
        // keeps the default 2, and the loop stops at the first selected toggle either way.
        for (int i = 0; i < PlayMethod.Length; i++)
        {
            GameObject method = PlayMethod[i];
            if (method.GetComponent<UIToggle>().value)
            {
                if (method.transform.parent.name.Equals("HuScore"))
                {
                    m_Rule.m_ScoreKind = 2;
                }
                else if (method.transform.parent.name.Equals("PoScore"))
                {
                    m_Rule.m_ScoreKind = 1;
                }
                break;
            }
        }

        // The parent name carries the score; for example, Score3 sets 3. With no break, the last
        // selected toggle in array order decides, and an unmatched name keeps the earlier value.
        for (int i = 0; i < BaseScoreGroup.Length; i++)
        {
            GameObject basescore = BaseScoreGroup[i];
            if (basescore.GetComponent<UIToggle>().value)
            {
                UnityEngine.Debug.LogWarning("checkbox.transform.name:" + basescore.transform.parent.name);
                switch (basescore.transform.parent.name)
                {
                    case "Score1":
                        m_Rule.m_DiScore = 1;
                        break;
                    case "Score2":
                        m_Rule.m_DiScore = 2;
                        break;
                    case "Score3":
                        m_Rule.m_DiScore = 3;
                        break;
                    case "Score5":
                        m_Rule.m_DiScore = 5;
                        break;
                }
            }
        }

        // Parent names map to wire values: Ower 0, QunZhu 1, AA 2. An unmatched name keeps the
        // default 0.
        for (int i = 0; i < PayDiamondGroup.Length; i++)
        {
            GameObject payDiamond = PayDiamondGroup[i];
            if (payDiamond.GetComponent<UIToggle>().value)
            {
                switch (payDiamond.transform.parent.name)
                {
                    case "Ower":
                        m_Rule.m_PayDiamond = 0;
                        break;
                    case "AA":
                        m_Rule.m_PayDiamond = 2;
                        break;
                    case "QunZhu":
                        m_Rule.m_PayDiamond = 1;
                        break;
                }
            }
        }

        // Parent names map to m_YiKanJing: BuJiaJing 1, Jia1KanJing 2, Jia2DiHua 3.
        for (int i = 0; i < DiHuaGroup.Length; i++)
        {
            GameObject diHuaGroup = DiHuaGroup[i];
            if (diHuaGroup.GetComponent<UIToggle>().value)
            {
                switch (diHuaGroup.transform.parent.name)
                {
                    case "BuJiaJing":
                        m_Rule.m_YiKanJing = 1;
                        break;
                    case "Jia2DiHua":
                        m_Rule.m_YiKanJing = 3;
                        break;
                    case "Jia1KanJing":
                        m_Rule.m_YiKanJing = 2;
                        break;
                }
            }
        }


        // On only if the button's parent row is active and the sprite reads check_box_2. A hidden
        // row sends 2 even when its sprite shows checked.
        if (btn_GanTaHu.transform.parent.gameObject.activeSelf && btn_GanTaHu.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            m_Rule.m_GanTaHu = 1;
        }
        else
        {
            m_Rule.m_GanTaHu = 2;
        }

        // Same rule as gan-hu: 1 needs both a visible row and the check_box_2 sprite, and anything
        // else sends 2.
        if (btn_TableGoldNoGold.transform.parent.gameObject.activeSelf && btn_TableGoldNoGold.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            m_Rule.m_TableGoldHalve = 1;//减半
        }
        else
        {
            m_Rule.m_TableGoldHalve = 2;
        }


        // Tests the button object itself. An inactive button keeps 1. An active one gives 2 on
        // choose_btn_1, and any other sprite leaves the default 1.
        if (!btn_BaoChong.activeSelf)  //不是按胡计分
        {
            m_Rule.m_BaoChong = 1;
        }
        else if (btn_BaoChong.GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
        {
            m_Rule.m_BaoChong = 2;
        }

        Global.CurGameType = GameType.SDR5A;
        // Club rooms then override the panel's picks with the club's fixed rules, before the
        // message goes out.
        if (RoomOperateManager.Instance.m_Type == 3)   //俱乐部房间
        {
            SetClubRule();
        }

        // The sit request is built later by SendCreateRoomCmd from whatever m_Rule holds then.
        MessageEvent.Instance.SendMessage("BaoFang_Room_Event_CreateRoom", m_KindID);
    }

    /// <summary>
    /// 获取大厅库登录完成
    /// </summary>
    void OnLoginFinish(int code)
    {
        UnityEngine.Debug.LogWarning(this.gameObject.name + ":OnLoginFinish m_Code = " + m_Code);
        if (code != m_Code)
            return;

        // Only user status 0 or 1 leads to a request; every other status does nothing.
        GamePlayer player = RoomManager.Instance.GetPlayer(DataManager.Instance.UserData.userID);
        switch (player.cbUserStatus)
        {
            case 0:
            case 1:
                SendCreateRoomCmd();
                break;
        }
    }

    private void OnToggleValueChange()
    {
        /**
         * 1.局数选择
          2.胡算法、坡算法 
          3.赶底胡
          4.桌面精减半算黑精
          5.底分(1分、2分、3分、5分)
          6.是否抱冲
          7.几炕精（不加精、加1炕精、加2底花）
          8.支付方式
    */

        Transform tran = UIToggle.current.transform.parent;
        // UIToggle.current is the toggle that fired. The rows switch only when a toggle under
        // PoScore or HuScore turns on, so turning one off changes nothing here.
        if (tran.name.Equals("PoScore") && UIToggle.current.value)//坡
        {
            UnityEngine.Debug.LogWarning("按坡计分");
            BaseScoreGroup[0].transform.parent.parent.parent.gameObject.SetActive(true);//底分显示
            btn_BaoChong.transform.parent.gameObject.SetActive(false);
        }
        else if (tran.name.Equals("HuScore") && UIToggle.current.value)
        {
            UnityEngine.Debug.LogWarning("按胡计分");
            BaseScoreGroup[0].transform.parent.parent.parent.gameObject.SetActive(false);
            btn_BaoChong.transform.parent.gameObject.SetActive(true);
        }

        // In a club, the club's rules run after the mode switch above and override what the toggle
        // just showed. dwRules[4] of 2 then hides the bao-chong row even in hu mode.
        if (RoomOperateManager.Instance.m_Type == 3)
        {
            tagGameClub Rules = ClubMainManager.m_GameClub;
            if (Rules.dwRules[0] == 1)//赶胡的状态显示
            {
                btn_BaoChong.transform.parent.gameObject.SetActive(false);
                BaseScoreGroup[0].transform.parent.parent.parent.gameObject.SetActive(true);
            }
            else
            {
                BaseScoreGroup[0].transform.parent.parent.parent.gameObject.SetActive(false);
                btn_BaoChong.transform.parent.gameObject.SetActive(true);
            }

            if (Rules.cbRoundNumber != 255)//圈数，局数
            {
                DiamondSprite[0].transform.parent.gameObject.SetActive(false);
            }

            if (Rules.dwRules[4] == 2)     //不包冲
            {
                btn_BaoChong.transform.parent.gameObject.SetActive(false);
            }
        }

        // GroundGroup and DiamondSprite are parallel arrays: each selected ground toggle's index
        // shows the sprite at the same index and hides the rest.
        for (int i = 0; i < GroundGroup.Length; i++)
        {
            if (GroundGroup[i].GetComponent<UIToggle>().value)
            {
                ShowDiamond(i);
            }
        }

        // Pay toggle [1] gives label set 1, toggle [0] gives set 2, and neither selected leaves
        // the labels alone. A club with cbPayDiamondFrom 1 then overrides with set 3.
        if (PayDiamondGroup[1].GetComponent<UIToggle>().value)
        {
            SetDiaMond(1);//支付方式
        }
        else if (PayDiamondGroup[0].GetComponent<UIToggle>().value)
        {
            SetDiaMond(2);
        }

        if (RoomOperateManager.Instance.m_Type == 3 && ClubMainManager.m_GameClub.cbPayDiamondFrom == 1)
        {
            SetDiaMond(3);
        }
    }

    /// <summary>
    /// Writes a negated cost into each sprite's count child; for example, type 2 shows -2, -3, -4,
    /// -6. The cost array is indexed by sprite, so DiamondSprite must have at most four entries.
    /// Types other than 1 to 3 change nothing.
    /// </summary>
    private void SetDiaMond(int type)
    {
        int[] _diamond = null;
        if (type == 1)    //群主支付
        {
            _diamond = new int[] { 1, 1, 2, 2 };
        }
        if (type == 1)
        {
            for (int i = 0; i < DiamondSprite.Length; i++)
            {
                DiamondSprite[i].transform.FindChild("count").GetComponent<UILabel>().text = "-" + _diamond[i];
            }
        }

        if (type == 2)    //全员支付
        {
            _diamond = new int[] { 2, 3, 4, 6 };
        }

        if (type == 2)
        {
            for (int i = 0; i < DiamondSprite.Length; i++)
            {
                DiamondSprite[i].transform.FindChild("count").GetComponent<UILabel>().text = "-" + _diamond[i];
            }
        }

        if (type == 3)    //竞技 房主支付
        {
            _diamond = new int[] { 2, 2, 4, 4 };
        }

        if (type == 3)
        {
            for (int i = 0; i < DiamondSprite.Length; i++)
            {
                DiamondSprite[i].transform.FindChild("count").GetComponent<UILabel>().text = "-" + _diamond[i];
            }
        }
    }

    /// <summary>
    /// 显示每个钻石精灵
    /// </summary>
    /// <param name="index"></param>
    private void ShowDiamond(int index)
    {
        // Only the sprite at index stays active; an index outside the array hides every sprite.
        for (int i = 0; i < DiamondSprite.Length; i++)
        {
            if (index == i)
            {
                DiamondSprite[i].SetActive(true);
            }
            else
            {
                DiamondSprite[i].SetActive(false);
            }
        }
    }

    //发送创建房间命令
    void SendCreateRoomCmd()
    {
        // m_Type 0 builds the normal request. Every other type takes the club branch, which reads
        // ClubMainManager.m_GameClub for the club id.
        if (RoomOperateManager.Instance.m_Type == 0)//普通房间
        {
            CMD_GR_InviteCreateTableReq userSitReq = new CMD_GR_InviteCreateTableReq();
            userSitReq.wTableID = 65535;
            userSitReq.wChairID = 65535;
            userSitReq.cbPassLen = 0;
            userSitReq.cbRoundNumber = m_Rule.m_Round;
            userSitReq.cbPiao = m_Rule.m_PiaoKind;
            userSitReq.cbPayDiamondFrom = m_Rule.m_PayDiamond;
            // All ten extended attributes are sent as zero.
            userSitReq.dwExtendAttr = new int[10];
            for (int i = 0; i < userSitReq.dwExtendAttr.Length; i++)
            {
                userSitReq.dwExtendAttr[i] = 0;
            }
            // The six game-info slots use a fixed order that SetClubRule also uses for dwRules 0
            // to 5: score kind, gan-hu, table half, base score, bao-chong, jing.
            userSitReq.cbArrayLen = 6;
            userSitReq.dwGameInfoArray = new uint[userSitReq.cbArrayLen];
            userSitReq.dwGameInfoArray[0] = m_Rule.m_ScoreKind;   //计分类型
            userSitReq.dwGameInfoArray[1] = m_Rule.m_GanTaHu;  //赶踏胡
            userSitReq.dwGameInfoArray[2] = m_Rule.m_TableGoldHalve;  //桌面精减半
            userSitReq.dwGameInfoArray[3] = m_Rule.m_DiScore;  //底分
            userSitReq.dwGameInfoArray[4] = m_Rule.m_BaoChong;  //包冲
            userSitReq.dwGameInfoArray[5] = m_Rule.m_YiKanJing;
            UnityEngine.Debug.LogWarning("--------m_Rule.m_BaoChong;" + m_Rule.m_BaoChong + ",m_Rule.m_YiKanJing:" + m_Rule.m_YiKanJing);

            UnityEngine.Debug.LogWarning("计分类型:" + m_Rule.m_ScoreKind + ",赶踏：" + m_Rule.m_GanTaHu + ",底分：" + m_Rule.m_DiScore + "m_TableGoldHalve:" + m_Rule.m_TableGoldHalve);

            // The serialized request goes over the game server socket with command 404; the club
            // branch uses 405.
            SocketManage.Instance.SendData(SocketCode.GameServer, 404, 1, userSitReq.ToArray(), true);
        }
        else     //俱乐部房间
        {
            CMD_GR_Club_TableHostSitReq userSitReq = new CMD_GR_Club_TableHostSitReq();

            userSitReq.wTableID = 65535;
            userSitReq.wChairID = 65535;

            userSitReq.cbPassLen = 0;
            userSitReq.cbRoundNumber = m_Rule.m_Round;
            userSitReq.cbPiao = m_Rule.m_PiaoKind;
            userSitReq.cbPayDiamondFrom = m_Rule.m_PayDiamond;

            userSitReq.dwExtendAttr = new int[10];
            for (int i = 0; i < userSitReq.dwExtendAttr.Length; i++)
            {
                userSitReq.dwExtendAttr[i] = 0;
            }
            // Same six-slot layout as the normal request, so the server reads both alike.
            userSitReq.cbArrayLen = 6;
            userSitReq.dwGameInfoArray = new uint[userSitReq.cbArrayLen];
            userSitReq.dwGameInfoArray[0] = m_Rule.m_ScoreKind;  //计分类型
            userSitReq.dwGameInfoArray[1] = m_Rule.m_GanTaHu;  //赶踏胡
            userSitReq.dwGameInfoArray[2] = m_Rule.m_TableGoldHalve;  //桌面精减半
            userSitReq.dwGameInfoArray[3] = m_Rule.m_DiScore;  //底分
            userSitReq.dwGameInfoArray[4] = m_Rule.m_BaoChong;  //包冲
            userSitReq.dwGameInfoArray[5] = m_Rule.m_YiKanJing;
            userSitReq.dwClubID = (ushort)ClubMainManager.m_GameClub.dwClubID;
            UnityEngine.Debug.LogWarning(" userSitReq.cbPayDiamondFrom:" + userSitReq.cbPayDiamondFrom);

            UnityEngine.Debug.LogWarning("m_GanTaHu:" + m_Rule.m_GanTaHu + ",m_Rule.m_BaoChong:" + m_Rule.m_BaoChong + ",m_Rule.m_YiKanJing;" + m_Rule.m_YiKanJing + ", m_Rule.m_TableGoldHalve:" + m_Rule.m_TableGoldHalve);

            SocketManage.Instance.SendData(SocketCode.GameServer, 405, 1, userSitReq.ToArray(), true);
        }
    }

    /// <summary>
    /// Club rules override the panel only where set. 255 in round, base score or jing keeps the
    /// panel's value, while score kind always comes from dwRules[0]. Gan-hu, table half and
    /// bao-chong can only be forced to 2, never to 1, and the pay source is taken only when it is
    /// 1. For example, dwRules[3] of 3 sets base score 3 even if the panel chose 1.
    /// </summary>
    private void SetClubRule()
    {
        tagGameClub Rules = ClubMainManager.m_GameClub;
        if (Rules.cbRoundNumber != 255)
        {
            m_Rule.m_Round = Rules.cbRoundNumber;
        }

        if (Rules.cbPayDiamondFrom == 1) //群主支付
        {
            m_Rule.m_PayDiamond = Rules.cbPayDiamondFrom;
        }

        m_Rule.m_ScoreKind = Rules.dwRules[0];

        if (Rules.dwRules[3] != 255)
        {
            m_Rule.m_DiScore = Rules.dwRules[3];
        }

        if (Rules.dwRules[5] != 255)
        {
            m_Rule.m_YiKanJing = Rules.dwRules[5];
        }

        if (Rules.dwRules[1] == 2)  //不赶胡
        {
            m_Rule.m_GanTaHu = Rules.dwRules[1];
        }
        if (Rules.dwRules[2] == 2)  //桌面精不算主精
        {
            m_Rule.m_TableGoldHalve = 2;
        }
        if (Rules.dwRules[4] == 2)  //不包冲
        {
            m_Rule.m_BaoChong = 2;
        }
    }

}
