/*
 * Keeps the dmtab tab list for the whole program through a lazily created, lock-guarded singleton,
 * and mirrors each add, rename and removal to the database together with an audit record.
 * InitSqlClass must run before anything else, because it creates both the SqlClass and the list.
 * LoadTabs fills the list from non-deleted rows, and AddTabEntry appends to the list after
 * inserting. The remaining methods issue SQL built with string.Format through the inherited
 * data-layer methods.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Pelnomex.Data
{
    public class TabDataClass : DataLayerClass, IDisposable
    {
        #region Class Properties

        public List<TabClass> TabList
        {
            get { return m_tablist; }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Table name passed to GetDataTable when loading tabs.
        /// </summary>
        const string TableName = "dmtab";
        List<TabClass> m_tablist;
        DataTable m_dt;
        bool usemysql = true;

        #endregion

        #region Construction and Destructor

        static TabDataClass instance = null;
        static readonly object padlock = new object();

        /// <summary>
        /// The lock makes concurrent first calls create only one instance. Dispose does not clear
        /// instance, so this keeps returning the same object afterwards.
        /// </summary>
        public static TabDataClass Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                        instance = new TabDataClass();
                    return instance;
                }
            }
        }

        TabDataClass()
        {
        }

        /// <summary>
        /// Until this runs, m_tablist is null, so LoadTabs on a non-empty result, GetTabClass and
        /// ClearTabList would throw. Calling it again replaces both the SqlClass and the list,
        /// which drops any loaded tabs.
        /// </summary>
        public void InitSqlClass()
        {
            sql = new SqlClass();
            m_tablist = new List<TabClass>();
        }

        /// <summary>
        /// Appends to m_tablist without clearing it, so a second call duplicates every tab unless
        /// ClearTabList runs first. It returns true in every case, including a null table.
        /// </summary>
        public bool LoadTabs()
        {
            m_dt = GetDataTable("select * from dmtab where DTAB_ISDELETED = 0", TableName);

            if (m_dt == null) return true;
            
            foreach (DataRow dr in m_dt.Rows)
            {
                var tc = new TabClass();
                tc.TabId = int.Parse(dr["DTAB_ID"].ToString());
                tc.Name = dr["DTAB_NAME"].ToString();
                // Any nonzero flag counts as protected, for example 1 or 2; only 0 gives false.
                tc.IsProtected = Convert.ToInt32(dr["DTAB_ISPROTECTED"]) != 0;
                tc.Description = dr["DTAB_DESCRIPTION"].ToString();
                tc.TabIndex = int.Parse(dr["DTAB_INDEX"].ToString());
                tc.TabPelnomex = dr["DTAB_PELNOMEX"].ToString();
                m_tablist.Add(tc);
            }
            return true;
        }

        public TabClass GetTabClass(int tabid)
        {
            // Returns the first tab with that id, or null if none is loaded.
            return m_tablist.Find(tc => tc.TabId == tabid);
        }

        public bool TabExists(string tablename, string fieldname, string fieldval)
        {
            // All three arguments are placed into the SQL as they are. A string fieldval must
            // therefore arrive already quoted, for example "'Tab1'".
            return Exists(string.Format("select 1 from {0} where {1} = {2}", tablename, fieldname, fieldval));
        }

        public void AddTabEntry(ref TabClass tc)
        {
            int isProtected = 0;
            if (tc.IsProtected)
                isProtected = 1;

            // Single quotes are doubled in Name, Description and OrigTabId, so O'Neil is stored as
            // O'Neil. TabPelnomex is inserted unquoted, and a null OrigTabId formats as an empty
            // string ''. A null Name or Description throws before any insert.
            tc.TabId = InsertGetId(string.Format("insert into dmtab(DTAB_NAME, DTAB_ISPROTECTED, DTAB_DESCRIPTION, DTAB_INDEX, DTAB_PELNOMEX, DTAB_TABID) values('{0}',{1},'{2}', {3}, {4}, '{5}')", tc.Name.Replace("'", "''"), isProtected, tc.Description.Replace("'", "''"), tc.TabIndex, tc.TabPelnomex, tc.OrigTabId == null ? null : tc.OrigTabId.Replace("'", "''")));
            // The tab is added to the list only after the insert has returned its new id.
            m_tablist.Add(tc);
            AddAuditFilRec("K", "A", tc.TabId, "DMTAB", "", "", tc.Name, "", "");
        }

        /// <summary>
        /// Writes Name and Description to the row with the same quote doubling used by AddTabEntry.
        /// The audit record passes OriginalName next to the new Name.
        /// </summary>
        public void RenameTabEntry(ref TabClass tc)
        {
            SetValue(string.Format("update dmtab set DTAB_NAME = '{0}', DTAB_DESCRIPTION = '{1}' where DTAB_ID = {2}", tc.Name.Replace("'", "''"), tc.Description.Replace("'", "''"), tc.TabId));
            AddAuditFilRec("K", "E", tc.TabId, "DMTAB", "", "", tc.Name, tc.OriginalName, "");
        }

        /// <summary>
        /// This only sets DTAB_ISDELETED; the row stays, and the tab also stays in m_tablist until
        /// the list is cleared and reloaded. LoadTabs then skips it.
        /// </summary>
        public void RemoveTabEntry(ref TabClass tc)
        {
            SetValue(string.Format("update dmtab set DTAB_ISDELETED = 1 where DTAB_ID = {0}", tc.TabId));
            AddAuditFilRec("K", "D", tc.TabId, "DMTAB", "", "", tc.Name, "", "");
        }

        public void UpdateTabIndex(int tabid, int index)
        {
            SetValue(string.Format("update dmtab set DTAB_INDEX = {0} where DTAB_ID = {1}", index, tabid));
        }

        public void ProtectTab(int tabid)
        {
            SetValue("update dmtab set DTAB_ISPROTECTED = 1 where DTAB_ID = " + tabid);
        }

        public int GetDefaultTabId()
        {
            return GetIntValue("SELECT DTAB_ID FROM dmtab WHERE DTAB_PELNOMEX = 1");
        }

        /// <summary>
        /// Gives 12 digits from the current time at one-second resolution, so two calls within the
        /// same second return the same id.
        /// </summary>
        public string GenTabId()
        {
            return String.Format("{0:yyMMddHHmmss}", DateTime.Now);
        }

        /// <summary>
        /// Finds a row by the DTAB_TABID value that AddTabEntry stored from OrigTabId, using the
        /// same quote doubling; a null origTabId matches ''.
        /// </summary>
        public int GetNewId(string origTabId)
        {
            return GetIntValue(string.Format("select DTAB_ID from dmtab where DTAB_TABID = '{0}'", origTabId == null ? null : origTabId.Replace("'", "''")));
        }

        public void ClearTabList()
        {
            m_tablist.Clear();
        }

        public void MoveFilesToTab(int oldTabId, int newTabId)
        {
            SetValue(string.Format("update dmdoc set DDOC_TABID = {0} where DDOC_TABID = {1}", newTabId, oldTabId));
        }

        /// <summary>
        /// Counts only dmdoc rows whose DDOC_ISDELETED is 0.
        /// </summary>
        public int GetTabsFileCount(int tabId)
        {
            return instance.GetIntValue(string.Format("select count(0) from dmdoc where DDOC_TABID = {0} and DDOC_ISDELETED = 0", tabId));
        }

        #endregion

        #region IDisposable Members

        protected bool disposed;

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. Only the cached DataTable is
        /// released; m_tablist and the SqlClass are left as they are.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            lock (this)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        if (instance != null && instance != this)
                            instance.Dispose();

                        if (m_dt != null)
                            m_dt.Dispose();
                    }

                    // The flag is set whether or not disposing is true, so a later Dispose(true)
                    // call does not release m_dt.
                    disposed = true;
                }
            }
        }

        public virtual void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public int GetNextIndex()
        {
            return GetNextIndex("SELECT MAX(DTAB_INDEX) FROM dmtab");
        }
        #endregion
    }
}
