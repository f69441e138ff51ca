/*
 * Exercises the DrameTo library in process. It covers the CSV parser on quoting, embedded newlines
 * and both line endings, and the MsWord merge entry points, whose output is read back as text
 * lines and raw bytes. Each test gets its own temporary folder, and data files are written as
 * ISO-8859-1 unless a test asks for another encoding.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DrameTo;
using Microsoft.Office.Interop.Word;
using TorreMex;
using Xunit;

public class DrameToTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "drameto-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Default encoding for data files, so accented values go in as single bytes; templates are
    /// written as UTF-8 explicitly.
    /// </summary>
    static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");

    public DrameToTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { Directory.Delete(dir, true); }

    string Write(string name, string text, Encoding encoding = null)
    {
        string path = Path.Combine(dir, name);
        File.WriteAllText(path, text, encoding ?? Latin1);
        return path;
    }

    [Fact]
    public void CsvParserReadsQuotesNewlinesAndBothLineEnds()
    {
        // The empty line made by the second \n yields no row, so three rows come back, and the
        // trailing comma after last gives a final empty field.
        var rows = CsvParser.Parse("a, b ,\"c,d\"\r\n\"say \"\"hi\"\"\",\"two\nlines\"\n\nlast,", ',', '"').ToList();

        Assert.Equal(3, rows.Count);
        Assert.Equal(new[] { "a", "b ", "c,d" }, rows[0]);
        Assert.Equal(new[] { "say \"hi\"", "two\nlines" }, rows[1]);
        Assert.Equal(new[] { "last", "" }, rows[2]);
        Assert.Empty(CsvParser.Parse("", ',', '"'));
        // On empty input the head returned by ParseHeadAndTail is null rather than an empty row.
        Assert.Null(CsvParser.ParseHeadAndTail(new StringReader(""), ',', '"').Item1);
    }

    [Fact]
    public void FullMergeFillsTablesMergesFieldsAndSavesBothFiles()
    {
        string template = Write("letter.txt", "Dear «Name»,\n|Treatment|Fee|\n|x|x|\nNotes\n|Note|\nTotal «Total»\n", Encoding.UTF8);
        string data = Write("data.csv", "Name,Total\nMarie Lévesque,\"1,250\"\n");
        string plan = Write("plan.csv", "Treatment,Fee\nCrown,\"1,100\"\nFilling,150\n");
        string notes = Write("notes.csv", "Note\nlatex\n");
        string save = Path.Combine(dir, "out.txt"), save2 = Path.Combine(dir, "out2.txt");

        // With the third flag set to 1 the notes table is not filled: the expected output has no
        // |Note| line between Notes and Total.
        MsWord.DoMsWordMerge(template, data, plan, notes, "0", "1", save, save2);

        Assert.Equal(new[] { "Dear Marie Lévesque,", "|Treatment|Fee|", "|Crown|1,100|", "|Filling|150|", "Notes", "Total 1,250" },
            File.ReadAllLines(save));
        Assert.Equal(File.ReadAllText(save), File.ReadAllText(save2));
    }

    [Fact]
    public void TableThreeIsFilledWhenItsFlagIsNotOneAndAnEmptySourceFillsNothing()
    {
        string template = Write("letter.txt", "|Treatment|\n\n|Note|\n", Encoding.UTF8);
        string data = Write("data.csv", "Name\nA\n");
        string empty = Write("plan.csv", "");
        string notes = Write("notes.csv", "Note\nlatex\nvarious\n");
        string save = Path.Combine(dir, "out.txt");

        MsWord.DoMsWordMerge(template, data, empty, notes, "0", "0", save, "");

        // The empty plan source leaves the |Treatment| line alone, while the notes table gets one
        // line for each of its two data rows.
        Assert.Equal(new[] { "|Treatment|", "", "|Note|", "|latex|", "|various|" }, File.ReadAllLines(save));
    }

    [Fact]
    public void NewMergeRewritesTheCsvAsUtf16AndAttachesIt()
    {
        string data = Write("data.csv", "Name\nLévesque\n");

        // The expected bytes begin with the UTF-16 little-endian byte order mark FF FE, followed
        // by the same text re-encoded.
        MsWord.DoNewMsWordMerge(data);

        byte[] bytes = File.ReadAllBytes(data);
        Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes.Take(2));
        Assert.Equal("Name\nLévesque\n", Encoding.Unicode.GetString(bytes, 2, bytes.Length - 2));
        // The last Application in Running must have the rewritten file as its active document's
        // mail merge data source.
        Assert.Equal(data, Application.Running.Last().ActiveDocument.MailMerge.DataSourceName);
    }
}
