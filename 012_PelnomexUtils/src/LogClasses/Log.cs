using System;
using System.IO;

namespace Pelnomex.Utils.LogClasses
{
    /// <summary>
    /// Importance of a log line, most important first: at Information everything is written.
    /// </summary>
    public enum Eloglevel
    {
        Error,
        Warning,
        Information
    }

    public enum Elogheaderlevel
    {
        Startup
    }

    /// <summary>
    /// A text log shared by the whole program. UseSensibleDefaults names the file and the level;
    /// lines less important than that level are dropped.
    /// </summary>
    public class Log
    {
        static readonly object padlock = new object();
        static string m_logPath;
        static Eloglevel m_level = Eloglevel.Information;

        public Log()
        {
        }

        /// <summary>
        /// Full path of the current log file.
        /// </summary>
        public static string LogPath
        {
            get { return m_logPath; }
        }

        /// <summary>
        /// Logs to "{logFileName}_{yyyyMMdd}.log" in logLocation, writing lines up to level.
        /// </summary>
        public static void UseSensibleDefaults(string logFileName, string logLocation, Eloglevel level)
        {
            lock (padlock)
            {
                m_logPath = Path.Combine(logLocation, logFileName + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                m_level = level;
            }
        }

        public static void LogThis(string text, Eloglevel level)
        {
            if (level > m_level)
                return;
            Write(string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}", DateTime.Now, level, text));
        }

        public static void LogHeader(string text, Elogheaderlevel level)
        {
            Write(string.Format("{0:yyyy-MM-dd HH:mm:ss} ===== {1} =====", DateTime.Now, text));
        }

        static void Write(string line)
        {
            lock (padlock)
            {
                File.AppendAllText(m_logPath, line + Environment.NewLine);
            }
        }
    }
}
