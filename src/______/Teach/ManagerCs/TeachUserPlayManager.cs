/*
 * Drives a three-tab rules screen: each tab button shows its own panel and restyles every button
 * as on or off, and the exit button closes the instantiated panel.
 */
using UnityEngine;
public class TeachUserPlayManager : MonoBehaviour {

    public GameObject btnExit;
    public GameObject[] PanelGroup;
    public GameObject[] btnGroup;



	// Use this for initialization
	void Start () {
        if (btnExit != null)
        {
            UIEventListener.Get(btnExit).onClick = ExitClickEvent;
        }
        // Each lambda passes a fixed index, so btnGroup needs at least three entries and
        // PanelGroup at least as many as btnGroup. No tab is selected until the first click.
        UIEventListener.Get(btnGroup[0]).onClick = (GameObject btn) => {
            BtnOnClickEvent(0);
        };
        UIEventListener.Get(btnGroup[1]).onClick = (GameObject btn) =>
        {
            BtnOnClickEvent(1);
        };
        UIEventListener.Get(btnGroup[2]).onClick = (GameObject btn) =>
        {
            BtnOnClickEvent(2);
        };
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void BtnOnClickEvent(int index) {
        for (int i = 0; i < btnGroup.Length; i++)
        {
            if (i == index)
            {
                // The chosen tab gets the on sprite and the red label, and every other tab gets
                // the off sprite and the black label.
                btnGroup[i].GetComponent<UISprite>().spriteName = "main_btn_rule_on";
                PanelGroup[i].gameObject.SetActive(true);
                btnGroup[i].transform.Find("redLabel").gameObject.SetActive(true);
                btnGroup[i].transform.Find("blackLabel").gameObject.SetActive(false);

            }
            else
            {
                btnGroup[i].GetComponent<UISprite>().spriteName = "main_btn_rule_off";
                PanelGroup[i].gameObject.SetActive(false);
                btnGroup[i].transform.Find("redLabel").gameObject.SetActive(false);
                btnGroup[i].transform.Find("blackLabel").gameObject.SetActive(true);
            }
        }
    }

    private void ExitClickEvent(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        // Unity appends "(Clone)" to instantiated objects, and Find only returns an active object
        // with that exact name.
        UIManage.Instance.HidePrefabs(GameObject.Find("TeachUserPlayPanel(Clone)"));
    }
}
