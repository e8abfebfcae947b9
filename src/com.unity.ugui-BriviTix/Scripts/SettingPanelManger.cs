/*
 * Drives the settings panel. Start shows or hides buttons depending on whether Game.Instance
 * exists, wires the click handlers, and hooks every UISlider in the scene to volume handling. It
 * also restores the saved card style and play-card mode from PlayerPrefs. Each choice is written
 * to PlayerPrefs and Global as it is made. OnDestroy compares the stored card style with the one
 * read at Start and, when a Game instance exists, broadcasts ExchangeAtlas and SetTableBG. The two
 * buttons in btnGroup act as tabs that switch which PanelGroup entry is active.
 */
using UnityEngine;

//设置面板[设置片]
public class SettingPanelManager : MonoBehaviour
{
    public GameObject btn_DisGame;
    public GameObject btn_ExitGame;
    public GameObject btn_ExchangeAccount;
    public GameObject btn_QunZhuOpe;

    //兑换帐号返回按钮
    public GameObject btn_exit;
    public GameObject btn_CommonCard;
    public GameObject btn_LiuYeZiCard;
    public GameObject btn_GetOutCardType;

    public GameObject[] btnGroup;
    public GameObject[] PanelGroup;

    private string CardType = string.Empty;

    void Start()
    {
        // When a Game instance exists, the dissolve and VIP buttons are shown and the
        // account-switch and quit buttons are hidden. Otherwise the card style and play-card
        // controls are hidden through their parent objects, which removes whole rows.
        if (Game.Instance != null)
        {
            btn_DisGame.SetActive(true);
            btn_QunZhuOpe.SetActive(true);
            btn_ExchangeAccount.SetActive(false);
            btn_ExitGame.SetActive(false);
        }

        else
        {
            btn_GetOutCardType.transform.parent.gameObject.SetActive(false);
            btn_CommonCard.transform.parent.gameObject.SetActive(false);
            btn_LiuYeZiCard.transform.parent.gameObject.SetActive(false);
        }

        if (btn_DisGame != null)
        {
            UIEventListener.Get(btn_DisGame).onClick = DisGameEvent;
        }
        if (btn_ExitGame != null)
        {
            UIEventListener.Get(btn_ExitGame).onClick = ExitGameEvent;
        }
        if (btn_ExchangeAccount != null)
        {
            UIEventListener.Get(btn_ExchangeAccount).onClick = ExchangeAccountEvent;
        }
        //切换帐号：返回按钮按下
        if (btn_exit != null)
        {
            UIEventListener.Get(btn_exit).onClick = ExitEvent;
        }

        if (btn_QunZhuOpe != null)
        {
            UIEventListener.Get(btn_QunZhuOpe).onClick = QunZhuOpeEvent;
        }

        if (btn_GetOutCardType != null)
        {
            UIEventListener.Get(btn_GetOutCardType).onClick = BtnOutCardTypeOnClick;
        }

        // GameObject.Find only sees active objects, so ChooseCardKind has to be active in the
        // scene here whenever the game type is FLS.
        if (Global.CurGameType == GameType.FLS)
        {
            GameObject.Find("ChooseCardKind").SetActive(false);
        }

        if (btn_CommonCard != null)
        {
            UIEventListener.Get(btn_CommonCard).onClick = CommonCardEvent;
        }

        if (btn_LiuYeZiCard != null)
        {
            UIEventListener.Get(btn_LiuYeZiCard).onClick = LiuYeZiCardEvent;
        }

        //声音大小调整
        UISlider[] sliderArray = FindObjectsOfType<UISlider>();
        foreach (UISlider UI_slider in sliderArray)
        {
            EventDelegate.Add(UI_slider.onChange, OnSliderValueChange);
        }

        //当用户没有开通VIP权限时，隐藏开通按钮
        if ((DataManager.Instance.UserData.UserRight & (1 << 8)) == 0)
        {
            btn_QunZhuOpe.SetActive(false);
        }

        // CardType keeps the style read here so OnDestroy can tell whether it changed while the
        // panel was open. An unset key reads as an empty string, which leaves both sprites as
        // authored.
        CardType = PlayerPrefs.GetString("playerCardPatternType");
        if (CardType == "Normal")
        {
            btn_CommonCard.GetComponent<UISprite>().spriteName = "btn_common_01";
            btn_LiuYeZiCard.GetComponent<UISprite>().spriteName = "btn_common_03";
        }
        else if (CardType == "Salix")
        {
            btn_LiuYeZiCard.GetComponent<UISprite>().spriteName = "btn_common_01";
            btn_CommonCard.GetComponent<UISprite>().spriteName = "btn_common_03";
        }

        // OutCardType 1 sets Global.IsBtnOutCard and marks the button with the selected sprite.
        // Any other value clears the flag, including an unset key, which reads as 0.
        if (PlayerPrefs.GetInt("OutCardType") == 1)
        {
            Global.IsBtnOutCard = true;
            btn_GetOutCardType.GetComponent<UISprite>().spriteName = "btn_common_01";
        }
        else
        {
            Global.IsBtnOutCard = false;
        }

        // Only the first two entries get handlers, so btnGroup needs at least two items.
        // BtnOnClickEvent still walks the whole array.
        UIEventListener.Get(btnGroup[0]).onClick = (go) => { BtnOnClickEvent(0); };
        UIEventListener.Get(btnGroup[1]).onClick = (go) => { BtnOnClickEvent(1); };
    }
    
