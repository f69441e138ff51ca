/*
 * Drives Microsoft Word through COM interop to run mail merges from delimited text files. Every
 * entry point starts a visible Word instance, opens or creates a document, and calls
 * ConvertDataSource before OpenDataSource, because that step rewrites the data file in place as
 * UTF-16 to match the Unicode text format the merge is told to read. Before merging, the
 * eight-argument DoMsWordMerge also fills tables. GetWordTable picks a table whose first-row cells
 * begin with a CSV header name, and CreateWordTable appends one table row per CSV record under the
 * matching columns.
 */
using System;
using System.IO;
using System.Reflection;
using static DrameTo.CsvParser;
using Microsoft.Office.Interop.Word;

namespace TorreMex
{
    public class MsWord
    {
        public static bool DoMsWordMerge(string WordDocument, string DataSource)
        {
            try
            {
                //Create an instance of MS-Word
                Microsoft.Office.Interop.Word.Application word = null;
                Microsoft.Office.Interop.Word._Document wrdDoc = null;
                Microsoft.Office.Interop.Word.MailMerge wrdMailMerge = null;

                // Missing.Value is passed by reference for each optional COM parameter so Word
                // uses its defaults.
                object oMissing = Missing.Value;
                object falseValue = false;
                object trueValue = true;

                word = new Microsoft.Office.Interop.Word.Application();
                word.Visible = true;

                // The third argument is ReadOnly, so the template file is opened but not changed
                // by the merge.
                object template = WordDocument;

                // The third argument is ReadOnly, so the template file is opened but not changed
                // by the merge.
                wrdDoc = word.Documents.Open(ref template, ref oMissing,
                    ref trueValue, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing);

                wrdDoc.Select();

                wrdMailMerge = wrdDoc.MailMerge;

                ConvertDataSource(DataSource);

                object format = Microsoft.Office.Interop.Word.WdOpenFormat.wdOpenFormatUnicodeText;

                wrdMailMerge.OpenDataSource(DataSource, ref format,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing);

                wrdMailMerge.Destination = Microsoft.Office.Interop.Word.WdMailMergeDestination.wdSendToNewDocument;
                // Output goes to a new document, and Execute(false) runs the merge without pausing
                // on errors.
                wrdMailMerge.Execute(ref falseValue);

                wrdMailMerge = null;
                wrdDoc = null;
                word = null;

                return false;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates a blank document and attaches the converted data source to it, but sets no
        /// destination and runs no merge, leaving Word open with the data attached.
        /// </summary>
        public static bool DoNewMsWordMerge(string DataSource)
        {
            //Create an instance of MS-Word
            Microsoft.Office.Interop.Word.Application word = null;
            Microsoft.Office.Interop.Word._Document wrdDoc = null;
            Microsoft.Office.Interop.Word.MailMerge wrdMailMerge = null;

            object oMissing = Missing.Value;

            word = new Microsoft.Office.Interop.Word.Application();
            word.Visible = true;

            wrdDoc = word.Documents.Add(ref oMissing, ref oMissing, ref oMissing, ref oMissing);

            wrdDoc.Select();

            wrdMailMerge = wrdDoc.MailMerge;

            ConvertDataSource(DataSource);

            object format = Microsoft.Office.Interop.Word.WdOpenFormat.wdOpenFormatUnicodeText;

            wrdMailMerge.OpenDataSource(DataSource, ref format,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing);
            return false;
        }

        /// <summary>
        /// Works like DoNewMsWordMerge, except that an empty DataSource skips conversion and
        /// attaching and leaves just a blank document.
        /// </summary>
        public static bool DoNewMsWordLabelMerge(string DataSource)
        {
            Microsoft.Office.Interop.Word.Application word = null;
            Microsoft.Office.Interop.Word._Document wrdDoc = null;
            Microsoft.Office.Interop.Word.MailMerge wrdMailMerge = null;

            object oMissing = Missing.Value;

            word = new Microsoft.Office.Interop.Word.Application();
            word.Visible = true;

            wrdDoc = word.Documents.Add(ref oMissing, ref oMissing, ref oMissing, ref oMissing);

            wrdDoc.Select();

            wrdMailMerge = wrdDoc.MailMerge;

            if (DataSource.Length > 0)
            {
                ConvertDataSource(DataSource);

                object format = Microsoft.Office.Interop.Word.WdOpenFormat.wdOpenFormatUnicodeText;

                wrdMailMerge.OpenDataSource(DataSource, ref format,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing);
            }

            return false;
        }

        /// <summary>
        /// Returns the first table, in document order, whose first-row cell text begins at index 0
        /// or 1 with any header of the CSV file. Returns null when the file does not exist or
        /// nothing matches. The file is reopened and its header parsed once per table with rows,
        /// and only the header record is read.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Table GetWordTable(Microsoft.Office.Interop.Word._Document wrdDoc, string DataSource)
        {
            //第1行作為欄位名，如果在list中找到對應的欄位名，就表示找到！

            if (!File.Exists(DataSource))
            {
                return null;
            }

            if (wrdDoc.Tables.Count > 0)
            {
                Microsoft.Office.Interop.Word.Table oTable = null;
                for (int i = 1; i <= wrdDoc.Tables.Count; i++)
                {
                    oTable = wrdDoc.Tables[i];

                    Microsoft.Office.Interop.Word.Cell oCell = null;

                    string s;

                    if (oTable.Rows.Count > 0)
                    {
                        using (FileStream file = File.OpenRead(DataSource))
                        using (StreamReader reader = new StreamReader(file, System.Text.Encoding.GetEncoding("iso-8859-1")))
                        {
                            // Get headers and rows as per RFC 4180
                            var csvData = ParseHeadAndTail(reader, ',', '"');

                            // Count Headers
                            var headers = csvData.Item1;
                            if (headers == null)
                            {
                                return null;
                            }

                            string header;
                            for (int h = 0; h < headers.Count; h++)
                            {
                                header = headers[h];

                                for (int c = 1; c <= oTable.Columns.Count; c++)
                                {
                                    oCell = oTable.Cell(1, c);
                                    s = oCell.Range.Text;

                                    // Index 1 is also accepted, so one leading character before
                                    // the field name still counts: cell text " Name" matches
                                    // header Name.
                                    if ((s.IndexOf(header) == 0) || (s.IndexOf(header) == 1))
                                    {
                                        return wrdDoc.Tables[i];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Appends one table row per CSV data record and writes each non-empty field into every
        /// column whose first-row text contains that field's header, copying paragraph format from
        /// a template row. Nothing happens if the file is missing, the table is null, or the table
        /// has no rows.
        /// </summary>
        public static void CreateWordTable(ref Microsoft.Office.Interop.Word.Table oTable, string DataSource)
        {
            if (!File.Exists(DataSource))
            {
                return;
            }

            if (oTable == null)
            {
                return;
            }

            Microsoft.Office.Interop.Word.Cell oCell = null;
            string s = null;
            object oMissing = Missing.Value;

            if (oTable.Rows.Count > 0)
            {
                using (FileStream file = File.OpenRead(DataSource))
                using (StreamReader reader = new StreamReader(file, System.Text.Encoding.GetEncoding("iso-8859-1")))
                {
                    // Get headers and rows as per RFC 4180
                    var csvData = ParseHeadAndTail(reader, ',', '"');

                    // Count Headers
                    var headers = csvData.Item1;
                    var rows = csvData.Item2;

                    bool deleteTemplateRow = false;

                    string header;
                    // Data goes into the rows added below the table's existing rows.
                    int r = oTable.Rows.Count + 1;
                    int templateRow = 1;
                    // A two-row table is read as header plus template row. Data then starts at row
                    // 3 and takes its paragraph format from row 2. Any other row count takes
                    // formats from row 1.
                    if (oTable.Rows.Count == 2)
                    {
                        templateRow = 2;
                        //模板列如果沒有下底線，會造成最後一列下底線不齊
                        if (oTable.Cell(templateRow, 1).Range.Borders[Microsoft.Office.Interop.Word.WdBorderType.wdBorderBottom].LineStyle == WdLineStyle.wdLineStyleNone)
                        {
                            deleteTemplateRow = true;
                        }
                    }

                    // Count Rows
                    foreach (var row in rows)
                    {
                        // Rows.Add with a missing argument appends at the end, so the new row is
                        // number r. Example: a two-row table with three records gets rows 3, 4 and
                        // 5, and deleting row 2 afterwards leaves four rows.
                        oTable.Rows.Add(ref oMissing);
                        for (int h = 0; h < headers.Count; h++)
                        {
                            header = headers[h];

                            //有些欄位是空白!
                            if (h < row.Count && !String.IsNullOrEmpty(row[h]))
                            {
                                // Here IndexOf != -1 lets a header match anywhere in the heading
                                // text, looser than in GetWordTable, so one field can fill several
                                // columns whose headings all contain it. Empty fields and fields
                                // past a short record's end leave the cell blank.
                                for (int c = 1; c <= oTable.Columns.Count; c++)
                                {
                                    oCell = oTable.Cell(1, c);
                                    s = oCell.Range.Text;

                                    if (s.IndexOf(header) != -1)
                                    {
                                        oTable.Cell(r, c).Range.InsertAfter(row[h]);
                                        oTable.Cell(r, c).Range.ParagraphFormat = oTable.Cell(templateRow, c).Range.ParagraphFormat;

                                        // With a borderless template row, the top border of each
                                        // filled cell is cleared as well.
                                        if (deleteTemplateRow)
                                        {
                                            oTable.Cell(r, c).Range.Borders[Microsoft.Office.Interop.Word.WdBorderType.wdBorderTop].LineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleNone;
                                        }
                                    }
                                }
                            }
                        }
                        //Move to Next Row
                        r++;
                    }

                    // The template row is removed whenever the table started with two rows,
                    // whether or not deleteTemplateRow was set.
                    if (templateRow == 2)
                    {
                        oTable.Rows[templateRow].Delete();
                    }

                    // If the last row has no bottom border, each of its cells takes the bottom
                    // border style of the same column in row 1, which closes the table at the
                    // bottom.
                    int rowc = oTable.Rows.Count;
                    if (oTable.Cell(rowc, 1).Range.Borders[Microsoft.Office.Interop.Word.WdBorderType.wdBorderBottom].LineStyle == WdLineStyle.wdLineStyleNone)
                    {
                        for (int c = 1; c <= oTable.Columns.Count; c++)
                        {
                            oTable.Cell(rowc, c).Range.Borders[Microsoft.Office.Interop.Word.WdBorderType.wdBorderBottom].LineStyle = oTable.Cell(1, c).Range.Borders[Microsoft.Office.Interop.Word.WdBorderType.wdBorderBottom].LineStyle;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new document from WordDocument, fills up to two tables from DataSource2 and
        /// DataSource3, merges DataSource into a new document and saves that output to the given
        /// paths. Every string argument is read through Length or an index, so none may be null. An
        /// empty string means the item is not given.
        /// </summary>
        public static bool DoMsWordMerge(string WordDocument, string DataSource, string DataSource2, string DataSource3, string FlagsFor2, string FlagsFor3, string SaveAsFile, string SaveAsFile2)
        {
            try
            {
                object oMissing = Missing.Value;
                object falseValue = false;

                var word = new Microsoft.Office.Interop.Word.Application();
                word.Visible = true;

                object template = WordDocument;

                // Documents.Add bases a new document on the template, so the template file itself
                // is not edited.
                Microsoft.Office.Interop.Word._Document wrdDoc = word.Documents.Add(ref template);

                wrdDoc.Select();

                var wrdMailMerge = wrdDoc.MailMerge;

                Table table2 = null;
                Table table3 = null;

                if(wrdDoc.Tables.Count > 0)
                {
                    if (DataSource2.Length > 0)
                    {
                        table2 = GetWordTable(wrdDoc, DataSource2);
                    }

                    // When FlagsFor3 starts with '1' and no DataSource3 is given, the table is
                    // looked up by the headers of the main data source instead.
                    if (DataSource3.Length > 0)
                    {
                        table3 = GetWordTable(wrdDoc, DataSource3);
                    }
                    else if(FlagsFor3.Length > 0 && FlagsFor3[0] == '1' && DataSource.Length > 0)
                    {
                        //找不到表格時改用DataSource
                        table3 = GetWordTable(wrdDoc, DataSource);
                    }
                }

                if (table2 != null)
                {
                    CreateWordTable(ref table2, DataSource2);
                }

                if (table3 != null)
                {
                    bool fill = true;
                    // A flag starting with '1' deletes the found table instead of filling it,
                    // including a table found through DataSource.
                    if (FlagsFor3.Length > 0 && FlagsFor3[0] == '1')
                    {
                        //如果要經常性表格合併，那麼就禁止填寫預訂表格！
                        table3.Delete();
                        fill = false;
                    }
                    if (fill)
                    {
                        CreateWordTable(ref table3, DataSource3);
                    }
                }

                ConvertDataSource(DataSource);

                object format = Microsoft.Office.Interop.Word.WdOpenFormat.wdOpenFormatUnicodeText;

                wrdMailMerge.OpenDataSource(DataSource, ref format,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing);

                wrdMailMerge.Destination = Microsoft.Office.Interop.Word.WdMailMergeDestination.wdSendToNewDocument;
                wrdMailMerge.Execute(ref falseValue);

                // Marking the document unsaved and then closing it with SaveChanges false discards
                // the template-based document without saving it.
                wrdDoc.Saved = false;

                wrdDoc.Close(ref falseValue, ref oMissing, ref oMissing);

                if (SaveAsFile.Length > 0)
                {
                    // The document saved here is word.ActiveDocument, the one active after the
                    // template-based document has closed.
                    Microsoft.Office.Interop.Word.Document newDoc = word.ActiveDocument;
                    object fileName = SaveAsFile;

                    newDoc.SaveAs(ref fileName,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                        ref oMissing, ref oMissing, ref oMissing);
                }

                if (SaveAsFile2.Length > 0)
                {
                    if (SaveAsFile.Length > 0)
                    {
                        // When both names are given, the second file is a copy of the first.
                        // File.Copy throws if SaveAsFile2 already exists.
                        File.Copy(SaveAsFile, SaveAsFile2);
                    }
                    else
                    {
                        Microsoft.Office.Interop.Word.Document newDoc = word.ActiveDocument;
                        object fileName = SaveAsFile2;

                        newDoc.SaveAs(ref fileName,
                            ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                            ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                            ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                            ref oMissing, ref oMissing, ref oMissing);
                    }
                }

                wrdMailMerge = null;
                wrdDoc = null;
                word = null;

                // The result is false on this path, and errors reach the caller as exceptions from
                // the catch.
                return false;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the whole file as ISO-8859-1 and writes it back to the same path as UTF-16
        /// (Encoding.Unicode), so the later OpenDataSource with wdOpenFormatUnicodeText can read
        /// it. Every byte maps to one character in ISO-8859-1, so the read accepts any byte values.
        /// </summary>
        private static void ConvertDataSource(string SourceName)
        {
            string doc = File.ReadAllText(SourceName, System.Text.Encoding.GetEncoding("iso-8859-1"));
            File.WriteAllText(SourceName, doc, System.Text.Encoding.Unicode);
        }
    }
}
