/*
 * One table card in a club lobby for a game that shows its scoring mode. SetInfo resets the card,
 * then fills the seats, room number, round count, scoring and payment labels from a tagClubTable.
 * A click on one of its seats arrives through the Club_Event_OnClick_Player broadcast and goes to
 * OnChairClick. With no table stored, that asks the server for a free table in the current club
 * and kind. Otherwise it broadcasts Club_Event_Join_Room with the invite ID when the table's
 * server appears among the servers listed for m_KindID.
 */
using UnityEngine;
using System.Collections.Generic;

public class SanJingClubTable : MonoBehaviour, DFICommand {

	/// <summary>
	/// 初始化
	/// </summary>
	public GameObject lb_TableID;
	/// <summary>
	/// Indexed by chair number, so it must hold at least wChairCount entries, each with a
	/// ClubTablePlayer.
	/// </summary>
	public GameObject[] Player; //0 for right
	public GameObject RuleGrid;
    /// <summary>
    /// Null while the card is empty; a click then requests a new table instead of joining.
    /// </summary>
    private tagClubTable m_ClubTable;
    public GameObject btn_Share;
    /// <summary>
    /// Slot 0 holds the room number, 1 the rounds, 2 the scoring mode and 3 the payment; four
    /// labels are required.
    /// </summary>
    public UILabel[] lb_RuleValue;
    public UILabel lb_TableNumber;
    public UILabel lb_RoundDes;
    //注册消息
    private string[] m_Messages = new string[] { "Club_Event_OnClick_Player" };
    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }


    //注销消息
    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    /// <summary>
    /// 执行消息
    /// </summary>
    /// <param name="message"></param>
    public void Execute(Message message)
    {
        switch (message.Name)
        {

            case "Club_Event_OnClick_Player":
                GameObject parentClubtable = (GameObject)message.Body;
                // All cards receive this broadcast, so the card compares the sent parent object
                // with itself and ignores the rest.
                if (parentClubtable == this.gameObject)
                {
                    OnChairClick();
                }
                break;
        }
    }



    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="">.</param>
    public void SetInfo(tagClubTable table,int number)
    {
        // With a null table the card ends up showing only its 1-based position, e.g. number 2
        // shows 3.
        Clear();

        lb_TableNumber.text = (number + 1).ToString();

        m_ClubTable = table;


        // The table is stored before this check, so a card with cbStatu 1 stays blank but a click
        // still tries to join it.
        if (table == null || table.cbStatu == 1)
        {
            return;
        }

        lb_TableID.GetComponent<UILabel>().text = "房号:[FFF2A8FF]" + m_ClubTable.dwInviteTableID + "[-]";
        int n = 0;
        for (int i = 0; i < table.wChairCount; i++)
        {
            if (table.dwInviteTableID == 887080)
            {
                Debug.LogWarning(i + ",887080 : " + table.ClubTableUser[i].dwUserID);
            }
            // Empty chairs (user ID 0) need no call, because Clear has already reset every seat.
            if (table.ClubTableUser[i].dwUserID != 0)
            {
                n++;
                Player[i].GetComponent<ClubTablePlayer>().SetInfo(table.ClubTableUser[i]);
            }
        }

        lb_RuleValue[1].text = "局数:[FFF2A8FF]" + table.cbRoundNumber + "局[-]";

        Debug.LogWarning("---------table.dwRules[0]:" + table.dwRules.Length);
        string str = string.Empty;
        // Only dwRules[0] equal to 2 selects 胡计分; any other value, including 255, shows 坡计分.
        if (table.dwRules[0] == 2)
        {
            str = "胡计分";
        }
        else
        {
            str = "坡计分";
        }
        lb_RuleValue[2].text = "计分:[FFF2A8FF]" + str + "[-]";

        //房屋ID
        lb_RuleValue[0].text = "房号:[FFF2A8FF]" + table.dwInviteTableID + "[-]";


        //支付方法
        if (table.cbPayDiamondFrom == 0)
        {
            lb_RuleValue[3].text = "支付:[FFF2A8FF]房主[-]";
        }
        else if (table.cbPayDiamondFrom == 1)
        {
            lb_RuleValue[3].text = "支付:[FFF2A8FF]群主[-]";

        }
        else if (table.cbPayDiamondFrom == 2)
        {
            lb_RuleValue[3].text = "支付:[FFF2A8FF]AA[-]";
        }

        Debug.LogWarning("----------------table.cbPayDiamondFrom:" + table.cbPayDiamondFrom);

        // Current round over total, e.g. 1 / 16.
        lb_RoundDes.text = table.cbCurrentNumber + " / " + table.cbRoundNumber;

    }


    void OnChairClick()
    {
        SoundManager.Instance.PlayButtonSound();
        if (m_ClubTable == null)
        {
            //Send Reqest to create table
            SendUtilsPlatform.SendReqFreeServer(ClubMainManager.m_GameClub.dwClubID, ClubMainManager.m_KindID);
        }
        else
        {
            //发送硬件链接消息
            Debug.LogWarning("发送加入消息" + m_ClubTable.dwInviteTableID);
            // m_KindID must have an entry in listGameServer. Every matching server sends its own
            // join broadcast, and no match sends none.
            List<tagGameServer>.Enumerator me = DataManager.Instance.listGameServer[(int)ClubMainManager.m_KindID].GetEnumerator();

            while (me.MoveNext())
            {
                if (me.Current.wServerID == m_ClubTable.wServerID)
                {
                    //发送加入房间信息
                    MessageEvent.Instance.SendMessage("Club_Event_Join_Room", m_ClubTable.dwInviteTableID.ToString());
                }
            }
        }
    }

    /// <summary>
    /// 获得桌子
    /// </summary>
    /// <returns></returns>
    public tagClubTable GetClubTable()
    {
        return m_ClubTable;
    }

    /// <summary>
    /// 清除信息
    /// </summary>
    void Clear()
    {

        // Dropping the table reference sends the next click down the create-table path.
        m_ClubTable = null;

        lb_TableID.GetComponent<UILabel>().text = string.Empty;
       

	    for (int i = 0; i < Player.Length; i++)
	    {
		
		    // Each seat resets to the sit sprite with no name and no avatar.
		    Player[i].GetComponent<ClubTablePlayer>().SetInfo(null);
		
	    }

        for (int i = 0; i < lb_RuleValue.Length; i++)
        {
            lb_RuleValue[i].text = string.Empty;
        }
        
    }
}
