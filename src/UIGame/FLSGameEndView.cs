/*
 * Builds the settlement panel for one round. SetGameEndInfo stores the server's game-end message
 * in cmd, which most helpers then read directly. It fills each seat's score, name, head image, win
 * type, hu and po counts and tag sprites, and lays out each seat's cards in OperateCardGrid.
 * Winners' melds come from the message's hu items; other seats copy their melds from the live
 * table's OperateAreas and have their leftover hand bytes grouped into columns. Separately, Awake
 * and OnDestroy pair a message subscription that keeps the all-rounds list for the start button,
 * and the share button captures and shares the screen.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using static CmdFls;


//扯毛 提示带毛 提示带坎
public class FLSGameEndView : MonoBehaviour, DFICommand
{
    /// <summary>
    /// 开始下一局按钮
    /// </summary>
    public GameObject btn_Start;
    /// <summary>
    /// 微信分享按钮
    /// </summary>
    public GameObject btn_Share;

    /// <summary>
    /// 房间信息 房间+当前局数
    /// </summary>
    public UILabel RoomInfo;
    /// <summary>
    /// 牌局时间
    /// </summary>
    public UILabel RoomTime;

    /// <summary>
    /// 操作牌区域
    /// PlayCardGroup 游戏主操作区域 5个已胡玩家操作牌组为主
    /// OptionCardGroup 小小结算 玩家的操作牌组
    /// </summary>
    public GameObject[] OperateCardGrid;//OperateCardGrid,PlayCardGroup

    //玩家分数
    public GameObject[] ui_Score;
    //玩家昵称
    public GameObject[] ui_name;
    ///<summary>
    ///5个标签 可以为空， 追加坡数 胡数 玩家昵称 分数
    ///</summary>
    public GameObject[] ui_Tag;

    //5个胃口类型
    public GameObject[] ui_HuKind;
    //5个胡数
    public GameObject[] ui_HuCount;
    //5个坡数
    public GameObject[] ui_PoCount;
    //5个胡牌
    public GameObject[] HuCard;
    //5个金牌
    public GameObject[] GoldCard;
    /// <summary>
    /// Per-seat slot shown by HandCardInfo when a non-winning seat holds the winning card four
    /// times, or once beside a dui meld of it; its Card child then shows cmd.cbChiHuCard.
    /// </summary>
    public GameObject[] CheMaoCard;
    //换庄
    public GameObject HuangZhuan;
    //7个玩家头像
    public GameObject[] HeadImg;
    // 显示规则
    public UILabel lb_GameRule;

    // 是否加载大结算界面
    private bool isLoad;
    //当前局小结算规则
    CmdFls.CMD_S_GameEnd cmd;
    
    //分享图片保存路径
    string path;

    //测试用临时赋值
    private static Dictionary<string, int> gn;
    /// <summary>
    /// Rounds summary received with the All_Rounds_Panel message and handed to the all-rounds panel
    /// by the start button; it stays an empty ArrayList until that message arrives.
    /// </summary>
    private ArrayList list = new ArrayList();

    /// <summary>
    /// Message names registered in Awake and released in OnDestroy; Execute switches on the same
    /// names.
    /// </summary>
    string[] m_Events = new string[]{
        "All_Rounds_Panel"
    };

    void Awake()
    {
        // Undone in OnDestroy, so the subscription lasts as long as this component.
        MessageEvent.Instance.RegMultiCmd(this, m_Events);
    }

    void Start()
    {
        if (btn_Start != null)
        {
            UIEventListener.Get(btn_Start).onClick = (go) =>
            {
                // UserStatu 0 or 1 opens the all-rounds results panel instead of readying for
                // another round; any other value sends Game_Event_Game_Ready.
                if (Global.UserStatu == 0 || Global.UserStatu == 1)
                {
                    // The rest of this callback still runs after the destroy call, and list is
                    // passed on as it stands at that moment.
                    NGUITools.Destroy(this.gameObject);
                    GameObject AllGameRoundEnd = UIManage.Instance.ShowPrefabs("Prefabs/UI/Game/AllGameRoundEndPrefabs", null);
                    AllGameRoundEnd.GetComponent<allGameEndManager>().SetInfo(list);
                    isLoad = false;
                    return;
                }
                else
                {
                    SoundManager.Instance.PlayButtonSound();
                    MessageEvent.Instance.SendMessage("Game_Event_Game_Ready", true);
                    NGUITools.Destroy(this.gameObject);
                }
            };
        }

        if (btn_Share != null)
        {
            UIEventListener.Get(btn_Share).onClick = ShareOnClickEvent;
        }

        DataManager.Instance.isHaveGameEnd = false;
        // RoomTime shows the local clock when the panel starts, in 24-hour form with the year
        // first, not a time from the message.
        RoomTime.GetComponent<UILabel>().text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        // Rule text depends on the game type kept in PlayerPrefs: the three 老精 types list hu
        // threshold, base score and options, 远安翻精 lists its own options, and any other type leaves
        // lb_GameRule unchanged.
        if (PlayerPrefs.GetString("FLSGameType").Equals("宜昌老精") || PlayerPrefs.GetString("FLSGameType").Equals("秭归老精") || PlayerPrefs.GetString("FLSGameType").Equals("兴山老精"))
        {
            // SanShiYiHu 2 selects 三十一胡; any other value, including 0 for a missing key, gives
            // 二十一胡.
            string tmp = PlayerPrefs.GetInt("SanShiYiHu") == 2 ? "三十一胡" : "二十一胡";
            string score = string.Empty;
            // Only base scores 1, 2, 3 and 5 get text; any other value leaves score empty and the
            // label keeps the surrounding spaces.
            int index = PlayerPrefs.GetInt("BaseScore");
            if (index == 1)
            {
                score = "底分1";
            }
            else if (index == 2)
            {
                score = "底分2";
            }
            else if (index == 3)
            {
                score = "底分3";
            }
            else if (index == 5)
            {
                score = "底分5";
            }
            string rule = string.Empty;
            // Each option is appended when its setting equals 2, and each fragment carries its own
            // spaces.
            if (PlayerPrefs.GetInt("SaveCheAnMao") == 2)
            {
                rule += " 扯暗毛 ";
            }
            if (PlayerPrefs.GetInt("SaveQiMao") == 2)
            {
                rule += " 贴毛 ";
            }
            if (GameInfoPanelManager.Instance.ZiMoDaiHong == 2)
            {
                rule += " 自摸带红 ";
            }
            if (GameInfoPanelManager.Instance.YiChangBaoChong == 2)
            {
                rule += " 包铳 ";
            }
            // ChaTing 2 and 3 are separate values, so at most one of the two 查听 labels is added.
            if (GameInfoPanelManager.Instance.ChaTing == 2)
            {
                rule += " 查硬听 ";
            }
            if (GameInfoPanelManager.Instance.ChaTing == 3)
            {
                rule += " 查软听 ";
            }
            lb_GameRule.text = tmp + " " + score + " " + rule;
        }
        else if (PlayerPrefs.GetString("FLSGameType").Equals("远安翻精"))
        {
            string tmp = string.Empty;
            if (GameInfoPanelManager.Instance.OneTree == 2)
            {
                tmp += "一棵树 ";
            }
            if (GameInfoPanelManager.Instance.TwoSentence == 2)
            {
                tmp += " 两圆句";
            }
            if (GameInfoPanelManager.Instance.ZiMoDaiHong == 2)
            {
                tmp += " 自摸带红";
            }
            lb_GameRule.text = tmp;
        }
         
        // DeleteCatchPicture builds the screenshot file path from this value, which is set only
        // here.
        path = Application.persistentDataPath;
        
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        // Pairs with Awake so the message hub stops calling Execute on this view once it is
        // destroyed.
        MessageEvent.Instance.RemoveMultiCmd(this, m_Events);
    }

    /// <summary>
    /// Only All_Rounds_Panel is handled; its body must be an ArrayList or the cast throws, and
    /// isLoad is set here and cleared by the start button.
    /// </summary>
    public void Execute(Message msg)
    {
        switch (msg.Name)
        {
            case "All_Rounds_Panel":
                list = (ArrayList)msg.Body;
                isLoad = true;
                break;
        }
    }

    /// <summary>
    /// 显示本局结算规则
    /// </summary>
    /// <param name="objMsg">解码后的游戏消息</param>
    /// <param name="RoomID"></param>
    /// <param name="chi">左边5个牌</param>
    /// <param name="dui">右边5个牌</param>
    /// <param name="cang">中间5个牌</param>
    /// <param name="CardGroups">各个玩家牌组</param>
    /// <param name="players">玩家列表</param>
    public void SetGameEndInfo(object objMsg, uint RoomID, Dictionary<int, ArrayList> chi, Dictionary<int, ArrayList> dui, Dictionary<int, ArrayList> cang, GameObject[] CardGroups,TablePlayer[] players)
    {
        // Round numbers come from PlayerPrefs rather than the message; e.g. room 123456 in round 3
        // of 8 shows 房号：123456  局数：3/8.
        RoomInfo.GetComponent<UILabel>().text = "房号：" + RoomID + "  局数：" + PlayerPrefs.GetInt("Cur_Round") + "/" + PlayerPrefs.GetInt("All_Round");
        // On the last round the start button is relabelled to view totals; its click handler still
        // branches only on Global.UserStatu.
        if (PlayerPrefs.GetInt("Cur_Round") == PlayerPrefs.GetInt("All_Round"))
        {
            btn_Start.transform.FindChild("Label").GetComponent<UILabel>().text = "查看总成绩";
        }
        HuangZhuan.transform.FindChild("Label").GetComponent<UILabel>().text = PlayerPrefs.GetString("FLSGameType");
        // Must be assigned before the helpers below, which read cmd fields directly (dwChiHuRight,
        // cbChiHuCard, szAccounts, HuCardItem) rather than through parameters.
        cmd = (CmdFls.CMD_S_GameEnd)objMsg;
        // ShowHuPo does nothing when wWinner is ushort.MaxValue, the value this code treats as no
        // winner.
        ShowHuPo(cmd.wWinner, cmd.HuCardItem.wHuPoint, cmd.HuCardItem.cbHuScore);
        // Runs before WinnerTag because WinnerTag may overwrite the score labels with ting scores
        // in a round with no winner.
        SetUserInfo(cmd.lGameScore, cmd.szAccounts, players);

        WinnerTag(cmd.wWinner, cmd.wProvideUser, cmd.cbTingCount, cmd.lTingScore);
        if (PlayerPrefs.GetString("FLSGameType").Equals("秭归老精"))
        {
            Debug.LogWarning("----wChiHuUserCount:" + cmd.wChiHuUserCount);
            int winercount = 0;
            // No winner: hands are shown according to the ting setting and how many seats are
            // ting.
            if (cmd.wChiHuUserCount == 0)
            {
                //这是查听
                if (GameInfoPanelManager.Instance.ChaTing == 1)
                {
                    // Passing ushort.MaxValue as winner means no chair matches it, so HandCardInfo
                    // runs its mao checks on every seat.
                    for (int i = 0; i < GameConst.GAME_PLAYER_FLS; i++)
                    {
                        FindOperateCard(i);
                        HandCardInfo(i, cmd.cbCardData, cmd.cbCardCount[i], ushort.MaxValue);
                    }
                }
                else if (cmd.cbTingCount == 3)
                {
                    //3个玩家都听
                    WinnerSortHandCard(this.OperateCardGrid[0], cmd.TingCardItem[0], 0);
                    WinnerSortHandCard(this.OperateCardGrid[1], cmd.TingCardItem[1], 1);
                    WinnerSortHandCard(this.OperateCardGrid[2], cmd.TingCardItem[2], 2);
                        // Runs after all three layouts so each grid already holds the columns
                        // FindTingHuCard searches.
                        FindTingHuCard(0, cmd.cbTingHuCard[0]);
                        FindTingHuCard(1, cmd.cbTingHuCard[1]);
                        FindTingHuCard(2, cmd.cbTingHuCard[2]);
                }
                else
                {
                    for (int i = 0; i < GameConst.GAME_PLAYER_FLS; i++)
                    {
                        // A positive ting score gets the winner layout, hu count and win type for
                        // that seat; winercount holds the latest such chair seen, starting at 0,
                        // and is the winner passed for the seats handled after it.
                        if (cmd.lTingScore[i] > 0)
                        {
                            winercount = i;
                            WinnerSortHandCard(this.OperateCardGrid[i], cmd.TingCardItem[i], i);
                            ui_HuCount[i].GetComponent<UILabel>().text = "胡数:" + cmd.TingCardItem[i].wHuPoint.ToString();
                            ui_HuKind[i].GetComponent<UILabel>().text = ShowWinnerKind(cmd.dwTingChiHuRight[i]);
                            FindTingHuCard(i, cmd.cbTingHuCard[i]);
                        }
                        else
                        {
                            FindOperateCard(i);
                            HandCardInfo(i, cmd.cbCardData, cmd.cbCardCount[i], winercount);
                        }
                    }
                }
            }
            else if (cmd.wSecondWinner != ushort.MaxValue)
            {
                // The second winner gets its own tag and hu/po labels; the same provider is
                // passed, so on a discard the provider is tagged again.
                WinnerTag(cmd.wSecondWinner, cmd.wProvideUser, cmd.cbTingCount, cmd.lTingScore);
                ShowHuPo(cmd.wSecondWinner, cmd.SecondHuCardItem.wHuPoint, cmd.SecondHuCardItem.cbHuScore);
                WinnerSortHandCard(this.OperateCardGrid[cmd.wWinner], cmd.HuCardItem, cmd.wWinner);
                WinnerSortHandCard(this.OperateCardGrid[cmd.wSecondWinner], cmd.SecondHuCardItem, cmd.wSecondWinner);

                // Both winners are skipped; the remaining seats are checked for mao against the
                // first winner's chair.
                for (int i = 0; i < GameConst.GAME_PLAYER_FLS; i++)
                {
                    if (i == cmd.wWinner || i == cmd.wSecondWinner)
                    {
                        continue;
                    }
                    FindOperateCard(i);
                    HandCardInfo(i, cmd.cbCardData, cmd.cbCardCount[i], cmd.wWinner);
                }
                // Must follow ShowHuPo for the second winner, which wrote the first winner's
                // dwChiHuRight text into this label.
                ui_HuKind[cmd.wSecondWinner].GetComponent<UILabel>().text = ShowWinnerKind(cmd.dwSecondChiHuRight);
            }
            else
            {
                // A single winner in 秭归老精 takes the same path as every other game type.
                SortUserHand(cmd.wWinner);
            }
        }
        else
        {
            SortUserHand(cmd.wWinner);
        }
    }

    /// <summary>
    /// With Xueliu set to 2 every seat, the winner included, shows its table melds plus sorted
    /// hand; otherwise the winner is laid out from cmd.HuCardItem and the others from the table and
    /// their hand bytes.
    /// </summary>
    private void SortUserHand(int Winner)
    {
        //1.胜利者排序手牌
        for (int i = 0; i < GameConst.GAME_PLAYER_FLS; i++)
        {
            if (GameInfoPanelManager.Instance.Xueliu == 2)
            {
                FindOperateCard(i);
                HandCardInfo(i, cmd.cbCardData, cmd.cbCardCount[i], Winner);
                continue;
            }
            if (i == Winner)
            {
                WinnerSortHandCard(this.OperateCardGrid[i], cmd.HuCardItem, i);
                continue;
            }
            FindOperateCard(i);
            HandCardInfo(i, cmd.cbCardData, cmd.cbCardCount[i], Winner);
        }
    }

    /// <summary>
    /// 两个胡牌玩家摆牌 其他玩家手牌排序
    /// </summary>
    /// <param name="winer1"></param>
    /// <param name="winer2"></param>
    private void SortZiGuiUserHand(int winer1, int winer2)
    {
        // winer1 is laid out from HuCardItem and winer2 from SecondHuCardItem; every other seat is
        // checked for mao against winer1.
        for (int i = 0; i < GameConst.GAME_PLAYER_FLS; i++)
        {
            if (i == winer1)
            {
                WinnerSortHandCard(this.OperateCardGrid[i], cmd.HuCardItem, i);
                continue;
            }
            else if (i == winer2)
            {
                WinnerSortHandCard(this.OperateCardGrid[i], cmd.SecondHuCardItem, i);
                continue;
            }
            FindOperateCard(i);
            HandCardInfo(i, cmd.cbCardData, cmd.cbCardCount[i], winer1);
        }
    }

    /// <summary>
    /// 胡牌类型
    /// </summary>
    /// <param name="ChiHuRight"></param>
    /// <returns></returns>
    string ShowWinnerKind(uint ChiHuRight)
    {
        // Builds the text by appending a label for each set flag in the order tested, after a
        // MaoKan prefix; e.g. MaoKan 1 and ChiHuRight 18 (16 + 2) give 带坎带毛 黑胡  碰碰胡 . Paired bits
        // such as 128 and 1024 add their shared label only once.
        string str = string.Empty;
        // MaoKan values other than 1 and 2 add no prefix.
        int type = PlayerPrefs.GetInt("MaoKan");
        if (type == 2)
        {
            str += "不带坎不带毛";
        }
        if (type == 1)
        {
            str += "带坎带毛";
        }
        if ((ChiHuRight & 16u) != 0)
        {
            str += " 黑胡 ";
        }
        if ((ChiHuRight & 64u) != 0)
        {
            str += " 枯胡 ";
        }
        if ((ChiHuRight & 2u) != 0)
        {
            str += " 碰碰胡 ";
        }
        if ((ChiHuRight & 1u) != 0)
        {
            str += " 屁胡 ";
        }
        if ((ChiHuRight & 32u) != 0)
        {
            str += " 清胡 ";
        }
        if ((ChiHuRight & 128u) != 0 || (ChiHuRight & 1024u) != 0)
        {
            str += " 大清胡 ";
        }
        if ((ChiHuRight & 8u) != 0 || (ChiHuRight & 4096u) != 0)
        {
            str += " 台胡翻 ";
        }
        if ((ChiHuRight & 4u) != 0)
        {
            str += " 台胡 ";
        }
        if ((ChiHuRight & 256u) != 0 || (ChiHuRight & 2048u) != 0)
        {
            str += " 大枯胡 ";
        }
        return str;
    }

    /// <summary>
    /// 胡牌排序
    /// </summary>
    /// <param name="Parent"></param>
    /// <param name="huItem"></param>
    /// <param name="winner"></param>
    void WinnerSortHandCard(GameObject Parent, CmdFls.tagHuCardItem huItem, int winner)
    {
        // Every weave slot is passed on; AddOperateCard skips slots whose kind or center card is
        // 0, so unused entries add nothing.
        for (int i = 0; i < huItem.cbWeaveKind.Length; i++)
        {
            Debug.LogWarning("--huItem.cbWeaveKind:" + huItem.cbWeaveKind[i] + ",cbCenterCard:" + huItem.cbCenterCard[i]);
            AddOperateCard(Parent, huItem.cbWeaveKind[i], huItem.cbCenterCard[i], true);
        }
        // The YaKou column is added after the weaves, so it lands last in the grid and is the
        // first one FindTingHuCard searches.
        GameObject YaKouItem = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
        YaKouItem = NGUITools.AddChild(Parent, YaKouItem);
        YaKouItem.GetComponent<HuWareaItemView>().SetYaKouFls(huItem.cbYaKou, true);
        Debug.LogWarning("---哑口：" + huItem.cbYaKou[0] + ",,," + huItem.cbYaKou[1]);
        // Reposition lays the new children out now; repositionNow also flags the grid to lay out
        // again on its next update.
        Parent.GetComponent<UIGrid>().repositionNow = true;
        Parent.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 标识胡牌玩家 流局显示换庄 胡牌显示玩家胡牌
    /// </summary>
    /// <param name="operater"></param>
    /// <param name="provider"></param>
    void WinnerTag(ushort operater, ushort provider, byte tingCount, long[] tingScore)
    {
        // Self-draw: winner and provider are the same seat, so only that tag is shown, with its
        // default sprite; e.g. operater 1, provider 1.
        if (provider == operater && operater != ushort.MaxValue) //自摸
        {
            ui_Tag[operater].SetActive(true);
        }
        else if (provider != operater && provider != ushort.MaxValue && operater != ushort.MaxValue) //点炮
        {
            // Discard win: both seats are tagged and the provider's sprite becomes diaopao; e.g.
            // operater 2, provider 0 tags seats 2 and 0.
            ui_Tag[operater].SetActive(true);
            ui_Tag[provider].SetActive(true);
            ui_Tag[provider].GetComponent<UISprite>().spriteName = "diaopao";
        }

        // No winner: with ChaTing 2 or 3 the ting seats are tagged, otherwise seat 0's tag shows
        // the huanzhuang sprite.
        if (operater == ushort.MaxValue)
        {
            if (GameInfoPanelManager.Instance.ChaTing == 2 || GameInfoPanelManager.Instance.ChaTing == 3)
            {
                Debug.LogWarning("----tingCount:" + tingCount);
                Debug.LogWarning("tingScore[0]:" + tingScore[0] + ",tingScore[1]:" + tingScore[1]+",tingScore[2]:" + tingScore[2]);
                //3个都听
                if (tingCount == GameConst.GAME_PLAYER_FLS)
                {
                    // When tingCount equals the player count every tag shows btn_ting, and the
                    // early return leaves the score labels as SetUserInfo set them.
                    ui_Tag[0].SetActive(true);
                    ui_Tag[0].GetComponent<UISprite>().spriteName = "btn_ting";
                    ui_Tag[1].SetActive(true);
                    ui_Tag[1].GetComponent<UISprite>().spriteName = "btn_ting";
                    ui_Tag[2].SetActive(true);
                    ui_Tag[2].GetComponent<UISprite>().spriteName = "btn_ting";
                    return;
                }
                for (int i = 0; i < GameConst.GAME_PLAYER_FLS; i++)
                {
                    // Only seats with a positive ting score are tagged, but every score label is
                    // replaced by the ting score, so lGameScore is no longer shown in this case.
                    if (tingScore[i] > 0)
                    {
                        ui_Tag[i].SetActive(true);
                        ui_Tag[i].GetComponent<UISprite>().spriteName = "btn_ting";
                    }
                    ui_Score[i].GetComponent<UILabel>().text = "分数:" + tingScore[i].ToString();
                }
            }
            else
            {
                ui_Tag[0].SetActive(true);
                ui_Tag[0].GetComponent<UISprite>().spriteName = "huanzhuang";
            }
        }
    }

    /// <summary>
    /// 本局胡牌玩家胡数 坡数
    /// </summary>
    /// <param name="winner"></param>
    /// <param name="HuCount"></param>
    /// <param name="PoCount"></param>
    void ShowHuPo(int winner,int HuCount,int PoCount)
    {
        if (winner != (int)ushort.MaxValue)
        {
            // The kind text always comes from cmd.dwChiHuRight, whichever winner is passed in.
            ui_HuKind[winner].GetComponent<UILabel>().text = ShowWinnerKind(cmd.dwChiHuRight);
            if (PlayerPrefs.GetString("FLSGameType").Equals("远安翻精"))
            {   ui_HuCount[winner].GetComponent<UILabel>().text = "胡数:" + HuCount.ToString();
                // 远安翻精 shows no po count, so the label is blanked.
                ui_PoCount[winner].GetComponent<UILabel>().text = string.Empty;
            }
            else
            {
                ui_HuCount[winner].GetComponent<UILabel>().text = "胡数:" + HuCount.ToString();
                ui_PoCount[winner].GetComponent<UILabel>().text = "坡数:" + PoCount.ToString();
            }
            if (PlayerPrefs.GetString("FLSGameType").Equals("宜昌老精") || PlayerPrefs.GetString("FLSGameType").Equals("秭归老精") || PlayerPrefs.GetString("FLSGameType").Equals("兴山老精"))
            {
                // The 老精 types show the gold card group as laid out in the prefab.
                GoldCard[winner].SetActive(true);
            }
            else if (PlayerPrefs.GetString("FLSGameType").Equals("当阳翻精") || PlayerPrefs.GetString("FLSGameType").Equals("远安翻精"))
            {
                // The 翻精 types show a single gold card: Card2 and Card3 are hidden and Card1 takes
                // the sprite at the GoldCard index stored in PlayerPrefs.
                GoldCard[winner].SetActive(true);
                GoldCard[winner].transform.FindChild("Card3").gameObject.SetActive(false);
                GoldCard[winner].transform.FindChild("Card2").gameObject.SetActive(false);
                GoldCard[winner].transform.FindChild("Card1").GetComponent<UISprite>().spriteName = GameConst.CardSpriteName[PlayerPrefs.GetInt("GoldCard")];
            }
            HuCard[winner].SetActive(true);
            // Always cmd.cbChiHuCard, so a second winner is shown the same hu card.
            HuCard[winner].transform.FindChild("Card").GetComponent<Card>().Value = (byte)cmd.cbChiHuCard;
        }
    }

    /// <summary>
    /// 找到OperateCardItem的子物品OperateArea 判断功能类型 显示胡牌界面牌数据
    /// </summary>
    /// <param name="chair"></param>
    void FindOperateCard(int chair)
    {
        Dictionary<int, int> cards = new Dictionary<int, int>();

        // GameLogic.GetPlayerNum maps the chair to a table seat index, which picks a child of the
        // scene object named OperateAreas; GameObject.Find only finds it while it exists and is
        // active, and otherwise returns null.
        int Num = GameLogic.GetPlayerNum((ushort)chair);
        GameObject OperateArea = GameObject.Find("OperateAreas").transform.GetChild(Num).gameObject;
        for (int j = 0; j < OperateArea.transform.childCount; j++)
        {
            GameObject Operate = OperateArea.transform.GetChild(j).gameObject;
            int kind = Operate.GetComponent<OperateAreaCardsView>().Kind;
            int value = Operate.GetComponent<OperateAreaCardsView>().Value;
            Debug.LogWarning("-------Num0:" + Num);
            // Each table meld is copied by its Kind and Value into this chair's grid;
            // AddOperateCard skips kinds or values of 0.
            AddOperateCard(this.OperateCardGrid[chair], (byte)kind, (byte)value);
        }
    }
    /// <summary>
    /// 添加得分 玩家昵称
    /// </summary>
    /// <param name="Score"></param>
    /// <param name="name"></param>
    /// <param name="players"></param>
    void SetUserInfo(long[] Score, byte[] name, TablePlayer[] players)
    {
        Log4netHelper.GetLogger().WriteLog("上大人小结算 显示玩家姓名和分数");
        try
        {
            // An exception in either loop stops the filling at that point; labels already set
            // stay, and the error is only logged.
            for (int i = 0; i < GameConst.GAME_PLAYER_FLS; i++)
            {
                this.ui_Score[i].GetComponent<UILabel>().text = "分数:" + Score[i].ToString();
            }
            for (int j = 0; j < GameConst.GAME_PLAYER_FLS; j++)
            {
                byte[] array = new byte[32];
                for (int k = 0; k < array.Length; k++)
                {
                    // Each account name is a fixed 32-byte slot in cmd.szAccounts; e.g. chair 2
                    // reads bytes 64 to 95.
                    array[k] = this.cmd.szAccounts[j * 32 + k];
                }
                this.ui_name[j].GetComponent<UILabel>().text = Utility.GetPlatfromEncodingString(array);
                // The coroutine is started on this component, so destroying the panel stops any
                // head image still loading.
                StartCoroutine(DownLoadManager.Instance.WaitLoadByID(players[j].UserID, HeadImg[j]));
            }
        }
        catch (Exception e)
        {
            Log4netHelper.GetLogger().WriteLog("小结算错误SetUserInfo：" + e.Message);
            Debug.LogError("SetUserInfo:" + e.Message);
        }
    }

    /// <summary>
    /// 排序 除胡的玩家（赖子修改 手牌总数减一不摆牌）无坐标
    /// cbCardCount[chair]--;扑克从左摆放 除开胡牌玩家 其他玩家手牌加in 蛤蟆 操作扑克 摆牌
    /// </summary>
    /// <param name="chair"></param>
    /// <param name="data"></param>
    /// <param name="CardCount"></param>
    /// <param name="winner"></param>
    void HandCardInfo(int chair, byte[] data, byte CardCount, int winner)
    {
        int Num = GameLogic.GetPlayerNum((ushort)chair);
        GameObject OperateArea = GameObject.Find("OperateAreas");
        GameObject OperateCard = OperateArea.transform.GetChild(Num).gameObject;
        // Hand bytes sit in cmd.cbCardData at 26 per chair; CardCount bytes are copied from that
        // chair's slice, e.g. chair 1 with 9 cards reads indices 26 to 34.
        byte[] dataCopy = new byte[CardCount];
        for (int y = 0; y < dataCopy.Length; y++)
        {
            dataCopy[y] = data[26 * chair + y];
        }
        //判断车毛
        if (chair!=winner && GameLogic.GetArrayValueCount(cmd.cbChiHuCard, dataCopy) == 4)
        {
            // A non-winning seat holding the winning card four times shows it in CheMaoCard, and
            // its hand goes through GameLogic.DeleteArrayValue for that card before layout.
            CheMaoCard[chair].SetActive(true);
            CheMaoCard[chair].transform.FindChild("Card").GetComponent<Card>().Value = (byte)cmd.cbChiHuCard;
            dataCopy = GameLogic.DeleteArrayValue(cmd.cbChiHuCard, dataCopy);
        }
        else if (chair != winner)//判断变毛
        {
            // Otherwise, each dui meld on the table whose value equals the winning card, with
            // exactly one copy left in hand, triggers the same mao display and deletion; the loop
            // does not stop after a match.
            for (int i = 0; i < OperateCard.transform.childCount; i++)
            {
                if (OperateCard.transform.GetChild(i).GetComponent<OperateAreaCardsView>().Kind == GameLogic.FWEAVE_DUI && OperateCard.transform.GetChild(i).GetComponent<OperateAreaCardsView>().Value == (byte)cmd.cbChiHuCard && GameLogic.GetArrayValueCount(cmd.cbChiHuCard, dataCopy) == 1)
                {
                    CheMaoCard[chair].SetActive(true);
                    CheMaoCard[chair].transform.FindChild("Card").GetComponent<Card>().Value = (byte)cmd.cbChiHuCard;
                    dataCopy = GameLogic.DeleteArrayValue(cmd.cbChiHuCard, dataCopy);
                }
            }
        }
        Debug.LogWarning("--------cmd.cbChiHuCard:" + cmd.cbChiHuCard);
        // Whatever remains of the hand is grouped into columns under this chair's grid.
        SortNoWinerUserHandCard(dataCopy, this.OperateCardGrid[chair]);
    }

    /// <summary>
    /// 胡牌 氽红点  氽中红点 小小结算 添加玩家操作类型及胡牌排序
    /// </summary>
    /// <param name="Parent"></param>
    /// <param name="Code"></param>
    /// <param name="Card"></param>
    /// <param name="isWinner"></param>
    void AddOperateCard(GameObject Parent, byte Code, byte Card, bool isWinner = false)
    {
        // A kind or card of 0 marks an empty slot and adds nothing.
        if (Code != 0 && Card != 0)
        {
            GameObject Obj = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
            Obj = NGUITools.AddChild(Parent, Obj);
            Debug.LogWarning("---游戏结束动作码："+Code+",中心扑克："+Card);
            if (isWinner)
            {
                // isWinner goes to SetFls unchanged; only WinnerSortHandCard passes true.
                Obj.GetComponent<HuWareaItemView>().SetFls(Code, Card,true);
            }
            else
            {
                Obj.GetComponent<HuWareaItemView>().SetFls(Code, Card, false);
            }
            Parent.GetComponent<UIGrid>().repositionNow = true;
            Parent.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// 微信分享
    /// </summary>
    /// <param name="btn"></param>
    void ShareOnClickEvent(GameObject btn)
    {
        DataManager.Instance.GameData.TablePlayers = null;
        // Any Screenshot.png left under path is deleted before the new capture is requested.
        DeleteCatchPicture();
        SoundManager.Instance.PlayButtonSound();
        Application.CaptureScreenshot("Screenshot.png");
        // Sharing waits in a coroutine because Unity writes the screenshot after the current
        // frame, not during the capture call.
        StartCoroutine(SharePictureToFriend());
    }
    /// <summary>
    /// 删除截屏
    /// </summary>
    void DeleteCatchPicture()
    {
        string file = path + "/Screenshot.png";
        if (System.IO.File.Exists(file))
        {
            System.IO.File.Delete(file);
        }
    }

    /// <summary>
    /// 分享图片
    /// </summary>
    /// <returns></returns>
    IEnumerator SharePictureToFriend()
    {
        yield return new WaitForSeconds(1.4f);
        // Uses the same relative file name that was passed to the capture.
        Wechat.SharePicture("Screenshot.png");
    }

    /// <summary>
    /// Groups a hand into display columns in three passes. Any value held three or more times
    /// becomes its own column. Then each of eight fixed triples of card codes that are all still
    /// held forms one or two columns. The leftovers go to CommonAddSingleCard in chunks of four.
    /// Zero bytes are ignored.
    /// </summary>
    void SortNoWinerUserHandCard(byte[] cards, GameObject Parent)//无坐标
    {
        //先统计各个牌的数量
        Dictionary<byte, List<byte>> dicCount = new Dictionary<byte, List<byte>>();
        for (int i = 0; i < cards.Length; i++)
        {
            if (cards[i] == 0)
            {
                continue;
            }
            if (dicCount.ContainsKey(cards[i]))
            {
                dicCount[cards[i]].Add(cards[i]);
            }
            else
            {
                dicCount.Add(cards[i], new List<byte>() { cards[i] });
            }
        }
        Dictionary<byte, List<byte>> BackdicCount = new Dictionary<byte, List<byte>>();
        //找出有三张相同的牌
        List<byte> tempCardNO = new List<byte>(dicCount.Keys);
        foreach (byte item in tempCardNO)
        {
            // e.g. three copies of one code become a column of three and that code leaves the
            // count; four copies become a column of four.
            if (dicCount[item].Count >= 3)
            {
                List<byte> tempItem = dicCount[item];
                byte[] s = tempItem.ToArray();
                Add(s, Parent);
                dicCount.Remove(item);
            }
        }
        //找剩下牌中是否有  456 567 678
        byte[,] temp = new byte[,] { { 1, 17, 33 }, { 2, 18, 34 }, { 3, 19, 35 }, { 7, 23, 39 }, { 8, 24, 40 }, { 4, 20, 36 }, { 5, 21, 37 }, { 6, 22, 38 } };
        for (int i = 0; i < 8; i++)
        {
            if (dicCount.ContainsKey(temp[i, 0]) && dicCount.ContainsKey(temp[i, 1]) && dicCount.ContainsKey(temp[i, 2]))
            {
                int tag = dicCount[temp[i, 0]].Count + dicCount[temp[i, 1]].Count + dicCount[temp[i, 2]].Count;
                if (tag >= 3)
                {
                    List<byte> a = dicCount[temp[i, 0]];
                    List<byte> b = dicCount[temp[i, 1]];
                    List<byte> c = dicCount[temp[i, 2]];
                    List<byte> cardlist = new List<byte>();
                    for (int j = 0; j < a.Count; j++)
                    {
                        cardlist.Add(a[j]);
                    }

                    for (int j = 0; j < b.Count; j++)
                    {
                        cardlist.Add(b[j]);
                    }

                    for (int j = 0; j < c.Count; j++)
                    {
                        cardlist.Add(c[j]);
                    }

                    byte[] src = null;

                    // Up to five cards make one column; six to ten are split into four and the
                    // rest, e.g. counts 2, 2 and 2 give columns of 4 and 2.
                    if (cardlist.Count < 6)
                    {
                        src = cardlist.ToArray();
                        Add(src, Parent);
                    }
                    else if (cardlist.Count < 11)
                    {
                        src = cardlist.ToArray();
                        byte[] a1 = new byte[4];
                        Array.Copy(src, 0, a1, 0, 4);
                        Add(a1, Parent);
                        byte[] b1 = new byte[cardlist.Count - 4];
                        Array.Copy(src, 4, b1, 0, cardlist.Count - 4);
                        Add(b1, Parent);
                    }
                    // All three codes are removed whichever branch ran, so they never reach the
                    // leftovers.
                    dicCount.Remove(temp[i, 0]);
                    dicCount.Remove(temp[i, 1]);
                    dicCount.Remove(temp[i, 2]);
                }
            }
        }

        //剩下的牌归类 算是最爆裂的结算
        List<byte> cardNO = new List<byte>(dicCount.Keys);
        // Leftovers are collected in the dictionary's key order, with copies of one code kept
        // together.
        List<byte> list = new List<byte>();
        foreach (byte item in cardNO)
        {
            List<byte> tmp = dicCount[item];
            for (int i = 0; i < tmp.Count; i++)
            {
                list.Add(tmp[i]);
            }
        }

        CommonAddSingleCard(list, Parent);
    }
    /// <summary>
    /// Splits the list into columns of at most four, in order; e.g. 10 cards give 4, 4 and 2. An
    /// empty list still adds one column with no cards, and 21 or more cards match no branch and add
    /// nothing.
    /// </summary>
    void CommonAddSingleCard(List<byte> cards, GameObject Parent)
    {
        List<byte> cardlist = cards;
        byte[] src = null;
        if (cardlist.Count < 5)
        {
            src = cardlist.ToArray();
            Add(src, Parent);
        }
        else if (cardlist.Count < 9)
        {
            src = cardlist.ToArray();
            byte[] a1 = new byte[4];
            Array.Copy(src, 0, a1, 0, 4);

            byte[] b1 = new byte[src.Length - 4];
            Array.Copy(src, 4, b1, 0, src.Length - 4);

            Add(a1, Parent);
            Add(b1, Parent);
        }
        else if (cardlist.Count < 13)
        {
            src = cardlist.ToArray();
            byte[] a1 = new byte[4];
            Array.Copy(src, 0, a1, 0, 4);

            byte[] a2 = new byte[4];
            Array.Copy(src, 4, a2, 0, 4);

            byte[] a3 = new byte[src.Length - 8];
            Array.Copy(src, 8, a3, 0, src.Length - 8);
            Add(a1, Parent);
            Add(a2, Parent);
            Add(a3, Parent);
        }
        else if (cardlist.Count < 17)
        {
            src = cardlist.ToArray();
            byte[] a1 = new byte[4];
            Array.Copy(src, 0, a1, 0, 4);

            byte[] a2 = new byte[4];
            Array.Copy(src, 4, a2, 0, 4);

            byte[] a3 = new byte[4];
            Array.Copy(src, 8, a3, 0, 4);

            byte[] a4 = new byte[4];
            // a4 always has four slots; with 13 to 15 cards only src.Length - 12 of them are
            // copied and the rest stay 0.
            Array.Copy(src, 12, a4, 0, src.Length - 12);
            Add(a1, Parent);
            Add(a2, Parent);
            Add(a3, Parent);
            Add(a4, Parent);
        }
        else if (cardlist.Count < 21)
        {
            src = cardlist.ToArray();
            byte[] a1 = new byte[4];
            Array.Copy(src, 0, a1, 0, 4);

            byte[] a2 = new byte[4];
            Array.Copy(src, 4, a2, 0, 4);

            byte[] a3 = new byte[4];
            Array.Copy(src, 8, a3, 0, 4);

            byte[] a4 = new byte[4];
            Array.Copy(src, 12, a4, 0, 4);

            byte[] a5 = new byte[4];
            Array.Copy(src, 16, a5, 0, src.Length - 16);
            Add(a1, Parent);
            Add(a2, Parent);
            Add(a3, Parent);
            Add(a4, Parent);
            Add(a5, Parent);
        }
    }

    /// <summary>
    /// Each column is a new HuWareaItem drawn from the given bytes, and the grid is laid out again
    /// after each addition.
    /// </summary>
    void Add(byte[] Cards, GameObject Parent)
    {
        GameObject Ga = Resources.Load<GameObject>("Prefabs/UI/Game/HuWareaItem");
        Ga = NGUITools.AddChild(Parent, Ga);
        Ga.GetComponent<HuWareaItemView>().FLSGameEndDrawHandCards(Cards);
        Parent.GetComponent<UIGrid>().repositionNow = true;
        Parent.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Marks the card a ting seat was waiting for. Columns are scanned from the last added to the
    /// first, and the first card whose value matches is hidden or rewritten according to its
    /// column's length; the search then stops.
    /// </summary>
    void FindTingHuCard(int chair, byte tinghucard)
    {
        int temp = this.OperateCardGrid[chair].transform.childCount;
        bool tag = false;
        for (int i = temp - 1; i >= 0; i--)
        {
            GameObject Operate = this.OperateCardGrid[chair].transform.GetChild(i).gameObject;
            Card[] card = Operate.GetComponent<HuWareaItemView>().Cards;
            for (int j = 0; j < card.Length; j++)
            {
                if (card[j].Value == tinghucard)
                {
                    Debug.LogWarning("----找到听的牌：" + j+"，牌值："+tinghucard);
                    // From this line only the middle slots of three- or four-card columns stay
                    // visible; the length checks below then adjust them, and at any other length
                    // the matched card stays hidden.
                    card[j].gameObject.SetActive((card.Length == 3 && j == 1) || (card.Length == 4 && (j == 1 || j == 2)));
                    tag = true;
                    if (card.Length == 2)
                    {
                        card[j].gameObject.SetActive(false);
                    }
                    if (card.Length == 3)
                    {
                        if (j == 1)
                        {
                            // In a three-card column a middle match takes the third card's value
                            // and the third is hidden; e.g. A B C with B matched shows A C.
                            card[j].Value = card[2].Value;
                            card[2].gameObject.SetActive(false);
                        }
                        else
                        {
                            card[j].gameObject.SetActive(false);
                        }
                    }
                    if (card.Length == 4)
                    {
                        if (j == 1)
                        {
                            // In a four-card column a match in slot 1 takes slot 0's value and
                            // hides slot 0, and a match in slot 2 takes slot 3's value and hides
                            // slot 3; e.g. A B C D with C matched shows A B D.
                            card[1].Value = card[0].Value;
                            card[0].gameObject.SetActive(false);
                        }
                        else if (j == 2)
                        {
                            card[2].Value = card[3].Value;
                            card[3].gameObject.SetActive(false);
                        }
                        else
                        {
                            card[j].gameObject.SetActive(false);
                        }
                    }
                    break;
                }
            }
            if (tag)
            {
                break;
            }
        }
    }
}
