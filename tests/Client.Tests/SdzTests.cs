/*
 * Plays 耍刁子 against the fake server from entry to dismissal. Each test enters through EnterSdz,
 * then pushes server messages built byte by byte with GameServer.Writer and checks the table
 * objects, the labels and what the client sent back (SentBody and Count by main and sub command).
 * Seats are the server's chair numbers, but the table shows them by place counted from mine: with
 * me at seat 0, seat 1 is place 7. Deal and TwoPlayersEnter build the shared setup: a five-card
 * deal with its seats in play, and a second player at the table.
 */
using System;
using System.Linq;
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
            // Sitting me at table 5 in the given chair loads SDZ; chair 1 leaves chair 0 for the
            // other player in the two-player tests.
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(me, 5, chair, CmdGlobal.US_SIT));
            Assert.True(RunUntil(() => Application.loadedLevelName == "SDZ", 5));
        }

        [Fact]
        public void EnteringOffersReadyWhichCanBeCancelledAndStartGoesOutWhenTheServerAllows()
        {
            EnterSdz(1);
            // The client asks for the frame info once in the scene; the option and free-table
            // scene that answer it make the Ready button show.
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_INFO) != null, 5));
            // the free table (status 0): 8 seats' play and history flags
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_OPTION, new byte[5]);
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_SCENE, new byte[CmdHuapai.CMD_S_StatusFree.Size]);
            Assert.True(RunUntil(() => GameObject.Find("m_TableBtnGroup/m_BtnReady") != null, 5));
            Do("click m_TableBtnGroup/m_BtnReady");
            // One click sends exactly one ready request.
            Assert.True(RunUntil(() => Count(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_READY) == 1, 5));
            uint me = DataManager.Instance.UserData.userID;
            // The server's US_READY status for me swaps Ready for Cancel.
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

        /// <summary>耍刁子's deal (400/98): five cards, the seats in play (1 a seat) and those that have played.</summary>
        static byte[] Deal(int seats, params byte[] hand)
        {
            // status has one byte for each of 8 seats, 1 for each of the first seats: Deal(4, …)
            // gives 1,1,1,1,0,0,0,0; the five hand bytes follow a long, a word, a byte and a word,
            // and a zeroed hu-card item comes before the status.
            byte[] status = new byte[8];
            for (int i = 0; i < seats; i++) status[i] = 1;
            return new GameServer.Writer().Long(0).Word(0).Byte(0).Word(0).Bytes(hand, 5).Zero(CmdHuapai.CMD_HuCardItem.Size)
                .Bytes(status, 8).DWord(7).Zero(8).ToArray();
        }

        [Fact]
        public void TheDealIsAnimatedThenDrawnADiscardIsCountedAndMinePlays()
        {
            EnterSdz();
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_GAME_STARTCANG, Deal(4, 0x01, 0x02, 0x13, 0x24, 0x25));
            Assert.True(RunUntil(() => GameObject.Find("SendCarderView(Clone)") != null, 5));
            // The seats in play set the count: four 1s in the status give CurUserCount 4.
            Assert.Equal(4, Global.CurUserCount);
            Assert.True(RunUntil(() => HandCards() == 5, 10));
            Assert.True(RunUntil(() => GameObject.Find("SendCarderView(Clone)") == null, 5));   // the deal's animation ends
            // seat 1 (the seventh place from mine) plays 五 (0x25): at his place and in the 记牌 counter; his next goes down to his discards
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OUT_CARD, new GameServer.Writer().Word(1).Byte(0x25).DWord(8).ToArray());
            // Each out-card message is the seat word, the card byte and a 32-bit value; seat 1's
            // first card shows at place 7.
            Assert.True(RunUntil(() => GameObject.Find("OutCardPlace7/OutCard(Clone)") != null, 5));
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OUT_CARD, new GameServer.Writer().Word(1).Byte(0x26).DWord(9).ToArray());
            // His second card takes the place, so the first is then found in his discard area,
            // OutCardArea7.
            Assert.True(RunUntil(() => GameObject.Find("OutCardArea7/OutCard(Clone)") != null, 5));
            Do("click GameTable/m_BtnCardCount");
            // The 记牌 counter holds one OutCard for each card played, here 0x25 and 0x26 in
            // ascending order.
            Assert.Equal(new byte[] { 0x25, 0x26 }, GameObject.Find("m_CardCountPanel").GetComponentsInChildren<OutCard>().Select(c => c.Card.Value).OrderBy(v => v));
            Do("click GameTable/m_CardCountPanel");
            Assert.Null(GameObject.Find("m_CardCountPanel"));
            // my draw (400/102) joins the hand; then a card dragged off the hand is played
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_SEND_CARD, new GameServer.Writer().Byte(1).Byte(0x07).Byte(0).Byte(0).Word(0).Byte(0)
                .Zero(CmdHuapai.CMD_HuCardItem.Size).DWord(10).ToArray());
            // The draw brings the hand from five to six cards.
            Assert.True(RunUntil(() => HandCards() == 6, 5));
            // Dragging 0x24 off the hand sends SUB_C_OUT_CARD, whose first byte is the card.
            Do("drag " + CardPath(0x24));
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OUT_CARD) != null, 5));
            Assert.Equal(0x24, SentBody(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OUT_CARD)[0]);
            // the server's confirmation takes it out of the hand, so its hand (400/105) agrees and the game connection stays
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OUT_CARD, new GameServer.Writer().Word(0).Byte(0x24).DWord(11).ToArray());
            // On the server's confirmation for seat 0 the card shows at my place and the hand goes
            // from six to five.
            Assert.True(RunUntil(() => GameObject.Find("OutCardPlace0/OutCard(Clone)") != null, 5));
            Assert.Null(CardPath(0x24));
            Assert.Equal(5, HandCards());
            byte[] held = { 0x01, 0x02, 0x13, 0x25, 0x07 };
            // The hand message is a count byte, 5, then the cards in a 36-byte field; it lists the
            // same five cards the hand already holds.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_USER_CARD, new GameServer.Writer().Byte(5).Bytes(held, 36).ToArray());
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OUT_CARD, new GameServer.Writer().Word(1).Byte(0x05).DWord(12).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("OutCardArea0/OutCard(Clone)") != null, 5));   // his play moves mine down: still connected
        }

        [Fact]
        public void AWinMidRoundShowsTheWinnersHandAndScoresWhileTheOthersPlayOnAndTrusteeCanBeCancelled()
        {
            EnterSdz();
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_GAME_STARTCANG, Deal(4, 0x01, 0x02, 0x13, 0x24, 0x25));
            Assert.True(RunUntil(() => HandCards() == 5, 10));
            // seat 1 wins on his own draw (400/110): 9 to him, 3 from each other seat in play
            byte[] counts = new byte[8], cards = new byte[288];
            // counts and cards hold 8 seats, cards 36 bytes each (8 × 36 = 288), so seat 1's five
            // cards go at 1 × 36 = 36.
            counts[1] = 5;
            Array.Copy(new byte[] { 0x03, 0x03, 0x03, 0x04, 0x05 }, 0, cards, 36, 5);
            // The scores are eight longs, seats 0 to 3 then four zeros: -3, +9, -3, -3.
            GameServer.Writer hu = new GameServer.Writer().Byte(0x05).Word(1).Long(-3).Long(9).Long(-3).Long(-3).Zero(4 * 8)
                .Bytes(counts, 8).Bytes(cards, 288).Byte(255).Long(0).Word(1).Byte(0).Word(1).Int(20).Zero(5).Zero(CmdHuapai.CMD_HuCardItem.Size);
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_HU_RESULT, hu.ToArray());
            // Seat 1 is place 7, where his five winning cards and his +9 are laid out; my place 0
            // shows -3.
            Assert.True(RunUntil(() => GameObject.Find("OperateAnimLocation7/sdzHuAnim(Clone)") != null, 5));
            Assert.Equal(5, GameObject.Find("HandCards/HandCard7").transform.childCount);
            Assert.Equal("+9", Label("OperateAnimLocation7/sdzHuItem(Clone)/lb_Score"));
            Assert.Equal("-3", Label("OperateAnimLocation0/sdzHuItem(Clone)/lb_Score"));
            Assert.Equal(5, HandCards());   // my hand stays: the round goes on

            // the server plays for me (400/130): 取消托管 shows and sends 400/11
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_USER_TRUSTEE, new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 });
            // The trustee message has one byte per seat; the 1 at seat 0 puts me in trustee.
            Assert.True(RunUntil(() => GameObject.Find("GameTable/btn_CancelTrustee") != null, 5));
            // it plays 二 from my hand (400/101 from my seat, no drag of mine): the card leaves the hand
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OUT_CARD, new GameServer.Writer().Word(0).Byte(0x02).DWord(11).ToArray());
            Assert.True(RunUntil(() => HandCards() == 4, 5));
            Assert.Null(CardPath(0x02));
            Do("click GameTable/btn_CancelTrustee");
            Assert.True(RunUntil(() => Count(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_CANCEL_TRUSTEE) == 1, 5));
        }

        /// <summary>Me and 100101 at table 5 as the server enters them (202/100), 100101 on the other of chairs 0 and 1.</summary>
        static void TwoPlayersEnter()
        {
            // Whichever of chairs 0 and 1 is not mine goes to 100101, so this works for both
            // EnterSdz() and EnterSdz(1).
            ushort other = (ushort)(DataManager.Instance.GameData.meChairID == 0 ? 1 : 0);
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(100101, 5, other, CmdGlobal.US_SIT));
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_COME, GameServer.Server.UserCome(100101));
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_COME, GameServer.Server.UserCome(DataManager.Instance.UserData.userID));
            // The wait needs both chairs 0 and 1 of table 5 filled in RoomManager.
            Assert.True(RunUntil(() => RoomManager.Instance.GetTableChairPlayer(5, 1) != null && RoomManager.Instance.GetTableChairPlayer(5, 0) != null, 5));
        }

        [Fact]
        public void TheRoundResultListsTheSeatsInPlayAndContinueReadies()
        {
            EnterSdz();
            TwoPlayersEnter();
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_GAME_STARTCANG, Deal(2, 0x01, 0x02, 0x13, 0x24, 0x25));
            Assert.True(RunUntil(() => HandCards() == 5, 10));
            byte[] inPlay = { 1, 1, 0, 0, 0, 0, 0, 0 };
            // Only seats 0 and 1 are in play, so the end panel lists two rows; the scores are
            // eight longs, -4 for seat 0 (me) and +4 for seat 1, then six zeros.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_GAME_END, new GameServer.Writer().Byte(0x05).Word(1).Bytes(inPlay, 8)
                .Long(-4).Long(4).Zero(6 * 8).Zero(8 + 288).Byte(255).Long(0).Word(1).Byte(0).Word(1).Int(20).Zero(5).Zero(CmdHuapai.CMD_HuCardItem.Size).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("GameEndPanel/Grid") != null && GameObject.Find("GameEndPanel/Grid").transform.childCount == 2, 5));
            // Here row [0] is me at seat 0 and row [1] is 100101 at seat 1.
            Assert.Equal("-4", Label("GameEndPanel/Grid/SDZGameEndItem(Clone)[0]/lb_FScore"));
            Assert.Equal("100101", Label("GameEndPanel/Grid/SDZGameEndItem(Clone)[1]/lb_Name"));
            Assert.Equal("+4", Label("GameEndPanel/Grid/SDZGameEndItem(Clone)[1]/lb_ZScore"));
            Run(0.3);
            Do("click GameEndPanel/btn_Start");
            Assert.True(RunUntil(() => Count(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_READY) == 1, 5));
            Assert.Null(GameObject.Find("GameEndPanel"));
        }

        [Fact]
        public void TheDismissVoteCountsAndTheTotalsExitReturnsToMainOnTheLoginServer()
        {
            // Entering at chair 1 puts 100101 at chair 0, the applicant below.
            EnterSdz(1);
            TwoPlayersEnter();
            // 100101 (chair 0) asks to dismiss; I agree and an agreement is marked; all agree: it closes
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_APPLY_DISMISSION, new GameServer.Writer().Word(0).DWord(120).Zero(8).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("SDZDisGameView(Clone)/btn_Agree") != null, 5));
            // The apply message's first word, chair 0, names 100101 in the label.
            Assert.Equal("100101申请解散房间", Label("SDZDisGameView(Clone)/lb_DisGameUser"));
            Run(0.3);
            Do("click SDZDisGameView(Clone)/btn_Agree");
            Assert.True(RunUntil(() => SentBody(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_C_APPLY_DISMISSION_RESULT) != null, 5));
            // Agreeing sends a single byte, 1.
            Assert.Equal(new byte[] { 1 }, SentBody(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_C_APPLY_DISMISSION_RESULT));
            // The reply's word and byte are chair 1, mine, and agreement 1.
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_APPLY_DISMISSION_REPLY, new GameServer.Writer().Word(1).Byte(1).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("SDZDisGameView(Clone)/Users/User1") != null, 5));   // the first agreement after the applicant
            // A result of 1 closes the vote view.
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_APPLY_DISMISSION_RESULT, new byte[] { 1 });
            Assert.True(RunUntil(() => GameObject.Find("SDZDisGameView(Clone)") == null, 5));

            // the match's totals for the seats in play; exit leaves the game server for the login server and Main
            GameServer.Writer totals = new GameServer.Writer().Long(5).Long(-5).Zero(6 * 8).Zero(4 * 8 * 4).DWord(2)
                .DWord(100101).DWord(100001).Zero(6 * 4).Str("好友100101", 32).Str("tester", 32).Zero(6 * 32);
            // The totals are eight longs of scores (+5, -5, then zeros), a zeroed block of 4 × 8 ×
            // 4 bytes, the count 2, eight user ids and eight 32-byte names; only the first two of
            // each are filled, so the grid has two rows.
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_ALL_GAME_ROUNDS_END, totals.ToArray());
            Assert.True(RunUntil(() => GameObject.Find("sdzAllGameEndView(Clone)/grid") != null && GameObject.Find("sdzAllGameEndView(Clone)/grid").transform.childCount == 2, 5));
            Assert.Equal("+5", Label("sdzAllGameEndView(Clone)/grid/sdzAllGameEndItem(Clone)[0]/lb_ZScore"));
            Run(0.3);
            Do("click sdzAllGameEndView(Clone)/btn_Share");
            // Sharing the totals passes a Screenshot.png file to the share call.
            Assert.True(RunUntil(() => (Wechat.LastShare ?? "").Contains("Screenshot.png"), 5));
            // The offline queries are counted before exit, so the final wait needs a new one after
            // Main loads.
            int asked = Count(CmdPlatform.MDM_GP_USER, CmdBaofang.SUB_GP_USER_OGGLINE_INFO_REQ);
            Run(0.3);
            Do("click sdzAllGameEndView(Clone)/btn_Exit");
            Assert.True(RunUntil(() => Application.loadedLevelName == "Main", 5));
            // back on the login server: Main asks again whether the player is still at a table
            Assert.True(RunUntil(() => Count(CmdPlatform.MDM_GP_USER, CmdBaofang.SUB_GP_USER_OGGLINE_INFO_REQ) > asked, 10));
        }

        [Fact]
        public void AClaimOnADiscardOpensTheOperatePanelAndSendsTheChoice()
        {
            EnterSdz();
            // The hand holds two 四 (0x24), so a 对 on a discarded 四 can be offered.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_GAME_STARTCANG, Deal(3, 0x01, 0x02, 0x24, 0x24, 0x25));
            Assert.True(RunUntil(() => HandCards() == 5, 10));
            // nobody 藏 (400/124 with no action left): the play begins
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_CANG_RESULT, new GameServer.Writer().Word(0).Byte(0).Byte(0).Word(1).Byte(0)
                .Zero(CmdHuapai.CMD_HuCardItem.Size).ToArray());
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OUT_CARD, new GameServer.Writer().Word(1).Byte(0x24).DWord(8).ToArray());
            // Seat 1 plays 0x24 and the notify offers me WIK_DUI on it, with 9 as its trailing
            // value.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OPERATE_NOTIFY, new GameServer.Writer().Word(1).Byte(GameLogic.WIK_DUI).Byte(0x24)
                .Zero(CmdHuapai.CMD_HuCardItem.Size).DWord(9).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("OperatePanel/Grid/OperateCardGroup(Clone)") != null, 5));
            Run(0.3);
            Do("click OperatePanel/Grid/OperateCardGroup(Clone)");
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OPERATE_CARD) != null, 5));
            // The choice is the operate code, the card, then the notify's 9 as four bytes: 9, 0,
            // 0, 0.
            Assert.Equal(new byte[] { (byte)GameLogic.WIK_DUI, 0x24, 9, 0, 0, 0 }, SentBody(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OPERATE_CARD));
            // granted (400/104): the 对 is laid in my operate area and my two 四 leave the hand
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OPERATE_RESULT, new GameServer.Writer().Word(0).Word(1).Byte(GameLogic.WIK_DUI).Byte(0x24)
                .Byte(0).Word(0).Byte(0).ToArray());
            // With 0 as the result's first word the 对 is laid in OperateArea0, mine.
            Assert.True(RunUntil(() => GameObject.Find("OperateArea0/SDZOperateAreaCards(Clone)") != null, 5));
            Assert.Equal(0x24, GameObject.Find("OperateArea0/SDZOperateAreaCards(Clone)").GetComponent<OperateAreaCardsView>().Value);
            // Both 四 leave the hand, five cards down to three.
            Assert.True(RunUntil(() => HandCards() == 3, 5));
            Assert.Null(CardPath(0x24));
        }
    }
}
