/*
 * Fills a grid with one MyClubListItem per club stored in DataManager.listGameClub for
 * ClubMainManager.m_KindID, then wires the exit, create and join buttons. Create opens a form
 * chosen by kind id, join opens JoinClubPanel under UI Root, and exit destroys this panel.
 */
using UnityEngine;
using System;

public class MyClubListManager : MonoBehaviour
{
    public GameObject Grid;
    public GameObject btn_CreateClub; //创建俱乐部
    public GameObject btn_JoinClub; //加入俱乐部
    public GameObject btn_Exit; //退出

    // Use this for initialization
    void Start()
    {
        // With no entry for the kind the grid stays empty, but the buttons are still wired below.
        if (DataManager.Instance.listGameClub.ContainsKey((int)ClubMainManager.m_KindID))
        {
            Debug.LogWarning("俱乐部Count = " + DataManager.Instance.listGameClub[(int)ClubMainManager.m_KindID].Count);
            for (int i = 0; i < DataManager.Instance.listGameClub[(int)ClubMainManager.m_KindID].Count; i++)
            {
                GameObject prefabItem = UIManage.Instance.ShowPrefabs("Prefabs/Club/MyClubListItem", Grid);
                prefabItem.GetComponent<MyClubListItem>().SetClubItemInfo(DataManager.Instance.listGameClub[(int)ClubMainManager.m_KindID][i]);
            }
            // The grid is laid out right away, and repositionNow asks NGUI to lay it out again on
            // its next update.
            Grid.GetComponent<UIGrid>().Reposition();
            Grid.GetComponent<UIGrid>().repositionNow = true;
        }
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClik;
        UIEventListener.Get(btn_CreateClub).onClick = BtnCreateClubOnClick;
        UIEventListener.Get(btn_JoinClub).onClick = BtnJoinClubOnClick;
    }

    // Update is called once per frame
    void Update()
    {

    }
    //点击创建俱乐部按钮
    void BtnCreateClubOnClick(GameObject btn)
    {
        // Only kinds 333, 301 and 300 open a form; any other kind id leaves the click with no
        // effect.
        if (ClubMainManager.m_KindID == 333)
        {
            UIManage.Instance.ShowPrefabs("Prefabs/Club/CreateClub/CreateFiveGoldClub", null);
        }
        if (ClubMainManager.m_KindID == 301)
        {
            UIManage.Instance.ShowPrefabs("Prefabs/Club/CreateClub/CreateThreeGoldClub", null);
        }
        if (ClubMainManager.m_KindID == 300)
        {
            UIManage.Instance.ShowPrefabs("Prefabs/Club/CreateClub/CreateSDRClub", null);
        }
    }

    void BtnJoinClubOnClick(GameObject btn)
    {
        GameObject prefabItem = Resources.Load("Prefabs/Club/Panel2/JoinClubPanel") as GameObject;
        prefabItem = NGUITools.AddChild(GameObject.Find("UI Root"), prefabItem);
    }


    void BtnExitOnClik(GameObject btn)
    {
        NGUITools.Destroy(this.gameObject);
    }
}
