/*
 * Drives the shop, VIP transfer, group-owner and invite panels through scripted clicks and typing,
 * then reads the resulting labels, alerts and user data to check each flow. Each test logs in
 * first, then alternates Do commands with Run or RunUntil so the client's frames and the server's
 * replies are processed before the next assertion. RunUntil's result is asserted, so a reply that
 * never comes fails the test at its time limit instead of letting it continue. The payment answer
 * on Wechat is static and shared, so the shop test changes it only inside a try and puts it back
 * in finally.
 */
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class ShopTests : PlayerTest
    {
        [Fact]
        public void ShopFillsItsRowsAndAPurchaseLeftUnpaidChangesNothing()
        {
            LogIn();
            Do("click btnShopping");
            // The shop rows are built after the click, not at once, so the test waits for the
            // first row before it reads the labels of the third row ([2]).
            Assert.True(RunUntil(() => GameObject.Find("ShopPanel(Clone)/Grid/RoomCarditem(Clone)") != null, 5));
            Assert.Equal("售：30元", UnityPlayer.Player.Find("ShopPanel(Clone)/Grid/RoomCarditem(Clone)[2]/lb_Money").GetComponent<UILabel>().text);
            Assert.Equal("60颗钻石", UnityPlayer.Player.Find("ShopPanel(Clone)/Grid/RoomCarditem(Clone)[2]/lb_RoomCardCount").GetComponent<UILabel>().text);

            // With the payment answer left at its default, buying row [2] goes unpaid: after two
            // seconds no alert is shown and the diamond count is still 0.
            Do("click ShopPanel(Clone)/Grid/RoomCarditem(Clone)[2]/btn_Buy");
            Run(2);
            Assert.Null(GameObject.Find("AlertPrefab(Clone)"));
            Assert.Equal(0, DataManager.Instance.UserData.Diamond);

            // only a test's own call makes the payment stand-in answer paid
            Wechat.PayAnswer = "OK";
            // The finally sets the answer back to CANCEL even when the assertion throws, so later
            // tests that share the static answer still see an unpaid purchase.
            try
            {
                Do("click ShopPanel(Clone)/Grid/RoomCarditem(Clone)[0]/btn_Buy");
                Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "支付成功!", 5));
            }
            finally { Wechat.PayAnswer = "CANCEL"; }
        }

        [Fact]
        public void VipPanelChecksTheTransferFieldsThenTransfersAndListsItsPages()
        {
            LogIn("qunzhu1");
            // The account's right value is checked before the setting panel's group-owner button
            // is clicked, since the transfer panel is reached only through that button.
            Assert.Equal(0x100, DataManager.Instance.UserData.UserRight);
            Do("click btnSetting");
            Run(0.3);
            Do("click btn_QunZhuOpe");
            Run(0.3);
            // Pressing OK with empty fields hits the checks in order: first the missing account,
            // then, once 100002 is typed, the missing count. Each alert is closed before the next
            // attempt.
            Do("click VIPPanel(Clone)/PayPanel/btn_OK");
            Run(0.2);
            Assert.Equal("请输入要转账的玩家账号", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("type VIPPanel(Clone)/PayPanel/InputID 100002");
            Do("click VIPPanel(Clone)/PayPanel/btn_OK");
            Run(0.2);
            Assert.Equal("请输入充值数量", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("type VIPPanel(Clone)/PayPanel/InputCount 5");
            Do("type VIPPanel(Clone)/PayPanel/InputPass pw");
            Do("click VIPPanel(Clone)/PayPanel/btn_OK");
            // With all three fields filled, a confirmation box naming the target and its id comes
            // first. Only its OK sends the transfer, and the success alert follows.
            Assert.True(RunUntil(() => (Label("MessageBox(Clone)/Msg") ?? "").Contains("'好友100002' (id = 100002)"), 5));
            Do("click MessageBox(Clone)/BtnOK");
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "转账成功", 5));
            // A finished transfer empties the account field, and the panel's diamond label reads
            // -5 after 5 was transferred.
            Assert.Equal("", UnityPlayer.Player.Find("VIPPanel(Clone)/PayPanel/InputID").GetComponent<UIInput>().value);
            Assert.Equal("-5", Label("VIPPanel(Clone)/lb_Daimod"));
            Do("click AlertPrefab(Clone)/BtnOK");

            // Each tab loads its own list. The host and user pages format their counters
            // differently ("1/1" against "1 / 1"), and the assertions keep those exact forms.
            Do("click VIPPanel(Clone)/Tabs/btn_Host");
            Assert.True(RunUntil(() => Label("VIPPanel(Clone)/HostPanel/PageLabel") == "1/1", 5));
            Assert.Equal("充值50钻石", UnityPlayer.Player.Find("VIPPanel(Clone)/HostPanel/Grid/Hostitem(Clone)[1]/lb_Detile").GetComponent<UILabel>().text);
            Do("click VIPPanel(Clone)/Tabs/btn_User");
            Assert.True(RunUntil(() => Label("VIPPanel(Clone)/UserPanel/Page") == "1 / 1", 5));
            Do("click VIPPanel(Clone)/Tabs/btn_GetReward");
            Run(0.2);
            Do("click VIPPanel(Clone)/GetRewardPanel/btn_Search");
            Assert.True(RunUntil(() => Label("MessageBox(Clone)/Msg") == "你当前等级是1级，可领取的奖励数量是：10", 5));
        }

        [Fact]
        public void GroupOwnerLogsPageAndQueriesAPlayersDiamondsAndRooms()
        {
            LogIn();
            Do("click WuJingGameButtonItem(Clone)");
            // The club list is pushed by the server rather than asked for, and the user data's
            // owner flag turns 1 only after that message is handled.
            GameServer.Server.Send(CmdClub.MDM_GP_CLUB, CmdClub.SUB_GP_LIST_CLUB, new byte[0]);
            Assert.True(RunUntil(() => DataManager.Instance.UserData.QunZhu == 1, 5));   // ClubcheckQunzhu.aspx for 五精
            Do("click HeadImg");
            Run(0.3);
            Do("click UserPanel(Clone)/btn_Vip");
            // The log holds two pages; paging right shows the second page, which holds 2 rows.
            Assert.True(RunUntil(() => Label("QunZhuTransformDiamond/LogPanel/lb_Page") == "1/2", 5));
            Do("click QunZhuTransformDiamond/LogPanel/btn_right");
            Assert.True(RunUntil(() => Label("QunZhuTransformDiamond/LogPanel/lb_Page") == "2/2", 5));
            Assert.Equal(2, GameObject.Find("QunZhuTransformDiamond/LogPanel/Outpanel/Grid").transform.childCount);

            Do("click QunZhuTransformDiamond/Tabs/btnDiaCount");
            Run(0.2);
            // A search with an empty user ID is refused with an alert. Once 100002 is typed, the
            // diamond and room-count searches answer 36 and 3.
            Do("click QunZhuTransformDiamond/DiaCountPanel/btn_Search");
            Run(0.2);
            Assert.Equal("用户ID不能为空！", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("type QunZhuTransformDiamond/DiaCountPanel/sUserID 100002");
            Do("click QunZhuTransformDiamond/DiaCountPanel/btn_Search");
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "该玩家的钻石数量为：36", 5));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("click QunZhuTransformDiamond/DiaCountPanel/btn_RoundSearch");
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "该玩家的开房次数为：3", 5));
        }

        [Fact]
        public void InvitePanelShowsTheRewardHistoryAndSharesThroughWechat()
        {
            LogIn();
            Do("click btnInvite");
            // The reward totals arrive after the panel opens, so the test waits on the first label
            // and then reads the invite count directly.
            Assert.True(RunUntil(() => Label("RecommendPanel(Clone)/DesPanel/lb_JiangLiCount") == "累积获得钻石:20", 5));
            Assert.Equal("累积邀请人数:2", Label("RecommendPanel(Clone)/DesPanel/lb_BeiTuiJianCount"));
            Do("click RecommendPanel(Clone)/btn_History");
            Run(0.2);
            Assert.Equal("好友100003", UnityPlayer.Player.Find("RecommendPanel(Clone)/HistoryPanel/Grid/JiangliItem(Clone)[1]/lb_Name").GetComponent<UILabel>().text);
            // Share0 opens the share panel and Share00 shares a picture to scene 0, which Wechat
            // keeps as its last share.
            Do("click RecommendPanel(Clone)/btn_Share0");
            Do("click RecommendPanel(Clone)/SharePanel/btn_Share00");
            Run(0.2);
            Assert.Equal("share picture, scene 0", Wechat.LastShare);
        }
    }
}
