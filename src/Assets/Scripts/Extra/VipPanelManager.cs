/*
 * Runs a tabbed VIP panel and a diamond transfer. Five tab buttons each switch their own sprite to
 * the selected look, set the others to the unselected look, and activate only their own panel; the
 * host and user tabs also start a search. A transfer takes three steps: btn_OKOnClick checks the
 * inputs and looks up the target account, NameHttpFinish asks for confirmation, and Action sends
 * the transfer with the hashed password. HttpFinish then lowers the local diamond count, refreshes
 * user info and updates the label.
 */
using System.Collections.Generic;
using HighlightingSystem;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class VipPanelManager : MonoBehaviour
{
    public GameObject btn_Cancel;

    public GameObject btn_OK;

    public GameObject btn_Log;

    public GameObject lb_Daimod;

    public GameObject InputID;

    public GameObject InputPass;

    public GameObject InputCount;

    public GameObject PayPanel;

    public GameObject HostPanel;

    public GameObject DiaCountPanel;

    public GameObject GetRewardPanel;

    public GameObject UserPanel;

    public GameObject btn_Pay;

    public GameObject btn_Host;

    public GameObject btn_DiaCount;

    public GameObject btn_GetReward;

    public GameObject btn_User;

    public GameObject Grid;

    /// <summary>
    /// Inputs are captured when OK is clicked, and Action and the confirmation text read these
    /// copies rather than the live fields.
    /// </summary>
    private string idValue;

    private string passValue;

    private string countValue;

    /// <summary>
    /// The amount is parsed at send time and subtracted from the local balance only if the server
    /// reports code 0.
    /// </summary>
    private int TranDaimodCount;

    // Use this for initialization
    void Start()
    {
        if (btn_Cancel != null)
        {
            UIEventListener.Get(btn_Cancel).onClick = btn_CancelOnClick;
        }

        if (btn_OK != null)
        {
            UIEventListener.Get(btn_OK).onClick = btn_OKOnClick;
        }
        if (btn_Log != null)
        {
            UIEventListener.Get(btn_Log).onClick = btn_LogOnClick;
        }

        if (btn_Pay != null)
        {
            UIEventListener.Get(btn_Pay).onClick = btn_PayOnClick;
        }

        if (btn_Host != null)
        {
            UIEventListener.Get(btn_Host).onClick = btn_HostOnClick;
        }

        if (btn_DiaCount != null)
        {
            UIEventListener.Get(btn_DiaCount).onClick = btn_DiaCountOnClick;
        }

        if (btn_GetReward != null)
        {
            UIEventListener.Get(btn_GetReward).onClick = btn_GetRewardOnClick;
        }

        if (btn_User != null)
        {
            UIEventListener.Get(btn_User).onClick = UserEvent;
        }
        // Shows the cached balance, which is refreshed again after each transfer reply.
        lb_Daimod.GetComponent<UILabel>().text = DataManager.Instance.UserData.Diamond.ToString();
    }

    void btn_CancelOnClick(GameObject go)
    {      
            SoundManager.Instance.PlayButtonSound();
            UIManage.Instance.HidePanel(gameObject);     
    }

    /// <summary>
    /// Confirm handler of the transfer box: it closes the box, parses the amount and sends the
    /// transfer. A non-numeric amount makes Convert.ToInt32 throw before any request is sent.
    /// </summary>
    void Action(GameObject go)
    {
        NGUITools.Destroy(GameObject.Find("MessageBox(Clone)"));
        TranDaimodCount = System.Convert.ToInt32(countValue);
        string url = Define.Web_server + "/webservice/TransferHP.aspx";
        Dictionary<string, string> dir = new Dictionary<string, string>();
        dir.Add("FromUserID", DataManager.Instance.UserData.userID.ToString());
        dir.Add("ToUserID", idValue);
        dir.Add("TransferDiamond", countValue);
        // The password is sent only as its MD5 hash from MD5Tool.
        dir.Add("PassWord", MD5Tool.Encrypt(passValue));
        dir.Add("FromToken", DataManager.Instance.UserData.token);
        HttpManage.Instance.Get(url, dir, HttpFinish);
    }

    void btn_OKOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();
        idValue = InputID.GetComponent<UIInput>().value;
        passValue = InputPass.GetComponent<UIInput>().value;
        countValue = InputCount.GetComponent<UIInput>().value;
        // Checks run in the order ID, amount, password, and the first empty field stops the flow
        // with its own alert.
        if (string.IsNullOrEmpty(idValue))
        {
            UIManage.Instance.ShowAlert(string.Empty, "请输入要转账的玩家账号", true, "确定");
            return;
        }
        if (string.IsNullOrEmpty(countValue))
        {
            UIManage.Instance.ShowAlert(string.Empty, "请输入充值数量", true, "确定");
            return;
        }
        if (string.IsNullOrEmpty(passValue))
        {
            UIManage.Instance.ShowAlert(string.Empty, "请输入银行密码", true, "确定");
            return;
        }
        // Only the target account is looked up here; no transfer happens until the confirmation
        // box is accepted.
        string url = Define.Web_server + "/webservice/Accounts.aspx";
        Dictionary<string, string> dir = new Dictionary<string, string>();
        dir.Add("userid", idValue);
        HttpManage.Instance.Get(url, dir, NameHttpFinish);
    }

    void btn_LogOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();

          UIManage.Instance.HidePanel(gameObject);     
          // Hides this panel and opens the diamond log prefab under the object named UI Root.
          GameObject DiamodLogPanel = Resources.Load("Prefabs/UI/VIP/DiamodLogPanel") as GameObject;
          DiamodLogPanel = NGUITools.AddChild(GameObject.Find("UI Root"), DiamodLogPanel);
    }

    void btn_PayOnClick(GameObject go)
    {                  
        SoundManager.Instance.PlayButtonSound();

        // The _05 sprite marks the selected tab and _04 marks the others; every tab handler
        // repeats this pattern for its own button.
        btn_DiaCount.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_GetReward.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_Pay.GetComponent<UISprite>().spriteName = "btn_create-room_05";
        btn_Host.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_User.GetComponent<UISprite>().spriteName = "btn_create-room_04";

        UserPanel.SetActive(false);
        PayPanel.SetActive(true);
        HostPanel.SetActive(false);
        DiaCountPanel.SetActive(false);
        GetRewardPanel.SetActive(false);
    }

    void btn_HostOnClick(GameObject go)
    {
        SoundManager.Instance.PlayButtonSound();

        btn_DiaCount.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_Pay.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_Host.GetComponent<UISprite>().spriteName = "btn_create-room_05";
        btn_GetReward.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_User.GetComponent<UISprite>().spriteName = "btn_create-room_04";

        UserPanel.SetActive(false);
        DiaCountPanel.SetActive(false);
        PayPanel.SetActive(false);
        HostPanel.SetActive(true);
        GetRewardPanel.SetActive(false);

        // Searches only when the grid has no rows, so returning to this tab keeps the earlier
        // results and page.
        if (Grid.transform.childCount == 0)
        {
            HostPanel.GetComponent<HostPanelManager>().StartSearch(1);
        }
    }

    void btn_DiaCountOnClick(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        btn_Pay.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_Host.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_DiaCount.GetComponent<UISprite>().spriteName = "btn_create-room_05";
        btn_GetReward.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_User.GetComponent<UISprite>().spriteName = "btn_create-room_04";

        UserPanel.SetActive(false);
        PayPanel.SetActive(false);
        HostPanel.SetActive(false);
        DiaCountPanel.SetActive(true);
        GetRewardPanel.SetActive(false);
    }

    void btn_GetRewardOnClick(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        btn_Pay.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_Host.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_DiaCount.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_User.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_GetReward.GetComponent<UISprite>().spriteName = "btn_create-room_05";

        UserPanel.SetActive(false);
        PayPanel.SetActive(false);
        HostPanel.SetActive(false);
        DiaCountPanel.SetActive(false);
        GetRewardPanel.SetActive(true);
    }

    void UserEvent(GameObject btn)
    {
        SoundManager.Instance.PlayButtonSound();
        btn_Pay.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_Host.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_DiaCount.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_GetReward.GetComponent<UISprite>().spriteName = "btn_create-room_04";
        btn_User.GetComponent<UISprite>().spriteName = "btn_create-room_05";

        PayPanel.SetActive(false);
        HostPanel.SetActive(false);
        DiaCountPanel.SetActive(false);
        GetRewardPanel.SetActive(false);
        UserPanel.SetActive(true);
        // Unlike the host tab, the user list is requested again from page 1 on every visit.
        UserPanel.GetComponent<HostUserManager>().SearchUser(1);
    }

    void HttpFinish(bool success, string content)
    {
        UIManage.Instance.HideLoading();
        if (success == true)
        {
            JsonData data = JsonMapper.ToObject(content);
            // On success the local balance drops by the sent amount before fresh user info
            // arrives, and the inputs are cleared for the next transfer.
            if ((int)data["code"] == 0)
            {
                DataManager.Instance.UserData.Diamond -= TranDaimodCount;
                SocketManage.Instance.ConnectLoginServer();
                SendUtilsPlatform.SendRequestUserInfo();

                InputID.GetComponent<UIInput>().value = string.Empty;
                InputPass.GetComponent<UIInput>().value = string.Empty;
                InputCount.GetComponent<UIInput>().value = string.Empty;
            }
            // The label refresh and the server message run whether or not the code was 0.
            lb_Daimod.GetComponent<UILabel>().text = DataManager.Instance.UserData.Diamond.ToString();

            UIManage.Instance.ShowAlert(string.Empty, (string)data["msg"], true, "确定");
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, "请求服务器失败，请稍后再试", true, "确定");
        }
    }

    void NameHttpFinish(bool success, string content)
    {
        if (success == true)
        {
                JsonData data = JsonMapper.ToObject(content);
                if ((int)data["code"] == 0)
                {
                    string name = (string)data["msg"];
                    // The confirmation shows the account name returned in msg together with the
                    // entered ID and amount, and accepting it calls Action.
                    UIManage.Instance.ShowMessageBox(string.Empty, "你确认要给玩家：\n '" + name + "' (id = " + idValue +") \n转" + countValue + "个钻石吗？", Action, null);
                }
                else
                {
                    UIManage.Instance.ShowAlert(string.Empty, (string)data["msg"], true, "确定");
                }
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, "请求服务器失败，请稍后再试", true, "确定");
        }
    }
}
