// Stand-in for the game's servers, on 127.0.0.1. It does not play the game:
//   - the login server (Define.LOGIN_SERVER_PORT, 32200): answers the version check (AllowConnect 0) and the
//     logon by account with the account that was sent (an account named qunzhu... has the group owner's
//     right 0x100), the game kinds and the server lists (each server at 127.0.0.1 on the game server port),
//     then the logon finish;
//   - the game server (GamePort, 32300, the port its server list hands out): answers the logon by user ID
//     (the user, at the seat the last status pushed for it gave, and its TableCount free tables) and the
//     heartbeat (201/200, answered in kind);
//   - the web API and download hosts over HTTP (HttpPort, 32280; start the player with
//     http_proxy=http://127.0.0.1:32280): each request answered from the file www/HOST/PATH (or
//     www/HOST/PATH@NAME=VALUE where the request carries that parameter), 404 where there is none.
// Every packet received is printed (recv main=.. sub=.. size=..). A line "send MAIN SUB HEX" on standard input
// pushes any packet to the last connection, so a tester plays the server's part of any other reply; "close"
// closes the last connection, as a lost network does.
// Packets are framed, encoded and decoded with the client's own classes (CmdHead, DFSocketManage, StructBase).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ELTEVIK.NET;

namespace GameServer
{
    /// <summary>Writes a packet body field by field, as the client's structs read it.</summary>
    public class Writer : StructBase
    {
        public Writer Word(int v) { WriteWord((ushort)v); return this; }
        public Writer DWord(uint v) { WriteDWord(v); return this; }
        public Writer Int(int v) { WriteINT(v); return this; }
        public Writer Long(long v) { WriteLongLong(v); return this; }
        public Writer Byte(int v) { WriteByte((byte)v); return this; }
        public Writer Bytes(byte[] v, int size) { WriteBytes(v ?? new byte[0], size); return this; }
        public Writer Str(string v, int size) { return Bytes(Utility.UTF8ToGBKBytes(v), size); }
        public Writer Zero(int size) { return Bytes(new byte[size], size); }
    }

    /// <summary>Reads a request body as the client's structs write it.</summary>
    public class Reader : StructBase
    {
        public Reader(byte[] data) { Init(data); }
        public uint DWord() { return ReadDWord(); }
        public string Str(int size) { return ReadString(size); }
    }

    public class Connection
    {
        public readonly string Name;
        readonly Socket m_Socket;
        readonly DFReceiveHandler m_Frames = new DFReceiveHandler(0);
        readonly Action<Connection, ushort, ushort, byte[]> m_Handler;
        static readonly DFSocketManage s_Codec = new DFSocketManage(0);

        public Connection(string name, Socket socket, Action<Connection, ushort, ushort, byte[]> handler)
        {
            Name = name; m_Socket = socket; m_Handler = handler;
        }