    void OnDestroy()
    {
        if (Game.Instance != null)
        {
            // ExchangeAtlas is broadcast only when the stored style differs from the one read at
            // Start, and never for FLS, where the style chooser is hidden.
            if (CardType != PlayerPrefs.GetString("playerCardPatternType"))
            {
                if (Global.CurGameType != GameType.FLS)
                {
                    string myType = PlayerPrefs.GetString("playerCardPatternType");
                    GameObject.Find("UI Root").BroadcastMessage("ExchangeAtlas", myType);
                }
            }
        }
        // SetTableBG is broadcast on every close while a Game instance exists, whether or not
        // anything changed.
        if (Game.Instance != null)
        {
            GameObject.Find("GameManager").BroadcastMessage("SetTableBG");
        }
    }

    /// <summary>
    /// UIProgressBar.current identifies the slider that fired, and its parent's name (MusicControl
    /// or SoundControl) picks the channel. The first event for each channel restores the saved
    /// volume to the slider and SoundManager, saves nothing and returns. Later events apply the
    /// slider value and write it to PlayerPrefs.
    /// </summary>
    private void OnSliderValueChange() 
    {
        Transform UI_BgSlider;

        UI_BgSlider = UIProgressBar.current.transform;
        Debug.Log("name:" + UI_BgSlider.name);
        if (UI_BgSlider.parent.name.Equals("MusicControl")) 
        {
            if (!MusicTouch)
            {
                MusicTouch = true;
                Debug.Log("Music:" + PlayerPrefs.GetFloat("MusicVolume"));
                UI_BgSlider.GetComponent<UISlider>().value = PlayerPrefs.GetFloat("MusicVolume");
                SoundManager.Instance.MusicVolume = PlayerPrefs.GetFloat("MusicVolume");

                return;
            }

            SoundManager.Instance.MusicVolume = UI_BgSlider.GetComponent<UISlider>().value;
            PlayerPrefs.SetFloat("MusicVolume", UI_BgSlider.GetComponent<UISlider>().value);
        }

        if (UI_BgSlider.parent.name.Equals("SoundControl"))
        {
            if (!SoundTouch)
            {
                UI_BgSlider.GetComponent<UISlider>().value = PlayerPrefs.GetFloat("SoundVolume");
                SoundManager.Instance.SoundVolume = PlayerPrefs.GetFloat("SoundVolume");

                SoundTouch = true;

                return;
            }

            SoundManager.Instance.SoundVolume = UI_BgSlider.GetComponent<UISlider>().value;
            PlayerPrefs.SetFloat("SoundVolume", UI_BgSlider.GetComponent<UISlider>().value);
        }

    }

    /// <summary>
    /// Both flags start false for each panel instance. Each is set by the first event of its
    /// slider, so that event counts as initialisation rather than a user change.
    /// </summary>
    private bool MusicTouch = false;
    private bool SoundTouch = false;

    private bool CommonChangeCard = false;
    private bool LiuYeZiCard = false;

    /// <summary>
    /// Returns early when this button already shows the selected sprite, so repeated clicks write
    /// nothing. Otherwise it swaps the two sprites and stores Normal in both Global and
    /// PlayerPrefs.
    /// </summary>
    private void CommonCardEvent(GameObject btn)
    {
        if (btn_CommonCard.GetComponent<UISprite>().spriteName.Equals("btn_common_01"))
        {
            return;
        }

        btn_CommonCard.GetComponent<UISprite>().spriteName = "btn_common_01";
        btn_LiuYeZiCard.GetComponent<UISprite>().spriteName = "btn_common_03";
        Global.playerCardPatternType = CardPatternType.Normal;
        PlayerPrefs.SetString("playerCardPatternType", "Normal");
    }

