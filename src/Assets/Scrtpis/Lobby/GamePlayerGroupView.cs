/*
 * Registers this view for two named game messages while it is alive and numbers its child player
 * views by their array position. Registration happens in Awake and removal in OnDestroy, using the
 * same m_Messages array.
 */
using System;
using UnityEngine;

public class GamePlayerGroupView : MonoBehaviour, DFICommand
{
    [SerializeField]
    private GameObject[] m_Players;

    private string[] m_Messages = new string[] { 
        "Game_User_Status", 
        "Game_User_Enter",
    };

    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    // Use this for initialization
    void Start()
    {
        SetPlayerGroupChair();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    #region 消息处理

    public void Execute(Message message)
    {
        // Both registered messages are received and matched here, but neither case takes any
        // action.
        switch (message.Name)
        {
            case "Game_User_Status":
                break;
            case "Game_User_Enter":
                break;
        }
    }

    #endregion 消息处理

    private void SetPlayerGroupChair()
    {
        int length = m_Players.Length;
        
        for (int i = 0; i < length; i++)
        {
            // Every element of m_Players must carry a GamePlayerView, or GetComponent returns null
            // and this line throws. Number is set to the element's position in the array.
            m_Players[i].GetComponent<GamePlayerView>().Number = i;

            Log.Debug("Player HashCode=" + m_Players[i].GetHashCode());
        }
    }

    /// <summary>
    /// 设置当前用户为下家的玩家的显示
    /// </summary>
    private void SetOtherPlayer()
    { 
    
    }
}   
