/*
 * Runs the Conversion program as a separate process over a fresh copy of its sample folder. It
 * then checks what the program leaves behind: the rows in dmtab, dmdoc and dmform, the patient XML
 * files moved to or from XML Backup, the DocumentConversion entry of windent.ini, and the
 * DMCONVERT log. The constructor rewrites the sample's INI paths to point at the copy, loads
 * windent.ini into the shared INIInfoClass instance and empties the three tables, so each test
 * starts from the same state. Dispose removes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnomex.Data;
using Pelnomex.Utils.FileClasses;
using Xunit;
using static Tables;

/// <summary>
/// Conversion.exe on a copy of 008_Conversion/sample, against the private MariaDB of test.sh.
/// </summary>
public class ConversionTests : IDisposable
{
    /// <summary>
    /// A new GUID per test instance keeps parallel or leftover runs from sharing a folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "conversion-" + Guid.NewGuid().ToString("N"));
    string Attach { get { return Path.Combine(dir, "attachments"); } }
    string Windent { get { return Path.Combine(dir, "windent.ini"); } }

    public ConversionTests()
    {
        Programs.CopyFolder(Path.Combine(Programs.Repo, "008_Conversion", "sample"), dir);
        // The sample INI files name /tmp/conversion as their base, and replacing it points the
        // program at this copy.
        foreach (string ini in new[] { "Station.ini", "windent.ini" })
            File.WriteAllText(Path.Combine(dir, ini), File.ReadAllText(Path.Combine(dir, ini)).Replace("/tmp/conversion", dir));
        // Loaded after the rewrite, so the settings read in this process name the temporary
        // folder.
        INIInfoClass.Instance.LoadINIInfo(Windent);
        Empty("dmtab", "dmdoc", "dmform");
    }

    public void Dispose() { Directory.Delete(dir, true); }

    /// <summary>
    /// Flattens the three tables into one list in a fixed order: tabs by id, documents by patient
    /// then name, then forms. A whole database state can then be compared with one Assert.Equal.
    /// The dmdoc query shows the tab's name rather than its id.
    /// </summary>
    List<string> Database()
    {
        return Rows("select DTAB_NAME, DTAB_ISPROTECTED, DTAB_PELNOMEX, DTAB_TABID from dmtab order by DTAB_ID")
            .Concat(Rows("select DDOC_PATID, DDOC_NAME, (select DTAB_NAME from dmtab where DTAB_ID = DDOC_TABID), DDOC_DESCRIPTION, DDOC_USER from dmdoc order by DDOC_PATID, DDOC_NAME"))
            .Concat(Rows("select DFRM_NAME, DFRM_DESCRIPTION, DFRM_COPYTOALL from dmform")).ToList();
    }

    /// <summary>
    /// The tables start empty with their counters reset, so General gets DTAB_ID 1 and the
    /// document without tab data (lab.txt), which Conversion files under tab 1, lands under it.
    /// </summary>
    [Fact]
    public void ConvertsTabsDocumentsAndFormsOnceAndBacksUpThePatientXml()
    {
        Assert.Equal(0, Programs.Run("Conversion.exe", dir));

        var expected = new[] {
            "General|1|1|DefaultTab", "X-rays|0|0|T0907",
            "1001|visit.txt|X-rays|Visit notes|JD", "1002|lab.txt|General||PelnomexPCC", "1002|referral.txt|General|Referral letter|AB",
            "consent.xml|Consent form|0" };
        Assert.Equal(expected, Database());
        Assert.True(File.Exists(Path.Combine(Attach, "XML Backup", "1001.xml")));
        Assert.False(File.Exists(Path.Combine(Attach, "1002", "1002.xml")));
        // After a full run the entry reads 0, while the other tests expect it to stay empty when
        // nothing is converted.
        Assert.Equal("0", INIFunctions.ReadIniEntry(Windent, "System", "DocumentConversion"));
        Assert.Contains("Document conversion complete!", File.ReadAllText(Directory.GetFiles(dir, "DMCONVERT_*.log").Single()));

        // A second run must leave the rows unchanged, so data already converted is not added
        // twice.
        Assert.Equal(0, Programs.Run("Conversion.exe", dir));
        Assert.Equal(expected, Database());
    }

    [Fact]
    public void UndoPutsTheBackedUpXmlBackAndConvertsNothing()
    {
        // Sets up the state a finished conversion leaves: the patient XML sits in XML Backup
        // instead of in its patient folder.
        Directory.CreateDirectory(Path.Combine(Attach, "XML Backup"));
        File.Move(Path.Combine(Attach, "1001", "1001.xml"), Path.Combine(Attach, "XML Backup", "1001.xml"));

        Assert.Equal(0, Programs.Run("Conversion.exe", dir, "/u"));

        Assert.True(File.Exists(Path.Combine(Attach, "1001", "1001.xml")));
        Assert.Empty(Directory.GetFiles(Path.Combine(Attach, "XML Backup")));
        // Undo only moves files, so the tables emptied by the constructor stay empty.
        Assert.Empty(Database());
        Assert.Equal("", INIFunctions.ReadIniEntry(Windent, "System", "DocumentConversion"));

        // A backup whose patient folder is gone is logged, and the program still ends normally.
        File.WriteAllText(Path.Combine(Attach, "XML Backup", "1009.xml"), "<x/>");
        Assert.Equal(0, Programs.Run("Conversion.exe", dir, "/u"));
        Assert.Contains("1009.xml", File.ReadAllText(Directory.GetFiles(dir, "DMCONVERT_*.log").Single()));
    }

    [Fact]
    public void AMissingAttachmentFolderEndsWithoutWritingTheResult()
    {
        // With no attachment folder there is nothing to read; the program still exits with 0, and
        // only its log says why.
        Directory.Delete(Attach, true);

        Assert.Equal(0, Programs.Run("Conversion.exe", dir));

        Assert.Equal("", INIFunctions.ReadIniEntry(Windent, "System", "DocumentConversion"));
        Assert.Contains("No data was found to convert", File.ReadAllText(Directory.GetFiles(dir, "DMCONVERT_*.log").Single()));
    }
}
