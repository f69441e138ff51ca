using System;
using System.IO;
using PdfSharp.Fonts;

namespace FormBuilder
{
    /// <summary>
    /// Gives PDFsharp the TrueType files of the forms' font families: Times and other serif
    /// families take Liberation Serif, Courier and other fixed-width families Liberation Mono,
    /// every other family Liberation Sans (Debian's fonts-liberation2, metric-compatible with
    /// Times New Roman, Courier New and Arial).
    /// </summary>
    public class FontResolver : IFontResolver
    {
        const string FontFolder = "/usr/share/fonts/truetype/liberation2";

        /// <summary>
        /// Makes this the resolver of every PDF drawn, once.
        /// </summary>
        public static void Register()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new FontResolver();
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            string family = familyName.ToLowerInvariant();
            string face = family.Contains("courier") || family.Contains("mono") || family.Contains("consol") ? "LiberationMono"
                : family.Contains("times") || (family.Contains("serif") && !family.Contains("sans")) || family.Contains("georgia") ? "LiberationSerif"
                : "LiberationSans";
            return new FontResolverInfo(face + "-" + (bold && italic ? "BoldItalic" : bold ? "Bold" : italic ? "Italic" : "Regular"));
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(Path.Combine(FontFolder, faceName + ".ttf"));
        }
    }
}
