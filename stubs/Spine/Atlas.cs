// Stands in for the Spine runtime's texture atlas: reads a .atlas text file (pages and their
// regions) and hands each page image to a TextureLoader; XnaTextureLoader loads it as a Texture2D.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Spine
{
    public class AtlasPage
    {
        public string name;
        public int width, height;
        public Format format = Format.RGBA8888;
        public TextureFilter minFilter = TextureFilter.Nearest, magFilter = TextureFilter.Nearest;
        public TextureWrap uWrap = TextureWrap.ClampToEdge, vWrap = TextureWrap.ClampToEdge;
        public object rendererObject;
    }

    public class AtlasRegion
    {
        public AtlasPage page;
        public string name;
        public int x, y, width, height, originalWidth, originalHeight, index = -1;
        public float offsetX, offsetY;
        public bool rotate;
    }

    public class Atlas
    {
        public readonly List<AtlasPage> Pages = new List<AtlasPage>();
        public readonly List<AtlasRegion> Regions = new List<AtlasRegion>();

        // Pages are separated by blank lines; a page starts with its image name and "key: value"
        // lines, then each region is a name line followed by indented "key: value" lines.
        public Atlas(string path, TextureLoader textureLoader)
        {
            string text;
            using (var reader = new StreamReader(TitleContainer.OpenStream(path)))
                text = reader.ReadToEnd();
            string dir = Path.GetDirectoryName(path) ?? "";
            AtlasPage page = null;
            AtlasRegion region = null;
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0) { page = null; region = null; continue; }
                int colon = line.IndexOf(':');
                if (page == null)
                {
                    page = new AtlasPage { name = line };
                    Pages.Add(page);
                }
                else if (colon < 0)
                {
                    region = new AtlasRegion { page = page, name = line };
                    Regions.Add(region);
                }
                else
                {
                    string key = line.Substring(0, colon).Trim();
                    string[] v = line.Substring(colon + 1).Split(',');
                    for (int i = 0; i < v.Length; i++) v[i] = v[i].Trim();
                    if (region == null) ReadPageValue(page, key, v);
                    else ReadRegionValue(region, key, v);
                }
            }
            foreach (var p in Pages) textureLoader.Load(p, Path.Combine(dir, p.name));
        }

        static void ReadPageValue(AtlasPage page, string key, string[] v)
        {
            switch (key)
            {
                case "size": page.width = Int(v, 0); page.height = Int(v, 1); break;
                // An unknown format or filter name keeps the field's default here, and case is
                // ignored; the Spine runtime reads these names with Enum.Parse, which throws on a
                // name it does not know.
                case "format": Enum.TryParse(v[0], true, out page.format); break;
                case "filter":
                    Enum.TryParse(v[0], true, out page.minFilter);
                    Enum.TryParse(v.Length > 1 ? v[1] : v[0], true, out page.magFilter);
                    break;
                case "repeat":
                    page.uWrap = v[0].Contains('x') ? TextureWrap.Repeat : TextureWrap.ClampToEdge;
                    page.vWrap = v[0].Contains('y') ? TextureWrap.Repeat : TextureWrap.ClampToEdge;
                    break;
            }
        }

        static void ReadRegionValue(AtlasRegion r, string key, string[] v)
        {
            switch (key)
            {
                case "rotate": r.rotate = v[0] == "true" || (int.TryParse(v[0], out int deg) && deg != 0); break;
                case "xy": r.x = Int(v, 0); r.y = Int(v, 1); break;
                case "size": r.width = Int(v, 0); r.height = Int(v, 1); break;
                case "orig": r.originalWidth = Int(v, 0); r.originalHeight = Int(v, 1); break;
                case "offset": r.offsetX = Int(v, 0); r.offsetY = Int(v, 1); break;
                case "index": r.index = Int(v, 0); break;
            }
        }

        /// <summary>
        /// A missing or non-numeric value reads as 0 here, so a bad number in the file is never
        /// reported; the Spine runtime reads these numbers with int.Parse, which throws on them.
        /// </summary>
        static int Int(string[] v, int i) => i < v.Length && int.TryParse(v[i], out int n) ? n : 0;

    }

    public class XnaTextureLoader : TextureLoader
    {
        readonly GraphicsDevice device;
        public XnaTextureLoader(GraphicsDevice device) { this.device = device; }

        public void Load(AtlasPage page, string path)
        {
            Texture2D texture;
            using (Stream stream = TitleContainer.OpenStream(path))
                texture = Texture2D.FromStream(device, stream);
            page.rendererObject = texture;
            page.width = texture.Width;
            page.height = texture.Height;
        }

        public void Unload(object texture) => (texture as IDisposable)?.Dispose();
    }
}
