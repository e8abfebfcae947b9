/*
 * Configures log4net in Awake to append Info-level and higher lines to log.txt under
 * persistentDataPath, and hands out one shared Logger whose WriteLog drops messages while
 * Global.isWriteLog is false. A Logger can be fetched before any Awake, but nothing reaches the
 * file until a Log4netHelper has configured the repository.
 */
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using UnityEngine;

/// <summary>
/// 日志: 写到 persistentDataPath/log.txt (Global.isWriteLog 为 true 时)
/// </summary>
public class Log4netHelper : MonoBehaviour
{
    public class Logger
    {
        private ILog m_Log = LogManager.GetLogger(typeof(Log4netHelper));

        public void WriteLog(string msg)
        {
            if (Global.isWriteLog)
                m_Log.Info(msg);
        }
    }

    private static Logger m_Logger;

    void Awake()
    {
        Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository(typeof(Log4netHelper).Assembly);
        // Configured is set at the end of the first setup, so a second Log4netHelper returns here
        // and no second appender writes every line twice.
        if (hierarchy.Configured)
            return;
        PatternLayout layout = new PatternLayout("%date %-5level %message%newline");
        layout.ActivateOptions();
        FileAppender appender = new FileAppender();
        appender.File = Application.persistentDataPath + "/log.txt";
        appender.AppendToFile = true;
        appender.Layout = layout;
        appender.ActivateOptions();
        hierarchy.Root.AddAppender(appender);
        hierarchy.Root.Level = log4net.Core.Level.Info;
        hierarchy.Configured = true;
    }

    public static Logger GetLogger()
    {
        if (m_Logger == null)
            m_Logger = new Logger();
        return m_Logger;
    }
}
