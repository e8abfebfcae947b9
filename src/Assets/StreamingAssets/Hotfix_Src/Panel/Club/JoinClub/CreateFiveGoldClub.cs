/*
 * Builds a five-gold club from a form and sends it to the web service. On a create click, each
 * toggle group is read by object name into a numeric rule code. The name and introduction are
 * GBK-encoded and Base64-encoded and checked against a 64-byte limit. All fields then go out as an
 * HTTP GET to CreateClubInfof.aspx. SetType fills the same controls from a rule list in the same
 * codes, and m_Type is sent as the request type. The reply handler reads the JSON "code" and
 * "msg": on code 0 it asks for a new club list and closes this form and several club panels, and
 * in every parsed case it shows msg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;

public class CreateFiveGoldClub : MonoBehaviour
{
    /// <summary>
    /// Sent as the "type" field; only type 1 requires a non-empty name and introduction. SetType
    /// overwrites it.
    /// </summary>
    public int m_Type = 1;


    /// <summary>
    /// SetType treats index 0 as host pay and index 1 as QunZhu pay; Start hides index 1 for users
    /// whose QunZhu is not 1.
    /// </summary>
    public GameObject[] PayDiamondFrom;//出钻来源
    /// <summary>
    /// Order must match the round codes 4, 6, 9, 12 and 255 in SetType.
    /// </summary>
    public GameObject[] GameGroud;//游戏轮数
    public GameObject[] GameScoreType;//游戏计分规则
    /// <summary>
    /// Needs at least three entries. These are on/off by sprite name, not by UIToggle, and
    /// OnClickEvent switches them.
    /// </summary>
    public GameObject[] PlayMethod;//玩法
    /// <summary>
    /// The grandparent of BaseScore[0] is the base-score section. It is shown only while the po
    /// scoring toggle is on, and base score is read only while it is active.
    /// </summary>
    public GameObject[] BaseScore;// 底分
    /// <summary>
    /// Order must match the codes 1, 3, 2 and 255 in SetType.
    /// </summary>
    public GameObject[] DiHuaGroup;//底花
    public UIInput ui_ClubName;//俱乐部名称
    public UIInput ui_ClubIntroduce;//俱乐部介绍
    public GameObject btn_CreateClub;//创建俱乐部
    public GameObject btn_Exit;

    // Use this for initialization
    void Start()
    {
        if (btn_CreateClub != null)
        {
            UIEventListener.Get(btn_CreateClub).onClick = BtnCreateClubOnClick;
        }
        if (btn_Exit != null)
        {
            UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
        }

        // FindObjectsOfType returns every active UIToggle in the scene, not just this form's, and
        // each one gets OnToggleValueChange added to its onChange.
        UIToggle[] allToggle = FindObjectsOfType<UIToggle>();
        EventDelegate ed = new EventDelegate(this, "OnToggleValueChange");
        foreach (UIToggle temp in allToggle)
        {
            EventDelegate.Add(temp.onChange, OnToggleValueChange);
        }

        if (PlayMethod[0] != null)
        {
            UIEventListener.Get(PlayMethod[0]).onClick = OnClickEvent;
        }
        if (PlayMethod[1] != null)
        {
            UIEventListener.Get(PlayMethod[1]).onClick = OnClickEvent;
        }
        if (PlayMethod[2] != null)
        {
            UIEventListener.Get(PlayMethod[2]).onClick = OnClickEvent;
        }

        // Only users with QunZhu 1 may choose QunZhu pay.
        if (DataManager.Instance.UserData.QunZhu != 1)
        {
            PayDiamondFrom[1].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void BtnCreateClubOnClick(GameObject btn)
    {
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
        string ClubName = ui_ClubName.value;
        string ClubIntroduce = ui_ClubIntroduce.value;

        //钻石支出方式
        int PayDiamond = 0;
        // The first checked toggle decides: HostPayCheckBox gives 0 and QunZhuPayCheckBox gives 1.
        // With none checked, or another name, the code stays 0.
        for (int i = 0; i < PayDiamondFrom.Length; i++)
        {
            GameObject temp = PayDiamondFrom[i];
            if (temp.GetComponent<UIToggle>().value)
            {
                if (temp.transform.name.Equals("HostPayCheckBox"))
                {
                    PayDiamond = 0;
                }
                else if (temp.transform.name.Equals("QunZhuPayCheckBox"))
                {
                    PayDiamond = 1;
                }
                break;
            }
        }

        //游戏轮数
        int RoundCount = 4;
        // There is no break, so the last checked toggle in array order wins. 255 means no round
        // limit; with nothing checked the count stays 4.
        for (int i = 0; i < GameGroud.Length; i++)
        {
            GameObject temp = GameGroud[i];
            if (temp.GetComponent<UIToggle>().value)
            {
                switch (temp.transform.name)
                {
                    case "ForeRoundCheckBox":
                        RoundCount = 4;
                        break;
                    case "sixRoundCheckBox":
                        RoundCount = 6;
                        break;
                    case "nineRoundCheckBox":
                        RoundCount = 9;
                        break;
                    case "twelveRoundCheckBox":
                        RoundCount = 12;
                        break;
                    case "nosettingRoundCheckBox":
                        RoundCount = 255;
                        break;
                    default:
                        break;
                }
            }
        }

        //计分规则
        int ScoreType = 2;
        // huScoreCheckBox gives 2 and poScoreCheckBox gives 1; the default is 2.
        for (int i = 0; i < GameScoreType.Length; i++)
        {
            GameObject temp = GameScoreType[i];
            if (temp.GetComponent<UIToggle>().value)
            {
                switch (temp.transform.name)
                {
                    case "huScoreCheckBox":
                        ScoreType = 2;
                        break;
                    case "poScoreCheckBox":
                        ScoreType = 1;
                        break;
                    default:
                        break;
                }
            }
        }

        //底分
        int BaseScoreCount = 1;
        // The base score is only read while its section is active, which is under po scoring;
        // otherwise it stays 1 whatever toggle is checked.
        for (int i = 0; i < BaseScore.Length; i++)
        {
            GameObject temp = BaseScore[i];
            if (temp.GetComponent<UIToggle>().value && BaseScore[0].transform.parent.parent.gameObject.activeSelf)
            {
                switch (temp.transform.name)
                {
                    case "oneScoreCheckBox":
                        BaseScoreCount = 1;
                        break;
                    case "twoScoreCheckBox":
                        BaseScoreCount = 2;
                        break;
                    case "threeScoreCheckBox":
                        BaseScoreCount = 3;
                        break;
                    case "fivScoreCheckBox":
                        BaseScoreCount = 5;
                        break;
                    case "nosettingCheckBox":
                        BaseScoreCount = 255;
                        break;
                    default:
                        break;
                }
            }
        }

        // The codes do not follow array order: Jia2DiHua is 3 and Jia1KanJing is 2. SetType's {1,
        // 3, 2, 255} table relies on this.
        int DiHuaType = 1;
        for (int i = 0; i < DiHuaGroup.Length; i++)
        {
            GameObject temp = DiHuaGroup[i];
            if (temp.GetComponent<UIToggle>().value)
            {
                switch (temp.transform.name)
                {
                    case "NoDiHuaCheckBox":
                        DiHuaType = 1;
                        break;
                    case "Jia2DiHuaCheckBox":
                        DiHuaType = 3;
                        break;
                    case "Jia1KanJingCheckBox":
                        DiHuaType = 2;
                        break;
                    case "nosettingCheckBox":
                        DiHuaType = 255;
                        break;
                    default:
                        break;
                }
            }
        }

        //玩法
        int GoldRule1 = 1;
        // An option is on when its sprite is "choose_btn_1" and it is active. PlayMethod[0] goes
        // out as ExGameRule2, [2] as ExGameRule3 and [1] as ExGameRule5, and SetType uses the same
        // mapping. PlayMethod[1] is inactive under po scoring, so it then reads 1.
        if (PlayMethod[0].GetComponent<UISprite>().spriteName.Equals("choose_btn_1") && PlayMethod[0].activeSelf)
        {
            GoldRule1 = 2;
        }

        int GoldRule2 = 1;
        if (PlayMethod[2].GetComponent<UISprite>().spriteName.Equals("choose_btn_1") && PlayMethod[2].activeSelf)
        {
            GoldRule2 = 2;
        }

        int GoldRule3 = 1;
        if (PlayMethod[1].GetComponent<UISprite>().spriteName.Equals("choose_btn_1") && PlayMethod[1].activeSelf)
        {
            GoldRule3 = 2;
        }




        string Name = string.Empty;
        string Introduce = string.Empty;
        // The limit is on GBK bytes, not characters. Common Chinese characters take 2 bytes in
        // GBK, so a 32-character Chinese name fits and a 33-character one (66 bytes) is refused.
        byte[] ManimuGBKBytes = Utility.UTF8ToGBKBytes(ClubName);
        Name = Convert.ToBase64String(ManimuGBKBytes);

        byte[] CardGBKBytes = Utility.UTF8ToGBKBytes(ClubIntroduce);
        Introduce = Convert.ToBase64String(CardGBKBytes);

        if (ManimuGBKBytes.Length > 64 || CardGBKBytes.Length > 64)
        {
            UIManage.Instance.ShowAlert(string.Empty, "对不起，你输入的俱乐部名称或介绍超出了长度，请重新设置", true, "确定", null);
            return;
        }

        UnityEngine.Debug.LogWarning("ClubName:" + ClubName + ",ClubIntroduce:" + ClubIntroduce + ",RoundCount:" + RoundCount + ",PayDiamond:" + PayDiamond + ",PiaoCount:" + BaseScoreCount);

        // "Piao" is always sent as 0, and the chosen base score goes out as ExGameRule4. kindid is
        // fixed to SDR5A.
        string Url = Define.Web_server + "/webservice/CreateClubInfof.aspx";

        Dictionary<string, string> dFields = new Dictionary<string, string>();

        dFields.Add("type", m_Type + "");
        dFields.Add("UserID", DataManager.Instance.UserData.userID + "");
        dFields.Add("kindid", ((int)GameType.SDR5A).ToString());
        dFields.Add("ClubName", Name);
        dFields.Add("Discription", Introduce);
        dFields.Add("Rounds", RoundCount + "");
        dFields.Add("PayType", PayDiamond + "");
        dFields.Add("Piao", "0");
        dFields.Add("ExGameRule1", ScoreType.ToString());//计分规则 2胡1拼
        dFields.Add("ExGameRule2", GoldRule1 + "");
        dFields.Add("ExGameRule3", GoldRule2.ToString());
        dFields.Add("ExGameRule4", BaseScoreCount + "");
        dFields.Add("ExGameRule5", GoldRule3.ToString());
        dFields.Add("ExGameRule6", DiHuaType + "");//底花
        dFields.Add("token", DataManager.Instance.UserData.token);

        HttpManage.Instance.Get(Url, dFields, CreateClubHttpFinish);
    }

    /// <summary>
    /// A failed request shows content in an alert and stops there. Otherwise "code" must be a JSON
    /// integer for the cast. Code 0 requests the SDR5A club list and destroys the named club panels
    /// and this form. "msg" is shown after both a zero and a non-zero code.
    /// </summary>
    private void CreateClubHttpFinish(bool success, string content)
    {
        UnityEngine.Debug.LogWarning("Content:" + content);
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "www download fail " + content, true, "确定", null);
            return;
        }

        JsonData jsonText = JsonMapper.ToObject(content);
        if ((int)jsonText["code"] == 0)
        {
            SendUtilsPlatform.SendReqClubList((int)GameType.SDR5A);
            if (GameObject.Find("MyClubView(Clone)") != null)
            {
                NGUITools.Destroy(GameObject.Find("MyClubView(Clone)"));
            }
            if (GameObject.Find("MyClubListPanel(Clone)") != null)
            {
                NGUITools.Destroy(GameObject.Find("MyClubListPanel(Clone)"));
            }
            if (GameObject.Find("ClubNumberPanel(Clone)") != null)
            {
                NGUITools.Destroy(GameObject.Find("ClubNumberPanel(Clone)"));
            }
            if (GameObject.Find("ClubTableView(Clone)") != null)
            {
                NGUITools.Destroy(GameObject.Find("ClubTableView(Clone)"));
            }
            NGUITools.Destroy(gameObject);
        }
        UIManage.Instance.ShowAlert(string.Empty, (string)jsonText["msg"], true, "确定", null);
    }

    private void BtnExitOnClick(GameObject btn)
    {
        NGUITools.Destroy(gameObject);
    }

    /// <summary>
    /// Switches between "check_box_2" (off) and "choose_btn_1" (on); any other sprite name becomes
    /// "check_box_2".
    /// </summary>
    private void OnClickEvent(GameObject btn)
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

    /// <summary>
    /// Runs for every scene toggle but only reacts when one of the two scoring toggles turns on. Po
    /// scoring shows the base-score section and hides PlayMethod[1]; hu scoring does the reverse.
    /// </summary>
    void OnToggleValueChange()
    {
        Transform obj = UIToggle.current.transform;
        if (obj.name.Equals("poScoreCheckBox") && UIToggle.current.value)
        {
            BaseScore[0].transform.parent.parent.gameObject.SetActive(true);
            PlayMethod[1].SetActive(false);
        }
        else if (obj.name.Equals("huScoreCheckBox") && UIToggle.current.value)
        {
            BaseScore[0].transform.parent.parent.gameObject.SetActive(false);
            PlayMethod[1].SetActive(true);
        }
    }

    /// <summary>
    /// RuleList holds, in order: rounds, a base value, expense type, name, introduction, score
    /// type, and ExGameRule2 to ExGameRule6. The numeric entries must be boxed ints, because
    /// unboxing any other type to int throws InvalidCastException.
    /// </summary>
    public void SetType(int type, System.Collections.ArrayList RuleList)
    {
        m_Type = type;
        int count = (int)RuleList[0];
        int Base = (int)RuleList[1];
        int ExpenseType = (int)RuleList[2];
        string ClubName = (string)RuleList[3];
        string ClubIntro = (string)RuleList[4];
        int ScoreType = (int)RuleList[5];
        int ExGameRule2 = (int)RuleList[6];
        int ExGameRule3 = (int)RuleList[7];
        int ExGameRule4 = (int)RuleList[8];
        int ExGameRule5 = (int)RuleList[9];
        int ExGameRule6 = (int)RuleList[10];//底花
        // Expense type 0 checks host pay; any other value checks QunZhu pay.
        if (ExpenseType == 0)
        {
            PayDiamondFrom[0].GetComponent<UIToggle>().value = true;
            PayDiamondFrom[1].GetComponent<UIToggle>().value = false;
        }
        else
        {
            PayDiamondFrom[0].GetComponent<UIToggle>().value = false;
            PayDiamondFrom[1].GetComponent<UIToggle>().value = true;
        }

        UnityEngine.Debug.LogWarning("----------------ScoreType:" + ScoreType);
        //计分方式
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
        ui_ClubIntroduce.value = ClubIntro;

        // Each index matches the GameGroud order, so count 9 checks GameGroud[2]. A count not in
        // the array leaves every round toggle unchecked.
        int[] RoundType = { 4, 6, 9, 12, 255 };
        for (int i = 0; i < RoundType.Length; i++)
        {
            if (RoundType[i] == count)
            {
                GameGroud[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                GameGroud[i].GetComponent<UIToggle>().value = false;
            }
        }

        int[] DiHuaType = { 1, 3, 2, 255 };
        for (int i = 0; i < DiHuaType.Length; i++)
        {
            if (DiHuaType[i] == ExGameRule6)
            {
                DiHuaGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                DiHuaGroup[i].GetComponent<UIToggle>().value = false;
            }
        }
        //底分
        for (int i = 0; i < BaseScore.Length; i++)
        {
            int ScoreValue = 0;
            switch (BaseScore[i].transform.name)
            {
                case "oneScoreCheckBox":
                    ScoreValue = 1;
                    break;
                case "twoScoreCheckBox":
                    ScoreValue = 2;
                    break;
                case "threeScoreCheckBox":
                    ScoreValue = 3;
                    break;
                case "fivScoreCheckBox":
                    ScoreValue = 5;
                    break;
                case "nosettingCheckBox":
                    ScoreValue = 255;
                    break;
                default:
                    break;
            }
            BaseScore[i].GetComponent<UIToggle>().value = (ScoreValue == ExGameRule4);
        }
        //玩法
        if (ExGameRule2 == 2)
        {
            PlayMethod[0].GetComponent<UISprite>().spriteName = "choose_btn_1";
        }

        if (ExGameRule3 == 2)
        {
            PlayMethod[2].GetComponent<UISprite>().spriteName = "choose_btn_1";
        }

        if (ExGameRule5 == 2)
        {
            PlayMethod[1].GetComponent<UISprite>().spriteName = "choose_btn_1";
        }


    }
}
