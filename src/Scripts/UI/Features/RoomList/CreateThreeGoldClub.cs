/*
 * Builds the create or edit request for a club of kind 301 straight from its own toggles and text
 * fields, with no game-type message step. Start wires the buttons and all scene toggles; picking
 * the score type shows either the base-score group or the play-method button, and that visibility
 * decides which of the two goes into the request. BtnCreateClubOnClick turns the selections into
 * numbers, encodes name and introduction, checks their length and sends an HTTP GET.
 * CreateClubHttpFinish refreshes the club list and closes the club views on success. SetType fills
 * the form from a saved rule list for editing.
 */
using System.Collections;
using System.Collections.Generic;

using LitJson;
using UnityEngine;

public class CreateThreeGoldClub : MonoBehaviour
{

    /// <summary>
    /// Pay-source toggles, host first and group owner second; Start hides the second for users who
    /// are not group owner.
    /// </summary>
    public GameObject[] PayDiamondFrom;

    /// <summary>
    /// Round-count toggles, in the order 4, 6, 9, 12, 255 that SetType uses.
    /// </summary>
    public GameObject[] GameGroud;

    /// <summary>
    /// Element 0 must be the hu score toggle and element 1 the po score toggle, matching SetType.
    /// </summary>
    public GameObject[] GameScoreType;

    /// <summary>
    /// Element 0 is a sprite button whose sprite name, not a UIToggle, records whether it is
    /// chosen.
    /// </summary>
    public GameObject[] PlayMethod;//玩法

    /// <summary>
    /// Base-score toggles for 1, 2, 3, 5, 255; their grandparent object is shown only for po
    /// scoring.
    /// </summary>
    public GameObject[] BaseScore;

    /// <summary>
    /// Bottom-flower toggles in the order of the codes {1, 3, 2, 255} in SetType.
    /// </summary>
    public GameObject[] DiHuaChoose;

    /// <summary>
    /// Public and sent to the server as "type"; 1 also turns on the empty-field checks, and SetType
    /// overwrites it.
    /// </summary>
    public int m_Type = 1; //创建 or 修改

    public UIInput ui_ClubName;

    public UIInput ui_ClubIntroduce;

    public GameObject btn_CreateClub;

    public GameObject btn_Exit;

    // Use this for initialization
    void Start()
    {

        if (btn_CreateClub != null) UIEventListener.Get(btn_CreateClub).onClick = BtnCreateClubOnClick;

        if (btn_Exit != null) UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;

        //单选事件监听
        UIToggle[] eventList_Toggle = GameObject.FindObjectsOfType<UIToggle>();
        // Every active UIToggle in the scene gets the handler; only the two score-type names are
        // acted on.
        foreach (UIToggle toggle in eventList_Toggle)
        {
            EventDelegate.Add(toggle.onChange, new EventDelegate.Callback(this.OnToggleValueChange));
        }

        if (PlayMethod[0] != null)
            UIEventListener.Get(PlayMethod[0]).onClick = OnClickEvent;

        //如果不是群主
        if (DataManager.Instance.UserData.QunZhu != 1)
            PayDiamondFrom[1].SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }


