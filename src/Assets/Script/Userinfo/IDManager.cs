/*
 * Wires the account-security buttons. The real-name button opens its panel only when
 * UserData.realname is not 1. The password button picks a panel from the tourist flag and the
 * bound phone.
 */
using UnityEngine;

public class IDManager : MonoBehaviour
{
    private static IDManager _instance;
    public GameObject btn_RealName;
    public GameObject btn_PassWord;
    public GameObject logo;

    public static IDManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Only the first instance registers; later copies leave Instance pointing at the first.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (btn_RealName != null)
        {
            UIEventListener.Get(btn_RealName).onClick = CallBack_btn_RealName;
        }
        if (btn_PassWord != null)
        {
            UIEventListener.Get(btn_PassWord).onClick = CallBack_btn_PassWord;
        }
        // realname 1 marks the account as verified, so the logo is shown.
        if (DataManager.Instance.UserData.realname == 1)
        {
            logo.SetActive(true);
        }
    }


    //实名认证
    private void CallBack_btn_RealName(GameObject bt)
    {
        if (DataManager.Instance.UserData.realname != 1)
        {
            UIManage.Instance.ShowPanel("Prefabs/UI/RealName/RealName");
        }
        else
        {
            UIManage.Instance.ShowAlert(string.Empty, "您已经成功认证过了，不需要再认证啦！", true, "确定");
        }
    }

    //修改密码
    private void CallBack_btn_PassWord(GameObject bt)
    {
        // Order matters: tourist 1 goes straight to ChangePassword. Otherwise an empty
        // dtp_user_tel gets an alert asking to bind a phone first, and only a bound phone reaches
        // SetPassword.
        if (DataManager.Instance.UserData.tourist == 1)
        {
            UIManage.Instance.ShowPanel("Prefabs/UI/ChangePassword/ChangePassword");
        }
        else if(DataManager.Instance.UserData.dtp_user_tel==string.Empty)
        {
            UIManage.Instance.ShowAlert("提示", "您是试玩账号，若需要修改密码，请先绑定手机", true, "确定");
        }
        else
        {
            UIManage.Instance.ShowPanel("Prefabs/UI/ChangePassword/SetPassword");
        }
    }
}
