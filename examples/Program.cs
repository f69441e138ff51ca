/*
 * Picks an example by its first argument, matched without regard to case, passes the rest on and
 * returns that example's exit code; 2 marks a usage error.
 */
using System;
using System.Windows.Forms;

namespace Examples
{
    /// <summary>
    /// One example per library, picked by the first argument; the other arguments go to it.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms windows and dialogs in the examples need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            string name = args.Length > 0 ? args[0].ToLowerInvariant() : "";
            // With no arguments, rest is the same empty array and name is empty, so the usage
            // branch runs.
            string[] rest = args.Length > 0 ? new string[args.Length - 1] : args;
            if (args.Length > 0) Array.Copy(args, 1, rest, 0, rest.Length);
            switch (name)
            {
                case "pxsignature": return PxSignatureExample.Run(rest);
                case "drameto": return DrameToExample.Run(rest);
                case "pelnomexdata": return PelnomexDataExample.Run(rest);
                case "formbuilder": return FormBuilderExample.Run(rest);
                case "pelnomexcontrols": return PelnomexControlsExample.Run(rest);
                default:
                    Console.Error.WriteLine("usage: Examples.exe pxsignature|drameto|pelnomexdata|formbuilder|pelnomexcontrols ...");
                    return 2;
            }
        }
    }
}
