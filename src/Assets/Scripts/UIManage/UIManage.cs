/*
 * Loads UI prefabs from Resources, instantiates them under the object named UI Root through
 * NGUITools.AddChild, and destroys them through HidePrefabs, which ignores null. Alerts and panels
 * are returned to the caller untracked, while one message box and one loading mask are tracked in
 * fields, so their Show methods replace or reuse them. Instance is set in Awake.
 */
using UnityEngine;

/// <summary>
/// UI 管理: 提示框, 确认框, 加载遮罩, 面板和预设的显示与隐藏 (都挂在 UI Root 下)
/// </summary>
public class UIManage : MonoBehaviour
{
    private static UIManage _instance;
    public static UIManage Instance
    {
        get { return _instance; }
    }

    private GameObject m_Loading;
    private GameObject m_MessageBox;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>提示框: 标题, 内容, 是否显示按钮, 按钮文字, 点击回调 (点击后关闭)</summary>
    public void ShowAlert(string title, string msg, bool showBtn = true, string btnText = "确定", UIEventListener.VoidDelegate callback = null)
    {
        // Each call makes a new alert, so alerts stack; the click handler captures this alert and
        // destroys it before calling callback.
        GameObject alert = ShowPrefabs("Prefabs/UI/Common/AlertPrefab");
        SetLabel(alert, "Title", title);
        SetLabel(alert, "Msg", msg);
        Transform btn = alert.transform.Find("BtnOK");
        btn.gameObject.SetActive(showBtn);
        SetLabel(btn.gameObject, "Label", btnText);
        UIEventListener.Get(btn.gameObject).onClick = (go) =>
        {
            HidePrefabs(alert);
            if (callback != null)
                callback(go);
        };
        Debug.Log("ShowAlert : " + msg);
    }

    /// <summary>确认框: 确定和取消回调, 由回调自己关闭 (MessageBox(Clone)); 没有回调的按钮直接关闭</summary>
    public void ShowMessageBox(string title, string msg, UIEventListener.VoidDelegate okCallback, UIEventListener.VoidDelegate cancelCallback = null)
    {
        // Closing the previous box first keeps just one box tracked in m_MessageBox.
        HideMessageBox();
        m_MessageBox = ShowPrefabs("Prefabs/UI/Common/MessageBox");
        SetLabel(m_MessageBox, "Title", title);
        SetLabel(m_MessageBox, "Msg", msg);
        // The handlers capture this local rather than m_MessageBox, so they destroy this box even
        // after a newer one has replaced it.
        GameObject box = m_MessageBox;
        // A given callback replaces the default close, so it must close the box itself, for
        // example through HideMessageBox.
        UIEventListener.Get(box.transform.Find("BtnOK").gameObject).onClick = okCallback ?? ((go) => HidePrefabs(box));
        UIEventListener.Get(box.transform.Find("BtnCancel").gameObject).onClick = cancelCallback ?? ((go) => HidePrefabs(box));
        Debug.Log("ShowMessageBox : " + msg);
    }

    public void HideMessageBox()
    {
        HidePrefabs(m_MessageBox);
        m_MessageBox = null;
    }

    /// <summary>加载遮罩, time 秒后自动关闭 (0 为不自动关闭)</summary>
    public void ShowLoading(int time = 0)
    {
        if (m_Loading == null)
            m_Loading = ShowPrefabs("Prefabs/UI/Common/Mask");
        // Cancelling first lets the latest call decide: ShowLoading(10) then ShowLoading(3) hides
        // after 3 seconds, and ShowLoading(0) after a timed call keeps the mask until HideLoading.
        CancelInvoke("HideLoading");
        if (time > 0)
            Invoke("HideLoading", time);
    }

    public void HideLoading()
    {
        CancelInvoke("HideLoading");
        HidePrefabs(m_Loading);
        m_Loading = null;
    }

    public GameObject ShowPanel(string path)
    {
        return ShowPrefabs(path);
    }

    public void HidePanel(GameObject panel)
    {
        HidePrefabs(panel);
    }

    /// <summary>在 parent (为空时 UI Root) 下实例化预设</summary>
    public GameObject ShowPrefabs(string path, GameObject parent = null)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (parent == null)
            parent = GameObject.Find("UI Root");
        return NGUITools.AddChild(parent, prefab);
    }

    /// <summary>在 parent (为空时 UI Root) 下实例化预设, 并命名为 name</summary>
    public GameObject ShowPrefabs(string path, string name, GameObject parent = null)
    {
        GameObject go = ShowPrefabs(path, parent);
        // A null or empty name keeps the (Clone) name Unity gives on instantiation.
        if (!string.IsNullOrEmpty(name))
            go.name = name;
        return go;
    }

    public void HidePrefabs(GameObject go)
    {
        if (go != null)
            NGUITools.Destroy(go);
    }

    public void HideScene(GameObject go)
    {
        HidePrefabs(go);
    }

    /// <summary>是否在牌桌中</summary>
    public bool IsHaveGameObject()
    {
        return Application.loadedLevelName == "Game" || Application.loadedLevelName == "SDZ";
    }

    public void ShowMainGroup(MainGroup group)
    {
        // The cast keeps the number, so MainGroup 0 to 4 must match the values of
        // Global.EnumMainUIGroupState.
        Global.MainUIGroupState = (Global.EnumMainUIGroupState)group;
    }

    /// <summary>系统消息滚动显示</summary>
    public void ShowSysMsg(string content)
    {
        if (MsgPanelManager.Instance != null)
            MsgPanelManager.Instance.AddMsg(content);
    }

    private void SetLabel(GameObject root, string path, string text)
    {
        Transform t = root.transform.Find(path);
        // A missing child or label is skipped, so a prefab without Title simply shows no title.
        if (t != null && t.GetComponent<UILabel>() != null)
            t.GetComponent<UILabel>().text = text;
    }
}
