/*
 * A locked first-in-first-out queue: SetCmd appends, and GetCmd takes the oldest entry or null
 * when empty, so two threads may share it.
 */
using System.Collections.Generic;

namespace ELTEVIK.NET
{
	/// <summary>
	/// 发送队列: SendData 放入, DFSocketManage.Update 中取出发送
	/// </summary>
	public class DFSendHandler
	{
		private Queue<byte[]> m_Queue = new Queue<byte[]>();

		public void SetCmd(byte[] data)
		{
			lock (m_Queue)
			{
				m_Queue.Enqueue(data);
			}
		}

		public byte[] GetCmd()
		{
			lock (m_Queue)
			{
				return m_Queue.Count > 0 ? m_Queue.Dequeue() : null;
			}
		}
	}
}
