/*
 * Runs SQL against the database named by INIInfoClass.Instance.DbDriverType, building a connection
 * string from its host, database name, user and password. GetDataTable, DoQueryR and DoInsertR
 * bind their values as @p0, @p1… through AddParameters. These and the single-value readers each
 * open a new connection from the ProviderFactory and dispose it before returning, so no connection
 * is held between calls. DoPowerChartImport is the exception: it uses the one MySQL connection
 * made in the constructor, streams picture2 rows to ImportEventHandler as Import objects and logs
 * each one to PowerChartImportError.log in the data path.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using MySql.Data.MySqlClient;
using System.Windows.Forms;

namespace Pelnomex.Data
{
    public class SqlClass
    {
        /// <summary>
        /// Only the driver type "1" branch creates this connection. MyCon, Dispose and
        /// DoPowerChartImport depend on it.
        /// </summary>
        readonly MySqlConnection m_conn;
        public int Debug { get; set; }
        private string _connString = "";
        private ProviderFactory _dbfactory;

        /// <summary>
        /// The constructor only chooses the provider and connection string; no connection is opened
        /// here.
        /// </summary>
        public SqlClass()
        {
            Debug = 0;
            switch (INIInfoClass.Instance.DbDriverType)
            {
                // "1" selects MySQL, "2" SQL Server and "3" ODBC. The strings differ in key names,
                // such as Data Source versus Server and Uid/Pwd versus User Id/Password.
                case "1":
                    _dbfactory = new ProviderFactory(ProviderType.MySqlClient);
                    _connString = "Database=" + INIInfoClass.Instance.DbName
                        + ";Data Source=" + INIInfoClass.Instance.DbHost
                        + ";User Id=" + INIInfoClass.Instance.DbUser
                        + ";Password=" + INIInfoClass.Instance.DbPass + ";";
                    m_conn = new MySqlConnection(_connString);
                    break;
                case "2":
                    _dbfactory = new ProviderFactory(ProviderType.SqlClient);
                    _connString = "Server=" + INIInfoClass.Instance.DbHost
                        + ";Database=" + INIInfoClass.Instance.DbName
                        + ";User Id=" + INIInfoClass.Instance.DbUser
                        + ";Password=" + INIInfoClass.Instance.DbPass + ";";
                    break;
                case "3":
                    _dbfactory = new ProviderFactory(ProviderType.OdbcDb);
                    // The ODBC data source is named after the database.
                    _connString = "DSN=" + INIInfoClass.Instance.DbName
                        + ";Server=" + INIInfoClass.Instance.DbHost
                        + ";Database=" + INIInfoClass.Instance.DbName
                        + ";Uid=" + INIInfoClass.Instance.DbUser
                        + ";Pwd=" + INIInfoClass.Instance.DbPass + ";";
                    break;
                // Any other value leaves _dbfactory and _connString unset, so the factory-based
                // query methods need one of the three values above.
                default:
                    break;
            }
        }

        public void Dispose()
        {
            m_conn.Close();
        }

        public event ImportHandler ImportEventHandler;

        public MySqlConnection MyCon
        {
            get { return m_conn; }
        }

        /// <summary>
        /// The log is opened for append before the try. Because the catch does not rethrow, it is
        /// closed on both paths.
        /// </summary>
        public string DoPowerChartImport()
        {
            var sw = new StreamWriter(Path.Combine(INIInfoClass.Instance.DataPath, "PowerChartImportError.log"), true);
            string status = "Import finished successfully";
            bool found = true;
            int recCount = 0;
            try
            {
                // Get a count of the records
                m_conn.Open();
                var countCmd = new MySqlCommand("SELECT count(0) FROM picture2", m_conn);
                // The count is taken first so that each event can report FileNum out of FileCount.
                // Rows inserted between the two queries would make FileNum exceed FileCount.
                int count = Convert.ToInt32(countCmd.ExecuteScalar());
                countCmd.Dispose();
                sw.WriteLine("Record Count: " + count.ToString());

                // Select all the records from the PowerChart database
                var cmd = new MySqlCommand("SELECT * FROM picture2", m_conn);
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    found = true;
                    // Columns are read by position: 2 is the id, 10 the file and 9 the
                    // description. GetString on a NULL column throws, and that ends the whole
                    // import through the catch below.
                    string id = reader.GetString(2).Trim();
                    string file = reader.GetString(10).Trim();
                    string descr = reader.GetString(9).Trim();

                    if (ImportEventHandler != null)
                    {
                        // No file check is made here, so every record is sent with Status true.
                        var imp = new Import(id, file, descr, found);
                        imp.FileCount = count;
                        imp.FileNum = ++recCount;
                        imp.Error = false;
                        // Writes, for example, "Record:3 [42] - a.jpg" for the third record with
                        // id 42 and file a.jpg. Only records sent to a handler are logged and
                        // numbered.
                        sw.WriteLine("Record:{2} [{0}] - {1}", id, file, recCount);
                        ImportEventHandler(imp);
                    }
                }
                reader.Close();
                cmd.Dispose();
                m_conn.Close();
            }
            catch (Exception err)
            {
                // Besides the log and console, the error is shown in a modal message box, so the
                // call blocks until the user closes it.
                Console.WriteLine(err.ToString());
                status = "Reading the Power Chart database failed.";
                MessageBox.Show(status + "\r\n" + err.ToString());
                sw.WriteLine("MySql error: " + err.ToString());

                // Send the Import Handler an Errored record and a link to the log file
                if (ImportEventHandler != null)
                {
                    // The error event carries only Error true and the log path, with no record
                    // data.
                    var imp = new Import(true, Path.Combine(INIInfoClass.Instance.DataPath, "PowerChartImportError.log"));
                    ImportEventHandler(imp);
                }
            }
            sw.Close();
            return status;
        }

        /// <summary>
        /// values fill the parameters @p0, @p1, ... of sql, in order.
        /// </summary>
        public DataTable GetDataTable(string sql, string name, params object[] values)
        {
            var ds = new DataSet();
            // Each call opens and disposes its own connection, so a DataTable can be fetched
            // without any earlier setup beyond the constructor.
            using (IDbConnection conn = _dbfactory.CreateConnection(_connString))
            {
                conn.Open();
                if (conn.State == ConnectionState.Open)
                {
                    try
                    {
                        using (IDbCommand cmd = _dbfactory.CreateCommand(sql, conn))
                        {
                            AddParameters(cmd, values);
                            cmd.ExecuteNonQuery();
                            IDbDataAdapter da = _dbfactory.CreateDataAdapter(cmd);
                            da.Fill(ds);
                        }
                    }
                    catch (Exception err)
                    {
                        throw err;
                    }
                }
            }
            // Only the first result set is returned. If sql produced no table, this indexing
            // throws.
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the affected-row count reported by ExecuteNonQuery.
        /// </summary>
        public int DoQueryR(string sql, params object[] values)
        {
            int ret = 0;
            using (IDbConnection conn = _dbfactory.CreateConnection(_connString))
            {
                conn.Open();
                if (conn.State == ConnectionState.Open)
                {
                    using (IDbCommand cmd = _dbfactory.CreateCommand(sql, conn))
                    {
                        AddParameters(cmd, values);
                        try
                        {
                            ret = cmd.ExecuteNonQuery();
                        }
                        catch (Exception err)
                        {
                            // Only execution errors are wrapped with the SQL text; a failure to
                            // open the connection propagates unchanged.
                            throw new Exception("Error: " + sql, err);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Runs the insert and gives the id the database made for its row. It is read on the
        /// insert's own connection (@@IDENTITY, kept per connection by MySQL, MariaDB and SQL
        /// Server), so a row another user inserts meanwhile is not taken for it.
        /// </summary>
        public int DoInsertR(string sql, params object[] values)
        {
            using (IDbConnection conn = _dbfactory.CreateConnection(_connString))
            {
                conn.Open();
                using (IDbCommand cmd = _dbfactory.CreateCommand(sql, conn))
                {
                    AddParameters(cmd, values);
                    cmd.ExecuteNonQuery();
                }
                // This must run on the same still-open conn as the insert above, because
                // @@IDENTITY is read per connection. If the insert produced no identity value, the
                // scalar is DBNull and Convert.ToInt32 throws.
                using (IDbCommand cmd = _dbfactory.CreateCommand("select @@IDENTITY", conn))
                {
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }

        void AddParameters(IDbCommand cmd, object[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.Add(_dbfactory.CreateDataParameter("@p" + i, values[i] ?? DBNull.Value));
            }
        }

        /// <summary>
        /// The Read result is ignored. Either no row or a NULL first column makes GetInt32 throw,
        /// which is caught as 0. For example, a MAX of 7 returns 8, and a MAX over an empty table
        /// (NULL) returns 1.
        /// </summary>
        public int GetNextVal(string sql)
        {
            int ret = 0;
            using (IDbConnection conn = _dbfactory.CreateConnection(_connString))
            {
                conn.Open();
                if (conn.State == ConnectionState.Open)
                {
                    using (IDbCommand cmd = _dbfactory.CreateCommand(sql, conn))
                    {
                        using (IDataReader rdr = cmd.ExecuteReader())
                        {
                            rdr.Read();
                            try
                            {
                                ret = rdr.GetInt32(0);
                            }
                            catch
                            {
                                ret = 0;
                            }
                        }
                    }
                }
            }
            return ++ret;
        }

        /// <summary>
        /// Returns the first column of the first row as an int, or 0 when there is no row. Unlike
        /// GetNextVal, this method does not catch an exception from GetInt32.
        /// </summary>
        public int GetIntVal(string sql)
        {
            int ret = 0;
            using (IDbConnection conn = _dbfactory.CreateConnection(_connString))
            {
                conn.Open();
                if (conn.State == ConnectionState.Open)
                {
                    using (IDbCommand cmd = _dbfactory.CreateCommand(sql, conn))
                    {
                        using (IDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.Read())
                            {
                                ret = rdr.GetInt32(0);
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the first column of the first row, or an empty string when the query gives no
        /// row.
        /// </summary>
        public string GetStringVal(string sql)
        {
            string ret = "";
            using (IDbConnection conn = _dbfactory.CreateConnection(_connString))
            {
                conn.Open();
                if (conn.State == ConnectionState.Open)
                {
                    using (IDbCommand cmd = _dbfactory.CreateCommand(sql, conn))
                    {
                        using (IDataReader rdr = cmd.ExecuteReader())
                        {
                            if (rdr.Read())
                            {
                                ret = rdr.GetString(0);
                            }
                        }
                    }
                }
            }
            return ret;
        }

        public bool Exists(string sql)
        {
            bool ret = false;
            using (IDbConnection conn = _dbfactory.CreateConnection(_connString))
            {
                conn.Open();
                if (conn.State == ConnectionState.Open)
                {
                    using (IDbCommand cmd = _dbfactory.CreateCommand(sql, conn))
                    {
                        using (IDataReader rdr = cmd.ExecuteReader())
                        {
                            // Returns true only when there is at least one row and its first
                            // column is not NULL. For example, "select 1 from t where …" is true
                            // when any row matches.
                            if (rdr.Read())
                            {
                                object val = rdr.GetValue(0);
                                // A NULL value, as an aggregate over no rows gives, is no row.
                                if (val != null && val != DBNull.Value)
                                {
                                    ret = true;
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }
    }
}
