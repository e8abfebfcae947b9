/*
 * Panel listing the operations available for one tile. SetOperateCardGroup splits an operation
 * bitmask into one OperateCardGroupView per recognised bit, each added under the grid. The panel
 * destroys itself when any of three messages arrives, including the "Game_Event_Game_Operate" its
 * own entries send when clicked. The close button sends a pass and destroys the panel. Handlers
 * registered in Awake are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

//View and Controller
public class OperatePanelView : MonoBehaviour, DFICommand
{
    [SerializeField] private GameObject BtnClose;
    [SerializeField] private UIGrid OperateCardGroupGrid;

    private OperateType m_OperateType;

    /// <summary>
    /// The messages registered for this panel; Execute handles exactly these names.
    /// </summary>
    private string[] m_Messages = new string[]{
        "Game_Event_Game_Operate",
        "Game_Event_Game_Hu_Result_Notify",
        "Game_Event_Game_Hu_Result"
    };

	void Awake ()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
	}
	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(BtnClose).onClick = OnCloseClick;
	}

	void Update () 
    {
	}

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    /// <summary>
    /// All three messages close the panel. Choosing an operation, whether here or by another sender
    /// of the same message, removes the panel, and so does a hu result.
    /// </summary>
    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "Game_Event_Game_Hu_Result":
            case "Game_Event_Game_Hu_Result_Notify":
            case "Game_Event_Game_Operate":
                NGUITools.Destroy(gameObject);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The pass uses the same body shape as the entries' messages: WIK_NULL, then three zero bytes
    /// for value, LaiZiCount and LZReplace.
    /// </summary>
    private void OnCloseClick(GameObject go)
    {
        MessageEvent.Instance.SendMessage("Game_Event_Game_Operate", new System.Collections.ArrayList() { GameLogic.WIK_NULL, (byte)0, (byte)0, (byte)0 });
        NGUITools.Destroy(gameObject);
    }

    /// <summary>
    /// opCode is tested bit by bit with &amp;, so one call can add several entries. For example, a
    /// mask holding the WIK_DUI and WIK_SAN_ZHAO bits adds a dui entry and then a san-zhao entry.
    /// LaiZiCount and LZReplace are forwarded only for WIK_SI_CANG and non-ganta WIK_WU_CANG; every
    /// other entry gets zeros.
    /// </summary>
    public void SetOperateCardGroup(int opCode, byte value, int cardHuaCount, byte LaiZiCount = 0, byte LZReplace = 0, bool isGanTa = false)
    {
        if (opCode == GameLogic.WIK_NULL) 
		{
			return;
		}
        // 吃牌
        if ((opCode & GameLogic.FWIK_CHI) != 0 && Global.CurGameType == GameType.FLS)
        {
            SetOperateCardGroupView(GameLogic.FWIK_CHI, value, cardHuaCount, 0, 0, false);
        }
        //对
        if ((opCode & GameLogic.WIK_DUI) != 0)
        {
            SetOperateCardGroupView(GameLogic.WIK_DUI, value, cardHuaCount, 0, 0, false);
        }
        //三招
        if ((opCode & GameLogic.WIK_SAN_ZHAO) != 0)
        {
            SetOperateCardGroupView(GameLogic.WIK_SAN_ZHAO, value, cardHuaCount, 0, 0, false);
        }
        //四招
        if ((opCode & GameLogic.WIK_SI_ZHAO) != 0)
        {
            SetOperateCardGroupView(GameLogic.WIK_SI_ZHAO, value, cardHuaCount, 0, 0, false);
        }
        //开卯
        if ((opCode & GameLogic.FWIK_SUNMAO) != 0 && Global.CurGameType == GameType.FLS)
        {
            SetOperateCardGroupView(GameLogic.FWIK_SUNMAO, value, cardHuaCount, 0, 0, false);
        }
        //四藏
        if ((opCode & GameLogic.WIK_SI_CANG) != 0)
        {
            SetOperateCardGroupView(GameLogic.WIK_SI_CANG, value, cardHuaCount, LaiZiCount, LZReplace, false);
        }
        //五藏
        if ((opCode & GameLogic.WIK_WU_CANG) != 0 && !isGanTa)
        {
            SetOperateCardGroupView(GameLogic.WIK_WU_CANG, value, cardHuaCount, LaiZiCount, LZReplace, false);
        }
        //下巴丢
        if ((opCode & GameLogic.WIK_WU_CANG) != 0 && isGanTa)
        {
            SetOperateCardGroupView(GameLogic.WIK_WU_CANG, value, cardHuaCount, 0, 0, true);
        }

        // Chi hu is offered only in SDRSDZ.
        if (Global.CurGameType == GameType.SDRSDZ && (opCode & GameLogic.WIK_CHI_HU) != 0)
        {
            SetOperateCardGroupView(GameLogic.WIK_CHI_HU, value, cardHuaCount, 0,0);
        }
    }

    private void SetOperateCardGroupView(int opCode, byte value, int cardHuaCount, byte LaiZiCount, byte LZReplace, bool isGanTa = false)
    {

        // Loads the prefab on every call, adds it under the grid and doubles its x and y scale
        // before Set runs.
        GameObject item = Resources.Load("Prefabs/UI/Game/OperateCardGroup") as GameObject;
        item = NGUITools.AddChild(OperateCardGroupGrid.gameObject, item);
        item.transform.localScale = new Vector3(2f, 2f, 1f);
        item.gameObject.GetComponent<OperateCardGroupView>().Set(opCode, value, cardHuaCount, LaiZiCount, LZReplace, isGanTa);
    }
}
