// Stand-in for Microsoft.Office.Interop.Word: Word is a host program and is not rebuilt. Only the
// members that 001_DrameTo calls are here. Documents live in memory and are read and written as
// plain text files:
//   - a line is a paragraph; «Field» in it is a merge field, filled from the data source column
//     of that name (without regard to case);
//   - a line that starts and ends with '|' is a table row, its cells between the '|'; consecutive
//     row lines make one table;
//   - a merged document holds one copy of the main document per data record, the copies separated
//     by a line holding a form feed (a page break).
// Borders are not kept in the file: every cell border reads as wdLineStyleSingle until set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic.FileIO;

namespace Microsoft.Office.Interop.Word
{
    public enum WdOpenFormat { wdOpenFormatUnicodeText = 5 }
    public enum WdMailMergeDestination { wdSendToNewDocument = 0 }
    public enum WdLineStyle { wdLineStyleNone = 0, wdLineStyleSingle = 1 }
    public enum WdBorderType { wdBorderTop = -1, wdBorderBottom = -3 }

    /// <summary>
    /// One running Word. Running lists every instance started in this process, as Word's own
    /// running-object registry does; it stays open, with its documents, after the caller lets go.
    /// </summary>
    public class Application
    {
        public static readonly List<Application> Running = new List<Application>();

        public Application()
        {
            Documents = new Documents(this);
            Running.Add(this);
        }

        public bool Visible { get; set; }
        public Documents Documents { get; private set; }
        public Document ActiveDocument { get { return Documents.List.LastOrDefault(); } }
    }

    public class Documents
    {
        readonly Application word;
        internal readonly List<Document> List = new List<Document>();

        internal Documents(Application word) { this.word = word; }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            return Add(new Document(word, File.ReadAllLines((string)FileName)));
        }

