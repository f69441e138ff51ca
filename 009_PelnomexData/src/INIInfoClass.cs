using System;
using System.IO;
using Pelnomex.Utils.FileClasses;

namespace Pelnomex.Data
{
    /// <summary>
    /// The station's settings from windent.ini: [DATABASE MANAGER] DbDriverType (1 MySQL,
    /// 2 SQL Server, 3 ODBC), DbHostname, DbName, DbUser, DbPassword (encrypted with Decript) and
    /// [System] AttachmentPath. DataPath is the folder of windent.ini.
    /// </summary>
    public class INIInfoClass
    {
        static INIInfoClass instance = null;
        static readonly object padlock = new object();

        public static INIInfoClass Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                        instance = new INIInfoClass();
                    return instance;
                }
            }
        }

        INIInfoClass()
        {
        }

        public string UserLogon { get; set; }
        public string WindentInipath { get; private set; }
        public string AttachmentPath { get; private set; }
        public string DataPath { get; private set; }
        public string DbDriverType { get; private set; }
        public string DbHost { get; private set; }
        public string DbName { get; private set; }
        public string DbUser { get; private set; }
        public string DbPass { get; private set; }

        public string CustomFormsPath
        {
            get { return Path.Combine(AttachmentPath, "Custom Forms"); }
        }

        public void LoadINIInfo(string windentIniPath)
        {
            WindentInipath = windentIniPath;
            DataPath = Path.GetDirectoryName(Path.GetFullPath(windentIniPath));
            AttachmentPath = INIFunctions.ReadIniEntry(windentIniPath, "System", "AttachmentPath");
            DbDriverType = INIFunctions.ReadIniEntry(windentIniPath, "DATABASE MANAGER", "DbDriverType");
            DbHost = INIFunctions.ReadIniEntry(windentIniPath, "DATABASE MANAGER", "DbHostname");
            DbName = INIFunctions.ReadIniEntry(windentIniPath, "DATABASE MANAGER", "DbName");
            DbUser = INIFunctions.ReadIniEntry(windentIniPath, "DATABASE MANAGER", "DbUser");
            DbPass = Decript.Decrypt(INIFunctions.ReadIniEntry(windentIniPath, "DATABASE MANAGER", "DbPassword"), Paradox.KeyValue);
        }
    }
}
