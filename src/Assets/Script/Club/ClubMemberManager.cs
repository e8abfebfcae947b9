/*
 * Drives a club's member screen: a row of tab buttons, each paired by index with a panel, plus
 * search and delete buttons that open an operation popup. Start wires the clicks, titles the
 * screen from ClubMainManager.m_GameClub and reveals the owner-only tabs. Clicking a tab
 * highlights it, shows its panel and hides every other one, and for two of the tabs asks the panel
 * to reload its first page.
 */
using UnityEngine;
using Regedit;
using LitJson;
using System.Security.Cryptography;

public class ClubMemberManager : MonoBehaviour {


    public GameObject btn_Exit;
    /// <summary>
    /// Tab buttons. Entry i is paired with panelGroup[i], so panelGroup needs at least as many
    /// entries as btnGroup.
    /// </summary>
    public GameObject[] btnGroup;
    public GameObject[] panelGroup;
    public GameObject btn_SearchClub;
    public GameObject btn_DeleteItem;
    public UILabel lb_TitleName;
    //当前界面对应的俱乐部ID
    public static uint m_CurrentClubID = 0;
    void Start()
    {
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
        UIEventListener.Get(btn_SearchClub).onClick = BtnSearchClubOnClick;
        UIEventListener.Get(btn_DeleteItem).onClick = BtnDeleteItemOnClick;
        for (int i=0;i<btnGroup.Length;i++)
        {
            UIEventListener.Get(btnGroup[i]).onClick = BtnOnClick;
        }

        lb_TitleName.text = "俱乐部:" + Utility.GetPlatfromEncodingString(ClubMainManager.m_GameClub.szClubName);
        // Only the club owner sees tabs 1 and 5 and the search button. Tabs 3 and 4 also need
        // QunZhu equal to 1. This branch needs btnGroup to hold at least six entries.
        if (ClubMainManager.m_GameClub.dwOwnerID == DataManager.Instance.UserData.userID)
        {
            btnGroup[1].SetActive(true);
            btn_SearchClub.SetActive(true);
            btnGroup[5].SetActive(true);
            Debug.LogWarning("------------DataManager.Instance.UserData.QunZhu:" + DataManager.Instance.UserData.QunZhu);
            if (DataManager.Instance.UserData.QunZhu == 1)
            {
                btnGroup[3].SetActive(true);
                btnGroup[4].SetActive(true);
            }
            
        }

    }

    private void BtnOnClick(GameObject go)
    {
        for (int i=0;i<btnGroup.Length;i++)
        {
            if (go == btnGroup[i])
            {
                // The clicked tab gets sprite common_btn_1 and every other tab gets common_btn_2.
                // The loop visits all tabs, so only the clicked tab's panel stays active.
                btnGroup[i].GetComponent<UISprite>().spriteName = "common_btn_1";
                panelGroup[i].SetActive(true);
                if(i == 0)
                {
                    // Tab 0 reloads the member list from page 1 for the club last recorded by
                    // ClubNumberManager.StartReuqest.
                    panelGroup[i].GetComponent<ClubNumberManager>().StartReuqest(1, m_CurrentClubID);
                }
                if(i == 3)
                {

                    panelGroup[i].GetComponent<XiaoHaoChnegYuanManager>().RequestXiaoHaoList(1);
                }
   
            }
            else
            {
                btnGroup[i].GetComponent<UISprite>().spriteName = "common_btn_2";
                panelGroup[i].SetActive(false); 
            }
        }
    }

    private void BtnExitOnClick(GameObject btn)
    {
        // Closing destroys the whole member screen, including every panel under it.
        NGUITools.Destroy(this.gameObject);
    }

    private void BtnSearchClubOnClick(GameObject btn)
    {
        // Search and delete share one popup prefab and differ only in the type passed to SetType:
        // 2 here, 3 for delete, and 1 from a member row.
        GameObject go = Resources.Load("Prefabs/Club/ZhuXiOperate/ClubZhuXiOperate") as GameObject;
        go = NGUITools.AddChild(GameObject.Find("UI Root"), go);
        go.GetComponent<ClubZhuXiOperate>().SetType(2);
    }

    private void BtnDeleteItemOnClick(GameObject btn)
    {
        GameObject go = Resources.Load("Prefabs/Club/ZhuXiOperate/ClubZhuXiOperate") as GameObject;
        go = NGUITools.AddChild(GameObject.Find("UI Root"), go);
        go.GetComponent<ClubZhuXiOperate>().SetType(3);
    }
}
