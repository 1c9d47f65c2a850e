// Stands in for MonoGame.Extended's content pipeline for bitmap fonts: imports an AngelCode BMFont file
// (text format, or the XML form), passes it through, and writes the .xnb that
// MonoGame.Extended.BitmapFonts.BitmapFontReader (game assembly "Program") reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace ContentPipeline
{
    /// <summary>
    /// Only lineHeight is kept from the common line, and each char and kerning stays a dictionary
    /// of raw text pairs. MonoGame.Extended's own BitmapFontFile holds typed info, common, page,
    /// char and kerning records instead.
    /// </summary>
    public class BitmapFontFile
    {
        public int LineHeight;
        public List<string> Pages = new List<string>();                 // asset names relative to the .fnt's folder, no extension
        public List<Dictionary<string, string>> Chars = new List<Dictionary<string, string>>();
        public List<Dictionary<string, string>> Kernings = new List<Dictionary<string, string>>();
    }

    [ContentImporter(".fnt", DisplayName = "BMFont Importer - MonoGame.Extended", DefaultProcessor = nameof(BitmapFontProcessor))]
    public class BitmapFontImporter : ContentImporter<BitmapFontFile>
    {
        static readonly Regex Pair = new Regex("(\\w+)=(\"[^\"]*\"|\\S*)");

        public override BitmapFontFile Import(string filename, ContentImporterContext context)
        {
            string text = File.ReadAllText(filename);
            var lines = text.TrimStart().StartsWith("<") ? FromXml(text) : FromText(text);
            var font = new BitmapFontFile();
            var pages = new SortedDictionary<int, string>();
            foreach (var (tag, a) in lines)
            {
                switch (tag)
                {
                    case "common": font.LineHeight = Int(a, "lineHeight"); break;
                    case "page":
                        string file = a["file"].Replace('\\', '/');
                        pages[Int(a, "id")] = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file)).Replace('\\', '/');
                        break;
                    case "char": font.Chars.Add(a); break;
                    case "kerning": font.Kernings.Add(a); break;
                }
            }
            font.Pages.AddRange(pages.Values);
            if (font.Pages.Count == 0) throw new InvalidContentException("BMFont file names no page", new ContentIdentity(filename));
                        return font;
        }

        static IEnumerable<(string, Dictionary<string, string>)> FromText(string text)
        {
            foreach (var raw in text.Split('\n'))
            {
                string line = raw.Trim();
                int space = line.IndexOf(' ');
                if (space <= 0) continue;
                var a = new Dictionary<string, string>();
                foreach (Match m in Pair.Matches(line.Substring(space))) a[m.Groups[1].Value] = m.Groups[2].Value.Trim('"');
                yield return (line.Substring(0, space), a);
            }
        }

        static IEnumerable<(string, Dictionary<string, string>)> FromXml(string text) =>
            XDocument.Parse(text).Descendants().Select(e => (e.Name.LocalName, e.Attributes().ToDictionary(x => x.Name.LocalName, x => x.Value)));

        internal static int Int(Dictionary<string, string> a, string key) =>
            a.TryGetValue(key, out var v) && v.Length > 0 ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
    }

    [ContentProcessor(DisplayName = "BMFont Processor - MonoGame.Extended")]
    public class BitmapFontProcessor : ContentProcessor<BitmapFontFile, BitmapFontFile>
    {
        public override BitmapFontFile Process(BitmapFontFile input, ContentProcessorContext context) => input;
    }

    [ContentTypeWriter]
    public class BitmapFontWriter : ContentTypeWriter<BitmapFontFile>
    {
        protected override void Write(ContentWriter output, BitmapFontFile font)
        {
            output.Write(font.Pages.Count);
            foreach (var p in font.Pages) output.Write(p);
            output.Write(font.LineHeight);
            output.Write(font.Chars.Count);
            foreach (var c in font.Chars)
                foreach (var key in new[] { "id", "page", "x", "y", "width", "height", "xoffset", "yoffset", "xadvance" })
                    output.Write(BitmapFontImporter.Int(c, key));
            output.Write(font.Kernings.Count);
            foreach (var k in font.Kernings)
                foreach (var key in new[] { "first", "second", "amount" })
                    output.Write(BitmapFontImporter.Int(k, key));
        }

        /// <summary>
        /// Unlike MonoGame.Extended's writer, which names its reader in the MonoGame.Extended
        /// assembly, both the reader and the runtime type are resolved from the game assembly
        /// Program.
        /// </summary>
        public override string GetRuntimeReader(TargetPlatform targetPlatform) => "MonoGame.Extended.BitmapFonts.BitmapFontReader, Program";
        public override string GetRuntimeType(TargetPlatform targetPlatform) => "MonoGame.Extended.BitmapFonts.BitmapFont, Program";
    }
}
