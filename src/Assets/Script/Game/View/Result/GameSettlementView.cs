/*
 * Shows the end-of-game result panel. On the game-end message it turns itself on and, after three
 * seconds, reveals the background and grid and writes each named player's nickname into
 * consecutive rows. Each of its three buttons posts a matching click message through MessageEvent,
 * then Init clears and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameSettlementView : MonoBehaviour, DFICommand
{
    #region

    [SerializeField]
    private GameObject m_BG;
    [SerializeField]
    private GameObject m_Grid;
    [SerializeField]
    private GameObject m_BtnReady;
    [SerializeField]
    private GameObject m_BtnChangeTable;
    [SerializeField]
    private GameObject m_BtnExit;

    private string[] m_Messages = new string[] { 
        "Game_Event_Game_End"
    };

    #endregion

    #region Mono生命周期函数

    private void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }
    private void Start()
    {
        Init();

        if (m_BtnReady != null)
        {
            UIEventListener.Get(m_BtnReady).onClick = OnBtnClick;
        }

        if (m_BtnChangeTable != null)
        {
            UIEventListener.Get(m_BtnChangeTable).onClick = OnBtnClick;
        }
        if (m_BtnExit != null)
        {
            UIEventListener.Get(m_BtnExit).onClick = OnBtnClick;
        }

        // Init has already deactivated the object, so the panel stays hidden until the game-end
        // message arrives.
        this.gameObject.SetActive(false);
    }

    private void Update()
    {
        
    }

    private void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }
    #endregion

    #region Command 事件

    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "Game_Event_Game_End":
                // The object is activated first because Unity cannot start a coroutine on an
                // inactive GameObject.
                gameObject.SetActive(true);
                GameEndVO vo = (GameEndVO) message.Body;
                StartCoroutine(Show(3f, vo));
                break;
            default: break;
        }
    }

    #endregion

    #region 逻辑代码
    private void Init()
    {
        // FindGameObjectsWithTag searches the whole scene and returns only active objects, so
        // labels under a hidden grid are not reset by this call.
        GameObject[] labels = GameObject.FindGameObjectsWithTag("SettlementPanelLabel");
        if (labels.Length>0)
        {
            foreach (var go in labels)
            {
                go.GetComponent<UILabel>().text = string.Empty;
            }
        }

        GameObject[] sprites = GameObject.FindGameObjectsWithTag("SettlementPanelSprite");
        if (sprites.Length > 0)
        {
            foreach (var go in sprites)
            {
                go.GetComponent<UISprite>().spriteName = null;
            }
        }

        m_BG.SetActive(false);
        m_Grid.SetActive(false);

        this.gameObject.SetActive(false);
    }

    private IEnumerator Show(float waitSec, GameEndVO vo)
    {
        yield return new WaitForSeconds(waitSec);

        m_BG.SetActive(true);
        m_Grid.SetActive(true);
        // The row index advances only for players with a name, so rows stay packed: players A,
        // null, B fill rows 0 and 1. The grid needs at least as many children as named players, or
        // GetChild throws.
        int row = 0;
        for (int i = 0; i < vo.m_Players.Length; i++)
        {
            string playerName = vo.m_Players[i].Nickname;
            if (playerName==null)
            {
                continue;
            }
            Transform tfRow = m_Grid.transform.GetChild(row);
            // Each row needs a child named Name that carries a UILabel.
            tfRow.FindChild("Name").GetComponent<UILabel>().text = playerName;

            row++;
        }
    }

    #endregion

    #region Btn事件

    private void OnBtnClick(GameObject go)
    {
        // Dispatch uses the GameObject names, so the buttons must be named exactly BtnReady,
        // BtnExit and BtnChangeTable.
        switch (go.name)
        {
            case "BtnReady":
                MessageEvent.Instance.SendMessage("Game_Event_Ready_Click", null);
                break;
            case "BtnExit":
                MessageEvent.Instance.SendMessage("Game_Event_Exit_Click", null);
                break;
            case "BtnChangeTable":
                MessageEvent.Instance.SendMessage("Game_Event_ChangeTable_Click", null);
                break;
            default: break;
        }
        // Runs after any click, including unmatched names, so the panel is cleared and hidden
        // whichever button was pressed.
        Init();
    }
    #endregion
}
