using System;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    /// <summary>耍刁子 (kind 334) in its own scene, SDZ.</summary>
    public class SdzTests : PlayerTest
    {
        /// <summary>The lobby offers no 耍刁子 room ("敬请期待"): a player reaches one by the login's offline answer
        /// (104/152: still at room 110504, game 04 = 耍刁子), which logs on to that game server; the server sits him.</summary>
        void EnterSdz(ushort chair = 0)
        {
            LogIn();
            GameServer.Server.Send(CmdPlatform.MDM_GP_USER, CmdBaofang.SUB_GP_USER_OGGLINE_INFO_ACK, new GameServer.Writer().Byte(1).DWord(110504).ToArray());
            Assert.True(RunUntil(() => SentBody(CmdGame.MDM_GR_LOGON, CmdGame.SUB_GR_LOGON_USERID) != null, 20));
            Assert.Equal(GameType.SDRSDZ, Global.CurGameType);
            uint me = DataManager.Instance.UserData.userID;
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(me, 5, chair, CmdGlobal.US_SIT));
            Assert.True(RunUntil(() => Application.loadedLevelName == "SDZ", 5));
        }

        [Fact]
        public void EnteringOffersReadyWhichCanBeCancelledAndStartGoesOutWhenTheServerAllows()
        {
            EnterSdz(1);
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_INFO) != null, 5));
            // the free table (status 0): 8 seats' play and history flags
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_OPTION, new byte[5]);
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_SCENE, new byte[CmdHuapai.CMD_S_StatusFree.Size]);
            Assert.True(RunUntil(() => GameObject.Find("m_TableBtnGroup/m_BtnReady") != null, 5));
            Do("click m_TableBtnGroup/m_BtnReady");
            Assert.True(RunUntil(() => Count(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_READY) == 1, 5));
            uint me = DataManager.Instance.UserData.userID;
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(me, 5, 1, CmdGlobal.US_READY));
            Assert.True(RunUntil(() => GameObject.Find("m_TableBtnGroup/m_BtnCancelReady") != null, 5));
            Assert.Null(GameObject.Find("m_TableBtnGroup/m_BtnReady"));
            Do("click m_TableBtnGroup/m_BtnCancelReady");
            Assert.True(RunUntil(() => Count(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_CANCEL_READY) == 1, 5));
            // enough players: the server lets the host start (401/5), the start goes out (401/6)
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_HOST_READY_TO_START, new byte[0]);
            Assert.True(RunUntil(() => GameObject.Find("m_TableBtnGroup/m_BtnStart") != null, 5));
            Do("click m_TableBtnGroup/m_BtnStart");
            Assert.True(RunUntil(() => Count(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_HOST_START_GAME) == 1, 5));
        }
    }
}
