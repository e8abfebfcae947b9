/*
 * Displays one playing card as an NGUI sprite. Setting Data redraws the sprite as "poker_" plus
 * the number, and DrawBG shows the card back. A click toggles the card between its rest height and
 * 15 units up with a half-second iTween move. Color, Value and Show only store values.
 */
using UnityEngine;
using System.Collections;

public class PokerView : MonoBehaviour
{
    private byte m_Color;
    public byte Color
    {
        get { return m_Color; }
        set { m_Color = value; }
    }

    private byte m_Value;
    public byte Value
    {
        get { return m_Value; }
        set { m_Value = value; }
    }

    private byte m_Data;
    public byte Data
    {
        get { return m_Data; }
        set 
        { 
            // Drawing uses the sprite fetched in Awake, so Data must not be set before Awake has
            // run.
            m_Data = value;
            DrawPoker();
        }
    }

    private UISprite m_Sprite;
    public UISprite Sprite
    {
        get { return m_Sprite; }
        set { m_Sprite = value; }
    }

    private bool m_Show;
    public bool Show
    {
        get { return m_Show; }
        set { m_Show = value; }
    }

    // Use this for initialization
    void Awake()
    {
        Sprite = GetComponent<UISprite>();
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnPokerClick;
    }

	// Update is called once per frame
	void Update () 
    {
	}

    void OnDestroy()
    {
    }

    private void OnPokerClick(GameObject go)
    {
        float y;
        // Only an exact y of 0 counts as down. Any other height, including one reached mid-tween,
        // sends the card back to 0.
        if (transform.localPosition.y == 0f)
        {
            y = 15f;
        }
        else
        {
            y = 0f;
        }
        Hashtable table = new Hashtable();
        table.Add("time", 0.5f);
        table.Add("islocal", true);
        table.Add("y", y);
        iTween.MoveTo(gameObject, table);
    }

    private void DrawPoker()
    {
        Sprite.spriteName = "poker_" + Data;
    }

    public void DrawBG()
    {
        Sprite.spriteName = "poker_bg";
    }
}
