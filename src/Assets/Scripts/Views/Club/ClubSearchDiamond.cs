/*
 * Looks up another player's diamond count for the current game kind. OK sends the user ID and
 * kindid to Accounts.aspx. The callback closes this panel and shows msg, either as the count or as
 * the error text.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ClubSearchDiamond : MonoBehaviour
{
    public GameObject btn_Exit;
    public GameObject btn_OK;

    public UIInput ui_ID;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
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

        string userID = ui_ID.value;
        string url = Define.Web_server + "/webservice/Accounts.aspx";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("userid", userID);
        parameters.Add("kindid", ClubMainManager.m_KindID.ToString());
        HttpManage.Instance.Get(url, parameters, DiaCountHttpFinish);
    }

    private void DiaCountHttpFinish(bool success, string content)
    {
        // On a network failure the panel stays open so the ID can be retried.
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "查询失败，请稍候再试！"+ content, true, "确定");
            return;
        }
        // Destroyed before the code is checked, so any server reply closes the panel and leaves
        // only the alert.
        NGUITools.Destroy(gameObject);
        JsonData data = JsonMapper.ToObject(content);
        if ((int)data["code"] == 0)
        {
            string diacount =(string)data["msg"];
            UIManage.Instance.ShowAlert(string.Empty,  "该玩家的钻石数量为："+diacount, true, "确定");
        }
        else {
            UIManage.Instance.ShowAlert(string.Empty,(string)data["msg"], true, "确定");
        }
    }
}
