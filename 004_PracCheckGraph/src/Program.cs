using System;
using System.Windows.Forms;

namespace PracCheckGraph
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The form reads praccheck.ini while constructed and deletes it after the chart loads.
            Application.Run(new PracCheckGraph());
        }
    }
}
