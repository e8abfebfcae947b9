/*
 * Tests the frame's string-keyed message bus and the socket layer's packet framing. Receiver and
 * Recorder only collect what reaches them. The framing test captures the bytes DFSocketManage
 * writes to a loopback listener, then feeds those bytes to a DFReceiveHandler whole, joined and
 * split, and checks what ParseCmd dispatches to the Recorder.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using ELTEVIK.NET;
using Xunit;

namespace Client.Tests
{
    public class NetworkTests : PlayerTest
    {
        class Receiver : DFICommand
        {
            public readonly List<Message> Got = new List<Message>();
            public void Execute(Message message) { Got.Add(message); }
        }

        class Recorder : DFDispatch
        {
            public readonly List<(ushort main, ushort sub, byte[] body)> Got = new List<(ushort, ushort, byte[])>();
            public void Dispatch(CmdCommand cmd, byte[] data, int code) { Got.Add((cmd.wMainCmdID, cmd.wSubCmdID, data)); }
        }

        [Fact]
        public void MessageBusDeliversToRegisteredReceiversUntilRemoved()
        {
            new ELTEVIKFrame(new Recorder());
            DFMessageEvent bus = ELTEVIKFrame.MessageEvent;
            Receiver r = new Receiver();
            bus.RegMultiCmd(r, new[] { "A", "B" });
            bus.SendMessage("A", 1);
            // No receiver is registered for "C", so only "A" reaches r.
            bus.SendMessage("C", 2);
            bus.FixedUpdate(); bus.FixedUpdate();
            Assert.Single(r.Got);
            Assert.Equal("A", r.Got[0].Name);
            Assert.Equal(1, r.Got[0].Body);

            // After "A" is removed only "B" is delivered, so the list ends with the first "A" and
            // the new "B".
            bus.RemoveMultiCmd(r, new[] { "A" });
            bus.SendMessage("A"); bus.SendMessage("B");
            bus.FixedUpdate(); bus.FixedUpdate();
            Assert.Equal(new[] { "A", "B" }, r.Got.ConvertAll(m => m.Name));
        }

        /// <summary>The bytes DFSocketManage puts on the wire for one SendData.</summary>
        static byte[] Wire(DFSocketManage socket, TcpListener listener, ushort main, ushort sub, byte[] body)
        {
            socket.SendData(main, sub, body, false);
            // The connection made by Connect is accepted only now, after SendData; one Read of up
            // to 8192 bytes is taken as the whole packet for these small bodies.
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                byte[] buf = new byte[8192];
                int n = peer.GetStream().Read(buf, 0, buf.Length);
                Array.Resize(ref buf, n);
                return buf;
            }
        }

        [Fact]
        public void PacketsBuiltBySocketManageAreReadBackWhenTwoArriveInOneReadOrSplit()
        {
            Recorder rec = new Recorder();
            new ELTEVIKFrame(rec);
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            DFSocketManage socket = new DFSocketManage(SocketCode.LoginSever);
            socket.Connect("127.0.0.1", port);
            byte[] first = Wire(socket, listener, 101, 110, new byte[] { 1, 2, 3 });
            // Wire disposes the accepted peer, so the socket connects again before the second
            // packet.
            socket.Connect("127.0.0.1", port);
            byte[] second = Wire(socket, listener, 404, 203, new byte[0]);
            socket.CloseSoket();
            listener.Stop();

            DFReceiveHandler handler = new DFReceiveHandler(SocketCode.LoginSever);
            byte[] both = new byte[first.Length + second.Length];
            first.CopyTo(both, 0);
            second.CopyTo(both, first.Length);
            // Two packets in one read must give two commands.
            handler.Handle(both, both.Length);
            // a packet split across two reads is held until its rest arrives
            handler.Handle(first, 5);
            // The bytes after the first five complete the held packet, giving the third command.
            byte[] rest = new byte[first.Length - 5];
            Array.Copy(first, 5, rest, 0, rest.Length);
            handler.Handle(rest, rest.Length);

            // GetCmd returns null once no complete packet is queued; each packet it returns is
            // dispatched to the Recorder by ParseCmd.
            byte[] packet;
            while ((packet = handler.GetCmd()) != null) handler.ParseCmd(packet);
            Assert.Equal(3, rec.Got.Count);
            Assert.Equal((ushort)101, rec.Got[0].main);
            Assert.Equal((ushort)110, rec.Got[0].sub);
            Assert.Equal(new byte[] { 1, 2, 3 }, rec.Got[0].body);
            Assert.Equal((ushort)404, rec.Got[1].main);
            Assert.Equal((ushort)203, rec.Got[1].sub);
            // A packet with an empty body reaches the dispatcher as an empty array.
            Assert.Empty(rec.Got[1].body);
            Assert.Equal(new byte[] { 1, 2, 3 }, rec.Got[2].body);
        }
    }
}
