/*
 * A club-creation and rule-editing panel for mahjong kind 6, driven by the
 * "Create_Game_Club_Event" message. Awake registers the message and OnDestroy removes it. Execute
 * hands the message body to CreateClub. CreateClub ignores any kind except 6, reads the toggles
 * and the sprite-state checkboxes, GBK-encodes the name and description and sends a GET request.
 * CreateClubHttpFinish then parses the JSON reply, refreshes the club list and closes the club
 * windows when the code is 0. SetRule loads stored rules back into the controls and switches
 * m_Type to 2, so every later request from this panel is sent as type 2.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;
using System.Collections.Generic;
using System.Security.Cryptography;

public class XingShanLaoJingClub : MonoBehaviour, DFICommand {
    /// <summary>
    /// Pay toggles. SetRule assumes index 0 is pay type 0 and index 1 is pay type 1, while
    /// CreateClub identifies them by object name.
    /// </summary>
    public GameObject[] PayDiamond;
    /// <summary>
    /// Round toggles, whose order must match the {4, 8, 255} table in SetRule.
    /// </summary>
    public GameObject[] GameGround;
    /// <summary>
    /// Sprite-state checkboxes: index 0 feeds ExGameRule12 and index 1 feeds ExGameRule2.
    /// </summary>
    public GameObject[] PlayMethodGroup;
    /// <summary>
    /// Base-score toggles, whose order must match the {1, 2, 3, 5, 255} table in SetRule.
    /// </summary>
    public GameObject[] BaseScoreGroup;

    private static Dictionary<string, int> RoundOptions;

    private static Dictionary<string, int> BaseScoreOptions;

    private static Dictionary<string, int> RemoveCardOptions;

    /// <summary>
    /// Sent as the "type" parameter. It starts at 1 and is only ever changed to 2 by SetRule.
    /// </summary>
    private int m_Type = 1;
    /// <summary>
    /// The same array is used to register in Awake and to unregister in OnDestroy, so the two stay
    /// symmetric.
    /// </summary>
    private string[] m_Messages = new string[1] {
        "Create_Game_Club_Event"
    };
    void Awake() {
        MessageEvent.Instance.RegMultiCmd(this, m_Messages);
    }

    // Use this for initialization
    void Start () {
        if (PlayMethodGroup[0] != null) {
            UIEventListener.Get(PlayMethodGroup[0]).onClick = OnClickEvent;
        }
        if (PlayMethodGroup[1] != null) {
            UIEventListener.Get(PlayMethodGroup[1]).onClick = OnClickEvent;
        }
        // When the user's QunZhu value is not 1, the group-owner pay toggle is hidden so that only
        // host payment is offered.
        if (DataManager.Instance.UserData.QunZhu != 1) {
            PayDiamond[1].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update () {
    }

    void OnDestroy() {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    public void Execute (Message message) {
        switch (message.Name) {
        case "Create_Game_Club_Event":
            CreateClub((ArrayList)message.Body);
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// The list holds [0] the kind id as an int, [1] the club name and [2] the description. Every
    /// panel that listens for the event receives the same list, and the kind check makes only the
    /// kind-6 panel act.
    /// </summary>
    private void CreateClub (ArrayList list) {
        int KindId = (int)list[0];
        if (KindId != 6) {
            return;
        }
        string ClubName = (string)list[1];
        string Discription = (string)list[2];
        int PayForSelf = 0;//房间费支付方式 0房主支付 1群主支付
        // The first toggle that is on decides and the loop stops there. If none is on, PayForSelf
        // stays 0.
        for (int i = 0; i < PayDiamond.Length; i++) {
            GameObject btn = PayDiamond [i];
            if (btn.GetComponent<UIToggle> ().value) {
                if (btn.transform.name.Equals ("HostPayCheckBox")) {
                    PayForSelf = 0;
                } else if (btn.transform.name.Equals ("QunZhuPayCheckBox")) {
                    PayForSelf = 1;
                }
                break;
            }
        }
        int oldJuShu = 4;
        // There is no break here, so if several toggles are on, the last one in array order wins.
        // If none is on, the round count stays 4.
        for (int i = 0; i < GameGround.Length; i++) {
            GameObject btn = GameGround [i];
            if (btn.GetComponent<UIToggle> ().value) {
                switch (btn.transform.name) {
                case "ForeRoundCheckBox":
                    oldJuShu = 4;
                    break;
                case "eightRoundCheckBox":
                    oldJuShu = 8;
                    break;
                case "nosettingRoundCheckBox":
                    oldJuShu = 255;
                    break;
                default:
                    break;
                }
            }
        }
        // Same pattern as the rounds: "nosettingCheckBox" maps to 255 and the default is 1.
        int kai = 1;
        for (int i = 0; i < BaseScoreGroup.Length; i++) {
            GameObject btn = BaseScoreGroup [i];
            if (btn.GetComponent<UIToggle> ().value) {
                switch (btn.transform.name) {
                case "oneScoreCheckBox":
                    kai = 1;
                    break;
                case "twoScoreCheckBox":
                    kai = 2;
                    break;
                case "threeScoreCheckBox":
                    kai = 3;
                    break;
                case "fivScoreCheckBox":
                    kai = 5;
                    break;
                case "nosettingCheckBox":
                    kai = 255;
                    break;
                default:
                    break;
                }
            }
        }
        int isDiscardCard = 1;//是否弃牌
        // A checkbox counts as ticked only when its sprite is "choose_btn_1", and a ticked box is
        // sent as 2.
        if (PlayMethodGroup[1].GetComponent<UISprite> ().spriteName.Equals ("choose_btn_1")) {
            isDiscardCard = 2;
        }
        int ischrysanthemum = 1;//是否出菊花
        if (PlayMethodGroup[0].GetComponent<UISprite> ().spriteName.Equals ("choose_btn_1")) {
            ischrysanthemum = 2;
        }
        string sClubname = string.Empty;
        string sDiscribe = string.Empty;       
        // The 64 limit counts GBK bytes, not characters. A Chinese character usually takes 2 GBK
        // bytes, so about 32 of them fit.
        byte[] clubnamedata = Utility.UTF8ToGBKBytes (ClubName);
        sClubname = Convert.ToBase64String (clubnamedata);
        byte[] discribedata = Utility.UTF8ToGBKBytes (Discription);
        sDiscribe = Convert.ToBase64String (discribedata);
        if (clubnamedata.Length>64||discribedata.Length>64) {
            UIManage.Instance.ShowAlert (string.Empty, "对不起，你输入的俱乐部名称或介绍超出了长度，请重新设置", true, "确定", null);
            return;
        }
        // kindid is always "300". Rule slots this kind does not use are sent as 255. ExGameRule3
        // carries the panel kind 6, which SetRule later reads back as list[6].
        string url = Define.Web_server + "/webservice/CreateClubInfof.aspx";
        Dictionary<string, string> requestParams = new Dictionary<string, string> ();
        requestParams.Add ("type", m_Type.ToString ());//1创建 2房间规则设置
        requestParams.Add ("UserID", DataManager.Instance.UserData.userID.ToString ());
        requestParams.Add ("kindid", "300");
        requestParams.Add ("ClubName", sClubname);
        requestParams.Add ("Discription", sDiscribe);
        requestParams.Add ("Rounds", oldJuShu.ToString ());
        requestParams.Add ("PayType", PayForSelf.ToString ());
        requestParams.Add ("Piao", "0");
        requestParams.Add ("ExGameRule1", "1");
        requestParams.Add ("ExGameRule2", isDiscardCard.ToString ());//弃牌 2代表要弃牌；
        requestParams.Add ("ExGameRule3", KindId.ToString ());//麻将种类
        requestParams.Add ("ExGameRule4", "255");
        requestParams.Add ("ExGameRule5", "255");
        requestParams.Add ("ExGameRule6", "255");
        requestParams.Add ("ExGameRule7", "255");
        requestParams.Add ("ExGameRule8", "255");
        requestParams.Add ("ExGameRule9", kai.ToString());//底分
        requestParams.Add ("ExGameRule10", "255");
        requestParams.Add ("ExGameRule11", "255");
        requestParams.Add ("ExGameRule12", ischrysanthemum.ToString());//是否出菊花
        requestParams.Add ("ExGameRule13", "255");
        requestParams.Add ("ExGameRule14", "255");
        requestParams.Add ("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get (url, requestParams, CreateClubHttpFinish);
    }

    /// <summary>
    /// On a transport failure the raw content is shown and nothing is parsed. Otherwise the reply
    /// must contain "code" and "msg", and "msg" is shown whether the code is 0 or not.
    /// </summary>
    private void CreateClubHttpFinish(bool success, string content) {
        Debug.LogWarning ("Content:" + content);
        if (!success) {
            UIManage.Instance.ShowAlert (string.Empty, "www download fail " + content, true, "确定", null);
            return;
        }
        JsonData json = JsonMapper.ToObject(content);
        if ((int)json ["code"] == 0) {
            // After a successful create, the club list for kind 300 is requested again. The club
            // windows found by their clone names are then closed; GameObject.Find only sees active
            // objects.
            SendUtilsPlatform.SendReqClubList (300);
            if (GameObject.Find ("MyClubView(Clone)") != null) {
                NGUITools.Destroy (GameObject.Find ("MyClubView(Clone)"));
            }
            if (GameObject.Find ("MyClubListPanel(Clone)") != null) {
                NGUITools.Destroy (GameObject.Find ("MyClubListPanel(Clone)"));
            }
            if (GameObject.Find ("ClubNumberPanel(Clone)") != null) {
                NGUITools.Destroy (GameObject.Find ("ClubNumberPanel(Clone)"));
            }
            if (GameObject.Find ("ClubTableView(Clone)") != null) {
                NGUITools.Destroy (GameObject.Find ("ClubTableView(Clone)"));
            }
			if(GameObject.Find ("CreateSDRClub(Clone)") != null){
				NGUITools.Destroy (GameObject.Find ("CreateSDRClub(Clone)"));
			}
        }
        UIManage.Instance.ShowAlert (string.Empty, (string)json ["msg"], true, "确定", null);
    }

    /// <summary>
    /// The click handler flips the sprite between "check_box_2" and "choose_btn_1". Any other
    /// sprite name becomes "check_box_2".
    /// </summary>
    private void OnClickEvent(GameObject btn) {
        if (btn.GetComponent<UISprite>().spriteName.Equals("check_box_2")) {
            btn.GetComponent<UISprite>().spriteName = "choose_btn_1";
        } else {
            btn.GetComponent<UISprite>().spriteName = "check_box_2";
        }
    }

    /// <summary>
    /// 获取已创建俱乐部的游戏规则设置 进行设置
    /// </summary>
    public void SetRule(ArrayList list) {
        // m_Type becomes 2 before the kind check, so a list for another kind still switches this
        // panel to rule-setting mode. Rule n sits at list index n + 3: ExGameRule9 is at [12],
        // ExGameRule12 at [15], and [6] is ExGameRule3, the kind.
        m_Type = 2;
        int Rounds = (int)list [0];
        int PayType = (int)list [1];
        int ExGameRule1 = (int)list [4];
        int ExGameRule2 = (int)list [5];
        int ClubKindID = (int)list [6];
        int ExGameRule9 = (int)list [12];
        int ExGameRule12 = (int)list [15];
        if (ClubKindID != 6) {
            return;
        }
        // Only the toggle whose value matches is turned on. A value outside the table turns all of
        // them off, and CreateClub then falls back to 4 rounds.
        int[] roundValues = new int[3] { 4, 8, 255 };
        for (int i = 0; i < roundValues.Length; i++) {
            if (roundValues [i] == Rounds)
                GameGround [i].GetComponent<UIToggle> ().value = true;
            else
                GameGround [i].GetComponent<UIToggle> ().value = false;
        }

        // Worked example: ExGameRule9 = 3 matches index 2, so only the third base-score toggle is
        // turned on.
        int[] scoreValues = new int[5] { 1, 2, 3, 5, 255 };
        for (int i = 0; i < scoreValues.Length; i++) {
            if (scoreValues [i] == ExGameRule9)
                BaseScoreGroup [i].GetComponent<UIToggle> ().value = true;
            else
                BaseScoreGroup [i].GetComponent<UIToggle> ().value = false;
        }
        // Any non-zero pay type selects the group-owner toggle.
        if (PayType == 0) {
            PayDiamond [0].GetComponent<UIToggle> ().value = true;
            PayDiamond [1].GetComponent<UIToggle> ().value = false;
        } else {
            PayDiamond [0].GetComponent<UIToggle> ().value = false;
            PayDiamond [1].GetComponent<UIToggle> ().value = true;
        }

        // These checks only tick boxes; a stored 1 leaves the current sprite unchanged.
        if (ExGameRule2 == 2) {
            PlayMethodGroup[1].GetComponent<UISprite>().spriteName = "choose_btn_1";//是否弃牌
        }
        if (ExGameRule12 == 2) {
            PlayMethodGroup[0].GetComponent<UISprite>().spriteName = "choose_btn_1";//是否出菊花
        }
    }
}
