/*
 * Shows an update prompt. The update button starts downloading the install package from the static
 * addrUrl through DownLoadManager. The other button hides the panel and sends
 * Common_Event_Check_VerSion.
 */
using UnityEngine;

public class UpdateVersion1 : MonoBehaviour
{

    public GameObject UpdateNow;
    public GameObject DontUpdate;
    /// <summary>
    /// Static and read only on click, so it needs a value before the update button is pressed.
    /// </summary>
    public static string addrUrl = string.Empty;
    private static UpdateVersion1 _instance;
    private int Instalupdate = 1;

    public static UpdateVersion1 Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Only the first instance is kept; a later copy still handles its own buttons, but
        // Instance keeps returning the first.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Start()
    {

        if (UpdateNow != null)
        {
            UIEventListener.Get(UpdateNow).onClick = CallBackUpdate;
        }
        if (DontUpdate != null)
        {
            UIEventListener.Get(DontUpdate).onClick = CallBackDontUpdate;
        }
    }

    void CallBackUpdate(GameObject bt)
    {
        DownLoadManager.Instance.StartDownLoadInstPag(addrUrl);

    }

    void CallBackDontUpdate(GameObject bt)
    {
        UIManage.Instance.HidePanel(this.gameObject);
        MessageEvent.Instance.SendMessage(NotiConst.Common_Event_Check_VerSion, null);
    }

    public void HideSelf()
    {
        UIManage.Instance.HidePanel(this.gameObject);
    }
}
