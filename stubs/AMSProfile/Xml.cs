// Stand-in for AMS.Profile's XML profile (outside code that no registry serves), with only the
// members 008_Conversion calls. A profile file holds, under its root element, sections of entries:
// <section name="S"><entry name="E">value</entry>...</section>.
using System.Data;
using System.IO;
using System.Xml;

namespace AMS.Profile
{
    public class Xml
    {
        /// <summary>
        /// Name of the root element; reading takes whatever root the file has.
        /// </summary>
        public string RootName { get; set; }

        /// <summary>
        /// Path of the profile file.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Null when the file does not exist. Otherwise one table per section, named after it, with
        /// one row holding a string column per entry. Invalid XML throws.
        /// </summary>
        public DataSet GetDataSet()
        {
            if (!File.Exists(Name))
                return null;

            XmlDocument doc = new XmlDocument();
            doc.Load(Name);
            DataSet ds = new DataSet();
            foreach (XmlElement section in doc.DocumentElement.SelectNodes("section"))
            {
                DataTable table = ds.Tables.Add(section.GetAttribute("name"));
                XmlNodeList entries = section.SelectNodes("entry");
                foreach (XmlElement entry in entries)
                    table.Columns.Add(entry.GetAttribute("name"), typeof(string));
                DataRow row = table.NewRow();
                foreach (XmlElement entry in entries)
                    row[entry.GetAttribute("name")] = entry.InnerText;
                table.Rows.Add(row);
            }
            return ds;
        }
    }
}
