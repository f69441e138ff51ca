/*
 * Keeps a shared static list of named capture sizes, one of them flagged as default. The
 * parameterless constructor clears the list and refills it with seven presets, 640x480 flagged
 * default, while the three-argument constructor appends each new instance to the list. The static
 * lookups then search that list by flag or by name.
 */
using System.Collections.Generic;
using System.Drawing;

namespace TalnoNor
{
    public class ResolutionClass
    {
        public string ResolutionName { get; set; }
        public Size ResolutionSize { get; set; }
        public bool DefaultResolution { get; set; }

        public static List<ResolutionClass> ResolutionList = new List<ResolutionClass>();

        public ResolutionClass()
        {
            // Clearing first means a second parameterless construction rebuilds the list rather
            // than growing it to fourteen entries.
            ResolutionList.Clear();
            InitDefaultResolutions();
        }

        public ResolutionClass(string resName, Size resSize, bool Default)
        {
            ResolutionName = resName;
            ResolutionSize = resSize;
            DefaultResolution = Default;
            ResolutionList.Add(this);
        }

        void InitDefaultResolutions()
        {
            new ResolutionClass("160x120", new Size(160, 120), false);
            new ResolutionClass("320x240", new Size(320, 240), false);
            new ResolutionClass("640x480", new Size(640, 480), true);
            new ResolutionClass("800x600", new Size(800, 600), false);
            new ResolutionClass("1024x768", new Size(1024, 768), false);
            new ResolutionClass("1200x1024", new Size(1200, 1024), false);
            new ResolutionClass("1600x1200", new Size(1600, 1200), false);
        }

        /// <summary>
        /// Marks the given resolution as the default one and clears the flag on all others
        /// </summary>
        public static void SetDefaultResolution(ResolutionClass resClass)
        {
            ResolutionList.ForEach(r =>
            {
                r.DefaultResolution = false;
                // Reference comparison, so only that exact listed instance becomes default;
                // passing null leaves none flagged.
                if (r == resClass)
                    r.DefaultResolution = true;
            });
        }

        /// <summary>
        /// Returns the resolution that is set to Default resolution
        /// </summary>
        public static ResolutionClass GetDefaultResolution()
        {
            // Returns null when no entry is flagged, for example after SetDefaultResolution(null).
            return ResolutionList.Find(r => r.DefaultResolution == true);
        }

        /// <summary>
        /// Returns the resolution based on its name value
        /// </summary>
        public static ResolutionClass GetResolution(string name)
        {
            // The match is exact and case-sensitive; with duplicate names the first added wins,
            // and no match returns null.
            return ResolutionList.Find(r => name == r.ResolutionName);
        }

        public bool IsDefaultResolution()
        {
            return DefaultResolution;
        }

        public override string ToString()
        {
            return ResolutionName;
        }
    }
}
