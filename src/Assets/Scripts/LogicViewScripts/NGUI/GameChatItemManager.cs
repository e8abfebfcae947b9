/*
 * Each quick-chat row looks up its phrase by index in GameChatPanelManager.easychat, and a click
 * sends that index in braces, such as {2}, then closes the panel.
 */
using UnityEngine;

public class ChatItemManager : MonoBehaviour
{
    public int chattype;
    public UILabel lable;
    string Content;
    #region Unity回调
    void Start()
    {
        if (gameObject!=null)
        {
            UIEventListener.Get(gameObject).onClick = Callback;
        }
    }
    #endregion
    public void SetInfo(int type)
    {
        chattype = type;
        Content = GameChatPanelManager.easychat[chattype];
        lable.text = Content;
    }
    #region 业务逻辑
    void Callback(GameObject go)
    {
        GameChatPanelManager.Instance.SendGameChat("{"+chattype.ToString()+"}");
        GameChatPanelManager.Instance.HideSelf();
    }
    #endregion
}
