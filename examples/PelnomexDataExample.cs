using System;
using Pelnomex.Data;

namespace Examples
{
    /// <summary>
    /// The caller's part for Pelnomex.Data: load windent.ini, run the PowerChart import and print
    /// each Import it raises. Argument: the windent.ini path.
    /// </summary>
    static class PelnomexDataExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Examples.exe pelnomexdata windent.ini");
                return 2;
            }
            INIInfoClass.Instance.LoadINIInfo(args[0]);
            SqlClass sql = new SqlClass();
            sql.ImportEventHandler += imp =>
            {
                if (imp.Error)
                    Console.WriteLine("Error, see " + imp.LogFile);
                else
                    Console.WriteLine("{0}/{1} patient {2}: {3} ({4})", imp.FileNum, imp.FileCount, imp.PatId, imp.FileName, imp.Description);
            };
            Console.WriteLine(sql.DoPowerChartImport());
            return 0;
        }
    }
}
