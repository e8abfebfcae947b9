/*
 * Room-creation dialog: OnCreateClick reads which option is ticked in each group, plus two
 * checkmark buttons, and sends the result as a nine-string list with the "Game_Event_Create_Game"
 * message. OnToggleValueChange is hooked in Start to the toggles found in the scene. It shows and
 * hides groups and relabels round options to match the chosen game type and game. Options are
 * recognised by the name of the child holding each "Checkbox", so renaming scene objects changes
 * what is sent. Hidden groups are still read, so their last ticked value goes into the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreateGameRoomView : MonoBehaviour
{
    /// <summary>
    /// Each group child holds a "Checkbox" child with a UIToggle; OnCreateClick sends the ticked
    /// child's own name, so the name of RoundGroup's ticked child becomes the round value.
    /// </summary>
    [SerializeField]
    private GameObject RoundGroup;

    [SerializeField]
    private GameObject GameGroup;

    [SerializeField]
    private GameObject PiaoGroup;

    [SerializeField]
    private GameObject ScoreGroup;

    [SerializeField]
    private GameObject GanTaHu;

    [SerializeField]
    private GameObject btnCreate;

    [SerializeField]
    private GameObject btnClose;

    [SerializeField]

   
    private UIToggle toggleSDZ;

    [SerializeField]
    private GameObject DiaCount2;

    [SerializeField]
    private GameObject DiaCount4;

    [SerializeField]
    private GameObject UI_Warn;

    [SerializeField]
    private GameObject btn_GanTaHu;

    [SerializeField]
    private GameObject btn_ZhuGoldJIanBan;

    // 乘庄带毛带坎游戏模式
    [SerializeField]
    private GameObject DaiMaoDaiKanGroup;

    [SerializeField]
    private GameObject GameTypeGroup;

    [SerializeField]
    private GameObject FLSGameGroup;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btnClose).onClick = OnCloseClick;
        UIEventListener.Get(btnCreate).onClick = OnCreateClick;
        UIEventListener.Get(btn_GanTaHu).onClick = OnGanTaChooseClick;
        UIEventListener.Get(btn_ZhuGoldJIanBan).onClick = OnZhuGoldJianBan;

        // FindObjectsOfType returns only active toggles from the whole scene, so toggles under
        // groups inactive at this moment never get the handler, while any active toggle outside
        // this panel does.
        UIToggle[] arr = GameObject.FindObjectsOfType<UIToggle>() as UIToggle[];

        GameGroup.transform.GetChild(1).FindChild("Checkbox").gameObject.GetComponent<UIToggle>().value = true;

        foreach (UIToggle t in arr)
        {
            EventDelegate.Add(t.onChange, OnToggleValueChange);
        }
    }


    void Update()
    {
     
    }

    private void OnCloseClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        UIManage.Instance.HidePanel(this.gameObject);
    }

    /// <summary>
    /// Flips the checkmark; OnCreateClick turns its visibility into 2 when shown and 1 when hidden.
    /// </summary>
    void OnGanTaChooseClick(GameObject btn)
    {
        btn_GanTaHu.transform.FindChild("Checkmark").gameObject.SetActive(!btn_GanTaHu.transform.FindChild("Checkmark").gameObject.activeSelf);
    }

    void OnZhuGoldJianBan(GameObject btn)
    {
        btn_ZhuGoldJIanBan.transform.FindChild("Checkmark").gameObject.SetActive(!btn_ZhuGoldJIanBan.transform.FindChild("Checkmark").gameObject.activeSelf);
    }

    private void OnCreateClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();

        string kind = string.Empty;
        string gametype = string.Empty;

        // The last ticked child named HuaPai or SDR sets the game type; any other name leaves
        // gametype empty.
        for (int i = 0; i < GameTypeGroup.transform.childCount; i++)
        {
            Transform typetran = GameTypeGroup.transform.GetChild(i).FindChild("Checkbox");

            if (typetran.GetComponent<UIToggle>().value)
            {
                switch (typetran.parent.name)
                {
                    case "HuaPai":
                        gametype = "HuaPai";
                        break;
                    case "SDR":
                        gametype = "SDR";
                        break;
                    default:
                        break;
                }
            }
        }
        

        string number = string.Empty;      
        int scorestyle = 2;
               
        byte piaostyle = 0;
        byte gantahu = 0;
        byte zhugoldjianban = 1;

        byte daimaokankan = 1;
        
       
        
        
        // kind comes from the first ticked GameGroup child, but only while GameTypeGroup's second
        // option is not ticked.
        for (int i = 0; i < GameGroup.transform.childCount; i++)
        {
            GameObject checkbox = GameGroup.transform.GetChild(i).FindChild("Checkbox").gameObject;

            Transform signtran = GameTypeGroup.transform.GetChild(1).FindChild("Checkbox");

            if (checkbox.GetComponent<UIToggle>().value && !signtran.GetComponent<UIToggle>().value)
            {
                kind = checkbox.transform.parent.name;
                break;
            }
        }


        // FLSGameGroup overrides kind when GameTypeGroup's first option is not ticked, and with no
        // break the last ticked child wins; if both type options are ticked, kind stays empty.
        for (int i = 0; i < FLSGameGroup.transform.childCount; i++)
        {
            Transform tran = FLSGameGroup.transform.GetChild(i).FindChild("Checkbox");

            Transform tran2 = GameTypeGroup.transform.GetChild(0).FindChild("Checkbox");

            if (tran.GetComponent<UIToggle>().value && !tran2.GetComponent<UIToggle>().value)
            {
                kind = tran.transform.parent.name;
            }
        }


        // The round value is the ticked child's name, not its label, so the label rewrites in
        // OnToggleValueChange do not change what is sent.
        for (int i = 0; i < RoundGroup.transform.childCount; i++)
        {
            GameObject checkbox = RoundGroup.transform.GetChild(i).FindChild("Checkbox").gameObject;

            if (checkbox.GetComponent<UIToggle>().value)
            {
                number = checkbox.transform.parent.name;
                break;
            }
        }

        // The first ticked option decides: HuScore gives 2, GameScore gives 1, and any other name
        // keeps the default 2.
        for (int i = 0; i < ScoreGroup.transform.childCount; i++)
        {
            GameObject checkbox = ScoreGroup.transform.GetChild(i).FindChild("Checkbox").gameObject;

            if (checkbox.GetComponent<UIToggle>().value)
            {
                if (checkbox.transform.parent.name.Equals("HuScore"))
                {
                    scorestyle = 2;
                }
                else if (checkbox.transform.parent.name.Equals("GameScore"))
                {
                    scorestyle = 1;
                }
                break;
            }
        }
        // Children without a Checkbox are skipped; Piao0 to Piao3 map to 0 to 3, the last ticked
        // one wins, and with none ticked the value stays 0.
        for (int i = 0; i < PiaoGroup.transform.childCount; i++)
        {
            Transform tran = PiaoGroup.transform.GetChild(i).FindChild("Checkbox");

            if (tran == null)
            {
                continue;
            }

            GameObject checkbox = tran.gameObject;

            if (checkbox.GetComponent<UIToggle>().value)
            {
                switch (checkbox.transform.parent.name)
                {
                    case "Piao0":
                        piaostyle = 0;
                        break;
                    case "Piao1":
                        piaostyle = 1;
                        break;
                    case "Piao2":
                        piaostyle = 2;
                        break;
                    case "Piao3":
                        piaostyle = 3;
                        break;
                    default:
                        break;
                }
            }
        }




        // DaiMaoDaiKan gives 1 and buDaiMaoBuDaiKan gives 2; with none ticked the value stays 1.
        for (int i = 0; i < DaiMaoDaiKanGroup.transform.childCount; i++)
        {
            Transform tran = DaiMaoDaiKanGroup.transform.GetChild(i).FindChild("Checkbox");

            if (tran == null)
            {
                continue;
            }

            GameObject checkbox = tran.gameObject;

            if (checkbox.GetComponent<UIToggle>().value)
            {
                switch (checkbox.transform.parent.name)
	            {
                    case "DaiMaoDaiKan":
                        daimaokankan = 1;
                        break;
                    case "buDaiMaoBuDaiKan":
                        daimaokankan = 2;
                        break;
                    default:
                        break;
	            }
            }
        }        

        gantahu = btn_GanTaHu.transform.FindChild("Checkmark").gameObject.activeSelf ? (byte)(2) : (byte)(1);

        zhugoldjianban = btn_ZhuGoldJIanBan.transform.FindChild("Checkmark").gameObject.activeSelf ? (byte)(2) : (byte)(1);

        Debug.Log("赶踏胡：" + gantahu + ",主精减半：" + zhugoldjianban + ",票数：" + piaostyle + ",带毛带坎：" + daimaokankan);

        // The order is the message layout: kind, round name, score style, piao, gantahu,
        // zhugoldjianban, daimaokankan, game type, then an empty string. Example: HuScore, Piao2
        // and a shown GanTaHu checkmark give "2", "2", "2" at positions 2 to 4.
        List<string> list = new List<string>();
        list.Add(kind);
        list.Add(number);
        list.Add(scorestyle.ToString());
        list.Add(piaostyle.ToString());
        list.Add(gantahu.ToString());
        list.Add(zhugoldjianban.ToString());
        list.Add(daimaokankan.ToString());
        list.Add(gametype);
        list.Add(string.Empty);

        MessageEvent.Instance.SendMessage("Game_Event_Create_Game", list);
    }


    /// <summary>
    /// Runs on every change of a hooked toggle, including one being switched off, and
    /// UIToggle.current is the toggle that changed. Each branch before the channel check needs
    /// current.value, so the off event of the previously ticked option only plays the sound, logs
    /// and runs that check.
    /// </summary>
    void OnToggleValueChange()
    {
        SoundManager.Instance.PlayButtonSound();
        Debug.Log(UIToggle.current.transform.parent.name);

        Transform tran = UIToggle.current.transform.parent;


        /***************两个模式的选择menu************/
        if (tran.name.Equals("HuaPai") && tran.parent.gameObject.Equals(GameTypeGroup) && UIToggle.current.value)
        {
            // HuaPai brings back GameGroup and the first score option and leaves PiaoGroup as it
            // was. Because HuaPai is not SDR, the else branch below also runs and restores four
            // round options.
            GameGroup.SetActive(true);
            FLSGameGroup.SetActive(false);
            DaiMaoDaiKanGroup.SetActive(false);
            GanTaHu.SetActive(true);
            ScoreGroup.SetActive(true);
            ScoreGroup.transform.GetChild(0).gameObject.SetActive(true);
            ScoreGroup.transform.GetChild(0).FindChild("Checkbox").GetComponent<UIToggle>().value = true;
        }


        if (tran.name.Equals("SDR") && tran.parent.gameObject.Equals(GameTypeGroup) && UIToggle.current.value)
        {
            // SDR ticks the second score option and has ChangeState hide the first one a frame
            // later. It cuts the rounds to two choices, relabels the second one eight rounds, and
            // sets the note to 2 diamonds for four rounds and 4 for eight.
            GameGroup.SetActive(false);
            FLSGameGroup.SetActive(true);
            ScoreGroup.SetActive(true);
            ScoreGroup.transform.GetChild(0).FindChild("Checkbox").GetComponent<UIToggle>().value = false;
            ScoreGroup.transform.GetChild(1).FindChild("Checkbox").GetComponent<UIToggle>().value = true;
            StartCoroutine(ChangeState(ScoreGroup.transform.GetChild(0).gameObject));
            GanTaHu.SetActive(false);
            DaiMaoDaiKanGroup.SetActive(true);
            PiaoGroup.SetActive(false);
            RoundGroup.transform.GetChild(1).FindChild("Label").gameObject.GetComponent<UILabel>().text = "八局";
            RoundGroup.transform.GetChild(2).gameObject.SetActive(false);
            RoundGroup.transform.GetChild(3).gameObject.SetActive(false);
            UI_Warn.GetComponent<UILabel>().text = "注：钻石在开始游戏后第一局结算后扣除，提前解散不扣钻石.四局钻石扣2颗.8局钻石扣4颗 ";
        }
        else if(tran.parent.gameObject.Equals(GameTypeGroup) && UIToggle.current.value)
        {
            // Any other game type, HuaPai included, shows round children 2 and 3 again and sets
            // the note to 2 diamonds for four or six rounds and 4 for nine or twelve.
            RoundGroup.transform.GetChild(2).gameObject.SetActive(true);
            RoundGroup.transform.GetChild(3).gameObject.SetActive(true);
            RoundGroup.transform.GetChild(1).FindChild("Label").gameObject.GetComponent<UILabel>().text = "九局";            
            UI_Warn.GetComponent<UILabel>().text = "注：钻石在开始游戏后第一局结算后扣除，提前解散不扣钻石.四,六局钻石扣2颗.九,十二局钻石扣4颗  ";
        }

        // SDZCheckbox labels the first two round options eight and sixteen; any other game option
        // labels them four and nine.
        if (tran.name.Equals("SDZCheckbox") && tran.parent.gameObject.Equals(GameGroup) && UIToggle.current.value)
        {            
            RoundGroup.transform.GetChild(0).FindChild("Label").gameObject.GetComponent<UILabel>().text = "八局";
            RoundGroup.transform.GetChild(1).FindChild("Label").gameObject.GetComponent<UILabel>().text = "十六局";
        }
        else if (tran.parent.gameObject.Equals(GameGroup) && UIToggle.current.value)
        {
            RoundGroup.transform.GetChild(0).FindChild("Label").gameObject.GetComponent<UILabel>().text = "四局";
            RoundGroup.transform.GetChild(1).FindChild("Label").gameObject.GetComponent<UILabel>().text = "九局";
        }


        // SBGCheckbox switches scoring to the second option, shows PiaoGroup and hides the first
        // score option a frame later; any other game option re-shows and ticks the first score
        // option and hides PiaoGroup.
        if (tran.name.Equals("SBGCheckbox") && tran.parent.gameObject.Equals(GameGroup) && UIToggle.current.value)
        {
            ScoreGroup.SetActive(true);
            ScoreGroup.transform.GetChild(0).FindChild("Checkbox").GetComponent<UIToggle>().value = false;
            ScoreGroup.transform.GetChild(1).FindChild("Checkbox").GetComponent<UIToggle>().value = true;
            PiaoGroup.SetActive(true);
            StartCoroutine(ChangeState(ScoreGroup.transform.GetChild(0).gameObject));
        }
        else if (tran.parent.gameObject.Equals(GameGroup) && UIToggle.current.value)
        {
            ScoreGroup.transform.GetChild(0).gameObject.SetActive(true);
            ScoreGroup.transform.GetChild(0).FindChild("Checkbox").GetComponent<UIToggle>().value = true;
            ScoreGroup.transform.GetChild(1).FindChild("Checkbox").GetComponent<UIToggle>().value = false;
            PiaoGroup.SetActive(false);
        }


        // Only 5ACheckbox shows the GanTaHu button; every other game option hides it.
        if (tran.name.Equals("5ACheckbox") && tran.parent.gameObject.Equals(GameGroup) && UIToggle.current.value)
        {
            ScoreGroup.SetActive(true);
            GanTaHu.SetActive(true);
        }
        else if (tran.parent.gameObject.Equals(GameGroup) && UIToggle.current.value)
        {
            GanTaHu.SetActive(false);
        }

        // This block runs after the SBG else branch above. For FLSCheckbox, that branch first
        // re-ticks score option 0, and this block then switches to option 1 and hides option 0.
        // Swapping the two blocks would leave option 0 ticked.
        if (tran.name.Equals("FLSCheckbox") && tran.parent.gameObject.Equals(GameGroup) && UIToggle.current.value)
        {
            DaiMaoDaiKanGroup.SetActive(true);
            ScoreGroup.SetActive(true);
            ScoreGroup.transform.GetChild(0).FindChild("Checkbox").GetComponent<UIToggle>().value = false;
            ScoreGroup.transform.GetChild(1).FindChild("Checkbox").GetComponent<UIToggle>().value = true;
            StartCoroutine(ChangeState(ScoreGroup.transform.GetChild(0).gameObject));

        }
        else if (tran.parent.gameObject.Equals(GameGroup) && UIToggle.current.value)
        {
            DaiMaoDaiKanGroup.SetActive(false);
        }


        // With ServerContral below ClientContral on channel 1, the diamond counts and the note are
        // hidden after each toggle change, even right after the note text is set above.
        if (Global.ServerContral < Define.ClientContral && Define.ChannelID == 1)
	    {

            DiaCount4.SetActive(false);
            DiaCount2.SetActive(false);
            UI_Warn.SetActive(false);
            return;
	    }
    }

    /// <summary>
    /// Waits one frame with yield return null before deactivating, so the object is hidden only
    /// after this frame's toggle changes.
    /// </summary>
    private IEnumerator ChangeState(GameObject go)
    {
        yield return null;
        go.SetActive(false);
    }

    private IEnumerator ChangeSDRState(GameObject go)
    {
        yield return null;
        go.SetActive(true);
    }
}
