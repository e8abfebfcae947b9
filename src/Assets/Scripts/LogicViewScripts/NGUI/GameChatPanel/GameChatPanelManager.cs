/*
 * Builds and runs the in-game chat panel. Awake stores the first instance and points the shared
 * easychat table at the male phrases. Start wires the tab, exit, send and twelve emotion buttons,
 * then spawns one ChatItem row per phrase except index 4. Typed text, phrase rows and emotions all
 * go through SendGameChat, which destroys the panel and then hands the text to SendUtilsPlatform.
 * Phrases are sent as {index} and emotions as {11} to {22}, so both use the same brace format.
 */
using UnityEngine;

public class GameChatPanelManager : MonoBehaviour
{

    #region 单例
    private static GameChatPanelManager _instance;
    public static GameChatPanelManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion 

    #region 成员变量
    public GameObject btn_Send;
    public UIInput input;

    public GameObject grid;
    string Content
    {
        get
        {
            return input.value;
        }
    }

    public GameObject btn_Spr;
    public GameObject btn_Tex;
    public GameObject btn_exit;

    public GameObject SprPanel;
    public GameObject TexPanel;
    public GameObject[] btn_Emotion;
    #endregion
    #region 常量
    public static readonly string[] easychat_male = new string[]{
"你这是要逆天的节奏啊！",
"我打错牌了，整个一悲剧啊！",
"我了个去的，我的牌太奇葩了！",
"我得意的笑，我得意的笑！",
"我一秒钟几十万上下的，你快点！",
"美女，我们交换电话吧！",
"我有事离开一会儿！",
"我回来了！"
};

    public static readonly string[] easychat_female = new string[]{
"你这是要逆天的节奏啊！",
"我打错牌了，整个一悲剧啊！",
"我了个去的，我的牌太奇葩了！",
"我得意的笑，我得意的笑！",
"我一秒钟几十万上下的，你快点！",
"土豪，我们做个朋友吧！",
"我有事离开一会儿！",
"我回来了！"
};
    /// <summary>
    /// This shared table is read by ChatItemManager.SetInfo and stays null until a panel's Awake
    /// runs; rows are only created in Start, after Awake.
    /// </summary>
    public static string[] easychat = null;

    #endregion

    #region Unity回调
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        easychat = easychat_male;

    }
    void Start()
    {
        UIEventListener.Get(btn_Spr).onClick = BtnSprOnClick;
        UIEventListener.Get(btn_Tex).onClick = BtnTexOnClick;
        UIEventListener.Get(btn_exit).onClick = ExitEvent;

        // btn_Emotion must hold at least twelve entries, or Start throws IndexOutOfRangeException
        // here.
        for (int i = 0; i < 12; ++i)
        {
            UIEventListener.Get(btn_Emotion[i]).onClick = EmotionBtnOnClick;
        }

        // This local hides the static easychat field, so the row loop below reads the male table
        // whatever the static holds.
        string[] easychat = null;
        {
            easychat = easychat_male;
        }
        if (btn_Send != null)
        {
            UIEventListener.Get(btn_Send).onClick = SendCallBack;
        }
        if (gameObject != null)
        {
            UIEventListener.Get(gameObject).onClick = SelfCallback;
        }
        for (int i = 0; i < easychat.Length; i++)
        {
            // Index 4 gets no row, so the eight phrases give seven rows, for indices 0-3 and 5-7.
            if (i == 4)
            {
                continue;
            }
            GameObject cell = Resources.Load("Prefabs/UI/GameChat/ChatItem") as GameObject;
            cell = NGUITools.AddChild(grid, cell);
            cell.GetComponent<ChatItemManager>().SetInfo(i);
        }
        // Reposition lays the new rows out at once.
        grid.GetComponent<UIGrid>().repositionNow = true;
        grid.GetComponent<UIGrid>().Reposition();
    }
    void Update()
    {

    }
    #endregion
    #region 公共业务逻辑
    void SendCallBack(GameObject go)
    {
        if (string.IsNullOrEmpty(Content))
        {
            return;
        }
        // Line breaks become spaces, so "hi\nthere" is sent as "hi there".
        string text = Content.Replace("\n", " ");
        SendGameChat(text);
        input.value = string.Empty;
    }
    void SelfCallback(GameObject go)
    {
        HideSelf();
    }

    void ExitEvent(GameObject btn)
    {
        NGUITools.Destroy(this.gameObject);
    }
    public void SendGameChat(string content)
    {
        // Hiding comes before the send, so every path that sends also closes the panel.
        HideSelf();
        SendUtilsPlatform.SendGameChat(content);
    }
    public void HideSelf()
    {
        NGUITools.Destroy(this.gameObject);
    }
    #endregion

    #region 表情业务逻辑
    void EmotionBtnOnClick(GameObject go)
    {
        string goName = go.name;
        int chatType = -1;
        switch (goName)
        {
            case "btn_1":
                chatType = 1;
                break;
            case "btn_2":
                chatType = 2;
                break;
            case "btn_3":
                chatType = 3;
                break;
            case "btn_4":
                chatType = 4;
                break;
            case "btn_5":
                chatType = 5;
                break;
            case "btn_6":
                chatType = 6;
                break;
            case "btn_7":
                chatType = 7;
                break;
            case "btn_8":
                chatType = 8;
                break;
            case "btn_9":
                chatType = 9;
                break;
            case "btn_10":
                chatType = 10;
                break;
            case "btn_11":
                chatType = 11;
                break;
            case "btn_12":
                chatType = 12;
                break;
            default:
                break;
        }
        // btn_1 to btn_12 map to 11 to 22, so btn_3 sends {13}; an unmatched name leaves chatType
        // at -1 and sends {9}.
        SendGameChat("{"+(10+chatType)+"}");
    }
    #endregion
    #region 聊天按钮切换业务逻辑
    void BtnSprOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        SprPanel.SetActive(true);
        TexPanel.SetActive(false);
    }

    void BtnTexOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        SprPanel.SetActive(false);
        TexPanel.SetActive(true);
    }
    #endregion
}
