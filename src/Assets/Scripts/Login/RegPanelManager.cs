/*
 * Registration form that also requires an ID card number and a real name. It validates fields in
 * order: account, password, ID, name, confirmation, match. It sends them with the MD5 of the
 * password, device model, device identifier, the IP from DataManager and the URL-encoded name to
 * the registration web service. On success it connects and logs in itself; unlike
 * PCRegPanelManager, it does not pass the credentials to LoginManager.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class RegPanelManager : MonoBehaviour
{

    public GameObject iptUsername;
    public GameObject iptPassword;
    public GameObject iptConfirmPassword;
    public GameObject btnReg;
    public UIInput input_ID;
    public UIInput input_name;
    private string IDCard;
    private string Name;
    private string username;
    private string password;
	// Use this for initialization
	void Start () {
	
        if (btnReg != null)
        {
            UIEventListener.Get(btnReg).onClick = OnBtnRegClick;
        }
	}
	
	//注册
    #region
    void OnBtnRegClick(GameObject go)
    {
        username = iptUsername.GetComponent<UIInput>().value;
        password = iptPassword.GetComponent<UIInput>().value;
        string confirmPassword = iptConfirmPassword.GetComponent<UIInput>().value;

        if (string.IsNullOrEmpty(username))
        {
            UIManage.Instance.ShowAlert(string.Empty, "请输入账号", true, "确定");
            return;
        }

        if (string.IsNullOrEmpty(password))
        {
            UIManage.Instance.ShowAlert(string.Empty, "请输入密码", true, "确定");
            return;
        }

        if (input_ID.value == string.Empty || input_ID == null)
        {
            UIManage.Instance.ShowAlert("错误", "请输入身份证", true, "确定");
            return;
        }
        // IDCard and Name keep the last values that passed their checks, even if a later check
        // stops the submit.
        IDCard = input_ID.value;

        if (input_name.value == string.Empty || input_name == null)
        {
            UIManage.Instance.ShowAlert("错误", "请输入名字", true, "确定");
            return;
        }
        Name = input_name.value;

        if (string.IsNullOrEmpty(confirmPassword))
        {
            UIManage.Instance.ShowAlert(string.Empty, "请输入确认密码", true, "确定");
            return;
        }


        if (!password.Equals(confirmPassword))
        {
            UIManage.Instance.ShowAlert(string.Empty, "密码与确认密码不一致", true, "确定");
            return;
        }





        string devicenamen = Device.GetDeviceModel();
        string model = Device.GetDeviceUniqueIdentifier();

        string IPAddrss = DataManager.Instance.UserData.ip;


     

        string url = Define.Web_server + "/webservice/Regwebservice.aspx";
        Dictionary<string, string> vals = new Dictionary<string, string>();


        vals.Add("accounts", username);
        vals.Add("pwd", MD5Tool.Encrypt(password));
        vals.Add("point", devicenamen);
        vals.Add("MachineSerial", model);
        vals.Add("IP", IPAddrss);
        vals.Add("Id",IDCard);
        // Only the name is URL-encoded; the ID card value is sent as typed.
        vals.Add("name",Utility.UrlEncode(Name));
 

        UIManage.Instance.ShowLoading(10);
        HttpManage.Instance.Get(url, vals, HttpFinish);

    }


    private void HttpFinish(bool success, string content)
    {
        // Loading is hidden on every outcome, and a non-zero code shows the server's msg.
        UIManage.Instance.HideLoading();

        if (!success)
        {
            UIManage.Instance.ShowAlert(string.Empty, "注册失败，请检查网络", true, "确定");
            return;
        }


        JsonData json = JsonMapper.ToObject(content);

        Log.Debug(content);


        if((int)json["code"]!=0)
        {
            UIManage.Instance.ShowAlert(string.Empty, (string)json["msg"], true, "确定");
            return;
        }


         UIManage.Instance.ShowAlert(string.Empty, "注册成功，请稍等", true, "确定");


         SendLogin();

    
    
    
    
    
    }


    /// <summary>
    /// 自动登陆
    /// </summary>
    void SendLogin()
    {

        // SendLogin issues the connect call and the login command back to back. It uses the
        // username and the MD5 of the password saved when the form was submitted.
        SocketManage.Instance.ConnectLoginServer();

        SendUtilsPlatform.SendLoginCmd(username, MD5Tool.Encrypt(password));
    
    
    }

    #endregion
}
