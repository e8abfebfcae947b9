/*
 * Listens for playback player-info, score, count and face-download messages: Awake registers the
 * eight names in m_Messages and OnDestroy removes them. Execute's switch has only a default case,
 * so every received message has no effect here, and OnDownLoadFinish has an empty body.
 */
using UnityEngine;

/// <summary>
/// 发拉斯用户信息
/// </summary>
public class FLSUserInfo : MonoBehaviour, DFICommand
{
    /// <summary>
    /// The same array is passed to both registration and removal, which keeps the two lists in
    /// step.
    /// </summary>
    private string[] m_Messages = {
                                    "Play_Back_User1_Info1", "Play_Back_User2_Info2", "Play_Back_User3_Info3",
                                    "Play_Back_User1_Score", "Play_Back_User2_Score", "Play_Back_User3_Score",
                                    "Play_Back_User_Tong_Count","Common_Event_DownLoadFace_Finish"
    };

    void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }


    #region 方法事件

    #region 事件
    public void Execute(Message message)
    {
        switch (message.Name)
        {

            default:
                break;
        }
    }
    #endregion


    #region 下载头像完成
    /// <summary>
    /// [下载头像完成]  
    /// </summary>
    /// <param name="userid"></param>
    private void OnDownLoadFinish(uint userid)
    {
    }
    #endregion

  
    #endregion
}
