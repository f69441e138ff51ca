/*
 * Exercises the tab, document, import and decryption layer against a live database. The
 * constructor gives each test its own temporary folder through UseWindent and sets the logon that
 * is written into audit rows. It also passes the four tables it uses to Empty, so the indexes,
 * counts and audit rows asserted start from nothing. TabDataClass and DocumentDataClass are
 * singletons that keep state between calls, so the tests reload from the database before asserting
 * what was stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnomex.Data;
using Xunit;
using static Tables;

/// <summary>
/// Runs against the private MariaDB that test.sh starts (009_PelnomexData/sql/start-mariadb.sh).
/// </summary>
public class PelnomexDataTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "data-" + Guid.NewGuid().ToString("N"));

    public PelnomexDataTests()
    {
        Directory.CreateDirectory(dir);
        UseWindent(dir, dir);
        INIInfoClass.Instance.UserLogon = "JD";
        Empty("dmtab", "dmdoc", "auditfil", "picture2");
    }

    public void Dispose() { Directory.Delete(dir, true); }

    [Fact]
    public void TabsAreAddedRenamedRemovedAndReorderedWithTheirAuditRows()
    {
        TabDataClass tabs = TabDataClass.Instance;
        // On empty tables GetNextIndex is expected to give 1 here and 2 for the next tab;
        // OrigTabId T1 is what GetNewId looks up later.
        var xray = new TabClass { Name = "X-rays", Description = "Images", TabIndex = tabs.GetNextIndex(), TabPelnomex = "1", OrigTabId = "T1" };
        tabs.AddTabEntry(ref xray);
        var letters = new TabClass { Name = "Letters", Description = "", TabIndex = tabs.GetNextIndex(), TabPelnomex = "0" };
        tabs.AddTabEntry(ref letters);
        Assert.Equal(new[] { 1, 2 }, new[] { xray.TabIndex, letters.TabIndex });

        letters.OriginalName = letters.Name;
        // The apostrophe checks that the rename survives SQL quoting; OriginalName is set first
        // because the edit audit row records it as the old value.
        letters.Name = "O'Brien letters";
        tabs.RenameTabEntry(ref letters);
        tabs.UpdateTabIndex(letters.TabId, 0);
        tabs.RemoveTabEntry(ref xray);

        // Clearing and reloading makes the asserts read the stored rows, not the objects held in
        // memory.
        tabs.ClearTabList();
        tabs.LoadTabs();
        TabClass loaded = tabs.TabList.Single();
        Assert.Equal("O'Brien letters", loaded.Name);
        Assert.Equal(0, loaded.TabIndex);
        // Both lookups are expected to give the X-rays tab's id even though RemoveTabEntry took
        // that tab out of TabList.
        Assert.Equal(xray.TabId, tabs.GetNewId("T1"));
        Assert.Equal(xray.TabId, tabs.GetDefaultTabId());
        // Audit rows come in order: two adds, the rename with its new and old names, then the
        // delete; the user column is the logon set in the constructor.
        Assert.Equal(new[] {
            "K|A|" + xray.TabId + "|DMTAB|X-rays||JD", "K|A|" + letters.TabId + "|DMTAB|Letters||JD",
            "K|E|" + letters.TabId + "|DMTAB|O'Brien letters|Letters|JD", "K|D|" + xray.TabId + "|DMTAB|X-rays||JD" },
            Rows("select AUD_MODULE, AUD_ACTION, AUD_RECID, AUD_TABLE, AUD_NEWVALUE, AUD_OLDVALUE, AUD_USER from auditfil order by AUD_ID"));
    }

    [Fact]
    public void DocumentsAreAddedRenamedMovedAndRemoved()
    {
        DocumentDataClass docs = DocumentDataClass.Instance;
        docs.InitSqlClass();
        docs.LoadData("1001");
        var dc = new DocumentClass { Name = "scan.pdf", PatId = "1001", TabId = 1, Description = "First visit", User = "JD", DateAdded = "today", LastModified = "today" };
        docs.AddDocument(ref dc);
        Assert.NotNull(dc.DocId);

        dc.OriginalName = dc.Name;
        dc.Name = "scan-2026.pdf";
        docs.RenameDocument(dc);
        dc.TabId = 7;
        docs.UpdateDocumentTabId(dc);
        docs.LoadData("1001");
        // Files are found under the temporary folder, then the patient id, then the file name, so
        // this lookup needs both the stored rename and the move to tab 7.
        DocumentClass loaded = docs.GetFileGroup(new FileInfo(Path.Combine(dir, "1001", "scan-2026.pdf")));
        Assert.Equal(new[] { dc.DocId, "1001", "7", "First visit" }, new[] { loaded.DocId, loaded.PatId, loaded.TabId.ToString(), loaded.Description });
        Assert.Equal(Path.Combine(dir, "1001", "scan-2026.pdf"), loaded.ItemFileInfo.FullName);
        Assert.Equal(1, docs.DocumentCount);
        Assert.Equal(1, TabDataClass.Instance.GetTabsFileCount(7));

        // Removal marks the row deleted rather than erasing it: the count drops at once, but a
        // reload still lists the entry with IsDeleted set.
        docs.RemoveDocument(loaded);
        Assert.Equal(0, docs.DocumentCount);
        docs.LoadData("1001");
        Assert.True(docs.DocumentList.Single().IsDeleted);
        Assert.True(docs.HasEntry("select 1 from DMDOC WHERE DDOC_PATID = 1001 AND DDOC_ISDELETED = 1"));
        Assert.Equal(0, TabDataClass.Instance.GetTabsFileCount(7));
    }

    [Fact]
    public void ABrokenQuerySetsErrorAndGivesNull()
    {
        // Error reflects only the latest call: a failing query sets it and returns null, and the
        // next good query clears it.
        Assert.Null(TabDataClass.Instance.GetDataTable("select * from no_such_table", "x"));
        Assert.True(TabDataClass.Instance.Error);
        Assert.NotNull(TabDataClass.Instance.GetDataTable("select * from dmtab", "dmtab"));
        Assert.False(TabDataClass.Instance.Error);
    }

    [Fact]
    public void PowerChartImportRaisesOneImportPerPicture()
    {
        // The trailing space in the first description is expected to be trimmed on import.
        TabDataClass.Instance.SetValue("insert into picture2(PIC_PATID, PIC_DESCRIPTION, PIC_FILE) values('1001', 'Pano ', '/p/pano.jpg'), ('1002', 'Bitewing', '/p/bw.jpg')");
        var imports = new List<Import>();
        var sql = new SqlClass();
        sql.ImportEventHandler += imports.Add;

        Assert.Equal("Import finished successfully", sql.DoPowerChartImport());

        // FileNum is 1-based and FileCount is the total, so the two rows give 1 of 2, then 2 of 2.
        Assert.Equal(new[] { "1001|/p/pano.jpg|Pano|1|2", "1002|/p/bw.jpg|Bitewing|2|2" },
            imports.Select(i => string.Join("|", i.PatId, i.FileName, i.Description, i.FileNum, i.FileCount)));
        Assert.Contains("Record Count: 2", File.ReadAllText(Path.Combine(dir, "PowerChartImportError.log")));
    }

    [Fact]
    public void DecryptReadsWhatEncryptMadeAndGivesEmptyForGarbage()
    {
        string cipher = Decript.Encrypt("s3cret é", "key");
        Assert.NotEqual("s3cret é", cipher);
        Assert.Equal("s3cret é", Decript.Decrypt(cipher, "key"));
        // A wrong key, text that is not base64 and an empty string all give an empty string rather
        // than an exception.
        Assert.Equal("", Decript.Decrypt(cipher, "other key"));
        Assert.Equal("", Decript.Decrypt("not base64!", "key"));
        Assert.Equal("", Decript.Decrypt("", "key"));
        Assert.Equal("pelnomex", INIInfoClass.Instance.DbPass);
    }
}
