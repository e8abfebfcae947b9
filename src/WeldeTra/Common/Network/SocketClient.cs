/*
 * Wraps TcpClient with an asynchronous connect, a receive loop and asynchronous sends that report
 * through public delegate fields. ConnectServer starts BeginConnect and blocks the caller for up
 * to 3 seconds on m_mreConnectDone, which OnConnect sets whatever the outcome. After a successful
 * connect, OnConnect stores the stream, starts ReceiveData, and posts
 * "Socket_Event_OnConnect_Success" with m_Code to the DFMessageEvent bus. OnReceive keeps exactly
 * one read outstanding by starting the next BeginRead from inside its own callback. SendData
 * depends on m_nsNetworkStream, which is set only by a successful OnConnect.
 */
using System;
using System.Threading;
using System.Net.Sockets;

namespace ELTEVIK.NET
{
	public class SocketClient : TcpClient
	{
		/// <summary>
		/// SocketClient连接回调
		/// </summary>
		public delegate void SocketConnectEventHandler();
		/// <summary>
		/// SocketClient关闭回调
		/// </summary>
		public delegate void SocketCloseEventHandler();
		/// <summary>
		/// SocketClient发送回调
		/// </summary>
		public delegate void SocketSendEventHandler();
		/// <summary>
		/// SocketClient接收回调
		/// </summary>
		public delegate void SocketReceiveEventHandler(byte[] data,int length);
		public delegate void SocketLogEventHandler(string log);
		/// <summary>
		/// SocketClient异常回调
		/// </summary>
		public delegate void DFSocketEventHandler(DFSocketEvent e);

		/// <summary>
		/// Callers assign these fields directly. Connect, receive, send and close handlers run on
		/// asynchronous I/O callback threads, not on the thread that called ConnectServer.
		/// </summary>
		public SocketConnectEventHandler m_eSocketConnectEventHandler;
		public SocketCloseEventHandler m_eSocketCloseEventHandler;
		public SocketSendEventHandler m_eSocketSendEventHandler;
		public SocketReceiveEventHandler m_eSocketReceiveEventHandler;
		public SocketLogEventHandler m_eSocketLogEventHandler;
		public DFSocketEventHandler m_eDFSocketEventHandler;

		// 服务器ip域名
		string strIpDomain;
		// 服务 端口
		int nPort;
		// 唯一标识 区分各种连接
		public int m_Code = 0;

		private NetworkStream m_nsNetworkStream;
		/// <summary>
		/// Reset at the start of each ConnectServer call and set in OnConnect's finally block.
		/// </summary>
		private ManualResetEvent m_mreConnectDone = new ManualResetEvent(false);
		private bool m_bIsConnectsuccessful = false;

		/// <summary>
		/// SocketClient构造
		/// </summary>
		/// <param name="code">唯一标识</param>
		public SocketClient(int code) : base()
		{
			m_Code = code;
		}

		/// <summary>
		/// SocketClient构造
		/// </summary>
		/// <param name="addressFamily"></param>
		/// <param name="code"></param>
		public SocketClient(AddressFamily addressFamily, int code) : base(addressFamily)
		{
			m_Code = code;
		}

		/// <summary>
		/// 异步连接服务器
		/// </summary>
		/// <param name="strIpDomain"></param>
		/// <param name="nPort"></param>
		public void ConnectServer(string strIpDomain,int nPort)
		{
			UnityEngine.Debug.Log("ConnectServer code = " + m_Code);
			this.strIpDomain = strIpDomain;
			this.nPort = nPort;
			// SendTimeout is in milliseconds. The buffer sizes are 5120 bytes for sending and 2048
			// bytes for receiving.
			this.SendTimeout = 10;
			this.SendBufferSize = 1024 * 5;//设置发送缓冲区大小
			this.ReceiveBufferSize = 1024 * 2;//设置接收缓冲区大小
			this.NoDelay = true;

			m_mreConnectDone.Reset();
			
			//异步连接服务器
			try {
				this.BeginConnect (this.strIpDomain, this.nPort, new AsyncCallback(OnConnect), this);
				// WaitOne returns true as soon as OnConnect sets the event, whether the connect
				// succeeded or failed. The timeout event fires only if 3000 ms pass with no
				// success. The connect attempt itself keeps running, so a late OnConnect can still
				// succeed and post the success message.
				bool bIsTimeOut = !m_mreConnectDone.WaitOne (3000);
				//检测是否连接超时
				if (bIsTimeOut && m_bIsConnectsuccessful == false) 
				{
					EventSocketLog("connect out time code = " + m_Code);
					EventDFSocketEvent (DFSocketEvent.ErrorConnectTimeout);
				}
			}
			catch(Exception e)
			{
				EventSocketLog (e.Message);
				EventDFSocketEvent (DFSocketEvent.ErrorParseAddress);
				// Rethrows after notifying, so the caller also sees the BeginConnect failure, such
				// as an unresolvable host.
				throw;
			}
		}

