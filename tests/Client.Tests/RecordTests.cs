/*
 * Exercises the match-record panel and the two replay scenes. Every test starts from OpenRecords,
 * which logs in, picks 五精 and opens the record list. The replay tests drive the play-back controls
 * and read progress from labels and from card counts found through the scene hierarchy: HandCards
 * and FlsHandCards sum ten hand columns per seat, and Dealt keeps each seat's largest count seen
 * across polls.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class RecordTests : PlayerTest
    {
        const string Rows = "VsLogManager(Clone)/Panel1/grid/";

        void OpenRecords()
        {
            LogIn();
            Do("click WuJingGameButtonItem(Clone)");
            Run(0.2);
            Do("click btnVslog");
            Assert.True(RunUntil(() => GameObject.Find(Rows + "VsLogItem(Clone)") != null, 5));
            Run(0.2);
        }

        [Fact]
        public void RecordsOpenOnThePickedGameAndTheTabsSwitch()
        {
            OpenRecords();
            Assert.Equal("五精", Label("VsLogManager(Clone)/btn_HuaPai/Label"));
            // The fake server's 五精 list has two rows; row [1] is room 110602 and row [0] has a
            // score of 12, each value wrapped in colour tags.
            Assert.Equal(2, GameObject.Find("VsLogManager(Clone)/Panel1/grid").transform.childCount);
            Assert.Equal("[3F3E3EFF]房号: [-][E08921FF]110602[-]", Label(Rows + "VsLogItem(Clone)[1]/lb_RoomID"));
            Assert.Equal("[3F3E3EFF]分数:  [-][FF4200FF]12[-]", Label(Rows + "VsLogItem(Clone)[0]/Player1/lb_Score"));
            // The yesterday and today counts are awaited on their own, as they can appear after
            // the rows.
            Assert.True(RunUntil(() => Label("VsLogManager(Clone)/Panel1/lb_VsLogCount") == "昨日对战：3 局    今日对战：5 局", 5));

            Do("click VsLogManager(Clone)/btn_HuaPai");
            // Picking 上大人 from the game drop-down relabels the tab and swaps Panel1 for Panel2.
            Do("click VsLogManager(Clone)/btn_Grid/btn2");
            Assert.Equal("上大人", Label("VsLogManager(Clone)/btn_HuaPai/Label"));
            Assert.Null(GameObject.Find("VsLogManager(Clone)/Panel1"));
            Assert.True(RunUntil(() => GameObject.Find("VsLogManager(Clone)/Panel2/grid/VsLogItem(Clone)") != null, 5));
        }

        [Fact]
        public void AReplayIsSavedAndLoadsItsSceneAndAMissingOneSaysSo()
        {
            OpenRecords();
            Do("click " + Rows + "VsLogItem(Clone)[1]/btn_PlayBack");
            // Row [1] has no replay, so an alert says so and no scene loads.
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "回放记录不存在", 5));
            Do("click AlertPrefab(Clone)/BtnOK");

            Do("click " + Rows + "VsLogItem(Clone)[1]/btn_Share");
            Assert.Contains("回放码500102", Wechat.LastShare);      // the record's code and the room's game digits

            Do("click " + Rows + "VsLogItem(Clone)[0]/btn_PlayBack");
            Assert.True(RunUntil(() => Application.loadedLevelName == "BackGame", 5));
            // The saved file is named from the kind 333, the room 110502 and 1, under
            // persistentDataPath; backslashes become slashes so the comparison does not depend on
            // the path separator.
            Assert.Equal(Path.Combine(Application.persistentDataPath, "333_110502_1.txt").Replace('\\', '/'), PlayBackManager.path.Replace('\\', '/'));
            Assert.StartsWith("1#110502", File.ReadAllText(PlayBackManager.path));
        }

        [Fact]
        public void AReplayStepsRoundsPlaysLineByLinePausesChangesSpeedAndExitsToMain()
        {
            OpenRecords();
            Do("click " + Rows + "VsLogItem(Clone)[0]/btn_PlayBack");
            Assert.True(RunUntil(() => Application.loadedLevelName == "BackGame", 5));
            // The round label reads current / total: this file holds two rounds.
            Assert.True(RunUntil(() => Label("ServerInfo/ServerInfo1") == "1 / 2", 5));
            Do("click btn_OperatePanel/btn_After");
            Assert.Equal("2 / 2", Label("ServerInfo/ServerInfo1"));
            Do("click btn_OperatePanel/btn_After");
            Assert.Equal("2 / 2", Label("ServerInfo/ServerInfo1"));   // the file's last round
            // btn_Before goes back to round 1 before play starts.
            Do("click btn_OperatePanel/btn_Before");
            Do("click btn_OperatePanel/btn_Start");
            // one line a second: the room, then each seat's deal
            Assert.True(RunUntil(() => Label("ServerInfo/ServerInfo0") == "房号:110502", 3));
            Assert.Equal("胡计分", Label("ServerInfo/ServerInfo2"));
            int[] dealt = new int[3];
            // Seat 0 was dealt 7 cards and the others 6; Dealt's maxima catch these even if a card
            // has left a hand before a frame is sampled.
            Assert.True(RunUntil(() => Dealt(dealt, HandCards) && dealt[0] == 7 && dealt[1] == 6 && dealt[2] == 6, 8));
            Do("click btnLeftRightPanel/btn_Pause");
            Assert.Equal("继续", Label("btnLeftRightPanel/btn_Pause/Label"));
            // Counts taken while paused; three seconds later they must be unchanged.
            int held = HandCards(0), played = GameObject.Find("OutCardArea/UIGrid0").transform.childCount;
            Run(3);
            Assert.Equal(held, HandCards(0));   // paused: nothing more is played
            Assert.Equal(played, GameObject.Find("OutCardArea/UIGrid0").transform.childCount);
            Do("click btnLeftRightPanel/btn_Pause");
            Do("click btnLeftRightPanel/btn_Right");
            Assert.Equal("x2", Label("SliderProgressBar/Label"));
            // my 五 (37) played: out of the hand and into my discards; the round's end and the totals
            Assert.True(RunUntil(() => HandCards(0) == 6, 5));
            Assert.True(RunUntil(() => GameObject.Find("OutCardArea/UIGrid0").transform.childCount == 1, 5));
            // Round 1's end panel shows 30 胡 and 3 坡, and tester's score of 12.
            Assert.True(RunUntil(() => Label("GameEndPanel/GameEndTitle") == "胡数: 30 坡数: 3", 10));
            Assert.Equal("[BF5B5BFF]tester   12[-]", Label("GameEndPanel/Score0"));
            Assert.True(RunUntil(() => Label("GameEndPanel/GameEndTitle") == " 黄牌", 10));   // round 2 follows: a draw
            Assert.True(RunUntil(() => GameObject.Find("btn_OperatePanel/btn_Start") != null, 10));
            Do("click btn_Exit");
            Assert.True(RunUntil(() => Application.loadedLevelName == "Main", 5));
        }

        /// <summary>Keeps the most cards each seat's hand has held (a frame may come after the next line played); true.</summary>
        static bool Dealt(int[] most, System.Func<int, int> hand)
        {
            // Returning true lets the call stand first in an && inside a RunUntil condition, so
            // the maxima are updated on every poll before the counts are compared.
            for (int seat = 0; seat < most.Length; seat++) most[seat] = System.Math.Max(most[seat], hand(seat));
            return true;
        }

        /// <summary>The cards in a seat's hand columns of the replay.</summary>
        static int HandCards(int seat)
        {
            int n = 0;
            // A seat's hand is spread over ten columns, CardGroup_1 to CardGroup_10, and each
            // column's UIGrid children are its cards.
            for (int j = 1; j <= 10; j++) n += GameObject.Find("CardGroups" + seat + "/CardGroup_" + j + "/UIGrid").transform.childCount;
            return n;
        }

        [Fact]
        public void AnFlsReplayLoadsItsOwnSceneAndPlaysTheRoundToItsEnd()
        {
            OpenRecords();
            Do("click VsLogManager(Clone)/btn_HuaPai");
            Do("click VsLogManager(Clone)/btn_Grid/btn2");
            Assert.True(RunUntil(() => GameObject.Find("VsLogManager(Clone)/Panel2/grid/VsLogItem(Clone)") != null, 5));
            Run(0.2);
            Do("click VsLogManager(Clone)/Panel2/grid/VsLogItem(Clone)/btn_PlayBack");
            // The 上大人 replay opens its own scene, FLSBackGame, and asks for a round first: this
            // record has 1 of 1.
            Assert.True(RunUntil(() => Application.loadedLevelName == "FLSBackGame", 5));
            Assert.True(RunUntil(() => GameObject.Find("ChooseRoundPanel/btn_StartPlay") != null, 5));
            Assert.Equal("1 / 1", Label("ChooseRoundPanel/ui_Round"));
            Do("click ChooseRoundPanel/btn_StartPlay");
            Assert.True(RunUntil(() => Label("Title/TitleInfo0") == "110500" && GameObject.Find("TableLogo") != null, 3));
            int[] dealt = new int[3];
            // Only seats 0 and 2 are checked here, for 7 and 6 cards.
            Assert.True(RunUntil(() => Dealt(dealt, FlsHandCards) && dealt[0] == 7 && dealt[2] == 6, 8));
            Do("click ControlSpeedPanel/btn_addSpeed");
            Assert.Equal("x2", Label("SliderObject/Label"));
            // At x2, seat 0's first play leaves 6 cards in hand and one card in its discard grid.
            Assert.True(RunUntil(() => GameObject.Find("OutCards/Grid0").transform.childCount == 1 && FlsHandCards(0) == 6, 10));
            Assert.True(RunUntil(() => Label("GameEndPanel/GameEndTitle") == "胡数：24", 10));
            Assert.Equal("[BF5B5BFF]玩家：tester 分数：6[-]", Label("GameEndPanel/User0Score"));
            Assert.True(RunUntil(() => GameObject.Find("ChooseRoundPanel/btn_StartPlay") != null, 5));   // the round's end: choose again
            Do("click Table/btn_exit");
            Assert.True(RunUntil(() => Application.loadedLevelName == "Main", 5));
        }

        static int FlsHandCards(int seat)
        {
            int n = 0;
            // The same count as HandCards, but the columns sit under the FLSBackGame root.
            for (int j = 1; j <= 10; j++) n += GameObject.Find("FLSBackGame/CardGroups" + seat + "/CardGroup_" + j + "/UIGrid").transform.childCount;
            return n;
        }
    }
}
