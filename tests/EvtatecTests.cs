/*
 * Starts EVTATEC.exe under mono as a child process in a per-test folder. A local RalnevoServer
 * listens on a free loopback port and serves files from a data folder. The tests check what the
 * program writes to RAMQSYRA.txt, RAMQlog.txt, station.ini and the work and data folders.
 * Passwords in the settings files are encrypted with the program's own Encrypt, reached through
 * reflection on a Form1 held by the test. Modes that open windows are driven with xdotool by
 * window title and point, with WaitFor polling files or windows. Dispose kills any child still
 * running, then stops the server and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// EVTATEC.exe, copied with its settings into a temporary folder, against the web services'
/// stand-in (stubs/RalnevoServer) on this machine. Agency and machine dates are fresh unless a test
/// says otherwise, so no prompt shows.
/// </summary>
public class EvtatecTests : IDisposable
{
    readonly string root = Path.Combine(Path.GetTempPath(), "evtatec-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// app holds the copied build with its INI files and result files, work is the child's working
    /// directory, and data is the server's file store.
    /// </summary>
    readonly string app, work, data;
    readonly RalnevoServer.RalnevoServer server;
    /// <summary>
    /// Created so Crypt has an instance on which to invoke the private Encrypt and Decrypt.
    /// </summary>
    readonly RAMTIPIFORM.Form1 form = new RAMTIPIFORM.Form1(new string[0]);
    /// <summary>
    /// Every process from Start is kept here, so Dispose can kill any that a failed test left
    /// running.
    /// </summary>
    readonly List<Process> started = new List<Process>();

    public EvtatecTests()
    {
        app = Path.Combine(root, "app");
        work = Path.Combine(root, "work");
        data = Path.Combine(root, "data");
        Programs.CopyFolder(Path.Combine(Programs.Repo, "010_EVTATEC", "bin", "Debug", "net48"), app);
        Directory.CreateDirectory(work);
        // One folder per downloadable kind, each given one file whose name the mode tests expect
        // back.
        foreach (string kind in new[] { "errors", "statements", "eligibility", "explanations" })
            Directory.CreateDirectory(Path.Combine(data, kind));
        File.WriteAllText(Path.Combine(data, "errors", "ERR0001.txt"), "erreur");
        File.WriteAllText(Path.Combine(data, "statements", "EC0001.txt"), "etat de compte");
        File.WriteAllText(Path.Combine(data, "eligibility", "DP0001.txt"), "admissibilite");
        File.WriteAllText(Path.Combine(data, "explanations", "EX0001.txt"), "explication");
        // The server's list of issued machine ids and passwords, one "id password" pair per line;
        // the generation and renewal tests read it back.
        File.WriteAllText(Path.Combine(data, "machines.txt"), "M1234500001 machine-pw");

        // Binding to port 0 lets the system pick a free port, and the listener is stopped so the
        // server can take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new RalnevoServer.RalnevoServer("http://127.0.0.1:" + port + "/TIP/OP/", data);

        // AgencyDate is today's yyyyMMdd date, and RALNEVOServices carries the same prefix the
        // server listens on.
        File.WriteAllLines(Path.Combine(app, "windent.ini"), new[] { "[System]", "Language=en-US", "AgencyUtil=AGP12345",
            "AgencyPwd=" + Crypt("Encrypt", "agency-pw"), "AgencyDate=" + DateTime.Now.ToString("yyyyMMdd"),
            "RALNEVOServices=http://127.0.0.1:" + port + "/TIP/OP/" });
        WriteStation("M1234500001", "machine-pw", DateTime.Now);
    }

    public void Dispose()
    {
        foreach (Process p in started.Where(p => !p.HasExited))
            p.Kill();
        server.Dispose();
        form.Dispose();
        Directory.Delete(root, true);
    }

    /// <summary>
    /// The program's own Encrypt or Decrypt (AES with its fixed key).
    /// </summary>
    string Crypt(string method, string text)
    {
        // NonPublic with Instance finds the private method, and the result is cast to the text it
        // returns.
        return (string)typeof(RAMTIPIFORM.Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { text });
    }

    void WriteStation(string machineId, string password, DateTime date)
    {
        // The machine password goes in encrypted, as the program stores it. MachineOldPwd starts
        // empty, so the tests can see what the program moves into it.
        File.WriteAllLines(Path.Combine(app, "station.ini"), new[] { "[STATIONINFO]", "DBDirectory=" + app, "[RAMQINFO]", "UseINI=1",
            "MachineId=" + machineId, "MachinePwd=" + Crypt("Encrypt", password), "MachineOldPwd=", "MachineDate=" + date.ToString("yyyyMMdd") });
    }

    string Station(string key)
    {
        // Returns the text after "key=" on the single line that starts with it. Single throws
        // InvalidOperationException if the key is absent or repeated, which WaitFor counts as not
        // yet.
        return File.ReadAllLines(Path.Combine(app, "station.ini")).Single(l => l.StartsWith(key + "=")).Substring(key.Length + 1);
    }

    Process Start(params string[] args)
    {
        // Each argument is wrapped in double quotes, so empty strings still reach the program as
        // positional arguments, as the batch and claim tests need.
        var start = new ProcessStartInfo("mono", "\"" + Path.Combine(app, "EVTATEC.exe") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            { UseShellExecute = false, WorkingDirectory = work };
        Process process = Process.Start(start);
        started.Add(process);
        return process;
    }

    /// <summary>
    /// Runs one mode and gives the lines of RAMQSYRA.txt.
    /// </summary>
    string[] RunMode(params string[] args)
    {
        // The test fails after 60 s instead of hanging, and the result file is read only once the
        // process has ended.
        Assert.True(Start(args).WaitForExit(60000), "EVTATEC did not end");
        return File.ReadAllLines(Path.Combine(app, "RAMQSYRA.txt"));
    }

    static string Xdotool(string args) { return Programs.Output("xdotool", args).Trim(); }

    /// <summary>
    /// Clicks at a point of the first window whose name is given, waiting for it.
    /// </summary>
    static void Click(string window, int x, int y)
    {
        string id = "";
        // ^ and $ anchor the title so only an exact match counts; the first of several ids is
        // used, and an empty search keeps the wait going.
        WaitFor(() => (id = Xdotool("search --onlyvisible --name \"^" + window + "$\"").Split('\n')[0]).Length > 0);
        Xdotool("mousemove --window " + id + " " + x + " " + y + " click 1");
    }

    /// <summary>
    /// Waits up to 30 s for done; a read that fails (a file the program is rewriting) counts as not yet.
    /// </summary>
    static void WaitFor(Func<bool> done)
    {
        // 300 tries of 100 ms make the 30 s. On timeout it returns without error, so the caller's
        // next step reports the failure.
        for (int i = 0; i < 300; i++)
        {
            try { if (done()) return; }
            catch (InvalidOperationException) { }
            Thread.Sleep(100);
        }
    }

    [Theory]
    [InlineData("2", "2,ERR0001.txt")]
    [InlineData("3", "3,EC0001.txt")]
    [InlineData("6", "6,eligibility*.zip|6,DP0001.txt")]
    [InlineData("7", "7,explanations*.zip|7,EX0001.txt")]
    public void EachFileRequestWritesItsResultAndTheFilesItGot(string mode, string expected)
    {
        string[] lines = RunMode(mode);

        // Result lines are separated by "|", dots are escaped and "*" stands for digits. For mode
        // 6, line one must be "6,eligibility", digits, ".zip", and line two "6,DP0001.txt".
        string[] want = expected.Split('|');
        Assert.Equal(want.Length, lines.Length);
        for (int i = 0; i < want.Length; i++)
            Assert.Matches("^" + want[i].Replace(".", "\\.").Replace("*", "[0-9]+") + "$", lines[i]);
        // The last line names the received file after its two-character mode prefix. Its text in
        // work must equal the server's copy found under data.
        string file = lines.Last().Substring(2);
        Assert.Equal(File.ReadAllText(Directory.GetFiles(data, file, SearchOption.AllDirectories).Single()), File.ReadAllText(Path.Combine(work, file)));
    }

    [Fact]
    public void ABatchIsSentZippedAsUtf8AndItsAcknowledgementWritten()
    {
        string batch = Path.Combine(work, "lot.xml");
        // Written as Windows-1252 bytes, so the check below shows the program re-encodes the text
        // to UTF-8 inside the zip.
        File.WriteAllBytes(batch, Encoding.GetEncoding(1252).GetBytes("<lot><patient>René Côté</patient></lot>"));

        // Mode 1 with the batch as fourth argument and B0042 as sixth; the empty strings keep
        // those positions.
        string[] lines = RunMode("1", "", "", batch, "", "B0042");

        Assert.Matches("^1,[0-9]+$", Assert.Single(lines));
        using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(data, "received", "B0042.zip")))
        using (StreamReader entry = new StreamReader(zip.GetEntry("lot.xml").Open(), Encoding.UTF8))
            Assert.Equal("<lot><patient>René Côté</patient></lot>", entry.ReadToEnd());
        // The zip built beside the program must be gone after sending.
        Assert.False(File.Exists(Path.Combine(app, "B0042.zip")));
    }

    [Fact]
    public void ABatchSentAgainIsRefusedWithTheServicesMessage()
    {
        string batch = Path.Combine(work, "lot.xml");
        File.WriteAllText(batch, "<lot/>");
        // The first sending succeeds, so the server already holds B0042 when the same batch comes
        // again.
        Assert.Matches("^1,[0-9]+$", RunMode("1", "", "", batch, "", "B0042").Single());

        Process again = Start("1", "", "", batch, "", "B0042");
        // The refusal shows in a message box over the window, and goes to the log.
        WaitFor(() => Xdotool("search --onlyvisible --name \"^RALNEVO-SYRA$\"").Split('\n').Length == 2);
        // Return closes the message box so the program can finish and exit.
        Xdotool("key Return");
        Assert.True(again.WaitForExit(60000), "EVTATEC did not end");

        Assert.Equal("0,ERROR", File.ReadAllLines(Path.Combine(app, "RAMQSYRA.txt")).Single());
        Assert.Contains("Lot déjà reçu. : 3002", File.ReadAllText(Path.Combine(app, "RAMQlog.txt")));
    }

    [Fact]
    public void ASingleClaimGetsItsBillNumberAndTokenAndTheAnswerIsKept()
    {
        string claim = Path.Combine(work, "demande.xml");
        File.WriteAllText(claim, "<demande><no_fact_ext>F-1</no_fact_ext></demande>");

        string[] lines = RunMode("5", "", "", claim);

        Assert.Equal(2, lines.Length);
        // The first line carries the bill number after "5,", which is also the name the server
        // stored the claim under.
        string bill = lines[0].Substring(2);
        Assert.True(File.Exists(Path.Combine(data, "claims", bill + ".xml")));
        Assert.Matches("^5,[0-9A-F]{16}$", lines[1]);
        // The answer is written beside the claim, with Y added to its name, in UTF-16, and holds
        // the assigned bill number.
        Assert.Contains("<no_fact_ralnevo>" + bill + "</no_fact_ralnevo>", File.ReadAllText(Path.Combine(work, "demandeY.xml"), Encoding.Unicode));
    }

    [Fact]
    public void GenerateMachineIdStoresTheActivatedIdPasswordAndDate()
    {
        // An empty id and password with DateTime.MinValue as date give a station with no machine
        // identity.
        WriteStation("", "", DateTime.MinValue);
        Process admin = Start();
        // The Generate Machine Id button of the admin window.
        Click("RALNEVO-SYRA", 92, 237);
        // Waits for both the id and today's date, because the program writes the file while the
        // test reads it.
        WaitFor(() => Station("MachineId").Length > 0 && Station("MachineDate") == DateTime.Now.ToString("yyyyMMdd"));
        admin.Kill();

        string id = Station("MachineId");
        string[] issued = File.ReadAllLines(Path.Combine(data, "machines.txt")).Single(l => l.StartsWith(id + " ")).Split(' ');
        Assert.Equal(issued[1], Crypt("Decrypt", Station("MachinePwd")));
        Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), Station("MachineDate"));
        // The old password slot must not hold the newly issued password.
        Assert.NotEqual(issued[1], Crypt("Decrypt", Station("MachineOldPwd")));
    }

    [Fact]
    public void AMachinePasswordNinetyDaysOldIsRenewedBeforeTheModeRuns()
    {
        // Ninety days back is old enough that mode 2 first renews the machine password and then
        // gives its usual result line.
        WriteStation("M1234500001", "machine-pw", DateTime.Now.AddDays(-90));

        Assert.Equal("2,ERR0001.txt", RunMode("2").Single());

        string renewed = Crypt("Decrypt", Station("MachinePwd"));
        Assert.NotEqual("machine-pw", renewed);
        Assert.Equal("machine-pw", Crypt("Decrypt", Station("MachineOldPwd")));
        Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), Station("MachineDate"));
        // The server's list ends up holding the machine with its renewed password.
        Assert.Equal("M1234500001 " + renewed, File.ReadAllText(Path.Combine(data, "machines.txt")).Trim());
    }

    [Fact]
    public void ValidateReportsAnXmlThatBreaksItsSchema()
    {
        string xsd = Path.Combine(work, "lot.xsd");
        // The schema requires a patient element in its target namespace. The XML gives a medecin
        // element instead, so validation must fail and name it.
        File.WriteAllText(xsd, "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:ralnevo-gouv-qc-ca:RFP' elementFormDefault='qualified'>" +
            "<xs:element name='lot'><xs:complexType><xs:sequence><xs:element name='patient' type='xs:string'/></xs:sequence></xs:complexType></xs:element></xs:schema>");
        string xml = Path.Combine(work, "lot.xml");
        File.WriteAllText(xml, "<lot xmlns='urn:ralnevo-gouv-qc-ca:RFP'><medecin>X</medecin></lot>");
        // Mode 0 with the XML as fourth argument opens the admin window whose validation the
        // clicks below drive.
        Process admin = Start("0", "", "", xml);
        // "Quitter" runs the validation; its dialog takes the schema, then OK.
        Click("RALNEVO-SYRA", 424, 269);
        Click("Validation", 200, 50);
        // The schema's path is typed into the focused field of the Validation dialog.
        Xdotool("type --delay 20 \"" + xsd + "\"");
        Xdotool("key Return");
        // The error shows in a message box, and goes to the log once it is closed.
        WaitFor(() => Xdotool("search --onlyvisible --name \"^RALNEVO-SYRA$\"").Split('\n').Length == 2);
        Xdotool("key Return");
        string log = Path.Combine(app, "RAMQlog.txt");
        // Polled because the log line appears only after the message box has been closed.
        WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("medecin"));
        admin.Kill();

        Assert.Contains("medecin", File.ReadAllText(log));
    }
}
