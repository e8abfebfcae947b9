/*
 * Builds the club request for one game kind from this panel's toggles and four sprite buttons, and
 * it is started by a message rather than a button. Awake registers the panel for
 * Create_Game_Club_Event and OnDestroy removes it. Execute passes the message body to CreateClub,
 * which acts only when its first entry is 5, reads payment, rounds, ChaTing, base score and the
 * four sprite-state rules, encodes name and description, and sends a GET request handled by
 * CreateClubHttpFinish. OnClickEvent flips a sprite button between two sprite names, and
 * CreateClub treats choose_btn_1 as selected. SetRule loads an existing club into the controls and
 * switches m_Type to 2.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LitJson;


public class ZiGUiLaoJingClub : MonoBehaviour,DFICommand
{
    /// <summary>
    /// Payment toggles. SetRule writes index 0 as host pay and index 1 as QunZhu pay, and Start
    /// hides index 1.
    /// </summary>
    public GameObject[] PayDiamond;
    /// <summary>
    /// Round toggles in the order that SetRule maps to 4, 8, 255.
    /// </summary>
    public GameObject[] GameGround;
    /// <summary>
    /// ChaTing toggles, ordered for the values 3, 2, 255.
    /// </summary>
    public GameObject[] ChaTingGroup;
    /// <summary>
    /// Four sprite buttons, not toggles: index 0 drives lianZhDouble, 1 fourteenPiao, 2 huanBi and
    /// 3 qiDuiFan. Each needs a UISprite, and the array needs at least four elements because Start
    /// and CreateClub index 0 to 3 directly.
    /// </summary>
    public GameObject[] PlayMethodGroup;
    /// <summary>
    /// Base score toggles ordered for 1, 2, 3, 5, 255.
    /// </summary>
    public GameObject[] BaseScoreGroup;
    private static Dictionary<string, int> Obj_Pay = new Dictionary<string, int>() { { "HostPayCheckBox", 0 }, { "QunZhuPayCheckBox", 1 } };
    private static Dictionary<string, int> Obj_Ground = new Dictionary<string, int>() { { "ForeRoundCheckBox", 4 }, { "eightRoundCheckBox", 8 }, { "nosettingRoundCheckBox", 255 } };
    private static Dictionary<string, int> Obj_ChaTing = new Dictionary<string, int>() { { "charuantingCheckBox", 3 }, { "chayingtingCheckBox", 2 }, { "nosettingCheckBox", 255 } };
    private static Dictionary<string, int> Obj_Base = new Dictionary<string, int>() { { "oneScoreCheckBox", 1 }, { "twoScoreCheckBox", 2 }, { "threeScoreCheckBox", 3 }, { "fivScoreCheckBox", 5 }, { "nosettingCheckBox", 255 } };

    /// <summary>
    /// 1 until SetRule sets it to 2; it is sent as type with every request.
    /// </summary>
    private int m_Type = 1;
    /// <summary>
    /// The same array is used to register and to remove, so both calls cover the same message
    /// names.
    /// </summary>
    string[] m_Messages = new string[] { "Create_Game_Club_Event" };

    private void Awake()
    {
        MessageEvent.Instance.RegMultiCmd(this,m_Messages);
    }

    void Start()
    {
        if (PlayMethodGroup[0] != null)
        {
            UIEventListener.Get(PlayMethodGroup[0]).onClick = OnClickEvent;
        }
        if (PlayMethodGroup[1] != null)
        {
            UIEventListener.Get(PlayMethodGroup[1]).onClick = OnClickEvent;
        }
        if (PlayMethodGroup[2] != null)
        {
            UIEventListener.Get(PlayMethodGroup[2]).onClick = OnClickEvent;
        }
        if (PlayMethodGroup[3] != null)
        {
            UIEventListener.Get(PlayMethodGroup[3]).onClick = OnClickEvent;
        }

        // The second payment option stays visible only when QunZhu equals 1; payType itself is
        // taken from the toggles alone.
        if (DataManager.Instance.UserData.QunZhu != 1)
        {
            PayDiamond[1].SetActive(false);
        }
    }

    void Update()
    {

    }

    private void OnDestroy()
    {
        MessageEvent.Instance.RemoveMultiCmd(this, m_Messages);
    }

    /// <summary>
    /// Called for registered messages. Only Create_Game_Club_Event is handled, and its Body must be
    /// an ArrayList or the cast throws.
    /// </summary>
    public void Execute(Message message)
    {
        switch (message.Name)
        {
            case "Create_Game_Club_Event":
                CreateClub((ArrayList)message.Body);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 创建老鸡馆
    /// </summary>
    private void CreateClub(ArrayList list)
    {
        // list[0] is the kind id as a boxed int, list[1] the name and list[2] the description. Any
        // kind other than 5 returns with no request and no alert. No empty-text check is made on
        // this path.
        int kindId = (int)list[0];
        if (kindId != 5)
        {
            return;
        }

        string clubName = (string)list[1];
        string clubDesc = (string)list[2];

        //===================================================================================
        //支付方式
        int payType = 0;
        // Unlike the other groups, this loop stops at the first checked toggle. A checked toggle
        // with any other name leaves payType at 0.
        for (int i = 0; i < PayDiamond.Length; i++)
        {
            GameObject pay = PayDiamond[i];
            if (pay.GetComponent<UIToggle>().value)
            {
                if (pay.transform.name.Equals("HostPayCheckBox"))
                {
                    payType = 0;
                }
                else if (pay.transform.name.Equals("QunZhuPayCheckBox"))
                {
                    payType = 1;
                }
                break;
            }
        }

        //===================================================================================
        //局数
        int roundCount = 4;
        // roundCount starts at 4, so 4 is sent when nothing is checked; otherwise the last checked
        // toggle wins.
        for (int i = 0; i < GameGround.Length; i++)
        {
            GameObject round = GameGround[i];
            if (round.GetComponent<UIToggle>().value)
            {
                switch (round.transform.name)
                {
                    case "ForeRoundCheckBox":
                        roundCount = 4;
                        break;
                    case "eightRoundCheckBox":
                        roundCount = 8;
                        break;
                    case "nosettingRoundCheckBox":
                        roundCount = 255;
                        break;
                    default:
                        break;
                }
            }
        }

        //===================================================================================
        //有无插听
        int exGameRule2 = 2;
        // Defaults to 2 when nothing is checked, and is sent as ExGameRule11.
        for (int i = 0; i < ChaTingGroup.Length; i++)
        {
            GameObject playway = ChaTingGroup[i];
            if (playway.GetComponent<UIToggle>().value)
            {
                switch (playway.transform.name)
                {
                    case "charuantingCheckBox":
                        exGameRule2 = 3;
                        break;
                    case "chayingtingCheckBox":
                        exGameRule2 = 2;
                        break;
                    case "nosettingCheckBox":
                        exGameRule2 = 255;
                        break;
                    default:
                        break;
                }
            }
        }


        //===================================================================================
        //底分
	    int baseScore = 1;
	    // Defaults to 1 when nothing is checked, and is sent as ExGameRule9.
	    for (int i = 0; i < BaseScoreGroup.Length; i++)
	    {
	        GameObject baseScore_i = BaseScoreGroup[i];
	        if (baseScore_i.GetComponent<UIToggle>().value)
	        {
	            switch (baseScore_i.transform.name)
	            {
	                case "oneScoreCheckBox":
	                    baseScore = 1;
	                    break;
	                case "twoScoreCheckBox":
	                    baseScore = 2;
	                    break;
	                case "threeScoreCheckBox":
	                    baseScore = 3;
	                    break;
	                case "fivScoreCheckBox":
	                    baseScore = 5;
	                    break;
	                case "nosettingCheckBox":
	                    baseScore = 255;
	                    break;
	                default:
	                    break;
	            }
	        }
	    }
        //===================================================================================




        //===================================================================================
        //游戏规则

        //七对
        int qiDuiFan = 1;
        // A rule is on when the button's sprite is choose_btn_1, the name OnClickEvent sets. On
        // gives 2 and off gives 1.
        if (PlayMethodGroup[3].GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
        {
            qiDuiFan = 2;
        }

        //还币
        int huanBi = 1;
        if (PlayMethodGroup[2].GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
        {
            huanBi = 2;
        }

        //16飘
        int fourteenPiao = 1;
        if (PlayMethodGroup[1].GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
        {
            fourteenPiao = 2;
        }

        //连庄
        int lianZhDouble = 2;
        // This one is inverted: choose_btn_1 gives 1 and any other sprite gives 2.
        if (PlayMethodGroup[0].GetComponent<UISprite>().spriteName.Equals("choose_btn_1"))
        {
            lianZhDouble = 1;
        }
        //===================================================================================


        string base64ClubName = string.Empty;
        string base64Desc = string.Empty;

        byte[] nameByte = Utility.UTF8ToGBKBytes(clubName);
        base64ClubName = Convert.ToBase64String(nameByte); 

        byte[] descByte = Utility.UTF8ToGBKBytes(clubDesc);
        base64Desc = Convert.ToBase64String(descByte);

        // The limit is on encoded bytes. Failing it alerts and returns before any request.
        if (nameByte.Length > 64 || descByte.Length > 64)
        {
            UIManage.Instance.ShowAlert(string.Empty, "对不起，你输入的俱乐部名称或介绍超出了长度，请重新设置", true);
            return;
        }

        #region 参数
        //type为上传1，参数为：type，UserID，kindid，clubname，Discription，Rounds，PayType，Piao，ExGameRule1-ExGameRule14
        string HttpUrl = Define.Web_server + "/webservice/CreateClubInfof.aspx";
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("type", m_Type.ToString());   //方式为创建，标记为1，服务器返回成功；修改，标记为2，服务器返回成功
        data.Add("UserID", DataManager.Instance.UserData.userID.ToString());
        // Same number as the one passed to SendReqClubList on success.
        data.Add("kindid", "300");
        data.Add("ClubName", base64ClubName);
        data.Add("Discription", base64Desc);
        data.Add("Rounds", roundCount.ToString());
        data.Add("PayType", payType.ToString());
        data.Add("Piao", "0");    //飘数
        data.Add("ExGameRule1", "1");  //连庄1，卡牌2
        data.Add("ExGameRule2", huanBi.ToString());     //1退币，2还币
        // Sends list[0]; the guard at the top means this is always 5.
        data.Add("ExGameRule3", kindId.ToString());
        data.Add("ExGameRule4", lianZhDouble.ToString());   //连庄是否双倍
        // Slots with no control on this panel are sent as 255.
        data.Add("ExGameRule5", "255");
        data.Add("ExGameRule6", "255");
        data.Add("ExGameRule7", "255");
        data.Add("ExGameRule8", qiDuiFan.ToString());
        data.Add("ExGameRule9", baseScore.ToString());
        data.Add("ExGameRule10", fourteenPiao.ToString());
        data.Add("ExGameRule11", exGameRule2.ToString());
        data.Add("ExGameRule12", "255");
        data.Add("ExGameRule13", "255");
        data.Add("ExGameRule14", "255");
        data.Add("token", DataManager.Instance.UserData.token);

        // The reply goes to CreateClubHttpFinish with a success flag and the response text.
        HttpManage.Instance.Get(HttpUrl, data, CreateClubHttpFinish);
        #endregion
    }

    void CreateClubHttpFinish(bool success, string content)
    {
        Debug.LogWarning("Content:" + content);

        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "www download fail " + content, true);
            return;
        }

        JsonData jsonItemInfo = LitJson.JsonMapper.ToObject(content);
        // On code 0 the list for this kind is requested again and up to five club views found by
        // clone name are destroyed. This method does not destroy its own GameObject directly, and
        // GameObject.Find skips inactive objects.
        if ((int)jsonItemInfo["code"] == 0)
        {
            SendUtilsPlatform.SendReqClubList(300);

            //销毁已有的页面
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
            if (GameObject.Find("CreateSDRClub(Clone)") != null)
            {
                NGUITools.Destroy(GameObject.Find("CreateSDRClub(Clone)"));
            }

        }

        // The server's msg is shown for both success and failure codes.
        UIManage.Instance.ShowAlert(string.Empty, (string)jsonItemInfo["msg"], true);
    }

    /// <summary>
    /// Flips between two sprite names: check_box_2 becomes choose_btn_1, and any other name,
    /// including choose_btn_1, becomes check_box_2. For example, two clicks starting from
    /// check_box_2 end on check_box_2, and CreateClub then reads the rule as off.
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

    /// <summary>
    /// 修改俱乐部
    /// </summary>
    public void SetRule(ArrayList list)
    {
        Debug.LogWarning("-------------------1--------------------");
        // Set before the kind check, so edit mode stays on even if the list is rejected below.
        m_Type = 2;

        // Positions 0, 1, 4 to 7 and 11 to 14 are unboxed as int before the kind check. The list
        // therefore needs at least 15 entries of that type whatever the kind, and the other
        // positions are not read.
        int roundCount = (int)list[0]; //局数
        int payType = (int)list[1];
        int exGameRule1 = (int)list[4];  //连庄1，卡牌2
        int huanBi = (int)list[5];  //1退币，2还币
        int kindId = (int)list[6];
        int exGameRule4 = (int)list[7];   //连庄双倍
        int baseScore = (int)list[12];
        int qiDuiFan = (int)list[11];
        int fourteenPiao = (int)list[13];
        int exGameRule12 = (int)list[14];  


        // Only kind 5 updates the controls.
        if (kindId != 5)
        {
            return;
        }

        //局数
        int[] groundCount = { 4, 8, 255 };
        // Set by index: roundCount 255 checks GameGround[2] and clears the first two, and an
        // unknown value clears all three.
        for (int i = 0; i < groundCount.Length; i++)
        {
            if (groundCount[i] == roundCount)
            {
                GameGround[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                GameGround[i].GetComponent<UIToggle>().value = false;
            }
        }

        //底分
        int[] ScoreValues = { 1, 2, 3, 5, 255 };
        for (int i = 0; i < ScoreValues.Length; i++)
        {
            if (ScoreValues[i] == baseScore)
            {
                BaseScoreGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                BaseScoreGroup[i].GetComponent<UIToggle>().value = false;
            }
        }

        //插听
        int[] PiaoValues = { 3, 2, 255 };
        // ChaTing toggles follow list[14]: 3 checks the first, 2 the second and 255 the third.
        for (int i = 0; i < PiaoValues.Length; i++)
        {
            if (PiaoValues[i] == exGameRule12)
            {
                ChaTingGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                ChaTingGroup[i].GetComponent<UIToggle>().value = false;
            }
        }

        //支付类型
        if (payType == 0)
        {
            // Reached only for payType 0; every other value checks the second option instead.
            PayDiamond[0].GetComponent<UIToggle>().value = true;
            PayDiamond[1].GetComponent<UIToggle>().value = false;
        }
        else
        {
            PayDiamond[0].GetComponent<UIToggle>().value = false;
            PayDiamond[1].GetComponent<UIToggle>().value = true;
        }

        //还币
        if (huanBi == 2)
        {
            // Sprite buttons are only switched on here and never reset to check_box_2. A button
            // already showing choose_btn_1 stays on even when the loaded rule is off.
            PlayMethodGroup[2].GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        //连庄
        if (exGameRule4 == 1)
        {
            // exGameRule4 of 1 turns the lianZhDouble button on, matching the inverted mapping in
            // CreateClub.
            PlayMethodGroup[0].GetComponent<UISprite>().spriteName = "choose_btn_1";
        }

        //七对
        if (qiDuiFan == 2)
        {
            PlayMethodGroup[3].GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
        //16飘
        if (fourteenPiao == 2)
        {
            PlayMethodGroup[1].GetComponent<UISprite>().spriteName = "choose_btn_1";
        }
    }


}
