// Stand-in for Org.Mentalis.Files.IniReader, outside code that no registry serves. Only the members
// that 004_PracCheckGraph and 010_EVTATEC call. It reads and writes like the Windows profile
// functions, handing on to the suite's own managed ini functions (Pelnomex.Utils.FileClasses).
using System;
using Pelnomex.Utils.FileClasses;

namespace Org.Mentalis.Files
{
    public class IniReader
    {
        readonly string file;

        public IniReader(string file)
        {
            this.file = file;
        }

        /// <summary>
        /// The section that ReadString and ReadInteger read from.
        /// </summary>
        public string Section { get; set; }

        /// <summary>
        /// The value, trimmed and without one pair of enclosing quotes; "" when missing.
        /// </summary>
        public string ReadString(string key)
        {
            return INIFunctions.ReadIniEntry(file, Section, key);
        }

        /// <summary>
        /// The leading whole number of the value, as atoi reads it; 0 when there is none.
        /// </summary>
        public int ReadInteger(string key)
        {
            string value = ReadString(key);
            int end = value.StartsWith("-") || value.StartsWith("+") ? 1 : 0;
            while (end < value.Length && char.IsDigit(value[end]))
                end++;
            int result;
            return int.TryParse(value.Substring(0, end), out result) ? result : 0;
        }

        public bool Write(string section, string key, string value)
        {
            INIFunctions.WriteIniEntry(file, section, key, value);
            return true;
        }
    }
}
