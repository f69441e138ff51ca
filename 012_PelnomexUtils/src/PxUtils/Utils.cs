using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace PxUtils
{
    public static class Utils
    {
        static readonly object padlock = new object();

        /// <summary>
        /// Appends a timestamped line to "{logName}.log" in the temporary folder.
        /// </summary>
        public static void LogMessage(string logName, string text)
        {
            lock (padlock)
            {
                File.AppendAllText(Path.Combine(Path.GetTempPath(), logName + ".log"),
                    string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, text, Environment.NewLine));
            }
        }

        /// <summary>
        /// True when host is a literal IPv4 address written with its four parts.
        /// </summary>
        public static bool IsIP(string host)
        {
            IPAddress address;
            return IPAddress.TryParse(host, out address) && address.AddressFamily == AddressFamily.InterNetwork
                && host.Split('.').Length == 4;
        }

        /// <summary>
        /// The number of files in dir and all its sub-folders.
        /// </summary>
        public static int GetFileCount(DirectoryInfo dir)
        {
            return dir.GetFiles("*", SearchOption.AllDirectories).Length;
        }
    }
}
