/*
 * Switches between two tabs, Guide and My, each drawn by a black and a white button, of which only
 * one is visible at a time. The selected tab shows its panel and its black button, and the other
 * tab shows its white button. Both buttons of a tab share one click handler, and Start opens on
 * My.
 */
using UnityEngine;

public class ChooseTypeManager : MonoBehaviour 
{
    public GameObject btn_BlackGuide;
    public GameObject btn_WhiteGuide;
    public GameObject btn_BlackMy;
    public GameObject btn_WhiteMy;

    public GameObject GuidePanel;
    public GameObject MyPanel;
	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(btn_BlackGuide).onClick = BtnGuideOnClick;
        UIEventListener.Get(btn_BlackMy).onClick = BtnMyOnClick;
        UIEventListener.Get(btn_WhiteGuide).onClick = BtnGuideOnClick;
        UIEventListener.Get(btn_WhiteMy).onClick = BtnMyOnClick;
        GuidePanel.SetActive(false);
        MyPanel.SetActive(true);
        btn_WhiteMy.SetActive(false);
        btn_BlackMy.SetActive(true);
        btn_WhiteGuide.SetActive(true);
        btn_BlackGuide.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void BtnGuideOnClick(GameObject btn)
    {
        GuidePanel.SetActive(true);
        MyPanel.SetActive(false);
        btn_WhiteMy.SetActive(true);
        btn_BlackMy.SetActive(false);
        btn_WhiteGuide.SetActive(false);
        btn_BlackGuide.SetActive(true);
    }

    void BtnMyOnClick(GameObject btn)
    {
        GuidePanel.SetActive(false);
        // Also closes the Guide panel's DetailContent child, so the guide reopens without it;
        // FindChild returns null if that child is missing, and this line then throws.
        GuidePanel.transform.FindChild("DetailContent").gameObject.SetActive(false);
        MyPanel.SetActive(true);
        btn_WhiteMy.SetActive(false);
        btn_BlackMy.SetActive(true);
        btn_WhiteGuide.SetActive(true);
        btn_BlackGuide.SetActive(false);
    }
}
