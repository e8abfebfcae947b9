/*
 * Plays the client's Game scene against GameServer.Server. EnterTable creates a room through the
 * lobby, waits for the client's 404/1 body and then seats the user, which loads Game. Each test
 * then feeds game messages built with GameServer.Writer and checks the scene objects and the
 * bodies the client sent back. PlayersEnter fills the other two chairs with 100101 and 100102, and
 * StartCang and PlayAfterCang build the 五精 deal and 藏 that several tests start from. Two games are
 * covered: 五精 through CmdHuapai, and 福禄寿, the second lobby button, through CmdFls. Many client
 * replies end with a DWord taken from the server's last message, so the expected byte arrays trace
 * that number.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class TableTests : PlayerTest
    {
        /// <summary>A room of 五精 (or the game of that button) created and sat at: the Game scene.</summary>
        void EnterTable(string game = null, ushort chair = 0)
        {
            // Without a game path, PickWuJing with no club bytes reaches the lobby; with one, the
            // test logs in, clicks that game and sends an empty club list so that
            // ClubMain/ChooseType appears before the room is created.
            if (game == null) PickWuJing(new byte[0]);
            else
            {
                LogIn();
                Do("click " + game);
                GameServer.Server.Send(CmdClub.MDM_GP_CLUB, CmdClub.SUB_GP_LIST_CLUB, new byte[0]);
                Assert.True(RunUntil(() => GameObject.Find("ClubMain/ChooseType") != null, 5));
                Run(0.3);
            }
            Do("click btn_CreateRoom");
            Run(0.3);
            Do("click CreateRoomView/btn_Create");
            // The seat is sent only after the client has sent 404/1, allowed up to 20 seconds; the
            // sit status for the user's own id at the chosen chair is what loads Game.
            Assert.True(RunUntil(() => SentBody(404, 1) != null, 20));
            uint me = DataManager.Instance.UserData.userID;
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(me, 0, chair, CmdGlobal.US_SIT));
            Assert.True(RunUntil(() => Application.loadedLevelName == "Game", 5));
        }

        /// <summary>The table's three players as the server enters them (202/100): me and 100101, 100102 on the other chairs.</summary>
        static void PlayersEnter()
        {
            uint me = DataManager.Instance.UserData.userID;
            // mine is read back from GameData, so the same loop serves a user seated at chair 1 by
            // EnterTable(null, 1).
            ushort mine = (ushort)DataManager.Instance.GameData.meChairID;
            uint other = 100101;
            // Other ids go out in chair order, skipping mine: from chair 0 that gives 100101 at
            // chair 1 and 100102 at chair 2; from chair 1 it gives 100101 at chair 0 and 100102 at
            // chair 2.
            for (ushort chair = 0; chair < 3; chair++)
            {
                if (chair == mine) continue;
                GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(other, 0, chair, CmdGlobal.US_SIT));
                GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_COME, GameServer.Server.UserCome(other++));
            }
            // The user's own come message goes last, and the wait needs both chair 2 and the
            // user's chair filled on table 0.
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_COME, GameServer.Server.UserCome(me));
            Assert.True(RunUntil(() => RoomManager.Instance.GetTableChairPlayer(0, 2) != null && RoomManager.Instance.GetTableChairPlayer(0, mine) != null, 5));
        }

        /// <summary>
        /// A dismiss request as the server sends it: the asking chair, 120, then one byte per
        /// chair, 1 only at the asker; the vote timer reads 1:59 after 1.05 seconds, as a countdown
        /// from 120 would.
        /// </summary>
        static byte[] DismissAsked(ushort chair) { return new GameServer.Writer().Word(chair).DWord(120).Byte(chair == 0 ? 1 : 0).Byte(chair == 1 ? 1 : 0).Byte(chair == 2 ? 1 : 0).ToArray(); }

        [Fact]
        public void EnteringAsksTheSceneTheFreeSceneOffersReadyAndTheRoundTitlesTheTable()
        {
            EnterTable();
            // Entering makes the client ask for the scene with SUB_GF_INFO, and no ready button
            // exists until a scene comes.
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_INFO) != null, 5));
            Assert.Null(GameObject.Find("GameTable/m_TableBtnGroup/m_BtnReady"));
            // the free table's scene (status 0) shows the ready button
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_OPTION, new byte[5]);
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_SCENE, new byte[10]);
            Assert.True(RunUntil(() => GameObject.Find("GameTable/m_TableBtnGroup/m_BtnReady") != null, 5));
            Do("click GameTable/m_TableBtnGroup/m_BtnReady");
            // Ready goes out as SUB_GF_USER_READY, but m_Ready at Player0 only shows once the
            // server echoes US_READY for the user.
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_READY) != null, 5));
            uint me = DataManager.Instance.UserData.userID;
            GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(me, 0, 0, CmdGlobal.US_READY));
            Assert.True(RunUntil(() => GameObject.Find("Players/Player0/m_Ready") != null, 5));

            // the room's rounds and rules (404/207) in the info panel's title
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_ROUND_DATA, new GameServer.Writer().DWord(110502).Byte(9).Byte(1).DWord(0).Byte(0)
                .Zero(40).DWord(2).DWord(1).DWord(1).DWord(3).DWord(1).DWord(1).ToArray());
            // Round data opens with the room number 110502, then 9 and 1, which the title shows as
            // 1 / 9; the later DWords include the 3 that the pattern expects after 底分.
            Assert.True(RunUntil(() => (Label("GameInfoPanel/ui_TitleInfo1") ?? "").Contains("110502"), 5));
            Assert.Matches("110502 +1 / 9 +胡计分 .*底分 3", Label("GameInfoPanel/ui_TitleInfo1"));
        }

        /// <summary>HuaPai's deal (400/98): the hand, the first player's action and a blank 胡 item.</summary>
        static byte[] StartCang(byte action, params byte[] hand)
        {
            // The hand is zero-padded to 26 bytes; a hand longer than 26 would make Array.Copy
            // throw.
            byte[] cards = new byte[26];
            Array.Copy(hand, cards, hand.Length);
            // The layout: 8 zero bytes, a word, the action byte, a word, the 26 cards, an empty 胡
            // item, then DWord 7, which the 藏 reply ends with.
            return new GameServer.Writer().Zero(8).Word(0).Byte(action).Word(0).Bytes(cards, 26).Zero(CmdHuapai.CMD_HuCardItem.Size).DWord(7).ToArray();
        }

        [Fact]
        public void TheDealDrawsTheHandAndTheCangChoiceSendsTheCangCard()
        {
            EnterTable();
            // four 一 (0x01) can be 藏: the server offers 四藏 to the dealer
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_GAME_STARTCANG,
                StartCang((byte)GameLogic.WIK_SI_CANG, 0x01, 0x01, 0x01, 0x01, 0x02, 0x13, 0x24, 0x25));
            // The operate panel appearing shows the deal was handled; HandCards then counts all 8
            // dealt cards.
            Assert.True(RunUntil(() => GameObject.Find("OperatePanel/Grid/OperateCardGroup(Clone)") != null, 5));
            Assert.Equal(8, HandCards());
            Assert.Equal("op_icon_sicang", GameObject.Find("OperateCardGroup(Clone)/OperateIcon").GetComponent<UISprite>().spriteName);
            Run(0.3);
            Do("click OperatePanel/Grid/OperateCardGroup(Clone)");
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_CANG_CARD) != null, 5));
            byte[] sent = SentBody(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_CANG_CARD);
            // The 藏 reply is the action, the card 0x01 and the deal's 7 as a little-endian DWord.
            Assert.Equal(new byte[] { (byte)GameLogic.WIK_SI_CANG, 0x01, 7, 0, 0, 0 }, sent);
            // Choosing closes the operate panel at once, before any answer from the server.
            Assert.Null(GameObject.Find("OperatePanel"));
        }

        /// <summary>Dealt four 一 and 藏 them (the choice, then the server's 400/124), then the 藏's card drawn (400/112): my turn to play.</summary>
        void PlayAfterCang()
        {
            EnterTable();
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_GAME_STARTCANG,
                StartCang((byte)GameLogic.WIK_SI_CANG, 0x01, 0x01, 0x01, 0x01, 0x02, 0x13, 0x24, 0x25));
            Assert.True(RunUntil(() => GameObject.Find("OperatePanel") != null, 5));
            Run(0.3);
            Do("click OperatePanel/Grid/OperateCardGroup(Clone)");
            // The server's 藏 result for chair 0 follows the click without waiting for the reply to
            // be sent.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_CANG_RESULT, new GameServer.Writer().Word(0).Byte(GameLogic.WIK_SI_CANG).Byte(0x01)
                .Word(0).Byte(0).Zero(CmdHuapai.CMD_HuCardItem.Size).ToArray());
            // The 藏 card draw brings 0x06 and ends with DWord 8, which the next play echoes.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_SEND_CANGCARD, new GameServer.Writer().Byte(1).Byte(0x06).Byte(0).Word(0).DWord(8).ToArray());
            Assert.True(RunUntil(() => CardPath(0x06) != null, 5));
        }

        [Fact]
        public void ACardDraggedOffTheHandIsPlayedAndLandsInTheDiscardsButACangCardIsNot()
        {
            PlayAfterCang();
            // The drawn card sits in column CardGroup_9.
            Assert.Equal("CardGroup_9", CardPath(0x06).Split('/')[0]);
            Assert.NotNull(GameObject.Find("TimeFlash/Flash0"));   // my turn shows at my place
            // Dragging one of the 藏 0x01 cards off the hand is refused with a tooltip, and no play
            // is sent.
            Do("drag " + CardPath(0x01));
            Assert.True(RunUntil(() => Label("GameTable/ui_Tooltip") == "藏过的牌不能打出", 5));
            Assert.Equal(0, Count(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OUT_CARD));

            Do("drag " + CardPath(0x24));
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OUT_CARD) != null, 5));
            // The play sends the card and the 8 from the 藏 draw.
            Assert.Equal(new byte[] { 0x24, 8, 0, 0, 0 }, SentBody(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OUT_CARD));
            // The server's echo of chair 0's play moves 0x24 from the hand into OutCardArea0.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OUT_CARD, new GameServer.Writer().Word(0).Byte(0x24).DWord(9).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("OutCardArea0/OutCard(Clone)") != null, 5));
            Assert.Equal(0x24, GameObject.Find("OutCardArea0/OutCard(Clone)").GetComponent<OutCard>().Card.Value);
            Assert.Null(CardPath(0x24));
            // the next player's discard, in his own area (seat 1 is the third place from mine)
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OUT_CARD, new GameServer.Writer().Word(1).Byte(0x05).DWord(10).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("OutCardArea2/OutCard(Clone)") != null, 5));

            // the hand check the play asked (400/5): the server's hand (400/105) agrees, then it does not: the scene is asked again
            Assert.Equal(1, Count(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_GET_USER_CARD));
            // held is the hand after the play: the four 0x01, 0x02, 0x13 and 0x25, with the drawn
            // 0x06 in place of 0x24; it is sent after its count 8, padded to 36 bytes.
            byte[] held = { 0x01, 0x01, 0x01, 0x01, 0x02, 0x13, 0x25, 0x06 };
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_USER_CARD, new GameServer.Writer().Byte(8).Bytes(held, 36).ToArray());
            // A second of waiting shows that a matching hand leaves SUB_GF_INFO at the single send
            // made on entering.
            Run(1);
            Assert.Equal(1, Count(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_INFO));
            // Changing one card, 0x06 to 0x07, makes the hands differ, and the client asks for the
            // scene a second time.
            held[7] = 0x07;
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_USER_CARD, new GameServer.Writer().Byte(8).Bytes(held, 36).ToArray());
            Assert.True(RunUntil(() => Count(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_INFO) == 2, 5));
        }

        [Fact]
        public void AClaimOnADiscardSendsTheOperationAndTheResultLaysTheMeldAWinOpensTheHuPanel()
        {
            PlayAfterCang();
            // seat 1 plays 五 (0x25); the server offers me 对 on it
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OUT_CARD, new GameServer.Writer().Word(1).Byte(0x25).DWord(10).ToArray());
            // The 对 offer on 0x25 ends with DWord 11, which the claim reply carries.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OPERATE_NOTIFY, new GameServer.Writer().Word(1).Byte(GameLogic.WIK_DUI).Byte(0x25)
                .Zero(CmdHuapai.CMD_HuCardItem.Size).DWord(11).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("OperatePanel/Grid/OperateCardGroup(Clone)") != null, 5));
            Assert.Equal("op_icon_dui", GameObject.Find("OperateCardGroup(Clone)/OperateIcon").GetComponent<UISprite>().spriteName);
            Run(0.3);
            Do("click OperatePanel/Grid/OperateCardGroup(Clone)");
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OPERATE_CARD) != null, 5));
            // The 对 reply is the action, the card 0x25 and 11 as a little-endian DWord.
            Assert.Equal(new byte[] { (byte)GameLogic.WIK_DUI, 0x25, 11, 0, 0, 0 }, SentBody(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OPERATE_CARD));

            // The result for chair 0 on chair 1's card lays the meld in OperateArea0 and takes
            // 0x25 out of OutCardArea2, where chair 1's discard showed.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OPERATE_RESULT, new GameServer.Writer().Word(0).Word(1).Byte(GameLogic.WIK_DUI).Byte(0x25)
                .Byte(0).Word(0).Byte(0).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("OperateArea0/OperateAreaCards(Clone)") != null, 5));
            Assert.Equal(0x25, GameObject.Find("OperateArea0/OperateAreaCards(Clone)").GetComponent<OperateAreaCardsView>().Value);
            Assert.Null(GameObject.Find("OutCardArea2/OutCard(Clone)"));

            // a win on the next discard: the hu panel, and its OK sends 胡
            // the winning hand: the 对 laid, a 四藏 of 一, a 七 run and 压口 四 五; 30 points, no gold card
            byte[] kinds = { (byte)GameLogic.WIK_DUI, (byte)GameLogic.WIK_SI_CANG, 0x40, 0x40, 0x40, 0x40, 0x40, 0x40 };
            // The kinds and centres fill eight slots, and centres past the third are 255.
            byte[] centers = { 14, 0, 2, 255, 255, 255, 255, 255 };
            // The win offer carries card 0x13, and the Byte 30 near its end is what UI_HuNum
            // shows.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_OPERATE_NOTIFY, new GameServer.Writer().Word(1).Byte(GameLogic.WIK_CHI_HU).Byte(0x13)
                .Byte(3).Byte(4).Bytes(kinds, 8).Bytes(centers, 8).Zero(8).Byte(30).Byte(3).Byte(255).DWord(12).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("HuOperatePanel/UI_BtnOK") != null, 5));
            Assert.Equal("30", Label("HuOperatePanel/UI_HuNum"));
            Assert.NotNull(GameObject.Find("HuOperatePanel/UI_NoGoldCard"));
            // the laid 对, the 藏 and the run, then the 压口
            Assert.Equal(4, GameObject.Find("HuOperatePanel/UI_Grid").transform.childCount);
            Run(0.3);
            Do("click HuOperatePanel/UI_BtnOK");
            // The 胡 reply reuses SUB_C_OPERATE_CARD; the check passes only once the body SentBody
            // returns starts with WIK_CHI_HU instead of the earlier WIK_DUI.
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OPERATE_CARD)[0] == GameLogic.WIK_CHI_HU, 5));
        }

        [Fact]
        public void ACardDroppedOnAnotherColumnMovesThereAndIsNotPlayed()
        {
            EnterTable();
            // A deal with no action and only four cards.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_GAME_STARTCANG, StartCang(0, 0x02, 0x13, 0x24, 0x25));
            Assert.True(RunUntil(() => CardPath(0x25) != null, 5));
            // CardGroup_7 starts empty, so after the drop 0x25 is its first card; dropping on a
            // column moves the card and sends no play.
            Assert.Equal(0, GameObject.Find("CardGroup_7").transform.childCount);
            Do("drag " + CardPath(0x25) + " CardGroup_7");
            Run(0.3);
            Assert.Equal("CardGroup_7/Card(Clone)[0]", CardPath(0x25));
            Assert.Equal(0, Count(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_C_OUT_CARD));
        }

        [Fact]
        public void ALostConnectionShowsTheMaskAndReconnectsToTheSeatAndATimeoutReturnsToMain()
        {
            EnterTable();
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_OPTION, new byte[5]);
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_SCENE, new byte[10]);
            // the heartbeat goes out and is answered: no reconnect
            Run(12);
            // Over 12 seconds at least three heartbeats go out, all answered, with one user-id
            // logon and no mask.
            Assert.True(Count(CmdGame.MDM_GR_LOGON, CmdGame.SUB_GR_DETECT_SOCKET) >= 3);
            Assert.Equal(1, Count(CmdGame.MDM_GR_LOGON, CmdGame.SUB_GR_LOGON_USERID));
            Assert.Null(GameObject.Find("UI Root/GameMask"));
            // a failed connect to the login server leaves the game's heartbeat going
            int beats = Count(CmdGame.MDM_GR_LOGON, CmdGame.SUB_GR_DETECT_SOCKET);
            // A connect failure reported for the login-server socket; the game heartbeat count
            // must still grow within 8 seconds.
            DFMessageEvent.Instance.SendMessage("Socket_Event_OnConnect_Fail", SocketCode.LoginSever);
            Assert.True(RunUntil(() => Count(CmdGame.MDM_GR_LOGON, CmdGame.SUB_GR_DETECT_SOCKET) > beats, 8));

            // Closing the server side leads to a second user-id logon within 15 seconds, with
            // GameMask shown.
            GameServer.Server.Close();
            Assert.True(RunUntil(() => Count(CmdGame.MDM_GR_LOGON, CmdGame.SUB_GR_LOGON_USERID) == 2, 15));
            Assert.NotNull(GameObject.Find("UI Root/GameMask"));
            // logged on again at its seat: the scene is asked again
            Assert.True(RunUntil(() => Count(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_INFO) == 2, 5));
            // no scene comes: the whole reconnect times out, and its OK returns to Main
            Assert.True(RunUntil(() => (Label("MessageBox(Clone)/Msg") ?? "").StartsWith("连接超时"), 40));
            // The timeout box's OK leaves Game for Main.
            Do("click MessageBox(Clone)/BtnOK");
            Assert.True(RunUntil(() => Application.loadedLevelName == "Main", 5));
        }

        [Fact]
        public void FlsTheBankerCutsForTheGoldCardThenTheDealIsDrawnTheCangNoticeOffersCangAndADiscardLands()
        {
            // The second lobby button; Global.CurGameType must then be FLS.
            EnterTable("GameList/GameButtonItem(Clone)[1]");   // 上大人: 福禄寿
            Assert.Equal(GameType.FLS, Global.CurGameType);
            // 翻精 (400/110): I am the banker, I cut; the card turned is 三 (0x13)
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdFls.SUB_S_GAME_START_FANJING, new GameServer.Writer().Word(0).Word(0).Byte(0x13).ToArray());
            // The 翻精 message for chair 0 with card 0x13 gives the user the cut button.
            Assert.True(RunUntil(() => GameObject.Find("SDRFanJingAnim(Clone)/btn_QieCard") != null, 5));
            Run(0.3);
            Do("click SDRFanJingAnim(Clone)/btn_QieCard");
            // The cut goes out as SUB_C_FANJING, the animation closes, and the turned 0x13 shows
            // as the f_San sprite.
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_GAME, CmdFls.SUB_C_FANJING) != null, 5));
            Assert.Null(GameObject.Find("SDRFanJingAnim(Clone)"));
            Assert.Equal("f_San", GameObject.Find("GameInfoPanel/FLSGoldCardValue").GetComponent<UISprite>().spriteName);

            // the deal (400/100), then a card played off the hand and the server's 400/103
            byte[] hand = { 0x01, 0x01, 0x01, 0x01, 0x11, 0x12, 0x13, 0x21, 0x22, 0x23 };
            // The FLS deal has the same shape as StartCang's but with 20 card bytes, here ten
            // dealt cards; its trailing 7 is echoed by both the 藏 reply and the play below, as no
            // later message carries a new number.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdFls.SUB_S_GAME_STARTCANG, new GameServer.Writer().Zero(8).Word(0).Byte(0).Word(0).Bytes(hand, 20)
                .Zero(CmdFls.tagHuCardItem.Size).DWord(7).ToArray());
            Assert.True(RunUntil(() => CardPath(0x23) != null, 5));
            Assert.Equal(10, HandCards());
            // the 藏 notice (400/108): the four 空 can be 藏 (开卯), and the choice sends the 藏
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdFls.SUB_S_CANG_NOTIFY, new GameServer.Writer().Word(0).Byte(GameLogic.FWIK_CANG)
                .Zero(CmdFls.tagHuCardItem.Size).DWord(7).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("OperatePanel/Grid/OperateCardGroup(Clone)") != null, 5));
            // FWIK_CANG is offered with the op_icon_kaimao icon.
            Assert.Equal("op_icon_kaimao", GameObject.Find("OperateCardGroup(Clone)/OperateIcon").GetComponent<UISprite>().spriteName);
            Run(0.3);
            Do("click OperatePanel/Grid/OperateCardGroup(Clone)");
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_GAME, CmdFls.SUB_C_CANG_CARD) != null, 5));
            Assert.Equal(new byte[] { (byte)GameLogic.FWIK_CANG, 0x01, 7, 0, 0, 0 }, SentBody(CmdFrame.MDM_GF_GAME, CmdFls.SUB_C_CANG_CARD));
            Do("drag " + CardPath(0x23));
            Assert.True(RunUntil(() => SentBody(CmdFrame.MDM_GF_GAME, CmdFls.SUB_C_OUT_CARD) != null, 5));
            // The play sends the card 0x23 and the 7 still current.
            Assert.Equal(new byte[] { 0x23, 7, 0, 0, 0 }, SentBody(CmdFrame.MDM_GF_GAME, CmdFls.SUB_C_OUT_CARD));
            // Echoing chair 0's play lands 0x23 in OutCardArea0 and removes it from the hand.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdFls.SUB_S_OUT_CARD, new GameServer.Writer().Word(0).Byte(0x23).DWord(8).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("OutCardArea0/OutCard(Clone)") != null, 5));
            Assert.Null(CardPath(0x23));
        }

        [Fact]
        public void HaiDiShowsAtTheSeatThatTookTheLastCard()
        {
            EnterTable();
            // Chair 1's 海底 shows at UserLoc2, the place chair 1 takes when the user sits at chair
            // 0.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_HAIDI_NOTIFY, new GameServer.Writer().Word(1).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("AnimPort/UserLoc2/HaiDiHuAnim(Clone)") != null, 5));
        }

        [Fact]
        public void FlsAWinMidRoundShowsEachScoreAtItsSeat()
        {
            EnterTable("GameList/GameButtonItem(Clone)[1]");
            // 400/113: seat 1 won 6 from the two others; the round goes on
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdFls.SUB_S_HU_RESULT_NOTIFY, new GameServer.Writer().Byte(0).Byte(0x13).Word(0)
                .Long(-3).Long(6).Long(-3).DWord(0).Long(0).Zero(3 + 78).Word(1).Byte(0).Word(1).Zero(CmdFls.tagHuCardItem.Size + 96).Word(0).DWord(0)
                .Zero(CmdFls.tagHuCardItem.Size + 1 + 24 + 12 + 3 * CmdFls.tagHuCardItem.Size + 3 + 3 + 36 + 72).ToArray());
            // The per-chair Longs -3, 6, -3 show at each chair's place, chair 1's +6 at UserLoc2
            // and chair 0's -3 at UserLoc0, and the trailing zeros fill out the message; the items
            // are gone 3 seconds later.
            Assert.True(RunUntil(() => GameObject.Find("AnimPort/UserLoc2/sdzHuItem(Clone)") != null, 5));
            Assert.Equal("+6", Label("AnimPort/UserLoc2/sdzHuItem(Clone)/lb_Score"));
            Assert.Equal("-3", Label("AnimPort/UserLoc0/sdzHuItem(Clone)/lb_Score"));
            Run(3);
            Assert.Null(GameObject.Find("AnimPort/UserLoc2/sdzHuItem(Clone)"));
        }

        [Fact]
        public void ShareInvitesWithTheRoomNumberTheRulesAndTheClubsName()
        {
            EnterTable();
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_SHARE_SERVER_ID, new GameServer.Writer().DWord(110502).ToArray());
            // the room number (404/201) asks which club the table is of (121/8); the answer names it
            Assert.True(RunUntil(() => SentBody(CmdClub.MDM_GP_CLUB, CmdClub.SUB_GP_CLUB_TABLE_DETAIL) != null, 5));
            GameServer.Server.Send(CmdClub.MDM_GP_CLUB, CmdClub.SUB_GP_CLUB_TABLE_DETAIL, Club(7, "五精之家", 100001, 1, "", 3));
            // Both the room id and the club id from the 五精之家 answer, club 7, must be stored before
            // sharing, since the share text carries both.
            Assert.True(RunUntil(() => BaoFangManager.m_RoomID == 110502 && GameInfoPanelManager.Instance.m_ClubID == 7, 5));
            Do("click GameTable/m_BtnShare");
            // Wechat.LastShare holds the text the share button produced.
            Assert.Contains("来这玩花牌 房号110502", Wechat.LastShare);
            Assert.Contains("| 【俱乐部:五精之家】【房号:110502】【五精】", Wechat.LastShare);
        }

        [Fact]
        public void TheHostsDismissIsAskedThenTheVoteCountsDownMarksEachAnswerAndCloses()
        {
            EnterTable();
            PlayersEnter();
            // The host at chair 0 asks with SUB_C_APPLY_DISMISSION_GAME; DismissAsked(0) names
            // chair 0 as asker, so the panel shows tester and no agree button.
            Do("click GameTable/m_BtnDismiss");
            Assert.True(RunUntil(() => SentBody(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_C_APPLY_DISMISSION_GAME) != null, 5));
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_APPLY_DISMISSION, DismissAsked(0));
            Assert.True(RunUntil(() => Label("DismissionGame(Clone)/UI_ApplyUser") == "玩家tester申请解散房间", 5));
            // The other chairs wait in order: UI_OtherUser0 is chair 1's 100101 and UI_OtherUser1
            // is chair 2's 100102.
            Assert.Equal("玩家100101等待选择", Label("DismissionGame(Clone)/UI_OtherUser0"));
            Assert.Null(GameObject.Find("DismissionGame(Clone)/UI_BtnAgree"));   // the applicant does not vote
            Run(1.05);
            Assert.Equal("1:59", Label("DismissionGame(Clone)/UI_Timer"));
            // Chair 2 answers 1, shown as agreement on its line.
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_APPLY_DISMISSION_REPLY, new GameServer.Writer().Word(2).Byte(1).ToArray());
            Assert.True(RunUntil(() => Label("DismissionGame(Clone)/UI_OtherUser1") == "玩家100102同意解散房间", 5));
            // Result 1 shows UI_Exit and stops the timer at 00:00.
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_APPLY_DISMISSION_RESULT, new byte[] { 1 });
            Assert.True(RunUntil(() => GameObject.Find("DismissionGame(Clone)/UI_Exit") != null, 5));
            Assert.Equal("00:00", Label("DismissionGame(Clone)/UI_Timer"));
            Run(0.3);
            Do("click DismissionGame(Clone)/UI_Exit");
            Assert.True(RunUntil(() => GameObject.Find("DismissionGame(Clone)") == null, 5));
        }

        [Fact]
        public void AGuestsDismissInRoundOneStandsUpAndARefusedVoteCloses()
        {
            // Sitting at chair 1 puts 100101 at chair 0 and 100102 at chair 2 once PlayersEnter
            // runs.
            EnterTable(null, 1);
            PlayersEnter();
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_ROUND_DATA, new GameServer.Writer().DWord(110502).Byte(9).Byte(1).DWord(0).Byte(0)
                .Zero(40).DWord(2).DWord(1).DWord(1).DWord(3).DWord(1).DWord(1).ToArray());
            // Round data with the current round 1; in that round the guest's dismiss sends a
            // stand-up request and no dismiss application.
            Assert.True(RunUntil(() => BaoFangManager.m_CurRound == 1, 5));
            Do("click GameTable/m_BtnDismiss");
            Assert.True(RunUntil(() => Count(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STANDUP_REQ) == 1, 5));
            Assert.Equal(0, Count(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_C_APPLY_DISMISSION_GAME));
            // the host asks; I refuse
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_APPLY_DISMISSION, DismissAsked(0));
            // DismissAsked(0) now names the player at chair 0, so this client gets a vote.
            Assert.True(RunUntil(() => GameObject.Find("DismissionGame(Clone)/UI_Refuse") != null, 5));
            Run(0.3);
            Do("click DismissionGame(Clone)/UI_Refuse");
            Assert.True(RunUntil(() => SentBody(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_C_APPLY_DISMISSION_RESULT) != null, 5));
            // Refusing sends the single byte 0, and the server's result 0 closes the panel.
            Assert.Equal(new byte[] { 0 }, SentBody(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_C_APPLY_DISMISSION_RESULT));
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_APPLY_DISMISSION_RESULT, new byte[] { 0 });
            Assert.True(RunUntil(() => GameObject.Find("DismissionGame(Clone)") == null, 5));
        }

        [Fact]
        public void TheRoundResultShowsEachScoreShareSendsTheScreenshotAndContinueReadies()
        {
            EnterTable();
            PlayersEnter();
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_GAME_STARTCANG, StartCang(0, 0x02, 0x13, 0x24, 0x25));
            Assert.True(RunUntil(() => CardPath(0x25) != null, 5));
            // seat 1 wins 30 on my 五 (0x05): 12 to him, 6 from each other
            byte[] counts = { 2, 3, 2 }, cards = new byte[108];
            // Hands are 36 bytes per chair, filled up to the counts 2, 3, 2: bytes 0-1 for chair
            // 0, 36-38 for chair 1 and 72-73 for chair 2.
            cards[0] = 0x02; cards[1] = 0x13; cards[36] = 0x03; cards[37] = 0x03; cards[38] = 0x03; cards[72] = 0x24; cards[73] = 0x25;
            byte[] kinds = { 0x40, 0x40, 0x40, 0x40, 0x40, 0x40, 0x40, 0x40 }, centers = { 2, 255, 255, 255, 255, 255, 255, 255 };
            // Chair scores -6, 12, -6 follow the taken card 0x05 and chair word 0, and the Int 30
            // is the 胡数 on the panel.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdHuapai.SUB_S_GAME_END, new GameServer.Writer().Byte(0x05).Word(0).Long(-6).Long(12).Long(-6)
                .Bytes(counts, 3).Bytes(cards, 108).Byte(255).Long(0).Word(1).Byte(0).Word(1).Int(30).Zero(5)
                .Byte(3).Byte(4).Bytes(kinds, 8).Bytes(centers, 8).Zero(8).Byte(30).Byte(3).Byte(255).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("GameEndPanel/Player1/WinTag") != null, 5));
            Assert.Equal("分数：12", Label("GameEndPanel/Player1/Score"));
            Assert.Equal("胡数：30", Label("GameEndPanel/Player1/Hu"));
            Assert.Equal("坡数：3", Label("GameEndPanel/Player1/Po"));
            Assert.Equal("分数：-6", Label("GameEndPanel/Player0/Score"));
            // Player0, the chair whose 0x05 was taken, gets the gameend_pao_tag sprite.
            Assert.Equal("gameend_pao_tag", GameObject.Find("GameEndPanel/Player0/WinTag").GetComponent<UISprite>().spriteName);
            // End-panel rows are indexed by chair: Player1 is chair 1's 100101 with its 12.
            Assert.Equal("100101", Label("GameEndPanel/Player1/UserName"));
            Run(0.3);
            Do("click GameEndPanel/btn_Share");
            // Share sends a screenshot, and continue sends one ready, closes the panel and clears
            // the hand.
            Assert.True(RunUntil(() => (Wechat.LastShare ?? "").Contains("Screenshot.png"), 5));
            Do("click GameEndPanel/btn_Start");
            Assert.True(RunUntil(() => Count(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_READY) == 1, 5));
            Assert.Null(GameObject.Find("GameEndPanel"));
            Assert.Null(CardPath(0x25));
        }

        [Fact]
        public void TheLastRoundsTotalsListEachPlayerAndExitReturnsToMain()
        {
            EnterTable();
            PlayersEnter();
            // round 9 of 9, then the match's totals (404/206)
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_ROUND_DATA, new GameServer.Writer().DWord(110502).Byte(9).Byte(9).DWord(0).Byte(0)
                .Zero(40).DWord(2).DWord(1).DWord(1).DWord(3).DWord(1).DWord(1).ToArray());
            // Totals: per-chair Longs -6, 15, -9, 48 zero bytes, DWord 2, the three user ids, then
            // three names of 32 bytes each.
            GameServer.Writer totals = new GameServer.Writer().Long(-6).Long(15).Long(-9).Zero(4 * 3 * 4).DWord(2).DWord(100001).DWord(100101).DWord(100102);
            foreach (string name in new[] { "tester", "好友100101", "100102" }) totals.Str(name, 32);
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_ALL_GAME_ROUNDS_END, totals.ToArray());
            Assert.True(RunUntil(() => UnityPlayer.Player.Find("AllGameRoundEndPrefabs(Clone)/grid/sdzAllGameEndItem(Clone)[2]") != null, 5));
            Assert.Equal("-6", Label("grid/sdzAllGameEndItem(Clone)[0]/lb_FScore"));
            Assert.NotNull(UnityPlayer.Player.Find("grid/sdzAllGameEndItem(Clone)[0]/ui_Host"));
            Assert.Equal("好友100101", Label("grid/sdzAllGameEndItem(Clone)[1]/lb_Name"));
            // Positive totals get a plus sign, and only the largest, chair 1's 15, gets ui_WinTag;
            // row 0 carries ui_Host.
            Assert.Equal("+15", Label("grid/sdzAllGameEndItem(Clone)[1]/lb_ZScore"));
            Assert.NotNull(UnityPlayer.Player.Find("grid/sdzAllGameEndItem(Clone)[1]/ui_WinTag"));   // the big winner
            Assert.Null(UnityPlayer.Player.Find("grid/sdzAllGameEndItem(Clone)[2]/ui_WinTag"));
            Run(0.3);
            Do("click AllGameRoundEndPrefabs(Clone)/btn_Exit");
            // Exit from the totals leaves Game for Main.
            Assert.True(RunUntil(() => Application.loadedLevelName == "Main", 5));
        }

        /// <summary>The text of the last chat the client sent (401/200's CMD_GR_UserChat).</summary>
        string SentChat()
        {
            byte[] body = SentBody(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_CHAT);
            // Skips the 14 header bytes that Chat writes as a Word and three DWords (2 + 4 + 4 +
            // 4) and decodes the rest with the platform encoding; null before any chat is sent.
            return body == null ? null : Utility.GetPlatfromEncodingString(body.Skip(14).ToArray());
        }

        static byte[] Chat(uint from, string text)
        {
            // The length word is text.Length in chars, and Str writes the text into 128 bytes.
            return new GameServer.Writer().Word(text.Length).DWord(0).DWord(from).DWord(0).Str(text, 128).ToArray();
        }

        [Fact]
        public void ChatSendsPhrasesTextAndEmotesAndShowsWhatOthersSay()
        {
            EnterTable();
            PlayersEnter();
            Do("click GameInfoPanel/m_BtnChat");
            Run(0.3);
            // Phrase item 1 goes out as {1}, and the panel closes after sending.
            Do("click GameChatPanel(Clone)/TexPanel/grid/ChatItem(Clone)[1]");
            Assert.True(RunUntil(() => SentChat() == "{1}", 5));
            Assert.Null(GameObject.Find("GameChatPanel(Clone)"));
            Do("click GameInfoPanel/m_BtnChat");
            Run(0.3);
            // The typed line break must reach the server as a space.
            Do("type GameChatPanel(Clone)/TexPanel/input 大家好\n快点");
            Do("click GameChatPanel(Clone)/TexPanel/btn_Send");
            Assert.True(RunUntil(() => SentChat() == "大家好 快点", 5));   // a line break goes as a space
            Do("click GameInfoPanel/m_BtnChat");
            Run(0.3);
            Do("click GameChatPanel(Clone)/btn_Spr");
            Do("click GameChatPanel(Clone)/SprPanel/btn_3");
            // Emote button 3 goes out as {13}, and below, a received {15} shows Emotion5.
            Assert.True(RunUntil(() => SentChat() == "{13}", 5));

            // 100101 (seat 1, the third place from mine) says a phrase, sends an emote, leaves and comes back
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_CHAT, Chat(100101, "{2}"));
            // {2} from 100101 shows easychat_male[2] in a bubble at UserLoc2, his place.
            Assert.True(RunUntil(() => Label("AnimPort/UserLoc2/ChatBubble(Clone)/Label") == GameChatPanelManager.easychat_male[2], 5));
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_CHAT, Chat(100101, "{15}"));
            Assert.True(RunUntil(() => GameObject.Find("AnimPort/UserLoc2/Emotion5(Clone)") != null, 5));
            // Player2's head is absent here; {6} brings it back and {7} removes it again.
            Assert.Null(GameObject.Find("Players/Player2/m_HeadObject"));
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_CHAT, Chat(100101, "{6}"));
            Assert.True(RunUntil(() => GameObject.Find("Players/Player2/m_HeadObject") != null, 5));
            GameServer.Server.Send(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_CHAT, Chat(100101, "{7}"));
            Assert.True(RunUntil(() => GameObject.Find("Players/Player2/m_HeadObject") == null, 5));
            // After 3.5 seconds the bubble is gone.
            Run(3.5);
            Assert.Null(GameObject.Find("AnimPort/UserLoc2/ChatBubble(Clone)"));
        }

        [Fact]
        public void AHeadShowsItsPlayerTheSameIpWarnsAndTheFirstRoundShowsTheDistances()
        {
            EnterTable();
            PlayersEnter();
            Run(0.3);
            Do("click Players/Player2/m_HeadImg");
            // Clicking the head at place 2 opens that player's info at UserLoc2 with his id and
            // IP.
            Assert.True(RunUntil(() => Label("AnimPort/UserLoc2/UserInfoPanel(Clone)/lb_ID") == "ID:100101", 5));
            Assert.Equal("IP:127.0.0.1", Label("AnimPort/UserLoc2/UserInfoPanel(Clone)/lb_IP"));

            // the two others on one IP (404/209): 继续 closes the warning, 解散 asks to dismiss
            byte[] ips = new GameServer.Writer().DWord(0x0100007F).DWord(0x0200000A).DWord(0x0200000A).ToArray();
            // One DWord per chair; the last two are equal, so the warning names 100101 and 100102.
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_SEND_USER_IPS, ips);
            Assert.True(RunUntil(() => Label("ShowUserIP(Clone)/UI_Content") == "玩家100101、100102在同一IP下，是否继续游戏？", 5));
            Run(0.3);
            // 继续 closes the box, the same message brings it back, and 解散 then sends a dismiss
            // application.
            Do("click ShowUserIP(Clone)/UI_BtnGoon");
            Assert.True(RunUntil(() => GameObject.Find("ShowUserIP(Clone)") == null, 5));
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_SEND_USER_IPS, ips);
            Assert.True(RunUntil(() => GameObject.Find("ShowUserIP(Clone)") != null, 5));
            Run(0.3);
            Do("click ShowUserIP(Clone)/UI_BtnDismiss");
            Assert.True(RunUntil(() => SentBody(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_C_APPLY_DISMISSION_GAME) != null, 5));

            // the places (404/202) in the first round: me and seat 1 about a kilometre apart, seat 2 unknown
            GameServer.Writer places = new GameServer.Writer();
            // Two floats per chair as raw BitConverter bytes; chair 0 and chair 1 differ only by
            // 0.01 in their first value, and chair 2 sends zeros.
            foreach (float f in new[] { 114.30f, 30.60f, 114.31f, 30.60f, 0f, 0f }) places.Bytes(BitConverter.GetBytes(f), 4);
            GameServer.Server.Send(CmdBaofang.MDM_GF_INVITE, CmdBaofang.SUB_S_PLAYER_POSITION, places.ToArray());
            Assert.True(RunUntil(() => (Label("UserLocationView(Clone)/User2To0Length") ?? "").EndsWith("公里"), 5));
            // The chair 0 to chair 1 distance shows as User2To0Length, since chair 1 sits at place
            // 2; User0To1Length, the pair with chair 2's zero place, reads ?.
            Assert.StartsWith("0.95", Label("UserLocationView(Clone)/User2To0Length"));
            Assert.Equal("?", Label("UserLocationView(Clone)/User0To1Length"));
        }

        [Fact]
        public void FlsTheRoundResultShowsTheWinAndTheScoresAndContinueReadies()
        {
            EnterTable("GameList/GameButtonItem(Clone)[1]");
            PlayersEnter();
            byte[] hand = { 0x01, 0x02, 0x03, 0x11, 0x12 };
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdFls.SUB_S_GAME_STARTCANG, new GameServer.Writer().Zero(8).Word(0).Byte(0).Word(0).Bytes(hand, 20)
                .Zero(CmdFls.tagHuCardItem.Size).DWord(7).ToArray());
            Assert.True(RunUntil(() => CardPath(0x12) != null, 5));
            // seat 1 wins 屁胡 on my 三 (0x13): 12 to him, 6 from each other
            byte[] counts = { 5, 3, 2 }, cards = new byte[78], accounts = new byte[96];
            // Hands are 26 bytes per chair for counts 5, 3, 2: bytes 0-4, 26-28 and 52-53; names
            // go into accounts as GBK bytes in 32-byte slots, six bytes each.
            Array.Copy(hand, cards, 5); cards[26] = 0x21; cards[27] = 0x22; cards[28] = 0x23; cards[52] = 0x04; cards[53] = 0x05;
            for (int i = 0; i < 3; i++) Array.Copy(Utility.UTF8ToGBKBytes(new[] { "tester", "100101", "100102" }[i]), 0, accounts, 32 * i, 6);
            // The Word 24 in this item is what shows as 胡数:24.
            byte[] hu = new GameServer.Writer().Bytes(new byte[] { 0x12, 0, 0, 0, 0, 0 }, 6).Bytes(new byte[] { 0x08, 0, 0, 0, 0, 0 }, 6).Zero(2).Word(24).Byte(3).Byte(0).ToArray();
            // Scores -6, 12, -6 by chair after chair 0's 0x13 is taken; Player0 gets the diaopao
            // sprite, and Player1, chair 1, the win and the 句 labels.
            GameServer.Server.Send(CmdFrame.MDM_GF_GAME, CmdFls.SUB_S_GAME_END, new GameServer.Writer().Byte(0).Byte(0x13).Word(0).Long(-6).Long(12).Long(-6)
                .DWord(1).Long(0).Bytes(counts, 3).Bytes(cards, 78).Word(1).Byte(0).Word(1).Bytes(hu, hu.Length).Bytes(accounts, 96).Word(0xFFFF).DWord(0)
                .Zero(CmdFls.tagHuCardItem.Size + 1 + 24 + 12 + 3 * CmdFls.tagHuCardItem.Size + 3).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("GameEndView/Player1/HuCard") != null, 5));
            Assert.Equal("分数:12", Label("GameEndView/Player1/ui_Score"));
            Assert.Equal("分数:-6", Label("GameEndView/Player0/ui_Score"));
            Assert.Equal("胡数:24", Label("GameEndView/Player1/ui_HuCount"));
            Assert.Contains("屁胡", Label("GameEndView/Player1/ui_HuKind"));
            Assert.Equal("diaopao", GameObject.Find("GameEndView/Player0/ui_Tag").GetComponent<UISprite>().spriteName);
            Assert.Equal("100101", Label("GameEndView/Player1/ui_name"));
            // his 句 labelled on each of its three cards
            for (int i = 0; i < 3; i++)
                Assert.Equal("句", Label("GameEndView/Player1/OperateCardGrid/HuWareaItem(Clone)[0]/Card" + i + "/Sprite/Label"));
            Run(0.3);
            // Continue sends one ready and closes GameEndView.
            Do("click GameEndView/btn_Start");
            Assert.True(RunUntil(() => Count(CmdFrame.MDM_GF_FRAME, CmdFrame.SUB_GF_USER_READY) == 1, 5));
            Assert.Null(GameObject.Find("GameEndView"));
        }
    }
}
