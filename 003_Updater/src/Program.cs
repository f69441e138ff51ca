/*
 * Entry point: picks an UpdaterUI.InitUpdater overload by argument count. If initialisation
 * succeeds, it logs the arguments, starts the update and runs a message loop. The exit code comes
 * from UpdaterUI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PxUtils;
using Updater.Properties;

namespace Updater
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>        
        [MTAThread]
        static int Main(string[] args)
        {
            Dictionary<string, string> pptxArgs = new Dictionary<string, string>();
            pptxArgs.Add("-s", "station");
            pptxArgs.Add("-S", "Server");
            pptxArgs.Add("-Ss", "Server and station");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            UpdaterUI UI = new UpdaterUI();
            bool hasDownloadArg = false;
            bool downloadOnly = false;
            bool result = false;

            // Counts 0, 1, 2, 9 and 10 are recognised; any other count is treated like no
            // arguments. With 2 or 10 arguments, the last one is the download-only flag.
            switch (args.Count())
            {
                //NO ARGS
                case 0:
                    result = UI.InitUpdater();
                    break;
                case 1:
                    result = UI.InitUpdater(args[0]);
                    break;
                case 2:
                    result = UI.InitUpdater(args[0]);
                    // Convert.ToBoolean accepts "true" or "false" in any case and throws
                    // FormatException on any other text.
                    downloadOnly = Convert.ToBoolean(args[1]);
                    hasDownloadArg = true;
                    break;
                //ARGS file
                case 9:
                    result = UI.InitUpdater(args);
                    break;
                case 10:
                    result = UI.InitUpdater(args);
                    downloadOnly = Convert.ToBoolean(args[9]);
                    hasDownloadArg = true;
                    break;    
                default:
                    result = UI.InitUpdater();
                    break;
            }

            if (result)
            {
                //args
                string argsStr = "AutoUpdater.exe args: ";
                foreach(var arg in args)
                {
                    argsStr += arg + ", ";
                }
                Utils.LogMessage(Resources.AutoUpdateFilesList, argsStr);

                //start
                if (hasDownloadArg)
                {
                    UI.StartUpdate(downloadOnly);
                }
                else
                {
                    UI.StartUpdate();
                }
                // Runs without a main form, so it returns only once Application.Exit or ExitThread
                // is called elsewhere.
                Application.Run();
            }
            return UI.GetExitCode();
        }        

    }
}
