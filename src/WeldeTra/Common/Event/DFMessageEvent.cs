/*
 * Runs a named-message bus. SendMessage can be called from any thread and puts a Message holding a
 * name and body into a static synchronized queue. The owner calls FixedUpdate on a regular tick,
 * and each call takes at most one message off the queue and passes it to every DFICommand
 * registered under that name. RegMultiCmd and RemoveMultiCmd change the name-to-receivers map
 * under the same lock that FixedUpdate holds while it dispatches. The constructor sets the static
 * Instance, so an object must be constructed before anything reads Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using System.Timers;

/// <summary>
/// 框架异步事件总线
/// </summary>
public class DFMessageEvent 
{
	private System.Timers.Timer m_Timer;
	private object m_RsyncLocker = new object();
	private static DFMessageEvent m_Instance;
	/// <summary>
	/// Static, so every instance shares one queue. The synchronized wrapper lets SendMessage
	/// enqueue without taking m_RsyncLocker, including from socket callback threads.
	/// </summary>
	private static Queue m_EventQueue = Queue.Synchronized(new Queue());
	private Dictionary<string,List<DFICommand>> m_Receivers = new Dictionary<string, List<DFICommand>> ();

	public DFMessageEvent()
	{
		m_Instance = this;
	}
	
	public static DFMessageEvent Instance
	{
		get { return m_Instance; }
	}
	
	private void TimeEvent(object source, ElapsedEventArgs e)
	{
	}

	public void FixedUpdate()
	{	
		// Receivers run inside this lock. Monitor locks are reentrant, so a receiver that calls
		// RegMultiCmd or RemoveMultiCmd on the same thread does not deadlock.
		lock (m_RsyncLocker) {
			// Handles only one message per call: three queued messages need three FixedUpdate
			// calls.
			if(m_EventQueue.Count > 0)
			{
				HandleEvent((Message)m_EventQueue.Dequeue());
			}
		}
	}

	public void OnDestroy()
	{
		Debug.Log("DFMessageEvent::OnDestroy");
	}

	private void HandleEvent(Message msg)
	{
		if (m_Receivers.ContainsKey (msg.Name) && m_Receivers[msg.Name] != null) 
		{
			// Iterates over a snapshot, so a receiver that registers or removes receivers during
			// Execute does not break the enumeration.
			List<DFICommand> receivers = new List<DFICommand>(m_Receivers[msg.Name].ToArray());
			foreach (DFICommand receiver in receivers) 
			{
				receiver.Execute(msg);
			}
		}
	}
	
	/// <summary>
	/// 消息总线发送消息
	/// </summary>
	public void SendMessage(string name, object body = null)
	{
		Message msg = new Message(name, body);
		m_EventQueue.Enqueue(msg);
	}

	/// <summary>
	/// 注册事件监听
	/// </summary>
	public void RegMultiCmd(DFICommand receiver, string[] names)
	{
		foreach (string name in names) 
		{
			RegCmd(name, receiver);
		}
	}
	
	private void RegCmd(string name, DFICommand receiver)
	{
		lock (m_RsyncLocker) 
		{
			if (m_Receivers.ContainsKey (name)) 
			{
				// Duplicate registrations are ignored, so a receiver runs once per message even if
				// it is registered twice.
				if(!m_Receivers[name].Contains(receiver))
				{
					m_Receivers[name].Add(receiver);
				}
			} 
			else 
			{
				m_Receivers.Add(name,new List<DFICommand> { receiver });
			}
		}
	}

	/// <summary>
	/// 解除事件监听
	/// </summary>
	public void RemoveMultiCmd(DFICommand receiver, string[] names)
	{
		foreach (string name in names) 
		{
			RemoveCmd(name, receiver);
		}
	}

	private void RemoveCmd(string name, DFICommand receiver)
	{
		lock (m_RsyncLocker)
		{
			if(m_Receivers.ContainsKey (name) && m_Receivers[name].Contains(receiver))
			{
				m_Receivers[name].Remove(receiver);
				// Empty lists are dropped, so a key that is present always maps to a non-empty
				// list.
				if(m_Receivers[name].Count <= 0)
				{
					m_Receivers.Remove(name);
				}
			}
		}
	}
}
