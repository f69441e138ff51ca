using System;
using System.IO;
using TorreMex;

namespace Examples
{
    /// <summary>
    /// The caller's part for DrameTo: write the data files for the merge (here, copies of the
    /// ones given, since the merge rewrites its data file), merge, and show the saved result.
    /// Arguments: template data.csv table2.csv table3.csv flags2 flags3 saveAs [saveAs2].
    /// </summary>
    static class DrameToExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 7)
            {
                Console.Error.WriteLine("usage: Examples.exe drameto template data.csv table2.csv table3.csv flags2 flags3 saveAs [saveAs2]");
                return 2;
            }
            string work = Path.Combine(Path.GetTempPath(), "drameto-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            string[] data = new string[3];
            for (int i = 0; i < 3; i++)
            {
                data[i] = args[i + 1].Length == 0 ? "" : Path.Combine(work, "data" + i + ".csv");
                if (data[i].Length > 0)
                    File.Copy(args[i + 1], data[i]);
            }
            string saveAs2 = args.Length > 7 ? args[7] : "";
            File.Delete(args[6]);
            if (saveAs2.Length > 0)
                File.Delete(saveAs2);

            MsWord.DoMsWordMerge(Path.GetFullPath(args[0]), data[0], data[1], data[2], args[4], args[5], args[6], saveAs2);

            Console.Write(File.ReadAllText(args[6]));
            return 0;
        }
    }
}
