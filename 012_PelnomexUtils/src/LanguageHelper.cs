using System;
using System.Globalization;
using System.IO;
using Pelnomex.Utils.FileClasses;

namespace Pelnomex.Utils
{
    public static class LanguageHelper
    {
        /// <summary>
        /// The suite's UI language: [System] Language of windent.ini in the [STATIONINFO]
        /// DBDirectory that station.ini beside the program names; else the current UI culture.
        /// </summary>
        public static CultureInfo GetCultureInfo()
        {
            string dbDirectory = INIFunctions.ReadIniEntry(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "station.ini"), "STATIONINFO", "DBDirectory");
            string language = INIFunctions.ReadIniEntry(Path.Combine(dbDirectory, "windent.ini"), "System", "Language");
            try
            {
                if (language.Length > 0)
                    return new CultureInfo(language, false);
            }
            catch (ArgumentException)
            {
            }
            return CultureInfo.CurrentUICulture;
        }
    }
}
