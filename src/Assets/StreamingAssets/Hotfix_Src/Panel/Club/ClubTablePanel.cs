/*
 * Shows the current club's tables as a grid of kind-specific items and keeps it up to date by
 * polling the server. Start creates wTableCount empty items, then calls SendReqTableList at once
 * and every 7 seconds after that. Each request saves the previous table list and clears the
 * current one. The server answers with one ALL_CLUB_TABLE message per table and then a finish
 * message. On the finish message the panel compares the new list with the saved one and, if
 * anything changed, sorts it and redraws every grid slot. Single-table replies and free-server
 * replies update one item or start room creation between polls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

public class ClubTablePanel : MonoBehaviour, DFICommand
{
    /// <summary>
    /// OnSendTableFinish reaches items by child index, so this must hold the wTableCount children
    /// that Start creates.
    /// </summary>
    public GameObject Grid;
    public GameObject btn_Reflash;

    /// <summary>
    /// Awake and OnDestroy register and remove these names, and Execute switches on the same
    /// strings, so a new message needs an entry here and a case there.
    /// </summary>
    private string[] m_Messages =
    {
        "MDM_GP_CLUB_SUB_GP_ALL_CLUB_TABLE",
        "MDM_GP_CLUB_SUB_GP_ONE_CLUB_TABLE",
        "MDM_GP_CLUB_SUB_GP_CLUB_FREE_SERVER",
        "MDM_GP_CLUB_SUB_GP_ALL_CLUB_TABLE_SEND_FINIFH",
        "Club_Event_Join_Room",
    };

    /// <summary>
    /// m_TableList collects the tables of the reply in progress, and m_TableList1 holds the
    /// previous reply for IsSameData.
    /// </summary>
    private List<tagClubTable> m_TableList = new List<tagClubTable>();
    private List<tagClubTable> m_TableList1 = new List<tagClubTable>();

    void Awake()
    {
        // Awake runs before Start, so the handlers are in place before the first request goes out.
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    void Start()
    {
        for (int i = 0; i < ClubMainManager.m_GameClub.wTableCount; i++)
        {
            // The kind ID number is appended to the prefab path, so each game kind needs its own
            // item prefab, carrying one of the three table components checked below.
            GameObject item = UIManage.Instance.ShowPrefabs("Prefabs/Club/Panel3/ClubTableItem" + ClubMainManager.m_GameClub.wKindID, Grid);
            if (ClubMainManager.m_GameClub.wKindID == (int)GameType.SDR3A)
            {
                item.GetComponent<SanJingClubTable>().SetInfo(null, i);
            }
            if (ClubMainManager.m_GameClub.wKindID == (int)GameType.SDR5A)
            {
                item.GetComponent<WuJingClubTable>().SetInfo(null, i);
            }
            if (ClubMainManager.m_GameClub.wKindID == (int)GameType.SDRSBG)
            {
                item.GetComponent<SDRClubTable>().SetInfo(null, i);
            }
        }
        // The guard stops a second repeating schedule; a delay of 0 sends the first request at
        // once, then one every 7 seconds.
        if (!IsInvoking("SendReqTableList"))
        {
            InvokeRepeating("SendReqTableList", 0f, 7f);
        }

        UIEventListener.Get(btn_Reflash).onClick = OnBtnReflashClick;
    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    #region DFICommand
    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "MDM_GP_CLUB_SUB_GP_ALL_CLUB_TABLE":
                // Each message carries one table; the grid is only touched when the finish message
                // arrives.
                OnAllTableList((byte[])message.Body);
                break;

            case "MDM_GP_CLUB_SUB_GP_ONE_CLUB_TABLE":
                tagClubTable table = new tagClubTable();
                table.Init((byte[])message.Body);
                OnOneClubTable(table);
                break;

            case "MDM_GP_CLUB_SUB_GP_CLUB_FREE_SERVER":
                CMD_GP_FreeServer server = new CMD_GP_FreeServer();
                server.Init((byte[])message.Body);
                OnFreeServer(server);
                break;

            case "MDM_GP_CLUB_SUB_GP_ALL_CLUB_TABLE_SEND_FINIFH":
                OnSendTableFinish();
                break;

            case "Club_Event_Join_Room":
                // The body is a decimal string; uint.Parse throws on anything else. The reply
                // comes back as ONE_CLUB_TABLE and is handled by OnOneClubTable.
                uint number = uint.Parse((string)message.Body);

                UnityEngine.Debug.LogWarning("请求单个桌子 " + number);
                SendUtilsPlatform.SendReqOneTable(ClubMainManager.m_GameClub.dwClubID, number, ClubMainManager.m_KindID);
                break;
        }
    }

    #region act
    private void OnAllTableList(byte[] data)
    {
        UnityEngine.Debug.LogWarning("所有桌子回调 len = " + data.Length);
        UIManage.Instance.HideLoading();

        tagClubTable table = new tagClubTable();
        table.Init(data);
        m_TableList.Add(table);
    }

    private void OnFreeServer(CMD_GP_FreeServer server)
    {
        UnityEngine.Debug.LogWarning("空闲服务 server.cbCode = " + server.cbCode);

        // Code 0 means the server offered a free server, and a room is created on wServerID. Any
        // other code shows the server's message and polls again so the grid shows the current
        // tables.
        if (server.cbCode == 0)
        {
            ClubRoomOperatManager.Instance.CreateRoom(ClubMainManager.m_GameClub.wKindID, server.wServerID);
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, Utility.GetPlatfromEncodingString(server.cbMessage), true, "确定", null);
            SendReqTableList();
        }
    }

    private void OnSendTableFinish()
    {
        UnityEngine.Debug.LogWarning("所有桌子发送完成");
        UIManage.Instance.HideLoading();

        // An unchanged reply skips the redraw. An empty reply never counts as unchanged, so it
        // clears every slot below.
        if (IsSameData())
        {
            return;
        }
        SoftTable();

        // count is the next grid slot to fill. Only tables with dwInviteTableID of at least 100000
        // take a slot; for example 5 tables with 2 below that limit fill slots 0 to 2 and leave
        // count at 3.
        int count = 0;
        for (int i = 0; i < m_TableList.Count; i++)
        {
            UnityEngine.Debug.LogWarning("count:" + count + ",m_TableList[i].dwInviteTableID:" + m_TableList[i].dwInviteTableID + ", m_TableList.Count:" + m_TableList.Count);
            if (m_TableList[i].dwInviteTableID >= 100000)
            {
                UnityEngine.Debug.LogWarning("--------ClubID:" + ClubMainManager.m_GameClub.dwClubID);

                // GetChild needs the grid to have more children than there are qualifying tables;
                // there are wTableCount children.
                GameObject item = Grid.transform.GetChild(count).gameObject;
                if (ClubMainManager.m_GameClub.wKindID == (int)GameType.SDR3A)
                {
                    item.GetComponent<SanJingClubTable>().SetInfo(m_TableList[i], count);
                }
                if (ClubMainManager.m_GameClub.wKindID == (int)GameType.SDR5A)
                {
                    item.GetComponent<WuJingClubTable>().SetInfo(m_TableList[i], count);
                }
                if (ClubMainManager.m_GameClub.wKindID == (int)GameType.SDRSBG)
                {
                    item.GetComponent<SDRClubTable>().SetInfo(m_TableList[i], count);
                }

                count++;
            }
        }

        UnityEngine.Debug.LogWarning("---2222-----ClubID:" + ClubMainManager.m_GameClub.dwClubID);

        // Slots from count up to wTableCount - 1 are reset to empty; with wTableCount 8 and count
        // 3, slots 3 to 7 are cleared.
        if (count < ClubMainManager.m_GameClub.wTableCount)
        {
            for (int i = count; i < ClubMainManager.m_GameClub.wTableCount; i++)
            {
                GameObject item = Grid.transform.GetChild(i).gameObject;
                if (ClubMainManager.m_GameClub.wKindID == (int)GameType.SDR3A)
                {
                    item.GetComponent<SanJingClubTable>().SetInfo(null, i);
                }
                if (ClubMainManager.m_GameClub.wKindID == (int)GameType.SDR5A)
                {
                    item.GetComponent<WuJingClubTable>().SetInfo(null, i);
                }
                if (ClubMainManager.m_GameClub.wKindID == (int)GameType.SDRSBG)
                {
                    item.GetComponent<SDRClubTable>().SetInfo(null, i);
                }
            }
        }
        // UIGrid re-lays out its children after their contents changed.
        Grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Finds every item whose current table has the same dwInviteTableID and redraws it in place.
    /// Empty items return null and are skipped. The component type is chosen by m_KindID.
    /// </summary>
    private void OnOneClubTable(tagClubTable table)
    {
        UnityEngine.Debug.LogWarning("单个桌子回调");
        if (ClubMainManager.m_KindID == (int)GameType.SDR3A)
        {
            for (int i = 0; i < Grid.transform.childCount; i++)
            {
                tagClubTable temp_table = Grid.transform.GetChild(i).GetComponent<SanJingClubTable>().GetClubTable();
                if (temp_table != null && temp_table.dwInviteTableID == table.dwInviteTableID)
                {
                    UnityEngine.Debug.LogWarning("刷新单个桌子" + table.dwInviteTableID);

                    Grid.transform.GetChild(i).GetComponent<SanJingClubTable>().SetInfo(table, i);
                }
            }
        }
        if (ClubMainManager.m_KindID == (int)GameType.SDR5A)
        {
            for (int i = 0; i < Grid.transform.childCount; i++)
            {
                tagClubTable temp_table = Grid.transform.GetChild(i).GetComponent<WuJingClubTable>().GetClubTable();
                if (temp_table != null && temp_table.dwInviteTableID == table.dwInviteTableID)
                {
                    UnityEngine.Debug.LogWarning("刷新单个桌子" + table.dwInviteTableID);

                    Grid.transform.GetChild(i).GetComponent<WuJingClubTable>().SetInfo(table, i);
                }
            }
        }
        if (ClubMainManager.m_KindID == (int)GameType.SDRSBG)
        {
            for (int i = 0; i < Grid.transform.childCount; i++)
            {
                tagClubTable temp_table = Grid.transform.GetChild(i).GetComponent<SDRClubTable>().GetClubTable();
                if (temp_table != null && temp_table.dwInviteTableID == table.dwInviteTableID)
                {
                    UnityEngine.Debug.LogWarning("刷新单个桌子" + table.dwInviteTableID);

                    Grid.transform.GetChild(i).GetComponent<SDRClubTable>().SetInfo(table, i);
                }
            }
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Called by the timer, the refresh button and a failed free-server reply. The copy must be
    /// taken before Clear, because IsSameData compares the new reply against it.
    /// </summary>
    private void SendReqTableList()
    {
        UnityEngine.Debug.LogWarning("----请求桌子");
        m_TableList1 = new List<tagClubTable>(m_TableList);
        m_TableList.Clear();
        SendUtilsPlatform.SendReqAllTable(ClubMainManager.m_GameClub.dwClubID, ClubMainManager.m_GameClub.wKindID);
    }

    /// <summary>
    /// Returns true only when the new list is non-empty, has the same length as the old one, and
    /// matches it index by index on invite ID, current player count and seat user IDs.
    /// </summary>
    private bool IsSameData()
    {
        if (m_TableList.Count == 0)
        {
            return false;
        }
        if (m_TableList.Count != m_TableList1.Count)
        {
            return false;
        }

        for (int i = 0; i < m_TableList.Count; i++)
        {
            UnityEngine.Debug.LogWarning(string.Format("m_TableList.Count = {0}, m_TableList1.Count = {1}", m_TableList.Count, m_TableList1.Count));
            if (m_TableList[i].dwInviteTableID != m_TableList1[i].dwInviteTableID)
            {
                return false;
            }
            if (m_TableList[i].cbCurrentNumber != m_TableList1[i].cbCurrentNumber)
            {
                return false;
            }
            // Seats are compared position by position over the new table's seat array.
            for (int j = 0; j < m_TableList[i].ClubTableUser.Length; j++)
            {
                if (m_TableList[i].ClubTableUser[j].dwUserID != m_TableList1[i].ClubTableUser[j].dwUserID)
                {
                    return false;
                }
            }
        }
        return true;
    }

    private void OnBtnReflashClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        SendReqTableList();
    }

    /// <summary>
    /// Reorders m_TableList so that tables with a free seat come first and full tables come after,
    /// each group in arrival order. The first table's wChairCount is used for all tables. For
    /// example, with 4 chairs and player counts 4, 2, 4, 1, the order becomes 2, 1, 4, 4. A table
    /// whose count exceeds that chair count is in neither pass and is dropped.
    /// </summary>
    private void SoftTable()
    {
        if (m_TableList == null || m_TableList.Count == 0)
        {
            return;
        }

        int Count = m_TableList[0].wChairCount;

        List<tagClubTable> list = new List<tagClubTable>();
        foreach (tagClubTable tb in m_TableList)
        {
            if (GetTablePlayerCount(tb) < Count)
            {
                list.Add(tb);
            }
        }
        foreach (tagClubTable tb in m_TableList)
        {
            if (GetTablePlayerCount(tb) == Count)
            {
                list.Add(tb);
            }
        }

        m_TableList = new List<tagClubTable>(list);
    }

    /// <summary>
    /// Counts occupied seats among the first wChairCount entries; a user ID of 0 marks an empty
    /// seat.
    /// </summary>
    private int GetTablePlayerCount(tagClubTable table)
    {
        int count = 0;
        for (var i = 0; i < table.wChairCount; i++)
        {
            if (table.ClubTableUser[i].dwUserID != 0)
            {
                count++;
            }
        }
        return count;
    }
}
