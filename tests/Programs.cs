using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Starts the suite's programs as the user would, under Mono, and finds the repository's files.
/// </summary>
static class Programs
{
    public static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));

    /// <summary>
    /// Runs the exe built beside the tests with the arguments and gives its exit code.
    /// </summary>
    public static int Run(string exe, params string[] args)
    {
        var start = new ProcessStartInfo("mono") { UseShellExecute = false };
        start.Arguments = "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\"";
        foreach (string arg in args)
            start.Arguments += " \"" + arg + "\"";
        using (Process process = Process.Start(start))
        {
            if (!process.WaitForExit(120000))
            {
                process.Kill();
                throw new TimeoutException(exe + " did not end.");
            }
            return process.ExitCode;
        }
    }

    /// <summary>
    /// Runs a tool of the machine and gives what it printed.
    /// </summary>
    public static string Output(string tool, string args)
    {
        var start = new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process process = Process.Start(start))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// Copies a folder with everything in it.
    /// </summary>
    public static void CopyFolder(string from, string to)
    {
        foreach (string folder in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(folder.Replace(from, to));
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            File.Copy(file, file.Replace(from, to));
    }
}
