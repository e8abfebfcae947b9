/*
 * One selectable entry in the operation panel. OperatePanelView creates it from a prefab and calls
 * Set, which shows the operation's icon, the tile on a non-touchable Card and one LaiZi marker per
 * laizi, and records the code and bytes. Clicking the entry sends "Game_Event_Game_Operate" with
 * code, value, LaiZiCount and LZReplace, the same body OperateButtonView sends.
 */
using UnityEngine;
using System.Collections;

//view and controller
public class OperateCardGroupView : MonoBehaviour
{
    [SerializeField] private Card Card;
    [SerializeField] private UISprite OperateIcon;

    [SerializeField] private GameObject[] LaiZi;

    private int m_OperateCode;
    private byte m_Value;

    // 赖子数量和杠换赖结果，增加这两个参数，帮助服务器快速定位杠换的赖子和杠换的牌
    private byte m_LaiZiCount;
    private byte m_LZReplace;

    private OperateType m_OperateType;

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(gameObject).onClick = OnOperateSelect;
	}

	// Update is called once per frame
	void Update () 
    {
	}

    /// <summary>
    /// Each matching check overwrites both the icon and m_OperateCode. A code that matches none
    /// keeps m_OperateCode's earlier value, which is 0 on a fresh instance, and keeps the earlier
    /// sprite.
    /// </summary>
    public void Set(int opCode, byte value, int cardHuaCount, byte LaiZiCount, byte LZReplace, bool isGanTa = false)
    {
        m_Value = value;
        m_LaiZiCount = LaiZiCount;
        m_LZReplace = LZReplace;
        int count = 0;
        if (opCode == GameLogic.WIK_DUI)
        {
            OperateIcon.spriteName = "op_icon_dui";
            count = 2;
            m_OperateCode = GameLogic.WIK_DUI;
        }
        if (opCode == GameLogic.WIK_SI_CANG)
        {
            OperateIcon.spriteName = Global.CurGameType == GameType.FLS ? "op_icon_kaimao" : "op_icon_sicang";
            count = 4;
            m_OperateCode = GameLogic.WIK_SI_CANG;
        }
        if (opCode == GameLogic.WIK_WU_CANG)
        {
            OperateIcon.spriteName = "op_icon_wucang";
            count = 5;
            m_OperateCode = GameLogic.WIK_WU_CANG;
        }
        if (opCode == GameLogic.WIK_SAN_ZHAO)
        {
            OperateIcon.spriteName = Global.CurGameType == GameType.FLS ? "op_icon_kaimao" : "op_icon_zhao";
            count = 3;
            m_OperateCode = GameLogic.WIK_SAN_ZHAO;
        }
        if (opCode == GameLogic.WIK_SI_ZHAO)
        {
            OperateIcon.spriteName = "op_icon_kaifang";
            count = 4;
            m_OperateCode = GameLogic.WIK_SI_ZHAO;
        }
        // This check comes after the WIK_WU_CANG one, so with isGanTa the ganta icon replaces the
        // five-cang icon while the code stays WIK_WU_CANG.
        if (opCode == GameLogic.WIK_WU_CANG && isGanTa)
        {
            OperateIcon.spriteName = "op_icon_ganta";
            count = 5;
            m_OperateCode = GameLogic.WIK_WU_CANG;
        }
        // FWIK_CHI and FWIK_SUNMAO are recognised only in FLS. In other games those codes set
        // neither an icon nor m_OperateCode.
        if (opCode == GameLogic.FWIK_CHI && Global.CurGameType == GameType.FLS)
        {
            OperateIcon.spriteName = "op_icon_chi";
            count = 4;
            m_OperateCode = GameLogic.FWIK_CHI;
        }
        if (opCode == GameLogic.FWIK_SUNMAO && Global.CurGameType == GameType.FLS)
        {
            OperateIcon.spriteName = "op_icon_kaimao";
            count = 3;
            m_OperateCode = GameLogic.FWIK_SUNMAO;
        }
        if (opCode == GameLogic.WIK_CHI_HU)
        {
            OperateIcon.spriteName = "icon_hu_count";
            count = 1;
            m_OperateCode = GameLogic.WIK_CHI_HU;
        }
        Card.EnableTouch(false);
        Card.Value = value;
        // LaiZi must hold at least LaiZiCount objects, each with a Card component. Markers are
        // only switched on here and never switched off.
        if (LaiZiCount > 0)
        {
            for (int i = 0; i < LaiZiCount; i++)
            {
                LaiZi[i].SetActive(true);
                LaiZi[i].GetComponent<Card>().EnableTouch(false);
            }
        }
    }

    private void OnOperateSelect(GameObject go)
    {
        MessageEvent.Instance.SendMessage("Game_Event_Game_Operate", new System.Collections.ArrayList() { m_OperateCode, m_Value, m_LaiZiCount, m_LZReplace });
    }
}