        /// <summary>
        /// A new document with the content of the Template file, or a blank one.
        /// </summary>
        public Document Add(ref object Template)
        {
            string template = Template as string;
            return Add(new Document(word, template == null ? new string[0] : File.ReadAllLines(template)));
        }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            return Add(ref Template);
        }

        internal Document Add(Document document)
        {
            List.Add(document);
            return document;
        }
    }

    public interface _Document
    {
        void Select();
        MailMerge MailMerge { get; }
        Tables Tables { get; }
        bool Saved { get; set; }
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
        void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks);
    }

    /// <summary>
    /// Content is a list of blocks: a string is a paragraph, a Table a table.
    /// </summary>
    public class Document : _Document
    {
        readonly Application word;
        internal readonly List<object> Content = new List<object>();

        internal Document(Application word, IEnumerable<string> lines)
        {
            this.word = word;
            MailMerge = new MailMerge(this);
            Table table = null;
            foreach (string line in lines)
            {
                if (line.Length >= 2 && line.StartsWith("|") && line.EndsWith("|"))
                {
                    if (table == null)
                        Content.Add(table = new Table(this));
                    table.Cells.Add(line.Substring(1, line.Length - 2).Split('|').Select(text => new Cell(text)).ToList());
                }
                else
                {
                    table = null;
                    Content.Add(line);
                }
            }
        }

        internal Application Application { get { return word; } }
        public MailMerge MailMerge { get; private set; }
        public Tables Tables { get { return new Tables(this); } }
        public bool Saved { get; set; }

        public void Select()
        {
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            word.Documents.List.Remove(this);
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            File.WriteAllLines((string)FileName, Lines(text => text));
            Saved = true;
        }

        /// <summary>
        /// The content as text file lines, each paragraph and cell text passed through fill.
        /// </summary>
        internal IEnumerable<string> Lines(Func<string, string> fill)
        {
            foreach (object block in Content)
            {
                Table table = block as Table;
                if (table == null)
                    yield return fill((string)block);
                else
                    foreach (List<Cell> row in table.Cells)
                        yield return "|" + string.Join("|", row.Select(cell => fill(cell.Text))) + "|";
            }
        }
    }

    public class MailMerge
    {
        readonly Document main;
        string dataSource;

        internal MailMerge(Document main) { this.main = main; }

        public WdMailMergeDestination Destination { get; set; }

        /// <summary>
        /// Name of the attached data source file, or null.
        /// </summary>
        public string DataSourceName { get { return dataSource; } }

        public void OpenDataSource(string Name, ref object Format, ref object ConfirmConversions, ref object ReadOnly,
            ref object LinkToSource, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
            ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Connection,
            ref object SQLStatement, ref object SQLStatement1, ref object OpenExclusive, ref object SubType)
        {
            if (!File.Exists(Name))
                throw new FileNotFoundException("The data source was not found.", Name);
            dataSource = Name;
        }

        /// <summary>
        /// Merges every record of the data source into one new document, which becomes active.
        /// </summary>
        public void Execute(ref object Pause)
        {
            if (dataSource == null)
                throw new InvalidOperationException("This document has no data source attached.");

            List<string> merged = new List<string>();
            using (TextFieldParser parser = new TextFieldParser(dataSource, Encoding.Unicode, true))
            {
                parser.SetDelimiters(",");
                parser.HasFieldsEnclosedInQuotes = true;
                string[] headers = parser.EndOfData ? new string[0] : parser.ReadFields();
                while (!parser.EndOfData)
                {
                    string[] record = parser.ReadFields();
                    if (merged.Count > 0)
                        merged.Add("\f");
                    merged.AddRange(main.Lines(text => Fill(text, headers, record)));
                }
            }
            main.Application.Documents.Add(new Document(main.Application, merged));
        }

        static string Fill(string text, string[] headers, string[] record)
        {
            for (int h = 0; h < headers.Length; h++)
            {
                string field = "«" + headers[h] + "»";
                for (int at = text.IndexOf(field, StringComparison.OrdinalIgnoreCase); at >= 0; at = text.IndexOf(field, StringComparison.OrdinalIgnoreCase))
                    text = text.Substring(0, at) + (h < record.Length ? record[h] : "") + text.Substring(at + field.Length);
            }
            return text;
        }
    }

    public class Tables
    {
        readonly Document document;

        internal Tables(Document document) { this.document = document; }

        public int Count { get { return document.Content.OfType<Table>().Count(); } }

        /// <summary>
        /// Tables are numbered from 1, in document order.
        /// </summary>
        public Table this[int index] { get { return document.Content.OfType<Table>().ElementAt(index - 1); } }
    }

    public class Table
    {
        readonly Document document;
        internal readonly List<List<Cell>> Cells = new List<List<Cell>>();

        internal Table(Document document) { this.document = document; }

        public Rows Rows { get { return new Rows(this); } }
        public Columns Columns { get { return new Columns(this); } }

        /// <summary>
        /// Row and column are numbered from 1.
        /// </summary>
        public Cell Cell(int Row, int Column) { return Cells[Row - 1][Column - 1]; }

        public void Delete() { document.Content.Remove(this); }
    }

    public class Rows
    {
        readonly Table table;

        internal Rows(Table table) { this.table = table; }

        public int Count { get { return table.Cells.Count; } }
        public Row this[int index] { get { return new Row(table, table.Cells[index - 1]); } }

        /// <summary>
        /// Appends an empty row as wide as the table.
        /// </summary>
        public Row Add(ref object BeforeRow)
        {
            List<Cell> row = Enumerable.Range(0, table.Columns.Count).Select(c => new Cell("")).ToList();
            table.Cells.Add(row);
            return new Row(table, row);
        }
    }

    public class Row
    {
        readonly Table table;
        readonly List<Cell> cells;

        internal Row(Table table, List<Cell> cells) { this.table = table; this.cells = cells; }

        public void Delete() { table.Cells.Remove(cells); }
    }

    public class Columns
    {
        readonly Table table;

        internal Columns(Table table) { this.table = table; }

        public int Count { get { return table.Cells.Count == 0 ? 0 : table.Cells[0].Count; } }
    }

    public class Cell
    {
        internal string Text;
        internal ParagraphFormat Format = new ParagraphFormat();
        internal readonly Dictionary<WdBorderType, Border> Borders = new Dictionary<WdBorderType, Border>();

        internal Cell(string text) { Text = text; }

        public Range Range { get { return new Range(this); } }
    }

    public class Range
    {
        readonly Cell cell;

        internal Range(Cell cell) { this.cell = cell; }

        /// <summary>
        /// A cell's text ends with Word's end-of-cell mark, "\r\a".
        /// </summary>
        public string Text { get { return cell.Text + "\r\a"; } }

        public void InsertAfter(string Text) { cell.Text += Text; }

        public ParagraphFormat ParagraphFormat
        {
            get { return cell.Format; }
            set { cell.Format = value; }
        }

        public Borders Borders { get { return new Borders(cell); } }
    }

    public class ParagraphFormat
    {
    }

    public class Borders
    {
        readonly Cell cell;

        internal Borders(Cell cell) { this.cell = cell; }

        public Border this[WdBorderType index]
        {
            get
            {
                if (!cell.Borders.ContainsKey(index))
                    cell.Borders[index] = new Border();
                return cell.Borders[index];
            }
        }
    }

    public class Border
    {
        public WdLineStyle LineStyle { get; set; } = WdLineStyle.wdLineStyleSingle;
    }
}
