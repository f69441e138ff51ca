using System;
using System.IO;

namespace Pelnomex.Utils.LogClasses
{
    /// <summary>
    /// Appends errors and debug lines to ErrorLog.txt beside the program. The code written with an
    /// error is the one shown to the user, so the two can be matched. Writing never throws.
    /// </summary>
    public static class ErrorLog
    {
        static readonly object padlock = new object();

        public static string AppTitle { get; set; }

        public static void WriteErrorLog(Exception ex, string code)
        {
            Write(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} error {2}: {3}", DateTime.Now, AppTitle, code, ex));
        }

        public static void WriteDebugLog(string msg)
        {
            Write(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} debug: {2}", DateTime.Now, AppTitle, msg));
        }

        static void Write(string entry)
        {
            try
            {
                lock (padlock)
                {
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog.txt"), entry + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
