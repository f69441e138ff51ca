using System;
using System.Windows.Forms;
using PxSignature;

namespace Examples
{
    /// <summary>
    /// The caller's part for PxSignature: load the form, set its caption, print what Save sends.
    /// Arguments (all optional): name, id.
    /// </summary>
    static class PxSignatureExample
    {
        public static int Run(string[] args)
        {
            string name = args.Length > 0 ? args[0] : "Jane Doe";
            string id = args.Length > 1 ? args[1] : "JD";
            // An existing signature in the form's own segment format: "x1 y1 x2 y2" per line.
            string existing = "20 120 60 80\n60 80 100 120\n100 120 140 80\n";

            PxSigFormClass sig = new PxSigFormClass();
            sig.LoadForm(name, existing, id, Environment.MachineName, DateTime.Now.ToString("g"), "");
            sig.SetCaption("Signature of " + name);
            sig.SigFormDlg.GetSigEvent += (sender, e) =>
            {
                Console.WriteLine("ID: " + e.ID);
                Console.WriteLine("Name: " + e.Name);
                Console.Write(e.Signature);
                Console.Out.Flush();
            };
            sig.SigFormDlg.ShowDialog();
            return 0;
        }
    }
}
