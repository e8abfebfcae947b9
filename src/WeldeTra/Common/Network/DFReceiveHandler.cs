/*
 * Handle, on the network thread, and GetCmd share m_Buffer and m_Packets under m_Locker. ParseCmd
 * works on one dequeued packet outside the lock, passing it through DFSocketManage.CrevasseBuffer.
 * It then dispatches the body with this handler's code.
 */
using System;
using System.Collections.Generic;

namespace ELTEVIK.NET
{
	/// <summary>
	/// 接收处理: 把网络线程收到的字节流按 CmdInfo.wDataSize 切成完整的包(一次读取可含多个包或半个包),
	/// 主线程中 ParseCmd 解出 CmdCommand 和包体, 交给 ELTEVIKFrame 分发
	/// </summary>
	public class DFReceiveHandler
	{
		private int m_Code;
		private byte[] m_Buffer = new byte[0];
		private Queue<byte[]> m_Packets = new Queue<byte[]>();
		private object m_Locker = new object();

		public DFReceiveHandler(int code)
		{
			m_Code = code;
		}

		/// <summary>网络线程收到数据</summary>
		public void Handle(byte[] data, int length)
		{
			lock (m_Locker)
			{
				byte[] buffer = new byte[m_Buffer.Length + length];
				Array.Copy(m_Buffer, 0, buffer, 0, m_Buffer.Length);
				Array.Copy(data, 0, buffer, m_Buffer.Length, length);
				int offset = 0;
				// Fewer bytes than CmdInfo.Size cannot give a length, so they wait in m_Buffer.
				while (buffer.Length - offset >= CmdInfo.Size)
				{
					int size = BitConverter.ToUInt16(buffer, offset);
					// A bad length leaves no packet boundary to trust, so everything buffered,
					// this read included, is dropped.
					if (size < CmdHead.Size || size > DFSocketManage.PACKET_MAX_SIZE)
					{
						UnityEngine.Debug.LogError("receive bad packet size = " + size + " code = " + m_Code);
						offset = buffer.Length;
						break;
					}
					// Example: 30 buffered bytes whose first packet is 20 long queue that packet;
					// a second packet of 24 then has only 10 bytes and waits for the next read.
					if (buffer.Length - offset < size)
						break;
					byte[] packet = new byte[size];
					Array.Copy(buffer, offset, packet, 0, size);
					m_Packets.Enqueue(packet);
					offset += size;
				}
				m_Buffer = new byte[buffer.Length - offset];
				Array.Copy(buffer, offset, m_Buffer, 0, m_Buffer.Length);
			}
		}

		/// <summary>取出一个完整的包, 没有则为 null</summary>
		public byte[] GetCmd()
		{
			lock (m_Locker)
			{
				return m_Packets.Count > 0 ? m_Packets.Dequeue() : null;
			}
		}

		/// <summary>解包并分发</summary>
		public void ParseCmd(byte[] packet)
		{
			byte[] data = DFSocketManage.CrevasseBuffer(packet, (ushort)packet.Length);
			CmdHead head = new CmdHead();
			head.Init(data);
			// The body is whatever follows the header, which relies on wDataSize not exceeding the
			// length of data.
			int bodySize = head.cmdInfo.wDataSize - CmdHead.Size;
			byte[] body = new byte[bodySize];
			Array.Copy(data, CmdHead.Size, body, 0, bodySize);
			ELTEVIKFrame.Instance.Dispatch(head.cmdCommand, body, m_Code);
		}
	}
}
