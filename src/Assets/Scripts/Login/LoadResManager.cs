//加载资源的类
using UnityEngine;

public class LoadResManager : MonoBehaviour {

    // 加载资源管理类
    public GameObject Manager;
    public GameObject bar;
    public GameObject Tip;
    public GameObject panel;

    // UI元素
    private UIWidget barwid;

    /// <summary>
    /// curLength is the bar width out of maxLength, advanced in maxLoad equal steps by SendLoading.
    /// </summary>
    private int maxLength = 300;
    private int maxLoad = 10;
    private int curLength;
    private int LoadCount;

    //加载项
    private bool App_isLoad = false;
    private bool UI_isLoad = false;
    private bool Socket_isLoad = false;
    private bool Data_isLoad = false;
    private bool Anysdk_isLoad = false;
    private bool Sound_isLoad = false;
    private bool Http_isLoad = false;
    private bool Match_isLoad = false;
    private bool Room_isLoad = false;
    private bool CheckVer_isLoad = false;

    //单例
    private static LoadResManager _instance;


    private string CurrentLoad = string.Empty;
    public static LoadResManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Only the first instance becomes Instance; later ones leave the static field untouched.
    /// </summary>
    void Awake()
    {

        if (_instance == null)
        {
            _instance = this;
        }

    }


    void Start()
    {
        barwid = bar.GetComponent<UIWidget>();
       

        // Starts the timeout through Utility.Wait with 60 and OutTime as the callback; nothing in
        // this class stops it.
        StartCoroutine(Utility.Wait(60,OutTime));
        panel.SetActive(true);

        
    }


    void OutTime()
    {
        UIManage.Instance.ShowPanel("Prefabs/UI/Login/LoadResOutTime");

        // The timeout panel sets its Instance in its own Awake, so it is checked before
        // CurrentLoad is written into it.
        if (LoadResOutTime.Instance != null)
        {
            LoadResOutTime.Instance.SetText(CurrentLoad);
        }
    
    }


    private void SendLoading()
    {
        if (LoadCount <= maxLoad)
        {

            LoadCount++;


        }


        // Integer math: with LoadCount 4, 300 * 4 / 10 gives 120.
        curLength = maxLength * LoadCount / maxLoad;

    }



    void Update()
    {


    }
}
