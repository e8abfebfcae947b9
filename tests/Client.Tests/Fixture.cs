using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The tests share the player's static state (the engine, ELTEVIKFrame, Global): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Client.Tests
{
    /// <summary>A fresh player with its own persistent folder, the servers' stand-in running, the web hosts
    /// reached through http_proxy as the README starts the player.</summary>
    public abstract class PlayerTest : IDisposable
    {
        static PlayerTest()
        {
            // Set before the player starts, so its web requests go through the local server's HTTP
            // port.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + GameServer.Server.HttpPort);
            GameServer.Server.Start();
            GameServer.Server.UserID("tester");   // 100001, as the web answers under www/ name the player, whatever class runs first
        }

        /// <summary>
        /// Packets the server received from the player in this test, read and written only under a
        /// lock.
        /// </summary>
        readonly List<(ushort main, ushort sub, byte[] body)> m_Sent = new List<(ushort, ushort, byte[])>();
        void Record(ushort main, ushort sub, byte[] body) { lock (m_Sent) m_Sent.Add((main, sub, body)); }

        /// <summary>How many packets of main/sub the servers' stand-in received in this test.</summary>
        protected int Count(int main, int sub) { lock (m_Sent) return m_Sent.FindAll(p => p.main == main && p.sub == sub).Count; }

        /// <summary>The last packet of main/sub the servers' stand-in received, or null.</summary>
        protected byte[] SentBody(int main, int sub) { lock (m_Sent) return m_Sent.FindLast(p => p.main == main && p.sub == sub).body; }

        protected PlayerTest()
        {
            GameServer.Server.Received += Record;
            // After the reset, DFMessageEvent's private static queue is emptied by reflection, so
            // events left by the previous test are not delivered in this one. Renaming
            // m_EventQueue breaks every test at construction.
            Engine.Reset();
            ((Queue)typeof(DFMessageEvent).GetField("m_EventQueue", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            // Global is static and outlives the engine reset, so the login host and the
            // account-switch and WeChat flags are restored here.
            Global.LoginIP = Define.LOGIN_SERVER_HOST;
            Global.isExchangeAccount = false;
            Global.wechatLogin = false;
            GotyeAPI.GetInstance().Logout();
            // Each test gets a new temporary folder, so nothing saved by an earlier test is read
            // back.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
        }

        protected static void Start(string scene = "Login")
        {
            UnityPlayer.Player.Start(scene);
        }

        /// <summary>Runs frames of 0.1 s of game time, ten times faster than real time, until the condition
        /// holds; false when it does not within the given game seconds.</summary>
        protected static bool RunUntil(Func<bool> condition, double seconds = 20)
        {
            // Each step is one 0.1 s frame plus a 10 ms sleep. For seconds = 5 that is at most 50
            // frames, about half a second of real time plus the frames themselves.
            for (double t = 0; t < seconds; t += 0.1)
            {
                Engine.Frame(0.1f);
                if (condition()) return true;
                Thread.Sleep(10);
            }
            // a slow machine: the servers' answers get the same time on the clock, frames without game time
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(10))
            {
                // The second phase waits the same number of real seconds with zero-length frames,
                // so game timers do not run on while it waits.
                Engine.Frame(0f);
                if (condition()) return true;
            }
            // One last check after the deadline.
            return condition();
        }

        protected static void Run(double seconds)
        {
            // Advances game time with no condition. Run(7.2) gives about 7.2 game seconds in 0.1 s
            // steps.
            for (double t = 0; t < seconds; t += 0.1)
            {
                Engine.Frame(0.1f);
                Thread.Sleep(10);
            }
        }

        protected static void Do(string command) { UnityPlayer.Player.Command(command); }

        protected static string Label(string path)
        {
            GameObject go = UnityPlayer.Player.Find(path);
            return go == null ? null : go.GetComponent<UILabel>().text;
        }

        /// <summary>Logged in, 五精 picked and its club list (tagGameClub rows of 121/1) answered: the lobby's game panel.</summary>
        protected static void PickWuJing(byte[] clubs)
        {
            LogIn();
            Do("click WuJingGameButtonItem(Clone)");
            // The list is sent right after the click, without waiting for the player's own 121/1
            // request.
            GameServer.Server.Send(CmdClub.MDM_GP_CLUB, CmdClub.SUB_GP_LIST_CLUB, clubs);
            Assert.True(RunUntil(() => GameObject.Find("ClubMain/ChooseType") != null, 5));
            Run(0.3);
        }

        /// <summary>A 五精 tagGameClub as the login server sends it in 121/1 (255: the owner left it free).</summary>
        protected static byte[] Club(uint id, string name, uint owner, uint status, string describe,
            ushort tables = 6, byte rounds = 255, uint baseScore = 255, uint ganTaHu = 1, uint diHua = 1)
        {
            byte[] n = Encoding.GetEncoding(936).GetBytes(name), d = Encoding.GetEncoding(936).GetBytes(describe);
            // Layout: id, 64-byte name, owner, kind 333, status, 280 zero bytes, a long, 64-byte
            // description, tables, rounds, two zero bytes and 40 zero bytes. Then a count of 14
            // and 14 rule dwords: rule 1 is ganTaHu, rule 3 baseScore, rule 5 diHua.
            return new GameServer.Writer().DWord(id).Bytes(n, 64).DWord(owner).Word(333).DWord(status).Zero(128).Zero(152).Long(0)
                .Bytes(d, 64).Word(tables).Byte(rounds).Byte(0).Byte(0).Zero(40).Int(14).DWord(2).DWord(ganTaHu).DWord(1).DWord(baseScore).DWord(1).DWord(diHua)
                .DWord(1).DWord(1).DWord(1).DWord(1).DWord(1).DWord(1).DWord(1).DWord(1).ToArray();
        }

        /// <summary>The cards in the hand's ten columns (CardGroup_1 to CardGroup_10).</summary>
        protected static int HandCards()
        {
            int n = 0;
            for (int i = 1; i <= 10; i++) n += GameObject.Find("CardGroup_" + i).transform.childCount;
            return n;
        }

        /// <summary>The hand's card of that value, as a path the player takes (CardGroup_N/Card(Clone)[i]).</summary>
        protected static string CardPath(byte value)
        {
            for (int g = 1; g <= 10; g++)
            {
                Transform group = GameObject.Find("CardGroup_" + g).transform;
                // Columns are searched from 1 to 10 and each column from its first child, so the
                // first match in that order is returned.
                for (int i = 0; i < group.childCount; i++)
                    if (group.GetChild(i).GetComponent<Card>().Value == value) return "CardGroup_" + g + "/Card(Clone)[" + i + "]";
            }
            return null;
        }

        /// <summary>A CMD_GR_UserStatus of 202/111.</summary>
        protected static byte[] UserStatus(uint user, ushort table, ushort chair, byte status)
        {
            return new GameServer.Writer().DWord(user).Word(table).Word(chair).Byte(status).ToArray();
        }

        /// <summary>Started, and the login socket reached the stand-in through the client's own fallback.</summary>
        protected static void StartConnected()
        {
            Start();
            Assert.True(RunUntil(() => ELTEVIKFrame.LoginSocket.GetConnected() && Global.LoginIP == "127.0.0.1"));
            // An extra game second after connecting, before any input is given.
            Run(1);
        }

        /// <summary>Logged in with an account from the login screen: the lobby (Main) is loaded.</summary>
        protected static void LogIn(string account = "tester", string password = "secret")
        {
            StartConnected();
            Do("type UI_iptLoginUsername " + account);
            Do("type UI_iptLoginPassword " + password);
            Do("click UI_BtnLogin");
            Assert.True(RunUntil(() => Application.loadedLevelName == "Main" && MainManager.Instance != null));
            Run(0.5);
        }

        public virtual void Dispose()
        {
            GameServer.Server.Received -= Record;
            // the player leaves its table: the server keeps no seat for the next test's logon
            uint me = DataManager.Instance?.UserData?.userID ?? 0;
            // me is 0 when no user data exists (the ?. chain covers a missing DataManager or
            // user), and then no status is sent.
            if (me != 0) GameServer.Server.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_STATUS, UserStatus(me, 0xFFFF, 0xFFFF, CmdGlobal.US_FREE));
            // The sockets are closed only when the frame exists, that is when the player was
            // started.
            if (ELTEVIKFrame.Instance != null) { ELTEVIKFrame.LoginSocket.CloseSoket(); ELTEVIKFrame.GameSocket.CloseSoket(); }
            Engine.Reset();
        }
    }
}
