/*
 * Runs the panel that creates or edits a club with round count, payment and three extra rules.
 * Start wires the OK and exit buttons and hides the second payment toggle without QunZhu.
 * BtnCreateClubOnClick reads each toggle group by object name, fixes Piao at 1, encodes name and
 * description, checks their byte length and sends a GET request whose reply goes to
 * CreateClubHttpFinish. SetType fills the same toggles by index from a rule list and sets m_Type
 * to 2, so the next submit is an edit.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using LitJson;

public class CreateKWClubManager : MonoBehaviour
{
    public GameObject btn_OK;
    public GameObject btn_Exit;

    /// <summary>
    /// Payment toggles. Index 0 must be the PayOwer option and index 1 the PayQunZhu option,
    /// because Start and SetType address them by position while the submit loop reads names.
    /// </summary>
    public GameObject[] PayDiamondFrom;
    /// <summary>
    /// Toggles for ExGameRule1, ordered BuYangZhu, ZhuangZhu, NoSetYangzhu255 to line up with the
    /// values 0, 1, 255 used in SetType.
    /// </summary>
    public GameObject[] YangZhuGroup;
    /// <summary>
    /// Round toggles in the order Round5, Round9, Round255, matching the array in SetType.
    /// </summary>
    public GameObject[] GroundGroup;
    /// <summary>
    /// Toggles for ExGameRule2 in the order Piao0, ChoosePiao, NoSetPiao255.
    /// </summary>
    public GameObject[] DingPiaoGroup;
    /// <summary>
    /// Toggles for ExGameRule3 in the order fan16, fan32, NoFan255.
    /// </summary>
    public GameObject[] LimiteScoreGroup;
    public UIInput ui_ClubName;
    public UIInput ui_ClubIntroducce;

    private static Dictionary<string, int> Obj_Pay = new Dictionary<string, int>() { { "PayOwer", 0 }, { "PayQunZhu", 1 } };
    private static Dictionary<string, int> Obj_Ground = new Dictionary<string, int>() { { "Round5", 5 }, { "Round9", 9 }, { "Round255", 255 } };
    private static Dictionary<string, int> Obj_Piao = new Dictionary<string, int>() { { "Piao0", 0 }, { "ChoosePiao", 1 }, { "NoSetPiao255", 255 } };
    private static Dictionary<string, int> Obj_fan = new Dictionary<string, int>() { { "fan16", 0 }, { "fan32", 1 }, { "NoFan255", 255 } };
    private static Dictionary<string, int> Obj_Yangzhu = new Dictionary<string, int>() { { "BuYangZhu", 0 }, { "ZhuangZhu", 1 }, { "NoSetYangzhu255", 255 } };

	/// <summary>
	/// 1 for create, 2 after SetType; only mode 1 rejects an empty name or description.
	/// </summary>
	public int m_Type = 1;

    void Start()
    {
        UIEventListener.Get(btn_OK).onClick = BtnCreateClubOnClick;
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
        if (DataManager.Instance.UserData.QunZhu == 0)
        {
            PayDiamondFrom[1].SetActive(false);
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// 发送创建俱乐部数据
    /// </summary>
    void BtnCreateClubOnClick(GameObject btn)
    {
		// In edit mode these checks are skipped, so empty text can reach the server.
		if (m_Type == 1)
		{
			if (ui_ClubName.value == string.Empty || ui_ClubName.value == null)
			{
				UIManage.Instance.ShowAlert(string.Empty, "俱乐部名称不能为空", true);
				return;
			}

			if (ui_ClubIntroducce.value == string.Empty || ui_ClubIntroducce.value == null)
			{
				UIManage.Instance.ShowAlert(string.Empty, "俱乐部介绍不能为空", true);
				return;
			}
		}

        string clubName = ui_ClubName.value;
        string clubIntroduce = ui_ClubIntroducce.value;

        //===================================================================================
        //局数
	    int roundCount = 0;
	    // The last checked toggle wins; with none checked, Rounds is sent as 0.
	    for (int i = 0; i < GroundGroup.Length; i++)
	    {
	        GameObject round = GroundGroup[i];
	        if (round.GetComponent<UIToggle>().value)
	        {
	            switch (round.transform.name)
	            {
	                case "Round5":
	                    roundCount = 5;
	                    break;
	                case "Round9":
	                    roundCount = 9;
	                    break;
	                case "Round255":
	                    roundCount = 255;
	                    break;
	            }
	        }
	    }
        //===================================================================================
        //飘数
        int piaoCount = 1;
        //支付方式
        int payType = 0;
        for (int i = 0; i < PayDiamondFrom.Length; i++)
        {
            GameObject pay = PayDiamondFrom[i];
            if (pay.GetComponent<UIToggle>().value)
            {
                switch (pay.transform.name)
                {
                    case "PayOwer":
                        payType = 0;
                        break;
                    case "PayQunZhu":
                        payType = 1;
                        break;
                }
            }
        }

        //===================================================================================
        //扣底
        int exGameRule1 = 255;
	    // Starts at 255, so with no checked toggle the rule is sent as 255, the same as choosing
	    // NoSetYangzhu255.
	    for (int i = 0; i < YangZhuGroup.Length; i++)
	    {
	        GameObject yangzhu = YangZhuGroup[i];
	        if (yangzhu.GetComponent<UIToggle>().value)
	        {
	            switch (yangzhu.transform.name)
	            {
	                case "BuYangZhu":
	                    exGameRule1 = 0;
	                    break;
	                case "ZhuangZhu":
	                    exGameRule1 = 1;
	                    break;
	                case "NoSetYangzhu255":
	                    exGameRule1 = 255;
	                    break;
	            }
	        }
	    }
        //===================================================================================
        //顶飘
        int exGameRule2 = 255;
        // Same pattern for ExGameRule2: the default 255 is sent when no toggle is checked.
        for (int i = 0; i < DingPiaoGroup.Length; i++)
        {
            GameObject dingpiao = DingPiaoGroup[i];
            if (dingpiao.GetComponent<UIToggle>().value)
            {
                switch (dingpiao.transform.name)
                {
                    case "Piao0":
                        exGameRule2 = 0;
                        break;
                    case "ChoosePiao":
                        exGameRule2 = 1;
                        break;
                    case "NoSetPiao255":
                        exGameRule2 = 255;
                        break;
                }
            }
        }
        //===================================================================================

        
        //===================================================================================
        //最高番数
        int exGameRule3 = 255;
	    // The sent codes are positions, not fan counts: fan16 sends 0 and fan32 sends 1.
	    for (int i = 0; i < LimiteScoreGroup.Length; i++)
	    {
	        GameObject scoreLimite = LimiteScoreGroup[i];
	        if (scoreLimite.GetComponent<UIToggle>().value)
	        {
	            switch (scoreLimite.transform.name)
	            {
	                case "fan16":
	                    exGameRule3 = 0;
	                    break;
	                case "fan32":
	                    exGameRule3 = 1;
	                    break;
	                case "NoFan255":
	                    exGameRule3 = 255;
	                    break;
	            }
	        }
	    }

        // Forced to 0 without QunZhu, matching the payment toggle that Start hides.
        if (DataManager.Instance.UserData.QunZhu == 0)
        {
            payType = 0;
        }

		string base64ClubName = string.Empty;
		string base64Desc = string.Empty;

		// Encoding and the 64-byte check come after all toggles are read. A failure here alerts
		// and returns without a request.
		byte[] nameByte = Utility.UTF8ToGBKBytes(clubName);
		base64ClubName = Convert.ToBase64String(nameByte); 

		byte[] descByte = Utility.UTF8ToGBKBytes(clubIntroduce);
		base64Desc = Convert.ToBase64String(descByte);

		if (nameByte.Length > 64 || descByte.Length > 64)
		{
			UIManage.Instance.ShowAlert(string.Empty, "对不起，你输入的俱乐部名称或介绍超出了长度，请重新设置", true);
			return;
		}

        #region 参数

        Debug.LogWarning("ClubName:" + clubName + ",ClubIntroduce:" + clubIntroduce + ",RoundCount:" + roundCount + ",PayDiamond:" + payType + ",GameRule1:" + exGameRule1);
        //type为上传1，参数为：type，UserID，kindid，clubname，Discription，Rounds，PayType，Piao，extGameRule(ExGameRule1扣底，ExGameRule2飘数，ExGameRule3最大fan数)
        string HttpUrl = Define.Web_server + "/webservice/CreateClubInfof.aspx";
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("type", m_Type.ToString());   //方式为创建，标记为1，服务器返回成功；修改，标记为2，服务器返回成功
        data.Add("UserID", DataManager.Instance.UserData.userID.ToString());
        // Same number as the one passed to SendReqClubList on success.
        data.Add("kindid", "602");
        data.Add("ClubName", base64ClubName);
        data.Add("Discription", base64Desc);
        data.Add("Rounds", roundCount.ToString());
        data.Add("PayType", payType.ToString());
        // Piao is not taken from any toggle here and is always 1; the DingPiao choice travels as
        // ExGameRule2 instead.
        data.Add("Piao", piaoCount.ToString());
		data.Add("ExGameRule1", exGameRule1.ToString());   //扣底
		data.Add("ExGameRule2", exGameRule2.ToString());   //飘数
		data.Add("ExGameRule3", exGameRule3.ToString());   //最大fan数
        data.Add("token", DataManager.Instance.UserData.token);

        // The reply goes to CreateClubHttpFinish with a success flag and the response text.
        HttpManage.Instance.Get(HttpUrl, data, CreateClubHttpFinish);
        #endregion
    }
    void CreateClubHttpFinish(bool success, string content)
    {
        Debug.LogWarning("Content:" + content);

        // A failed request shows the raw content and stops before parsing.
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "www download fail " + content, true);
            return;
        }

        JsonData jsonItemInfo = LitJson.JsonMapper.ToObject(content);
        // On code 0 the club list for this kind is requested again, the club views found by clone
        // name are destroyed, and then this panel is destroyed. GameObject.Find returns only
        // active objects.
        if ((int)jsonItemInfo["code"] == 0)
        {
            SendUtilsPlatform.SendReqClubList(602);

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
            NGUITools.Destroy(this.gameObject);
        }

        // The server's msg is shown whether code was 0 or not.
        UIManage.Instance.ShowAlert(string.Empty, (string)jsonItemInfo["msg"], true);
    }
    /// <summary>
    /// 关闭创建俱乐部面板
    /// </summary>
    void BtnExitOnClick(GameObject btn)
    {
        NGUITools.Destroy(this.gameObject);
    }
    /// <summary>
    /// Fills the panel from an existing club for editing and sets m_Type to 2. RuleList must hold
    /// round count and pay type as boxed int at 0 and 1, the three extra rules as boxed uint at 2
    /// to 4, then name and description at 5 and 6. A different boxed type throws
    /// InvalidCastException on unboxing.
    /// </summary>
    public void SetType(int type, ArrayList RuleList)
    {
        m_Type = 2;
        int roundCount = (int)RuleList[0];
        int payType = (int)RuleList[1];
        uint exGameRule1 = (uint)RuleList[2];
        uint exGameRule2 = (uint)RuleList[3];
        uint exGameRule3 = (uint)RuleList[4];
        string clubName = (string)RuleList[5];
        string clubIntroduce = (string)RuleList[6];

        //局数
        int[] ground = { 5, 9, 255};
        // Toggles are set by position: roundCount 9 checks GroundGroup[1] and clears the others,
        // and a value outside 5, 9, 255 clears all three.
        for (int i = 0; i < ground.Length; i++)
        {
            if (ground[i] == roundCount)
            {
                GroundGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                GroundGroup[i].GetComponent<UIToggle>().value = false;
            }
        }
        //扣底
        int[] yangzhu = { 0,1, 255};
        // int array entries are compared with the uint rules; both widen to long, so 255u matches
        // 255 and checks the last toggle.
        for (int i = 0; i < yangzhu.Length; i++)
        {
            if (yangzhu[i] == exGameRule1)
            {
                YangZhuGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                YangZhuGroup[i].GetComponent<UIToggle>().value = false;
            }
        }
        //飘
        int[] Piao = { 0, 1,255 };
        for (int i = 0; i < Piao.Length; i++)
        {
            if (Piao[i] == exGameRule2)
            {
                DingPiaoGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                DingPiaoGroup[i].GetComponent<UIToggle>().value = false;
            }
        }
        //最高番数
        int[] scoreLimits = {  0,1, 255 };
        for (int i = 0; i < scoreLimits.Length; i++)
        {
            if (scoreLimits[i] == exGameRule3)
            {
                LimiteScoreGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                LimiteScoreGroup[i].GetComponent<UIToggle>().value = false;
            }
        }
        //支付类型
        if (payType == 0)
        {
            // Reached only for payType 0; any other value checks the second option, which Start
            // may have hidden.
            PayDiamondFrom[0].GetComponent<UIToggle>().value = true;
            PayDiamondFrom[1].GetComponent<UIToggle>().value = false;
        }
        else
        {
            PayDiamondFrom[0].GetComponent<UIToggle>().value = false;
            PayDiamondFrom[1].GetComponent<UIToggle>().value = true;
        }

        ui_ClubName.value = clubName;
        ui_ClubIntroducce.value = clubIntroduce;
    }
}
