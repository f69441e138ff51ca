/*
 * Reads the attach table of a Paradox database over ODBC and reports each row to
 * ImportEventHandler as an Import, flagged by whether its file exists on disk. Connect finds the
 * database through two INI files: station.ini, in the directory given to the constructor, names a
 * DBDirectory, and the windent.ini in that directory holds the database settings. DoparadoxImport
 * counts the rows first, so each event carries FileNum out of FileCount. On any exception it
 * appends the error to OLEReaderImportError.log in the attachment path and sends one Import with
 * Error set and that log's path.
 */
using System;
using System.Data.Odbc;
using System.IO;
using System.Security.Cryptography;
using Pelnomex.Utils.FileClasses;

namespace Pelnomex.Data
{
    public class Paradox
    {
        internal const string KeyValue = "YOUR_DECRYPTION_KEY";
        /// <summary>
        /// Directory searched for station.ini; Connect reads it again on every call.
        /// </summary>
        string pptxDirectory;
        /// <summary>
        /// Folder that receives OLEReaderImportError.log, whose path is also passed in error
        /// events.
        /// </summary>
        string attachpath = "";

        public event ImportHandler ImportEventHandler;

        public Paradox(string ppxPath, string attachPath)
        {
            pptxDirectory = ppxPath;
            attachpath = attachPath;
        }

        /// <summary>
        /// Returns a connection that is already open, and the caller owns it and must close it. A
        /// missing INI entry or a driver failure surfaces as an exception from here.
        /// </summary>
        internal OdbcConnection Connect()
        {
            string strDBPath = string.Empty;
            string dbUser = string.Empty;
            string dbPass = string.Empty;
            string dbHost = string.Empty;
            string connstr = string.Empty;

            // For example, a DBDirectory of C:\db makes strDBPath C:\db\windent.ini, and that
            // file's folder is then used as both DefaultDir and Dbq.
            strDBPath = Path.Combine(INIFunctions.ReadIniEntry(Path.Combine(pptxDirectory, "station.ini"), "STATIONINFO", "DBDirectory"), "windent.ini");

            dbUser = INIFunctions.ReadIniEntry(strDBPath, "DATABASE MANAGER", "DbUser");
            dbPass = INIFunctions.ReadIniEntry(strDBPath, "DATABASE MANAGER", "DbPassword");
            dbHost = INIFunctions.ReadIniEntry(strDBPath, "DATABASE MANAGER", "DbHostname");
            string dbPrefix = INIFunctions.ReadIniEntry(strDBPath, "DATABASE MANAGER", "DbPrefix");

            dbPass = Decript.Decrypt(dbPass, KeyValue);

            // The tables are in the folder of windent.ini.
            connstr = "Driver={Microsoft Paradox Driver (*.db )};DriverID=538;Fil=Paradox 5.x;DefaultDir=" + Path.GetDirectoryName(strDBPath) + ";Dbq=" + Path.GetDirectoryName(strDBPath) + ";CollatingSequence=ASCII";

            var conn = new OdbcConnection(connstr);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// serverpath is the root under which a subfolder named after each record's id column is
        /// created, but only for records whose file exists.
        /// </summary>
        public string DoparadoxImport(string serverpath)
        {
            // The log is opened for append before the try, so a failure to open it escapes the
            // method. Once it is open, it is closed on both paths, because the catch does not
            // rethrow.
            var sw = new StreamWriter(Path.Combine(attachpath, "OLEReaderImportError.log"), true);
            string status = "Import finished successfully";
            bool found = true;
            int recCount = 0;
            try
            {
                int count = 0;
                // Connect to ODBC
                OdbcConnection conn = Connect();

                // Get a count of the records
                var cmd = new OdbcCommand("SELECT count(0) FROM attach", conn);
                OdbcDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The count is read only if the reader has a row; otherwise it stays 0, and
                    // every event then reports a FileCount of 0.
                    count = (int)reader.GetValue(0);
                }
                cmd.Dispose();
                reader.Close();

                // Select all the records from the SFW5 database
                var selectCmd = new OdbcCommand("SELECT * FROM attach", conn);
                reader = selectCmd.ExecuteReader();
                while (reader.Read())
                {
                    found = true;
                    // The reader uses column positions, not names: 0 is the id, 3 the description,
                    // 4 the file name and 5 its directory, so a change to the table's column order
                    // shifts these values.
                    string dir = reader.GetValue(5).ToString().Trim();
                    string fname = reader.GetValue(4).ToString().Trim();
                    // For example, directory C:\att and name x.jpg give C:\att\x.jpg, which is
                    // what the existence check below tests.
                    string file = Path.Combine(dir, fname).Trim();
                    string idx = reader.GetValue(0).ToString().Trim();
                    string descr = reader.GetValue(3).ToString().Trim();

                    if (File.Exists(file))
                    {
                        String newPath = Path.Combine(serverpath, idx);
                        if (!Directory.Exists(newPath))
                        {
                            Directory.CreateDirectory(newPath);
                        }
                        String newFile = Path.Combine(newPath, fname);
                    }
                    else
                    {
                        // A missing file does not stop the import; the record is still reported,
                        // with Status false.
                        found = false;
                    }

                    // recCount only advances inside this check, so records are numbered only while
                    // a handler is subscribed.
                    if (ImportEventHandler != null)
                    {
                        var imp = new Import(idx, file, descr, found);
                        imp.FileCount = count;
                        imp.FileNum = ++recCount;
                        imp.Error = false;
                        ImportEventHandler(imp);
                    }
                }
                reader.Close();
                selectCmd.Dispose();
                conn.Close();
            }
            catch (Exception err)
            {
                // Any failure, from connecting to reading a row, ends the whole import. Events
                // already sent stay sent, and the caller gets the error status string instead of
                // the success one.
                Console.WriteLine(err.ToString());
                status = "Import finished with errors";
                sw.WriteLine("Paradox error: " + err.ToString());
                if (ImportEventHandler != null)
                {
                    // This error event carries no record data, only Error true and the log path,
                    // so handlers must check Error before reading the other fields.
                    var imp = new Import(true, Path.Combine(attachpath, "OLEReaderImportError.log"));
                    ImportEventHandler(imp);
                }
            }
            sw.Close();
            return status;
        }
    }
}
