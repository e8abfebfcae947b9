/*
 * Removes a member by user ID from the current club kind. OK checks that an ID was entered and
 * asks for confirmation. DeleteItem sends the request to mingxiaClubUserid.aspx with
 * ShenHeAndTuichu set to 2 and the user's token. HttpFinish shows the server's message and closes
 * this panel.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 删除成员
/// </summary>
public class DeleteClubPeople : MonoBehaviour
{
    public GameObject btn_OK;
    public GameObject btn_Exit;

    public UIInput ui_ID;
	// Use this for initialization
    void Start()
    {
        if (btn_OK != null)
        {
            UIEventListener.Get(btn_OK).onClick = BtnOKOnClick;
        }
        if (btn_Exit != null)
        {
            UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
        }
    }
	
	// Update is called once per frame
    void Update()
    {
		
	}

    private void BtnExitOnClick(GameObject btn)
    {
        // Exit hides the panel through UIManage instead of destroying it, unlike the close after a
        // reply below.
        UIManage.Instance.HidePrefabs(gameObject);
    }

    private void BtnOKOnClick(GameObject btn)
    {
        if (string.IsNullOrEmpty(ui_ID.value))
        {
            UIManage.Instance.ShowAlert(string.Empty, "用户ID不能为空", true, "确定");
            return;
        }
        // The typed ID is read again in DeleteItem, so it is taken when the box is confirmed.
        UIManage.Instance.ShowMessageBox(string.Empty, "确定要清除该成员吗？", DeleteItem);
    }

    private void DeleteItem(GameObject btn)
    {
        string url = Define.Web_server + "/webservice/mingxiaClubUserid.aspx";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("myid", DataManager.Instance.UserData.userID.ToString());
        parameters.Add("kindid",ClubMainManager.m_KindID.ToString());
        parameters.Add("ShenHeAndTuichu", "2");
        parameters.Add("userid", ui_ID.value);
        parameters.Add("token", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, parameters, HttpFinish);
    }

    private void HttpFinish(bool success, string content)
    {
        // On a network failure the panel stays open and the alert includes the raw content.
        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "由于网络原因，成员查找失败，请稍候再试！www download fail,"+content, true, "确定");
            return;
        }
        JsonData data = JsonMapper.ToObject(content);
        if ((int)data["code"] == 0)
        {
            GameObject clubContent = GameObject.Find("ClubContent");
            if (clubContent != null)
            {
            }
            NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
        }
        // Whatever the code, the server's msg is shown, the confirmation box is closed and this
        // panel is destroyed.
        UIManage.Instance.ShowAlert(string.Empty, data["msg"].ToString(), true, "确定");
        NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
        NGUITools.Destroy(gameObject); 
    }
}
