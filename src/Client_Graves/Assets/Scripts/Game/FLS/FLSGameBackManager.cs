/*
 * Replays a recorded three-player card round: it listens on the message bus for playback events,
 * unpacks each one into int or string arrays, and redraws hands, meld groups, discard piles,
 * prompts and the end panel. The string room event sets m_MeChair. Until it arrives,
 * GetPlayerNumber maps server chairs to screen slots using the default chair 0; afterwards the
 * local player is always slot 0. Every hand change edits one of three int lists through addCard or
 * deleteCards, clears the shown cards, and redraws them through AddHandCard, which packs the cards
 * into display groups. Animations and delayed removals run through iTween callbacks and
 * coroutines, and Game_Event_Clear_Data resets the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Receives playback messages through DFICommand.Execute once Awake has registered it with
/// MessageEvent.
/// </summary>
public class FLSGameBackManager : MonoBehaviour,DFICommand
{
    /// <summary>
    /// All the serialized GameObject arrays below are indexed by screen slot (the GetPlayerNumber
    /// result, 0 = local player), not by server chair.
    /// </summary>
    public GameObject[] OperateCard;                //组合牌区域
    public GameObject[] UserAnimLoc;                //提示动画
    public GameObject[] UserHandCards;              //手牌区域
    public GameObject[] OutCardLoc;                 //打出的牌区域
    public GameObject[] OutCardAnimStartLoc;        //出牌动画起始地
    public GameObject[] OutCardAnimEndLoc;          //出牌动画结束地
    public GameObject[] SendCardAnimLoc;            //发牌动画区域
    public GameObject[] OperateAnimLoc;             //碰牌杠牌吃胡等操作提示

    /// <summary>
    /// Buttons are wired in Start to the three UserHuBtnNOnClick handlers by slot; OnHuNotify shows
    /// them and ClearData hides them again.
    /// </summary>
    public GameObject[] UserBtnHuCard;              //牌局内显示胡牌按钮
    public GameObject[] UserHuCard;                 //用户胡牌信息
    public GameObject[] UserHuCardPanel;            //用户胡牌信息展开
    public GameObject GameEndPanel;                 //游戏结束界面

    public GameObject FanJingObject;                //翻精采油和信息

    /// <summary>
    /// Hand models per screen slot. addCard and deleteCards return these same list objects, so
    /// callers copy them with ToArray before AddHandCard clears and refills them.
    /// </summary>
    List<int> User0CardValue = new List<int>();
    List<int> User1CardValue = new List<int>();
    List<int> User2CardValue = new List<int>();

    /// <summary>
    /// Names are stored by server chair order (0,1,2) from the room event. GameEnd and DissGame
    /// read them by raw chair, not by screen slot.
    /// </summary>
    private string[] UserName = new string[3];
    /// <summary>
    /// Stays 0 until IniteMeChair runs; it is also 0 when the local user ID matches none of the
    /// three players.
    /// </summary>
    private int m_MeChair;                          //本地玩家座位号
    /// <summary>
    /// Set in SendCard when the draw carries the FWIK_SUNMAO bit, and later reused by
    /// ShunMaoOperateNotify as the winning card.
    /// </summary>
    private int m_ShunMaoCard;                      //顺毛牌
    /// <summary>
    /// Set when the room's cbStartCount is 2 and reset only by ClearData.
    /// </summary>
    private bool isSanShiYiHu;                     //三十一魂
    /// <summary>
    /// Registered in Awake and removed in OnDestroy with this same array, so the two calls always
    /// cover identical names.
    /// </summary>
    private string[] m_Messages = new string[] {"Play_Back_Event",
                                                "Play_Back_String_Event",
                                                "Play_Back_Round_Info",
                                                "Game_Event_Clear_Data"
                                                };
    /// <summary>
    /// 座位号映射
    /// 座椅方向
    ///***S***
    /// 0 2 1
    /// 1 0 2
    /// 2 1 0
    ///***E***
    ///
    /// 座椅内容
    /// 第一二个参数是本家座位号,第三个参数是需要输出的座位号需要输出的座位号
    /// </summary>
    private static readonly int[,] PlayerNumberMap = new int[,] { {0,2,1},
                                                                  {1,0,2},
                                                                  {2,1,0}};

    /// <summary>
    /// Registers in Awake rather than Start, so this object can receive playback events sent before
    /// its first frame.
    /// </summary>
    private void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    /// <summary>
    /// Marks the current game type and stores the default mode string; FanJinOperateNotify may
    /// overwrite it during the replay.
    /// </summary>
    void Start()
    {
        Global.CurGameType = GameType.FLS;
        // OnDestroy writes the same value back, so a mode switched by FanJinOperateNotify does not
        // outlast this scene.
        PlayerPrefs.SetString("FLSGameType", "宜昌老精");
        //按钮注册事件
        if (UserBtnHuCard[0] != null)
            UIEventListener.Get(UserBtnHuCard[0]).onClick = UserHuBtn0OnClick;
        if (UserBtnHuCard[1] != null)
            UIEventListener.Get(UserBtnHuCard[1]).onClick = UserHuBtn1OnClick;
        if (UserBtnHuCard[2] != null)
            UIEventListener.Get(UserBtnHuCard[2]).onClick = UserHuBtn2OnClick;
        PlayerPrefs.SetString("VsLogPanel", "True");//统一筹码场景
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        PlayerPrefs.SetString("FLSGameType", "宜昌老精");
        // Unregisters so the bus no longer calls Execute on a destroyed object.
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    /// <summary>
    /// Dispatches by message name. Int-array events go to GetListContent, string-array events to
    /// GetListStringContent, and the clear event resets the scene. Registered names without a case
    /// here do nothing.
    /// </summary>
    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "Play_Back_Event":
                GetListContent((ArrayList)message.Body);
                break;
            case "Play_Back_String_Event":
                GetListStringContent((ArrayList)message.Body);
                break;
            case "Game_Event_Clear_Data":
                ClearData();
                break;
        }
    }

    /// <summary>
    /// 解析整数数组集合.
    /// </summary>
    /// <param name="list">整数数组集合.</param>
    private void GetListContent(ArrayList list)
    {
        List<int[]> Contentlist = new List<int[]>();
        int Cmd = (int)list[0];
        Contentlist = (List<int[]>)list[1];
       
        // Sent before the switch, so the round-number event fires for every int event, including
        // command codes that match no case.
        MessageEvent.Instance.SendMessage("Game_Event_Round_Cur_Number", null);
        // Each handler reads fixed positions in Contentlist and uses only the first element of
        // most arrays, so a shorter list throws ArgumentOutOfRangeException inside that handler.
        switch (Cmd)
        {
            case 2:
                GameStart(Contentlist);
                break;
            case 3:
                MaoStart(Contentlist);
                break;
            case 4:
                MaoOperateResult(Contentlist);
                break;
            case 5:
                MaoCardSendCard(Contentlist);
                break;
            case 6:
                UserOutCard(Contentlist);
                break;
            case 7:
                SendCard(Contentlist);
                break;
            case 8:
                OperateResult(Contentlist);
                break;
            case 10:
                GameEnd(Contentlist);
                break;
            case 11:
                getTotleContent(Contentlist);
                break;
            case 12:
                DissGame(Contentlist);
                break;
            case 13:
                OperateNotify(Contentlist);
                break;
            case 14:
                ShunMaoOperateNotify(Contentlist);
                break;
            case 15:
                FanJinOperateNotify(Contentlist);
                break;
            case 16:
                OnHuNotify(Contentlist);
                break;
        }
    }

    /// <summary>
    /// 解析字符数组集合.
    /// </summary>
    /// <param name="StringList">字符数组集合</param>
    private void GetListStringContent(ArrayList StringList)
    {
        List<string[]> Content = new List<string[]>();
        // Only index 1 of StringList is read; the string entries start at Content[0], and
        // Content[0] through Content[26] must all exist.
        Content = (List<string[]>)StringList[1];
        int Cmd = 0;
        //第一阶段
        string[] nGameType = Content[0];
        string[] cbPlayerCount = Content[1];
        string[] scoreKind = Content[2];
        string[] IsSiXi = Content[3];
        string[] cbMaoKind = Content[4];
        string[] cbHasFanJin = Content[5];
        string[] cbYaKou = Content[6];
        string[] IsTouXiang = Content[7];
        string[] lUserID1 = Content[8];
        string[] lUserName1 = Content[9];
        // UserName is filled in chair order, with the third name set further down after the
        // optional fields are read.
        UserName[0] = lUserName1[0];
        string[] lWealth1 = Content[10];
        string[] lUserID2 = Content[11];
        string[] lUserName2 = Content[12];
        string[] lWealth2 = Content[13];
        UserName[1] = lUserName2[0];
        string[] lUserID3 = Content[14];
        string[] lUserName3 = Content[15];
        string[] lWealth3 = Content[16];
        //第二阶段
        string[] cbOperateCard = Content[17];
        string[] cbStartCount = Content[18];
        string[] nScoreLimit = Content[19];
        string[] bIsStart = Content[20];
        string[] cbMaxCount = Content[21];
        string[] AddType = Content[22];
        string[] bDismissAll = Content[23];
        string[] cbScord = Content[24];
        string[] cbDismiss = Content[25];
        string[] cbRuleExtra = Content[26];
        string[] cbGoldMutiple = null;
        string[] cbXueLiuRule = null;
        // Entries 27 and 28 are optional. They are appended to RoomInfo only when present, so
        // RoomInfo has 18, 19 or 20 items depending on the recording.
        if (Content.Count > 27)
        {
             cbGoldMutiple = Content[27];
        }
            
        if (Content.Count > 28)
        {
            cbXueLiuRule = Content[28];
            Debug.LogWarning("----------------XueliuRule:" + cbXueLiuRule[0]);
        }

        UserName[2] = lUserName3[0];

        // The order of RoomInfo differs from the order of Content (for example cbYaKou comes
        // before cbMaoKind). Whoever handles Game_Event_Room_Info reads by position, so this order
        // must not change.
        List<string> RoomInfo = new List<string>();
        RoomInfo.Add(nGameType[0]);
        RoomInfo.Add(cbPlayerCount[0]);
        RoomInfo.Add(scoreKind[0]);
        RoomInfo.Add(IsSiXi[0]);
        RoomInfo.Add(cbYaKou[0]);
        RoomInfo.Add(IsTouXiang[0]);
        RoomInfo.Add(cbMaoKind[0]);
        RoomInfo.Add(cbHasFanJin[0]);
        RoomInfo.Add(cbStartCount[0]);
        RoomInfo.Add(nScoreLimit[0]);
        RoomInfo.Add(bIsStart[0]);
        RoomInfo.Add(cbMaxCount[0]);
        RoomInfo.Add(AddType[0]);
        RoomInfo.Add(bDismissAll[0]);
        RoomInfo.Add(bDismissAll[0]);
        RoomInfo.Add(cbScord[0]);
        RoomInfo.Add(cbDismiss[0]);
        RoomInfo.Add(cbRuleExtra[0]);
        if (cbGoldMutiple != null)
        {
            RoomInfo.Add(cbGoldMutiple[0]);
        }

        if (cbXueLiuRule != null)
        {
            RoomInfo.Add(cbXueLiuRule[0]);
        }
        // int.Parse throws FormatException on a non-numeric start count; any value other than 2
        // leaves the flag as it was.
        if (int.Parse(cbStartCount[0]) == 2)
        {
            isSanShiYiHu = true;
        }
        MessageEvent.Instance.SendMessage("Game_Event_Room_Info", RoomInfo);
        // Must run before the GetPlayerNumber calls below, because they read m_MeChair; the three
        // IDs must parse as int.
        IniteMeChair
            (int.Parse(lUserID1[0]), int.Parse(lUserID2[0]), int.Parse(lUserID3[0]));
        //发送玩家信息
        ArrayList User1Info = new ArrayList();
        int LocPlayer = GetPlayerNumber(0);
        User1Info.Add(LocPlayer);
        User1Info.Add(lUserID1[0]);
        User1Info.Add(lUserName1[0]);
        User1Info.Add(lWealth1[0]);
        MessageEvent.Instance.SendMessage("Play_Back_User1_Info1", User1Info);

        ArrayList User2Info = new ArrayList();
        int LocPlayer2 = GetPlayerNumber(1);
        User2Info.Add(LocPlayer2);
        User2Info.Add(lUserID2[0]);
        User2Info.Add(lUserName2[0]);
        User2Info.Add(lWealth2[0]);
        MessageEvent.Instance.SendMessage("Play_Back_User2_Info2", User2Info);

        ArrayList User3Info = new ArrayList();
        int PlayerLoc3 = GetPlayerNumber(2);
        User3Info.Add(PlayerLoc3);
        User3Info.Add(lUserID3[0]);
        User3Info.Add(lUserName3[0]);
        User3Info.Add(lWealth3[0]);
        MessageEvent.Instance.SendMessage("Play_Back_User3_Info3", User3Info);
    }

    /// <summary>
    /// Finds which of the three chairs holds the local user by comparing user IDs in chair order;
    /// the first match wins, and when there is no match chair 0 is used.
    /// </summary>
    private void IniteMeChair(int User1ID, int User2ID, int User3ID)
    {
        if (DataManager.Instance.UserData.userID == User1ID)
        {
            m_MeChair = 0;
        }
        else
        {
            if (DataManager.Instance.UserData.userID == User2ID)
            {
                m_MeChair = 1;
            }
            else
            {
                if (DataManager.Instance.UserData.userID == User3ID)
                {
                    m_MeChair = 2;
                }
                else
                {
                    m_MeChair = 0;
                }
            }
        }
    }

    /// <summary>
    /// Replays a hand deal for one chair. Only ReplayPos and cbCardData are used, and the hand is
    /// replaced by the dealt cards.
    /// </summary>
    private void MaoStart(List<int[]> Content)
    {
        int[] ReplayPos = Content[0];
        int[] lSessionGold = Content[1];
        int[] szGameRoomName = Content[2];
        int[] cbCardData = Content[3];
        int[] cbRemainingCount = Content[4];
        int[] cbSanshiyiCardData = Content[5];

        int UserLoc = GetPlayerNumber(ReplayPos[0]);
        AddHandCard(cbCardData, UserLoc);
    }

    /// <summary>
    /// Same as MaoStart but with a shorter payload; the hand for the chair in ReplayPos[0] is
    /// replaced by cbCardData.
    /// </summary>
    private void GameStart(List<int[]> Content)
    {
        int[] ReplayPos = Content[0];
        int[] lSessionGold = Content[1];
        int[] szGameRoomName = Content[2];
        int[] cbCardData = Content[3];
        int LocPlayer = GetPlayerNumber(ReplayPos[0]);
        AddHandCard(cbCardData, LocPlayer);
    }

    /// <summary>
    /// Copies data into the slot's hand model, then packs the same values into display groups and
    /// creates card objects for each group. Callers clear the shown cards with ClearHandCard first,
    /// since this only adds.
    /// </summary>
    private void AddHandCard(int[] data, int playerLoc)
    {
        // Clearing before copying lets callers pass a snapshot of this same list. A slot outside
        // 0..2 updates no list, but the grouping and display below still run.
        if (playerLoc == 0)
        {
            User0CardValue.Clear();
        }
        if (playerLoc == 1)
        {
            User1CardValue.Clear();
        }
        if (playerLoc == 2)
        {
            User2CardValue.Clear();
        }
        for (int i = 0; i < data.Length; i++)
        {
            if (playerLoc == 0)
            {
                User0CardValue.Add(data[i]);
            }
            else
            {
                if (playerLoc == 1)
                {
                    User1CardValue.Add(data[i]);
                }
                else
                {
                    if (playerLoc == 2)
                    {
                        User2CardValue.Add(data[i]);
                    }
                }
            }
        }
    
        //手牌整理
        Dictionary<byte, ArrayList> TempCards =
            new Dictionary<byte, ArrayList>();
        // Buckets cards by value (cast to byte) so every later step works on value to copies
        // lists.
        for (int i = 0; i < data.Length; i++)
        {
            if (TempCards.ContainsKey((byte)data[i]))
            {
                TempCards[(byte)data[i]].Add((byte)data[i]);
            }
            else
            {
                TempCards.Add((byte)data[i],
                    new ArrayList() { (byte)data[i] });
            }
        }
        Dictionary<byte, ArrayList> TempSameCards =
        new Dictionary<byte, ArrayList>();
        byte count = 0;

        List<byte> keys = new List<byte>(TempCards.Keys);
        // First rule: every value with three or more copies becomes its own group. For example,
        // three 17s give group 0 = [17,17,17].
        foreach (byte key in keys)
        {
            if (TempCards[key].Count >= 3)
            {
                TempSameCards.Add(count, TempCards[key]);
                count++;
                //移除三张及以上的牌.
                TempCards.Remove(key);
            }
        }
        // Each row holds three values 16 apart. When all three are still left, they join into one
        // group with every copy of each. For example, remaining 2, 18, 18, 34 form the group
        // [2,18,18,34].
        byte[,] ContinuesCards4 = new byte[,]
        {
            {1,17,33},{2,18,34},{3,19,35},{7,23,39},{8,24,40},
            {4,20,36},{5,21,37},{6,22,38}
        };

        for (int i = 0; i < 8; i++)
        {
            if (TempCards.ContainsKey(ContinuesCards4[i, 0]) &&
                TempCards.ContainsKey(ContinuesCards4[i, 1]) &&
                TempCards.ContainsKey(ContinuesCards4[i, 2]))
            {
                //检查是否是连续的牌
                int temp = TempCards[ContinuesCards4[i, 0]].Count
                         + TempCards[ContinuesCards4[i, 1]].Count
                         + TempCards[ContinuesCards4[i, 2]].Count;
                // Each present key holds at least one card, so when all three keys exist this sum
                // is at least 3.
                if (temp >= 3)
                {
                    // The group reuses the first value's ArrayList and appends the other two into
                    // it; the keys are removed right after, so the shared list is not read again
                    // through TempCards.
                    TempSameCards.Add(count, TempCards[ContinuesCards4[i, 0]]);
                    TempSameCards[count].AddRange
                        (TempCards[ContinuesCards4[i, 1]]);
                    TempSameCards[count].AddRange
                        (TempCards[ContinuesCards4[i, 2]]);
                    count++;
                    //移除连续的牌
                    TempCards.Remove(ContinuesCards4[i, 0]);
                    TempCards.Remove(ContinuesCards4[i, 1]);
                    TempCards.Remove(ContinuesCards4[i, 2]);
                }
            }
        }
        // The same 16-apart values taken two at a time, in the order the rows are listed. Any pair
        // still left merges into one group, so 5 and 21 become [5,21] unless a triple already took
        // them.
        byte[,] ContinuesCards = new byte[,] {
            {1,17},{17,33},{1,33},
            {2,18},{18,34},{2,34},
            {3,19},{19,35},{3,35},
            {7,23},{23,39},{7,39},
            {8,24},{24,40},{8,40},
            {4,20},{20,36},{4,36},
            {5,21},{21,37},{5,37},
            {6,22},{22,38},{6,38}
        };
        for (int i = 0; i < 24; i++)
        {
            if (TempCards.ContainsKey(ContinuesCards[i, 0]) &&
                TempCards.ContainsKey(ContinuesCards[i, 1]))
            {
                //检查是否是连续的牌
                int temp = TempCards[ContinuesCards[i, 0]].Count
                         + TempCards[ContinuesCards[i, 1]].Count;
                if (temp >= 2)
                {
                    TempSameCards.Add(count, TempCards[ContinuesCards[i, 0]]);
                    TempSameCards[count].AddRange(TempCards[ContinuesCards[i, 1]]);
                    count++;
                    //移除连续的牌
                    TempCards.Remove(ContinuesCards[i, 0]);
                    TempCards.Remove(ContinuesCards[i, 1]);
                }
            }
        }
        //序列化对子
        List<byte> keys2 = new List<byte>(TempCards.Keys);
        // Values left with exactly two copies form pairs. After the first rule, any value still
        // left has one or two copies.
        foreach (byte key in keys2)
        {
            if (TempCards[key].Count == 2)
            {
                TempSameCards.Add(count, TempCards[key]);
                count++;
                //移除
                TempCards.Remove(key);
            }
        }
        //序列化剩余的牌
        keys = new List<byte>(TempCards.Keys);
        // Remaining single cards are packed into shared groups. The group index moves on once the
        // running total exceeds 4, so each packed group gets five cards before the next starts.
        // For example, seven singles give one group of five and one of two.
        int PackCount = 0;
        foreach (byte key in keys)
        {
            if (TempSameCards.ContainsKey(count))
            {
                TempSameCards[count].AddRange(TempCards[key]);
            }
            else
            {
                TempSameCards.Add(count, TempCards[key]);
            }
            PackCount = PackCount + TempCards[key].Count;
            if (PackCount > 4)
            {
                count++;
                PackCount = 0;
            }
            for (int i = 0; i < TempCards[key].Count; i++)
            {
                ArrayList temp = TempCards[key];
            }
        }
        //添加牌
        int loc = playerLoc;
        // Group keys run 0..n-1 without gaps, so the byte loop index doubles as the key. Group i
        // goes to child CardGroup_(i+1) under the scene object CardGroups<slot>, and each such
        // child must exist and hold a UIGrid child, or Find returns null and the chain throws.
        keys = new List<byte>(TempSameCards.Keys);
        int Temp2 = keys.Count;
        for (byte i = 0; i < Temp2; i++)
        {
            GameObject a = GameObject.Find("CardGroups" + loc).transform.FindChild("CardGroup_" + (i + 1)).gameObject;
            GameObject Target = a.transform.FindChild("UIGrid").gameObject;
            addCardPrefab(Target, TempSameCards[i], loc);
        }
    }

    /// <summary>
    /// 添加牌
    /// </summary>
    /// <param name="Target">目标GameObject.</param>
    /// <param name="list">牌值列表.</param>
    /// <param name="playLoc">玩家椅位.</param>
    private void addCardPrefab(GameObject Target, ArrayList list, int playLoc)
    {
        if (Target == null)
        {
            return;
        }
        if (playLoc == 0)
        {
            Target.transform.localPosition = new Vector3(0, 120, 0); 
        }
        else
        {
            if (playLoc == 1 || playLoc == 2)
            {
                Target.transform.localPosition = new Vector3(0, 100, 0);
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            byte index = (byte)list[i];
            GameObject card = ShowCardPanel(Target);
            card.GetComponent<Card>().Value = index;
            // With the collider off, NGUI delivers no clicks to the card, so replayed cards cannot
            // be played.
            card.GetComponent<BoxCollider>().enabled = false;
            // Repositions after each card added, then sets repositionNow so the grid lays out
            // again on its next update.
            Target.GetComponent<UIGrid>().Reposition();
            Target.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    /// <summary>
    /// Replays a meld made from the player's own hand. The group is drawn for cbProvideUser's slot,
    /// and up to four copies of the card are removed from that hand.
    /// </summary>
    private void MaoOperateResult(List<int[]> Content)
    {
        int[] cbOperateCode = Content[0];
        int[] cbOperateCard = Content[1];
        int[] cbProvideUser = Content[2];
        int LocPlayer = GetPlayerNumber(cbProvideUser[0]);
        AddOperateCardPrefabs(cbOperateCard[0], LocPlayer, 0, cbOperateCode[0]);
        //删牌
        int[] cbCards = new int[4];
        for (int i = 0; i < 4; i++)
        {
            cbCards[i] = cbOperateCard[0];
        }
        int LocPlayer2 = GetPlayerNumber(cbProvideUser[0]);
        // The copy made by ToArray matters: deleteCards returns the live hand list, which
        // AddHandCard clears before it reads data.
        int[] TempDatas = deleteCards(cbCards, LocPlayer2).ToArray();
        ClearHandCard(LocPlayer2);
        AddHandCard(TempDatas, LocPlayer2);
        //操作音效
        PlayOperateSound(cbOperateCode[0]);
    }

    /// <summary>
    /// 添加操作牌组.
    /// </summary>
    /// <param name="CardData">操作牌值.</param>
    /// <param name="OpUserLoc">操作玩家.</param>
    /// <param name="HuaCardCount">花牌数量.</param>
    /// <param name="OperateCode">操作类型.</param>
    private void AddOperateCardPrefabs(int CardData, int OpUserLoc,
        int HuaCardCount, int OperateCode)
    {
        GameObject Target = null;
        Target = OperateCard[OpUserLoc];
        if (Target == null)
        {
            return;
        }
        StartCoroutine(addOperate(Target, CardData, OperateCode, HuaCardCount));
        PlayOperatedAnim(OpUserLoc ,OperateCode);
    }

    /// <summary>
    /// 延时添加动作牌组.
    /// </summary>
    /// <returns>The operate.</returns>
    /// <param name="CardData">牌值.</param>
    /// <param name="cbOperateCode">动作编码.</param>
    IEnumerator addOperate(GameObject Parent, int CardData,
                            int OperateCode, int HuaCardCount)
    {
        yield return new WaitForSeconds(0.1f);

        byte index =
            GameLogic.SwitchValue2Index((byte)CardData);

        // For a FWIK_CANG operation, an existing FWEAVE_DUI group whose Value equals the raw card
        // value is destroyed first, so the new group replaces it.
        if((OperateCode & GameLogic.FWIK_CANG) != 0)
        {
            for (int i = 0; i < Parent.transform.childCount; ++i)
            {
                if (Parent.transform.GetChild(i).GetComponent<OperateAreaCardsView>().Kind
                    == GameLogic.FWEAVE_DUI
                    && Parent.transform.GetChild(i).GetComponent<OperateAreaCardsView>().Value
                    == CardData)
                {
                    NGUITools.Destroy(Parent.transform.GetChild(i).gameObject);
                }
            }
        }

        GameObject OperatePrefab
            = Resources.Load("Prefabs/UI/Game/OperateAreaCards") as GameObject;
        OperatePrefab = NGUITools.AddChild(Parent, OperatePrefab);
        Parent.GetComponent<UIGrid>().Reposition();
        Parent.GetComponent<UIGrid>().repositionNow = true;
        // code index huaCardCount
        OperatePrefab.GetComponent<OperateAreaCardsView>().Reset(OperateCode, index, HuaCardCount);
    }

    /// <summary>
    /// 播放操作动画
    /// </summary>
    /// <param name="chair"></param>
    /// <param name="opCode"></param>
    void PlayOperatedAnim(int chair, int opCode)
    {
        if (opCode == GameLogic.WIK_NULL)
        {
            return;
        }
        GameObject Parent = UserAnimLoc[chair];
        GameObject Tip = Resources.Load<GameObject>("Prefabs/UI/Common/CommonSprite");
        UIAtlas atlas = Resources.Load<UIAtlas>("Prefabs/Atlas/SDR");
        // The atlas and sprite name are set on the loaded prefab before cloning, so the clone
        // takes them. An opCode matching none of the cases keeps whatever sprite name the prefab
        // last had.
        UISprite sprite = Tip.GetComponent<UISprite>();
        sprite.atlas = atlas;
        if(opCode == GameLogic.WIK_DUI)
        {
            sprite.spriteName = "op_icon_dui";
        }
        if(opCode == GameLogic.FWEAVE_KAIMAO
            || opCode == GameLogic.FWEAVE_CANG
            || opCode == GameLogic.FWIK_SUNMAO)
        {
            sprite.spriteName = "op_icon_kaimao";
        }
        if(opCode == GameLogic.FWEAVE_CHI)
        { 
            sprite.spriteName = "op_icon_chi";
        }
        Tip = NGUITools.AddChild(Parent, Tip);
        // iTween scales the tip to 4x in local space over one second, then calls HideAnim on this
        // object by name with the tip as its argument.
        Hashtable ht = iTween.Hash(
            "scale", new Vector3(4f, 4f, 4f),
            "islocal", true,
            "time", 1f,
            "oncomplete", "HideAnim",
            "oncompletetarget", this.gameObject,
            "oncompleteparams", Tip
            );
        iTween.ScaleTo(Tip, ht);

    }

    /// <summary>
    /// The method iTween calls by name when a prompt animation ends; renaming it silently stops
    /// prompts from being removed.
    /// </summary>
    public void HideAnim(GameObject go)
    {
        NGUITools.Destroy(go);
    }

    /// <summary>
    /// Replays a draw during the opening phase: the card is added to the chair's hand, the
    /// remaining-card counter is updated, and the hand is redrawn. No animation is played.
    /// </summary>
    private void MaoCardSendCard(List<int[]> Content)
    {
        int[] ReplayPos = Content[0];
        int[] cbCardData = Content[1];
        int[] cbCardCount = Content[2];
        int LocPlayer = GetPlayerNumber(ReplayPos[0]);
        int[] TempData = addCard(cbCardData[0], LocPlayer).ToArray();
        MessageEvent.Instance.SendMessage
            ("Game_Event_UpData_CardCount", cbCardCount[0]);
        ClearHandCard(LocPlayer);
        AddHandCard(TempData, LocPlayer);
    }

    /// <summary>
    /// Replays a discard. One copy is removed from the hand, which is redrawn, and the card sound
    /// plays. A card object then moves from the slot's start point to its end point and is filed
    /// into the discard pile when the move finishes.
    /// </summary>
    private void UserOutCard(List<int[]> Content)
    {
        int[] ReplayPos = Content[0];
        int[] cbCardData = Content[1];
        int LocPlayer = GetPlayerNumber(ReplayPos[0]);
        int[] CardData = new int[1];
        CardData[0] = cbCardData[0];
        int[] TempArray = deleteCards(CardData, LocPlayer).ToArray();
        ClearHandCard(LocPlayer);
        AddHandCard(TempArray, LocPlayer);
        PlayCardSound((byte)cbCardData[0]);
        //添加出牌动画
        GameObject Card = ShowCardPanel(OutCardAnimStartLoc[LocPlayer]);
        Card.GetComponent<Card>().Value = (byte)cbCardData[0];
        // The order here ([card object, slot, value]) is the order OutCardAnimCallBack reads by
        // index.
        ArrayList param = new ArrayList();
        param.Add(Card);
        param.Add(LocPlayer);
        param.Add(cbCardData[0]);

        // The target is the end point's local position; the move is local, takes two seconds, and
        // then calls OutCardAnimCallBack.
        Vector3 from = OutCardAnimEndLoc[LocPlayer].transform.localPosition;
        Hashtable ht = iTween.Hash();
        ht.Add("position", from);
        ht.Add("islocal", true);
        ht.Add("time", 2f);
        ht.Add("oncomplete", "OutCardAnimCallBack");
        ht.Add("oncompletetarget", this.gameObject);
        ht.Add("oncompleteparams", param);
        iTween.MoveTo(Card, ht);
    }

    /// <summary>
    /// Destroys the moving card and places a fixed, non-clickable copy in the discard pile of the
    /// slot stored in the parameters.
    /// </summary>
    private void OutCardAnimCallBack(ArrayList lsit)
    {
        NGUITools.Destroy((GameObject)lsit[0]);

        AddOutCardPrefab((int)lsit[1], (int)lsit[2]);
    }

    /// <summary>
    /// 添加打出牌堆.
    /// </summary>
    /// <param name="OutCardPlay">出牌玩家.</param>
    /// <param name="data">牌值.</param>
    private void AddOutCardPrefab(int OutCardPlay, int data)
    {
        GameObject Card = ShowCardPanel(OutCardLoc[OutCardPlay]);
        Card.GetComponent<Card>().Value = (byte)data;
        Card.GetComponent<BoxCollider>().enabled = false;
        OutCardLoc[OutCardPlay].GetComponent<UIGrid>().repositionNow = true;
        OutCardLoc[OutCardPlay].GetComponent<UIGrid>().Reposition();
    }


    /// <summary>
    /// Replays a regular draw. It may show the win panel, adds the card to the hand, plays a grow
    /// animation, updates the remaining count, and may show a hidden-meld or ShunMao prompt
    /// according to cbOperateMask.
    /// </summary>
    private void SendCard(List<int[]> Content)
    {
        // The payload needs at least 13 entries; cbCenterCard is read from index 12, after the
        // fields at 6 to 11.
        int[] ReplayPos = Content[0];
        int[] cbCardData = Content[1];
        int[] cbOperateMask = Content[2];
        int[] cbUserCardData = Content[3];
  
        int[] cbCardCount = Content[4];
        int[] cbWeaveKind = Content[5];
        int[] cbCenterCard = Content[12];
        int[] cbLeftCardCount = Content[6];
        int[] wHuPoint = Content[7];
        int[] cbHuScore = Content[8];
        int[] cbGoldCard = Content[9];
        int[] YaKouCard = Content[10];
        int[] YaKouKind = Content[11];

        // A set FWIK_CHIHU bit shows the win details, flagged as a win on the drawn card.
        if ((cbOperateMask[0] & GameLogic.FWIK_CHIHU) != 0)
        {
            GetHuCardContent(wHuPoint[0], cbHuScore[0],
                            cbGoldCard[0], cbCardData[0], YaKouCard, YaKouKind, cbCenterCard, true);
        }
        int LocPlayer = GetPlayerNumber(ReplayPos[0]);

   
        int[] TempData = addCard(cbCardData[0], LocPlayer).ToArray();
        ClearHandCard(LocPlayer);
        AddHandCard(TempData, LocPlayer);

  
        //发牌动画
        GameObject Card = ShowCardPanel(SendCardAnimLoc[LocPlayer]);
        Card.GetComponent<Card>().Value = (byte)cbCardData[0];
        ArrayList param = new ArrayList();
        param.Add(cbCardData[0]);
        param.Add(LocPlayer);
        param.Add(Card);

        MessageEvent.Instance.SendMessage
            ("Game_Event_UpData_CardCount", cbLeftCardCount[0]);

        Hashtable ht = iTween.Hash("scale", new Vector3(2f, 2f, 2f),
                                   "islocal", true,
                                   "time", 1f,
                                   "oncomplete", "SendCardAnimCallBack",
                                   "oncompletetarget", this.gameObject,
                                   "oncompleteparams", param);
        iTween.ScaleTo(Card, ht);

  
        // When the FWIK_CANG bit is set, the hand after the draw is logged and the prompt panel is
        // shown with the drawn card.
        if ((cbOperateMask[0] & GameLogic.FWIK_CANG) != 0)
        {
            Debug.LogWarning("发牌的牌值可以藏牌：" + cbCardData[0]);
            //检查是否有藏的牌

            Dictionary<int, List<int>> testMap = new Dictionary<int, List<int>>();

            List<int> TempArralist = new List<int>();
            int LocPlayer2 = GetPlayerNumber(ReplayPos[0]);
            if (LocPlayer2 == 0)
            {
                TempArralist = User0CardValue;
            }
            else
            {
                if (LocPlayer2 == 1)
                {
                    TempArralist = User1CardValue;
                }
                else
                {
                    if (LocPlayer2 == 2)
                    {
                        TempArralist = User2CardValue;
                    }
                }
            }
            WriteLog("发牌后的牌值：", LocPlayer2);

            // Builds a map from each card value to all its copies in the current hand.
            for (int i = 0; i < TempArralist.Count; i++)
            {
                if (testMap.ContainsKey(TempArralist[i]))
                {
                    testMap[TempArralist[i]].Add(TempArralist[i]);
                }
                else
                {
                    testMap.Add(TempArralist[i],
                                new List<int>() { TempArralist[i] });
                }

            }
            AddOperateNotify(OperateAnimLoc[GetPlayerNumber(ReplayPos[0])], cbOperateMask[0], (byte)cbCardData[0]);
        }
 
        // A set FWIK_SUNMAO bit stores cbUserCardData[0] for a later ShunMaoOperateNotify and
        // shows the prompt with that card rather than the drawn card.
        if ((cbOperateMask[0] & GameLogic.FWIK_SUNMAO) != 0)
        {
            m_ShunMaoCard = cbUserCardData[0];
            AddOperateNotify(OperateAnimLoc[LocPlayer], cbOperateMask[0], (byte)cbUserCardData[0]);
        }
    }

    /// <summary>
    /// Called by iTween by name at the end of the draw animation; only the card object at index 2
    /// is used.
    /// </summary>
    private void SendCardAnimCallBack(ArrayList list)
    {
        NGUITools.Destroy((GameObject)list[2]);
    }

    /// <summary>
    /// Replays a meld resolved at the table. It updates the operator's hand and groups, plays the
    /// prompt and sound, and, for codes other than FWIK_NULL and FWIK_CANG, later removes the
    /// newest card from a discard pile.
    /// </summary>
    private void OperateResult(List<int[]> Content)
    {
        int[] cbOperateCode = Content[0];
        int[] cbOperateUser = Content[1];
        int[] cbOperateCard = Content[2];
        int[] cbProvideCard = Content[3];
        int OperoteUserLoc = GetPlayerNumber(cbOperateUser[0]);
        AddOperateCard(cbOperateCode[0], cbProvideCard[0], OperoteUserLoc);
        PlayOperatedAnim(OperoteUserLoc, cbOperateCode[0]);
        PlayOperateSound(cbOperateCode[0]);
        //删除操作者出的牌
        if (cbOperateCode[0] != GameLogic.FWIK_NULL && cbOperateCode[0] != GameLogic.FWIK_CANG)
        {
            // The slot is found by passing cbOperateCard[0] through the seat table; that slot's
            // discard pile loses its last card after 1.8 seconds.
            StartCoroutine(DeleteOperateCard(GetPlayerNumber(cbOperateCard[0])));
        }
    }


    /// <summary>
    /// 添加操作牌组.
    /// </summary>
    /// <param name="code">操作类型编码.</param>
    /// <param name="Card">牌值.</param>
    /// <param name="OperateUser">操作玩家.</param>
    private void AddOperateCard(int code, int Card, int OperateUser)
    {
        int[] cbCards = null;
        if (code == GameLogic.FWEAVE_DUI)
        {
            cbCards = new int[2];
            cbCards[0] = Card;
            cbCards[1] = Card;
        }
        else
        {
            if (code == GameLogic.FWEAVE_CANG)
            {
                cbCards = new int[4];
                for (int i = 0; i < 4; i++)
                {
                    cbCards[i] = Card;
                }
            }
            else
            {
                if (code == GameLogic.FWIK_KAIMAO || code == GameLogic.FWIK_SUNMAO)
                {
                    cbCards = new int[3];
                    for (int i = 0; i < 3; i++)
                    {
                        cbCards[i] = Card;
                    }
                }
                else
                {
                    // For a FWEAVE_CHI meld, the two removed cards are the other members of the
                    // 16-apart set. For example Card 5 gives 21 and 37, Card 37 gives 21 and 5,
                    // and Card 21 gives 5 and 37.
                    if (code == GameLogic.FWEAVE_CHI)
                    {
                        cbCards = new int[2];
                        if (Card < 16)
                        {
                            cbCards[0] = Card + 16;
                            cbCards[1] = Card + 32;
                        }
                        else
                        {
                            if (Card > 32)
                            {
                                cbCards[0] = Card - 16;
                                cbCards[1] = Card - 32;
                            }
                            else
                            {
                                cbCards[0] = Card - 16;
                                cbCards[1] = Card + 16;
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
        int[] TempArray = deleteCards(cbCards, OperateUser).ToArray();
  
        ClearHandCard(OperateUser);
        AddHandCard(TempArray, OperateUser);
        // Unlike AddOperateCardPrefabs this plays no prompt here; OperateResult calls
        // PlayOperatedAnim itself.
        StartCoroutine(addOperate(OperateCard[OperateUser], Card, code, 0));
 
    }


    /// <summary>
    /// Shows the end panel with three score lines and either the winning card with its count or the
    /// label 黄牌, then announces the round end after a delay.
    /// </summary>
    private void GameEnd(List<int[]> Content)
    {
        int[] User0GameScore = Content[0];
  
        int[] User1GameScore = Content[1];
      
        int[] User2GameScore = Content[2];

        int[] cbHuCard = Content[3];
       
        int[] cbReserved1 = Content[4];
       
        int[] cbReserved2 = Content[5];

        int[] cbHuFlag = Content[6];
        int[] cbHuCount = Content[7];

        GameEndPanel.SetActive(true);
        // Names come from UserName by chair, and a line with a positive score is wrapped in an
        // NGUI color tag. For example a score of 12 shows the tagged line, while 0 or -12 shows
        // plain text.
        GameEndPanel.transform.FindChild("User0Score").transform.GetComponent<UILabel>().text
            = (User0GameScore[0] <= 0 ? "玩家：" + UserName[0] + " 分数：" + User0GameScore[0] :
            "[BF5B5BFF]玩家：" + UserName[0] + " 分数：" + User0GameScore[0] + "[-]");

        GameEndPanel.transform.FindChild("User1Score").transform.GetComponent<UILabel>().text
            = (User1GameScore[0] <= 0 ? "玩家：" + UserName[1] + " 分数：" + User1GameScore[0] :
            "[BF5B5BFF]玩家：" + UserName[1] + " 分数：" + User1GameScore[0] + "[-]");
        GameEndPanel.transform.FindChild("User2Score").transform.GetComponent<UILabel>().text
            = (User2GameScore[0] <= 0 ? "玩家：" + UserName[2] + " 分数：" + User2GameScore[0] :
              "[BF5B5BFF]玩家：" + UserName[2] + " 分数：" + User2GameScore[0] + "[-]");

        // Any flag other than 65535 shows the winning card and cbHuCount; exactly 65535 hides the
        // card and shows 黄牌.
        if (cbHuFlag[0] != 65535)
        {
            GameEndPanel.transform.FindChild("HuCard").gameObject.SetActive(true);
            GameEndPanel.transform.FindChild("HuCard").transform.FindChild("CardData").GetComponent<Card>().Value
            = (byte)cbHuCard[0];
            GameEndPanel.transform.FindChild("GameEndTitle").GetComponent<UILabel>().text = "胡数：" + cbHuCount[0];
        }
        else
        {
            GameEndPanel.transform.FindChild("HuCard").gameObject.SetActive(false);
            GameEndPanel.transform.FindChild("GameEndTitle").GetComponent<UILabel>().text = "黄牌";
        }
        StartCoroutine(SendGameEndMsg());
    }


    /// <summary>
    /// Delays Game_Event_Round_End by 1.2 seconds after the end panel appears.
    /// </summary>
    IEnumerator SendGameEndMsg()
    {
        yield return new WaitForSeconds(1.2f);
        MessageEvent.Instance.SendMessage("Game_Event_Round_End", null);
    }

    /// <summary>
    /// Sends each chair's running total as [screen slot, score], one message per chair in chair
    /// order.
    /// </summary>
    private void getTotleContent(List<int[]> Content)
    {
        int[] lTotalGameScore = Content[0];
        int[] lTotalGameScore2 = Content[1];
        int[] lTotalGameScore3 = Content[2];

        int Loc1 = GetPlayerNumber(0);
        int Loc2 = GetPlayerNumber(1);
        int Loc3 = GetPlayerNumber(2);

        ArrayList list = new ArrayList();
        list.Add(Loc1);
        list.Add(lTotalGameScore[0]);
        ArrayList list2 = new ArrayList();
        list2.Add(Loc2);
        list2.Add(lTotalGameScore2[0]);
        ArrayList list3 = new ArrayList();
        list3.Add(Loc3);
        list3.Add(lTotalGameScore3[0]);
        MessageEvent.Instance.SendMessage("Play_Back_User1_Score", list);
        MessageEvent.Instance.SendMessage("Play_Back_User2_Score", list2);
        MessageEvent.Instance.SendMessage("Play_Back_User3_Score", list3);
    }

    /// <summary>
    /// Builds the dismissal notice from the requester's name; ReplayPos[0] indexes UserName
    /// directly, so it must be 0..2.
    /// </summary>
    private void DissGame(List<int[]> Content)
    {
        int[] ReplayPos = Content[0];
        string str = "玩家：[" + UserName[ReplayPos[0]] + "]申请解散了房间";
        MessageEvent.Instance.SendMessage("Game_Event_DisGame", str);
    }

    /// <summary>
    /// Replays the options a player was offered. A win option shows the win panel; otherwise the
    /// option panel appears briefly at the player's slot.
    /// </summary>
    private void OperateNotify(List<int[]> Content)
    {
        int[] ReplayPos = Content[0];
        int[] cbActionMask = Content[1];
        int[] cbUserCardData = Content[2];
        int[] cbHupoint = Content[3];
        int[] cbHuScore = Content[4];
        int[] cbGoldCB = Content[5];
        int[] cbYakouCard = Content[6];
        int[] cbYaKouKind = Content[7];
        int[] cbCenterCard = Content[8];
        int LocPlayer = GetPlayerNumber(ReplayPos[0]);

        if ((cbActionMask[0] & GameLogic.FWIK_CHIHU) != 0)
        {
            GetHuCardContent(cbHupoint[0], cbHuScore[0],
                            cbGoldCB[0], cbUserCardData[0], cbYakouCard, cbYaKouKind, cbCenterCard);
        }
        else
        {
            AddOperateNotify(OperateAnimLoc[LocPlayer], cbActionMask[0], (byte)cbUserCardData[0]);
        }
    }
    /// <summary>
    /// Instantiates a read-only OperatePanel under Parent, hides its close button, disables its
    /// collider, and shows the action mask with one card. All children of Parent are cleared one
    /// second later.
    /// </summary>
    private void AddOperateNotify(GameObject Parent, int cbActionMask, byte cbActionCard)
    {
        if (Parent == null)
        {
            return;
        }
        GameObject OperatePrefab = Resources.Load("Prefabs/UI/Game/OperatePanel") as GameObject;
        OperatePrefab = NGUITools.AddChild(Parent, OperatePrefab);
        Parent.GetComponent<UIGrid>().Reposition();
        Parent.GetComponent<UIGrid>().repositionNow = true;
        Transform OperatorGrid = OperatePrefab.transform.FindChild("Warp");
        OperatorGrid.transform.localPosition = new Vector3(0, 0, 0);
        OperatorGrid.FindChild("Grid").FindChild("BtnClose").gameObject.SetActive(false);
        OperatePrefab.GetComponent<BoxCollider>().enabled = false;
        //设置选项
        OperatePrefab.GetComponent<OperatePanelView>().SetOperateCardGroup(
                 cbActionMask, cbActionCard,
                 0,
                 0,
                 0,
                 false);
       
        StartCoroutine(DeleteOperateNotifyPanel(Parent));
    }
   
    /// <summary>
    /// Waits one second, then destroys Parent's children from index 0 until none remain, including
    /// panels added by other calls during that second.
    /// </summary>
    IEnumerator DeleteOperateNotifyPanel(GameObject Parent)
    {
        yield return new WaitForSeconds(1.0f);
        while (Parent.transform.childCount > 0)
        {
            NGUITools.Destroy(Parent.transform.GetChild(0));
        }
    }

    /// <summary>
    /// 设置胡牌信息
    /// </summary>
    /// <param name="HuPoint">番数.</param>
    /// <param name="HuScore">胡牌数.</param>
    /// <param name="GoldCard">金牌.</param>
    /// <param name="HuCard">胡牌.</param>
    /// <param name="isSendCard">是否是发牌胡牌.</param>
    private void GetHuCardContent(int HuPoint, int HuScore,
                                  int GoldCard, int HuCard, int[] YaKou, int[] WeaveKind, int[] CenterCard, bool isSendCard = false)
    {
 
        // The fixed sizes set the input limits: YaKou may have at most 2 entries, and WeaveKind
        // and CenterCard at most 6, or the copies throw IndexOutOfRangeException.
        CmdFls.tagHuCardItem HuCardItem = new CmdFls.tagHuCardItem();
        HuCardItem.cbYaKou = new byte[2];
        HuCardItem.cbWeaveKind = new byte[6];
        HuCardItem.cbCenterCard = new byte[6];
        for (int i = 0; i < YaKou.Length; i++)
        {
            // Remaps by range: values up to 7 add 1, values 8 to 15 add 9, and values 16 or higher
            // add 17. For example 3 becomes 4, 10 becomes 19, and 16 becomes 33.
            if (YaKou[i] <= 7)
            {
                YaKou[i] = (byte)(YaKou[i] + 1);
            }
            else
            {
                if (YaKou[i] >= 16)
                {
                    YaKou[i] = (byte)(YaKou[i] + 17);
                }
                else
                {
                    YaKou[i] = (byte)(YaKou[i] + 9);
                }
            }
            HuCardItem.cbYaKou[i] = (byte)YaKou[i];
        }
        for (int i = 0; i < WeaveKind.Length; i++)
        {
            HuCardItem.cbWeaveKind[i] = (byte)WeaveKind[i];
        }
        for (int i = 0; i < CenterCard.Length; i++)
        {
            if (CenterCard[i] <= 7)
            {
                CenterCard[i] = (byte)(CenterCard[i] + 1);
            }
            else
            {
                if (CenterCard[i] >= 16)
                {
                    CenterCard[i] = (byte)(CenterCard[i] + 17);
                }
                else
                {
                    CenterCard[i] = (byte)(CenterCard[i] + 9);
                }
            }
            HuCardItem.cbCenterCard[i] = (byte)CenterCard[i];
        }
        // These are narrowed to byte, so values above 255 wrap.
        HuCardItem.wHuPoint = (byte)HuPoint;
        HuCardItem.cbHuScore = (byte)HuScore;
        HuCardItem.cbGoldCard = (byte)GoldCard;
        GameObject HuObj = ShowHuOperatePanel();
        HuObj.GetComponent<HuOperatePanelView>().FLSSet(HuCardItem, (byte)HuCard, isSendCard, true);
       
        StartCoroutine(DeleteHuCardPanel());
    }

    /// <summary>
    /// 显示胡牌
    /// </summary>
    /// <returns>The hu operate panel.</returns>
    private GameObject ShowHuOperatePanel()
    {
        GameObject Target = (GameObject)Resources.Load("Prefabs/UI/Game/HuOperatePanel");
        Target = NGUITools.AddChild(GameObject.Find("UI Root"), Target);
        Target.transform.FindChild("BtnClose").GetComponent<BoxCollider>().enabled = false;
        return Target;
    }

    /// <summary>
    /// 删除胡牌
    /// </summary>
    /// <returns>The hu card panel.</returns>
    IEnumerator DeleteHuCardPanel()
    {
        yield return new WaitForSeconds(2.0f);
        if (GameObject.Find("HuOperatePanel(Clone)")!=null)
        {
            NGUITools.Destroy(GameObject.Find("HuOperatePanel(Clone)"));
        }
    }

    /// <summary>
    /// Replays the win option after a ShunMao draw, using the card stored by SendCard and a gold
    /// card of 0. Notices without the FWIK_CHIHU bit show nothing.
    /// </summary>
    private void ShunMaoOperateNotify(List<int[]> Content)
    {
        int[] ReplayPos = Content[0];
        int[] cbActionMask = Content[1];
        int[] cbUserCardData = Content[2];
        int[] cbHuPoint = Content[3];
        int[] cbHuScore = Content[4];
        int[] cbGoldCard = Content[5];
        int[] cbYaKou = Content[6];
        int[] cbYaKouKind = Content[7];
        int[] cbCenterCard = Content[8];
      

        if ((cbActionMask[0] & GameLogic.FWIK_CHIHU) != 0)
        {
            GetHuCardContent(cbHuPoint[0], cbHuScore[0],
                             0,
                             m_ShunMaoCard,
                             cbYaKou,
                             cbYaKouKind,
                             cbCenterCard,
                             true);
        }
    }

    /// <summary>
    /// Switches the stored mode string, saves the revealed card under GoldCard, and shows it on
    /// FanJingObject. Content[1] holds the card and Content[0] is not used.
    /// </summary>
    private void FanJinOperateNotify(List<int[]> Content)
    {
        int[] GoldCard = Content[1];
        int[] bUserFanJin = Content[0];
        int[] cbZhuangFanCard = Content[2];
        PlayerPrefs.SetString("FLSGameType", "当阳翻精");
        PlayerPrefs.SetInt("GoldCard", GoldCard[0]);
        FanJingObject.SetActive(true);
        FanJingObject.GetComponent<Card>().Value = (byte)GoldCard[0];
    }

    /// <summary>
    /// 胡牌通知
    /// </summary>
    /// <param name="Content">Content.</param>
    private void OnHuNotify(List<int[]> Content)
    {
   
        ArrayList list = new ArrayList();
        // For example scores 6, -3, -3 and card 25 give score items at all three slots, but only
        // chair 0's slot gets the win button and card 25.
        for (int i = 0; i < 4; i++)
        {
            int[] huscore = Content[i];
            list.Add(huscore[0]);
        }
        //显示胡牌分数
        MessageEvent.Instance.SendMessage("Game_Event_HuNotify", list);
        for (int i = 0; i < 3; i++)
        {//输赢分数
            if ((int)list[i] != 0)
            {
                GameObject score = Resources.Load("Prefabs/UI/Game/SDZ/sdzHuItem") as GameObject;
                // GetPlayerNumber(i) turns the chair index into the slot, so items appear beside
                // the right seat.
                score = NGUITools.AddChild(OperateAnimLoc[GetPlayerNumber(i)], score);
                score.GetComponent<sdzHuItem>().SetSdzScore((int)list[i]);
            } //显示胡牌牌值
             
            if ((int)list[i] > 0)
            {
                int LocPlayer = GetPlayerNumber(i);
                UserBtnHuCard[LocPlayer].SetActive(true);
                GameObject MeHuCard = ShowCardPanel(UserHuCard[LocPlayer]);
                int cbHuCard = (int)list[3];
                MeHuCard.GetComponent<Card>().Value = (byte)cbHuCard;

                UserHuCard[LocPlayer].GetComponent<UIGrid>().Reposition();
            }
        }
    }
    /// <summary>
    /// 点击显示我的胡牌信息
    /// </summary>
    /// <param name="btn">Btn.</param>
    private void UserHuBtn0OnClick(GameObject btn)
    {
        Debug.LogWarning("-----------0:" + UserHuCard[0].activeSelf);
        UserHuCardPanel[0].SetActive(!UserHuCardPanel[0].activeSelf);
    }
    private void UserHuBtn1OnClick(GameObject btn)
    {
        UserHuCardPanel[1].SetActive(!UserHuCardPanel[1].activeSelf);
    }
    private void UserHuBtn2OnClick(GameObject btn)
    {
        UserHuCardPanel[2].SetActive(!UserHuCardPanel[2].activeSelf);
    }

    /// <summary>
    /// Waits 1.8 seconds, then destroys the last card in the slot's discard pile; an empty pile is
    /// left as it is.
    /// </summary>
    IEnumerator DeleteOperateCard(int ProviderUser)
    {
        yield return new WaitForSeconds(1.8f);
        int CardCount = OutCardLoc[ProviderUser].transform.childCount;
        if (CardCount > 0)
        {
            NGUITools.Destroy(OutCardLoc[ProviderUser].transform.GetChild(CardCount - 1));
        }
    }

    /// <summary>
    /// The sound path is the folder plus the card's number, so card 17 plays Card/FLS/Girl/17.
    /// </summary>
    private void PlayCardSound(byte index)
    {
        string soundName = "Card/FLS/Girl/";
        soundName = soundName + index;
        SoundManager.Instance.PlaySound(soundName);
    }

    /// <summary>
    /// Appends a suffix per operation. A code matching none of the cases plays the bare folder path
    /// Table/Girl/.
    /// </summary>
    private void PlayOperateSound(int op)
    {
        string soundName = "Table/Girl/";
        if (op == GameLogic.WIK_DUI)
        {
            soundName = soundName + "flsdui";
        }
        if (op == GameLogic.FWEAVE_KAIMAO || op == GameLogic.FWEAVE_CANG)
        {
            soundName = soundName + "mao";
        }
        if (op == GameLogic.FWEAVE_CHI)
        {
            soundName = soundName + "chi";
        }
        SoundManager.Instance.PlaySound(soundName);
    }
    /// <summary>
    /// 显示出牌展示框.
    /// </summary>
    /// <returns>作用对象.</returns>
    /// <param name="Parent">作用节点.</param>
    private GameObject ShowCardPanel(GameObject Parent)
    {
        GameObject Card = Resources.Load("Prefabs/UI/Game/Card") as GameObject;
        Card = NGUITools.AddChild(Parent, Card);
        return Card;
    }

    /// <summary>
    /// 添加牌.
    /// </summary>
    /// <returns>新增牌.</returns>
    /// <param name="card">手牌.</param>
    /// <param name="PlayLoc">本家座椅.</param>
    private List<int> addCard(int card, int PlayLoc)
    {
        List<int> TempArray = new List<int>();
        switch (PlayLoc)
        {
            case 0:
                TempArray = User0CardValue;
                break;
            case 1:
                TempArray = User1CardValue;
                break;
            case 2:
                TempArray = User2CardValue;
                break;
        }
        TempArray.Add(card);
        return TempArray;
    }

    /// <summary>
    /// 删除牌.
    /// </summary>
    /// <param name="deletecards">需要删除的牌组.</param>
    /// <param name="PlayLoc">本家座椅.</param>
    public List<int> deleteCards(int[] deletecards, int PlayLoc)
    {
        List<int> TempArray = new List<int>();
        switch (PlayLoc)
        {
            case 0:
                TempArray = User0CardValue;
                break;
            case 1:
                TempArray = User1CardValue;
                break;
            case 2:
                TempArray = User2CardValue;
                break;
        }
        for (int i = 0; i < deletecards.Length; i++)
        {
            if (TempArray.Contains(deletecards[i]))
            {
                TempArray.Remove(deletecards[i]);
            }
        }
        return TempArray;
    }

    /// <summary>
    /// 座椅相对位置转换.
    /// </summary>
    /// <returns>本家座椅.</returns>
    /// <param name="Chair">座椅.</param>
    private int GetPlayerNumber(int Chair)
    {
        return PlayerNumberMap[m_MeChair, Chair];
    }

    /// <summary>
    /// 写入日志.
    /// </summary>
    /// <param name="Title">标题.</param>
    /// <param name="Loc">座椅.</param>
    private void WriteLog(string Title, int Loc)
    {
        string temp = Title;
        if (Loc == 0)
        {
            for (int i = 0; i < User0CardValue.Count; i++)
            {
                temp = temp + User0CardValue[i] + " , ";
            }
            temp = temp + "Count:" + User0CardValue.Count;
            Debug.LogWarning(temp);
        }
        if (Loc == 1)
        {
            for (int i = 0; i < User1CardValue.Count; i++)
            {
                temp = temp + User1CardValue[i] + " , ";
            }
            temp = temp + "Count:" + User1CardValue.Count;
            Debug.LogWarning(temp);
        }
        if (Loc == 2)
        {
            for (int i = 0; i < User2CardValue.Count; i++)
            {
                temp = temp + User2CardValue[i] + " , ";
            }
            temp = temp + "Count:" + User2CardValue.Count;
            Debug.LogWarning(temp);
        }
    }

    /// <summary>
    /// 移除玩家的手牌.
    /// </summary>
    /// <param name="Player">玩家.</param>
    private void ClearHandCard(int Player)
    {
        GameObject Temp = UserHandCards[Player];

        for (int i = 0; i < Temp.transform.childCount; i++)
        {
            GameObject Grid =
                Temp.transform.GetChild(i).FindChild("UIGrid").gameObject;
            while (Grid.transform.childCount != 0)
            {
                NGUITools.Destroy(Grid.transform.GetChild(0));
            }
        }
    }

    /// <summary>
    /// 清理场景.
    /// </summary>
    private void ClearData()
    {
        User0CardValue.Clear();
        User1CardValue.Clear();
        User2CardValue.Clear();

        GameEndPanel.SetActive(false);
        FanJingObject.SetActive(false);
        isSanShiYiHu = false;
        for (int i = 0; i < 3; i++)
        {
            ClearHandCard(i);
            while (OutCardLoc[i].transform.childCount != 0)
            {
                NGUITools.Destroy(OutCardLoc[i].transform.GetChild(0));
            }
            while(OperateCard[i].transform.childCount !=0)
            {
                NGUITools.Destroy(OperateCard[i].transform.GetChild(0));
            }
            while (UserHuCard[i].transform.childCount != 0)
            {
                NGUITools.Destroy(UserHuCard[i].transform.GetChild(0));
            }
            UserBtnHuCard[i].SetActive(false);
        }


        
    }
}
