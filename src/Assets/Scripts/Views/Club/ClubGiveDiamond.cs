/*
 * Transfers diamonds from the logged-in user to another player in two HTTP steps. OK validates the
 * input and looks the target ID up at Accounts.aspx. NameHttpFinish shows the returned name in a
 * confirmation box, and Action sends the transfer to TransferClub.aspx with the user's ID and
 * token. Both input fields are read again at each step, so edits made while the box is open change
 * what is sent.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ClubGiveDiamond : MonoBehaviour
{
    public GameObject btn_exit;
    public GameObject btn_OK;

    public UIInput ui_ID;
    public UIInput ui_Count;
	// Use this for initialization
    void Start()
    {
        if (btn_exit != null)
        {
            UIEventListener.Get(btn_exit).onClick = BtnExitOnClick;
        }
        UIEventListener.Get(btn_OK).onClick = BtnOKOnClick;
    }
	
	// Update is called once per frame
    void Update()
    {
	
	}

    private void BtnExitOnClick(GameObject btn)
    {
        NGUITools.Destroy(gameObject);
    }

    private void BtnOKOnClick(GameObject btn)
    {
        if (string.IsNullOrEmpty(ui_ID.value))
        {
            UIManage.Instance.ShowAlert(string.Empty, "ID不能为空", true, "确定");
            return;
        }
        if (string.IsNullOrEmpty(ui_Count.value))
        {
            UIManage.Instance.ShowAlert(string.Empty, "转钻数量不能为空", true, "确定");
            return;
        }
        // Rejects zero and negative counts; for example "0" or "-3" shows the alert and sends
        // nothing.
        if (System.Int32.Parse(ui_Count.value) <= 0)
        {
            UIManage.Instance.ShowAlert(string.Empty, "转钻数量不能小于0颗", true, "确定");
            return;
        }
       
            string userID = ui_ID.value;
            string userID2 = ui_Count.value;
            // The lookup sends only the user ID, unlike the diamond search panel, which also sends
            // kindid.
            string url = Define.Web_server + "/webservice/Accounts.aspx";
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("userid", userID);
            HttpManage.Instance.Get(url, parameters, NameHttpFinish);
        
    }

    private void NameHttpFinish(bool success, string content)
    {
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "查询失败，请稍候再试！" + content, true, "确定");
            return;
        }
        JsonData realdata = JsonMapper.ToObject(content);
        // Code 0 means the player was found and msg holds the name; any other code shows msg as
        // the error text.
        if ((int)realdata["code"] == 0)
        {
            string nName = (string)realdata["msg"];
            UIManage.Instance.ShowMessageBox(string.Empty, "你确认要给玩家：\n '" + nName + "' (id = " + ui_ID.value + ") \n转" + ui_Count.value + "个钻石吗？", Action);

        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, realdata["msg"].ToString(), true, "确定");
        }
    }
    void Action(GameObject go)
    {
        // Closes the confirmation box by its clone name before the transfer request goes out.
        NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
        int DiamondCount = System.Convert.ToInt32(ui_Count.value);
        string url = Define.Web_server + "/webservice/TransferClub.aspx";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("FromUserID", DataManager.Instance.UserData.userID.ToString());
        parameters.Add("ToUserID", ui_ID.value);
        parameters.Add("TransferDiamond", ui_Count.value);
        parameters.Add("KindID", ClubMainManager.m_KindID.ToString());
        parameters.Add("FromToken", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, parameters, HttpFinish);
    }

    private void HttpFinish(bool success, string content)
    {
        UIManage.Instance.HideLoading();
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "网络错误，请稍后重试", true, "确定");
            return;
        }
        JsonData data = JsonMapper.ToObject(content);
        if ((int)data["code"] == 0)
        {
            // When IsHaveGameObject returns false, reconnects to the login server and requests the
            // user's info.
            if (!UIManage.Instance.IsHaveGameObject())
            {
                SocketManage.Instance.ConnectLoginServer();
                SendUtilsPlatform.SendRequestUserInfo();
            }
            // Inputs are cleared only when the transfer returns code 0; the server's msg is shown
            // in both cases.
            ui_ID.value = string.Empty;
            ui_Count.value = string.Empty;
        }
        UIManage.Instance.ShowAlert(string.Empty, (string)data["msg"], true, "确定");
    }
}
