/*
 * Holds the client's per-game state for one seat: the local hand as raw card values, the LZ
 * substitution slots, the SiCang and WuCang index lists, and per-chair weave combinations keyed by
 * center card. Hand analysis runs through CardsIndex, which rebuilds an index-to-count map from
 * UserCards on every read; CardCount, ResetLaiZi, AnalyzeSiCang and AnalyzeWuCang all consume it.
 * GetUnUseLZ calls ResetLaiZi first, so it rewrites LZReplace before counting, and the analyzers
 * that call it see the released slots. ResetWeaveCards must run before weave lookups, because the
 * field initializer leaves all eight per-chair slots null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CMD_WeaveItem = CmdHuapai.CMD_WeaveItem;

public class GameData {
    /// <summary>
    /// Starting value of TableCardCount before any call to its setter.
    /// </summary>
    public const int CARD_COUNT = 110;

    private uint m_RoomID;
    public uint m_Identifier;
    /// <summary>
    /// AnalyzeGanTa and IsGanTa use this to index WeaveCards, so it must be set to a chair within
    /// the eight weave slots before they run.
    /// </summary>
    public int meChairID = 65535;
    /// <summary>
    /// GetTablePlayers reads the table ID through DataManager.Instance.GameData.meTableID, not
    /// through this field on its own instance.
    /// </summary>
    public int meTableID = 65535;
    public bool m_IsAreadyHu = false;

    private GameObject m_CurrentOutCard;

    private int m_GameStatus;
    private int m_BankerUser;
    private int m_TableCardCount = CARD_COUNT;
    private long m_CellScore;
    //台子上的人：用于初始化好友准备面板的时候，防止在TablePlayerInfo中有别的卓的玩家信息（官方bug）
    private TablePlayer[] m_TablePlayers;
    /// <summary>
    /// Holds three entries unless the GamePlayers setter swaps in another array.
    /// </summary>
    private TablePlayer[] m_GamePlayers = new TablePlayer[3];
    private byte m_ActionMask;
    private byte m_ActionCard;

    private ushort m_ActionResumeUser = 65535;

    /// <summary>
    /// Raw card values of the local hand. CardsIndex skips 0x00 entries, but GetLZCount and
    /// GetHuaCardCount iterate over every entry.
    /// </summary>
    private List<byte> m_UserCards = new List<byte>();

    private int m_LZCount;
    /// <summary>
    /// One slot per LZ card. GetUnUseLZ counts the slots that hold 0xff, and GetLaiZiReplcaeCount
    /// matches any other value as a card index.
    /// </summary>
    private byte[] m_LZReplace;

    /// <summary>
    /// Card indexes already recorded for WuCang here and for SiCang in the next field. The
    /// analyzers leave out indexes found in these lists, and ResetLaiZi frees LZ slots that point
    /// at them.
    /// </summary>
    private List<byte> m_WuCangIndex = new List<byte>();
    private List<byte> m_SiCangIndex = new List<byte>();
    public byte[] m_HuCount = new byte[3];
    public byte[] m_HuCard = new byte[36];


    /// <summary>
    /// Eight per-chair maps keyed by cbCenterCard. The initializer creates only the array, so every
    /// slot stays null until ResetWeaveCards fills it.
    /// </summary>
    private Dictionary<byte, CMD_WeaveItem>[] m_WeaveCards =
        new Dictionary<byte, CMD_WeaveItem>[8];

    private Dictionary<byte, WareaItem>[] m_PlayerWareaItem;
    // 显示玩家Status
    private bool m_UseStatusExit = true;
    public GameData() { }

    public uint RoomID
    {
        get { return m_RoomID; }
        set { m_RoomID = value; }
    }

    public GameObject CurrentOutCard
    {
        get { return m_CurrentOutCard; }
        set { m_CurrentOutCard = value; }
    }

    public int TableCardCount
    {
        get { return m_TableCardCount; }
        set
        {
            // Every assignment broadcasts Game_Event_Game_Card_Decr with the new count, increases
            // included. It goes through MessageEvent.Instance, which is null until a MessageEvent
            // component has run Awake.
            this.m_TableCardCount = value;
            MessageEvent.Instance.SendMessage("Game_Event_Game_Card_Decr", m_TableCardCount);
        }
    }

    public int GameStatus
    {
        get { return m_GameStatus; }
        // Each change is logged as a warning before it is stored.
        set { Debug.LogWarning("修改gamestatu = " + value);
            this.m_GameStatus = value;
        }
    }

    public int BankerUser
    {
        get { return m_BankerUser; }
        set { this.m_BankerUser = value; }
    }

    public long CellScore
    {
        get { return m_CellScore; }
        set { m_CellScore = value; }
    }
    //台子上的人：用于初始化好友准备面板的时候，防止在TablePlayerInfo中有别的卓的玩家信息（官方bug）
    public TablePlayer[] TablePlayers
    {
        get { return m_TablePlayers; }
        set { m_TablePlayers = value; }
    }

    public TablePlayer[] GamePlayers
    {
        get { return m_GamePlayers; }
        set { this.m_GamePlayers = value; }
    }

    public byte ActionMask
    {
        get { return m_ActionMask; }
        set { this.m_ActionMask = value; }
    }

    public byte ActionCard
    {
        get { return m_ActionCard; }
        set { this.m_ActionCard = value; }
    }

    public ushort ActionResumeUser
    {
        get { return m_ActionResumeUser; }
        set { this.m_ActionResumeUser = value; }
    }

    public List<byte> UserCards
    {
        get { return m_UserCards; }
        set { this.m_UserCards = value; }
    }

    public int LZCount
    {
        // Recounted from UserCards by GetLZCount on every read.
        get { return GetLZCount(); }
    }

    public byte[] LZReplace
    {
        get { return m_LZReplace; }
        set { this.m_LZReplace = value; }
    }

    public void InitLZReplace()
    {
        // The LZ loops read LZReplace[0] to LZReplace[LZCount-1], so this two-slot array covers a
        // hand with at most two LZ cards.
        m_LZReplace = new byte[] { 0xff, 0xff };
    }

    private int GetLZCount()
    {
        // Counts raw values equal to 0x31. For example, a hand {0x31, 0x05, 0x31} gives 2.
        byte[] cards = m_UserCards.ToArray();
        int count = 0;
        foreach (byte item in cards)
        {
            if (item == 0x31) count++;
        }
        return count;
    }

    /// <summary>
    /// 获取未使用的赖子个数
    /// </summary> 
    /// <returns></returns>
    public int GetUnUseLZ()
    {
        if (LZCount == 0)
        {
            return 0;
        }

        //释放已经用于开门子而造成的多余的替代
        ResetLaiZi();

        // Counts the slots left at 0xff after ResetLaiZi. With LZCount 2 and LZReplace {0xff, 4},
        // the result is 1, or 2 if the reset also freed slot 1.
        int usedLZCount = 0;

        for (int i = 0; i < LZCount; i++)
        {
            if (LZReplace[i] == 255)
                usedLZCount++;
        }

        return usedLZCount;
    }

    /// <summary>
    /// 重设赖子替代情况
    /// </summary>
    public void ResetLaiZi()
    {
        if (LZCount == 0)
        {
            return;
        }

        // Read once for the whole loop, so both tests below see one snapshot of the hand.
        Dictionary<byte, int> cardsIndex = CardsIndex;
        for (int i = 0; i < LZCount; i++)
        {
            if (LZReplace[i] != 255)
            {
                byte index = LZReplace[i];
                // Frees a slot whose index is already in SiCang with four real cards in hand, or
                // in WuCang with five. For example, LZReplace {4, 0xff} becomes {0xff, 0xff} when
                // index 4 is in SiCangIndex and the hand holds four cards of index 4.
                if (SiCangIndex.Contains(index) && cardsIndex[index] >= 4)
                {
                    LZReplace[i] = 255;
                }

                if (WuCangIndex.Contains(index) && cardsIndex[index] == 5)
                {
                    LZReplace[i] = 255;
                }
            }
        }
    }

    /// <summary>
    /// 某张牌被赖子替代的个数
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetLaiZiReplcaeCount(byte index)
    {
        if (LZCount == 0)
        {
            return 0;
        }

        int replacecount = 0;
        // Counts the slots naming this index. For example, LZCount 2 and LZReplace {6, 6} give 2
        // for index 6 and 0 for index 4.
        for (int i = 0; i < LZCount; i++)
        {
            if (LZReplace[i] == index)
            {
                replacecount++;
            }
        }
        return replacecount;
    }

    public int CardCount(byte index)
    {
        Dictionary<byte, int> cardsIndex = CardsIndex;

        // An index absent from the hand counts as zero instead of throwing.
        if (cardsIndex.ContainsKey(index))
        {
            return cardsIndex[index];
        }
        else
        {
            return 0;
        }
    }

    public Dictionary<byte, int> CardsIndex
    {
        get
        {
            // Builds a fresh map on each access, so callers may change it without touching the
            // hand. Each access also writes two log lines.
            Dictionary<byte, int> dic = new Dictionary<byte, int>();
            foreach (byte value in UserCards)
            {
                // Zero values are skipped, so they never reach SwitchValue2Index or the counts.
                if (value == 0x00)
                    continue;
                // Different raw values that map to one index are counted together under that
                // index.
                byte index = GameLogic.SwitchValue2Index(value);
                if (dic.ContainsKey(index))
                {
                    dic[index]++;
                }
                else
                {
                    dic.Add(index, 1);
                }
            }

            Log4netHelper.GetLogger().WriteLog("UserCards : " + Utils.Array2String(UserCards.ToArray()));
            Log4netHelper.GetLogger().WriteLog("CardsIndex : index=" + Utils.Array2String(dic.Keys.ToArray()) + " count=" + Utils.Array2String(dic.Values.ToArray()));
            return dic;
        }
    }

    public List<byte> WuCangIndex
    {
        get { return m_WuCangIndex; }
        set { m_WuCangIndex = value; }
    }

    public List<byte> SiCangIndex
    {
        get { return m_SiCangIndex; }
        set { m_SiCangIndex = value; }
    }

    /// <summary>
    /// 手牌对应的某个index有没有被同样的牌开四个
    /// </summary>
    /// <returns></returns>
    public List<byte[]> AnalyzeSiCang()
    {
        Log4netHelper.GetLogger().WriteLog("---AnalyzeSiCang---");

        Dictionary<byte, int> dic = CardsIndex;

        // Key snapshot shared by all three passes below.
        List<byte> keysList = new List<byte>(dic.Keys);
        List<byte[]> ret = new List<byte[]>();
        foreach (byte index in keysList)
        {
            // Pass 1: four or more real cards of an index that is in neither list yields {index,
            // 0}.
            if (dic[index] >= 4 && !m_SiCangIndex.Contains(index) && !m_WuCangIndex.Contains(index))
            {
                ret.Add(new byte[] { index, 0 });
            }
        }

        // Pass 2 runs only in SDRSBG and only for indexes 2, 4 and 6. Unused LZ cards make up the
        // shortfall, and the second byte is the number of LZ cards spent. For example, three of
        // index 4 with two unused LZ gives {4,1} and {4,2}, while two of index 4 with two unused
        // LZ gives only {4,2}.
        if (Global.CurGameType == GameType.SDRSBG)
        {
            // This call runs ResetLaiZi, which rewrites LZReplace before the count is taken.
            int unUseLZCount = GetUnUseLZ();
            Log4netHelper.GetLogger().WriteLog("SiCang unUseLZCount:" + unUseLZCount);
            foreach (byte index in keysList)
            {
                if (index == 2 || index == 4 || index == 6)
                {
                    if (dic[index] + unUseLZCount >= 4 && !SiCangIndex.Contains(index) && !WuCangIndex.Contains(index))
                    {
                        if (unUseLZCount == 1)
                        {
                            ret.Add(new byte[] { index, 1 });
                        }
                        if (unUseLZCount == 2)
                        {
                            if (dic[index] + 1 >= 4)
                            {
                                ret.Add(new byte[] { index, 1 });
                            }
                            if (dic[index] + 2 >= 4)
                            {
                                ret.Add(new byte[] { index, 2 });
                            }
                        }
                    }
                }
            }
        }

        // Pass 3 runs only when the saved FLSGameType preference equals that name. Each FWIK_DUI
        // view adds {index, 0} when the hand holds exactly one card of the view's index. Two such
        // views with the same index add it twice.
        if (PlayerPrefs.GetString("FLSGameType").Equals("秭归老精"))
        {
            // Requires an OperateAreas object with at least one child in the scene.
            GameObject gameObject = GameObject.Find("OperateAreas").transform.GetChild(0).gameObject;
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                OperateAreaCardsView view = gameObject.transform.GetChild(i).GetComponent<OperateAreaCardsView>();
                if (view.Kind == GameLogic.FWIK_DUI)
                {
                    foreach (byte index in keysList)
                    {
                        if (dic[index] == 1 && !m_SiCangIndex.Contains(index)
                            && !m_WuCangIndex.Contains(index) && index == view.Index)
                        {
                            ret.Add(new byte[] { index, 0 });
                        }
                    }
                }
            }
        }

        byte[][] xx = ret.ToArray();
        foreach (byte[] item in xx)
        {
            Log4netHelper.GetLogger().WriteLog("SiCang Ret : " + Utils.Array2String(item));
        }


        // Callers get null rather than an empty list when nothing qualifies.
        return ret.Count > 0 ? ret : null;
    }

    /// <summary>
    /// 手牌对应的某个index有没有被同样的牌开揪
    /// </summary>
    /// <returns></returns>
    public List<byte[]> AnalyzeWuCang()
    {
        Log4netHelper.GetLogger().WriteLog("---AnalyzeWuCang---");
        List<byte[]> ret = new List<byte[]>();

        Dictionary<byte, int> dic = CardsIndex;
        List<byte> keysList = new List<byte>(dic.Keys);

        foreach (byte index in keysList)
        {
            // Exactly five real cards qualify here. Unlike AnalyzeSiCang, this pass does not check
            // SiCangIndex.
            if (dic[index] == 5 && !m_WuCangIndex.Contains(index))
            {
                ret.Add(new byte[] { index, 0 });
            }
        }

        if (Global.CurGameType == GameType.SDRSBG)
        {
            // Runs ResetLaiZi first, so the GetLaiZiReplcaeCount calls below see the released
            // slots.
            int unUseLZCount = GetUnUseLZ();
            Log4netHelper.GetLogger().WriteLog("WuCang unUseLZCount:" + unUseLZCount);
            foreach (byte index in keysList)
            {
                if (index == 2 || index == 4 || index == 6)
                {
                    Log4netHelper.GetLogger().WriteLog("WuCang GetLaiZiReplcaeCount:" + index.ToString() + "," + GetLaiZiReplcaeCount(index));
                    // Real cards, unused LZ cards and LZ slots already substituting for this index
                    // add up. For example, three of index 2, one unused LZ and one slot holding 2
                    // total 5, so {2,1} is added. {2,2} needs two unused LZ cards or two slots
                    // holding 2.
                    if (dic[index] + unUseLZCount + GetLaiZiReplcaeCount(index) >= 5
                        && !WuCangIndex.Contains(index))
                    {
                        if (unUseLZCount >= 1 || GetLaiZiReplcaeCount(index) >= 1)
                        {
                            if (dic[index] + 1 + GetLaiZiReplcaeCount(index) >= 5)
                            {
                                ret.Add(new byte[] { index, 1 });
                            }
                        }
                        if (unUseLZCount == 2 || GetLaiZiReplcaeCount(index) == 2)
                        {
                            if (dic[index] + 2 + GetLaiZiReplcaeCount(index) >= 5)
                            {
                                ret.Add(new byte[] { index, 2 });
                            }
                        }
                    }
                }
            }
        }

        byte[][] xx = ret.ToArray();
        foreach (byte[] item in xx)
        {
            Log4netHelper.GetLogger().WriteLog("WuCang Ret : " + Utils.Array2String(item));
        }

        return ret.Count > 0 ? ret : null;
    }

    /// <summary>
    /// Private, so other classes reach the weave maps only through the methods below.
    /// </summary>
    private Dictionary<byte, CMD_WeaveItem>[] WeaveCards
    {
        get { return m_WeaveCards; }
        set { this.m_WeaveCards = value; }
    }

    public List<CMD_WeaveItem> GetWeaveCardByKind(int chair, int weaveKind)
    {
        // Needs ResetWeaveCards to have filled this chair's slot.
        List<byte> keys = new List<byte>(m_WeaveCards[chair].Keys);

        List<CMD_WeaveItem> list = new List<CMD_WeaveItem>();
        foreach (byte key in keys)
        {

            if (m_WeaveCards[chair][key].cbWeaveKind == weaveKind)
            {
                list.Add(m_WeaveCards[chair][key]);
            }
        }

        // Returns null instead of an empty list when no weave has the kind.
        return list.Count > 0 ? list : null;
    }

    /// <summary>
    /// 清空组合
    /// </summary>
    public void ResetWeaveCards()
    {
        //使用二维数组存储组合的牌，chair,index,content
        m_WeaveCards = new Dictionary<byte, CMD_WeaveItem>[8];
        // Allocates a fresh array and a new empty map per chair, which drops every earlier weave.
        for (int i = 0; i < m_WeaveCards.Length; i++)
        {
            m_WeaveCards[i] = new Dictionary<byte, CMD_WeaveItem>();
        }

    }

    public CMD_WeaveItem GetWeaveItem(int chair, byte index)
    {
        Log4netHelper.GetLogger().WriteLog("------GetWeaveItem------");
        // Logs every chair's weaves before the lookup, so this loop reads all eight slots.
        for (int i = 0; i < m_WeaveCards.Length; i++)
        {
            List<CMD_WeaveItem> lst = new List<CMD_WeaveItem>(m_WeaveCards[i].Values);
            foreach (CMD_WeaveItem item in lst)
            {
                Log4netHelper.GetLogger().WriteLog(string.Format("chair : {0} --- CMD_WeaveItem : {1}", i, item.ToString()));
            }
        }

        // Null comes back both for an unset chair slot and for a missing center card.
        if (m_WeaveCards[chair] != null)
        {
            if (m_WeaveCards[chair].ContainsKey(index))
            {
                return m_WeaveCards[chair][index];
            }
            else
            {
                return null;
            }

        }

        return null;

    }

    public void SetWeaveItem(int chair, CMD_WeaveItem item)
    {
        Log4netHelper.GetLogger().WriteLog("------SetWeaveItem------");
        Log4netHelper.GetLogger().WriteLog(string.Format("chair={0}, CMD_WeaveItem = {1}", chair, item.ToString()));
        if (m_WeaveCards[chair] != null)
        {
            // Keeps one weave per center card per chair: a second item with the same cbCenterCard
            // replaces the first. If the chair slot is null, the item is dropped without notice.
            if (m_WeaveCards[chair].ContainsKey(item.cbCenterCard))
            {
                m_WeaveCards[chair][item.cbCenterCard] = item;
            }
            else
            {
                m_WeaveCards[chair].Add(item.cbCenterCard, item);
            }

        }


        for (int i = 0; i < m_WeaveCards.Length; i++)
        {
            List<CMD_WeaveItem> lst = new List<CMD_WeaveItem>(m_WeaveCards[i].Values);
            foreach (CMD_WeaveItem item1 in lst)
            {
                Log4netHelper.GetLogger().WriteLog(string.Format("chair : {0} |  CMD_WeaveItem: {1}", i, item1.ToString()));
            }
        }
    }


    public Dictionary<byte, WareaItem>[] PlayerWareaItem
    {
        get { return m_PlayerWareaItem; }
        set { this.m_PlayerWareaItem = value; }
    }



    /// <summary>
    /// 获取花牌的个数
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public int GetHuaCardCount(byte value)
    {

        byte cardIndex = GameLogic.SwitchValue2Index(value);

        // Only indexes 0, 2, 4, 6 and 8 are counted. Any other index returns 0 without scanning
        // the hand.
        if (cardIndex == 0 || cardIndex == 2 || cardIndex == 4 || cardIndex == 6 || cardIndex == 8)
        {
            int count = 0;

            foreach (byte item in m_UserCards)
            {

                // A card counts when it shares the index and IsHuaCard accepts it, so plain cards
                // of that index are left out.
                if (GameLogic.SwitchValue2Index(item) == cardIndex && GameLogic.IsHuaCard(item))
                {
                    count++;
                }
            }

            return count;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 广东、武隆需要花牌在手，需要在初始化花牌的时候判断一下手上是否有花牌
    /// </summary>
    /// <param name="cards"></param>
    /// <returns></returns>
    public Dictionary<int, int> GetHuaCardCount(byte[] cards = null)
    {

        List<byte> cards_list = new List<byte>();

        // With no argument, the scan runs over the hand list itself. A given array is first copied
        // into a new list.
        if (cards == null)
        {
            Debug.LogWarning("GetHuaCardCount查找自己手牌");
            cards_list = m_UserCards;
        }
        else
        {
            Debug.LogWarning("GetHuaCardCount查找别人手牌");
            GameLogic.ShowCardInfo("要查找的手牌", cards);
            for (int i = 0; i < cards.Length; i++)
            {
                cards_list.Add(cards[i]);
            }
        }



        Dictionary<int, int> dic = new Dictionary<int, int>();

        foreach (byte item in cards_list)
        {
            // The result maps each card index to how many IsHuaCard cards share it. Indexes with
            // none are absent, and an empty input gives an empty map.
            if (GameLogic.IsHuaCard(item))
            {
                byte cardIndex = GameLogic.SwitchValue2Index(item);
                if (!dic.ContainsKey(cardIndex))
                {

                    dic.Add(GameLogic.SwitchValue2Index(item), 1);
                }
                else
                {
                    dic[cardIndex]++;

                }
            }
        }

        foreach (int key in dic.Keys)
        {
            Debug.LogWarning("查找huacard: key = " + key + ",count = " + dic[key]);
        }


        return dic;
    }

    public bool UseStatusExit
    {
        get { return m_UseStatusExit; }
        set { this.m_UseStatusExit = value; }
    }

    /// <summary>
    /// 查找没使用的赶，然后从里面找是否满足条件的，（没有使用的，说明手上至少有一个与该赶牌相同，并且组合应该是赶）
    /// </summary>
    /// <returns></returns>
    public List<CMD_WeaveItem> AnalyzeGanTa()
    {
        Log4netHelper.GetLogger().WriteLog("---AnalyzeGanTa Start---");
        Log4netHelper.GetLogger().WriteLog("UserCards : " + Utils.Array2String(UserCards.ToArray()));
        Log4netHelper.GetLogger().WriteLog("IndexCount : index=" + Utils.Array2String(CardsIndex.Keys.ToArray()) + "  | count=" + Utils.Array2String(CardsIndex.Values.ToArray()));
        Log4netHelper.GetLogger().WriteLog("---CMD_WeaveItem---");
        // meChairID must be a valid chair and ResetWeaveCards must have run. An empty map returns
        // null.
        Dictionary<byte, CMD_WeaveItem> dic = WeaveCards[meChairID];

        if (dic == null)
        {
            return null;
        }
        else if (dic.Count <= 0)
        {
            return null;
        }
        else
        {
            List<CMD_WeaveItem> xx = new List<CMD_WeaveItem>();
            List<byte> wll = new List<byte>(dic.Keys);
            foreach (byte item in wll)
            {
                Log4netHelper.GetLogger().WriteLog(dic[item].ToString());

                // Picks a WIK_SAN_ZHAO weave when CardCount of its center card is exactly 1. With
                // two copies in hand, the weave is left out.
                if (dic[item].cbWeaveKind == GameLogic.WIK_SAN_ZHAO && CardCount(dic[item].cbCenterCard) == 1)
                {
                    xx.Add(dic[item]);
                }

            }
            Log4netHelper.GetLogger().WriteLog("AnalyzeGanTa : " + (xx == null ? "null" : (xx.Count.ToString())));
            Log4netHelper.GetLogger().WriteLog("---AnalyzeGanTa End---");
            return xx.Count > 0 ? xx : null;

        }
    }

    /// <summary>
    /// 手里面的牌或者桌面的牌，操作区域的牌是赶，保留此处逻辑  proto_user里是发给谁的
    /// </summary>
    /// <param name="opCard"></param>
    /// <param name="opUser"></param>
    /// <returns></returns>
    public bool IsGanTa(byte opCard, ushort opUser)
    {
        // Card 0 is rejected before any lookup.
        if (opCard == 0)
        {
            return false;
        }

        // For the own chair, a WIK_SAN_ZHAO weave on opCard also needs at least one matching card
        // in hand; for other chairs, the weave kind alone decides. For example, the own chair with
        // that weave but CardCount 0 gives false, while another chair with the same weave gives
        // true.
        if (opUser == meChairID)
        {
            if (!WeaveCards[opUser].ContainsKey(opCard))
            {
                return false;
            }
            else
            {
                if (WeaveCards[opUser][opCard].cbWeaveKind != GameLogic.WIK_SAN_ZHAO)
                {
                    return false;
                }

                if (CardCount(opCard) > 0)
                {
                    return true;
                }
                else if (CardCount(opCard) < 1)
                {
                    return false;
                }
            }
        }
        else
        {
            if (!WeaveCards[opUser].ContainsKey(opCard))
            {
                return false;
            }
            else
            {
                if (WeaveCards[opUser][opCard].cbWeaveKind != GameLogic.WIK_SAN_ZHAO)
                {
                    return false;
                }

            }
        }

        return true;
    }

    public GamePlayer[] GetTablePlayers()
    {

        // The array length comes from GameLogic's chair count, and slot i holds whatever the table
        // returns for chair i.
        int tableCount = GameLogic.GetTableChairCount();
        GamePlayer[] players = new GamePlayer[tableCount];
        // The table ID is read from DataManager.Instance.GameData, not from this instance.
        GameTable gameTable = RoomManager.Instance.GetTable(DataManager.Instance.GameData.meTableID);

        for (int i = 0; i < tableCount; i++)
        {
            GamePlayer player = gameTable.GetPlayer(i);
            players[i] = player;
        }

        return players;
    }
}
