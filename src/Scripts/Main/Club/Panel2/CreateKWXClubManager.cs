/*
 * Builds a club-creation request for kind 601 from a form. A click on OK checks that the name and
 * introduction are filled in, then reads three NGUI toggle groups by object name into round, piao
 * and payer values. It sends all of these with the user id and token as an HTTP GET. The reply's
 * "msg" text is then shown in an alert.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

//创建可玩性俱乐部
public class CreateKWXClubManager : MonoBehaviour {

    public GameObject btn_OK;
    public GameObject[] PayDiamond;
    public GameObject[] PiaoGroup;//飘的数量（0/1/2/255不限制）
    public GameObject[] RoundGroup;//局数选择
    public UIInput In_ClubName;        //俱乐部名称
    public UIInput In_ClubIntroduce;    //俱乐部介绍


    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btn_OK).onClick = BtnCreateClubOnClick;
    }

    // Update is called once per frame
    void Update()
    {

    }
    //创建俱乐部点击确认按钮
    void BtnCreateClubOnClick(GameObject btn)
    {
        // The name is checked before the introduction, so only the first empty field is reported
        // and no request is sent.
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

        string ClubName = In_ClubName.value;
        string ClubIntroduce = In_ClubIntroduce.value;

        //对局数
        int RoundCount = 0;
        // Every checked toggle is read and the last matching one wins. An unknown object name
        // changes nothing, and if no toggle is checked RoundCount stays 0. For example, a checked
        // toggle named "Round16" gives 16.
        for (int i = 0; i < RoundGroup.Length; i++)
        {
            if (RoundGroup[i].GetComponent<UIToggle>().value)
            {
                string name = RoundGroup[i].transform.name;
                switch (name)
                {

                    case "Round6":
                        RoundCount = 6;
                        break;

                    case "Round16":
                        RoundCount = 16;
                        break;

                    case "Round255":
                        RoundCount = 255;
                        break;

                    default:
                        break;
                }
            }
        }

        // The default of 0 is the same value as "PiaoNO", so an empty selection and an explicit
        // "none" send the same Piao value.
        int PiaoCount = 0;
        for (int i = 0; i < PiaoGroup.Length; i++)
        {
            if (PiaoGroup[i].GetComponent<UIToggle>().value)
            {
                string name = PiaoGroup[i].transform.name;
                switch (name)
                {

                    case "PiaoNO":
                        PiaoCount = 0;
                        break;

                    case "Piao1":
                        PiaoCount = 1;
                        break;

                    case "Piao2":
                        PiaoCount = 2;
                        break;


                    case "Piao255":
                        PiaoCount = 255;
                        break;
                    default:
                        break;
                }
            }
        }

        // Only "PayQunZhu" sets 1; no selection or an unknown name sends 0.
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


        Debug.LogWarning("ClubName:" + ClubName + ",ClubIntroduce:" + ClubIntroduce + ",RoundCount:" + RoundCount + ",PayDiamond:" + IsQunZhuPay + ",PiaoCount:" + PiaoCount);
        // The name and introduction are sent as typed, with no re-encoding.
        string url = Define.Web_server + "/webservice/CreateClubInfof.aspx";
        Dictionary<string, string> Parameters = new Dictionary<string, string>();
        Parameters.Add("type", "1");                                               //类别1是创建俱乐部
        Parameters.Add("UserID", DataManager.Instance.UserData.userID.ToString());                      //用户id
        // The kind id is fixed here and does not depend on which game button was used.
        Parameters.Add("kindid", "601");                                           //游戏id
        Parameters.Add("ClubName", ClubName);                                   //俱乐部名称
        Parameters.Add("Discription", ClubIntroduce);                           //俱乐部介绍
        Parameters.Add("Rounds", RoundCount.ToString());                                         //局数
        Parameters.Add("PayType", IsQunZhuPay.ToString());                                       //付费方式
        Parameters.Add("Piao", PiaoCount.ToString());                                           //飘数
        //可玩性俱乐部
        Parameters.Add("ExPlatformRule1", "2");
        //认证
        Parameters.Add("token", DataManager.Instance.UserData.token);
        // The request runs asynchronously; CreateClubHttpFinish receives the success flag and the
        // response body.
        HttpManage.Instance.Get(url, Parameters, CreateClubHttpFinish);
    }
    //创建俱乐部向平台请求完毕
    void CreateClubHttpFinish(bool success, string content)
    {
        Debug.LogWarning("Content:" + content);

        // On a transport failure the raw content is shown after the prefix and no JSON parsing is
        // tried.
        if (false == success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "www download fail " + content, true, "确定", null);
            return;
        }

        // LitJson throws if the content is not valid JSON, and the explicit casts throw if "code"
        // is not an int or "msg" is not a string.
        JsonData root = JsonMapper.ToObject(content);
        if ((int)root["code"] == 0)
        {
        }
        // The server message is shown whatever the code is, so success and rejection appear the
        // same way.
        UIManage.Instance.ShowAlert(string.Empty, (string)root["msg"], true, "确定", null);
    }
}
