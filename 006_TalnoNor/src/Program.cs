/*
 * Starts the program: sets the UI culture from LanguageHelper, turns on visual styles and runs
 * MainForm with the command-line arguments.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Pelnomex.Utils;

namespace TalnoNor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            //
            // nyelv kezelése...
            //
            Thread.CurrentThread.CurrentUICulture = LanguageHelper.GetCultureInfo();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // MainForm uses the arguments only when there are exactly four.
            Application.Run(new MainForm(args));
        }
    }
}
