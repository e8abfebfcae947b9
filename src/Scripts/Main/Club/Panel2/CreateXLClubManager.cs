/*
 * Shows the form to create or edit a club for kind 501. By default (m_Type 1) it creates a club;
 * SetType prefills the toggles and texts from an existing rule list and switches to m_Type 2. On
 * OK it reads four toggle groups by object name and encodes the name and introduction as GBK then
 * Base64. It rejects either text when its GBK form exceeds 64 bytes, then sends an HTTP GET. On a
 * zero result code it asks for a fresh club list, destroys the open club panels and itself, and
 * shows the server message.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.Collections.Generic;

public class CreateXLClubManager : MonoBehaviour
{
    public GameObject btn_OK;
    public GameObject btn_Exit;
    public GameObject[] PayDiamond;
    public GameObject[] PiaoGroup;//飘的数量（1/2/3/5/255不限制）
    public GameObject[] RoundGroup;//局数选择
    public GameObject[] ThrowCardGroup;//甩牌规则（0换三张，1甩三张，2先换后甩，255不限制）
    public UIInput In_ClubName;        //俱乐部名称
    public UIInput In_ClubIntroduce;    //俱乐部介绍

    /// <summary>
    /// Sent as "type". Only the value 1 runs the empty-field checks; SetType sets 2.
    /// </summary>
    public int m_Type = 1;
    void Start()
    {
        UIEventListener.Get(btn_OK).onClick = BtnCreateClubOnClick;
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
        // Users with QunZhu 0 don't see the second payment option. BtnCreateClubOnClick also
        // forces the payer to 0 for them, so a toggle left checked still sends 0.
        if(DataManager.Instance.UserData.QunZhu == 0)
        {
            PayDiamond[1].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //创建俱乐部点击确认按钮
    void BtnCreateClubOnClick(GameObject btn)
    {
        // In edit mode (m_Type 2) empty fields are allowed through and are encoded as empty
        // strings.
        if(m_Type == 1)
        {
            if (In_ClubName.value == string.Empty || In_ClubName.value == null)
            {
                UIManage.Instance.ShowAlert(string.Empty, "俱乐部名称不能为空", true, "确定", null);
                return;
            }

            if (In_ClubIntroduce.value == string.Empty || In_ClubIntroduce.value == null)
            {
                UIManage.Instance.ShowAlert(string.Empty, "俱乐部介绍不能为空", true, "确定", null);
                return;
            }
        }
  

        //俱乐部名称字符串传到平台需要用GBK编码
        string ClubName = In_ClubName.value;
        string ClubIntroduce = In_ClubIntroduce.value;

        //对局数
        int RoundCount = 0;
        // The last checked toggle with a known name wins. With none checked, 0 is sent.
        for (int i = 0; i < RoundGroup.Length; i++)
        {
            if (RoundGroup[i].GetComponent<UIToggle>().value)
            {
                string name = RoundGroup[i].transform.name;
                switch (name)
                {
                    case "Round3":
                        RoundCount = 3;
                        break;
                    case "Round4":
                        RoundCount = 4;
                        break;

                    case "Round6":
                        RoundCount = 6;
                        break;

                    case "Round8":
                        RoundCount = 8;
                        break;

                    case "Round255":
                        RoundCount = 255;
                        break;

                    default:
                        break;
                }
            }
        }

        // No toggle named for 0 exists here, so 0 is sent only when nothing known is checked.
        int PiaoCount = 0;
        for (int i = 0; i < PiaoGroup.Length; i++)
        {
            if (PiaoGroup[i].GetComponent<UIToggle>().value)
            {
                string name = PiaoGroup[i].transform.name;
                switch (name)
                {

                    case "Piao1":
                        PiaoCount = 1;
                        break;

                    case "Piao2":
                        PiaoCount = 2;
                        break;

                    case "Piao3":
                        PiaoCount = 3;
                        break;

                    case "Piao5":
                        PiaoCount = 5;
                        break;

                    case "Piao255":
                        PiaoCount = 255;
                        break;
                    default:
                        break;
                }
            }
        }

        int IsQunZhuPay = 0;    //0是房主支付,1是群主支付
        for (int i = 0; i < PayDiamond.Length; i++)
        {
            if (PayDiamond[i].GetComponent<UIToggle>().value)
            {
                string name = PayDiamond[i].transform.name;
                switch (name)
                {

                    case "PayOwer":
                        IsQunZhuPay = 0;
                        break;

                    case "PayQunZhu":
                        IsQunZhuPay = 1;
                        break;

                    default:
                        break;
                }
            }
        }
        // The default 0 matches "HuanSanZhang", so no selection sends the same value as that
        // option.
        int RuleCount = 0;
        for (int i = 0; i < ThrowCardGroup.Length; i++)
        {
            if (ThrowCardGroup[i].GetComponent<UIToggle>().value)
            {
                string name = ThrowCardGroup[i].transform.name;
                switch (name)
                {

                    case "HuanSanZhang":
                         RuleCount = 0;
                         break;
                    case "shuaiSanZhang":
                         RuleCount = 1;
                         break;
                    case "XianHuanHouShuai":
                         RuleCount = 2;
                         break;
                    case "Throw255":
                        RuleCount = 255;
                        break;
                    default:
                        break;
                }
            }
        }

        // Runs after the toggles are read, so it overrides any payer choice for users with QunZhu
        // 0.
        if (DataManager.Instance.UserData.QunZhu == 0)
        {
            IsQunZhuPay = 0;
        }

        string NewClubName = string.Empty;
        string NewClubIntroduce = string.Empty;
        // The byte arrays are kept so their GBK lengths can be checked below; the Base64 strings
        // are what is sent.
        byte[] nameBytes = Utility.UTF8ToGBKBytes(ClubName);
        NewClubName = Convert.ToBase64String(nameBytes);
        byte[] IntroduceBytes = Utility.UTF8ToGBKBytes(ClubIntroduce);
        NewClubIntroduce = Convert.ToBase64String(IntroduceBytes);

        // The limit counts GBK bytes, not characters. A Chinese character takes 2 bytes in GBK, so
        // 32 such characters (64 bytes) pass and 33 (66 bytes) are rejected, while 64 ASCII
        // characters pass.
        if(nameBytes.Length>64 || IntroduceBytes.Length > 64)
        {
            UIManage.Instance.ShowAlert(string.Empty, "对不起，你输入的俱乐部名称或介绍超出了长度，请重新设置", true, "确定", null);
            return;
        }

        Debug.LogWarning("ClubName:" + ClubName + ",ClubIntroduce:" + ClubIntroduce + ",RoundCount:" + RoundCount + ",PayDiamond:" + IsQunZhuPay + ",PiaoCount:" + PiaoCount + ",GameRule:" + RuleCount);
        string url = Define.Web_server + "/webservice/CreateClubInfof.aspx";
        Dictionary<string, string> Parameters = new Dictionary<string, string>();
        // Carries m_Type, so the same endpoint gets 1 from a plain form and 2 after SetType.
        Parameters.Add("type", m_Type.ToString());                                               //类别1是创建俱乐部
        Parameters.Add("UserID", DataManager.Instance.UserData.userID.ToString());                      //用户id
        // The kind id is fixed, and the success handler requests the list for the same 501.
        Parameters.Add("kindid", "501");                                           //游戏id
        Parameters.Add("ClubName", NewClubName);                                   //俱乐部名称
        Parameters.Add("Discription", NewClubIntroduce);                           //俱乐部介绍
        Parameters.Add("Rounds", RoundCount.ToString());                                         //局数
        Parameters.Add("PayType", IsQunZhuPay.ToString());                                       //付费方式
        Parameters.Add("Piao", PiaoCount.ToString());                                           //飘数
        // The throw-card rule goes out as ExGameRule1 with the values 0, 1, 2 or 255 chosen above.
        Parameters.Add("ExGameRule1", RuleCount.ToString());                                  //游戏规则

        Parameters.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, Parameters, CreateClubHttpFinish);
    }
    //创建俱乐部向平台请求完毕
    void CreateClubHttpFinish(bool success, string content)
    {
        Debug.LogWarning("Content:" + content);

        if (false == success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "www download fail " + content, true, "确定", null);
            return;
        }

        JsonData root = JsonMapper.ToObject(content);
        if ((int)root["code"] == 0)
        {
            // On code 0 the club list for 501 is requested again, then each panel found by its
            // clone name is destroyed. GameObject.Find returns only active objects, so hidden
            // panels are left in place.
            SendUtilsPlatform.SendReqClubList(501);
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

            // NGUITools.Destroy takes effect at the end of the frame, so the alert below is still
            // raised from this handler.
            NGUITools.Destroy(this.gameObject);
        }
        // Shown for every parsed reply, with the server's text on success and on rejection alike.
        UIManage.Instance.ShowAlert(string.Empty, (string)root["msg"], true, "确定", null);
    }
    //退出创建俱乐部
    void BtnExitOnClick(GameObject btn)
    {
        // Closes only this form and sends no request.
        NGUITools.Destroy(this.gameObject);
    }


    /// <summary>
    /// The rule list must hold, in order: round count, piao count, throw rule, payer flag (all
    /// boxed ints), then name and introduction (strings). A different boxed type throws on
    /// unboxing. m_Type becomes 2 whatever type is passed.
    /// </summary>
    public void SetType(int type , System.Collections.ArrayList rule)
    {
        m_Type = 2;
        int RoundCount = (int)rule[0];
        int PiaoCount = (int)rule[1];
        int Rule = (int)rule[2];
        int IsQunZhu = (int)rule[3];
        string ClubName  = (string)rule[4];
        string ClubIntroduce = (string)rule[5];
        // Toggles are set by index, so RoundGroup must be ordered to match this table. For
        // example, a rule round count of 6 checks RoundGroup[2] and clears the rest. A value not
        // in the table clears all of them, and a later submit then sends 0.
        int[] Rounds = new int[5] {3,4, 6, 8,255};
        for (int i = 0; i < Rounds.Length; i++)
        {
            if(Rounds[i] == RoundCount)
            {
                RoundGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                RoundGroup[i].GetComponent<UIToggle>().value = false;
            }
        }

        // PiaoGroup must follow the order 1, 2, 3, 5, 255. A value outside it leaves every piao
        // toggle off.
        int[] Pioas = new int[5] { 1,2,3,5,255};
        for (int i = 0; i < Pioas.Length; i++)
        {
            if (Pioas[i] == PiaoCount)
            {
                PiaoGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                PiaoGroup[i].GetComponent<UIToggle>().value = false;
            }
        }

        // ThrowCardGroup must follow the order 0, 1, 2, 255.
        int[] Rules = new int[4] { 0, 1, 2, 255 };
        for (int i = 0; i < Rules.Length; i++)
        {
            if (Rules[i] == Rule)
            {
                ThrowCardGroup[i].GetComponent<UIToggle>().value = true;
            }
            else
            {
                ThrowCardGroup[i].GetComponent<UIToggle>().value = false;
            }
        }

        // Any non-zero payer flag selects PayDiamond[1], even when that option was hidden in Start
        // for a user with QunZhu 0.
        if(IsQunZhu == 0)
        {
            PayDiamond[0].GetComponent<UIToggle>().value = true;
            PayDiamond[1].GetComponent<UIToggle>().value = false;
        }
        else
        {
            PayDiamond[0].GetComponent<UIToggle>().value = false;
            PayDiamond[1].GetComponent<UIToggle>().value = true;
        }


        // The texts are put back as given. They are encoded again only when OK is pressed.
        In_ClubName.value = ClubName;
        In_ClubIntroduce.value = ClubIntroduce;
    }
}
