/*
 * A Unity component that forwards sending, fixed-step updates and command registration to
 * ELTEVIKFrame.MessageEvent. The first instance to run Awake becomes Instance; later instances
 * still forward calls but are never exposed. Instance is null before any instance has run Awake.
 */
using UnityEngine;

public class MessageEvent : MonoBehaviour
{
    static MessageEvent m_Instance;
    public static MessageEvent Instance
    {
        get { return m_Instance; }
    }

    void Awake()
    {
        if (m_Instance == null)
            m_Instance = this;
    }

    void FixedUpdate()
    {
        ELTEVIKFrame.MessageEvent.FixedUpdate();
    }

    public void SendMessage(string name, object body = null)
    {
        ELTEVIKFrame.MessageEvent.SendMessage(name, body);
    }

    public void RegMultiCmd(DFICommand receiver, string[] names)
    {
        ELTEVIKFrame.MessageEvent.RegMultiCmd(receiver, names);
    }

    public void RemoveMultiCmd(DFICommand receiver, string[] names)
    {
        ELTEVIKFrame.MessageEvent.RemoveMultiCmd(receiver, names);
    }

}
