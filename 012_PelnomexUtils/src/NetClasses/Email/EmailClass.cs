using System;
using System.Diagnostics;

namespace Pelnomex.Utils.NetClasses.Email
{
    /// <summary>
    /// Hands a message to the desktop's mail client (xdg-email) for the user to address and send.
    /// </summary>
    public static class EmailClass
    {
        /// <summary>
        /// Throws when the mail client cannot be started or refuses the message.
        /// </summary>
        public static void SendMail(string subject, string htmlBody, string[] attachmentPaths)
        {
            string args = "--utf8 --subject " + Quote(subject) + " --body " + Quote(htmlBody);
            foreach (string file in attachmentPaths)
                args += " --attach " + Quote(file);

            using (Process mail = Process.Start(new ProcessStartInfo("xdg-email", args) { UseShellExecute = false }))
            {
                mail.WaitForExit();
                if (mail.ExitCode != 0)
                    throw new InvalidOperationException("The mail client refused the message (exit code " + mail.ExitCode + ").");
            }
        }

        static string Quote(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
