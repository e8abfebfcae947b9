/*
 * Lists the current game kind's clubs that have status 1, each as a ClubTableItem under Grid, and
 * shows an alert when DataManager holds no club list for that kind. Exit closes the view. Create
 * opens the create-club form for the current kind and closes the view. Join adds a JoinClubPanel
 * under "UI Root".
 */
using System;
using UnityEngine;
using System.Diagnostics;

public class ClubTableView : MonoBehaviour
{
    public GameObject Grid;
    public GameObject btn_Exit;
    public GameObject btn_CreateClub;
    public GameObject btn_JoinClub;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
        if (DataManager.Instance.listGameClub.ContainsKey((int)ClubMainManager.m_KindID))
        {

            UnityEngine.Debug.LogWarning("俱乐部Count = " + DataManager.Instance.listGameClub[(int)ClubMainManager.m_KindID].Count);
            for (int i = 0; i < DataManager.Instance.listGameClub[(int)ClubMainManager.m_KindID].Count; i++)
            {
                tagGameClub club = DataManager.Instance.listGameClub[(int)ClubMainManager.m_KindID][i];
                // Only clubs with dwStatus 1 get an item; all others are skipped.
                if (club.dwStatus == 1)
                {
                    GameObject clubTableItem = UIManage.Instance.ShowPrefabs("Prefabs/Club/ClubTable/ClubTableItem", Grid);
                    clubTableItem.GetComponent<ClubTableItem>().SetInfo(DataManager.Instance.listGameClub[(int)ClubMainManager.m_KindID][i]);
                }
            }
            Grid.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, "对不起你现在你没有俱乐部，赶紧创建或者加入俱乐部吧！", true, "确定", null);
        }

        // The create and join buttons are optional in the prefab, so each is wired only if
        // assigned.
        if (btn_CreateClub != null)
        {
            UIEventListener.Get(btn_CreateClub).onClick = BtnCreateClubOnClick;
        }
        if (btn_JoinClub != null)
        {
            UIEventListener.Get(btn_JoinClub).onClick = BtnJoinClubOnClick;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void BtnExitOnClick(GameObject btn)
    {
        NGUITools.Destroy(gameObject);
    }

    private void BtnCreateClubOnClick(GameObject btn)
    {
        // Each game kind opens its own create form; for any other kind nothing opens, but the view
        // still closes.
        if (ClubMainManager.m_KindID == (int)GameType.SDR5A)
        {
            UIManage.Instance.ShowPrefabs("Prefabs/Club/CreateClub/CreateFiveGoldClub", null);
        }

        if (ClubMainManager.m_KindID == (int)GameType.SDR3A)
        {
            UIManage.Instance.ShowPrefabs("Prefabs/Club/CreateClub/CreateThreeGoldClub", null);
        }
        if (ClubMainManager.m_KindID == (int)GameType.SDRSBG)
        {
            UIManage.Instance.ShowPrefabs("Prefabs/Club/CreateClub/CreateSDRClub", null);
        }
        NGUITools.Destroy(gameObject);
    }

    private void BtnJoinClubOnClick(GameObject btn)
    {
        var obj = Resources.Load("Prefabs/Club/Panel2/JoinClubPanel") as GameObject;
        // The panel is added under the object named "UI Root", not under this view, so it stays
        // open after this view is destroyed.
        obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj);
    }
}
