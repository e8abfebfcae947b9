/*
 * A popup that shows a same-IP warning set through SetContent. "Continue" just hides it, while
 * "dismiss" broadcasts Game_Event_OnClick_Dissmision and then hides it.
 */
using UnityEngine;

public class ShowUserIPView : MonoBehaviour {

    [SerializeField]
    UILabel UI_Content;
    [SerializeField]
    GameObject UI_BtnGoon;
    [SerializeField]
    GameObject UI_BtnDismiss;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(UI_BtnGoon).onClick = (GameObject go) =>
        {
            UIManage.Instance.HidePrefabs(gameObject);
        };

        UIEventListener.Get(UI_BtnDismiss).onClick = (GameObject go) =>
        {
            MessageEvent.Instance.SendMessage("Game_Event_OnClick_Dissmision", null);
            UIManage.Instance.HidePrefabs(gameObject);
        };
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetContent(string content)
    {
        UI_Content.text = content;
    }
}
