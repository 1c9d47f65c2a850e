// Stands in for MonoGame.Extended.BitmapFonts: an AngelCode BMFont loaded through the ContentManager
// (xnb written by stubs/ContentPipeline), its MeasureString, and SpriteBatch.DrawString for it.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGame.Extended.BitmapFonts
{
    public class BitmapFont
    {
        internal struct Glyph { public int Page, XOffset, YOffset, XAdvance; public Rectangle Source; }

        internal readonly Texture2D[] Pages;
        internal readonly Dictionary<int, Glyph> Glyphs = new Dictionary<int, Glyph>();
        internal readonly Dictionary<(int, int), int> Kernings = new Dictionary<(int, int), int>();
        internal readonly int LineHeight;

        internal BitmapFont(Texture2D[] pages, int lineHeight) { Pages = pages; LineHeight = lineHeight; }

        // Calls visit(glyph, x, y) for each drawable glyph with its top-left relative to the text origin; returns the text size.
        internal Size2 Layout(string text, Action<Glyph, float, float> visit)
        {
            float pen = 0, width = 0, y = 0;
            int lines = 1, prev = -1;
            foreach (char c in text ?? "")
            {
                if (c == '\r') continue;
                if (c == '\n') { pen = 0; y += LineHeight; lines++; prev = -1; continue; }
                if (!Glyphs.TryGetValue(c, out var g)) { prev = -1; continue; }
                if (prev >= 0 && Kernings.TryGetValue((prev, c), out int k)) pen += k;
                visit?.Invoke(g, pen + g.XOffset, y + g.YOffset);
                width = Math.Max(width, Math.Max(pen + g.XAdvance, pen + g.XOffset + g.Source.Width));
                pen += g.XAdvance;
                prev = c;
            }
            return new Size2(width, lines * LineHeight);
        }

        public Size2 MeasureString(string text) => Layout(text, null);
    }

    public static class BitmapFontExtensions
    {
        public static void DrawString(this SpriteBatch spriteBatch, BitmapFont font, string text, Vector2 position, Color color,
            float rotation, Vector2 origin, float scale, SpriteEffects effect, float layerDepth)
        {
            var size = font.MeasureString(text);
            float cos = (float)Math.Cos(rotation), sin = (float)Math.Sin(rotation);
            font.Layout(text, (g, x, y) =>
            {
                if ((effect & SpriteEffects.FlipHorizontally) != 0) x = size.Width - x - g.Source.Width;
                if ((effect & SpriteEffects.FlipVertically) != 0) y = size.Height - y - g.Source.Height;
                float lx = (x - origin.X) * scale, ly = (y - origin.Y) * scale;
                var at = new Vector2(position.X + lx * cos - ly * sin, position.Y + lx * sin + ly * cos);
                spriteBatch.Draw(font.Pages[g.Page], at, g.Source, color, rotation, Vector2.Zero, scale, effect, layerDepth);
            });
        }
    }

    // Reads what stubs/ContentPipeline's BitmapFontWriter writes; page textures are content assets beside the font.
    public class BitmapFontReader : ContentTypeReader<BitmapFont>
    {
        protected override BitmapFont Read(ContentReader input, BitmapFont existingInstance)
        {
            string folder = System.IO.Path.GetDirectoryName(input.AssetName.Replace('\\', '/')) ?? "";
            var pages = new Texture2D[input.ReadInt32()];
            for (int i = 0; i < pages.Length; i++)
            {
                string name = input.ReadString();
                pages[i] = input.ContentManager.Load<Texture2D>(folder.Length == 0 ? name : folder + "/" + name);
            }
            var font = new BitmapFont(pages, input.ReadInt32());
            for (int n = input.ReadInt32(); n > 0; n--)
            {
                int id = input.ReadInt32();
                font.Glyphs[id] = new BitmapFont.Glyph
                {
                    Page = input.ReadInt32(),
                    Source = new Rectangle(input.ReadInt32(), input.ReadInt32(), input.ReadInt32(), input.ReadInt32()),
                    XOffset = input.ReadInt32(), YOffset = input.ReadInt32(), XAdvance = input.ReadInt32()
                };
            }
            for (int n = input.ReadInt32(); n > 0; n--)
            {
                int first = input.ReadInt32(), second = input.ReadInt32();
                font.Kernings[(first, second)] = input.ReadInt32();
            }
            return font;
        }
    }
}
