/*
 * Covers creating, joining and resuming rooms from the lobby. Tests pick 五精 or 上大人, click through
 * the create and join views, read back the request the client sent (SentBody by main and sub
 * command) at fixed byte offsets, then answer as the server and check which scene loads. A room
 * number carries the game and the table: its last two digits, modulo 8, choose the game, and the
 * two before them the table.
 */
using System;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class RoomTests : PlayerTest
    {
        [Fact]
        public void CreateRoomSendsTheChosenRulesAndTheSitStatusLoadsGame()
        {
            PickWuJing(new byte[0]);
            Do("click btn_CreateRoom");
            Run(0.3);
            string rule = "CreateRoomView/HuaPaiPanel/RulePanel1";
            // Nine rounds, scoring by 坡, base score 3 and the group owner paying are chosen in
            // turn.
            Do("click CreateRoomView/HuaPaiPanel/RoundPanel/Rounds/Round9/Checkbox");
            Do("click " + rule + "/ScoreType/PoScore/Checkbox");
            Run(0.2);
            Do("click " + rule + "/BaseScoreRow/Grid/Score3/Checkbox");
            Do("click " + rule + "/Pay/QunZhu/Checkbox");
            // the diamond labels follow the round and the payer
            Assert.NotNull(GameObject.Find(rule + "/Diamonds/Dia1"));
            Assert.Null(GameObject.Find(rule + "/Diamonds/Dia0"));
            Assert.Equal("-1", Label(rule + "/Diamonds/Dia1/count"));
            Do("click CreateRoomView/btn_Create");
            Assert.True(RunUntil(() => SentBody(404, 1) != null, 20));

            // The create request (404/1) is read by offset: byte 9 the rounds, byte 11 the payer,
            // and 32-bit values at 52, 56 and 68; the rounds sit at byte 9 in the 上大人 request too.
            byte[] req = SentBody(404, 1);
            Assert.Equal(9, req[9]);                      // cbRoundNumber
            Assert.Equal(1, req[11]);                     // cbPayDiamondFrom: the group owner
            Assert.Equal(6, BitConverter.ToInt32(req, 52));
            Assert.Equal(1u, BitConverter.ToUInt32(req, 56));   // scoring by 坡
            Assert.Equal(3u, BitConverter.ToUInt32(req, 68));   // base score 3
            Assert.Equal(GameType.SDR5A, Global.CurGameType);

            uint me = DataManager.Instance.UserData.userID;
            // The server reports me sitting at table 0, chair 0; that status loads the Game scene
            // and sets meTableID.
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(me, 0, 0, CmdGlobal.US_SIT));
            Assert.True(RunUntil(() => Application.loadedLevelName == "Game", 5));
            Assert.Equal(0, DataManager.Instance.GameData.meTableID);
        }

        void TypeRoomNumber(string number)
        {
            Do("click btn_Join");
            Run(0.3);
            // The pad is cleared before each number is typed digit by digit, one button per
            // character.
            Do("click JoinGameRoom/numberBtnGroup/clear");
            foreach (char c in number) Do("click JoinGameRoom/numberBtnGroup/" + c);
            Do("click JoinGameRoom/joinBtn");
        }

        [Fact]
        public void JoinByNumberSitsAtTheDecodedTableAndASitFailureShowsItsText()
        {
            PickWuJing(new byte[0]);
            // a room of 三精 (game digits 01 → 301) is refused while 五精 is picked
            TypeRoomNumber("110501");
            Run(0.2);
            Assert.Equal("请选择三精游戏进入", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("click JoinGameRoom/closeBtn");
            Run(0.2);

            TypeRoomNumber("110502");
            // 110502 decodes to table 05 and game digits 02, 五精, so the sit request (202/101) goes
            // out with table 5, any chair and the room number.
            Assert.True(RunUntil(() => SentBody(202, 101) != null, 20));
            byte[] sit = SentBody(202, 101);
            Assert.Equal(5, BitConverter.ToUInt16(sit, 0));         // table 05
            Assert.Equal(0xFFFF, BitConverter.ToUInt16(sit, 2));    // any chair
            Assert.Equal(110502u, BitConverter.ToUInt32(sit, 4));   // the room number

            // A sit failure carries only GBK text, which is shown in an alert.
            byte[] text = System.Text.Encoding.GetEncoding(936).GetBytes("房间已满");
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_SIT_FAILED, text);
            Assert.True(RunUntil(() => (Label("AlertPrefab(Clone)/Msg") ?? "").Contains("房间已满"), 5));
        }

        [Fact]
        public void OfflineRoomAnswerResumesThatRoom()
        {
            LogIn();
            // The offline answer is a flag byte 1 and room 110512; the client logs on to that
            // room's game server (201/102) before any sit.
            GameServer.Server.Send(CmdPlatform.MDM_GP_USER, CmdPlatform.SUB_GP_USER_OGGLINE_INFO_ACK, new GameServer.Writer().Byte(1).DWord(110512).ToArray());
            Assert.True(RunUntil(() => SentBody(201, 102) != null, 20));
            Assert.Equal(GameType.SDRSDZ, Global.CurGameType);   // game digits 12: 12 % 8 = 4, 耍刁子
            uint me = DataManager.Instance.UserData.userID;
            // Being sat at table 5, chair 1 loads the SDZ scene for 耍刁子.
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(me, 5, 1, CmdGlobal.US_SIT));
            Assert.True(RunUntil(() => Application.loadedLevelName == "SDZ", 5));
        }

        [Fact]
        public void SharedLinkJoinRunsWhenTheLobbyOpens()
        {
            StartConnected();
            // A shared link arriving before login is held: once Main opens with no game picked it
            // asks for 五精, and TarRoomid is back to 0.
            GameObject.Find("AndroidBridge").SendMessage("AndroidCallback", "110502");
            Do("type UI_iptLoginUsername tester");
            Do("type UI_iptLoginPassword secret");
            Do("click UI_BtnLogin");
            Assert.True(RunUntil(() => Application.loadedLevelName == "Main"));
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "请选择五精游戏进入", 3));
            Assert.Equal(0u, Global.TarRoomid);
            Do("click AlertPrefab(Clone)/BtnOK");

            // a link that arrives while the lobby is open joins at once
            Run(0.3);
            Do("click WuJingGameButtonItem(Clone)");
            // An empty club list answer opens ClubMain for the picked game.
            GameServer.Server.Send(CmdClub.MDM_GP_CLUB, CmdClub.SUB_GP_LIST_CLUB, new byte[0]);
            Assert.True(RunUntil(() => GameObject.Find("ClubMain/ChooseType") != null, 5));
            Do("message AndroidBridge AndroidCallback 110502");
            // With 五精 picked, a new callback sends the sit request at once.
            Assert.True(RunUntil(() => SentBody(202, 101) != null, 20));
            Assert.Equal(110502u, BitConverter.ToUInt32(SentBody(202, 101), 4));
        }

        [Fact]
        public void RoomNumberDecodingPicksTheGameAndTheSceneAndRefusesBadNumbers()
        {
            PickWuJing(new byte[0]);
            // A number that is not six digits is refused with the six-digit alert.
            RoomOperateManager.Instance.OnJoinRoom("12ab");
            Run(0.2);
            Assert.Equal("请输入正确的6位房间号。", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            // game digits modulo 8: 10 → 2 → 五精; a server index that is not in the list is refused
            RoomOperateManager.Instance.OnJoinRoom("090510");
            Run(0.2);
            Assert.Equal("没有可用的服务器,请确认房间号是否正确", Label("AlertPrefab(Clone)/Msg"));
            // m_KindID is already 333 from the game digits even though the server lookup then
            // fails.
            Assert.Equal(333, RoomOperateManager.m_KindID);
        }
    
        [Fact]
        public void RulesHelpShowsInTheCreateViewAndOtherGamesOpenTheirDownloadPage()
        {
            PickWuJing(new byte[0]);
            Do("click btn_CreateRoom");
            Run(0.3);
            Do("click CreateRoomView/btn_FLS");
            Run(0.2);
            // The 上大人 tab's rule help holds the whole text, from its introduction through the
            // scoring rules.
            Assert.Contains("计分规则", Label("CreateRoomView/FLSPanel/RuleHelp/Text/Label"));
            Assert.StartsWith("上大人纸牌又称楚牌", Label("CreateRoomView/FLSPanel/RuleHelp/Text/Label"));   // the whole help, from its introduction
            Do("click iconBtnLandLord");
            // An icon for a game this client does not host opens that game's download page.
            Assert.Equal("http://downloads.example/download/landlord.html", Application.openedURL);
        }
    
        [Fact]
        public void FlsVariantCreateSendsItsRoundsAndFlsRules()
        {
            LogIn();
            Do("click GameList/GameButtonItem(Clone)[1]");   // 上大人 (300)
            GameServer.Server.Send(CmdClub.MDM_GP_CLUB, CmdClub.SUB_GP_LIST_CLUB, new byte[0]);
            Assert.True(RunUntil(() => GameObject.Find("ClubMain/ChooseType") != null, 5));
            Run(0.2);
            Do("click btn_CreateRoom");
            Run(0.3);
            Assert.NotNull(GameObject.Find("CreateRoomView/FLSPanel/RulePanel0"));
            // Rule button [3] only shows its description; the last one clicked, [1] 秭归老精, decides
            // the variant sent.
            Do("click ui_BtnGrid/BtnRule(Clone)[3]/ui_UnValueBtn");   // 当阳翻精
            Run(0.2);
            Assert.Equal("翻出的精为主精,上为副精", Label("CreateRoomView/FLSPanel/lb_Describe"));
            Do("click ui_BtnGrid/BtnRule(Clone)[1]/ui_UnValueBtn");   // 秭归老精
            Run(0.2);
            Do("click CreateRoomView/FLSPanel/RoundPanel/Round8/Checkbox");
            Do("click CreateRoomView/btn_Create");
            Assert.True(RunUntil(() => SentBody(404, 1) != null, 20));
            byte[] req = SentBody(404, 1);
            // Eight rounds land in byte 9 as for 五精, and the variant at offset 64.
            Assert.Equal(8, req[9]);
            Assert.Equal((uint)CmdBaofang.FLSGameType.ZiGuiOldGold, BitConverter.ToUInt32(req, 64));   // dwGameInfoArray[2], the game type
            Assert.Equal(GameType.FLS, Global.CurGameType);
        }
    }
}
