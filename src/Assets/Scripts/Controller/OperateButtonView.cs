/*
 * Backs one operation button. Set records the operation code, the tile index converted from the
 * value, the ganta flag and the two laizi bytes, then picks the icon sprite for the code. A click
 * sends "Game_Event_Game_Operate" with the stored values. Awake fetches the icon sprite, so Set
 * must run after Awake.
 */
using UnityEngine;
using System.Collections;

public class OperateButtonView : MonoBehaviour 
{
    //存储当前牌的index
    private byte m_index;
    public  byte Index
    {
        get { return m_index; }
    }

    //该牌的操作类型
    private int m_opCode;
    public int opCode 
    {
        get { return m_opCode; }
    }

    private bool m_isGanTa;
    public bool IsGanTa {
        get { return m_isGanTa; }
    }

    //该牌的ICON
    private  UISprite ui_Icon;
	// Use this for initialization
	void Awake () 
    {
        ui_Icon = GetComponent<UISprite>();
	}
	
    void Start()
    {
        // Assigning the delegate replaces any click handler already on this object's listener.
        UIEventListener.Get(gameObject).onClick = OnIconClick;
    }

    //赖子数量和杠换赖结果，增加这两个参数，帮助服务器快速定位杠换的赖子和杠换的牌
    private byte m_LaiZiCount;
    private byte m_LZReplace;
	void Update () 
    {
	
	}
    /// <summary>
    /// The checks run in order and a later match overwrites the sprite. A code that matches none of
    /// them keeps whatever sprite the icon already had.
    /// </summary>
    public void Set(int opCode, byte value, int cardHuaCount, byte LaiZiCount,byte LZReplace, bool isGanTa = false)
    {
        m_opCode = opCode;
        m_index = GameLogic.SwitchValue2Index(value);
        m_isGanTa = isGanTa;
        m_LaiZiCount = LaiZiCount;
        m_LZReplace = LZReplace;
        // FWIK_CHI and FWIK_SUNMAO get icons only in FLS. In FLS, WIK_SI_CANG and WIK_SAN_ZHAO
        // also show the "op_icon_kaimao" sprite.
        if (opCode == GameLogic.FWIK_CHI && Global.CurGameType == GameType.FLS)
        {
            ui_Icon.spriteName = "op_icon_chi";
        }
        if (opCode == GameLogic.FWIK_SUNMAO && Global.CurGameType == GameType.FLS)
        {
            ui_Icon.spriteName = "op_icon_kaimao";
        }
        if (opCode == GameLogic.WIK_DUI)
        {
            ui_Icon.spriteName = "op_icon_dui";
        }
        if (opCode == GameLogic.WIK_SI_CANG)
        {
            ui_Icon.spriteName = Global.CurGameType == GameType.FLS ? "op_icon_kaimao" : "op_icon_sicang";
        }
        if (opCode == GameLogic.WIK_WU_CANG)
        {
            ui_Icon.spriteName = "op_icon_wucang";
        }
        if (opCode == GameLogic.WIK_SAN_ZHAO)
        {
            ui_Icon.spriteName = Global.CurGameType == GameType.FLS ? "op_icon_kaimao" : "op_icon_zhao";
        }
        if (opCode == GameLogic.WIK_SI_ZHAO)
        {
            ui_Icon.spriteName = "op_icon_kaifang";
        }
        // This check comes after the WIK_WU_CANG one so that a ganta five-cang shows
        // "op_icon_ganta" instead of "op_icon_wucang".
        if (opCode == GameLogic.WIK_WU_CANG && isGanTa)
        {
            ui_Icon.spriteName = "op_icon_ganta";
        }
    }

    /// <summary>
    /// 一次只能操作一次牌
    /// </summary>
    public void OnIconClick(GameObject go)
    {
        // Clicks on a WIK_SI_CANG or ganta button send nothing. Other clicks send the code, the
        // value converted back from the stored index, LaiZiCount and LZReplace, in that order.
        if (opCode != GameLogic.WIK_SI_CANG && !m_isGanTa)
        {
            MessageEvent.Instance.SendMessage("Game_Event_Game_Operate", new System.Collections.ArrayList() { m_opCode, GameLogic.SwitchIndex2Value(m_index), m_LaiZiCount, m_LZReplace });
        }
    }
}
