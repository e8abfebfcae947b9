/*
 * Logs in through the login screen and then works the lobby by clicking object paths, checking
 * labels, saved preferences, the loaded scene, the quit flag and alerts. Changes the server starts
 * are sent with GameServer.Server.Send and awaited with RunUntil, while plain panel switches only
 * need a short Run. Two tests call Engine.Reset partway through to start the player again within
 * the same test.
 */
using System;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class LobbyTests : PlayerTest
    {
        [Fact]
        public void LobbyShowsTheUserAndTheDiamondPollUpdatesIt()
        {
            LogIn();
            Assert.Equal("tester", Label("MainPanel/uiPlayerName"));
            Assert.Equal("ID:" + GameServer.Server.UserID("tester"), Label("MainPanel/uiPlayerID"));
            // Before any score packet arrives, the diamond label shows 0.
            Assert.Equal("0", Label("MainPanel/uiPlayerDiamond"));
            Assert.Equal(1, GotyeAPI.GetInstance().IsOnLine());
            // CMD_GP_UserScore: gold, bank gold, game point, medal, experience, then the diamonds
            byte[] score = new byte[36];
            BitConverter.GetBytes(1000L).CopyTo(score, 28);
            GameServer.Server.Send(CmdPlatform.MDM_GP_BANK, CmdPlatform.SUB_GP_USER_SCORE_RETURN, score);
            Assert.True(RunUntil(() => Label("MainPanel/uiPlayerDiamond") == "1000", 5));
            Assert.Equal(1000, DataManager.Instance.UserData.Diamond);
        }

        [Fact]
        public void ProfileOpensWithRealNameAndChangePassword()
        {
            LogIn();
            Do("click HeadImg");
            Run(0.3);
            Assert.Equal("tester", Label("UserPanel(Clone)/uiPlayerName"));
            Do("click UserPanel(Clone)/btn_RealName");
            Do("click UserPanel(Clone)/btn_PassWord");
            Run(0.2);
            Assert.NotNull(GameObject.Find("RealName(Clone)"));
            Assert.NotNull(GameObject.Find("ChangePassword(Clone)"));
            Do("click UserPanel(Clone)/btn_Exit");
            Run(0.2);
            Assert.Null(GameObject.Find("UserPanel(Clone)"));
        }

        [Fact]
        public void VolumesAndTableColourAreSavedAndReadBackOnTheNextStart()
        {
            LogIn();
            Do("click btnSetting");
            Run(0.3);
            Do("type SettingPanel(Clone)/PanelGroup0/MusicControl/Slider 0.25");
            Do("type SettingPanel(Clone)/PanelGroup0/SoundControl/Slider 0.5");
            // The third table background saves the value 2 under the TableBG preference.
            Do("click SettingPanel(Clone)/PanelGroup1/TableBG3");
            Assert.Equal(0.25f, SoundManager.Instance.MusicVolume);
            Assert.Equal(2, PlayerPrefs.GetInt("TableBG"));
            Do("click SettingPanel(Clone)/btn_exit");
            Run(0.2);
            Assert.Null(GameObject.Find("SettingPanel(Clone)"));

            // the next start reads them back
            Engine.Reset();
            // Only Start runs, with no login; the volumes are read back once SoundManager is
            // enabled.
            Start();
            Assert.True(RunUntil(() => SoundManager.Instance != null && SoundManager.Instance.isActiveAndEnabled, 2));
            Assert.Equal(0.25f, SoundManager.Instance.MusicVolume);
            Assert.Equal(0.5f, SoundManager.Instance.SoundVolume);
        }

        [Fact]
        public void SwitchAccountGoesBackToLoginWithoutLoggingInAgainAndQuitEnds()
        {
            LogIn();
            Do("click btnSetting");
            Run(0.3);
            Do("click btn_ExchangeAccount");
            Assert.True(RunUntil(() => Application.loadedLevelName == "Login" && LoginManager.Instance != null && LoginManager.Instance.isActiveAndEnabled, 5));
            // Runs 13 game seconds on the login screen to check that it neither logs back in nor
            // quits by itself.
            Run(13);
            Assert.Equal("Login", Application.loadedLevelName);
            Assert.False(Application.isQuitting);

            // A fresh reset is needed before the second login; the quit flag is set by the click
            // itself, with no frames run.
            Engine.Reset();
            LogIn();
            Do("click btnSetting");
            Run(0.3);
            Do("click btn_ExitGame");
            Assert.True(Application.isQuitting);
        }

        [Fact]
        public void HelpTabsSwitchAndNoticesComeFromNoticeTxt()
        {
            LogIn();
            Do("click btnHelp");
            Run(0.3);
            Assert.Contains("三五七花牌", Label("TeachUserPlayPanel(Clone)/PanelGroup0/problem_textlist/Label"));
            Do("click TeachUserPlayPanel(Clone)/btnGroup1");
            Assert.NotNull(GameObject.Find("TeachUserPlayPanel(Clone)/PanelGroup1"));
            // GameObject.Find returns only active objects, so a null here means the first tab was
            // hidden.
            Assert.Null(GameObject.Find("TeachUserPlayPanel(Clone)/PanelGroup0"));
            Do("click TeachUserPlayPanel(Clone)/btnExit");

            Do("click btnSys");
            // The notice text arrives after the panel opens, so the label may be missing at first;
            // ?? "" keeps Contains from seeing null.
            Assert.True(RunUntil(() => (Label("SystemMesagePanel(Clone)/UI_Message/Label") ?? "").Contains("请文明游戏"), 5));
            Do("click btnSys");
            Run(0.2);
            Assert.Null(GameObject.Find("SystemMesagePanel(Clone)"));
        }

        [Fact]
        public void RealNameChecksItsFieldsThenShowsTheServersMessage()
        {
            LogIn();
            Do("click btnRealName");
            Run(0.3);
            // The fields are checked in order: an empty name is reported first, then an empty ID.
            Do("click CertificationPanel(Clone)/btn_ok");
            Run(0.2);
            Assert.Equal("姓名不能为空！", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("type CertificationPanel(Clone)/ui_Name 张三");
            Do("click CertificationPanel(Clone)/btn_ok");
            Run(0.2);
            Assert.Equal("身份证不能为空！", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("type CertificationPanel(Clone)/ui_BodID 110101199001011234");
            Do("click CertificationPanel(Clone)/btn_ok");
            // On success the alert shows the server's message and the certification panel closes.
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "实名认证成功", 5));
            Assert.Null(GameObject.Find("CertificationPanel(Clone)"));
        }
    }
}
