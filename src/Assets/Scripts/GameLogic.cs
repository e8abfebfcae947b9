/*
 * Static card-encoding and rule helpers for the table game. A card byte keeps its suit in the high
 * nibble and its number in the low nibble, and SwitchValue2Index and SwitchIndex2Value move
 * between that byte and a compact index used for sprite lookup, sorting and meld building. Many
 * helpers first check Global.CurGameType; under FLS the conversions pass values through unchanged
 * and the WIK_ properties return the FWIK_ set. AnalyzeCang scans per-index hand tallies for four-
 * and five-of-a-kind groups, and GetWeave expands a meld kind plus a center index into card bytes.
 * The chair helpers translate between absolute chair numbers and seats relative to the local
 * player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameLogic
{

    /// <summary>
    /// Splits a card byte into two nibbles: for example 0x23 has color (0x23 &amp; 0xF0) &gt;&gt; 4
    /// = 2 and value 0x23 &amp; 0x0F = 3.
    /// </summary>
    public static byte MASK_COLOR = 0xF0;                //花色掩码
    public static byte MASK_VALUE = 0x0F;                  //数值掩码

    public const int ChairCount = 3;     //3人桌
    public const int SDZChairCount = 8;      //8人桌


    // 牌不合法类型(遂川麻将新增)
    public static int FWIK_NULL;        // 无效动作
    /// <summary>
    /// FWIK_NULL has no initializer, so it is 0, the same as the non-FLS WIK_NULL.
    /// </summary>
    public static int FWIK_INVALID = 0x0010; // 不能做此杠或痞
    public static int FWIK_CANG = 0x0001;   // 对牌
    public static int FWIK_KAIMAO = 0x0002; // 开风痞
    public static int FWIK_SUNMAO = 0x0004; // 损风痞
    public static int FWIK_CHI = 0x0008;    // 吃牌

    public static int FWIK_DUI = 0x0020;    // 对牌
    public static int FWIK_CHIHU = 0x0040;  // 吃胡类型

    // 动作类型
    public static int FWEAVE_CANG = 0x0001; // 中
    public static int FWEAVE_KAIMAO = 0x0002; // 开风痞
    public static int FWEAVE_KAN = 0x0004;  // 痞
    public static int FWEAVE_CHI = 0x0008;  // 吃
    public static int FWEAVE_JU = 0x0010;   // 杠
    public static int FWEAVE_DUI = 0x0020;  // 对牌
    public static int FWEAVE_YK = 0x0080;   // 元痞

    // 牌不合法类型
    public static int WIK_NULL
    {
        // Each WIK_ property below picks the FWIK_ flag under FLS and a fixed single bit
        // otherwise. Under FLS, WIK_SI_ZHAO, WIK_GAN_TA, WIK_WU_CANG and WIK_QI_TA all return
        // FWIK_INVALID, so callers cannot tell them apart in that mode.
        get { return Global.CurGameType == GameType.FLS ? FWIK_NULL : 0x0000; }
    }

    public static int WIK_DUI
    {
        get { return Global.CurGameType == GameType.FLS ? FWIK_DUI : 0x0001; }
    }

    public static int WIK_SAN_ZHAO
    {
        get { return Global.CurGameType == GameType.FLS ? FWIK_KAIMAO : 0x0002; }
    }

    public static int WIK_SI_ZHAO
    {
        get { return Global.CurGameType == GameType.FLS ? FWIK_INVALID : 0x0004; }
    }

    public static int WIK_GAN_TA
    {
        get { return Global.CurGameType == GameType.FLS ? FWIK_INVALID : 0x0008; }
    }

    public static int WIK_SI_CANG
    {
        get { return Global.CurGameType == GameType.FLS ? FWIK_CANG : 0x0010; }
    }

    public static int WIK_WU_CANG
    {
        get { return Global.CurGameType == GameType.FLS ? FWIK_INVALID : 0x0020; }
    }

    public static int WIK_QI_TA
    {
        get { return Global.CurGameType == GameType.FLS ? FWIK_INVALID : 0x0040; }
    }

    public static int WIK_CHI_HU
    {
        get { return Global.CurGameType == GameType.FLS ? FWIK_CHIHU : 0x0080; }
    }

    public static int WIK_CHI
    {
        // Unlike the other WIK_ properties, this one ignores the game type and always returns
        // FWIK_CHI (0x0008).
        get { return FWIK_CHI; }
    }

    protected static int GamePlayerCount = 3;



    public static byte SwitchValue2Index(byte value)
    {
        if (Global.CurGameType == GameType.FLS) return value;
        // Colors 0 and 1 map value n to index n-1, so a plain card and its flower form share an
        // index (0x05 and 0x15 both give 4). Other colors map to n+9, so 0x23 gives 12.
        byte valueHi = (byte)(value & MASK_VALUE);
        byte colorHi = (byte)((value & MASK_COLOR) >> 4);

        // 0x31 is special-cased to index 22 before the general color rule is applied.
        if (value == 0x31)//三门转换
            return 22;
        return (colorHi == 0 || colorHi == 1) ? (byte)(valueHi - 1) : (byte)(valueHi + 9);
    }           //将一位16进制数转换为0-24的牌索引

    public static byte SwitchIndex2Value(byte index)
    {
        if (Global.CurGameType == GameType.FLS) return index;
        // Indexes 0–9 become color-0 values (index 3 gives 0x04), and anything higher becomes
        // color 2 with value index-9 (index 12 gives 0x23). For example, SwitchValue2Index(0x23) =
        // 12 maps back to 0x23.
        if (index >= 0 && index < 10)
        {
            return (byte)(0x00 | (index + 1));
        }
        else
        {
            return (byte)(0x20 | (index - 9));
        }
    }

    //辅助函数
    /// <summary>
    /// 获取花色
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static int GetColor(int value)
    {
        // Masks before shifting, so only the suit nibble survives. The result is 0–15.
        int colorHi = (int)(value & MASK_COLOR) >> 4;
        return colorHi;
    }

    public static string GetCardSpriteName(byte value)
    {
        // The index and color are computed before the FLS check. Under FLS the raw card byte
        // itself indexes CardSpriteName.
        int index = SwitchValue2Index(value);
        int colorHi = GetColor(value);
        if (Global.CurGameType == GameType.FLS) return GameConst.CardSpriteName[value];
        // Color-1 (flower) cards reuse the plain card's sprite name with a "Hua" prefix, because
        // both share one index.
        string cardName = colorHi != 1 ? GameConst.CardSpriteName[index] : "Hua" + GameConst.CardSpriteName[index];
        return cardName;
    }

    /// <summary>
    /// 转换为花牌(牌值不受影响,花牌色值转为花牌)
    /// </summary>
    /// <param name="value"></param>
    public static byte Switch2HuaCard(byte value)
    {
        if (Global.CurGameType == GameType.FLS) return value;
        // Keeps the number nibble and forces color 1; for example, 0x23 becomes 0x13.
        return (byte)(0x10 | (value & MASK_VALUE));
    }

    /// <summary>
    /// 将花牌转换为普通牌,牌值不受影响,色值自动转为0(万)
    /// </summary>
    /// <param name="value"></param>
    public static byte SwitchHua2Card(byte value)
    {
        if (Global.CurGameType == GameType.FLS) return value;
        // Clears the suit nibble entirely, so any color collapses to color 0; for example, 0x13
        // becomes 0x03.
        return (byte)(value & MASK_VALUE);
    }

    public static bool IsHuaCard(byte value)
    {
        if (Global.CurGameType == GameType.FLS) return false;
        // A zero byte is treated as "no card", even though its color nibble would also be 0.
        if (value == 0) return false;
        return ((value & MASK_COLOR) == 0x10) ? true : false;
    }

    /// <summary>
    /// 获取游戏玩家数
    /// </summary>
    /// <returns></returns>
    public static int GetGamePlayerCount()
    {
		// Returns 8 seats for SDRSDZ and 3 for every other game type. This is the same rule as
		// GetTableChairCount.
		return Global.CurGameType == GameType.SDRSDZ ? GameLogic.SDZChairCount : GameLogic.ChairCount;
    }

    #region 藏牌逻辑

    /// <summary>
    /// 幺鸡藏牌
    /// </summary>
    /// <param name="result"></param>
    /// <param name="CardsIndex"></param>
    /// <returns></returns>
    private static int AnalyseWuCang(Dictionary<int, int> cardsIndex, ref Dictionary<int, int> result)
    {
        // Under FLS both WIK_NULL and WIK_WU_CANG resolve through the FWIK_ set, so the returned
        // mask is either 0 or FWIK_INVALID.
        int cbActionMask = WIK_NULL;

        // Iterates over a snapshot of the keys. Only exact counts of 5 qualify, and each match
        // adds 1 to that index's entry in result.
        List<int> copy = new List<int>(cardsIndex.Keys);
        foreach (int value in copy)
        {
            if (cardsIndex[value] == 5)
            {
                if (result.ContainsKey(value))
                {
                    result[value]++;
                }
                else
                {
                    result.Add(value, 1);
                }
                cbActionMask |= WIK_WU_CANG;
            }
        }

        return cbActionMask;
    }

    /// <summary>
    /// 找到可以碰杠的牌
    /// </summary>
    /// <param name="result"></param>
    /// <param name="CardsIndex"></param>
    /// <returns></returns>
    private static int AnalyseSiCang(Dictionary<int, int> cardsIndex, ref Dictionary<int, int> result)
    {
        int cbActionMask = WIK_NULL;

        // 杠牌
        List<int> copy = new List<int>(cardsIndex.Keys);
        foreach (int value in copy)
        {
            // Uses >= 4, so an index holding 5 cards also qualifies here unless the caller has
            // removed it first.
            if (cardsIndex[value] >= 4)
            {
                if (result.ContainsKey(value))
                {
                    result[value]++;
                }
                else
                {
                    result.Add(value, 1);
                }
                cbActionMask |= WIK_SI_CANG;
            }
        }

        return cbActionMask;
    }

    public static System.Collections.Generic.List<System.Collections.Generic.Dictionary<int, int>> AnalyzeCang(int action, Dictionary<int, int> CardsIndex, List<byte> WuCangIndex, List<byte> SiCangIndex)
	{
        // Works on a copy, so the caller's CardsIndex keeps all its entries. Removing a key drops
        // that index completely rather than lowering its count.
        Dictionary<int, int> cards = new Dictionary<int, int>(CardsIndex);
        foreach (int wucangcard in WuCangIndex)
        {
            if (cards.ContainsKey(wucangcard))
            {
                cards.Remove(wucangcard);
            }
        }
        Dictionary<int, int> cangWus = new Dictionary<int, int>();
        // The five-card scan runs after only the WuCangIndex entries are removed. SiCangIndex
        // entries are still present at this point, so they can appear in cangWus.
        AnalyseWuCang(cards, ref cangWus);

        foreach (int sicangcard in SiCangIndex)
        {
            if (cards.ContainsKey(sicangcard))
            {
                cards.Remove(sicangcard);
            }
        }
        Dictionary<int, int> cangSis = new Dictionary<int, int>();
        // The returned masks are discarded; the callers only see the filled dictionaries. An index
        // with 5 cards that is in neither exclusion list shows up in both results.
        AnalyseSiCang(cards,ref cangSis);
        // The order is fixed: element 0 holds the four-card hits and element 1 holds the five-card
        // hits.
        return new List<Dictionary<int,int>>(){cangSis, cangWus};
	}

    #endregion

    /// <summary>
    /// Writes card bytes into weaveCrad and returns how many are valid. The array must have room
    /// for 5 entries for the five-card kinds. The kind checks are separate ifs, so when the game
    /// type makes two WIK_ values equal, the last matching branch sets the count.
    /// </summary>
    public static int GetWeave(int weaveKind, byte centerCardIndex, int huaCount, ref int[] weaveCrad)
    {
        int weaveCardCount = 0;

        // 长度为3的
        if (weaveKind == WIK_DUI)
        {
            weaveCardCount = 3;
            // huaCount 0 gives all plain copies. Counts 1 and 2 make the first one or two cards
            // flower (0x10 | number), and the rest become color 0 with the same number. For
            // example, index 12 with huaCount 1 gives 0x13, 0x03, 0x03. Any other huaCount sets
            // the count but writes no cards.
            switch (huaCount)
            {
                case 0:
                    weaveCrad[0] = SwitchIndex2Value(centerCardIndex);
                    weaveCrad[1] = SwitchIndex2Value(centerCardIndex);
                    weaveCrad[2] = SwitchIndex2Value(centerCardIndex);
                    break;
                case 1:
                    weaveCrad[0] = 0x10 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[1] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[2] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    break;
                case 2:
                    weaveCrad[0] = 0x10 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[1] = 0x10 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[2] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    break;
            }
        }
        if (weaveKind == WIK_SI_ZHAO || weaveKind == WIK_WU_CANG)
        {
            weaveCardCount = 5;
            switch (huaCount)
            {
                case 0:
                    weaveCrad[0] = SwitchIndex2Value(centerCardIndex);
                    weaveCrad[1] = SwitchIndex2Value(centerCardIndex);
                    weaveCrad[2] = SwitchIndex2Value(centerCardIndex);
                    weaveCrad[3] = SwitchIndex2Value(centerCardIndex);
                    weaveCrad[4] = SwitchIndex2Value(centerCardIndex);
                    break;
                case 1:
                    weaveCrad[0] = 0x10 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[1] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[2] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[3] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[4] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    break;
                case 2:
                    weaveCrad[0] = 0x10 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[1] = 0x10 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[2] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[3] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[4] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    break;
            }
        }
        if (weaveKind == WIK_SI_CANG || weaveKind == WIK_SAN_ZHAO)
        {
            weaveCardCount = 4;
            switch (huaCount)
            {
                case 0:
                    weaveCrad[0] = SwitchIndex2Value(centerCardIndex);
                    weaveCrad[1] = SwitchIndex2Value(centerCardIndex);
                    weaveCrad[2] = SwitchIndex2Value(centerCardIndex);
                    weaveCrad[3] = SwitchIndex2Value(centerCardIndex);
                    break;
                case 1:
                    weaveCrad[0] = 0x10 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[1] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[2] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[3] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    break;
                case 2:
                    weaveCrad[0] = 0x10 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[1] = 0x10 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[2] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    weaveCrad[3] = 0x00 | (SwitchIndex2Value(centerCardIndex) & MASK_VALUE);
                    break;
            }
        }
        if (weaveKind == WIK_QI_TA)
        {
            weaveCardCount = 3;

            // For indexes 0–7 the meld is three consecutive indexes; index 2 gives 0x03, 0x04,
            // 0x05.
            if (centerCardIndex >= 0 && centerCardIndex < 8)
            {
                weaveCrad[0] = SwitchIndex2Value(centerCardIndex);
                weaveCrad[1] = SwitchIndex2Value((byte)(centerCardIndex + 1));
                weaveCrad[2] = SwitchIndex2Value((byte)(centerCardIndex + 2));
            }

            // Index 10 pairs itself with index 0 and index 11, giving 0x21, 0x01, 0x22.
            if (centerCardIndex == 10) // 幺鸡1幺2
            {
                weaveCrad[0] = SwitchIndex2Value(centerCardIndex);
                weaveCrad[1] = SwitchIndex2Value(0);
                weaveCrad[2] = SwitchIndex2Value((byte)(centerCardIndex + 1));
            }

            if (centerCardIndex == 12) // 么2幺鸡3
            {
                weaveCrad[0] = SwitchIndex2Value(centerCardIndex);
                weaveCrad[1] = SwitchIndex2Value((byte)(centerCardIndex + 1));
                weaveCrad[2] = SwitchIndex2Value((byte)(centerCardIndex + 2));
            }

            if (centerCardIndex == 15) // 三门
            {
                // Index 15 combines fixed indexes 6 and 9 with itself, giving 0x07, 0x0A, 0x26.
                weaveCrad[0] = SwitchIndex2Value(6);
                weaveCrad[1] = SwitchIndex2Value(9);
                weaveCrad[2] = SwitchIndex2Value(centerCardIndex);
            }

            if (centerCardIndex == 16) // 七万
            {
                weaveCrad[0] = SwitchIndex2Value(centerCardIndex);
                weaveCrad[1] = SwitchIndex2Value(2);
                weaveCrad[2] = SwitchIndex2Value((byte)(centerCardIndex + 1));
            }

            if (centerCardIndex == 18) // 七万
            {
                weaveCrad[0] = SwitchIndex2Value(centerCardIndex);
                weaveCrad[1] = SwitchIndex2Value((byte)(centerCardIndex + 1));
                weaveCrad[2] = SwitchIndex2Value((byte)(centerCardIndex + 2));
            }

            if (centerCardIndex == 21) // 三鸡
            {
                weaveCrad[0] = SwitchIndex2Value(7);
                weaveCrad[1] = SwitchIndex2Value(8);
                weaveCrad[2] = SwitchIndex2Value(centerCardIndex);
            }
        }

        // A center index outside the handled cases still returns 3 for a QI_TA meld, but leaves
        // weaveCrad as the caller passed it.
        return weaveCardCount;
    }


    //辅助输出
    public static string ShowCardInfo(string title, byte[] cards)
    {
        string str = title + ":";
        // Bytes are appended as decimal numbers with a trailing comma; for example, {0x11, 0x23}
        // gives "title:17,35,".
        foreach (var s in cards) str = str + s + ",";
        // Uses a warning level rather than a plain log. GetShowCardInfo below builds the same
        // string without logging it.
        Debug.LogWarning(str);
        return str;
    }

    public static string GetShowCardInfo(string title, byte[] cards)
    {
        string str = title + ":";
        foreach (var s in cards) str = str + s + ",";
        return str;
    }

    /// <summary>
    /// Cards[-->Values[
    /// </summary>
    /// <param name="cards"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static byte[] HandCardIndex2Value(byte[] cbCardIndex, int count)
    {
        // 创建返回的数组
        byte[] cbCardArray = new byte[count];
        // 转换列表
        List<byte> cbCardList = new List<byte>();
        // cbCardIndex holds per-index counts and must have at least 24 entries. This mapping is
        // local: indexes 0–7 become 0x01–0x08, 8–15 become 0x11–0x18, and 16–23 become 0x21–0x28.
        // For example, i = 16 gives 33 = 0x21.
        for (int i = 0; i < 24; i++)
        {
            for (int j = 0; j < cbCardIndex[i]; j++)
            {
                byte val = 0;
                if (i <= 7)
                {
                    val = (byte)(i + 1);
                }
                else if (i >= 16)
                {
                    val = (byte)(i + 17);
                }
                else
                {
                    val = (byte)(i + 9);
                }
                cbCardList.Add(val);
            }
        }

        // Copies only the first count cards in ascending index order. If count exceeds the total
        // of all counts, the list indexer throws ArgumentOutOfRangeException.
        for (int i = 0; i < cbCardArray.Length; i++)
        {
            cbCardArray[i] = cbCardList[i];
        }

        return cbCardArray;
    }

    /// <summary>
    /// 获取值的数量
    /// </summary>
    /// <param name="value"></param>
    /// <param name="array"></param>
    /// <returns></returns>
    public static int GetArrayValueCount(byte value, byte[] array)
    {
        int count = 0;
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == value)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 删除数值
    /// </summary>
    /// <param name="value"></param>
    /// <param name="array"></param>
    /// <returns></returns>
    public static byte[] DeleteArrayValue(byte value, byte[] array)
    {
        List<byte> list = new List<byte>();
        for (int i = 0; i < array.Length; i++)
        {
            list.Add(array[i]);
        }
        // List.Remove deletes only the first match, so [3,3,5] minus 3 gives [3,5]. A missing
        // value returns an unchanged copy.
        list.Remove(value);
        return list.ToArray();
    }

    /// <summary>
    /// 位置与玩家数的转换,这里玩家数指相对自己的方位,右边是0依次递增
    /// </summary>
    /// <param name="num">这里的玩家数指的是当前游戏的在线玩家数</param>
    /// <param name="chair"></param>
    /// <returns></returns>
    static ushort m_ChairID { get { return (ushort)DataManager.Instance.GameData.meChairID; } }

    public static ushort GetPlayerChair(int player)
    {
        int PlayerNum = Global.CurGameType == GameType.SDRSDZ ? GameLogic.SDZChairCount : GameLogic.ChairCount;
        // The subtraction can wrap around. With my chair 0, player 1 and 3 seats, 0-1 becomes
        // 65535, and adding 3 wraps it to 2. Results that are already below the seat count are
        // left as they are.
        ushort chair = (ushort)(m_ChairID - player);
        if (chair >= PlayerNum) chair += (ushort)PlayerNum;
        return chair;
    }

    public static int GetPlayerNum(ushort chair)
    {
        int PlayerNum = Global.CurGameType == GameType.SDRSDZ ? GameLogic.SDZChairCount : GameLogic.ChairCount;
        // This is the inverse of GetPlayerChair. With my chair 0, chair 2 and 3 seats, -2 + 3
        // gives player 1.
        int player = m_ChairID - chair;
        if (player < 0) player += PlayerNum;
        return player;
    }

    /// <summary>
    /// 获取当前游戏桌的满员人数
    /// </summary>
    /// <returns></returns>
    public static int GetTableChairCount()
    {
        return Global.CurGameType == GameType.SDRSDZ ? GameLogic.SDZChairCount : GameLogic.ChairCount;
    }
}



/// <summary>
/// 升序排列
/// </summary>
public class CardValueComparer : IComparer
{
    public int Compare(object x, object y)
    {
        // x and y must be boxed bytes, or the cast throws InvalidCastException. Comparing indexes
        // makes 0x05 and 0x15 equal, because both map to 4.
        x = GameLogic.SwitchValue2Index((byte)x);
        y = GameLogic.SwitchValue2Index((byte)y);

        if ((byte)x > (byte)y)
            return 1;
        if ((byte)x < (byte)y)
            return -1;
        return 0;
    }
}