        public void Run()
        {
            byte[] buf = new byte[8192];
            try
            {
                int n;
                while ((n = m_Socket.Receive(buf)) > 0)
                {
                    m_Frames.Handle(buf, n);
                    byte[] packet;
                    while ((packet = m_Frames.GetCmd()) != null) Parse(packet);
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
            Server.Print(Name + " closed");
        }

        void Parse(byte[] packet)
        {
            byte[] data = DFSocketManage.CrevasseBuffer(packet, (ushort)packet.Length);
            CmdHead head = new CmdHead();
            head.Init(data);
            byte[] body = new byte[head.cmdInfo.wDataSize - CmdHead.Size];
            Array.Copy(data, CmdHead.Size, body, 0, body.Length);
            Server.Print("recv " + Name + " main=" + head.cmdCommand.wMainCmdID + " sub=" + head.cmdCommand.wSubCmdID + " size=" + body.Length);
            Server.OnReceived(head.cmdCommand.wMainCmdID, head.cmdCommand.wSubCmdID, body);
            m_Handler(this, head.cmdCommand.wMainCmdID, head.cmdCommand.wSubCmdID, body);
        }

        /// <summary>Frames and sends a packet as DFSocketManage.SendData builds it.</summary>
        public void Send(int main, int sub, byte[] body)
        {
            CmdBuffer buffer = new CmdBuffer();
            buffer.head.cmdCommand.wMainCmdID = (ushort)main;
            buffer.head.cmdCommand.wSubCmdID = (ushort)sub;
            buffer.cbBuffer = body;
            byte[] packet = new byte[CmdHead.Size + body.Length];
            Memory.CopyMemory(buffer.ToArray(), 0, packet, 0, packet.Length);
            byte[] wire = s_Codec.EncryptBuffer(packet, packet.Length);
            try { m_Socket.Send(wire); } catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
            Server.Print("send " + Name + " main=" + main + " sub=" + sub + " size=" + body.Length);
        }

        public void Close() { m_Socket.Close(); }
    }

    public static class Server
    {
        public const int GamePort = 32300;
        public const int TableCount = 100;
        public const int HttpPort = 32280;
        static readonly object s_Print = new object();
        static Connection s_Last;
        static readonly Dictionary<string, uint> s_Accounts = new Dictionary<string, uint>();
        static readonly Dictionary<uint, CMD_GR_UserStatus> s_Seats = new Dictionary<uint, CMD_GR_UserStatus>();
        public static string WwwRoot = Path.Combine(AppContext.BaseDirectory, "www");
        /// <summary>Each packet received (main, sub, body), for a test to read what the client sent.</summary>
        public static event Action<ushort, ushort, byte[]> Received;
        internal static void OnReceived(ushort main, ushort sub, byte[] body) { Received?.Invoke(main, sub, body); }
        /// <summary>Each HTTP request's URL, for a test to read what the client asked.</summary>
        public static event Action<Uri> HttpRequested;

        public static void Print(string line) { lock (s_Print) Console.Out.WriteLine(line); }

        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            Start();
            Print("login server 127.0.0.1:" + Define.LOGIN_SERVER_PORT + ", game server 127.0.0.1:" + GamePort
                + ", http 127.0.0.1:" + HttpPort + " (http_proxy=http://127.0.0.1:" + HttpPort + ")");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 0) continue;
                if (p[0] == "quit") break;
                if (p[0] == "close") { Close(); continue; }
                if (p[0] == "send" && p.Length >= 3)
                {
                    try { Send(int.Parse(p[1]), int.Parse(p[2]), p.Length > 3 ? Convert.FromHexString(p[3]) : new byte[0]); }
                    catch (FormatException e) { Print(e.Message); }
                }
                else Print("send MAIN SUB HEX | close | quit");
            }
            return 0;
        }

        /// <summary>Pushes a packet to the last connection; a user's status is kept as its seat.</summary>
        public static void Send(int main, int sub, byte[] body)
        {
            if (main == CmdGame.MDM_GR_USER && sub == CmdGame.SUB_GR_USER_STATUS)
            {
                CMD_GR_UserStatus status = new CMD_GR_UserStatus();
                status.Init(CmdStruct.PolishingStruct(body, CMD_GR_UserStatus.Size));
                s_Seats[status.dwUserID] = status;
            }
            if (s_Last == null) Print("no connection");
            else s_Last.Send(main, sub, body);
        }

        /// <summary>Closes the last connection, as a lost network does.</summary>
        public static void Close()
        {
            if (s_Last == null) Print("no connection");
            else s_Last.Close();
        }

        static bool s_Started;

