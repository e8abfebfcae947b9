/*
 * Shows one claimed group of tiles in a player's operate area. Set stores the operation code, tile
 * index, derived value and hua count, then fills up to five Card children with the values to show
 * and hides the unused slots. Reset first turns every slot back on, because Set only ever hides
 * slots; calling Set alone after a smaller group would leave slots hidden. Start makes every card
 * non-touchable.
 */
using UnityEngine;

public class OperateAreaCardsView : MonoBehaviour 
{
    [SerializeField] private Card[] Cards;

    private byte m_HuaCount;
    public byte HuaCount
    {
        get { return m_HuaCount;}
        set { m_HuaCount = value;}
    }

    private byte m_Value;
    public byte Value
    {
        get { return m_Value; }
        set { m_Value = value; }
    }

    private byte m_Index;
    public byte Index {
        get { return m_Index;}
        set { m_Index = value;}
    }

    private byte m_Kind;
    public byte Kind
    {
        get { return m_Kind;}
        set { m_Kind = value;}
    }

    void Start ()
    {
        foreach(Card card in Cards)
        {
            card.EnableTouch(false);
        }
	}

	void Update () 
    {
	}

    void OnDestroy()
    {
    }

    public void Reset(int opCode, byte index, int huaCount)
    {
        foreach (Card card in Cards)
        {
            card.gameObject.SetActive(true);
        }
        Set(opCode, index, huaCount);
    }
    
    /// <summary>
    /// The number of cards depends on opCode: 3 for WIK_DUI or FWIK_CHI, 4 for WIK_SI_CANG,
    /// WIK_SAN_ZHAO or FWIK_SUNMAO in FLS, and 5 for WIK_WU_CANG or WIK_SI_ZHAO. Any other code
    /// leaves cardCount at 0, so the non-chi path draws only huaCount hua cards.
    /// </summary>
    public void Set(int opCode, byte index, int huaCount)
    {
        m_Value = GameLogic.SwitchIndex2Value(index);
        m_Kind = (byte)opCode;
        m_Index = index;
        HuaCount = (byte)huaCount;

        int cardCount = 0; 
        if (opCode == GameLogic.WIK_DUI || opCode == GameLogic.FWIK_CHI) 
        {
            cardCount = 3;
        }
        if (opCode == GameLogic.WIK_SI_CANG || opCode == GameLogic.WIK_SAN_ZHAO 
			|| (opCode == GameLogic.FWIK_SUNMAO && Global.CurGameType == GameType.FLS))
        {
            cardCount = 4;
        }
        if (opCode == GameLogic.WIK_WU_CANG || opCode == GameLogic.WIK_SI_ZHAO)
        {
            cardCount = 5;
        }
        // In FLS a chi shows a run of three values spaced 16 apart. A value below 16 starts the
        // run, for example 5 gives 5, 21, 37. A value above 32 gives value-16, value-32, value,
        // for example 37 gives 21, 5, 37. Values from 16 to 32 are the middle card, for example 16
        // gives 0, 16, 32.
        if (Global.CurGameType == GameType.FLS && opCode == GameLogic.FWIK_CHI)
        {
            //吃牌时需要显示顺子
            if (m_Value < 16)
            {
                Cards[0].Value = m_Value;
                Cards[1].Value = (byte)(m_Value + 16);
                Cards[2].Value = (byte)(m_Value + 32);
            }
            else if (m_Value > 32)
            {
                Cards[0].Value = (byte)(m_Value - 16);
                Cards[1].Value = (byte)(m_Value - 32);
                Cards[2].Value = m_Value;
            }
            else
            {
                Cards[0].Value = (byte)(m_Value - 16);
                Cards[1].Value = m_Value;
                Cards[2].Value = (byte)(m_Value + 16);
            }
            // Hides Cards[4] and Cards[3], leaving the three run cards visible.
            for (int i = 5; i > 3; i--)
            {
                Cards[i - 1].gameObject.SetActive(false);
            }
        }
        else
        {
            // Plain cards fill the first cardCount - huaCount slots and hua cards fill the next
            // huaCount slots. A hua m_Value is converted to its plain form for the first part and
            // kept as-is for the hua part. Example: cardCount 4 and huaCount 1 fill slots 0-2 with
            // plain cards and slot 3 with a hua card, and slot 4 is hidden.
            int iDrawCountS = 0;
            for (int i = 0; i < cardCount - huaCount; i++)
            {
                Cards[i].Value = GameLogic.IsHuaCard(m_Value) ? GameLogic.SwitchHua2Card(m_Value) : m_Value;
                iDrawCountS++;
            }
            for (int i = 0; i < huaCount; i++)
            {
                Cards[iDrawCountS].Value = GameLogic.IsHuaCard(m_Value) ? m_Value : GameLogic.Switch2HuaCard(m_Value);
                iDrawCountS++;
            }
            // Hides every slot from iDrawCountS up to index 4, which assumes Cards holds five
            // entries.
            for (int i = 5; i > iDrawCountS; i--)
            {
                Cards[i - 1].gameObject.SetActive(false);
            }
        }
    }
}