    /// <summary>
    /// Mirrors CommonCardEvent, but selects and stores Salix.
    /// </summary>
    private void LiuYeZiCardEvent(GameObject btn)
    {
        if (btn_LiuYeZiCard.GetComponent<UISprite>().spriteName.Equals("btn_common_01"))
        {
            return;
        }

        btn_LiuYeZiCard.GetComponent<UISprite>().spriteName = "btn_common_01";
        btn_CommonCard.GetComponent<UISprite>().spriteName = "btn_common_03";
        Global.playerCardPatternType = CardPatternType.Salix;
        PlayerPrefs.SetString("playerCardPatternType", "Salix");
    }

    /// <summary>
    /// 出牌方式
    /// </summary>
    /// <param name="btn"></param>
    private void BtnOutCardTypeOnClick(GameObject btn)
    {
        // The button's current sprite holds the state: btn_common_01 means click mode is on. Each
        // click flips the sprite, Global.IsBtnOutCard and the saved OutCardType between 1 and 0.
        if (btn.GetComponent<UISprite>().spriteName.Equals("btn_common_01"))
        {
            btn.GetComponent<UISprite>().spriteName = "btn_common_03";
            Debug.LogWarning("拖动出牌");
            Global.IsBtnOutCard = false;
            PlayerPrefs.SetInt("OutCardType", 0);
        }
        else
        {
            btn.GetComponent<UISprite>().spriteName = "btn_common_01";
            Debug.LogWarning("点击出牌");
            Global.IsBtnOutCard = true;
            PlayerPrefs.SetInt("OutCardType", 1);
        }
    } 

    private void QunZhuOpeEvent(GameObject btn)
    {
        // The settings panel is found by its clone name and destroyed before the VIP prefab is
        // loaded from Resources and parented under UI Root.
        NGUITools.Destroy(GameObject.Find("SettingPanel(Clone)"));

        GameObject obj = Resources.Load("Prefabs/UI/VIP/VIPPanel") as GameObject;

        obj = NGUITools.AddChild(GameObject.Find("UI Root"), obj);
    }

    /// <summary>
    /// //解散按钮按下
    /// </summary>
    /// <param name="go"></param>
    void DisGameEvent(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        // The dissolve request is only sent as Game_Event_OnClick_Dissmision through MessageEvent;
        // this panel then closes itself.
        MessageEvent.Instance.SendMessage(NotiConst.Game_Event_OnClick_Dissmision, null);
        NGUITools.Destroy(GameObject.Find("SettingPanel(Clone)"));
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    /// <param name="btn"></param>
    private void ExitGameEvent(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        Application.Quit();
    }

    /// <summary>
    /// //切换帐号
    /// </summary>
    /// <param name="btn"></param>
    private void ExchangeAccountEvent(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        // Destroys the AppManager object and the two bridge objects and closes the LoginSever
        // socket. It then sets Global.isExchangeAccount before loading the Login scene.
        AppManager appManager = FindObjectOfType<AppManager>();
        if (appManager != null)
        {
            NGUITools.Destroy(appManager.gameObject);
        }

        NGUITools.Destroy(GameObject.Find("AndroidBridge"));
        NGUITools.Destroy(GameObject.Find("UnityIOSBridge"));

        SocketManage.Instance.CloseSoket(SocketCode.LoginSever);
        Global.isExchangeAccount = true;
        Application.LoadLevel("Login");
    }

    /// <summary>
    /// 退出
    /// </summary>
    /// <param name="btn"></param>
    private void ExitEvent(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        GameObject qunzhuOper = GameObject.Find("SettingPanel(Clone)");
        NGUITools.Destroy(qunzhuOper);
    }



    /// <summary>
    /// Selects tab index. The chosen button gets common_btn_1, shows child Font1 and activates its
    /// PanelGroup entry. Every other button gets common_btn_2, shows Font2 and hides its panel.
    /// PanelGroup must be at least as long as btnGroup, and each button needs children named Font1
    /// and Font2.
    /// </summary>
    private void BtnOnClickEvent(int index)
    {
        for (int i = 0; i < btnGroup.Length; i++)
        {
            if (i == index)
            {
                btnGroup[i].GetComponent<UISprite>().spriteName = "common_btn_1";
                btnGroup[i].transform.FindChild("Font1").gameObject.SetActive(true);
                btnGroup[i].transform.FindChild("Font2").gameObject.SetActive(false);

                PanelGroup[i].SetActive(true);
            }
            else
            {
                btnGroup[i].GetComponent<UISprite>().spriteName = "common_btn_2";
                btnGroup[i].transform.FindChild("Font1").gameObject.SetActive(false);
                btnGroup[i].transform.FindChild("Font2").gameObject.SetActive(true);

                PanelGroup[i].SetActive(false);
            }
        }
    }

}
