/*
 * Drives the playback screen's controls. Messages from PlayBackManager fill the room header and
 * the round chooser, and the previous/next buttons move Cur_Round within the rounds actually
 * recorded. The start button sizes the progress slider from that round's line span, starts the
 * manager's timed Dispatch, moves its cursor to the round and swaps the chooser for the speed
 * panel. The speed and pause buttons restart or stop that timer using the DeltaTimes intervals.
 * Each round-number message steps the slider, and a round-end message stops playback and reopens
 * the chooser one second later.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 进度条
/// </summary>
public class FLSGameBackTableView : MonoBehaviour, DFICommand
{

    #region 状态

    /// <summary>
    /// 开始状态
    /// </summary>
    private bool isPause = true;
    /// <summary>
    /// 当前速度index
    /// </summary>
    private int SpeedIndex = 2;
    #endregion
    #region 按钮
    public GameObject btn_exit;
    /// <summary>
    /// 暂停
    /// </summary>
    public GameObject btn_Pause;
    /// <summary>
    /// 加快速度
    /// </summary>
    public GameObject btn_addSpeed;
    /// <summary>
    /// 减慢速度
    /// </summary>
    public GameObject btn_DisSpeed;
    /// <summary>
    /// 选择上一轮
    /// </summary>
    public GameObject btn_ShangRound;
    /// <summary>
    /// 选择下一轮
    /// </summary>
    public GameObject btn_XiaRound;
    /// <summary>
    /// 开始回放
    /// </summary>
    public GameObject btn_StartPlay;
    /// <summary>
    /// 头部信息
    /// </summary>
    public GameObject[] TitleInfo;
    /// <summary>
    /// 选择回放轮数的Panel
    /// </summary>
    public GameObject ChooseRoundPanel;
    /// <summary>
    /// 控制速度的Panel
    /// </summary>
    public GameObject ControlSpeedPanel;
    /// <summary>
    /// 回放是否结束
    /// </summary>
    public GameObject SliderObject;
    /// <summary>
    /// 游戏解散面板
    /// </summary>
    public GameObject DisGameTip;
    /// <summary>
    /// 房间logo
    /// </summary>
    public GameObject TableLogo;
    /// <summary>
    /// 回合显示
    /// </summary>
    public UILabel ui_Round;
    /// <summary>
    /// 规则显示
    /// </summary>
    public UILabel ui_Rule;
    /// <summary>
    /// 速度调整集合
    /// </summary>
    private static readonly float[] DeltaTimes = new float[] { 8, 4, 2, 1, 0.7f };
    /// <summary>
    /// 速度调整集合
    /// </summary>
    private static readonly string[] DeltaTimesShow = new string[] { "x0.25", "x0.5", "x1", "x2", "x3" };
    /// <summary>
    /// 玩家坐位表
    /// </summary>
    private static readonly int[,] PlayerNumberMap = {  {0, 2, 1},
        {1, 0, 2},  {2, 1, 0}      };
    #endregion
    #region 常量
    /// <summary>
    /// Bounds for SpeedIndex: indexes 0..4 map to DeltaTimes intervals of 8, 4, 2, 1 and 0.7
    /// seconds, shown as x0.25 through x3.
    /// </summary>
    private const int MinSpeedIndex = 0;
    private const int MaxSpeedIndex = 4;
    #endregion
    #region 引用
    /// <summary>
    /// These names are registered in Awake and removed in OnDestroy. Execute acts on six of them;
    /// the playback data events fall to its default case.
    /// </summary>
    private string[] m_Messages = {
                                      "Play_Back_Round_Info",
                                       "Game_Event_Room_Info",
                                        "Play_Back_Event",
                                          "Play_Back_String_Event",
                                           "Game_Event_Round_End",
                                             "Play_Back_Event",
                                               "Game_Event_Round_Cur_Number",
                                               "Game_Event_DisGame",
                                                 "Game_Event_UpData_CardCount"
    };
    #endregion
    #region 
    private void Awake()
    {
        // Registering in Awake lets the header messages that PlayBackManager sends from its Start
        // arrive here, because scene objects wake before any Start runs.
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }
    private void Start()
    {
        // Each button is wired only when it is assigned in the scene.
        if (btn_ShangRound != null)
        {
            UIEventListener.Get(btn_ShangRound).onClick = ShangRoundOnClickEvent;
        }
        if (btn_XiaRound != null)
        {
            UIEventListener.Get(btn_XiaRound).onClick = XiaRoundOnClickEvent;
        }
        if (btn_StartPlay != null)
        {
            UIEventListener.Get(btn_StartPlay).onClick = StartOnClickEvent;
        }
        if (btn_addSpeed != null)
        {
            UIEventListener.Get(btn_addSpeed).onClick = JiaSpeedOnClickEvent;
        }
        if (btn_DisSpeed != null)
        {
            UIEventListener.Get(btn_DisSpeed).onClick = JianSpeedOnClickEvent;
        }
        if (btn_Pause != null)
        {
            UIEventListener.Get(btn_Pause).onClick = PauseOnClickEvent;
        }
        if (btn_exit != null)
        {
            UIEventListener.Get(btn_exit).onClick = BtnExitOnClick;
        }
        // The logo stays hidden until UpdataRoomInfo receives room data.
        TableLogo.SetActive(false);
    }
    private void Update()
    {

    }
    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }
    /// <summary>
    /// [退出按钮]
    /// </summary>
    /// <param name="btn"></param>
    void BtnExitOnClick(GameObject btn)
    {
        // Returns to the scene named "Main".
        Application.LoadLevel("Main");
    }
    /// <summary>
    /// [初始化房间信息]
    /// </summary>
    /// <param name="RoomiD">房间ID</param>
    /// <param name="Round">当前回合数</param>
    /// <param name="AllRound">总回合数</param>
    private void IniteRoomInfo(int RoomiD, int CurRound, int AllRound)
    {
        // TitleInfo[0] holds the room id and TitleInfo[1] the "current / total" round text.
        TitleInfo[0].GetComponent<UILabel>().text = RoomiD.ToString();
        TitleInfo[1].GetComponent<UILabel>().text = CurRound.ToString() + " / " + AllRound.ToString();
        // All_Round caps how far the next-round button can go.
        All_Round = AllRound;
        ui_Rule.text = RoomiD.ToString() + " ";
        ui_Round.text = CurRound.ToString() + " / " + AllRound.ToString();
    }
    /// <summary>
    /// [更新房间信息]
    /// </summary>
    /// <param name="RoomiD">房间ID</param>
    /// <param name="Round">当前回合数</param>
    /// <param name="AllRound">总回合数</param>
    private void UpdataRoomInfo(List<string> list)
    {
        TableLogo.SetActive(true);
        // Fields are positional strings: 0 is the room id, 1 and 2 are the current and total
        // round, 5 the remaining count, 6 a flag whose value "1" picks the first rule text, and 7
        // the mode number. The other indexes are read per mode.
        TitleInfo[0].GetComponent<UILabel>().text = list[0];
        TitleInfo[1].GetComponent<UILabel>().text = list[1] + " / " + list[2];

        TitleInfo[3].GetComponent<UILabel>().text = list[6].Equals("1") ? "带坎带毛" : "不带坎不带毛";
        TitleInfo[5].GetComponent<UILabel>().text = "剩余 " + list[5];

        string addition = string.Empty;
        if (list[6].Equals("1"))
        {
            addition = " 带坎带毛 ";
        }
        else
        {
            addition = " 不带坎不带毛 ";
        }
        string totoleStr = string.Empty;

        totoleStr += " " + list[0] + " " + addition;
        //扯暗毛模式
        if (int.Parse(list[7]) == 4)
        {
            string rule = string.Empty;
            TableLogo.GetComponent<UISprite>().spriteName = "yichangoldgold";
            if (int.Parse(list[17]) == 2)
            {
                rule += " 扯暗毛 ";
            }
            string s = "底分" + list[14];
            rule += s;
            TitleInfo[4].GetComponent<UILabel>().text = s;
            // list[18] is read only when it exists, so shorter mode-4 data simply leaves that rule
            // word out.
            if (list.Count > 18 && int.Parse(list[18]) == 2)
            {
                rule += " 包铳 ";
            }
            ui_Rule.text = totoleStr + rule;
        }
        //当阳模式
        if (int.Parse(list[7]) == 2)
        {
            ui_Rule.text = totoleStr;
            TableLogo.GetComponent<UISprite>().spriteName = "table_logo_dangyang";
        }
        //远安模式
        if (int.Parse(list[7]) == 3)
        {
            string rule = string.Empty;
            TableLogo.GetComponent<UISprite>().spriteName = "table_logo_yuanan";
            // Example: list[10]="2", list[11]="1" and list[12]="2" append the first and third rule
            // words.
            if (int.Parse(list[10]) == 2)
            {
                rule += " 一棵树 ";
            }
            if (int.Parse(list[11]) == 2)
            {
                rule += " 两圆句 ";
            }
            if (int.Parse(list[12]) == 2)
            {
                rule += " 自摸带红 ";
            }
            ui_Rule.text = totoleStr + rule;
        }
        //资归模式
        if (int.Parse(list[7]) == 5)
        {
            string rule = string.Empty;
            TableLogo.GetComponent<UISprite>().spriteName = "ziguioldgold";
            // list[8] picks one of two texts; any value other than "1" or "2" adds neither.
            if (list[8].Equals("2"))
            {
                rule += "  三十一胡  ";
            }
            if (list[8].Equals("1"))
            {
                rule += "  二十一胡  ";
            }
            if (int.Parse(list[16]) == 2)
            {
                rule += "  查硬听  ";
            }
            if (int.Parse(list[16]) == 3)
            {
                rule += "  查软听  ";
            }
            if (int.Parse(list[15]) == 2)
            {
                rule += "  贴毛加分  ";
            }
            if (int.Parse(list[12]) == 2)
            {
                rule += "  自摸带红  ";
            }
            string temp = "底分" + list[14];
            // The base score text goes both into the rule line and into TitleInfo[4].
            TitleInfo[4].GetComponent<UILabel>().text = temp;
            rule += temp;
            ui_Rule.text = totoleStr + rule;
        }
        //星善模式
        if (int.Parse(list[7]) == 6)
        {
            string rule = string.Empty;
            TableLogo.GetComponent<UISprite>().spriteName = "xingshanoldgold";
            string temp = "底分" + list[14];
            TitleInfo[4].GetComponent<UILabel>().text = temp;
            if (int.Parse(list[17]) == 2)
            {
                rule += "  扯暗毛  ";
            }
            rule += temp;
            ui_Rule.text = totoleStr + rule;
        }
    }
    #endregion

    #region 方法
    public void Execute(Message message)
    {
        switch (message.Name)
        {
            //开始测算
            case "Game_Event_Round_Cur_Number":
                // Each round-number message advances the progress slider by one step.
                StartAnylseContent();
                break;
            //获取回合数
            case "Play_Back_Round_Info":
                // The body is the manager's [room id, round, total]. Cur_Round is shown in place
                // of temp[1], so the label follows the player's selection.
                List<int> temp = (List<int>)message.Body;
                IniteRoomInfo(temp[0], Cur_Round, temp[2]);
                // 显示面板以加载
                ChooseRoundPanel.SetActive(true);
                break;
            //更新房间信息
            case "Game_Event_Room_Info":
                UpdataRoomInfo((List<string>)message.Body);
                break;
            //回合结束
            case "Game_Event_Round_End":
                RoundEnd();
                break;
            //参数解散
            case "Game_Event_DisGame":
                // Hides the playback controls and shows the chooser, plus a tip whose text is the
                // message body string.
                SliderObject.SetActive(false);
                ChooseRoundPanel.SetActive(true);
                ControlSpeedPanel.SetActive(false);
                DisGameTip.SetActive(true);
                DisGameTip.transform.FindChild("Label").GetComponent<UILabel>().text = (string)message.Body;
                break;
            case "Game_Event_UpData_CardCount":
                // The body is the remaining count as an int.
                TitleInfo[5].GetComponent<UILabel>().text = "剩余 " + (int)message.Body;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// [控制当前回合数]
    /// </summary>
    /// <param name="btn"></param>
    int Cur_Round = 1;
    /// <summary>
    /// The lower bound is round 1; the label is rewritten after each change.
    /// </summary>
    private void ShangRoundOnClickEvent(GameObject btn)
    {
        if (Cur_Round <= 1)
        {
            return;
        }
        Cur_Round -= 1;
        ui_Round.text = Cur_Round.ToString() + " / " + All_Round.ToString();
    }
    /// <summary>
    /// [控制当前回合数]
    /// </summary>
    /// <param name="btn"></param>
    int All_Round = 4;
    /// <summary>
    /// Stops at the smaller of the rounds found in the file and the header's total; for example,
    /// with 2 of 4 rounds recorded it stops at 2.
    /// </summary>
    private void XiaRoundOnClickEvent(GameObject btn)
    {
        if (Cur_Round >= PlayBackManager.Instance.HaveRealRound)
        {
            return;
        }
        if (Cur_Round >= All_Round)
        {
            return;
        }
        Cur_Round += 1;
        ui_Round.text = Cur_Round.ToString() + " / " + All_Round.ToString();
    }

    /// <summary>
    /// [开始回放 开启协程 然后立即停止 -- 初始化速度]
    /// </summary>
    /// <param name="btn"></param>
    private void StartOnClickEvent(GameObject btn)
    {
        // Runs first so the slider's denominator matches the chosen round; it throws if that round
        // was never indexed.
        GetCurrentRoundData(Cur_Round);
        // Starts Dispatch at a 1-second interval. The first tick comes one second later, after
        // PlayRound below has moved the cursor within this same call.
        PlayBackManager.Instance.isStart(true, 1);
        PlayBackManager.Instance.PlayRound(Cur_Round);
        // Tells listeners to reset their board state before the round's first line is dispatched.
        MessageEvent.Instance.SendMessage("Game_Event_Clear_Data", null);
        ClearData();

    }
    /// <summary>
    /// [增加速度]
    /// </summary>
    /// <param name="btn"></param>
    private void JiaSpeedOnClickEvent(GameObject btn)
    {
        // The upper bound is index 4 (0.7 s). Stopping and restarting makes the new interval take
        // effect at once; for example, index 2 to 3 switches from 2 s to 1 s and shows x2. The
        // restart also starts Dispatch even after a pause.
        if (SpeedIndex + 1 > 4)
        {
            return;
        }

        //改index
        PlayBackManager.Instance.isStart(false, DeltaTimes[SpeedIndex]);
        SpeedIndex++;
        PlayBackManager.Instance.isStart(true, DeltaTimes[SpeedIndex]);
        SliderObject.transform.FindChild("Label").GetComponent<UILabel>().text = DeltaTimesShow[SpeedIndex];


    }
    /// <summary>
    /// [降低速度]
    /// </summary>
    /// <param name="btn"></param>
    private void JianSpeedOnClickEvent(GameObject btn)
    {
        // The lower bound is index 0 (8 s, shown as x0.25).
        if (SpeedIndex - 1 < 0)
        {
            return;
        }
        //改index         
        PlayBackManager.Instance.isStart(false, DeltaTimes[SpeedIndex]);
        SpeedIndex--;
        PlayBackManager.Instance.isStart(true, DeltaTimes[SpeedIndex]);
        SliderObject.transform.FindChild("Label").GetComponent<UILabel>().text = DeltaTimesShow[SpeedIndex];

    }
    /// <summary>
    /// [暂停]
    /// </summary>
    /// <param name="btn"></param>
    private void PauseOnClickEvent(GameObject btn)
    {
        // isPause starts true while Dispatch is running. The first click sets it to false, stops
        // the timer and labels the button "继续"; the next click resumes at the current speed
        // interval.
        isPause = !isPause;
        if (!isPause)
        {
            btn.transform.FindChild("Label").GetComponent<UILabel>().text = "继续";
        }
        else
        {
            btn.transform.FindChild("Label").GetComponent<UILabel>().text = "暂停";
        }
        //调用管理类中方法停止回放
        //传递速度
        PlayBackManager.Instance.isStart(isPause, DeltaTimes[SpeedIndex]);
    }
    #region 回合数结束
    /// <summary>
    /// [一回合结束]
    /// </summary>
    private void RoundEnd()
    {
        //调用管理类中方法停止回放
        PlayBackManager.Instance.isStart(false, 1);
        //显示新回合选择
        StartCoroutine(SetChooseRoundPanel(true));
    }
    /// <summary>
    /// Runs one second after RoundEnd stops playback; Value true shows the chooser and hides the
    /// slider and speed panel.
    /// </summary>
    IEnumerator SetChooseRoundPanel(bool Value)
    {
        yield return new WaitForSeconds(1f);
        ChooseRoundPanel.SetActive(Value);
        SliderObject.gameObject.SetActive(!Value);
        ControlSpeedPanel.SetActive(!Value);
    }
    #endregion
    /// <summary>
    /// [清除数据]
    /// </summary>
    private void ClearData()
    {
        // Resets before a new round so the slider starts again from zero.
        SliderIndex = 0;
        ChooseRoundPanel.SetActive(false);
        ControlSpeedPanel.SetActive(true);
        DisGameTip.SetActive(false);
    }
    /// <summary>
    /// Line count of the chosen round, set by GetCurrentRoundData. It is a float so the slider
    /// ratio is not integer division.
    /// </summary>
    private float Cur_Round_Count = 0;
    private float SliderIndex = 0;
    /// <summary>
    /// [开始测算内容]
    /// </summary>
    private void StartAnylseContent()
    {
        SliderObject.gameObject.SetActive(true);
        SliderIndex++;
        // Example: the 15th step of a 30-line round sets the slider to 0.5.
        SliderObject.transform.FindChild("BgGround").GetComponent<UISlider>().value = SliderIndex / Cur_Round_Count;
    }
    /// <summary>
    /// [获取当前回合数据]
    /// </summary>
    /// <param name="CurRound"></param>
    private void GetCurrentRoundData(int CurRound)
    {
        // RoundInfo gives the index of the round's first line.
        int TempData = PlayBackManager.Instance.RoundInfo[CurRound];
        int TempData2 = 0;
        //如果是真实回合数中的下一回合，则直接取就可以了
        if (CurRound == PlayBackManager.Instance.HaveRealRound)
        {
            // The last recorded round runs to the end of the file; for example, RoundInfo {1:0,
            // 2:30} with 200 lines gives 170 lines for round 2.
            int strlenth = PlayBackManager.Instance.m_AllLines.Length - TempData;
            string[] MyData = new string[strlenth];
            for (int j = 0; j < strlenth; j++)
            {
                MyData[j] = PlayBackManager.Instance.m_AllLines[j + TempData];
            }
            Cur_Round_Count = MyData.Length;
        }
        //否则尝试读取下一回合的起始行数
        else
        {
            // Any other round ends where the next one starts; in the example above, round 1 gives
            // 30 - 0 = 30 lines.
            TempData2 = PlayBackManager.Instance.RoundInfo[CurRound + 1];
            int strlenth = TempData2 - TempData;
            string[] MyData = new string[strlenth];
            for (int j = 0; j < strlenth; j++)
            {
                MyData[j] = PlayBackManager.Instance.m_AllLines[j + TempData];
            }
            Cur_Round_Count = MyData.Length;
        }
    }
    #endregion


}
