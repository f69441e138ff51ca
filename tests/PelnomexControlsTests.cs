/*
 * Builds a host window with a PatientGroup, FileGroup and DescriptionGroup docked together and
 * wired together. A file added by the patient group goes to the file group's tab unless it was an
 * overwrite, and a selection change in the file group shows that document's description. Each test
 * points windent at a fresh folder, sets the logon user and empties dmtab, dmdoc and auditfil.
 * Open then loads patient 1001. The controls are worked through their toolbar, context menus,
 * reflection into Mono's ListView and real xdotool input, and the disk and tables are then checked
 * with Rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using Pelnomex.Controls;
using Pelnomex.Controls.DescriptionGroup;
using Pelnomex.Controls.FileGroup;
using Pelnomex.Controls.PatientGroup;
using Pelnomex.Controls.TabControl;
using Pelnomex.Data;
using Xunit;
using static Tables;

/// <summary>
/// The document manager's controls in a host window, as the pelnomexcontrols example wires them,
/// on the private MariaDB of test.sh and a temporary attachment folder.
/// </summary>
public class PelnomexControlsTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "controls-" + Guid.NewGuid().ToString("N"));
    readonly string patientDir;
    readonly Form host = new Form { Width = 360, Height = 700 };
    readonly PatientGroup patient = new PatientGroup { Dock = DockStyle.Top };
    /// <summary>
    /// JD matches the logon set in the constructor and shows up as DDOC_USER of files added here.
    /// </summary>
    readonly FileGroup files = new FileGroup { Dock = DockStyle.Fill, CurrentUser = "JD" };
    readonly DescriptionGroup description = new DescriptionGroup { Dock = DockStyle.Bottom };

    public PelnomexControlsTests()
    {
        Directory.CreateDirectory(dir);
        // Settings go in dir, and patient folders are created under its attach folder.
        UseWindent(dir, Path.Combine(dir, "attach"));
        INIInfoClass.Instance.UserLogon = "JD";
        Empty("dmtab", "dmdoc", "auditfil");
        patientDir = Path.Combine(dir, "attach", "1001");

        host.Controls.AddRange(new Control[] { files, description, patient });
        host.Show();
        // Files added with overwrite set are not added to the list again.
        patient.OnFileAdded += (file, tabId, text, overwrite) => { if (!overwrite) files.AddFileToTab(file, tabId, text); };
        files.OnSelectedIndexChange += dc => description.SetText(dc, true);
    }

    public void Dispose()
    {
        host.Close();
        Directory.Delete(dir, true);
    }

    void Open()
    {
        // Patient id 1001 sits in fifth place, followed by the names, chart number, extra text and
        // user that the name display test shows; the first four fields are empty.
        Assert.True(patient.PatientGroupInit(new[] { "", "", "", "", "1001", "Ann", "Lee", "C-17", "F 40", "JD" }));
        // Refresh and DoEvents let the navigator build its pages before the tests look them up.
        files.Refresh();
        Application.DoEvents();
    }

    /// <summary>
    /// Found by name anywhere under the file group, since the navigator sits inside nested
    /// controls.
    /// </summary>
    KryptonNavigator Navigator { get { return (KryptonNavigator)files.Controls.Find("FileNavigator", true).Single(); } }

    ListTabPage Page(string name) { return Navigator.Pages.Cast<ListTabPage>().Single(p => p.Text == name); }

    static ListView List(ListTabPage page) { return page.Controls.OfType<ListView>().Single(); }

    static string[] Names(ListTabPage page) { return List(page).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }

    void Select(ListTabPage page, string name)
    {
        Navigator.SelectedPage = page;
        List(page).Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
        // Lets events raised by the selection run before the test goes on, such as the description
        // being saved.
        Application.DoEvents();
    }

    void Toolbar(string button)
    {
        ((ToolStrip)files.Controls.Find("tsTab", true).Single()).Items[button].PerformClick();
    }

    /// <summary>
    /// Clicks the toolbar button, and fills and confirms the dialog of type T it opens.
    /// </summary>
    void WithDialog<T>(string button, Action<T> fill) where T : Form
    {
        // The toolbar click opens a modal dialog and blocks. This timer ticks inside it, fills the
        // first open dialog of type T, presses its btnOK, and stops itself so it acts once.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
            if (dialog == null) return;
            timer.Stop();
            fill(dialog);
            ((Button)dialog.Controls["btnOK"]).PerformClick();
        };
        timer.Start();
        Toolbar(button);
        // Stopped again in case no dialog of type T opened.
        timer.Stop();
    }

    static void Fill(InPutForm form, string name, string text)
    {
        form.Controls["txtName"].Text = name;
        form.Controls["txtDescription"].Text = text;
    }

    [Fact]
    public void PatientGroupInitMakesTheFoldersAndLoadsThePatientsDocuments()
    {
        // Two rows under tab 1, one for another patient, so the document list must hold only
        // 1001's file.
        TabDataClass.Instance.SetValue("insert into dmdoc(DDOC_NAME, DDOC_PATID, DDOC_TABID) values('old.pdf', '1001', 1), ('other.pdf', '1002', 1)");

        Open();

        Assert.True(Directory.Exists(patientDir));
        Assert.True(Directory.Exists(Path.Combine(dir, "attach", "Custom Forms")));
        Assert.Equal(new[] { "old.pdf" }, DocumentDataClass.Instance.DocumentList.Select(d => d.Name));
        // With dmtab empty, DefaultTab is the only page.
        Assert.Equal("DefaultTab", Navigator.Pages.Single().Text);
    }

    [Fact]
    public void AddedFilesAreCopiedAndListedOnTheirTabButBlockedTypesAreNot()
    {
        Open();
        WithDialog<InPutForm>("tsTabAdd", f => Fill(f, "X-rays", "Radiographs"));
        ListTabPage xrays = Page("X-rays");
        string source = Path.Combine(dir, "source");
        Directory.CreateDirectory(source);
        File.WriteAllText(Path.Combine(source, "pano.jpg"), "image");
        File.WriteAllText(Path.Combine(source, "tool.dll"), "code");
        bool complete = false;
        // Subscribed to prove the add finishes even though one file fails.
        patient.OnFileAddComplete += () => complete = true;

        File.WriteAllText(Path.Combine(source, "locked.jpg"), "image");

        // A file open elsewhere cannot be copied: it is reported, and the others are still added.
        var errors = new List<string>();
        // Message boxes raised during the add have their titles collected and are closed; exactly
        // one, for the locked file, is expected.
        var closer = new Timer { Interval = 50 };
        closer.Tick += (s, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                errors.Add(box.Text);
                box.Close();
            }
        };
        closer.Start();
        using (new FileStream(Path.Combine(source, "locked.jpg"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            patient.AddFileHelperThread(new PatientGroup.TaskInfo(new[] { Path.Combine(source, "locked.jpg"), Path.Combine(source, "pano.jpg"), Path.Combine(source, "tool.dll") }, xrays.TabId));
        closer.Stop();

        Assert.True(complete);
        Assert.Single(errors);
        Assert.Equal(new[] { "pano.jpg" }, Directory.GetFiles(patientDir).Select(Path.GetFileName));
        Assert.Equal(new[] { "pano.jpg" }, Names(xrays));
        // The added file gets a generated "Description of" text and the current user.
        Assert.Equal(new[] { "pano.jpg|" + xrays.TabId + "|Description of pano.jpg|JD" },
            Rows("select DDOC_NAME, DDOC_TABID, DDOC_DESCRIPTION, DDOC_USER from dmdoc"));
    }

    /// <summary>
    /// The item whose label Mono's ListView is editing, or null.
    /// </summary>
    static ListViewItem Edited(ListView list)
    {
        // item_control and edit_item are internal fields of Mono's ListView, read through
        // reflection.
        const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
        object items = typeof(ListView).GetField("item_control", field).GetValue(list);
        return (ListViewItem)items.GetType().GetField("edit_item", field).GetValue(items);
    }

    static void Pump(int milliseconds)
    {
        // Runs the message loop in 20 ms steps for about the given time, so events from xdotool
        // input, sent from outside the process, are handled.
        for (int waited = 0; waited < milliseconds; waited += 20)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }

    [Fact]
    public void AFileIsRenamedOnlyThroughRenameFileOnDiskAndInTheTableThenSentToAnotherTab()
    {
        Directory.CreateDirectory(patientDir);
        File.WriteAllText(Path.Combine(patientDir, "scan.pdf"), "pdf");
        Open();
        WithDialog<InPutForm>("tsTabAdd", f => Fill(f, "Letters", ""));
        ListTabPage general = Page("DefaultTab"), letters = Page("Letters");
        Select(general, "scan.pdf");
        ListView list = List(general);
        Rectangle item = list.Items[0].Bounds;
        // Screen point of the item's label, a little past its left edge at mid-height, for
        // xdotool.
        Point click = list.PointToScreen(new Point(item.Left + 10, item.Top + item.Height / 2));

        // A real click on the selected item, as the first click of a double click.
        Programs.Output("xdotool", "mousemove " + click.X + " " + click.Y + " click 1");
        // After a second of message processing no edit must have begun: a click alone does not
        // start a rename.
        Pump(1000);
        Assert.Null(Edited(list));

        // Items[1] of the tab's context menu holds the file commands, whose Rename File entry
        // starts the label edit.
        KryptonContextMenuItems fileItems = (KryptonContextMenuItems)general.KryptonContextMenu.Items[1];
        fileItems.Items.Cast<KryptonContextMenuItemBase>().OfType<KryptonContextMenuItem>().Single(i => i.Text == "Rename File").PerformClick();
        Pump(200);
        Assert.Same(list.Items[0], Edited(list));
        // ctrl+a selects the old label so the typed name replaces it, and Return commits the edit.
        Programs.Output("xdotool", "key ctrl+a type scan-2026.pdf");
        Programs.Output("xdotool", "key Return");
        Pump(500);

        Assert.Null(Edited(list));
        Assert.Equal(new[] { "scan-2026.pdf" }, Names(general));
        Assert.Equal(new[] { "scan-2026.pdf" }, Directory.GetFiles(patientDir).Select(Path.GetFileName));
        Assert.Equal(new[] { "scan-2026.pdf" }, Rows("select DDOC_NAME from dmdoc"));

        Select(general, "scan-2026.pdf");
        // The first file command holds, as its first sub-collection, one entry for each tab the
        // file can be sent to.
        KryptonContextMenuItems sendTo = (KryptonContextMenuItems)((KryptonContextMenuItem)fileItems.Items[0]).Items[0];
        sendTo.Items.Cast<KryptonContextMenuItem>().Single(i => i.Text == "Letters").PerformClick();

        Assert.Empty(Names(general));
        Assert.Equal(new[] { "scan-2026.pdf" }, Names(letters));
        Assert.Equal(new[] { letters.TabId.ToString() }, Rows("select DDOC_TABID from dmdoc"));
        // After the move, Letters is marked protected in dmtab.
        Assert.Equal(new[] { "1" }, Rows("select DTAB_ISPROTECTED from dmtab where DTAB_NAME = 'Letters'"));
    }

    [Fact]
    public void TabsAddedRenamedDeletedAndReorderedStaySo()
    {
        Open();
        WithDialog<InPutForm>("tsTabAdd", f => Fill(f, "X-rays", "Radiographs"));
        WithDialog<InPutForm>("tsTabAdd", f => Fill(f, "Letters", ""));
        WithDialog<InPutForm>("tsTabAdd", f => Fill(f, "Old", ""));
        // Old, the last tab added, is the one renamed to Archive, with a new description.
        WithDialog<InPutForm>("tsTabRename", f => Fill(f, "Archive", "Old papers"));
        int xraysId = Page("X-rays").TabId;
        Navigator.SelectedPage = Page("X-rays");
        // X-rays is deleted, while deleting DefaultTab leaves it in place, as the page list below
        // shows.
        Toolbar("tsTabDelete");
        Navigator.SelectedPage = Page("DefaultTab");
        Toolbar("tsTabDelete");
        Assert.Equal(new[] { "DefaultTab", "Letters", "Archive" }, Navigator.Pages.Select(p => p.Text));
        Assert.Null(files.FindTabByName("X-rays"));
        Assert.Null(files.FindTabByID(xraysId));

        // DefaultTab moves one place down.
        WithDialog<TabOrderForm>("tsTabReorder", f => ((Button)f.Controls["btnDown"]).PerformClick());
        Assert.Equal(new[] { "Letters", "DefaultTab", "Archive" }, Navigator.Pages.Select(p => p.Text));

        // Deleted tabs stay in dmtab with DTAB_ISDELETED 1, and DTAB_INDEX follows the reordered
        // pages: Letters 1, DefaultTab 2, Archive 3. The attachments tooltip text is removed from
        // each row so only the typed descriptions remain.
        Assert.Equal(new[] { "DefaultTab|0|2|", "X-rays|1|1|Radiographs", "Letters|0|1|", "Archive|0|3|Old papers" },
            Rows("select DTAB_NAME, DTAB_ISDELETED, DTAB_INDEX, DTAB_DESCRIPTION from dmtab order by DTAB_ID").Select(r => r.Replace(Pelnomex.Controls.Properties.Resources.AttachmentsTooltip, "")));
        // Reloading from the tables must keep the reordered pages.
        files.Refresh();
        Assert.Equal(new[] { "Letters", "DefaultTab", "Archive" }, Navigator.Pages.Select(p => p.Text));
    }

    [Fact]
    public void FileCheckRegistersTheFilesOfThePatientFolderInTheDefaultTab()
    {
        Open();
        File.WriteAllText(Path.Combine(patientDir, "found.txt"), "found");
        File.WriteAllText(Path.Combine(patientDir, "list.xml"), "<x/>");

        // Only found.txt is expected to be registered; list.xml in the same folder is not.
        files.FileCheck("1001", patientDir);

        Assert.Equal(new[] { "found.txt|" + Page("DefaultTab").TabId }, Rows("select DDOC_NAME, DDOC_TABID from dmdoc"));
        Assert.Equal(new[] { "found.txt" }, Names(Page("DefaultTab")));
    }

    [Fact]
    public void ADescriptionTypedIsSavedToItsDocumentWhenAnotherIsSelected()
    {
        Directory.CreateDirectory(patientDir);
        File.WriteAllText(Path.Combine(patientDir, "a.txt"), "a");
        File.WriteAllText(Path.Combine(patientDir, "b.txt"), "b");
        Open();
        ListTabPage general = Page("DefaultTab");
        Select(general, "a.txt");
        description.Controls.Find("txtDescription", true).Single().Text = "First visit";
        // The typed text must be saved to a.txt when b.txt is then selected, before b.txt's own
        // empty description is shown.
        List(general).SelectedItems.Clear();

        Select(general, "b.txt");

        Assert.Equal(new[] { "a.txt|First visit", "b.txt|" }, Rows("select DDOC_NAME, DDOC_DESCRIPTION from dmdoc order by DDOC_NAME"));
    }

    [Fact]
    public void TheNameIsShownAsTheUsersOptionSays()
    {
        Open();
        string ini = Path.Combine(dir, "user.ini");
        var shown = new List<string>();
        // Options 1 to 6 and an empty value are each written to user.ini before the call. The
        // empty option gives the full name with the chart number, as the last expected entry
        // shows.
        foreach (string option in new[] { "1", "2", "3", "4", "5", "6", "" })
        {
            File.WriteAllLines(ini, new[] { "[USERINFO]", "NameDispOptions=" + option });
            // Pairs the returned display text with the group's ToString for each option.
            shown.Add(patient.SetPatientDisplayInfo(ini) + "/" + patient);
        }

        Assert.Equal(new[] { "Ann Lee/Ann Lee, F 40 - Chart #: C-17", "Lee, Ann/Lee, Ann, F 40 - Chart #: C-17", "Ann L/Ann L. F 40 - Chart #: C-17",
            "Lee A/Lee A. F 40 - Chart #: C-17", "C-17/ - Chart #: C-17", "A. L./A. L.,F 40 - Chart #: C-17", "Ann Lee - C-17/Ann Lee, F 40 - Chart #: C-17" }, shown);
    }
}
