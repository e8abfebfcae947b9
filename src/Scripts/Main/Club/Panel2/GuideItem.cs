using UnityEngine;

//引导项目
public class GuideItem : MonoBehaviour
{
    public int ItemIndex;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = BtnSelfOnClick;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// ItemIndex is sent as a boxed int; GuidePanelManager shows the text for 0 to 5.
    /// </summary>
    void BtnSelfOnClick(GameObject btn)
    {
        MessageEvent.Instance.SendMessage("Club_Event_See_Guide_Item", ItemIndex);
    }
}
