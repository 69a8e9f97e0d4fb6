/*
 * Stands in for the game client's text drawing: the glyphs of a font that Debian ships (DejaVu Sans,
 * fonts-dejavu-core), rendered one character at a time with System.Drawing, grey anti-aliasing. The
 * picture's text and the OCR font data (src/Resources/font*.json, written by --makefonts) come from
 * these same pixels. A glyph is cut to its ink columns and takes one empty column after it; a shadowed
 * font draws a black copy one pixel down and right first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Text;

namespace GameClient
{
    class GlyphFont
    {
        const int pad = 10;
        readonly Font font;
        readonly bool shadow;
        readonly string name;
        int top, height, basey;
        public int spacewidth;
        readonly Dictionary<char, int> inkLeft = new Dictionary<char, int>();
        readonly Dictionary<char, byte[,]> alpha = new Dictionary<char, byte[,]>();

        public GlyphFont(string family, float size, FontStyle style, bool shadow, string chars, char baseChar)
        {
            font = new Font(family, size, style, GraphicsUnit.Pixel);
            name = family + (style == FontStyle.Bold ? " Bold " : " ") + size + "px";
            this.shadow = shadow;
            var bmps = new Dictionary<char, Bitmap>();
            var ink = new Dictionary<char, Rectangle>();
            top = int.MaxValue;
            int bottom = 0;
            foreach (char c in chars)
            {
                var bmp = Render(c);
                int l = int.MaxValue, t = int.MaxValue, r = -1, b = -1;
                for (int y = 0; y < bmp.Height; y++)
                {
                    for (int x = 0; x < bmp.Width; x++)
                    {
                        if (bmp.GetPixel(x, y).R == 0) continue;
                        l = Math.Min(l, x);
                        r = Math.Max(r, x);
                        t = Math.Min(t, y);
                        b = Math.Max(b, y);
                    }
                }
                bmps[c] = bmp;
                ink[c] = Rectangle.FromLTRB(l, t, r + 1, b + 1);
                top = Math.Min(top, t);
                bottom = Math.Max(bottom, b);
            }
            basey = ink[baseChar].Bottom - 1 - top;
            height = bottom - top + 1 + (shadow ? 1 : 0);
            foreach (char c in chars)
            {
                var a = new byte[ink[c].Width + 1, height];
                for (int x = 0; x < ink[c].Width; x++)
                {
                    for (int y = 0; y < height && top + y < bmps[c].Height; y++)
                    {
                        a[x, y] = bmps[c].GetPixel(ink[c].X + x, top + y).R;
                    }
                }
                inkLeft[c] = ink[c].X;
                alpha[c] = a;
            }
            using (var g = Graphics.FromImage(bmps[baseChar]))
            {
                var f = StringFormat.GenericTypographic;
                spacewidth = (int)Math.Round(g.MeasureString("x x", font, 100, f).Width - g.MeasureString("xx", font, 100, f).Width);
            }
        }

        Bitmap Render(char c)
        {
            var bmp = new Bitmap(pad * 2 + (int)font.Size * 2, pad * 2 + (int)font.Size * 2);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Black);
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                g.DrawString(c.ToString(), font, Brushes.White, pad, pad);
            }
            return bmp;
        }

        /// <summary>Draws text with its baseline on row baseline, starting at column x; returns where it ends.</summary>
        public int Draw(Graphics g, string text, Color col, int x, int baseline)
        {
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            using (var brush = new SolidBrush(col))
            {
                foreach (char c in text)
                {
                    if (!alpha.ContainsKey(c))
                    {
                        x += spacewidth;
                        continue;
                    }
                    float ox = x - inkLeft[c] + pad, oy = baseline - basey - top + pad;
                    if (shadow) g.DrawString(c.ToString(), font, Brushes.Black, ox + 1, oy + 1);
                    g.DrawString(c.ToString(), font, brush, ox, oy);
                    x += alpha[c].GetLength(0);
                }
            }
            return x;
        }

        /// <summary>The OCR font data: each glyph's rows, one hex digit (coverage / 17) a pixel.</summary>
        public string ToJson()
        {
            var s = new StringBuilder();
            s.AppendFormat("{{\"font\":\"{0}\",\"shadow\":{1},\"basey\":{2},\"spacewidth\":{3},\"chars\":[\n", name, shadow ? "true" : "false", basey, spacewidth);
            bool first = true;
            foreach (var kv in alpha)
            {
                var chr = kv.Key == '"' || kv.Key == '\\' ? "\\" + kv.Key : kv.Key.ToString();
                s.Append(first ? "" : ",\n").Append("{\"chr\":\"" + chr + "\",\"rows\":[");
                for (int y = 0; y < height; y++)
                {
                    s.Append(y == 0 ? "\"" : ",\"");
                    for (int x = 0; x < kv.Value.GetLength(0); x++)
                    {
                        s.Append("0123456789abcdef"[(kv.Value[x, y] + 8) / 17]);
                    }
                    s.Append("\"");
                }
                s.Append("]}");
                first = false;
            }
            return s.Append("\n]}\n").ToString();
        }
    }
}