    void BtnCreateClubOnClick(GameObject btn)
    {

        // Empty-field checks apply only when m_Type is 1; the byte-length check further down
        // applies in every mode.
        if (m_Type == 1)
        {
            if (ui_ClubName.value == string.Empty || ui_ClubName.value == null)
            {
                UIManage.Instance.ShowAlert(string.Empty, "俱乐部名称不能为空", true, "确定", null);
                return;
            }
            if (ui_ClubIntroduce.value == string.Empty || ui_ClubIntroduce.value == null)
            {
                UIManage.Instance.ShowAlert(string.Empty, "俱乐部介绍不能为空", true, "确定", null);
                return;
            }
        }

        string clubName = ui_ClubName.value;
        string clubIntroduce = ui_ClubIntroduce.value;

        int paydiamondfrom = 0;//房费来源
        // The first ticked toggle wins and ends the loop; with none ticked the host pays (0).
        for (int i = 0; i < PayDiamondFrom.Length; i++)
        {
            GameObject fromobject = PayDiamondFrom[i];
            if (fromobject.GetComponent<UIToggle>().value)
            {
                if (fromobject.transform.name.Equals("HostPayCheckBox"))
                {
                    paydiamondfrom = 0;
                }
                else if (fromobject.transform.name.Equals("QunZhuPayCheckBox"))
                {
                    paydiamondfrom = 1;
                }
                break;
            }
        }

        int roundcount = 4;//局数
        // No break here, so if several were ticked the last one in the array wins; unknown names
        // leave the default of 4.
        for (int i = 0; i < GameGroud.Length; i++)
        {
            GameObject ground = GameGroud[i];
            if (ground.GetComponent<UIToggle>().value)
            {
                switch (ground.transform.name)
                {
                    case "ForeRoundCheckBox":
                        roundcount = 4;
                        break;
                    case "sixRoundCheckBox":
                        roundcount = 6;
                        break;
                    case "nineRoundCheckBox":
                        roundcount = 9;
                        break;
                    case "twelveRoundCheckBox":
                        roundcount = 12;
                        break;
                    case "nosettingRoundCheckBox":
                        roundcount = 255;
                        break;
                    default: break;
                }
            }
        }


        // Defaults to 2 (hu); po gives 1, and this choice also decides which of base score or play
        // method counts below.
        int scoreType = 2;//分算类型
        for (int i = 0; i < GameScoreType.Length; i++)
        {
            GameObject scoretype = GameScoreType[i];
            if (scoretype.GetComponent<UIToggle>().value)
            {
                switch (scoretype.transform.name)
                {
                    case "huScoreCheckBox":
                        scoreType = 2;
                        break;
                    case "poScoreCheckBox":
                        scoreType = 1;
                        break;
                    default: break;
                }
            }
        }


        int baseStore = 1;//底分
        for (int i = 0; i < BaseScore.Length; i++)
        {
            GameObject score = BaseScore[i];
            // A ticked base score counts only while its group is visible, i.e. under po scoring;
            // under hu scoring baseStore stays 1.
            if (score.GetComponent<UIToggle>().value && BaseScore[i].transform.parent.transform.parent.gameObject.activeSelf)
            {
                switch (score.transform.name)
                {
                    case "oneScoreCheckBox":
                        baseStore = 1;
                        break;
                    case "twoScoreCheckBox":
                        baseStore = 2;
                        break;
                    case "threeScoreCheckBox":
                        baseStore = 3;
                        break;
                    case "fivScoreCheckBox":
                        baseStore = 5;
                        break;
                    case "nosettingCheckBox":
                        baseStore = 255;
                        break;
                    default: break;
                }
            }

        }

        // The name "nosettingCheckBox" is also used in BaseScore; each loop only sees its own
        // array, so the two don't collide.
        int diHua = 1;//带底花
        for (int i = 0; i < DiHuaChoose.Length; i++)
        {
            GameObject score = DiHuaChoose[i];
            if (score.GetComponent<UIToggle>().value)
            {
                switch (score.transform.name)
                {
                    case "NoJingCheckBox":
                        diHua = 1;
                        break;
                    case "Jia2JingCheckBox":
                        diHua = 3;
                        break;
                    case "Jia1KanJingCheckBox":
                        diHua = 2;
                        break;
                    case "nosettingCheckBox":
                        diHua = 255;
                        break;
                    default: break;
                }
            }

        }



        int playMethod = 1;//玩法
        // Counts only while the button is active, which OnToggleValueChange allows only under hu
        // scoring; otherwise 1 is sent.
        if (PlayMethod[0].GetComponent<UISprite>().spriteName.Equals("choose_btn_1") && PlayMethod[0].activeSelf)
        {
            playMethod = 2;
        }

        string strClubName = string.Empty;
        string strClubIntroduce = string.Empty;

        // Name and introduction are converted to byte arrays and Base64-encoded so they travel as
        // plain query values.
        byte[] nameByte = Utility.UTF8ToGBKBytes(clubName);
        strClubName = System.Convert.ToBase64String(nameByte);

        byte[] introByte = Utility.UTF8ToGBKBytes(clubIntroduce);
        strClubIntroduce = System.Convert.ToBase64String(introByte);

        // The 64 limit is on the converted bytes, not on typed characters, and is checked before
        // any request is made.
        if (nameByte.Length > 64 || introByte.Length > 64)
        {
            UIManage.Instance.ShowAlert(string.Empty, "对不起，你输入的俱乐部名称或介绍超出了长度，请重新设置", true, "确定", null);
            return;
        }

        Debug.LogWarning("ClubName:" + clubName + ",ClubIntroduce:" + clubIntroduce + ",RoundCount:" + roundcount + ",PayDiamond:" + paydiamondfrom + ",PiaoCount:" + baseStore);

        string url = Define.Web_server + "/webservice/CreateClubInfof.aspx";
        Dictionary<string, string> dicParam = new Dictionary<string, string>();
        dicParam.Add("type", "" + m_Type);
        dicParam.Add("UserID", "" + DataManager.Instance.UserData.userID);
        // Kind 301 is also the kind passed to SendReqClubList on success, so the refreshed list is
        // this club kind's.
        dicParam.Add("kindid", "301");
        dicParam.Add("ClubName", strClubName);
        dicParam.Add("Discription", strClubIntroduce);
        dicParam.Add("Rounds", "" + roundcount);
        dicParam.Add("PayType", "" + paydiamondfrom);
        dicParam.Add("Piao", "0");
        dicParam.Add("ExGameRule1", "" + scoreType);//分算类型
        // Slots 2 and 3 are fixed at 255; the score type, base score, play method and bottom
        // flower fill slots 1, 4, 5 and 6.
        dicParam.Add("ExGameRule2", "255");
        dicParam.Add("ExGameRule3", "255");
        dicParam.Add("ExGameRule4", "" + baseStore);//底分
        dicParam.Add("ExGameRule5", "" + playMethod);
        dicParam.Add("ExGameRule6", "" + diHua);//带底花
        dicParam.Add("token", DataManager.Instance.UserData.token);   //access_token

        // Sent as a GET with the parameters in dicParam; the reply arrives in
        // CreateClubHttpFinish.
        HttpManage.Instance.Get(url, dicParam, CreateClubHttpFinish);
    }

