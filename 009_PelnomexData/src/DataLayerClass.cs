using System;
using System.Data;

namespace Pelnomex.Data
{
    /// <summary>
    /// Base of the data classes: runs their SQL through the SqlClass that InitSqlClass makes.
    /// </summary>
    public class DataLayerClass
    {
        protected SqlClass sql;

        /// <summary>
        /// Set when the last GetDataTable failed.
        /// </summary>
        public bool Error { get; set; }

        /// <summary>
        /// The rows of the query, or null with Error set when it fails. Values for @p0, @p1, ...
        /// follow the name.
        /// </summary>
        public DataTable GetDataTable(string sqlText, string name, params object[] values)
        {
            try
            {
                DataTable table = sql.GetDataTable(sqlText, name, values);
                table.TableName = name;
                Error = false;
                return table;
            }
            catch (Exception)
            {
                Error = true;
                return null;
            }
        }

        public bool Exists(string sqlText)
        {
            return sql.Exists(sqlText);
        }

        public bool HasEntry(string sqlText)
        {
            return Exists(sqlText);
        }

        public void SetValue(string sqlText, params object[] values)
        {
            sql.DoQueryR(sqlText, values);
        }

        /// <summary>
        /// Runs the insert and gives the id the database made for its row.
        /// </summary>
        public int InsertGetId(string sqlText, params object[] values)
        {
            return sql.DoInsertR(sqlText, values);
        }

        public int GetIntValue(string sqlText)
        {
            return sql.GetIntVal(sqlText);
        }

        public int GetNextIndex(string sqlText)
        {
            return sql.GetNextVal(sqlText);
        }

        /// <summary>
        /// Writes one row of the audit trail (table auditfil), by the user INIInfoClass logged on.
        /// </summary>
        public void AddAuditFilRec(string module, string action, int recordId, string table, string field, string patId, string newValue, string oldValue, string comment)
        {
            SetValue("insert into auditfil(AUD_MODULE, AUD_ACTION, AUD_RECID, AUD_TABLE, AUD_FIELD, AUD_PATID, AUD_NEWVALUE, AUD_OLDVALUE, AUD_COMMENT, AUD_USER, AUD_DATE) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                module, action, recordId, table, field, patId, newValue, oldValue, comment, INIInfoClass.Instance.UserLogon, DateTime.Now.ToString());
        }
    }
}
