/*
 * Replays a recorded game from a text file. Start reads the whole file at the static path into
 * m_AllLines, one entry per '\n'-separated line, each of the form code#data. SearchCode1 then
 * scans every line once to find where each round begins, filling RoundInfo and HaveRealRound and
 * broadcasting each header. A caller picks a round with PlayRound, which moves the read cursor
 * HangShu to that round's first line. isStart then runs Dispatch on a repeating timer, and each
 * tick sends one line as a message, split on '|' and ',' into lists of strings (code 1) or ints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PlayBackManager : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// Singleton backing field, assigned in Awake; Instance returns null until a PlayBackManager
    /// has woken.
    /// </summary>
    private static PlayBackManager _instnce;
    /// <summary>
    /// [当前回合]
    /// </summary>
    public int curRound = 1;
    /// <summary>
    /// [总回合数]
    /// </summary>
    public int allRound = 4;
    /// <summary>
    /// [有真是回合数]
    /// </summary>
    /// 
    public int HaveRealRound;
    /// <summary>
    /// [回合数行-数]
    /// </summary>
    public Dictionary<int, int> RoundInfo = new Dictionary<int, int>();
    public int ServerID;
    /// <summary>
    /// [是否开始]
    /// </summary>
    public bool isStartPlay;
    /// <summary>
    /// [数组]
    /// </summary>
    public string[] m_AllLines;
    /// <summary>
    /// 播放速度
    /// </summary>
    public float m_PlaySpeed;
    /// <summary>
    /// 当前数组索引
    /// </summary>
    private int m_Index;
    #endregion
    /// <summary>
    /// [单利模式访问类]
    /// </summary>
    public static PlayBackManager Instance
    {
        get { return _instnce; }
    }

    void Awake()
    {
        // Other components reach this object through Instance, so they should call it only after
        // this Awake has run.
        _instnce = this;
    }
    /// <summary>
    /// Must be set before this component's Start runs, because Start opens the file from it.
    /// </summary>
    public static string path = default(string);
    // Use this for initialization
    void Start()
    {
        Debug.Log("m_path = " + path);
        StreamReader sr = File.OpenText(path);
        string tt = sr.ReadToEnd();
        // A trailing newline leaves an empty last entry, and CheckData rejects that entry wherever
        // a line is checked.
        m_AllLines = tt.Split('\n');
        Debug.Log("文件行数：" + m_AllLines.Length + ",ff:" + tt);
        // The round index is built straight after loading, so PlayRound and HaveRealRound have
        // data before any playback starts.
        SearchCode1();
    }
    /// <summary>
    /// [查询回合数]
    /// </summary>
    private void SearchCode1()
    {
        //如果超过文本总长度则跳出循环
        if (m_Index >= m_AllLines.Length)
            return;
        string Content = m_AllLines[m_Index];
        // Only the line at m_Index, which starts at 0, is checked here; if the first line is empty
        // or lacks '#', no round is indexed and HaveRealRound stays 0.
        if (!CheckData(Content))
            return;
        for (int i = 0; i < m_AllLines.Length; i++)
        {
            string[] tempStr = m_AllLines[i].Split('#');
            // A line without '#' splits into one piece and is skipped.
            if (tempStr.Length >= 2)
            {
                int code = int.Parse(tempStr[0]);
                string data = tempStr[1];
                switch (code)
                {
                    //获取回合数并发送获取回合状态
                    case PlayBackCode.User:
                        {
                            #region code=1
                            Debug.LogWarning("code:" + code + ",行数：" + i);
                            // Header fields as the table view reads them: index 0 is the room id,
                            // 1 the round number and 2 the total round count.
                            string[] RoomData = data.Split('|');
                            List<int> temp = new List<int>();
                            temp.Add(int.Parse(RoomData[0]));
                            temp.Add(int.Parse(RoomData[1]));
                            temp.Add(int.Parse(RoomData[2]));
                            // Sent for every header line, not only the first line of each round,
                            // so listeners can receive it several times.
                            MessageEvent.Instance.SendMessage("Play_Back_Round_Info", temp);
                            if (!RoundInfo.ContainsKey(int.Parse(RoomData[1])))
                            {
                                int i1 = int.Parse(RoomData[1]);
                                RoundInfo.Add(i1, i);
                            }
                            #endregion
                        }
                        break;
                }
            }
        }
        // Counts the distinct round numbers found in the file, not the total stated in the header.
        HaveRealRound = RoundInfo.Count;
    }
    /// <summary>
    /// [播放第Round回合]
    /// </summary>
    /// <param name="Round">回合位置</param>
    public void PlayRound(int Round)
    {
        // Looks Round up as key i for i in 1..Count; a Round outside that range leaves HangShu
        // unchanged.
        for (int i = 1; i <= RoundInfo.Count; i++)
        {
            if (Round == i)
            {
                HangShu = RoundInfo[i];

            }
        }
    }

    /// <summary>
    /// Index of the next line Dispatch will read. It moves forward by one per tick and PlayRound
    /// repositions it.
    /// </summary>
    int HangShu = 0;
    /// <summary>
    /// [播放中文件速度设置 ]
    /// </summary>
    /// <param name="istrue"></param>
    /// <param name="speed"></param>
    public void isStart(bool istrue, float speed)
    {
        // Cancelling first makes a new call replace any running schedule instead of adding a
        // second one. When istrue is set, Dispatch first runs after one second and then every
        // speed seconds.
        if (istrue)
        {
            CancelInvoke("Dispatch");
            this.InvokeRepeating("Dispatch", 1f, speed);
        }
        else
        {
            CancelInvoke("Dispatch");
        }
    }
    /// <summary>
    /// [分发] 
    /// </summary>
    private void Dispatch()
    {
        //判断是否超过文本总行数
        if (HangShu >= m_AllLines.Length)
            return;
        //调用行列数据
        string Content = m_AllLines[HangShu];
        // An empty or '#'-less line returns without advancing HangShu, so every later tick stops
        // on that same line.
        if (!CheckData(Content))
            return;

        // HangShu advances only after the line has passed the check.
        string[] tempStr = m_AllLines[HangShu++].Split('#');
        if (tempStr.Length < 1)
            return;
        int code = int.Parse(tempStr[0]);
        string data = tempStr[1];
        Debug.LogWarning("Code:" + code + ",value:" + data);

        //如果出现两维数组就走1列表模式
        switch (code)
        {
            //回合玩家数据模式（A,B,C|D,E,F）
            case 1:
                // Data with no '|' is wrapped in a one-item array, so both senders always receive
                // an array.
                string[] Data2 = data.Contains("|") ? data.Split('|') : new string[1] { data };
                // Code 1 lines keep string values; for example, "a,b|c" becomes [["a","b"],["c"]].
                SendStringList(1, Data2);
                break;
            //下发卡牌
            default:
                string[] Data = data.Contains("|") ? data.Split('|') : new string[1] { data };
                // All other codes are parsed as ints; for example, "8#1,2|5" gives code 8 with
                // [[1,2],[5]].
                SendIntList(code, Data);
                break;
        }
    }


    /// <summary>
    /// [发送列表]
    /// </summary>
    /// <param name="code"></param>
    /// <param name="data"></param>
    private void SendStringList(int code, string[] data)
    {
        List<string[]> tempList = new List<string[]>();
        for (int i = 0; i < data.Length; i++)
        {
            //如果出现两维数组，则进行二次分割
            if (data[i].Contains(","))
            {
                //需要特殊处理的data
                string[] Format_data = data[i].Split(',');
                tempList.Add(Format_data);
            }
            else
            {
                //不许要特殊处理的data
                string[] Format_data = new string[1] { data[i] };
                tempList.Add(Format_data);
            }
        }
        // The message body is an ArrayList holding [code, List<string[]>].
        ArrayList totleMsg = new ArrayList();
        totleMsg.Add(code);
        totleMsg.Add(tempList);

        MessageEvent.Instance.SendMessage("Play_Back_String_Event", totleMsg);
    }
    private void SendIntList(int code, string[] data)
    {
        List<int[]> tempList = new List<int[]>();
        for (int i = 0; i < data.Length; i++)
        {
            //如果出现两维数组，则进行二次分割
            if (data[i].Contains(","))
            {
                //需要特殊处理的data
                string[] Format_data = data[i].Split(',');
                int[] Format_data2 = new int[Format_data.Length];
                for (int j = 0; j < Format_data.Length; j++)
                {
                    // int.Parse throws on a non-numeric piece, which ends this tick before
                    // anything is sent.
                    Format_data2[j] = int.Parse(Format_data[j]);
                }
                tempList.Add(Format_data2);
            }
            else
            {
                //不许要特殊处理的data
                int[] Format_data = new int[1] { Convert.ToInt32(data[i]) };
                tempList.Add(Format_data);
            }
        }
        // Uses the same [code, list] body shape as SendStringList, but on "Play_Back_Event".
        ArrayList totleMsg = new ArrayList();
        totleMsg.Add(code);
        totleMsg.Add(tempList);
        Debug.LogWarning("开始发送消息:" + code);
        MessageEvent.Instance.SendMessage("Play_Back_Event", totleMsg);
    }
    /// <summary>
    /// [解析数据组]
    /// </summary>
    /// <param name="data">数据组</param>
    /// <param name="code">标示码</param>
    private void AnalyzeData(int code, List<string[]> Content)
    {
        // Rebuilds the line text "code:a,b|c" from the parsed lists and logs it, the reverse of
        // the splitting in SendStringList.
        string s = code + ":";
        for (int i = 0; i < Content.Count; i++)
        {
            for (int j = 0; j < Content[i].Length; j++)
            {
                if (j != Content[i].Length - 1)
                {
                    s += Content[i][j].ToString() + ",";
                }
                else
                {
                    s += Content[i][j].ToString();
                }
            }
            if (i != Content.Count - 1)
            {
                s += "|";
            }
        }
        Debug.Log(s);
    }
    /// <summary>
    /// [解析数据组]
    /// </summary>
    /// <param name="data">数据组</param>
    /// <param name="code">标示码</param>
    private void AnalyzeData(int code, List<int[]> Content)
    {
        // Same rebuild as the string overload, applied to int lists.
        string s = code + ":";
        for (int i = 0; i < Content.Count; i++)
        {
            for (int j = 0; j < Content[i].Length; j++)
            {
                if (j != Content[i].Length - 1)
                {
                    s += Content[i][j].ToString() + ",";
                }
                else
                {
                    s += Content[i][j].ToString();
                }
            }
            if (i != Content.Count - 1)
            {
                s += "|";
            }
        }
        Debug.Log(s);
    }
    private bool CheckData(string content)
    {
        // Returns true only for a non-empty line that contains '#'.
        if (string.IsNullOrEmpty(content))
            return false;
        if (!content.Contains("#"))
            return false;
        return true;
    }
}
