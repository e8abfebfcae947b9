/*
 * Checks the rule code directly instead of through clicks: seat-to-place mapping, card value and
 * index conversion, sprite names, 藏 detection, deal packet decoding, and the card counter panel.
 * Started only starts the Login scene and waits for DataManager's GameData. Each test then sets
 * Global.CurGameType before calling the code, because the expected numbers change between SDR5A,
 * SDRSDZ and FLS. Deal packets are built with GameServer.Writer in the field order that Init
 * reads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    /// <summary>The table's rules beneath the play: seats, card values, 藏 and the game structs for 3 and 8 chairs.</summary>
    public class GameRuleTests : PlayerTest
    {
        /// <summary>
        /// Returns the live GameData so tests can set meChairID, UserCards and the 藏 lists
        /// directly; it allows 2 game seconds.
        /// </summary>
        static GameData Started()
        {
            Start();
            Assert.True(RunUntil(() => DataManager.Instance != null && DataManager.Instance.GameData != null, 2));
            return DataManager.Instance.GameData;
        }

        [Fact]
        public void SeatsMapToPlacesCountedFromMineForThreeAndEightChairs()
        {
            GameData gd = Started();
            Global.CurGameType = GameType.SDR5A;
            gd.meChairID = 1;
            // With meChairID 1, chairs 0, 1 and 2 become places 1, 0 and 2, so the player's own
            // chair is place 0. The loop checks that GetPlayerChair undoes GetPlayerNum for every
            // place.
            Assert.Equal(new[] { 1, 0, 2 }, new ushort[] { 0, 1, 2 }.Select(c => GameLogic.GetPlayerNum(c)));
            for (int p = 0; p < 3; p++) Assert.Equal(p, GameLogic.GetPlayerNum(GameLogic.GetPlayerChair(p)));
            Global.CurGameType = GameType.SDRSDZ;
            gd.meChairID = 6;
            // With eight chairs and meChairID 6, chair 7 maps to place 7; the loop then covers all
            // eight places.
            Assert.Equal(7, GameLogic.GetPlayerNum(7));
            for (int p = 0; p < 8; p++) Assert.Equal(p, GameLogic.GetPlayerNum(GameLogic.GetPlayerChair(p)));
        }

        [Fact]
        public void CardValuesAndIndexesAndTheirSpritesForHuaPaiAndFls()
        {
            Started();
            Global.CurGameType = GameType.SDR5A;
            // A plain card and its 花 card share one index (0x0A and 0x1A both give 9), and 0x25
            // gives 14, which SwitchIndex2Value turns back into 0x25.
            Assert.Equal(new byte[] { 0, 9, 9, 14, 22 }, new byte[] { 0x01, 0x0A, 0x1A, 0x25, 0x31 }.Select(GameLogic.SwitchValue2Index));
            Assert.Equal(0x25, GameLogic.SwitchIndex2Value(14));
            Assert.Equal("Wu", GameLogic.GetCardSpriteName(0x05));
            Assert.Equal("HuaWu", GameLogic.GetCardSpriteName(0x15));
            // 0x15 and 0x25 share the digit 5, but only 0x15 counts as 花.
            Assert.True(GameLogic.IsHuaCard(0x15) && !GameLogic.IsHuaCard(0x25));
            Global.CurGameType = GameType.FLS;
            // Under FLS the index is the value itself.
            Assert.Equal(0x23, GameLogic.SwitchValue2Index(0x23));
            Assert.Equal("f_Qian", GameLogic.GetCardSpriteName(0x23));
        }

        [Fact]
        public void CangCountsHuaCardsWithTheirNumberAndSkipsWhatIsAlreadyCang()
        {
            GameData gd = Started();
            Global.CurGameType = GameType.SDR5A;
            // Index 0 has four cards (three 0x01 and 0x11), index 1 has five (four 0x02 and 0x12),
            // and 0x25 has three. So 四藏 finds indexes 0 and 1, 五藏 finds only 1, and three 0x25
            // qualify for neither.
            gd.UserCards = new List<byte> { 0x01, 0x01, 0x11, 0x01, 0x02, 0x12, 0x02, 0x02, 0x02, 0x25, 0x25, 0x25 };
            gd.SiCangIndex = new List<byte>();
            gd.WuCangIndex = new List<byte>();
            // The first byte of each group is its index; the groups are sorted because the order
            // they come back in is not checked.
            Assert.Equal(new byte[] { 0, 1 }, gd.AnalyzeSiCang().Select(c => c[0]).OrderBy(i => i));
            Assert.Equal(new byte[] { 1 }, gd.AnalyzeWuCang().Select(c => c[0]));
            gd.SiCangIndex.Add(0);
            // Once index 0 is in SiCangIndex, AnalyzeSiCang skips it.
            Assert.Equal(new byte[] { 1 }, gd.AnalyzeSiCang().Select(c => c[0]));
        }

        [Fact]
        public void TheDealDecodesTwentySixCardsForThreeChairsAndFiveWithTheSeatsForEight()
        {
            Started();
            Global.CurGameType = GameType.SDR5A;
            // The three-chair deal carries 26 card bytes, a zeroed CMD_HuCardItem, and then the
            // identifier 99.
            byte[] three = new GameServer.Writer().Long(2).Word(1).Byte(0x10).Word(2).Bytes(Enumerable.Repeat((byte)0x03, 26).ToArray(), 26)
                .Zero(CmdHuapai.CMD_HuCardItem.Size).DWord(99).ToArray();
            CmdHuapai.CMD_S_GameStartCang c = new CmdHuapai.CMD_S_GameStartCang();
            c.Init(three);
            Assert.Equal(26, c.cbCardData.Length);
            Assert.Equal(2, c.wBankerUser);
            Assert.Equal(99u, c.dwIdentifier);

            Global.CurGameType = GameType.SDRSDZ;
            // The eight-chair deal carries 5 cards, then after the hu item an 8-byte status array
            // with five nonzero seats, the identifier 77, and an 8-byte played array whose first
            // seat is 1.
            byte[] eight = new GameServer.Writer().Long(2).Word(5).Byte(0).Word(4).Bytes(new byte[] { 1, 2, 3, 4, 5 }, 5)
                .Zero(CmdHuapai.CMD_HuCardItem.Size).Bytes(new byte[] { 1, 1, 1, 1, 1, 0, 0, 0 }, 8).DWord(77).Bytes(new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 }, 8).ToArray();
            c = new CmdHuapai.CMD_S_GameStartCang();
            c.Init(eight);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, c.cbCardData);
            Assert.Equal(5, c.cbPlayerStatu.Count(s => s != 0));
            Assert.Equal(77u, c.dwIdentifier);
            Assert.Equal(1, c.cbHavePlayed[0]);

            Global.CurGameType = GameType.FLS;
            CmdFls.CMD_S_GameStartCang f = new CmdFls.CMD_S_GameStartCang();
            // The FLS deal uses its own struct: 20 cards and a zeroed tagHuCardItem before the
            // identifier 5.
            f.Init(new GameServer.Writer().Long(2).Word(0).Byte(0).Word(1).Bytes(Enumerable.Repeat((byte)0x21, 20).ToArray(), 20)
                .Zero(CmdFls.tagHuCardItem.Size).DWord(5).ToArray());
            Assert.Equal(20, f.cbCardData.Length);
            Assert.Equal(1, f.wBankerUser);
            Assert.Equal(5u, f.dwIdentifier);
        }

        [Fact]
        public void TheCardCounterFilesACardUnderItsNumberWithItsHuaCardAndTakesBackTheLast()
        {
            Started();
            Global.CurGameType = GameType.SDRSDZ;
            GameObject panel = new GameObject("counter");
            CountCardPanel counter = panel.AddComponent<CountCardPanel>();
            // The panel is assembled by hand with 22 UIGrids as children, so the grid indexes that
            // AddChild files under can be checked directly.
            counter.m_GridGroup = Enumerable.Range(0, 22).Select(i =>
            {
                GameObject g = new GameObject("grid" + i);
                g.transform.parent = panel.transform;
                return g.AddComponent<UIGrid>();
            }).ToArray();
            // 五 (0x05) and 花五 (0x15) are index 4, filed under m_NumMap[4] = 20; 0x25 is index 14, under 2
            counter.AddChild(0x05);
            counter.AddChild(0x15);
            counter.AddChild(0x25);
            // 0x05 and 0x15 both land in grid 20, and 0x25 lands in grid 2.
            Assert.Equal(2, counter.m_GridGroup[20].transform.childCount);
            Assert.Equal(1, counter.m_GridGroup[2].transform.childCount);
            counter.DeleteChild(0x05);   // the last one filed goes, whichever of the number it was
            Assert.Equal(1, counter.m_GridGroup[20].transform.childCount);
            // a 对 of 五 laid with one 花: three cards, one of them 花五
            counter.AddChilds(4, GameLogic.WIK_DUI, 1);
            // After the delete, grid 20 holds one 0x05, because the 0x15 filed last was removed.
            // The 对 then adds 0x05, 0x05 and 0x15, so the sorted values are 05, 05, 05, 15.
            Assert.Equal(new byte[] { 0x05, 0x05, 0x05, 0x15 }, counter.m_GridGroup[20].GetComponentsInChildren<OutCard>(true).Select(c => c.Card.Value).OrderBy(v => v));
        }
    }
}
