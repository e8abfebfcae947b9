/*
 * Shows guide text for the entry chosen through the Club_Event_See_Guide_Item message, which
 * carries a GuideItem's ItemIndex. The panel subscribes in Awake and unsubscribes in OnDestroy.
 * Each message clears the text list and refills it from GuideContent. The exit button hides only
 * the detail area.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuidePanelManager : MonoBehaviour ,DFICommand
{
    public GameObject ui_DetailContent;
    public GameObject btn_Exit;

    /// <summary>
    /// In OnClickEvent only the length of these arrays is read; the shown text comes from
    /// GuideContent.
    /// </summary>
    private string[] Content1 = new string[] { "点击“我的俱乐部”按钮，根据弹窗输入你想加入的俱乐部ID等待俱乐部主席审核通过即可。" };
    private string[] Content2 = new string[] {"点击右下角“俱乐部”图标，就可以创建游戏俱乐部。创建游戏俱乐部同时就设置俱乐部开房规则。" };
    private string[] Content3 = new string[] { "向好友推荐你的下载二维码，进入大厅点击“我的俱乐部”按钮，输入俱乐部ID，俱乐部主席同意或者拒绝该好友，同意该好友就可以进入俱乐部。" };
    private string[] Content4 = new string[] { "玩家只要点俱乐部成员列表，点击“退出”按钮即可。俱乐部主席需要清理成员，直接点击“清除”按钮即可。" };
    private string[] Content5 = new string[] { "被俱乐部主席信任的好友，点击“我的俱乐部”可以看到桌面，点击“入座”即可创建房间。" };
    private Dictionary<int, string> GuideContent = new Dictionary<int, string>()
    {
        {0,"点击“我的俱乐部”按钮，根据弹窗输入你想加入的俱乐部ID等待俱乐部主席审核通过即可。" },
        {1,"点击右下角“俱乐部”图标，就可以创建游戏俱乐部。创建游戏俱乐部同时就设置俱乐部开房规则。" },
        {2,"向好友推荐你的下载二维码，进入大厅点击“我的俱乐部”按钮，输入俱乐部ID，俱乐部主席同意或者拒绝该好友，同意该好友就可以进入俱乐部。" },
        {3,"玩家只要点俱乐部成员列表，点击“退出”按钮即可。俱乐部主席需要清理成员，直接点击“清除”按钮即可。" },
        {4,"被俱乐部主席信任的好友，点击“我的俱乐部”可以看到桌面，点击“入座”即可创建房间。" },
        {5,"来这玩游戏  demo10001"}
    };

    private string[] Content6 = new string[] { "来这玩游戏  demo10001" };

    /// <summary>
    /// The names registered with MessageEvent; Execute must handle every name listed here.
    /// </summary>
    private string[] m_Messages = new string[] { 
		"Club_Event_See_Guide_Item"
	};
    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    /// <summary>
    /// The message body is unboxed as an int, so the sender must send a boxed int index.
    /// </summary>
    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "Club_Event_See_Guide_Item":
                OnClickEvent((int)message.Body);
                break;
        }
    }
    /// <summary>
    /// Callers must pass 0 to 5: any other index leaves Content null before the loop reads its
    /// length. The list is cleared first so entries never pile up between clicks.
    /// </summary>
    void OnClickEvent(int index)
    {
        ui_DetailContent.SetActive(true);
        ui_DetailContent.GetComponent<UITextList>().Clear();
        string[] Content = null;
        if(index == 0)
        {
            Content = Content1;
        }
        if (index == 1)
        {
            Content = Content2;
        }
        if (index == 2)
        {
            Content = Content3;
        }
        if (index == 3)
        {
            Content = Content4;
        }
        if (index == 4)
        {
            Content = Content5;
        }

        if (index == 5)
        {
            Content = Content6;
        }

        // Each Content array has one element, so index 2 adds GuideContent[2] once followed by one
        // empty line.
        for (int i = 0; i < Content.Length; i++)
        {
            if (GuideContent.ContainsKey(index))
            {
                ui_DetailContent.GetComponent<UITextList>().Add(GuideContent[index]);
            }
            ui_DetailContent.GetComponent<UITextList>().Add(string.Empty);
        }
    }
    void BtnExitOnClick(GameObject btn)
    {
        ui_DetailContent.SetActive(false);
    }
}
