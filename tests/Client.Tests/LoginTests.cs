/*
 * Drives the login scene as a player would, typing into and clicking named objects, and checks
 * which scene loads, what is stored in PlayerPrefs and the UserData the fake server sends back.
 * Server messages are also pushed in through GameServer.Server.Send to check how the login screen
 * shows a logon error, a forced or optional update and the version check that follows. The
 * register, phone-register, agreement and loading-mask paths are exercised the same way.
 */
using System.Text;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class LoginTests : PlayerTest
    {
        [Fact]
        public void AccountLoginReachesTheServerThroughLoginTxtAndLoadsMain()
        {
            StartConnected();
            Do("type UI_iptLoginUsername tester");
            Do("type UI_iptLoginPassword secret");
            Do("click UI_BtnLogin");
            Assert.True(RunUntil(() => Application.loadedLevelName == "Main"));
            // The typed name and password are kept in PlayerPrefs as typed, while the account data
            // from the server holds the MD5 of the password.
            Assert.Equal("tester", PlayerPrefs.GetString("username"));
            Assert.Equal("secret", PlayerPrefs.GetString("password"));
            // the server answered with the account and the MD5 of the password that were sent
            Assert.Equal("tester", DataManager.Instance.UserData.dtp_user_accounts);
            Assert.Equal(MD5Tool.Encrypt("secret"), DataManager.Instance.UserData.dtp_user_pass);
            // The user id is the one the fake server derives for this account name.
            Assert.Equal(GameServer.Server.UserID("tester"), DataManager.Instance.UserData.userID);
        }

        [Fact]
        public void EmptyNameOrPasswordShowsItsAlert()
        {
            Start();
            Run(0.5);
            // With both fields empty the name is checked first; only after a name is typed does
            // the password alert show.
            Do("click UI_BtnLogin");
            Run(0.2);
            Assert.Equal("请输入用户名", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("type UI_iptLoginUsername tester");
            Do("click UI_BtnLogin");
            Run(0.2);
            Assert.Equal("请输入密码", Label("AlertPrefab(Clone)/Msg"));
        }

        [Fact]
        public void LogonErrorFromTheServerShowsItsText()
        {
            StartConnected();
            // The error body is four leading zero bytes followed by the GBK (code page 936) text;
            // 密码错误 is 4 characters of 2 bytes each, so the body is 12 bytes.
            byte[] text = Encoding.GetEncoding(936).GetBytes("密码错误");
            byte[] body = new byte[4 + text.Length];
            text.CopyTo(body, 4);
            GameServer.Server.Send(CmdPlatform.MDM_GP_LOGON, CmdPlatform.SUB_GP_LOGON_ERROR, body);
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "密码错误", 5));
            Assert.Equal("Login", Application.loadedLevelName);
        }

        [Fact]
        public void VersionAnswerTwoForcesTheUpdateOneOffersItAndDontUpdateGoesOn()
        {
            StartConnected();
            // An answer of 2 shows UpdateVer1 with no DontUpdate button, so that update cannot be
            // skipped.
            GameServer.Server.Send(CmdPlatform.MDM_GP_UPDATE, CmdPlatform.SUB_GP_CHECK_UPDATE_ASK, new byte[] { 0, 2 });
            Assert.True(RunUntil(() => GameObject.Find("UpdateVer1(Clone)") != null, 5));
            Assert.Null(GameObject.Find("UpdateVer1(Clone)/DontUpdate"));
            // An answer of 1 shows UpdateVer2, which does offer DontUpdate.
            GameServer.Server.Send(CmdPlatform.MDM_GP_UPDATE, CmdPlatform.SUB_GP_CHECK_UPDATE_ASK, new byte[] { 0, 1 });
            Assert.True(RunUntil(() => GameObject.Find("UpdateVer2(Clone)") != null, 5));
            Run(0.2);
            // DontUpdate closes the panel and the version check goes on (it asks for the location again)
            Global.UserLocationInfo = null;
            Do("click UpdateVer2(Clone)/DontUpdate");
            Run(0.5);
            Assert.Null(GameObject.Find("UpdateVer2(Clone)"));
            Assert.Equal(LocationError.ERROR_NOT_ENABLED, Global.UserLocationInfo.errcode);
        }

        [Fact]
        public void WechatLoginLogsOnWithTheUnionIdFromWeixinLogin()
        {
            Start();
            Run(0.5);
            Do("click UI_BtnWechatLogin");
            Assert.True(RunUntil(() => Application.loadedLevelName == "Main"));
            // The Wechat login uses the union id as the account and its MD5 as the password.
            Assert.Equal("wx_unionid_000001", DataManager.Instance.UserData.dtp_user_accounts);
            Assert.Equal(MD5Tool.Encrypt("wx_unionid_000001"), DataManager.Instance.UserData.dtp_user_pass);
        }

        [Fact]
        public void RegisterChecksEachFieldThenRegistersAndLogsIn()
        {
            StartConnected();
            Do("click UI_BtnSwitchRegLogin");
            Run(0.2);
            // Switching to register relabels the switch button and removes the login panel.
            Assert.Equal("账号登陆", Label("UI_BtnSwitchRegLogin/Label"));
            Assert.Null(GameObject.Find("UI_LoginPanel"));
            Do("click UI_BtnReg");
            Run(0.2);
            Assert.Equal("请输入账号", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("type UI_iptRegUsername newuser");
            Do("type UI_iptRegPassword pw123");
            Do("click UI_BtnReg");
            Run(0.2);
            // With account and password typed but confirm and ID empty, the alert asks for the ID
            // card.
            Assert.Equal("请输入身份证", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("type UI_RegPanel/iptConfirmPassword pw123");
            Do("type input_ID 110101199001011234");
            Do("type input_name 张三");
            Do("click UI_BtnReg");
            Assert.True(RunUntil(() => Application.loadedLevelName == "Main"));
            Assert.Equal("newuser", DataManager.Instance.UserData.dtp_user_accounts);
        }

        [Fact]
        public void PhoneRegisterChecksTheConfirmPassword()
        {
            Start();
            Run(0.5);
            // The phone register panel is on the login screen from the start, so no switch click
            // is needed.
            Do("type RegisterPanel/iptUsername phone1");
            Do("type RegisterPanel/iptPassword pw1");
            Do("type RegisterPanel/iptConfirmPassword pw2");
            Do("click RegisterPanel/btnReg");
            Run(0.2);
            Assert.Equal("密码与确认密码不一致", Label("AlertPrefab(Clone)/Msg"));
        }

        [Fact]
        public void UserAgreementOpensAndCloses()
        {
            Start();
            Run(0.5);
            Do("click btn_UserAgreeMent");
            Run(0.2);
            Assert.Contains("八、协议的变更和生效", Label("UserAgreePanel(Clone)/problem_textlist/Label"));
            Do("click UserAgreePanel(Clone)/btn_Exit");
            Run(0.2);
            Assert.Null(GameObject.Find("UserAgreePanel(Clone)"));
        }

        [Fact]
        public void LoadingMaskGoesAfterItsTimeAndTheLoadTimeoutPanelComesAfterSixtySeconds()
        {
            Start();
            Run(0.5);
            // ShowLoading(3) shows the mask, which must be gone within four seconds; the timeout
            // panel is then waited for up to 61 seconds, one past sixty.
            UIManage.Instance.ShowLoading(3);
            Run(0.2);
            Assert.NotNull(GameObject.Find("Mask(Clone)"));
            Assert.True(RunUntil(() => GameObject.Find("Mask(Clone)") == null, 4));
            Assert.True(RunUntil(() => GameObject.Find("LoadResOutTime(Clone)") != null, 61));
        }
    }
}
