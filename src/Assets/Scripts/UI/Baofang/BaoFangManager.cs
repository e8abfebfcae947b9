/*
 * Turns room-level server messages into game UI: the end of all rounds, round counters, the shared
 * room number, dismissal requests, votes and results, and player IPs. The handler registers for
 * its message names in Awake and removes them in OnDestroy. Execute parses each raw body and hands
 * it to a matching On… method. The static round and room fields are written by the round-data and
 * share-ID messages and later read when the final results panel is built. Dismissal replies and
 * results are re-broadcast as Game_Event_DisGame_Reply and Game_Event_DisGame_Result, which is how
 * the SDRSDZ dismissal panel receives them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class BaoFangManager : MonoBehaviour, DFICommand
{
    CmdBaofang.CMD_S_AllGameRoundsEnd RoundsEnd;
    /// <summary>
    /// These are static so other code can read them without a reference; m_AllRound stays 4 until a
    /// round-data message arrives.
    /// </summary>
    public static int m_RoomID = 0;
    public static int m_CurRound = 0;
    public static int m_AllRound = 4;

    //全部结束判断
    bool isAllRoundsEnd = false;

    public static Dictionary<uint, long> playerAttr = new Dictionary<uint, long>();

    /// <summary>
    /// Each name here has a matching case in Execute. A name added here without a case reaches
    /// default and is ignored.
    /// </summary>
    string[] m_Events = new string[] 
    { 
        "MDM_GF_GAME_SUB_S_ALL_GAME_ROUNDS_END" ,
        "MDM_GF_GAME_SUB_S_ROUND_DATA" ,
        "MDM_GF_GAME_SUB_S_SHARE_SERVER_ID",
        "MDM_GF_GAME_SUB_S_APPLY_DISMISSION",
        "MDM_GF_GAME_SUB_S_APPLY_DISMISSION_REPLY",
        "MDM_GF_GAME_SUB_S_APPLY_DISMISSION_RESULT",
        "MDM_GF_GAME_SUB_S_SEND_USER_IPS",
        "MDM_GF_GAME_SUB_S_SEND_USER_SCORE",
        "Game_Event_Game_Ready"
                                                                                                          
    };


    void Awake()
    {
        // Registering in Awake means no message is missed before Start. The matching removal in
        // OnDestroy stops messages from reaching a destroyed instance.
        MessageEvent.Instance.RegMultiCmd(this, m_Events);
    }
	// Use this for initialization
	void Start () {
        
	}

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Events);
    }

    /// <summary>
    /// 分去消息类型请自行定义
    /// </summary>
    /// <param name="msg"></param>
    public void Execute(Message msg)
    {
        switch (msg.Name)
        {
            case "MDM_GF_GAME_SUB_S_ALL_GAME_ROUNDS_END":
                // Leftover settings, IP-warning, alert and game-end panels are removed first so
                // they cannot sit over the final results panel.
                ClearPrefabs();
                CmdBaofang.CMD_S_AllGameRoundsEnd cmdAllEnd = new CmdBaofang.CMD_S_AllGameRoundsEnd();
                cmdAllEnd.Init((byte[])msg.Body);
                OnAllGameRoundsEnd(cmdAllEnd);
                break;

            case "MDM_GF_GAME_SUB_S_ROUND_DATA":
                CmdBaofang.CMD_S_InviteRoundData cmdroundData = new CmdBaofang.CMD_S_InviteRoundData();
                cmdroundData.Init((byte[])msg.Body);
                // OnAllGameRoundsEnd compares these two counters to choose between a delayed and
                // an immediate results panel.
                m_CurRound = cmdroundData.cbCurrentRound;
                m_AllRound = cmdroundData.cbTotalRound;
                break;

            case "MDM_GF_GAME_SUB_S_SHARE_SERVER_ID":
                CmdBaofang.CMD_S_ShareServerID cmdShareServerID = new CmdBaofang.CMD_S_ShareServerID();
                cmdShareServerID.Init((byte[])msg.Body);
                m_RoomID = (int)cmdShareServerID.dwShareServerID;
                // The room number is also saved under the "roomid" key, and sdzAllGameEndView
                // reads it from there for its header.
                PlayerPrefs.SetString("roomid", m_RoomID.ToString());
                break;

            case "MDM_GF_GAME_SUB_S_APPLY_DISMISSION":
                CmdBaofang.CMD_S_ApplyDissmissionGameReq cmdApplyReq = new CmdBaofang.CMD_S_ApplyDissmissionGameReq();
                cmdApplyReq.Init((byte[])msg.Body);
                OnApplyDismission(cmdApplyReq);
                break;

            case "MDM_GF_GAME_SUB_S_APPLY_DISMISSION_REPLY":
                CmdBaofang.CMD_S_ApplyDissmissionGameReply cmdDissReply = new CmdBaofang.CMD_S_ApplyDissmissionGameReply();
                cmdDissReply.Init((byte[])msg.Body);
                OnApplyDismissionReply(cmdDissReply);
                break;
            case "MDM_GF_GAME_SUB_S_APPLY_DISMISSION_RESULT":
                CmdBaofang.CMD_S_ApplyDissmissionGameResult cmdDissResult = new CmdBaofang.CMD_S_ApplyDissmissionGameResult();
                cmdDissResult.Init((byte[])msg.Body);
                OnApplyDismissionResult(cmdDissResult);
                break;

            case "MDM_GF_GAME_SUB_S_SEND_USER_IPS":
                CmdBaofang.CMD_S_PLAYER_IP cmdIP = new CmdBaofang.CMD_S_PLAYER_IP();
                cmdIP.Init((byte[])msg.Body);

                // SDRSDZ games get no same-IP check from this message, so the else branch is left
                // empty.
                if (Global.CurGameType != GameType.SDRSDZ)
                    OnSendUserIPS(cmdIP);
                else
                {
                }
                break;

            case "MDM_GF_GAME_SUB_S_SEND_USER_SCORE":
                OnSendUserScore((byte[])msg.Body);
                break;

            case "Game_Event_Game_Ready":
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Closes any open location view and logs the command. If the current round equals the total,
    /// the game played out and the panel is shown after a 0.5 s delay; for example, round 4 of 4 is
    /// delayed, while a room dismissed at round 2 of 4 shows it at once.
    /// </summary>
    public void OnAllGameRoundsEnd(CmdBaofang.CMD_S_AllGameRoundsEnd cmd)
    {
        GameObject resultView = GameObject.Find("UserLocationView(Clone)");
        if (resultView != null)
        {
            NGUITools.Destroy(resultView);
        }

        Log4netHelper.GetLogger().WriteLog(cmd.ToString());
        if (m_CurRound == m_AllRound)
        {
            StartCoroutine(IEShowAllEndPanel(cmd));            
        }
        else
        {
            ShowAllEndPanel(cmd);
        }
    }

    /// <summary>
    /// Delayed twin of ShowAllEndPanel. The list order cmd, room ID, total rounds must not change,
    /// because sdzAllGameEndView.SetSdzAllEnd reads items 0, 1 and 2 by position and casts them.
    /// </summary>
    IEnumerator IEShowAllEndPanel(CmdBaofang.CMD_S_AllGameRoundsEnd cmd)
    {
        yield return new WaitForSeconds(0.5f);
        ArrayList list = new ArrayList();
        list.Add(cmd);
        list.Add(m_RoomID);
        list.Add(m_AllRound);

        GameObject GameEndView = null;        

        if (Global.CurGameType == GameType.FLS)//fls与其他的母牛不同
        {
            GameEndView = GameObject.Find("GameEndView");
        }
        else
        {
            GameEndView = GameObject.Find("GameEndPanel");
        }

        // When a per-round end view is pending, the flag is cleared so this happens once, and the
        // list is broadcast later as All_Rounds_Panel instead of a panel being created here.
        if (DataManager.Instance.isHaveGameEnd)
        {
            DataManager.Instance.isHaveGameEnd = false;
            StartCoroutine(SendGameEndView(list));
        }
        else
        {
            // SDRSDZ has its own results prefab; every other game type uses the shared one.
            if (Global.CurGameType == GameType.SDRSDZ)
            {
                GameObject AllEndView = UIManage.Instance.ShowPrefabs("Prefabs/UI/BaoFang/sdzAllGameEndView", null);
                sdzAllGameEndView script = AllEndView.GetComponent<sdzAllGameEndView>();
                script.SetSdzAllEnd(list);

            }
            else
            {
                GameObject AllEndView = UIManage.Instance.ShowPrefabs("Prefabs/UI/Game/AllGameRoundEndPrefabs", null);
                allGameEndManager endPanelManager = AllEndView.GetComponent<allGameEndManager>();
                endPanelManager.SetInfo(list);
            }
        }

    }

    /// <summary>
    /// Same steps as IEShowAllEndPanel without the wait. A change to the list layout or the prefab
    /// choice must be made in both.
    /// </summary>
    void ShowAllEndPanel(CmdBaofang.CMD_S_AllGameRoundsEnd cmd)
    {
        ArrayList list = new ArrayList();
        list.Add(cmd);
        list.Add(m_RoomID);
        list.Add(m_AllRound);

        GameObject GameEndView = null;

        if (Global.CurGameType == GameType.FLS)//fls与其他的母牛不同
        {
            GameEndView = GameObject.Find("GameEndView(Clone)");
        }
        else
        {
            GameEndView = GameObject.Find("GameEndPanel");
        }


        if (DataManager.Instance.isHaveGameEnd)
        {
            DataManager.Instance.isHaveGameEnd = false;
            StartCoroutine(SendGameEndView(list));
        }
        else
        {
            if (Global.CurGameType == GameType.SDRSDZ)
            {
                GameObject AllEndView = UIManage.Instance.ShowPrefabs("Prefabs/UI/BaoFang/sdzAllGameEndView", null);
                sdzAllGameEndView script = AllEndView.GetComponent<sdzAllGameEndView>();
                script.SetSdzAllEnd(list);

            }
            else
            {
                GameObject AllEndView = UIManage.Instance.ShowPrefabs("Prefabs/UI/Game/AllGameRoundEndPrefabs", null);
                allGameEndManager endPanelManager = AllEndView.GetComponent<allGameEndManager>();
                endPanelManager.SetInfo(list);
            }
        }
 
    }

    /// <summary>
    /// 一些动画导致的局结束晚到一会并属玩家退出
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    IEnumerator SendGameEndView(ArrayList list)
    {
        yield return new WaitForSeconds(2f);
        // Receivers of All_Rounds_Panel get the same three-item list and must read it in the same
        // order.
        MessageEvent.Instance.SendMessage("All_Rounds_Panel", list);
        
    }

    void OnRoundData(CmdBaofang.CMD_S_InviteRoundData cmd)
    {

    }

    void OnShareServerID(CmdBaofang.CMD_S_ShareServerID cmd)
    {



    }

    /// <summary>
    /// The IP warning is closed so it does not cover the vote. An open dismissal panel makes the
    /// method return, so repeated requests do not stack a second copy.
    /// </summary>
    void OnApplyDismission(CmdBaofang.CMD_S_ApplyDissmissionGameReq cmd)
    {
        if (GameObject.Find("ShowUserIP(Clone)") != null)
            NGUITools.Destroy(GameObject.Find("ShowUserIP(Clone)"));

        if (Global.CurGameType == GameType.SDRSDZ)
        {
            if (GameObject.Find("SDZDisGameView(Clone)") != null)
                return;
            // The panel is parented to the game panel found by its clone name.
            GameObject DisGamePf = UIManage.Instance.ShowPrefabs("Prefabs/UI/BaoFang/SDZDisGameView", GameObject.Find("GamePanel(Clone)"));
            sdzDisGameView script = DisGamePf.GetComponent<sdzDisGameView>();
            script.SetDisGameInfo(cmd);
        }
        else
        {
            if (GameObject.Find("DismissionGame(Clone)") != null)
                return;

            GameObject DisGamePf = UIManage.Instance.ShowPrefabs("Prefabs/UI/Game/DismissionGame", GameObject.Find("GamePanel(Clone)"));
            DismissionGameView script = DisGamePf.GetComponent<DismissionGameView>();
            script.SetInfo(cmd);
        }
    }

    void OnApplyDismissionReply(CmdBaofang.CMD_S_ApplyDissmissionGameReply cmd)
    {
        // The reply is broadcast first so the SDRSDZ panel gets it even when no DismissionGameView
        // exists.
        MessageEvent.Instance.SendMessage("Game_Event_DisGame_Reply", cmd);
        if (DismissionGameView.Instance == null)
            return;
        DismissionGameView.Instance.setUserStatus(cmd);
    }

    /// <summary>
    /// On a refusal the generic panel is closed. On approval the panel is told to stop its timer
    /// and show its exit button. The result is then broadcast whatever its value.
    /// </summary>
    void OnApplyDismissionResult(CmdBaofang.CMD_S_ApplyDissmissionGameResult cmd)
    {
        GameObject DisGame = GameObject.Find("DismissionGame(Clone)");

        if (!cmd.bAgree)
        {
            Debug.LogWarning("ccCur:" + m_CurRound + ",m_AllRound:" + m_AllRound + "RoundsEnd:" + RoundsEnd);
            if (DisGame != null)
            {
                NGUITools.Destroy(DisGame);
            }
        }
        else
        {
            if (DisGame != null)
            {
                MessageEvent.Instance.SendMessage("Game_Event_DisGame_Panel_Btn_Exit_True", null);
            }

        }


        MessageEvent.Instance.SendMessage("Game_Event_DisGame_Result", cmd);
    }

    /// <summary>
    /// Compares the IPs of the first two chairs that are not this player's. For example, with dwIP
    /// {A, B, A} and my chair 1, chairs 0 and 2 are taken and both hold A, so a warning naming both
    /// players appears. Chairs after the second other chair are not checked.
    /// </summary>
    void OnSendUserIPS(CmdBaofang.CMD_S_PLAYER_IP cmd)
    {
        int num = 0;
        uint[] userIP = new uint[2];
        int[] userIndex = new int[2];
        for (int i = 0; i < cmd.dwIP.Length; i++)
        {
            if (num >= 2)
                break;

            if (i == DataManager.Instance.GameData.meChairID)
                continue;
            userIP[num] = cmd.dwIP[i];
            Debug.LogWarning("玩家IP：" + cmd.dwIP[i] + ",,i:" + i + "index:" + num);
            userIndex[num] = i;
            num++;
        }

        // An IP of zero is treated as unknown and never triggers a warning.
        if (num == 2 && userIP[0] != 0 && userIP[0] == userIP[1])
        {
            GamePlayer _otherPlayer1 = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, userIndex[0]);
            GamePlayer _otherPlayer2 = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, userIndex[1]);
            if (_otherPlayer1 == null || _otherPlayer2 == null)
                return;

            string context = "玩家" + Utility.GetPlatfromEncodingString(_otherPlayer1.szName) + "、"
                             + Utility.GetPlatfromEncodingString(_otherPlayer2.szName) + "在同一IP下，是否继续游戏？";

            // A warning that is already open is left as it is and no second one is added.
            if (GameObject.Find("ShowUserIP(Clone)") != null)
                return;

            GameObject obj = UnityEngine.Resources.Load("Prefabs/UI/Game/ShowUserIP") as UnityEngine.GameObject;
            obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj as GameObject);
            ShowUserIPView script = obj.GetComponent<ShowUserIPView>();
            script.SetContent(context);
        }
    }

    //山东二人的
    void OnSdzSendUserIPS(CmdBaofang.CMD_S_PLAYER_IP cmd)
    {

        Dictionary<uint, List<int>> ipDic = new Dictionary<uint, List<int>>();
        for (int i = 0; i < cmd.dwIP.Length; i++)
        {
            if (i == DataManager.Instance.GameData.meChairID)
                continue;
            if (cmd.dwIP[i] != 0)
            {
                if (!ipDic.ContainsKey(cmd.dwIP[i]))
                {
                    ipDic.Add(cmd.dwIP[i], new List<int>() { i });
                }
                else
                {
                    ipDic[cmd.dwIP[i]].Add(i);
                }
            }
        }

        // The keys are copied to a list so the loop walks a fixed snapshot while reading the
        // dictionary.
        List<uint> ipKeys = new List<uint>(ipDic.Keys);
        string context = string.Empty;
        foreach (uint ips in ipKeys)
        {
            if (ipDic[ips].Count > 1)
            {
                List<int> chairs = ipDic[ips];
                for (int j = 0; j < chairs.Count; j++)
                {
                    GamePlayer _otherPlayer1 = RoomManager.Instance.GetTableChairPlayer(DataManager.Instance.GameData.meTableID, chairs[j]);
                    context = context + _otherPlayer1.szName + ",";
                }
            }
        }

        if (context != string.Empty)
        {
            context = context + "在同一IP下";

            GameObject obj = UnityEngine.Resources.Load("Prefabs/UI/Game/ShowUserIP") as UnityEngine.GameObject;
            obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj as GameObject);
            ShowUserIPView script = obj.GetComponent<ShowUserIPView>();
            script.SetContent(context);
        }
    }

    void OnSendUserScore(byte[] data)
    {

    }

    /// <summary>
    /// Compares the two lists regardless of order: [3, 1] equals [1, 3]. Both lists are sorted in
    /// place, so callers see them reordered.
    /// </summary>
    bool ListEquals(List<int> data1, List<int> data2)
    {
        if (data1.Count != data2.Count)
            return false;
        data1.Sort();
        data2.Sort();
        for (int i = 0; i < data1.Count; i++)
        {
            if (data1[i] != data2[i])
                return false;
        }
        return true;
    }

    /// <summary>
    /// Each panel is looked up by its clone name and destroyed only if it is present.
    /// </summary>
    void ClearPrefabs()
    {
        if (GameObject.Find("SettingPanel(Clone)") != null)
            NGUITools.Destroy(GameObject.Find("SettingPanel(Clone)"));
        if (GameObject.Find("ShowUserIP(Clone)") != null)
            NGUITools.Destroy(GameObject.Find("ShowUserIP(Clone)"));
        if (GameObject.Find("AlertPrefab(Clone)") != null)
            NGUITools.Destroy(GameObject.Find("AlertPrefab(Clone)"));
        if (GameObject.Find("GameEndPanel(Clone)") != null)
            NGUITools.Destroy(GameObject.Find("GameEndPanel(Clone)"));
    }

}
