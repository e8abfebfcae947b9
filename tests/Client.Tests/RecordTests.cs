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
            Assert.Equal(2, GameObject.Find("VsLogManager(Clone)/Panel1/grid").transform.childCount);
            Assert.Equal("[3F3E3EFF]房号: [-][E08921FF]110602[-]", Label(Rows + "VsLogItem(Clone)[1]/lb_RoomID"));
            Assert.Equal("[3F3E3EFF]分数:  [-][FF4200FF]12[-]", Label(Rows + "VsLogItem(Clone)[0]/Player1/lb_Score"));
            Assert.True(RunUntil(() => Label("VsLogManager(Clone)/Panel1/lb_VsLogCount") == "昨日对战：3 局    今日对战：5 局", 5));

            Do("click VsLogManager(Clone)/btn_HuaPai");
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
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "回放记录不存在", 5));
            Do("click AlertPrefab(Clone)/BtnOK");

            Do("click " + Rows + "VsLogItem(Clone)[1]/btn_Share");
            Assert.Contains("回放码500102", Wechat.LastShare);      // the record's code and the room's game digits

            Do("click " + Rows + "VsLogItem(Clone)[0]/btn_PlayBack");
            Assert.True(RunUntil(() => Application.loadedLevelName == "BackGame", 5));
            Assert.Equal(Path.Combine(Application.persistentDataPath, "333_110502_1.txt").Replace('\\', '/'), PlayBackManager.path.Replace('\\', '/'));
            Assert.StartsWith("1#110502", File.ReadAllText(PlayBackManager.path));
        }
    }
}