        public static void Start()
        {
            if (s_Started) return;
            s_Started = true;
            Listen(Define.LOGIN_SERVER_PORT, "login", Login);
            Listen(GamePort, "game", Game);
            TcpListener http = new TcpListener(IPAddress.Loopback, HttpPort);
            http.Start();
            new Thread(() => { while (true) { Socket s = http.AcceptSocket(); new Thread(() => Http(s)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
        }

        static void Listen(int port, string name, Action<Connection, ushort, ushort, byte[]> handler)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    Connection c = new Connection(name, listener.AcceptSocket(), handler);
                    s_Last = c;
                    Print(name + " connected");
                    new Thread(c.Run) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>The user ID of an account: the same account gets the same ID while the server runs.</summary>
        public static uint UserID(string account)
        {
            lock (s_Accounts)
            {
                if (!s_Accounts.TryGetValue(account, out uint id)) s_Accounts[account] = id = (uint)(100001 + s_Accounts.Count);
                return id;
            }
        }

        static readonly (GameType kind, string name)[] s_Kinds =
        {
            (GameType.SDR5A, "五精"), (GameType.SDR3A, "三精"), (GameType.FLS, "上大人"), (GameType.SDRSDZ, "耍刁子"), (GameType.SDRSBG, "双别杠"),
        };

        static void Login(Connection c, ushort main, ushort sub, byte[] body)
        {
            if (main == CmdPlatform.MDM_GP_UPDATE && sub == CmdPlatform.SUB_GP_CHECK_UPDATE_REQ)
            {
                // CMD_GP_Version: the client may connect, no update
                c.Send(CmdPlatform.MDM_GP_UPDATE, CmdPlatform.SUB_GP_CHECK_UPDATE_ASK, new Writer().Byte(0).Byte(0).Word(0)
                    .DWord((uint)Define.ClientContral).Zero(1024).Word(0).Zero(1024).ToArray());
            }
            else if (main == CmdPlatform.MDM_GP_LOGON && sub == CmdPlatform.SUB_GP_LOGON_ACCOUNTS)
            {
                Reader r = new Reader(body);
                r.DWord();
                string account = r.Str(32);
                string password = r.Str(33);
                Print("logon account=" + account + " password=" + password);
                LogonSuccess(c, account, password);
            }
        }

        static void LogonSuccess(Connection c, string account, string password)
        {
            uint id = UserID(account);
            Writer w = new Writer().Word(0).Byte(0).Byte(1).Byte(0)             // face, gender, account type, member
                .DWord(id).DWord(id).DWord(0).Int(0).Int(0)                      // user ID, game ID, experience, loveliness, medal
                .DWord(0).Byte(0).Byte(0).Int(0).Int(0).Int(0).Int(0).Byte(0)    // face version .. daily award
                .Byte(0).Int(0).Int(0).Long(0)                                   // gold flag, daily lose/win, score
                .DWord(0).DWord(0).DWord(0).DWord(0).DWord(0).Byte(0).Zero(33); // win/lost/draw/flee, game point, certified, token
            byte[] acc = Utility.UTF8ToGBKBytes(account), pass = Utility.UTF8ToGBKBytes(password);
            w.Word(acc.Length).Word(CmdPlatform.DTP_USER_ACCOUNTS).Bytes(acc, acc.Length);
            w.Word(pass.Length).Word(CmdPlatform.DTP_USER_PASS).Bytes(pass, pass.Length);
            if (account.StartsWith("qunzhu")) w.Word(4).Word(CmdPlatform.DTP_USER_RIGHT).Int(0x100);   // a group owner's right
            c.Send(CmdPlatform.MDM_GP_LOGON, CmdPlatform.SUB_GP_LOGON_SUCCESS, w.ToArray());

            Writer kinds = new Writer(), servers = new Writer();
            for (int i = 0; i < s_Kinds.Length; i++)
            {
                kinds.Word(i).Word(1).Word((int)s_Kinds[i].kind).DWord(0).DWord(0).Str(s_Kinds[i].name, 32).Zero(32).Zero(128).DWord(0);
                servers.Word(i).Word((int)s_Kinds[i].kind).Word((int)s_Kinds[i].kind * 100 + 11).Word(1).Word(GamePort)
                    .DWord(0x0100007F).DWord(0x0100007F).DWord(0).Str(s_Kinds[i].name, 32)   // 127.0.0.1
                    .Word((int)GameServerType.PrivateRoom).Word(0).Byte(0).Long(0);
            }
            c.Send(CmdPlatform.MDM_GP_SERVER_LIST, CmdPlatform.SUB_GP_LIST_KIND, kinds.ToArray());
            c.Send(CmdPlatform.MDM_GP_SERVER_LIST, CmdPlatform.SUB_GP_LIST_SERVER, servers.ToArray());
            c.Send(CmdPlatform.MDM_GP_SERVER_LIST, CmdPlatform.SUB_GP_LIST_FINISH, new byte[0]);
            c.Send(CmdPlatform.MDM_GP_LOGON, CmdPlatform.SUB_GP_LOGON_FINISH, new byte[0]);
        }

        static void Game(Connection c, ushort main, ushort sub, byte[] body)
        {
            if (main == CmdGame.MDM_GR_LOGON && sub == CmdGame.SUB_GR_LOGON_USERID)
            {
                CMD_GR_LogonByUserID logon = new CMD_GR_LogonByUserID();
                logon.Init(body);
                Print("game logon user=" + logon.dwUserID);
                CMD_GR_LogonSuccess ok = new CMD_GR_LogonSuccess { dwUserID = logon.dwUserID };
                c.Send(CmdGame.MDM_GR_LOGON, CmdGame.SUB_GR_LOGON_SUCCESS, ok.ToArray());
                c.Send(CmdGame.MDM_GR_USER, CmdGame.SUB_GR_USER_COME, UserCome(logon.dwUserID));
                c.Send(CmdGame.MDM_GR_STATUS, CmdGame.SUB_GR_TABLE_INFO, new Writer().Word(TableCount).ToArray());   // its tables, all free
                c.Send(CmdGame.MDM_GR_LOGON, CmdGame.SUB_GR_LOGON_FINISH, new byte[0]);
            }
            else if (main == CmdGame.MDM_GR_LOGON && sub == CmdGame.SUB_GR_DETECT_SOCKET)
                c.Send(main, sub, new byte[0]);
        }

        /// <summary>The user who logged on, at its seat (or standing: no table, no chair), as tagUserInfoHead and its account.</summary>
        public static byte[] UserCome(uint userID)
        {
            CMD_GR_UserStatus seat;
            if (!s_Seats.TryGetValue(userID, out seat) || seat.cbUserStatus < CmdGlobal.US_SIT)
                seat = new CMD_GR_UserStatus { wTableID = 0xFFFF, wChairID = 0xFFFF, cbUserStatus = CmdGlobal.US_FREE };
            string account = s_Accounts.FirstOrDefault(a => a.Value == userID).Key ?? userID.ToString();
            Writer w = new Writer().Word(0).DWord(userID).DWord(userID).DWord(0).DWord(0).Int(0).DWord(0)  // face .. master right
                .Byte(0).Byte(0).Byte(0).Word(seat.wTableID).Word(seat.wChairID).Byte(seat.cbUserStatus)    // gender .. status
                .Zero(52).DWord(0).DWord(0x0100007F).Zero(60)                                             // score, face version, IP, props
                .Byte(0).Int(0).Int(0).Byte(0).DWord(0).Byte(0).Int(0).Int(0);
            byte[] acc = Utility.UTF8ToGBKBytes(account);
            w.Word(acc.Length).Word(CmdPlatform.DTP_USER_ACCOUNTS).Bytes(acc, acc.Length);
            return w.ToArray();
        }

        /// <summary>One HTTP request, as a proxy gets it (GET http://host/path): the file www/host/path.</summary>
        static void Http(Socket s)
        {
            using (NetworkStream ns = new NetworkStream(s, true))
            {
                StreamReader reader = new StreamReader(ns, Encoding.ASCII);
                string request = reader.ReadLine();
                string header, host = "";
                while (!string.IsNullOrEmpty(header = reader.ReadLine()))
                    if (header.StartsWith("Host:", StringComparison.OrdinalIgnoreCase)) host = header.Substring(5).Trim();
                if (request == null) return;
                string target = request.Split(' ')[1];
                Uri uri = Uri.TryCreate(target, UriKind.Absolute, out Uri abs) ? abs : new Uri("http://" + host + target);
                HttpRequested?.Invoke(uri);
                string file = Path.Combine(WwwRoot, uri.Host, uri.AbsolutePath.TrimStart('/'));
                // an answer that depends on a parameter stands in PATH@NAME=VALUE, beside the plain one
                foreach (string pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
                    if (File.Exists(file + "@" + Uri.UnescapeDataString(pair))) { file = file + "@" + Uri.UnescapeDataString(pair); break; }
                bool found = File.Exists(file);
                byte[] content = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("not found");
                Print("http " + request.Split(' ')[0] + " " + uri + " -> " + (found ? "200" : "404"));
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Length: " + content.Length
                    + "\r\nContent-Type: text/plain; charset=utf-8\r\nConnection: close\r\n\r\n");
                ns.Write(head, 0, head.Length);
                ns.Write(content, 0, content.Length);
            }
        }
    }
}
