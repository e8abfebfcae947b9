/*
 * Fills a player panel: SetInfo decodes the name bytes and converts dwUserIP to dotted form
 * through Utility, and the close button, wired in Start, destroys the panel.
 */
using UnityEngine;

/// <summary>
/// 牌桌上点击头像显示的玩家信息面板: 昵称, ID, IP
/// </summary>
public class UserInfoManager : MonoBehaviour
{
    public UILabel lb_Name;
    public UILabel lb_ID;
    public UILabel lb_IP;
    public GameObject btn_Close;

    void Start()
    {
        UIEventListener.Get(btn_Close).onClick = (go) => NGUITools.Destroy(gameObject);
    }

    public void SetInfo(GamePlayer player)
    {
        lb_Name.text = Utility.GetPlatfromEncodingString(player.szName);
        lb_ID.text = "ID:" + player.dwUserID;
        lb_IP.text = "IP:" + Utility.Int2IP((int)player.dwUserIP);
    }
}
