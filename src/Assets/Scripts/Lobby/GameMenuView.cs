/*
 * Wires the in-game menu buttons to a shared click handler and turns exit and change-table clicks
 * into named messages on MessageEvent. Each serialized button is optional, and unused assets are
 * unloaded when the menu is destroyed.
 */
using UnityEngine;

public class GameMenuView : MonoBehaviour
{
    [SerializeField]
    private GameObject m_BtnExit;

    [SerializeField]
    private GameObject m_BtnChangeTable;

    [SerializeField]
    private GameObject m_BtnTuoGuan;

    // Use this for initialization
    void Start()
    {
        // Unassigned buttons are skipped. All three buttons share OnBtnClick, which tells them
        // apart by GameObject name.
        if (m_BtnExit != null)
        {
            UIEventListener.Get(m_BtnExit).onClick = OnBtnClick;
        }

        if (m_BtnChangeTable != null)
        {
            UIEventListener.Get(m_BtnChangeTable).onClick = OnBtnClick;
        }

        if (m_BtnTuoGuan != null)
        {
            UIEventListener.Get(m_BtnTuoGuan).onClick = OnBtnClick;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
    }

    void OnBtnClick(GameObject go)
    {
        // Dispatch depends on the scene object names, so renaming a button silently stops its
        // message. BtnTuoGuan is matched but sends nothing.
        switch (go.name)
        {
            case "BtnExit":
                MessageEvent.Instance.SendMessage("Game_Event_Exit_Click", null);
                break;
            case "BtnChangeTable":
                MessageEvent.Instance.SendMessage("Game_Event_ChangeTable_Click", null);
                break;
            case "BtnTuoGuan":
                break;
        }
    }
}
