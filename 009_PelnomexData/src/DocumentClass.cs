using System;
using System.IO;

namespace Pelnomex.Data
{
    /// <summary>
    /// One document of a patient: a file in the patient's folder, registered in dmdoc.
    /// </summary>
    public class DocumentClass
    {
        public DocumentClass() { }

        public DocumentClass(string name)
        {
            Name = name;
        }

        public string DocId { get; set; }
        public string Name { get; set; }
        public string OriginalName { get; set; }
        public string PatId { get; set; }
        public int TabId { get; set; }
        public string Description { get; set; }
        public string User { get; set; }
        public string DateAdded { get; set; }
        public string LastModified { get; set; }
        public bool IsDeleted { get; set; }
        public FileInfo ItemFileInfo { get; set; }

        /// <summary>
        /// The tooltip text: name, description, who added it and when, last change.
        /// </summary>
        public string Summary
        {
            get
            {
                string summary = Name;
                if (!string.IsNullOrEmpty(Description))
                    summary += "\r\n" + Description;
                return summary + string.Format("\r\nAdded by {0} on {1}\r\nLast modified {2}", User, DateAdded, LastModified);
            }
        }

        public DocumentClass ShallowCopy()
        {
            return (DocumentClass)MemberwiseClone();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
