/*
 * Manages one server connection identified by m_Code. SendData wraps a main and sub command id and
 * a payload into a packet. EncryptBuffer writes a CmdInfo with size, version and check byte over
 * the packet's start, and the result is either queued in m_SendHandler or sent at once. Update,
 * called by the owner, works only while connected: it first parses every received command, then
 * flushes every queued outgoing packet. Connect replaces the socket with one whose receive
 * callback feeds m_ReceiveHandler, and CrevasseBuffer copies an incoming packet into a padded
 * buffer.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using LitJson;

/// <summary>
/// socket　管理　
/// </summary>
public class DFSocketManage
{
    public const int PACKET_MAX_SIZE = 8192; //最大包长8K
    public const int VER_SOCKET = 65; //数据版本


    /// <summary>
    /// Connection code passed to the socket, the receive handler and error messages; ELTEVIKFrame
    /// uses 1 for login and 2 for game.
    /// </summary>
    public int m_Code;


    ELTEVIK.NET.SocketClient m_socket;
    ELTEVIK.NET.DFReceiveHandler m_ReceiveHandler;
    ELTEVIK.NET.DFSendHandler m_SendHandler = new ELTEVIK.NET.DFSendHandler();


    public DFSocketManage(int code)
    {
        Debug.Log("DFSocketManage() " + code);
        m_Code = code;
        m_ReceiveHandler = new ELTEVIK.NET.DFReceiveHandler(code);
        Debug.Log("DFSocketManage() m_Code = " + m_Code);
        // This first socket has no log or receive handler attached; Connect builds the one that
        // carries traffic.
        m_socket =
            new ELTEVIK.NET.SocketClient(System.Net.Sockets.AddressFamily.InterNetwork, m_Code);
        
    }

    public void OnDestroy()
    {
        Debug.Log("DFSocketManage::OnDestroy");
        m_ReceiveHandler = null;
        m_SendHandler = null;
        m_socket = null;
    }

    public void Update()
    {
        if (m_socket != null && m_socket.Connected)
        {
            byte[] temp;
            // Receiving is handled before sending, so anything queued while parsing is flushed in
            // the same Update.
            while ((temp = m_ReceiveHandler.GetCmd()) != null)
            {
                m_ReceiveHandler.ParseCmd(temp);
            }

            while ((temp = m_SendHandler.GetCmd()) != null)
            {
                DoSendData(temp, temp.Length);
            }
        }
    }

    #region  网络层面

    /// <summary>
    /// 短连接
    /// </summary>
    /// <param name="host"></param>
    /// <param name="port"></param>
    public void Connect(string host, int port)
    {
        
        Debug.Log("连接Host值：" + host);
        try
        {
            // An already connected socket is closed before its replacement is made.
            if (GetConnected())
            {
                CloseSoket();
            }
            m_socket = new ELTEVIK.NET.SocketClient(System.Net.Sockets.AddressFamily.InterNetwork, m_Code);
            m_socket.m_eSocketLogEventHandler = OnSocketClientLog;
            m_socket.m_eSocketReceiveEventHandler = m_ReceiveHandler.Handle; 
            m_socket.ConnectServer(host, port);
        }
        catch (System.Exception)
        {

        }
    }

    void OnSocketClientLog(string log)
    {
        Debug.LogError(log);
        // The message ends with "&" and the code, so a handler of Socket_Event_Connect_Error can
        // tell which connection failed.
        string str = "连接失败,请检查网络后重试或重启游戏(" + m_Code + "):" + log + "&" + m_Code; ;
        DFMessageEvent.Instance.SendMessage("Socket_Event_Connect_Error", str);
    }

    public bool GetConnected()
    {
        if (m_socket != null)
        {
            return m_socket.Connected;
        }
        return false;
    }

    public void SendCmd(ushort wMainCmdID, ushort wSubCmdID, bool queue = true)
    {
        SendData(wMainCmdID, wSubCmdID, new byte[] { }, queue);
    }
    public void SendData(ushort wMainCmdID, ushort wSubCmdID, byte[] cbData, bool queue = true)
    {
        SendData(wMainCmdID, wSubCmdID, cbData, cbData.Length, queue);
    }
    public void SendData(ushort wMainCmdID, ushort wSubCmdID, byte[] cbData, int nDataSize, bool queue = true)
    {
        CmdBuffer CommandBuffer = new CmdBuffer();
        CommandBuffer.head.cmdCommand.wMainCmdID = wMainCmdID;
        CommandBuffer.head.cmdCommand.wSubCmdID = wSubCmdID;
        CommandBuffer.cbBuffer = cbData;
        byte[] cbCommandBuffer = CommandBuffer.ToArray();

        // The packet is the command head followed by exactly nDataSize payload bytes, so nDataSize
        // must not exceed cbData's length.
        byte[] PacketBuffer = new byte[CmdHead.Size + nDataSize];
        Memory.CopyMemory(cbCommandBuffer, 0, PacketBuffer, 0, CmdHead.Size + nDataSize);

        byte[] cbSendBuffer = EncryptBuffer(PacketBuffer, PacketBuffer.Length);
        // With queue true, the packet waits for the next connected Update; with false, it goes out
        // now or, if not connected, is dropped.
        if (queue)
        {
            m_SendHandler.SetCmd(cbSendBuffer);
        }
        else
        {
            DoSendData(cbSendBuffer, cbSendBuffer.Length);
        }
    }

    void DoSendData(byte[] cbData, int nDataSize)
    {
        // Data sent while disconnected is discarded without notice.
        if (m_socket.Connected)
        {
            m_socket.SendData(cbData);
        }
    }

    /// <summary>
    ///  关闭SOKET连接　
    /// </summary>
    public void CloseSoket()
    {
        if (m_socket != null)
        {
            m_socket.DisConnet();
            // Clearing the field makes GetConnected return false and Update skip its work until
            // Connect runs again.
            m_socket = null;
        }
    }
    #endregion

    //加密
    public byte[] EncryptBuffer(byte[] buffer, int nDataSize)
    {
        //长度效验
        int nEncryptSize = 0;
        // Padding is the number of bytes that would bring the part after CmdInfo to a multiple of
        // 4, the size of uint: 6 payload bytes give 6 % 4 = 2, so a padding of 2.
        int nHeadSize = (int)CmdInfo.Size;
        int nSourceSize = nDataSize - nHeadSize;
        if ((nSourceSize % Marshal.SizeOf(typeof(uint))) != 0)
            nEncryptSize = Marshal.SizeOf(typeof(uint)) - (nSourceSize % Marshal.SizeOf(typeof(uint)));

        //效验码与字节映射
        CmdInfo Info = new CmdInfo();
        byte[] cbDataBuffer;
        int TotalCount = nDataSize + nEncryptSize;
        cbDataBuffer = new byte[TotalCount];
        Memory.CopyMemory(buffer, 0, cbDataBuffer, 0, buffer.Length);
        byte checkCode = 0;
        // Sums every byte after the CmdInfo header into a byte, wrapping at 256.
        for (int i = nHeadSize; i < nDataSize; ++i)
            checkCode += buffer[i];
        // Stores the two's complement, so the body sum plus the check byte is 0 mod 256: a sum of
        // 0x30 gives ~0x30 = 0xCF, plus 1 is 0xD0.
        Info.cbCheckCode = (byte)((byte)(~checkCode) + 1);
        Info.wDataSize = (ushort)nDataSize;
        Info.cbMessageVer = VER_SOCKET;
        // The header overwrites the first CmdInfo.Size bytes of the packet.
        Memory.CopyMemory(Info.ToArray(), 0, cbDataBuffer, 0, nHeadSize);

        //加密映射
        byte[] cbBuffer = new byte[nDataSize];
        // Only the first nDataSize bytes are returned, so the padded buffer's extra bytes never
        // leave this method.
        Memory.CopyMemory(cbDataBuffer, 0, cbBuffer, 0, nDataSize);
        return cbBuffer;
    }

    /// <summary>
    /// Builds a buffer of wDataSize plus the same padding and leaves any bytes it does not copy as
    /// zero; no byte mapping is applied.
    /// </summary>
    public static byte[] CrevasseBuffer(byte[] Buffer, ushort wDataSize)
    {
        //长度效验
        int nEncryptSize = 0;
        int nHeadSize = CmdInfo.Size;
        int nSourceSize = wDataSize - nHeadSize;
        if ((nSourceSize % Marshal.SizeOf(typeof(uint))) != 0)
            nEncryptSize = Marshal.SizeOf(typeof(uint)) - (nSourceSize % Marshal.SizeOf(typeof(uint)));

        byte[] cbDataBuffer = new byte[wDataSize + nEncryptSize];

        CmdInfo Info = new CmdInfo();
        Info.Init(Buffer);
        // Copies the size stated in the incoming CmdInfo, bounded by both buffer lengths: a stated
        // size of 20 with a 16-byte Buffer copies 16 bytes.
        int nCopySize = Math.Min((int)Info.wDataSize, Math.Min(Buffer.Length, cbDataBuffer.Length));
        Memory.CopyMemory(Buffer, 0, cbDataBuffer, 0, nCopySize);
        //字节映射
        return cbDataBuffer;
    }

}
