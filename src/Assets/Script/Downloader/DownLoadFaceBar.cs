/*
 * Runs a progress bar that grows in fixed steps on a timer. Update adds up frame time and, each
 * time deltaTime has passed, widens the Bar widget and writes its width as a percentage of
 * maxLength to Lable. SetLoad picks the mode and shows Panel. Mode 0 creeps toward a cap, mode 1
 * fills quickly and then resets and hides the panel, and any other value leaves the bar still.
 */
using UnityEngine;

public class DownLoadFaceBar : MonoBehaviour 
{
    private static DownLoadFaceBar _instance;

    public static DownLoadFaceBar Instance
    {
        get
        {
            return _instance;
        }
    }

    public GameObject Bar;
    public GameObject Panel;
    public GameObject Lable;
    private float mFrameTime;                      //记录每帧时间差值，将依次每时间差累加
    public int maxLength = 160;                  //下载条最大长度
    public float deltaTime = 0.1f;              //一次下载时间
    /// <summary>
    /// Starts at 2, so the bar stays still until SetLoad is called; mode 1 sets it back to 2 when
    /// it finishes.
    /// </summary>
    private int IsLoad = 2;            //0加载中 1下载完成

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        mFrameTime += Time.deltaTime;
        int mFrameIndex = (int)(mFrameTime / deltaTime);    //计算此次更新下载条长度
        if (mFrameIndex > 0)
        {
            // Keeps the leftover time. With deltaTime 0.1, a 0.25 s frame gives index 2 and leaves
            // 0.05, yet the bar still moves only one step.
            mFrameTime -= mFrameIndex * deltaTime;          //减去此次计算长度正确位置
            int nowLength = Bar.GetComponent<UIWidget>().width;
            if (IsLoad == 0)
            {
                // With maxLength 160 the bar grows by 5 while under 150, so mode 0 stops near 150
                // (93%) until mode 1 takes over.
                if (nowLength < maxLength - 10)
                {
                    Bar.GetComponent<UIWidget>().width = nowLength + 5;
                }
                Lable.GetComponent<UILabel>().text = (Bar.GetComponent<UIWidget>().width*100/maxLength).ToString() + "%";
            }
            else if (IsLoad == 1)
            {
                
                if (nowLength < maxLength - 20)
                {
                    Bar.GetComponent<UIWidget>().width = nowLength + 20;
                }
                else
                {
                    Bar.GetComponent<UIWidget>().width = 0;
                    Panel.SetActive(false);
                    IsLoad = 2;
                }
                Lable.GetComponent<UILabel>().text = (Bar.GetComponent<UIWidget>().width * 100 / maxLength).ToString() + "%";
            }
        }
    }

    public void SetLoad(int load)
    {
        IsLoad = load;
        Panel.SetActive(true);
    }
}
