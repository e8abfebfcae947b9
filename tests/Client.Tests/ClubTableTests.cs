using System;
using System.Text;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class ClubTableTests : PlayerTest
    {
        /// <summary>A tagClubTable of 121/2 with the given players seated.</summary>
        static byte[] Table(uint room, byte round, byte pay, params uint[] players)
        {
            // A row starts with a zero byte, the room and two words; 16 seats follow, each an id,
            // a 32-byte GBK (code page 936) name and 152 zero bytes.
            GameServer.Writer w = new GameServer.Writer().Byte(0).DWord(room).Word(3).Word(33311);
            for (int i = 0; i < 16; i++)
            {
                // Seats past the given players get id 0 and an empty name, so the name bytes are
                // all padding.
                uint id = i < players.Length ? players[i] : 0;
                w.DWord(id).Bytes(Encoding.GetEncoding(936).GetBytes(id == 0 ? "" : "玩家" + id), 32).Zero(152);
            }
            // After the seats come the round played, the rounds (9), a zero byte, the pay type and
            // 40 zero bytes, then a rule count of 6 followed by exactly six rule dwords.
            return w.Byte(round).Byte(9).Byte(0).Byte(pay).Zero(40).Int(6).DWord(2).DWord(1).DWord(1).DWord(3).DWord(1).DWord(1).ToArray();
        }

        void EnterTables()
        {
            // a club of three tables, nine rounds, scoring by 胡 and base score 3
            PickWuJing(Club(7001, "五精之家", 100009, 1, "五精之家", tables: 3, rounds: 9, baseScore: 3));
            Do("click ChooseType/TopList/TopItem(Clone)/btn_Join");
            // Entering the club's tables asks 121/2 once straight away; the count only grows
            // later, through the poll or the refresh button.
            Assert.True(RunUntil(() => Count(121, 2) == 1, 5));
            Assert.Equal("五精之家", Label("ClubTablePlzza(Clone)/lb_Title"));
        }

        void SendTables()
        {
            // The assertions below show pay 1 as 群主 and pay 2 as AA.
            GameServer.Server.Send(121, 2, Table(110502, 4, 1, 100002, 100003, 100004));   // a full table
            GameServer.Server.Send(121, 2, Table(110602, 2, 2, 100005));
            // An empty 121/5 follows the rows, and the grid is checked only after it.
            GameServer.Server.Send(121, 5, new byte[0]);
        }

        const string Grid = "ClubTablePlzza(Clone)/Tables/Grid/";

        [Fact]
        public void TableLobbyAsksEverySevenSecondsAndShowsFreeTablesFirst()
        {
            EnterTables();
            Assert.Equal(3, GameObject.Find("ClubTablePlzza(Clone)/Tables/Grid").transform.childCount);
            GameServer.Server.Send(121, 2, Table(0, 0, 1));   // a table without a room yet: skipped, the others keep their places
            SendTables();
            // The table with one player lands in place 0 and the full table in place 1, the
            // reverse of the order they were sent.
            Assert.True(RunUntil(() => Label(Grid + "ClubTableItem333(Clone)[0]/lb_TableID") == "房号:[FFF2A8FF]110602[-]", 5));
            Assert.Equal("2 / 9", Label(Grid + "ClubTableItem333(Clone)[0]/lb_RoundDes"));
            Assert.Equal("玩家100005", Label(Grid + "ClubTableItem333(Clone)[0]/Player0/m_PlayerName"));
            Assert.Equal("计分:[FFF2A8FF]胡计分[-]", Label(Grid + "ClubTableItem333(Clone)[0]/Rules/lb_Score"));
            Assert.Equal("支付:[FFF2A8FF]AA[-]", Label(Grid + "ClubTableItem333(Clone)[0]/Rules/lb_Pay"));
            Assert.Equal("房号:[FFF2A8FF]110502[-]", Label(Grid + "ClubTableItem333(Clone)[1]/lb_TableID"));
            Assert.Equal("支付:[FFF2A8FF]群主[-]", Label(Grid + "ClubTableItem333(Clone)[1]/Rules/lb_Pay"));
            Assert.Equal("", Label(Grid + "ClubTableItem333(Clone)[2]/lb_TableID"));     // no third table: an empty one

            // 7.2 game seconds pass the seven-second poll once, so exactly one more 121/2 has gone
            // out.
            Run(7.2);
            Assert.Equal(2, Count(121, 2));
            Do("click ClubTablePlzza(Clone)/Tables/btn_Reflash");
            // The refresh button asks at once instead of waiting for the next poll.
            Assert.True(RunUntil(() => Count(121, 2) == 3, 5));
        }

        [Fact]
        public void AnEmptyTableAsksAFreeServerAndCreatesWithTheClubsRules()
        {
            EnterTables();
            // A seat on the empty third table asks 121/4 before anything else happens.
            Do("click " + Grid + "ClubTableItem333(Clone)[2]/Player0");
            Assert.True(RunUntil(() => Count(121, 4) == 1, 5));
            byte[] full = Encoding.GetEncoding(936).GetBytes("没有空闲的房间");
            // A first byte of 1 carries a 256-byte GBK message, which is shown as an alert and
            // opens no view.
            GameServer.Server.Send(121, 4, new GameServer.Writer().Byte(1).Word(0).Bytes(full, 256).ToArray());
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "没有空闲的房间", 5));
            Do("click AlertPrefab(Clone)/BtnOK");

            Do("click " + Grid + "ClubTableItem333(Clone)[2]/Player0");
            // A first byte of 0 with the word 33311 opens the create view.
            GameServer.Server.Send(121, 4, new GameServer.Writer().Byte(0).Word(33311).Zero(256).ToArray());
            Assert.True(RunUntil(() => GameObject.Find("CreateRoomView") != null, 5));
            Run(0.3);
            // Round4 is clicked, yet the request below still carries 9 rounds, so the club's rules
            // win over the view's choice.
            Do("click CreateRoomView/HuaPaiPanel/RoundPanel/Rounds/Round4/Checkbox");   // the club's rules hold
            Do("click CreateRoomView/btn_Create");
            Assert.True(RunUntil(() => SentBody(405, 1) != null, 20));
            byte[] req = SentBody(405, 1);
            Assert.Equal(7001u, BitConverter.ToUInt32(req, 0));   // the club
            Assert.Equal(9, req[9]);                               // its rounds
            Assert.Equal(2u, BitConverter.ToUInt32(req, 56));      // scoring by 胡
            Assert.Equal(3u, BitConverter.ToUInt32(req, 68));      // base score 3
        }

        [Fact]
        public void ATakenTableJoinsItsRoomWithTheClubSit()
        {
            EnterTables();
            SendTables();
            Assert.True(RunUntil(() => Label(Grid + "ClubTableItem333(Clone)[0]/lb_TableID") == "房号:[FFF2A8FF]110602[-]", 5));
            Do("click " + Grid + "ClubTableItem333(Clone)[0]/Player1");
            Assert.True(RunUntil(() => SentBody(405, 2) != null, 20));
            Assert.Equal(110602u, BitConverter.ToUInt32(SentBody(121, 3), 12));   // the table asked again
            byte[] sit = SentBody(405, 2);
            Assert.Equal(6, BitConverter.ToUInt16(sit, 0));                     // table 06
            // The chair is sent as 0xFFFF.
            Assert.Equal(0xFFFF, BitConverter.ToUInt16(sit, 2));
        }
    }
}
