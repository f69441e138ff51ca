using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Pelnomex.Data;

/// <summary>
/// The private MariaDB of test.sh, as the database tests reach it through Pelnomex.Data.
/// </summary>
static class Tables
{
    /// <summary>
    /// Writes a windent.ini in dir that points Pelnomex.Data at the database and at the attachment folder, and loads it.
    /// </summary>
    public static void UseWindent(string dir, string attachments)
    {
        File.WriteAllLines(Path.Combine(dir, "windent.ini"), new[] {
            "[System]", "AttachmentPath=" + attachments,
            "[DATABASE MANAGER]", "DbDriverType=1", "DbHostname=127.0.0.1", "DbName=pelnomex", "DbUser=pelnomex",
            "DbPassword=" + Decript.Encrypt("pelnomex", "YOUR_DECRYPTION_KEY") });
        INIInfoClass.Instance.LoadINIInfo(Path.Combine(dir, "windent.ini"));
    }

    /// <summary>
    /// Connects and empties the tables with truncate, so that their ids start again at 1 on every machine.
    /// </summary>
    public static void Empty(params string[] tables)
    {
        TabDataClass.Instance.InitSqlClass();
        foreach (string table in tables)
            TabDataClass.Instance.SetValue("truncate table " + table);
    }

    /// <summary>
    /// The rows of a query, each as its values joined by '|'.
    /// </summary>
    public static List<string> Rows(string sql)
    {
        return TabDataClass.Instance.GetDataTable(sql, "rows").Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToList();
    }
}
