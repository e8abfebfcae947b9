/*
 * A named notification carrying an optional body and type string. The name is fixed at
 * construction, while body and type can be changed later. The shorter constructors pass null for
 * the missing parts, and ToString prints "null" for them.
 */
using System;

public class Message
{        
    private string m_name;
    private object m_body;
    private string m_type;

    public Message(string name)
        : this(name, null, null)
    { }

    public Message(string name, object body)
        : this(name, body, null)
    { }

    public Message(string name, object body, string type)
    {
        this.m_name = name;
        this.m_body = body;
        this.m_type = type;
    }

    public string ToString()
    {
        string msg = "Notification Name: " + Name;
        msg += "\nBody:" + ((Body == null) ? "null" : Body.ToString());
        msg += "\nType:" + ((Type == null) ? "null" : Type);
        return msg;
    }

    public string Name
    {
        get { return m_name; }
    }

    public object Body
    {
        get { return m_body; }
        set { this.m_body = value; }
    }
    public string Type
    {
        get { return m_type; }
        set { this.m_type = value; }
    }
}
