/*
 * Drives a panel for creating or editing a club. Start wires the buttons. BtnCreateClubOnClick
 * checks the two text inputs, turns the checked round, Piao and payment toggles into numbers,
 * encodes the texts and sends them with a GET request. CreateClubHttpFinish handles the reply.
 * m_Type is the mode these methods share: it starts at 1 for create, and SetType switches it to 2
 * while filling the toggles and inputs from an existing rule list, so the next OK click sends an
 * edit instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using LitJson;


public class CreateHHClubManager : MonoBehaviour
{
    public GameObject btn_OK;
    public GameObject btn_Exit;
    /// <summary>
    /// Payment toggles. The submit loop reads them by object name, but Start hides index 1 and
    /// SetType writes them by index, so element 0 must be the PayOwer option and element 1 the
    /// PayQunZhu option.
    /// </summary>
    public GameObject[] PayDiamond;
    /// <summary>
    /// Piao toggles, read by name on submit and written by index in SetType, so their order must
    /// follow the values 1, 2, 3, 5, 255.
    /// </summary>
    public GameObject[] PiaoGroup;
    /// <summary>
    /// Round toggles, ordered to match 4, 8, 255 for the same reason.
    /// </summary>
    public GameObject[] RoundGroup;
    public UIInput In_ClubName;
    public UIInput In_ClubIntroduce;

    private static Dictionary<string, int> Obj_Round = new Dictionary<string, int>() { { "Round4", 4 }, { "Round8", 8 }, { "Round255", 255 } };
    private static Dictionary<string, int> Obj_Piao = new Dictionary<string, int>() { { "Piao1", 1 }, { "Piao2", 2 }, { "Piao3", 3 }, { "Piao5", 5 }, { "Piao255", 255 } };
    private static Dictionary<string, int> Obj_Pay = new Dictionary<string, int>() { { "PayOwer", 0 }, { "PayQunZhu", 1 } };

    /// <summary>
    /// 1 means create, and it is the only mode in which an empty name or description is rejected;
    /// SetType sets 2.
    /// </summary>
    public int m_Type = 1;

    void Start()
    {
        UIEventListener.Get(btn_OK).onClick = BtnCreateClubOnClick;
        if (btn_Exit != null)
        {
            UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
        }
        // Without QunZhu the second payment option is hidden. The submit handler also forces
        // payType to 0 in that case, so a toggle left checked on the hidden option cannot be sent.
        if (DataManager.Instance.UserData.QunZhu == 0)
        {
            PayDiamond[1].SetActive(false);
        }

    }

    void Update()
    {

    }
    /// <summary>
    /// 创建俱乐部
    /// </summary>
    void BtnCreateClubOnClick(GameObject btn)
    {
        // Empty-field checks run only in create mode; in edit mode empty texts go on to encoding
        // and are sent.
        if (m_Type == 1)
        {
            if (In_ClubName.value == string.Empty || In_ClubName.value == null)
            {
                UIManage.Instance.ShowAlert(string.Empty, "俱乐部名称不能为空", true);
                return;
            }

            if (In_ClubIntroduce.value == string.Empty || In_ClubIntroduce.value == null)
            {
                UIManage.Instance.ShowAlert(string.Empty, "俱乐部介绍不能为空", true);
                return;
            }
        }

        string clubName = In_ClubName.value;
        string clubIntroduce = In_ClubIntroduce.value;

        string base64ClubName = string.Empty;
        string base64Desc = string.Empty;

        // Both texts are converted and Base64-encoded before the length check, so the 64 limit
        // applies to the byte count returned by Utility.UTF8ToGBKBytes, not to the number of
        // characters typed.
        byte[] nameByte = Utility.UTF8ToGBKBytes(clubName);
        base64ClubName = Convert.ToBase64String(nameByte);

        byte[] descByte = Utility.UTF8ToGBKBytes(clubIntroduce);
        base64Desc = Convert.ToBase64String(descByte);

        // A 70-byte name fails here even if the description is short; nothing is sent and the
        // panel stays open.
        if (nameByte.Length > 64 || descByte.Length > 64)
        {
            UIManage.Instance.ShowAlert(string.Empty, "对不起，你输入的俱乐部名称或介绍超出了长度，请重新设置", true);
            return;
        }

        //===================================================================================
        //局数
	    int roundCount = 0;
	    // Every toggle is visited and the last checked one wins. If none is checked, roundCount
	    // stays 0 and 0 is sent as Rounds; names outside the three cases are ignored.
	    for (int i = 0; i < RoundGroup.Length; i++)
	    {
	        GameObject round = RoundGroup[i];
	        if (round.GetComponent<UIToggle>().value)
	        {
	            switch (round.transform.name)
	            {
	                case "Round4":
	                    roundCount = 4;
	                    break;
	                case "Round8":
	                    roundCount = 8;
	                    break;
	                case "Round255":
	                    roundCount = 255;
	                    break;
	            }
	        }
	    }
        //===================================================================================
        //飘数
	    int piaoCount = 0;
	    // Same scan as for rounds: the last checked toggle sets piaoCount, which stays 0 when none
	    // is checked.
	    for (int i = 0; i < PiaoGroup.Length; i++)
	    {
	        GameObject piao = PiaoGroup[i];
	        if (piao.GetComponent<UIToggle>().value)
	        {
	            switch (piao.transform.name)
	            {
	                case "Piao1":
	                    piaoCount = 1;
	                    break;
	                case "Piao2":
	                    piaoCount = 2;
	                    break;
	                case "Piao3":
	                    piaoCount = 3;
	                    break;
	                case "Piao5":
	                    piaoCount = 5;
	                    break;
	                case "Piao255":
	                    piaoCount = 255;
	                    break;
	            }
	        }
	    }

        //支付方式
        int payType = 0;
        for (int i = 0; i < PayDiamond.Length; i++)
        {
            GameObject pay = PayDiamond[i];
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

        if (DataManager.Instance.UserData.QunZhu == 0)
        {
            payType = 0;
        }

        #region 参数

        Debug.LogWarning("ClubName:" + clubName + ",ClubIntroduce:" + clubIntroduce + ",RoundCount:" + roundCount + 
                         ",PayDiamond:"+ payType + ",PiaoCount:" + piaoCount);
        //type为上传1，参数为：type，UserID，kindid，clubname，Discription，Rounds
        // PayType ，飘数，ExGameRule1
        string HttpUrl = Define.Web_server + "/webservice/CreateClubInfof.aspx";
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("type", m_Type.ToString());   //方式为创建，标记为1，服务器返回成功；修改，标记为2，服务器返回成功
        data.Add("UserID", DataManager.Instance.UserData.userID.ToString());
        // The same number is passed to SendReqClubList when the reply reports success.
        data.Add("kindid", "312");
        data.Add("ClubName", base64ClubName);
        data.Add("Discription", base64Desc);
        data.Add("Rounds", roundCount.ToString());
        data.Add("PayType", payType.ToString());
        data.Add("Piao", piaoCount.ToString());
        // This panel has no control for ExGameRule1 and always sends 255.
        data.Add("ExGameRule1", "255");

        data.Add("token", DataManager.Instance.UserData.token);
        #endregion

        // The reply is delivered to CreateClubHttpFinish with a success flag and the response
        // text.
        HttpManage.Instance.Get(HttpUrl, data, CreateClubHttpFinish);
    }

    void CreateClubHttpFinish(bool success, string content)
    {
        Debug.LogWarning("Content:" + content);

        // A failed request shows the raw content and returns before any JSON parsing.
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "www download fail " + content, true);
            return;
        }

        JsonData jsonItemInfo = LitJson.JsonMapper.ToObject(content);
        // code 0 means success. The club list for this kind is requested again, any club views
        // found by their clone names are destroyed, and then this panel is destroyed.
        // GameObject.Find only sees active objects, so an inactive view is left in place.
        if ((int)jsonItemInfo["code"] == 0)
        {
            SendUtilsPlatform.SendReqClubList(312);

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
            NGUITools.Destroy (this.gameObject);
        }

        // The server's msg is shown for success and for any nonzero code alike.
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
    /// 设置俱乐部信息
    /// </summary>
    public void SetType(int type, ArrayList RuleList)
    {
        // Sets edit mode, so the next OK click sends type 2 and skips the empty-text checks.
        m_Type = 2;
        // RuleList holds round count, Piao count, pay type, name and description at indices 0 to
        // 4. The casts unbox, so the first three entries must be boxed int values or an
        // InvalidCastException is thrown.
        int roundCount = (int)RuleList[0];
        int piaoCount = (int)RuleList[1];
        int PayType = (int)RuleList[2];
        string clubName = (string)RuleList[3];
        string clubIntroduce = (string)RuleList[4];
            
        //局数
        int[] Round = { 4, 8, 255 };
        // Toggles are matched by index: roundCount 8 sets RoundGroup[1] and clears RoundGroup[0]
        // and RoundGroup[2], and a value not in the array clears all three.
        for (int i = 0; i < Round.Length; i++)
        {
            if (Round[i] == roundCount)
            {
                RoundGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                RoundGroup[i].GetComponent<UIToggle>().value = false;
            }
        }
        //飘数
        int[] PiaoValues = { 1, 2, 3, 5, 255 };
        for (int i = 0; i < PiaoValues.Length; i++)
        {
            if (PiaoValues[i] == piaoCount)
            {
                PiaoGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                PiaoGroup[i].GetComponent<UIToggle>().value = false;
            }
        }
        //支付类型
        if (PayType == 0)
        {
            // Reached only for PayType 0. Any other value checks the second option, even when
            // Start has hidden it; a later submit still sends 0 without QunZhu.
            PayDiamond[0].GetComponent<UIToggle>().value = true;
            PayDiamond[1].GetComponent<UIToggle>().value = false;
        }
        else
        {
            PayDiamond[0].GetComponent<UIToggle>().value = false;
            PayDiamond[1].GetComponent<UIToggle>().value = true;
        }

        In_ClubName.value = clubName;
        In_ClubIntroduce.value = clubIntroduce;
    }
}
