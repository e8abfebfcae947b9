using System;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class TableTests : PlayerTest
    {
        /// <summary>A room of 五精 created and sat at: the Game scene.</summary>
        void EnterTable()
        {
            PickWuJing(new byte[0]);
            Do("click btn_CreateRoom");
            Run(0.3);
            Do("click CreateRoomView/btn_Create");
            Assert.True(RunUntil(() => SentBody(404, 1) != null, 20));
            uint me = DataManager.Instance.UserData.userID;
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(me, 0, 0, CmdGlobal.US_SIT));
            Assert.True(RunUntil(() => Application.loadedLevelName == "Game", 5));
        }

        [Fact]
        public void EnteringAsksTheSceneTheFreeSceneOffersReadyAndTheRoundTitlesTheTable()
        {
            EnterTable();
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_INFO) != null, 5));
            Assert.Null(GameObject.Find("GameTable/m_TableBtnGroup/m_BtnReady"));
            // the free table's scene (status 0) shows the ready button
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_OPTION, new byte[5]);
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_SCENE, new byte[10]);
            Assert.True(RunUntil(() => GameObject.Find("GameTable/m_TableBtnGroup/m_BtnReady") != null, 5));
            Do("click GameTable/m_TableBtnGroup/m_BtnReady");
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_READY) != null, 5));
            uint me = DataManager.Instance.UserData.userID;
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(me, 0, 0, CmdGlobal.US_READY));
            Assert.True(RunUntil(() => GameObject.Find("Players/Player0/m_Ready") != null, 5));

            // the room's rounds and rules (404/207) in the info panel's title
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_ROUND_DATA, new GameServer.Writer().DWord(110502).Byte(9).Byte(1).DWord(0).Byte(0)
                .Zero(40).DWord(2).DWord(1).DWord(1).DWord(3).DWord(1).DWord(1).ToArray());
            Assert.True(RunUntil(() => (Label("GameInfoPanel/ui_TitleInfo1") ?? "").Contains("110502"), 5));
            Assert.Matches("110502 +1 / 9 +胡计分 .*底分 3", Label("GameInfoPanel/ui_TitleInfo1"));
        }
    }
}
