/*
 * Round-end panel. SetInfo adds one SDZGameEndItem per seat that has a player and a nonzero
 * cbValueChair entry. If "All_Rounds_Panel" has arrived, the start button opens the all-rounds
 * summary with the stored list. Otherwise the button closes the panel and, when GameStatus is 0,
 * sends "Game_Event_Game_Ready". Start clears DataManager's isHaveGameEnd, and handlers registered
 * in Awake are removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class SDZGameEndView : MonoBehaviour, DFICommand 
{
    public GameObject btn_Start;
    public GameObject btn_Share;
    public GameObject Grid;
    private static SDZGameEndView _instance;
    public static SDZGameEndView Instance
    {
        get { return _instance; }
    }
    void Awake()
    {
        _instance = this;
        MessageEvent.Instance.RegMultiCmd(this, m_Events);
    }

    void Start()
    {
        if (btn_Start!=null)
        {
            // The panel is destroyed first in both branches. The summary branch also clears isLoad
            // once the summary is shown.
            UIEventListener.Get(btn_Start).onClick = go => {
                SoundManager.Instance.PlayButtonSound();
                if (isLoad)
                {
                    NGUITools.Destroy(this.gameObject);
                    GameObject item = UIManage.Instance.ShowPrefabs("Prefabs/UI/BaoFang/sdzAllGameEndView", null);
                    item.GetComponent<sdzAllGameEndView>().SetSdzAllEnd(list);
                    isLoad = false;
                }
                else
                {
                    NGUITools.Destroy(this.gameObject);
                    if (Game.Instance.GetGameData().GameStatus == 0)
                    {
                        MessageEvent.Instance.SendMessage("Game_Event_Game_Ready", true);
                    }
                }
               
            };
        }
        DataManager.Instance.isHaveGameEnd = false;
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Events);
    }

    System.Collections.ArrayList list = new System.Collections.ArrayList();
    private bool isLoad;
    private string[] m_Events = new string[]
        {
            "All_Rounds_Panel"
        };

    public void Execute(Message msg)
    {
        switch (msg.Name)
        {
            case "All_Rounds_Panel":
                // Body must be an ArrayList or the cast throws. A later message replaces the
                // earlier list.
                list = (System.Collections.ArrayList)msg.Body;
                isLoad = true;
                break;
        }
    }

    public void SetInfo(object objMsg, uint roomID, TablePlayer[] players)
    {
        // objMsg must be a CMD_S_GameEnd. players and cbValueChair must each be at least as long
        // as lGameScore, because all three share the seat index.
        CmdHuapai.CMD_S_GameEnd gameEnd = (CmdHuapai.CMD_S_GameEnd)objMsg;

        for (int i = 0; i < gameEnd.lGameScore.Length; i++)
        {
            if (players[i] != null && gameEnd.cbValueChair[i] != 0)
            {
                string nickname = players[i].Nickname;
                string score = gameEnd.lGameScore[i].ToString();
                GameObject item = Resources.Load<GameObject>("Prefabs/UI/Game/SDZ/SDZGameEndItem");
                item = NGUITools.AddChild(this.Grid, item);
                item.GetComponent<SDZGameEndItem>().SetInfo(nickname, score);
                // The grid is repositioned after each added row, so rows stay laid out even if a
                // later seat throws.
                Grid.GetComponent<UIGrid>().Reposition();
            }
        }
    }

    public void HideSelf()
    {
        NGUITools.Destroy(this.gameObject);
    }
}
