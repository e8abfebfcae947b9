/*
 * Switches between three match log panels and closes the log view. btn_HuaPai toggles btn_Grid.
 * Choosing a group button activates the matching panel, writes its game title on btn_HuaPai's
 * label and hides btn_Grid. Start picks the first panel from ClubMainManager.m_KindID.
 */
using HighlightingSystem;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class VsLogManager : MonoBehaviour
{
    public GameObject btn_HuaPai;
    public GameObject btn_Grid;
    public GameObject btn_Exit;

    /// <summary>
    /// panelGroup and btnGroup are matched by index, and Start wires btnGroup 0 to 2, so it needs
    /// at least three entries.
    /// </summary>
    public GameObject[] panelGroup;
    public GameObject[] btnGroup;

    // Use this for initialization
    void Start()
    {
        if (btn_HuaPai != null)
        {
            UIEventListener.Get(btn_HuaPai).onClick = delegate(GameObject btn)
            {
                btn_Grid.SetActive(!btn_Grid.activeSelf);
            };
        }

        if (btn_Exit != null)
        {
            UIEventListener.Get(btn_Exit).onClick = BtnExitOnClickEvent;
        }
        UIEventListener.Get(btnGroup[0]).onClick = delegate(GameObject btn) { BtnOnClickEvent(0); };
        UIEventListener.Get(btnGroup[1]).onClick = delegate(GameObject btn) { BtnOnClickEvent(1); };
        UIEventListener.Get(btnGroup[2]).onClick = delegate(GameObject btn) { BtnOnClickEvent(2); };

        PlayerPrefs.SetString("VsLogPanel", "False");
        // Kind 301 selects panel 0, 333 selects panel 1 and 300 selects panel 2; any other kind
        // leaves the panels as they are in the scene.
        if (ClubMainManager.m_KindID == 301)
        {
            BtnOnClickEvent(0);
        }
        if (ClubMainManager.m_KindID == 333)
        {
            BtnOnClickEvent(1);
        }
        if (ClubMainManager.m_KindID == 300)
        {
            BtnOnClickEvent(2);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void BtnOnClickEvent(int index)
    {
        for (int i = 0; i < panelGroup.Length; i++)
        {
            if (i == index)
            {
                panelGroup[i].SetActive(true);
                // The default title covers panel indices past 2.
                string title = "三精";
                if (i == 0)
                {
                    title = "三精";
                }
                if (i == 1)
                {
                    title = "五精";
                }
                if (i == 2)
                {
                    title = "上大人";
                }
                // The label is looked up by the child name Label on every switch.
                btn_HuaPai.transform.FindChild("Label").GetComponent<UILabel>().text = title;
            }
            else
            {
                panelGroup[i].SetActive(false);
            }
        }
        btn_Grid.SetActive(false);
    }

    void BtnExitOnClickEvent(GameObject btn)
    {
        // Destroys this whole object, panels included.
        NGUITools.Destroy(gameObject);
    }
}
