using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Pelnomex.Data
{
    /// <summary>
    /// The documents of one patient, in table dmdoc.
    /// </summary>
    public class DocumentDataClass : DataLayerClass
    {
        const string TableName = "dmdoc";
        List<DocumentClass> m_doclist = new List<DocumentClass>();

        static DocumentDataClass instance = null;
        static readonly object padlock = new object();

        public static DocumentDataClass Instance
        {
            get
            {
                lock (padlock)
                {
                    if (instance == null)
                        instance = new DocumentDataClass();
                    return instance;
                }
            }
        }

        DocumentDataClass()
        {
        }

        public List<DocumentClass> DocumentList
        {
            get { return m_doclist; }
        }

        /// <summary>
        /// The number of documents not deleted.
        /// </summary>
        public int DocumentCount
        {
            get { return m_doclist.FindAll(dc => !dc.IsDeleted).Count; }
        }

        public void InitSqlClass()
        {
            sql = new SqlClass();
            m_doclist = new List<DocumentClass>();
        }

        /// <summary>
        /// Loads the patient's documents, each with its file in AttachmentPath/patId.
        /// </summary>
        public bool LoadData(string patId)
        {
            m_doclist.Clear();
            DataTable dt = GetDataTable("select * from dmdoc where DDOC_PATID = @p0", TableName, patId);
            if (dt == null) return false;

            foreach (DataRow dr in dt.Rows)
            {
                var dc = new DocumentClass(dr["DDOC_NAME"].ToString());
                dc.DocId = dr["DDOC_ID"].ToString();
                dc.PatId = dr["DDOC_PATID"].ToString();
                dc.TabId = Convert.ToInt32(dr["DDOC_TABID"]);
                dc.Description = dr["DDOC_DESCRIPTION"].ToString();
                dc.User = dr["DDOC_USER"].ToString();
                dc.DateAdded = dr["DDOC_DATEADDED"].ToString();
                dc.LastModified = dr["DDOC_LASTMODIFIED"].ToString();
                dc.IsDeleted = Convert.ToInt32(dr["DDOC_ISDELETED"]) != 0;
                dc.ItemFileInfo = new FileInfo(Path.Combine(INIInfoClass.Instance.AttachmentPath, patId, dc.Name));
                m_doclist.Add(dc);
            }
            return true;
        }

        /// <summary>
        /// The loaded document of that file name, or null.
        /// </summary>
        public DocumentClass GetFileGroup(FileInfo fi)
        {
            return m_doclist.Find(dc => !dc.IsDeleted && dc.Name == fi.Name);
        }

        /// <summary>
        /// The loaded document with the same id, or null.
        /// </summary>
        public DocumentClass GetFileGroup(DocumentClass doc)
        {
            return m_doclist.Find(dc => dc == doc || (dc.DocId != null && dc.DocId == doc.DocId));
        }

        public void AddDocument(ref DocumentClass dc)
        {
            dc.DocId = InsertGetId("insert into dmdoc(DDOC_NAME, DDOC_PATID, DDOC_TABID, DDOC_DESCRIPTION, DDOC_USER, DDOC_DATEADDED, DDOC_LASTMODIFIED, DDOC_ISDELETED) values(@p0, @p1, @p2, @p3, @p4, @p5, @p6, 0)",
                dc.Name, dc.PatId, dc.TabId, dc.Description, dc.User, dc.DateAdded, dc.LastModified).ToString();
            m_doclist.Add(dc);
        }

        public void RemoveDocument(DocumentClass dc)
        {
            SetValue("update dmdoc set DDOC_ISDELETED = 1 where DDOC_ID = @p0", dc.DocId);
            dc.IsDeleted = true;
        }

        public void RenameDocument(DocumentClass dc)
        {
            SetValue("update dmdoc set DDOC_NAME = @p0 where DDOC_ID = @p1", dc.Name, dc.DocId);
        }

        public void UpdateDocumentTabId(DocumentClass dc)
        {
            SetValue("update dmdoc set DDOC_TABID = @p0 where DDOC_ID = @p1", dc.TabId, dc.DocId);
        }

        public void UpdateDocumentDescription(DocumentClass dc)
        {
            SetValue("update dmdoc set DDOC_DESCRIPTION = @p0 where DDOC_ID = @p1", dc.Description, dc.DocId);
        }
    }
}
