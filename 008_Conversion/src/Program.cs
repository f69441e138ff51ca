/*
 * Starts a Windows Forms app. It reads Station.ini from the directory given as the first argument,
 * takes the database directory and user id from it, and loads windent.ini from that directory into
 * the shared INIInfoClass instance. It then runs ConvertForm with the arguments. Two handlers
 * write UI-thread and unhandled exceptions to the error log and exit the application.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Pelnomex.Utils.FileClasses;
using Pelnomex.Utils.LogClasses;
using Pelnomex.Data;

namespace Conversion
{
    static class Program
    {
        #region App Settings
            
        /// <summary>
        /// Tag passed to ErrorLog for UI-thread exceptions; the AppDomain handler passes its own
        /// literal instead.
        /// </summary>
        private const string ProgramName = "12000";

        #endregion
        #region Instance Fields

        #endregion
        #region Constructors
        #endregion

        #region Public Methods
        #endregion

        #region Private Methods
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both handlers are registered before the ini reads, so a missing args[0] or an ini
            // failure in Main still reaches the AppDomain handler.
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            string stationFile = Path.Combine(args[0], "Station.ini");
            string commonDir = INIFunctions.ReadIniEntry(stationFile, "STATIONINFO", "dbdirectory");
            string path = Path.Combine(commonDir, "windent.ini");
            INIInfoClass.Instance.UserLogon = INIFunctions.ReadIniEntry(stationFile, "STATIONINFO", "userid");
            Pelnomex.Data.INIInfoClass.Instance.LoadINIInfo(path);

            // Must run before any form is created, so it comes after the ini loading but ahead of
            // ConvertForm.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ConvertForm(args));
        }


        /// <summary>
        /// Error handling for program.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // result stays Abort, so the finally block exits the application after logging, even
            // when logging itself throws.
            DialogResult result = DialogResult.Abort;
            try
            {
                ErrorLog.WriteErrorLog(e.Exception, ProgramName);

            }
            finally
            {
                if (result == DialogResult.Abort)
                    Application.Exit();
            }
        }

        /// <summary>
        /// Error handling for program.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            DialogResult result = DialogResult.Abort;
            try
            {
                ErrorLog.WriteErrorLog(e, "13000");
            }
            finally
            {
                if (result == DialogResult.Abort)
                    Application.Exit();
            }
        }
        #endregion
    }
}
