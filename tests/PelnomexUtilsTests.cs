/*
 * Checks the shared utilities one behaviour per test: INI reading and writing, level-filtered
 * logging, recursive file counting, IPv4 literal detection and the encrypt and decrypt pair. Each
 * instance works in its own temporary folder, which Dispose deletes with everything in it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Pelnomex.Utils.FileClasses;
using Pelnomex.Utils.LogClasses;
using PxUtils;
using Xunit;

public class PelnomexUtilsTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "utils-" + Guid.NewGuid().ToString("N"));

    public PelnomexUtilsTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { Directory.Delete(dir, true); }

    [Fact]
    public void IniReadingMatchesFileSectionAndKeyWithoutCase()
    {
        // The wanted key sits in the second section after a comment line, with spaces around it
        // and quotes around its value; the same key under [Other] must not be taken.
        File.WriteAllLines(Path.Combine(dir, "station.ini"), new[] {
            "[Other]", "DBDirectory=wrong", "[STATIONINFO]", "; a comment", "  DBDirectory = \"/data/db\"  ", "userid=jd" });
        // The file is written in lower case and read by a capitalised name, so the file name is
        // expected to match without case.
        string file = Path.Combine(dir, "Station.ini");

        Assert.Equal("/data/db", INIFunctions.ReadIniEntry(file, "stationinfo", "dbdirectory"));
        Assert.Equal("jd", INIFunctions.ReadIniEntry(file, "STATIONINFO", "USERID"));
        // A missing key, a missing section and a missing file each give an empty string.
        Assert.Equal("", INIFunctions.ReadIniEntry(file, "STATIONINFO", "missing"));
        Assert.Equal("", INIFunctions.ReadIniEntry(file, "Missing", "userid"));
        Assert.Equal("", INIFunctions.ReadIniEntry(Path.Combine(dir, "none.ini"), "STATIONINFO", "userid"));
    }

    [Fact]
    public void IniWritingKeepsTheOtherLines()
    {
        string file = Path.Combine(dir, "windent.ini");
        File.WriteAllLines(file, new[] { "[System]", "Language=fr-ca", "DocumentConversion=1", "", "[DATABASE MANAGER]", "DbUser=root" });

        // An existing key is rewritten in place using the spelling passed in, which is why the
        // expected line reads documentconversion=0.
        INIFunctions.WriteIniEntry(file, "system", "documentconversion", "0");
        // A key new to an existing section is expected at that section's end, and an unknown
        // section is appended to the file with its key; the blank line is kept.
        INIFunctions.WriteIniEntry(file, "DATABASE MANAGER", "DbHostname", "127.0.0.1");
        INIFunctions.WriteIniEntry(file, "New", "Key", "v");

        Assert.Equal(new[] { "[System]", "Language=fr-ca", "documentconversion=0", "", "[DATABASE MANAGER]", "DbUser=root",
            "DbHostname=127.0.0.1", "[New]", "Key=v" }, File.ReadAllLines(file));
        // Writing to a file that does not exist creates it.
        INIFunctions.WriteIniEntry(Path.Combine(dir, "new.ini"), "S", "K", "1");
        Assert.Equal("1", INIFunctions.ReadIniEntry(Path.Combine(dir, "new.ini"), "S", "K"));
    }

    [Fact]
    public void LogDropsLinesLessImportantThanItsLevel()
    {
        // With Warning as the level, Error and Warning lines are kept and Information is dropped;
        // the header uses its own level enum and is expected in the file.
        Log.UseSensibleDefaults("DMCONVERT", dir, Eloglevel.Warning);
        Log.LogHeader("Converting Tabs", Elogheaderlevel.Startup);
        Log.LogThis("an error", Eloglevel.Error);
        Log.LogThis("a warning", Eloglevel.Warning);
        Log.LogThis("some information", Eloglevel.Information);

        Assert.StartsWith(Path.Combine(dir, "DMCONVERT"), Log.LogPath);
        string text = File.ReadAllText(Log.LogPath);
        Assert.Contains("Converting Tabs", text);
        Assert.Contains("an error", text);
        Assert.Contains("a warning", text);
        Assert.DoesNotContain("some information", text);
    }

    [Fact]
    public void GetFileCountCountsNestedFolders()
    {
        Directory.CreateDirectory(Path.Combine(dir, "a", "b"));
        File.WriteAllText(Path.Combine(dir, "1.txt"), "");
        File.WriteAllText(Path.Combine(dir, "a", "2.txt"), "");
        File.WriteAllText(Path.Combine(dir, "a", "b", "3.txt"), "");
        // Three files at three depths give 3, so subfolders are searched and folders themselves
        // are not counted.
        Assert.Equal(3, Utils.GetFileCount(new DirectoryInfo(dir)));
    }

    [Fact]
    public void IsIPAcceptsOnlyLiteralIPv4Addresses()
    {
        Assert.True(Utils.IsIP("192.168.1.20"));
        Assert.False(Utils.IsIP("SERVER"));
        // A bare number and an IPv6 literal are refused, as is an octet above 255.
        Assert.False(Utils.IsIP("1"));
        Assert.False(Utils.IsIP("::1"));
        Assert.False(Utils.IsIP("300.1.1.1"));
    }

    [Fact]
    public void DecryptReadsWhatEncryptMadeAndRefusesGarbage()
    {
        string xml = "<cred><user>u</user><password>p é</password></cred>";
        string cipher = ProtectData.Encrypt(xml);
        Assert.DoesNotContain("password", cipher);
        Assert.Equal(xml, ProtectData.Decrypt(cipher));
        // Unlike Decript, which returns an empty string, this pair throws: FormatException for
        // text that is not base64, and CryptographicException or a subclass of it for well-formed
        // base64 that Encrypt did not produce.
        Assert.Throws<FormatException>(() => ProtectData.Decrypt("not base64!"));
        Assert.ThrowsAny<CryptographicException>(() => ProtectData.Decrypt(Convert.ToBase64String(new byte[48])));
    }
}
