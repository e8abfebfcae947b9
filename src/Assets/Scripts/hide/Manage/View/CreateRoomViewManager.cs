/*
 * Create-room dialog with two tabs, HuaPai and FLS, each showing its own panel. The selected tab
 * is recorded only in the sprite name: "btn_create-room_02" means selected and
 * "btn_create-room_01" means not selected. The Create button does not build a room itself; it
 * posts "Game_Event_On_Create_Room_Click" through MessageEvent for listeners such as
 * FLSRoomManager. Exit destroys the whole dialog.
 */
using UnityEngine;
using System;
public class CreateRoomViewManager : MonoBehaviour {

    public GameObject btn_HuaPai;
    public GameObject btn_FLS;
    public GameObject HuaPaiPanel;
    public GameObject FLSPanel;
    public GameObject btn_Exit;
    public GameObject btn_Create;

    /// <summary>
    /// Button wiring tolerates unassigned buttons, but the tab handlers dereference both tab
    /// buttons and both panels, so those four must be assigned.
    /// </summary>
    void Start()
    {
        if(btn_HuaPai != null)
        {
            UIEventListener.Get(btn_HuaPai).onClick = HuaPaiOnClickEvent;
        }
        if(btn_FLS != null)
        {
            UIEventListener.Get(btn_FLS).onClick = FLSOnClickEvent;
        }
        if(btn_Exit != null)
        {
            UIEventListener.Get(btn_Exit).onClick = ExitOnClickEvent;
        }
        if(btn_Create != null)
        {
            UIEventListener.Get(btn_Create).onClick = CreateOnClickEvent;
        }

        Debug.LogWarning("白名单："  + DataManager.Instance.UserData.dwSpearID);
        // A club kind id of 300 opens the FLS tab at startup; otherwise the tabs stay as the scene
        // set them up.
        if(ClubMainManager.m_KindID == 300)
        {
            FLSOnClickEvent(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void HuaPaiOnClickEvent(GameObject btn)
    {
        // Clicking the tab that is already selected returns early, so its panel is not toggled
        // again.
        if(btn_HuaPai.GetComponent<UISprite>().spriteName.Equals("btn_create-room_02"))
        {
            return;
        }
        btn_HuaPai.GetComponent<UISprite>().spriteName = "btn_create-room_02";
        btn_FLS.GetComponent<UISprite>().spriteName = "btn_create-room_01";
        HuaPaiPanel.SetActive(true);
        FLSPanel.SetActive(false);
    }

    private void FLSOnClickEvent(GameObject btn)
    {
        if (btn_FLS.GetComponent<UISprite>().spriteName.Equals("btn_create-room_02"))
        {
            return;
        }
        btn_FLS.GetComponent<UISprite>().spriteName = "btn_create-room_02";
        btn_HuaPai.GetComponent<UISprite>().spriteName = "btn_create-room_01";
        HuaPaiPanel.SetActive(false);
        FLSPanel.SetActive(true);
    }

    private void ExitOnClickEvent(GameObject btn)
    {
        // Destroys the dialog's own GameObject together with all its children.
        NGUITools.Destroy(this.gameObject);
    }

    private void CreateOnClickEvent(GameObject btn)
    {
        MessageEvent.Instance.SendMessage("Game_Event_On_Create_Room_Click", null);
    }

    /// <summary>
    /// Chooses the tab from a rule name. The first four names select HuaPai, and the five FLS
    /// names, the same ones as FLSRoomManager.m_RuleName, select FLS. Any other name leaves the
    /// tabs unchanged.
    /// </summary>
    private void InitGameType(string gamename)
    {
        Debug.LogWarning("-------------gamename:"+ gamename);
        switch(gamename)
        {
            case "三精":
            case "五精":
            case "双别杠":
            case "耍刁子":
                Debug.LogWarning("----花牌");
                HuaPaiOnClickEvent(this.gameObject);
                break;
            case "宜昌老精":
            case "当阳翻精":
            case "远安翻精":
            case "秭归老精":
            case "兴山老精":
                Debug.LogWarning("-----上大人");
                FLSOnClickEvent(this.gameObject);
                break;
            default:
                break;
        }
    }
}
