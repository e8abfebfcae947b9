/*
 * Backs one game-kind button. SetInfo stores the kind id, shows the star only for kind 300 and,
 * for any kind except 333, keeps the name and picks the sprite "game_btn_<kindid>". A click plays
 * the button sound and broadcasts the stored kind id as Club_Event_OnClick_Game_Button.
 */
using UnityEngine;

public class GameButtonItem : MonoBehaviour 
{
	
	private ushort m_KindID;
	private string m_GameName;
    public GameObject ui_Star;
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(this.gameObject).onClick = OnSelfClick;

        Debug.LogWarning("GameButtonItem.Start() m_KindID = " + m_KindID);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
    public void SetInfo(string name , ushort kindid)
    {
        m_KindID = kindid;
        if (m_KindID == 300)
        {
            ui_Star.SetActive(true);
        }
        Debug.LogWarning("GameButtonItem.SetInfo()  kindid = " + kindid + ", m_KindID = " + m_KindID);
        // For kind 333 the name and sprite stay as they were, but m_KindID is still stored, so
        // clicks still send 333.
        if (kindid != 333)
        {
            m_GameName = name;
            gameObject.GetComponent<UISprite>().spriteName = "game_btn_" + kindid;
        }
    }
	//玩家点击按钮
	private void OnSelfClick(GameObject go)
	{
        SoundManager.Instance.PlayButtonSound();
        Debug.LogWarning("发送请求俱乐部列表 m_KindID = " + m_KindID);
        MessageEvent.Instance.SendMessage("Club_Event_OnClick_Game_Button", m_KindID);
	}
}
