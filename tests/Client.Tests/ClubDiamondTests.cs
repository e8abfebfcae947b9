using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class ClubDiamondTests : PlayerTest
    {
        /// <summary>The members of a 五精 club the user owns, as its group owner.</summary>
        void OpenOwnClub()
        {
            PickWuJing(Club(7001, "五精之家", GameServer.Server.UserID("tester"), 1, "五精之家"));
            Assert.True(RunUntil(() => DataManager.Instance.UserData.QunZhu == 1, 5));
            Do("click btnClub");
            Run(0.3);
            Do("click MyClubListPanel(Clone)/Grid/MyClubListItem(Clone)/btnEnter");
            Assert.True(RunUntil(() => GameObject.Find("ClubContent/Scroll View/Grid/ClubNumberItem(Clone)") != null, 5));
            Run(0.2);
        }

        [Fact]
        public void GiveDiamondsChecksTheAmountThenTransfersAndClearsTheFields()
        {
            OpenOwnClub();
            Do("click ClubContent/Scroll View/Grid/ClubNumberItem(Clone)[1]/btn_GiveDiamond");
            Run(0.3);
            Do("type ClubGiveDiamond(Clone)/ui_ID 100002");
            Do("click ClubGiveDiamond(Clone)/btn_OK");
            Run(0.2);
            Assert.Equal("转钻数量不能为空", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("type ClubGiveDiamond(Clone)/ui_Count 0");
            Do("click ClubGiveDiamond(Clone)/btn_OK");
            Run(0.2);
            Assert.Equal("转钻数量不能小于0颗", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("type ClubGiveDiamond(Clone)/ui_Count 8");
            Do("click ClubGiveDiamond(Clone)/btn_OK");
            Assert.True(RunUntil(() => (Label("MessageBox(Clone)/Msg") ?? "").Contains("转8个钻石"), 5));
            Do("click MessageBox(Clone)/BtnOK");
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "赠送成功", 5));
            Assert.Equal("", GameObject.Find("ClubGiveDiamond(Clone)/ui_Count").GetComponent<UIInput>().value);
        }

        [Fact]
        public void TransferLogsInAndOutFillTheirPagesAndAPlayersDiamondsShow()
        {
            OpenOwnClub();
            Do("click ClubContent/Scroll View/Grid/ClubNumberItem(Clone)[1]/btn_GiveDiamond");
            Assert.True(RunUntil(() => GameObject.Find("ClubGiveDiamond(Clone)/OutLog/Grid").transform.childCount == 2, 5));
            Assert.Equal(3, GameObject.Find("ClubGiveDiamond(Clone)/InLog/Grid").transform.childCount);
            Do("click ClubGiveDiamond(Clone)/btn_exit");

            Do("click ClubContent/Scroll View/Grid/ClubNumberItem(Clone)[1]/btn_SearchDiamond");
            Run(0.3);
            Do("type ClubZhuXiOperate(Clone)/ui_ID 100002");
            Do("click ClubZhuXiOperate(Clone)/btn_OK");
            Assert.True(RunUntil(() => (Label("AlertPrefab(Clone)/Msg") ?? "").Contains("88"), 5));
        }

        [Fact]
        public void ConsumptionTopUpsAndStatusLogsPageAndTheRoomsCountShows()
        {
            OpenOwnClub();
            Do("click ClubNumberPanel(Clone)/Tabs/btn3");
            Assert.True(RunUntil(() => Label("ClubNumberPanel(Clone)/XiaoHao/lb_Page") == "1 / 2", 5));
            Assert.Equal(10, GameObject.Find("ClubNumberPanel(Clone)/XiaoHao/grid").transform.childCount);
            Do("click ClubNumberPanel(Clone)/XiaoHao/btn_After");
            Assert.True(RunUntil(() => Label("ClubNumberPanel(Clone)/XiaoHao/lb_Page") == "2 / 2", 5));
            Assert.Equal(3, GameObject.Find("ClubNumberPanel(Clone)/XiaoHao/grid").transform.childCount);
            Do("type ClubNumberPanel(Clone)/XiaoHao/RoomCount/sUserID 100002");
            Do("click ClubNumberPanel(Clone)/XiaoHao/RoomCount/btn_RoundSearch");
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "该玩家的开房次数为：3", 5));
            Do("click AlertPrefab(Clone)/BtnOK");

            Do("click ClubNumberPanel(Clone)/Tabs/btn4");
            Assert.True(RunUntil(() => GameObject.Find("ClubNumberPanel(Clone)/DayPay/grid").transform.childCount == 2, 5));
            Do("click ClubNumberPanel(Clone)/Tabs/btn5");
            Assert.True(RunUntil(() => GameObject.Find("ClubNumberPanel(Clone)/UserStatus/grid").transform.childCount == 2, 5));
        }
    }
}
