/*
 * Drives the client's club screens end to end against GameServer.Server. Each test picks the 五精
 * game through the PlayerTest helpers, clicks and types by object path, and checks both the labels
 * shown and what the client sent. Club lists reach the client as club messages built with the Club
 * helper. Club actions leave as HTTP requests, which the constructor captures into m_Asked by
 * subscribing to GameServer.Server.HttpRequested, and LastAsked and AskedWith search that capture
 * by page and query text. OpenMembers is the shared setup for the member-panel tests: the tester
 * chairs one club, and it waits until the first member page is loaded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

namespace Client.Tests
{
    public class ClubTests : PlayerTest
    {
        /// <summary>
        /// Every URL the client requested since this instance was built, in order; each add and
        /// each search goes through lock(m_Asked).
        /// </summary>
        readonly List<Uri> m_Asked = new List<Uri>();

        public ClubTests()
        {
            // Subscribing in the constructor captures requests from before the test body runs,
            // including any made while PickWuJing brings the client up.
            GameServer.Server.HttpRequested += Asked;
        }
        void Asked(Uri u) { lock (m_Asked) m_Asked.Add(u); }
        public override void Dispose()
        {
            // GameServer.Server is reached through a static property, so the handler must come off
            // before base.Dispose; left on, later tests' requests would keep landing in this
            // instance's list.
            GameServer.Server.HttpRequested -= Asked;
            base.Dispose();
        }
        /// <summary>
        /// Matches on the end of the path only and takes the newest match; with no match it returns
        /// null, so a caller reading .Query fails with a NullReferenceException rather than an
        /// assert message.
        /// </summary>
        Uri LastAsked(string page) { lock (m_Asked) return m_Asked.FindLast(u => u.AbsolutePath.EndsWith(page)); }
        /// <summary>
        /// Unlike LastAsked, any earlier request counts, and part is a plain substring of the raw
        /// query, so a two-key part such as ShenHeAndTuichu=2&amp;userid=100011 must appear in
        /// exactly that order.
        /// </summary>
        bool AskedWith(string page, string part) { lock (m_Asked) return m_Asked.Exists(u => u.AbsolutePath.EndsWith(page) && u.Query.Contains(part)); }

        [Fact]
        public void ClubHubShowsTheViewWithoutClubsAndTheDecodedListWithThem()
        {
            // An empty club list: the hub opens MyClubView, which is closed again before any clubs
            // arrive.
            PickWuJing(new byte[0]);
            Do("click btnClub");
            Run(0.2);
            Assert.NotNull(GameObject.Find("MyClubView(Clone)"));
            Do("click MyClubView(Clone)/btn_Exit");

            // Two clubs in one list message, concatenated as the bytes Club builds; the fourth
            // arguments, 1 and then 2, pair with the empty and the 审核中... status labels asserted
            // below.
            List<byte> two = new List<byte>(Club(7001, "五精之家", 100001, 1, "欢迎"));
            two.AddRange(Club(7002, "新俱乐部", 100009, 2, "待审核"));
            GameServer.Server.Send(CmdClub.MDM_GP_CLUB, CmdClub.SUB_GP_LIST_CLUB, two.ToArray());
            // Decoded clubs are filed under key 333, the same value the create test expects as
            // kindid.
            Assert.True(RunUntil(() => DataManager.Instance.listGameClub.ContainsKey(333) && DataManager.Instance.listGameClub[333].Count == 2, 5));
            // Each club carries 14 rule words; with no rule arguments passed, as for the second
            // club, dwRules[3] reads 255.
            Assert.Equal(14, DataManager.Instance.listGameClub[333][0].dwRules.Length);
            Assert.Equal(255u, DataManager.Instance.listGameClub[333][1].dwRules[3]);
            // Once clubs are known, the same button opens MyClubListPanel instead of MyClubView.
            Do("click btnClub");
            Run(0.3);
            Assert.Equal("五精之家", UnityPlayer.Player.Find("MyClubListPanel(Clone)/Grid/MyClubListItem(Clone)[0]/lb_ClubName").GetComponent<UILabel>().text);
            Assert.Equal("", UnityPlayer.Player.Find("MyClubListPanel(Clone)/Grid/MyClubListItem(Clone)[0]/lb_Status").GetComponent<UILabel>().text);
            Assert.Equal("审核中...", UnityPlayer.Player.Find("MyClubListPanel(Clone)/Grid/MyClubListItem(Clone)[1]/lb_Status").GetComponent<UILabel>().text);
            Assert.Equal(1, DataManager.Instance.UserData.QunZhu);   // ClubcheckQunzhu.aspx for 五精
        }

        [Fact]
        public void JoinByTheChairmansIdAsksAgainForTheList()
        {
            PickWuJing(new byte[0]);
            Do("click btnClub");
            Run(0.2);
            Do("click MyClubView(Clone)/btn_JoinClub");
            Run(0.2);
            // OK with no chairman ID is refused on the client with an alert, before any request.
            Do("click JoinClubPanel(Clone)/btn_OK");
            Run(0.2);
            Assert.Equal("请输入主席ID", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            // Number of 121/1 messages sent so far, taken before joining, so the final check only
            // passes on a new send after the join.
            int before = Count(121, 1);
            Do("type JoinClubPanel(Clone)/ui_Input 100009");
            Do("click JoinClubPanel(Clone)/btn_OK");
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "申请成功,请等待主席审核", 5));
            // The join asks ClubJoinClubinfo.aspx with the typed ID as qunzhuID, and success
            // closes both the join panel and the hub.
            Assert.Contains("qunzhuID=100009", LastAsked("ClubJoinClubinfo.aspx").Query);
            Assert.Null(GameObject.Find("MyClubView(Clone)"));
            Assert.Null(GameObject.Find("JoinClubPanel(Clone)"));
            Assert.True(RunUntil(() => Count(121, 1) > before, 3));
        }

        [Fact]
        public void CreateClubSendsTheNameGbkBase64AndTheRulesChosen()
        {
            PickWuJing(new byte[0]);
            Do("click btnClub");
            Run(0.2);
            Do("click MyClubView(Clone)/btn_CreateClub");
            Run(0.3);
            // Creating with an empty name stops at an alert.
            Do("click CreateFiveGoldClub(Clone)/btn_CreateClub");
            Run(0.2);
            Assert.Equal("俱乐部名称不能为空", Label("AlertPrefab(Clone)/Msg"));
            Do("click AlertPrefab(Clone)/BtnOK");
            Do("type CreateFiveGoldClub(Clone)/ui_ClubName 五精之家");
            Do("type CreateFiveGoldClub(Clone)/ui_ClubIntroduce 欢迎");
            Do("click CreateFiveGoldClub(Clone)/Rounds/nineRoundCheckBox");
            Do("click CreateFiveGoldClub(Clone)/ScoreType/poScoreCheckBox");
            Do("click CreateFiveGoldClub(Clone)/btn_CreateClub");
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "俱乐部创建成功", 5));
            string q = LastAsked("CreateClubInfof.aspx").Query;
            // The name travels as Base64 of its code-page 936 bytes; the query is unescaped before
            // matching because Base64 can contain +, / and =, which a URL may escape.
            Assert.Contains("ClubName=" + Convert.ToBase64String(Encoding.GetEncoding(936).GetBytes("五精之家")), Uri.UnescapeDataString(q));
            // The nine-round box gives Rounds=9 and the po-score box ExGameRule1=1.
            Assert.Contains("Rounds=9", q);
            Assert.Contains("ExGameRule1=1", q);
            Assert.Contains("kindid=333", q);
        }

        void OpenMembers()
        {
            // The chairman id passed is the tester's own id; ganTaHu 2 and diHua 3 are what the
            // rule-edit test later expects restored in the form.
            PickWuJing(Club(7001, "五精之家", GameServer.Server.UserID("tester"), 1, "欢迎", ganTaHu: 2, diHua: 3));
            Do("click btnClub");
            Run(0.3);
            Do("click MyClubListPanel(Clone)/Grid/MyClubListItem(Clone)/btnEnter");
            // lb_Page reading 1 / 2 is the sign that the first member page has loaded.
            Assert.True(RunUntil(() => Label("ClubNumberPanel(Clone)/ClubContent/lb_Page") == "1 / 2", 5));
        }

        [Fact]
        public void MembersPageByTenWithTheChairmanFirstAndAMemberLeaves()
        {
            OpenMembers();
            Transform grid = GameObject.Find("ClubNumberPanel(Clone)/ClubContent/Scroll View/Grid").transform;
            Assert.Equal(10, grid.childCount);                       // the chairman, then the members of ten rows (an applicant is left out)
            Assert.Equal("100001", grid.GetChild(0).Find("lb_UserID").GetComponent<UILabel>().text);   // the chairman the server names
            Do("click ClubNumberPanel(Clone)/ClubContent/btn_After");
            Assert.True(RunUntil(() => Label("ClubNumberPanel(Clone)/ClubContent/lb_Page") == "2 / 2", 5));
            Assert.Equal(1, grid.childCount);                        // the second page's applicant left out too

            // Leaving needs the MessageBox confirm and goes to ClubJoinClubinfo.aspx with type=2,
            // the same page the join uses with qunzhuID.
            Do("click ClubNumberPanel(Clone)/ClubContent/btn_ExitClub");
            Run(0.2);
            Do("click MessageBox(Clone)/BtnOK");
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "退出俱乐部成功", 5));
            Assert.Contains("type=2", LastAsked("ClubJoinClubinfo.aspx").Query);
        }

        [Fact]
        public void ChairmanApprovesAnApplicantAndRemovesAMemberAfterTheConfirm()
        {
            OpenMembers();
            // both on the second page: after each the first page comes back, labelled as such
            Do("click ClubNumberPanel(Clone)/ClubContent/btn_After");
            Assert.True(RunUntil(() => Label("ClubNumberPanel(Clone)/ClubContent/lb_Page") == "2 / 2", 5));
            Run(0.2);
            // Removing the first row of page 2 asks for a MessageBox confirm, then sends
            // mingxiaClubUserid.aspx with ShenHeAndTuichu=2 for user 100011.
            Do("click ClubContent/Scroll View/Grid/ClubNumberItem(Clone)[0]/btn_DeleteFromClub");
            Assert.True(RunUntil(() => (Label("MessageBox(Clone)/Msg") ?? "").Contains("你确定要移除该玩家吗"), 5));
            Do("click MessageBox(Clone)/BtnOK");
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "已将该成员移出俱乐部", 5));
            Assert.True(AskedWith("mingxiaClubUserid.aspx", "ShenHeAndTuichu=2&userid=100011"));
            Do("click AlertPrefab(Clone)/BtnOK");
            // Closing the alert reloads page 1, which is full again at 10 rows.
            Assert.True(RunUntil(() => Label("ClubNumberPanel(Clone)/ClubContent/lb_Page") == "1 / 2", 5));
            Assert.Equal(10, GameObject.Find("ClubContent/Scroll View/Grid").transform.childCount);

            // Tab btn1 lists applicants with a pager of its own; its second page starts with
            // 100012.
            Do("click ClubNumberPanel(Clone)/Tabs/btn1");
            Assert.True(RunUntil(() => GameObject.Find("ShenHeClubMember/Grid/ShenHeItem(Clone)") != null, 5));
            Do("click ShenHeClubMember/btn_After");
            Assert.True(RunUntil(() => Label("ShenHeClubMember/Grid/ShenHeItem(Clone)/lb_UserID") == "100012", 5));
            Run(0.2);
            Do("click ShenHeClubMember/Grid/ShenHeItem(Clone)/btn_Agree");
            Assert.True(RunUntil(() => Label("AlertPrefab(Clone)/Msg") == "审核通过", 5));
            // Approval uses the same page with ShenHeAndTuichu=1, after which the applicant list
            // shows 100020 on page 1 of 2.
            Assert.True(AskedWith("mingxiaClubUserid.aspx", "ShenHeAndTuichu=1&userid=100012"));
            Assert.True(RunUntil(() => Label("ShenHeClubMember/Grid/ShenHeItem(Clone)/lb_UserID") == "100020", 5));
            Assert.Equal("1 / 2", Label("ShenHeClubMember/lb_Page"));
        }

        [Fact]
        public void GuideShowsTheItemClicked()
        {
            PickWuJing(new byte[0]);
            Do("click Guide/btn_WhiteGuide");
            Run(0.2);
            Do("click Guide/GuidePanel/GuideItem3");
            Run(0.2);
            // Only the opening words of GuideItem3's detail text are checked.
            Assert.StartsWith("玩家只要点俱乐部成员列表", Label("Guide/GuidePanel/DetailContent/Label"));
        }
    
        [Fact]
        public void ChairmanEditsTheClubsRulesAndSearchesAMember()
        {
            OpenMembers();
            // Searching 100020 closes ClubZhuXiOperate, asks mingxiaClubUserid.aspx for that
            // userid and leaves a single row in the member grid.
            Do("click ClubNumberPanel(Clone)/btn_SearchClub");
            Run(0.3);
            Do("type ClubZhuXiOperate(Clone)/ui_ID 100020");
            Do("click ClubZhuXiOperate(Clone)/btn_OK");
            Assert.True(RunUntil(() => GameObject.Find("ClubZhuXiOperate(Clone)") == null, 5));
            Assert.True(AskedWith("mingxiaClubUserid.aspx", "userid=100020"));
            Assert.Equal(1, GameObject.Find("ClubNumberPanel(Clone)/ClubContent/Scroll View/Grid").transform.childCount);

            // the rules tab, and the edit sent with type=2 (the panels close after it)
            Do("click ClubNumberPanel(Clone)/Tabs/btn2");
            Run(0.3);
            Assert.Equal("五精之家", Label("ClubNumberPanel(Clone)/RulePanel/lb_WuJingInfo0"));
            // The change-rule button reopens CreateFiveGoldClub filled from the club: its name,
            // its toggles and the 赶踏胡 sprite.
            Do("click ClubNumberPanel(Clone)/RulePanel/btn_ChangeRule");
            Run(0.3);
            Assert.Equal("五精之家", GameObject.Find("CreateFiveGoldClub(Clone)/ui_ClubName").GetComponent<UIInput>().value);
            // the club's 玩法 restored: 加二底花 (3) and 赶踏胡 (2)
            Assert.True(GameObject.Find("DiHua/Jia2DiHuaCheckBox").GetComponent<UIToggle>().value);
            Assert.False(GameObject.Find("DiHua/NoDiHuaCheckBox").GetComponent<UIToggle>().value);
            Assert.Equal("choose_btn_1", GameObject.Find("PlayMethod/btn_GanTaHu").GetComponent<UISprite>().spriteName);
            // and its base score (不设置, 255), which a resave would otherwise reset to 1
            GameObject[] baseScore = GameObject.Find("CreateFiveGoldClub(Clone)").GetComponent<CreateFiveGoldClub>().BaseScore;
            Assert.True(baseScore[4].GetComponent<UIToggle>().value);
            Assert.False(baseScore[0].GetComponent<UIToggle>().value);
            // Saving from the edit form must reach CreateClubInfof.aspx with type=2& in its query.
            Do("click CreateFiveGoldClub(Clone)/btn_CreateClub");
            Assert.True(RunUntil(() => AskedWith("CreateClubInfof.aspx", "type=2&"), 5));
        }
    }
}
