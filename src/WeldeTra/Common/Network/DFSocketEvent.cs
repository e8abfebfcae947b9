/*
 * Socket client results: connect success, failure, timeout, bad address, send or receive failure.
 */
namespace ELTEVIK.NET
{
	/// <summary>
	/// SocketClient 网络事件
	/// </summary>
	public enum DFSocketEvent
	{
		ConnectSuccess,
		ConnectFailed,
		ErrorConnectTimeout,
		ErrorParseAddress,
		SendFailed,
		ReceiveFailed,
	}
}
