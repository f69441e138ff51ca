/*
 * Runs the updater assembly's entry point inside the test process with the current directory
 * switched to a workstation folder, against a server folder in the same temporary tree. The
 * constructor seeds both folders, an encrypted credentials file and a Config.xml of modules; tests
 * then rewrite Config.xml or the server's encrypted station.dat before calling Run. Run's timer
 * records and closes every message box, so messages accumulates across runs within one test.
 * Outcomes are read from UpdaterUI's exit codes, the recorded messages and file contents, and
 * Dispose removes the tree and the backup folder outside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using PxUtils;
using Updater;
using Xunit;

/// <summary>
/// AutoUpdater.exe's entry point, run in this process from a workstation folder, against a server
/// folder of the same temporary tree; message boxes are read and closed.
/// </summary>
public class UpdaterTests : IDisposable
{
    readonly string root = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));
    readonly string server, station, backup;
    readonly List<string> messages = new List<string>();

    public UpdaterTests()
    {
        server = Path.Combine(root, "server");
        // Its own GUID makes the backup path below, the temp folder plus this folder's name,
        // unique even though it lies outside root.
        station = Path.Combine(root, "station-" + Guid.NewGuid().ToString("N"));
        backup = Path.Combine(Path.GetTempPath(), Path.GetFileName(station));
        Directory.CreateDirectory(Path.Combine(server, "Help"));
        Directory.CreateDirectory(station);
        // Server copies of Schedule.txt and Help/guide.txt differ from the station's,
        // PracticeSame.txt is identical on both, and windent.ini exists only on the station.
        File.WriteAllText(Path.Combine(server, "Schedule.txt"), "schedule 2");
        File.WriteAllText(Path.Combine(server, "PracticeSame.txt"), "same");
        File.WriteAllText(Path.Combine(server, "Help", "guide.txt"), "guide 2");
        File.WriteAllText(Path.Combine(station, "Schedule.txt"), "schedule 1");
        File.WriteAllText(Path.Combine(station, "PracticeSame.txt"), "same");
        File.WriteAllText(Path.Combine(station, "windent.ini"), "[System]");
        File.WriteAllText(Path.Combine(root, "credentials.dat"), ProtectData.Encrypt("<c><user>u</user><password>p</password></c>"));
        // Default configuration: the single Practice module, installed in the server folder.
        WriteConfig(Module("Practice", server, "Practice.xml"));
    }

    public void Dispose()
    {
        Directory.Delete(root, true);
        if (Directory.Exists(backup))
            Directory.Delete(backup, true);
    }

    string Module(string name, string installFolder, string xmlFileName)
    {
        // Values are concatenated without escaping, so names and paths must be free of characters
        // such as < or &; each module gets its own download folder under root.
        return "<" + name + " install=\"true\"><sourceAddress>127.0.0.1</sourceAddress><credentials>" + Path.Combine(root, "credentials.dat") + "</credentials>" +
            "<xmlFileName>" + xmlFileName + "</xmlFileName><downloadFolder>" + Path.Combine(root, "download-" + name) + "</downloadFolder>" +
            "<installFolder>" + installFolder + "</installFolder></" + name + ">";
    }

    void WriteConfig(params string[] modules)
    {
        File.WriteAllText(Path.Combine(station, "Config.xml"), "<modules>" + string.Concat(modules) + "</modules>");
    }

    static string Md5(string file)
    {
        using (Stream s = File.OpenRead(file))
            return Convert.ToBase64String(MD5.Create().ComputeHash(s));
    }

    /// <summary>
    /// station.dat of the server folder, listing the given files and folders of the server folder.
    /// </summary>
    void WriteStationDat(params string[] files)
    {
        // A listed path that is a server directory becomes a folder entry, anything else a file;
        // files present on the server carry their MD5, others an empty checksum. For
        // "Help/guide.txt": url "Practice/Help/guide.txt", value "guide.txt".
        string entries = string.Concat(files.Select(f => "<file type=\"" + (Directory.Exists(Path.Combine(server, f)) ? "folder" : "file") + "\" url=\"Practice/" + f + "\" value=\"" + Path.GetFileName(f) + "\" description=\"\" checksum=\"" +
            (File.Exists(Path.Combine(server, f)) ? Md5(Path.Combine(server, f)) : "") + "\" />"));
        File.WriteAllText(Path.Combine(server, "station.dat"), ProtectData.Encrypt("<root url=\"Practice\">" + entries + "</root>"));
    }

    int Run(params string[] args)
    {
        string old = Environment.CurrentDirectory;
        // The entry point works from the current directory, so it is switched for the run and
        // restored in finally.
        Environment.CurrentDirectory = station;
        var reader = new Timer { Interval = 100 };
        DateTime deadline = DateTime.Now.AddSeconds(60);
        reader.Tick += (s, e) =>
        {
            // A run that hangs is ended, so its test fails instead of waiting forever.
            if (DateTime.Now > deadline)
                Application.Exit();
            // ToList takes a copy first because closing a box changes OpenForms during the loop.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                box.Close();
            }
        };
        reader.Start();
        try
        {
            // args is wrapped in an object array so it reaches Main as its one string[] parameter;
            // the int result is the exit code.
            return (int)typeof(UpdaterUI).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }
        finally
        {
            reader.Stop();
            Environment.CurrentDirectory = old;
        }
    }

    [Fact]
    public void ReadConfigTakesEachModuleAndUpdatesTheStationFromTheOneItIsNotTheServerOf()
    {
        WriteStationDat("Schedule.txt");
        Directory.CreateDirectory(Path.Combine(root, "download-Practice"));
        // A stale file in the download folder must be gone after the check.
        File.WriteAllText(Path.Combine(root, "download-Practice", "stale.txt"), "stale");
        // The first module is installed in the station's own folder: the station is its server.
        WriteConfig(Module("Local", station, "Local.xml"), Module("Practice", server, "Practice.xml"));

        Assert.Equal(UpdaterUI.ExitUpdatesFound, Run("-s", "true"));

        Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(root, "download-Practice")));
        Assert.True(Directory.Exists(Path.Combine(root, "download-Local")));
        // A check only reports updates; the station file keeps its old text.
        Assert.Equal("schedule 1", File.ReadAllText(Path.Combine(station, "Schedule.txt")));

        // An empty xmlFileName for Practice turns the same check into a failure.
        WriteConfig(Module("Local", station, "Local.xml"), Module("Practice", server, ""));
        Assert.Equal(UpdaterUI.ExitFailed, Run("-s"));
    }

    [Fact]
    public void AWorkstationUpdateCopiesTheChangedAndMissingFilesAndRemovesItsBackup()
    {
        WriteStationDat("Schedule.txt", "PracticeSame.txt", "Help/guide.txt");
        // An unchanged write time afterwards proves the identical file was not copied.
        File.SetLastWriteTimeUtc(Path.Combine(station, "PracticeSame.txt"), new DateTime(2001, 1, 1));

        Assert.Equal(UpdaterUI.ExitDone, Run("-s"));

        Assert.Empty(messages);
        Assert.Equal("schedule 2", File.ReadAllText(Path.Combine(station, "Schedule.txt")));
        Assert.Equal("guide 2", File.ReadAllText(Path.Combine(station, "Help", "guide.txt")));
        // Unchanged, although its name starts with the list's root url.
        Assert.Equal(new DateTime(2001, 1, 1), File.GetLastWriteTimeUtc(Path.Combine(station, "PracticeSame.txt")));
        Assert.False(Directory.Exists(backup));
        Assert.Equal("[System]", File.ReadAllText(Path.Combine(station, "windent.ini")));
    }

    [Fact]
    public void AFailedUpdateAfterASuccessfulOneLeavesTheFilesItDidNotTouchAsTheyWere()
    {
        WriteStationDat("Schedule.txt");
        Assert.Equal(UpdaterUI.ExitDone, Run("-s"));
        // Missing.txt is listed but absent from the server, so the second run fails after backing
        // up the first run's result.
        WriteStationDat("Schedule.txt", "Missing.txt");

        Assert.Equal(UpdaterUI.ExitFailed, Run("-s"));

        // Restoring brings back the text written by the first run, not the original one.
        Assert.Equal("schedule 2", File.ReadAllText(Path.Combine(station, "Schedule.txt")));
    }

    [Fact]
    public void ACheckFindsAMissingFolderButNoUpdateOnAnUpToDateWorkstation()
    {
        WriteStationDat("Help", "Schedule.txt");
        // Schedule.txt now matches, leaving only the Help folder missing.
        File.WriteAllText(Path.Combine(station, "Schedule.txt"), "schedule 2");
        Assert.Equal(UpdaterUI.ExitUpdatesFound, Run("-s", "true"));

        Directory.CreateDirectory(Path.Combine(station, "Help"));
        Assert.Equal(UpdaterUI.ExitDone, Run("-s", "true"));
    }

    [Fact]
    public void AFailedCopyRestoresTheBackupButNeverItsDataFilesAndFolders()
    {
        WriteStationDat("Schedule.txt", "Missing.txt");
        // A station file that the server lacks must survive the failed copy.
        File.WriteAllText(Path.Combine(station, "Missing.txt"), "mine");
        // A backup left by an earlier run holds data files and a data folder.
        Directory.CreateDirectory(Path.Combine(backup, "data"));
        File.WriteAllText(Path.Combine(backup, "windent.ini"), "[Old]");
        File.WriteAllText(Path.Combine(backup, "data", "patients.dat"), "old patients");

        Assert.Equal(UpdaterUI.ExitFailed, Run("-s"));

        Assert.Single(messages);
        Assert.Equal("schedule 1", File.ReadAllText(Path.Combine(station, "Schedule.txt")));
        Assert.Equal("mine", File.ReadAllText(Path.Combine(station, "Missing.txt")));
        // The backup's windent.ini and data folder are not restored over the station.
        Assert.Equal("[System]", File.ReadAllText(Path.Combine(station, "windent.ini")));
        Assert.False(Directory.Exists(Path.Combine(station, "data")));
    }

    [Fact]
    public void ABackupThatCannotBeWrittenEndsTheUpdateWithItsError()
    {
        WriteStationDat("Schedule.txt");
        Directory.CreateDirectory(backup);
        File.WriteAllText(Path.Combine(backup, "Schedule.txt"), "schedule 1");

        // Open for reading elsewhere, the backup copy cannot be written.
        using (new FileStream(Path.Combine(backup, "Schedule.txt"), FileMode.Open, FileAccess.Read, FileShare.Read))
            Assert.Equal(UpdaterUI.ExitFailed, Run("-s"));

        // Opening the backup copy with FileShare.Read blocks writers, and the resulting error text
        // must be the single message shown.
        Assert.Contains("Sharing violation", Assert.Single(messages));
    }

    [Fact]
    public void AServerUpdateStopsAtTheRefusedUnlockWithItsError()
    {
        // "-S" asks for a server update; the refused unlock must end it before any station file
        // changes.
        Assert.Equal(UpdaterUI.ExitFailed, Run("-S"));

        Assert.Contains("not unlocked", Assert.Single(messages));
        Assert.Equal("schedule 1", File.ReadAllText(Path.Combine(station, "Schedule.txt")));
    }
}
