using System;
using System.Collections.Generic;
using System.IO;

namespace Pelnomex.Utils.FileClasses
{
    /// <summary>
    /// Reads and writes ini files in managed code, by the rules of the Windows profile functions:
    /// file name, section and key are matched without regard to case, values are trimmed and one
    /// pair of enclosing quotes is stripped. A missing file, section or key reads as "".
    /// </summary>
    public static class INIFunctions
    {
        public static string ReadIniEntry(string file, string section, string key)
        {
            string path = FindFile(file);
            if (!File.Exists(path))
                return "";

            string[] lines = File.ReadAllLines(path);
            int index = FindKey(lines, section, key, out _);
            if (index < 0)
                return "";

            string value = lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            if (value.Length >= 2 && value[0] == value[value.Length - 1] && (value[0] == '"' || value[0] == '\''))
                value = value.Substring(1, value.Length - 2);
            return value;
        }

        /// <summary>
        /// Sets the key, creating the file and the section when needed; every other line stays.
        /// </summary>
        public static void WriteIniEntry(string file, string section, string key, string value)
        {
            string path = FindFile(file);
            List<string> lines = new List<string>(File.Exists(path) ? File.ReadAllLines(path) : new string[0]);
            string entry = key + "=" + value;

            int index = FindKey(lines, section, key, out int sectionEnd);
            if (index >= 0)
                lines[index] = entry;
            else if (sectionEnd >= 0)
                lines.Insert(sectionEnd, entry);
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// The line of the key in the section, or -1. sectionEnd is the index after the section's
        /// last non-blank line, or -1 when the section is missing.
        /// </summary>
        static int FindKey(IList<string> lines, string section, string key, out int sectionEnd)
        {
            bool inSection = false;
            sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    int close = line.IndexOf(']');
                    string name = close > 0 ? line.Substring(1, close - 1).Trim() : "";
                    inSection = string.Equals(name, section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                        sectionEnd = i + 1;
                    continue;
                }
                if (!inSection || line.Length == 0 || line.StartsWith(";"))
                    continue;

                sectionEnd = i + 1;
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The file as named, or a file of the same folder whose name differs only in case
        /// ("Station.ini" and "station.ini" are one file on Windows).
        /// </summary>
        static string FindFile(string file)
        {
            if (File.Exists(file))
                return file;
            string folder = Path.GetDirectoryName(Path.GetFullPath(file));
            if (Directory.Exists(folder))
            {
                foreach (string candidate in Directory.GetFiles(folder))
                {
                    if (string.Equals(Path.GetFileName(candidate), Path.GetFileName(file), StringComparison.OrdinalIgnoreCase))
                        return candidate;
                }
            }
            return file;
        }
    }
}