		/// <summary>
		/// 异步连接回调
		/// </summary>
		/// <param name="ar"></param>
		private void OnConnect(IAsyncResult ar)
		{	
			UnityEngine.Debug.Log ("OnConnect code = " + m_Code);
			// AsyncState is the instance passed in ConnectServer, so temp is this same client.
			SocketClient temp = (SocketClient)ar.AsyncState;
			try
			{
				temp.EndConnect(ar);
				if (temp.Connected == true)
				{
					UnityEngine.Debug.Log("连接成功 code = " + m_Code);
					m_bIsConnectsuccessful = true;
					EventDFSocketEvent(DFSocketEvent.ConnectSuccess);
					//获得数据流，接受服务器数据
					temp.m_nsNetworkStream = temp.GetStream();
					// Reading starts before the success message is posted to the bus, so data can
					// arrive before listeners have handled that message.
					temp.ReceiveData(temp);
					//连接成功
					DFMessageEvent.Instance.SendMessage("Socket_Event_OnConnect_Success", m_Code);
				}
				else
				{
					UnityEngine.Debug.Log("连接失败 code = " + m_Code);
					//连接失败
					m_bIsConnectsuccessful = false;
					EventDFSocketEvent (DFSocketEvent.ConnectFailed);
					DFMessageEvent.Instance.SendMessage("Socket_Event_OnConnect_Fail", m_Code);
				}
			}
			catch (SocketException expression)
			{
				UnityEngine.Debug.Log("连接异常 code = " + m_Code);
				//连接失败
				m_bIsConnectsuccessful = false;
				// Unlike the not-connected branch, this path posts no message to the bus.
				OnSocketError("连接服务器出现异常code = " + m_Code,expression,temp,DFSocketEvent.ConnectFailed);
			}
			finally
			{
				// Releases ConnectServer's wait on every outcome, including exceptions that are
				// not SocketExceptions.
				m_mreConnectDone.Set();
			}
		}

		/// <summary>
		/// 断开连接
		/// </summary>
		public void DisConnet()
		{
			// After this, GetStream throws, so a read still pending ends up in OnReceive's outer
			// catch and is only logged.
			if(m_nsNetworkStream != null)
			{
				m_nsNetworkStream.Close();
				m_nsNetworkStream.Dispose();
				m_nsNetworkStream = null;
			}

			//断开TcpClient
			this.Close();
			this.Dispose(true);

		}

		/// <summary>
		/// 异步接收数据
		/// </summary>
		/// <param name="client"></param>
		public void ReceiveData(SocketClient client)
		{
			// Each call gets a fresh 2048-byte buffer. OnReceive reuses the same buffer for every
			// later read, which works only because one read is outstanding at a time.
			StateObject so = new StateObject();
			so.client = client;
			//获得数据流，接受服务器数据
			NetworkStream ns = client.GetStream();
			//验证数据流是否可读
			if (ns.CanRead)
			{
				try {
					IAsyncResult ir = ns.BeginRead (so.arrbBuffer, 0, StateObject.BUFFER_SIZE, new AsyncCallback (OnReceive), so);
				} catch (SocketException expression){
					//触发接收出异常消息
					OnSocketError("接收数据出现异常code = " + m_Code,expression,client,DFSocketEvent.ReceiveFailed);
				}
			}
		}


