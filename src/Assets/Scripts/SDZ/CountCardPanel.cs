/*
 * Tile counter panel. Each tile value goes through SwitchValue2Index and m_NumMap to pick one grid
 * in m_GridGroup. AddChild adds a non-touchable tile to that grid, DeleteChild removes that grid's
 * last tile and Clear empties every grid. Start hides the panel and centres it, so other code has
 * to show it. Instance refers to the most recently awakened panel.
 */
using UnityEngine;

public class CountCardPanel : MonoBehaviour 
{
    private static CountCardPanel _instance;
    //记牌器分类Grid
    public UIGrid[] m_GridGroup;
    //value与gridindex的映射表
    public int[] m_NumMap = new int[] { 7, 18, 10, 19, 20, 21, 12, 15, 16, 13, 6, 8, 0, 1, 2, 14, 9, 11, 3, 4, 5, 17 };

    public static CountCardPanel Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start() 
    {
        this.gameObject.SetActive(false);
        transform.localPosition = new Vector3(0, 0, 0);
    }

    public void AddChild(byte value)
    {
        int num = m_NumMap[GameLogic.SwitchValue2Index(value)];
        GameObject item = Resources.Load<GameObject>("Prefabs/UI/Game/CountCard");
        item = NGUITools.AddChild(m_GridGroup[num].gameObject, item);
        OutCard card = item.GetComponent<OutCard>();
        card.Card.EnableTouch(false);
        card.Card.Value = value;
        // Depth grows with the grid's child count, so each new tile draws above the earlier ones.
        card.Depth = m_GridGroup[num].transform.childCount + 10;
        m_GridGroup[num].Reposition();
    }


    /// <summary>
    /// num is the number of tiles to add: 3 for WIK_DUI and any unlisted code, 4 for WIK_SAN_ZHAO,
    /// 5 for WIK_SI_ZHAO. The first huacount tiles use the value plus 16. For example, WIK_SAN_ZHAO
    /// with huacount 1 adds one value+16 tile and three plain tiles.
    /// </summary>
    public void AddChilds(byte index,int code,int huacount)
    {
        int num = 3;
        int c = huacount;
        if (code == GameLogic.WIK_DUI)
        {
            num = 3;
        }
        else if (code == GameLogic.WIK_SAN_ZHAO)
        {
            num = 4;
        }
        else if (code == GameLogic.WIK_SI_ZHAO)
        {
            num = 5;
        }
        for (int i = 0; i < num; i++)
        {
            if (c > 0)
            {
                AddChild((byte)(GameLogic.SwitchIndex2Value(index) + 16));
                c--;
            }
            else
            {
                AddChild(GameLogic.SwitchIndex2Value(index));
            }
        }
    }

    public void DeleteChild(byte value)
    {
        Debug.LogWarning("删除记牌器 value =" + value);
        int n = m_NumMap[GameLogic.SwitchValue2Index(value)];
        // If the grid is already empty, nothing is removed but the grid is still repositioned.
        int count = m_GridGroup[n].gameObject.transform.childCount;
        if (count > 0)
        {
            NGUITools.Destroy(m_GridGroup[n].gameObject.transform.GetChild(count - 1));
        }
        m_GridGroup[n].Reposition();
        Debug.LogWarning("删除记牌器 value =" + value + ",index = " + n + ",count = " + count); 
    }

    public void Clear()
    {
        for (int i = 0; i < m_GridGroup.Length; i++)
        {
            while (m_GridGroup[i].gameObject.transform.childCount > 0)
            {
                NGUITools.Destroy(m_GridGroup[i].gameObject.transform.GetChild(0));
            }
        }
    }
}