    /// <summary>
    /// On transport failure only an alert is shown and the form stays open for another try.
    /// </summary>
    void CreateClubHttpFinish(bool success, string content)
    {
        Debug.LogWarning("Content:" + content);
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "www download fail " + content, true, "确定", null);
        }
        else
        {
            JsonData jd = JsonMapper.ToObject(content);
            // Code 0 means success: refresh the club list, destroy the listed club views that
            // exist, then close this form.
            if ((int)jd["code"] == 0)
            {
                SendUtilsPlatform.SendReqClubList(301);

                if (GameObject.Find("MyClubView(Clone)") != null)
                    NGUITools.Destroy(GameObject.Find("MyClubView(Clone)"));
                if (GameObject.Find("MyClubListPanel(Clone)") != null)
                    NGUITools.Destroy(GameObject.Find("MyClubListPanel(Clone)"));
                if (GameObject.Find("ClubNumberPanel(Clone)") != null)
                    NGUITools.Destroy(GameObject.Find("ClubNumberPanel(Clone)"));
                if (GameObject.Find("ClubTableView(Clone)") != null)
                    NGUITools.Destroy(GameObject.Find("ClubTableView(Clone)"));

                NGUITools.Destroy(gameObject);

            }

            // The server's msg is shown both on success and when code is not zero.
            UIManage.Instance.ShowAlert(string.Empty, (string)jd["msg"], true, "确定", null);

        }
    }


    void BtnExitOnClick(GameObject btn)
    {
        NGUITools.Destroy(gameObject);
    }

    /// <summary>
    /// Flips the sprite between the two names; BtnCreateClubOnClick and SetType read and write the
    /// same names.
    /// </summary>
    void OnClickEvent(GameObject btn)
    {
        if (btn.GetComponent<UISprite>().spriteName.Equals("check_box_2"))
        {
            btn.GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        else
        {
            btn.GetComponent<UISprite>().spriteName = "check_box_2";
        }
    }

    void OnToggleValueChange()
    {
        Transform transform = UIToggle.current.transform;

        // Po scoring shows the base-score group and hides play method; hu scoring does the
        // reverse, keeping the two choices exclusive.
        if (transform.name.Equals("poScoreCheckBox") && UIToggle.current.value)
        {
            BaseScore[0].transform.parent.transform.parent.gameObject.SetActive(true);
            PlayMethod[0].SetActive(false);
        }
        else if (transform.name.Equals("huScoreCheckBox") && UIToggle.current.value)
        {
            BaseScore[0].transform.parent.transform.parent.gameObject.SetActive(false);
            PlayMethod[0].SetActive(true);
        }
    }

    /// <summary>
    /// RuleList layout: 0 rounds, 1 pay count, 2 pay type, 3 name, 4 introduction, 5 score type, 6
    /// and 7 extra rules, 8 base score, 9 play method, 10 bottom flower.
    /// </summary>
    public void SetType(int type, ArrayList RuleList)
    {
        m_Type = type;

        int RoundCount = (int)RuleList[0];
        int PayCount = (int)RuleList[1];
        int PayType = (int)RuleList[2];

        string ClubName = (string)RuleList[3];
        string ClubIntroduce = (string)RuleList[4];

        int ScoreType = (int)RuleList[5];
        int exGameRule2 = (int)RuleList[6];

        int exGameRule3 = (int)RuleList[7];
        int baseStore = (int)RuleList[8];
        int playMethod = (int)RuleList[9]; //玩法 
        int diHua = (int)RuleList[10];

        if (PayType == 0)
        {
            PayDiamondFrom[0].GetComponent<UIToggle>().value = true;
            PayDiamondFrom[1].GetComponent<UIToggle>().value = false;
        }
        else
        {
            PayDiamondFrom[0].GetComponent<UIToggle>().value = false;
            PayDiamondFrom[1].GetComponent<UIToggle>().value = true;
        }

        // Score type 1 ticks po, anything else ticks hu; the toggle change also sets which of base
        // score or play method is visible.
        if (ScoreType == 1)
        {
            GameScoreType[1].GetComponent<UIToggle>().value = true;
            GameScoreType[0].GetComponent<UIToggle>().value = false;

        }
        else
        {
            GameScoreType[0].GetComponent<UIToggle>().value = true;
            GameScoreType[1].GetComponent<UIToggle>().value = false;
        }
        ui_ClubName.value = ClubName;
        ui_ClubIntroduce.value = ClubIntroduce;


        // Example: RoundCount 9 matches i = 2, so only GameGroud[2] is ticked; a value not in the
        // table unticks all five.
        int[] roundCountList = { 4, 6, 9, 12, 255 };
        for (int i = 0; i < roundCountList.Length; i++)
        {
            if (roundCountList[i] == RoundCount)
            {
                GameGroud[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                GameGroud[i].GetComponent<UIToggle>().value = false;
            }
        }

        int[] baseScoreList = { 1, 2, 3, 5, 255 };
        for (int i = 0; i < baseScoreList.Length; i++)
        {
            BaseScore[i].GetComponent<UIToggle>().value = (baseScoreList[i] == baseStore);
        }

        // Slot order differs from the code order: 3 is the second toggle and 2 the third.
        int[] diHuaCountList = { 1, 3, 2, 255 };
        for (int i = 0; i < diHuaCountList.Length; i++)
        {
            if (diHuaCountList[i] == diHua)
            {
                DiHuaChoose[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                DiHuaChoose[i].GetComponent<UIToggle>().value = false;
            }
        }

        // Only sets the chosen sprite; for other values the button keeps whatever sprite it
        // already has.
        if (playMethod == 2)
        {
            PlayMethod[0].GetComponent<UISprite>().spriteName = "choose_btn_1";
        }

    }
}