		/// <summary>
		/// 异步接收回调
		/// </summary>
		/// <param name="ar"></param>
		private void OnReceive(IAsyncResult ar)
		{
			StateObject so = (StateObject)ar.AsyncState;
			try {	//连接关闭后回调仍会到来: 与 Unity 中一样, 网络线程的异常不结束程序
			// Throws once the client has been closed. The outer catch logs this instead of letting
			// it escape the callback thread.
			NetworkStream ns = GetStream();
			if (so.client != null && so.client.Connected)
			{
				try
				{
					// EndRead returns the number of bytes read, and 0 means the peer closed the
					// connection.
					int totalBytesRead = ns.EndRead(ar);
					if (totalBytesRead > 0)
					{
						UnityEngine.Debug.Log("receive data size = " + totalBytesRead);
						// A copy is needed because the next BeginRead overwrites so.arrbBuffer.
						// Each callback gets whatever one read returned, for example a 300-byte
						// array with length 300, and TCP chunks need not line up with packet
						// boundaries.
						byte[] arrbTempData = new byte[totalBytesRead];//保存从流中获得的bytes[]
						//复制bytes
						Array.Copy(so.arrbBuffer, 0, arrbTempData, 0, totalBytesRead);
						//通知上层收到数据
						EventSocketReceive(arrbTempData, totalBytesRead);
						//继续接收剩余数据
						ns.BeginRead(so.arrbBuffer, 0, StateObject.BUFFER_SIZE, new AsyncCallback(OnReceive), so);	
					}
					else
					{
						//服务器关闭连接
						EventSocketClose();
						// The close handler runs before the stream and client are disposed.
						DisConnet();
					}
				}
				catch (SocketException expression)
				{
					//触发接收出异常消息
					OnSocketError("接收数据出现异常code = " + m_Code,expression,so.client,DFSocketEvent.ReceiveFailed);
				}
			}
			else
			{
				// Finishes the pending read on the stored stream. If DisConnet has already cleared
				// that stream, the exception goes to the outer catch.
				m_nsNetworkStream.EndRead(ar);
			}
			} catch (Exception e) { UnityEngine.Debug.Log("receive end code = " + m_Code + ": " + e.Message); }
		}

		/// <summary>异步发送数据</summary>
		public void SendData(byte[] data)
		{

			UnityEngine.Debug.Log("send data length:" + data.Length);
			//异步发送数据
			try {
				// No state is passed, because OnSend uses the m_nsNetworkStream field. If SendData
				// is called before a successful connect, the field is null and this throws
				// NullReferenceException, which this catch does not handle.
				m_nsNetworkStream.BeginWrite(data, 0, data.Length, new AsyncCallback(OnSend), null);
			}
			catch(SocketException expression)
			{
				//触发发送出异常消息
				OnSocketError("发送数据出现异常code = " + m_Code,expression,this,DFSocketEvent.SendFailed);
			}
		}

		/// <summary>异步发送回调</summary>
		private void OnSend(IAsyncResult ar)
		{
			UnityEngine.Debug.Log("OnSend");
			try {
				// The send handler fires only after EndWrite completes without throwing.
				m_nsNetworkStream.EndWrite (ar);
				EventSocketSend ();
			}catch(SocketException expression)
			{
				//触发发送出异常消息
				OnSocketError("发送数据出现异常code = " + m_Code,expression,this,DFSocketEvent.SendFailed);
			}
			catch (Exception e) { UnityEngine.Debug.Log("send end code = " + m_Code + ": " + e.Message); }
		}

		/// <summary>网络异常捕获</summary>
		private void OnSocketError(string msg,SocketException exception,SocketClient client,DFSocketEvent DFSocketEvent)
		{
		}

		/// <summary>网络异常回调</summary>
		private void EventDFSocketEvent(DFSocketEvent e)
		{
			if(m_eDFSocketEventHandler != null)
			{
				m_eDFSocketEventHandler(e);
			}
		}

		/// <summary>网络连接回调</summary>
		private void EventSocketConnect()
		{
			if(m_eSocketConnectEventHandler != null)
			{
				m_eSocketConnectEventHandler();
			}
		}

		/// <summary>网络关闭回调</summary>
		private void EventSocketClose()
		{
			if(m_eSocketCloseEventHandler != null)
			{
				m_eSocketCloseEventHandler();
			}
		}

		/// <summary>网络发送回调</summary>
		private void EventSocketSend()
		{
			if(m_eSocketSendEventHandler != null)
			{
				m_eSocketSendEventHandler();
			}
		}

		/// <summary>网络收到数据回调</summary>
		private void EventSocketReceive(byte[] data,int length)
		{
			if(m_eSocketReceiveEventHandler != null)
			{
				m_eSocketReceiveEventHandler(data,length);
			}
		}

		private void EventSocketLog(string log)
		{
			if(m_eSocketLogEventHandler != null)
			{
				m_eSocketLogEventHandler(log);
			}
		}

		/// <summary>
		/// Holds the per-connection read state: the receive buffer and the client that owns it,
		/// passed through AsyncState.
		/// </summary>
		internal class StateObject
		{
			/// <summary>缓冲大小</summary>
			public const int BUFFER_SIZE = 1024 * 2;

			public int m_nTotalBytesRead = 0;
			public int m_nTotalBytesWrite = 0;
			public byte[] arrbBuffer = new byte[BUFFER_SIZE];
			public SocketClient client;
		}
	}
}
