/*
 * Reads the game's anti-aliased text. A font (AAFontImport, made by ImportAAFont from the JSON in
 * src/Resources/font*.json) holds each character as a greyscale glyph: "rows", top to bottom, one hex
 * digit a pixel telling how much of the pixel the character covers (0 none, f all). All glyphs of a
 * font have as many rows; "basey" is the row the letters and digits stand on, and every glyph ends in
 * one empty column, where the next character begins. A "shadow" font is drawn over a black copy of
 * itself one pixel down and right; "spacewidth" is the width of a space.
 * A character is read at a spot by laying each glyph over the pixels: the share of the text colour
 * in each pixel (ScreenReader.Unblend) has to be near the glyph's coverage, or above it by what a
 * dark background (up to 100 of 255) adds where the glyph leaves the pixel open; well covered pixels
 * have to be of that colour and, in a shadow font, fully shadowed pixels black. Of the glyphs that
 * fit, the one with the most ink, less how far the pixels are off, is read.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Velrorel.Alt1
{
    public static class OCR
    {
        public static AAFontImport chatfont;
        public static AAFontImport xpfont;
        public static AAFontImport chatmono;
        public static Dictionary<string, AAFontImport> fonts;

        /// <summary>Colours of the chat and menu text.</summary>
        public static Color[] fontcolors =
        {
            Color.FromArgb(255, 255, 255), Color.FromArgb(164, 153, 125), Color.FromArgb(215, 195, 119), Color.FromArgb(127, 169, 255),
            Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 255), Color.FromArgb(0, 255, 0), Color.FromArgb(255, 0, 0),
        };

        static ImageBuffer chooseopt;

        public class AAFontImport
        {
            public string font;
            public bool shadow;
            public int basey;
            public int spacewidth;
            public List<AAChar> chars;
            /// <summary>Rows of each glyph, and the widest glyph.</summary>
            [JsonIgnore]
            public int height, width;
        }

        public class AAChar
        {
            public string chr;
            public string[] rows;
            [JsonIgnore]
            public int width;
            /// <summary>Coverage 0-255, row after row.</summary>
            [JsonIgnore]
            public byte[] alpha;
        }

        public class OcrLine
        {
            public string str;
            /// <summary>From the first character's left to the last one's end, from the font's top row down to the baseline.</summary>
            public Rectangle area;
        }

        public class OcrChar
        {
            public string chr;
            public int left;
            public int baseline;
            public int width;
            public int score;
        }

        public static AAFontImport ImportAAFont(string json)
        {
            var font = JsonConvert.DeserializeObject<AAFontImport>(json);
            foreach (var c in font.chars)
            {
                font.height = c.rows.Length;
                c.width = c.rows[0].Length;
                c.alpha = string.Concat(c.rows).Select(d => (byte)(Convert.ToInt32(d.ToString(), 16) * 17)).ToArray();
                font.width = Math.Max(font.width, c.width);
            }
            return font;
        }

        /// <summary>
        /// Share of the text colour (0-255) plus 256 times how well the pixel's colour fits (0-255) for
        /// the pixels of a buffer, worked out once per pixel in the rows from top.
        /// </summary>
        class Pixels
        {
            readonly ImageBuffer buf;
            readonly Color col;
            readonly int top, rows;
            readonly int[] known;

            public Pixels(ImageBuffer buf, Color col, int top, int rows)
            {
                this.buf = buf;
                this.col = col;
                this.top = top;
                this.rows = rows;
                known = new int[buf.width * rows];
            }

            /// <summary>-1 outside the buffer.</summary>
            public int At(int x, int y)
            {
                if (x < 0 || y < 0 || x >= buf.width || y >= buf.height) return -1;
                if (y < top || y >= top + rows) return Read(x, y);
                int i = x + (y - top) * buf.width;
                if (known[i] == 0) known[i] = Read(x, y) + 1;
                return known[i] - 1;
            }

            int Read(int x, int y)
            {
                int o = buf.PixelOffset(x, y);
                var u = ScreenReader.Unblend(buf.data[o + 2], buf.data[o + 1], buf.data[o], col);
                return u[1] + u[0] * 256;
            }
        }

        /// <summary>How much ink of the glyph fits with its left at x, less how far the pixels are off; -1 where it does not fit.</summary>
        static int Match(Pixels px, AAFontImport font, AAChar c, int x, int baseline)
        {
            int score = 0, top = baseline - font.basey;
            for (int y = 0; y < font.height; y++)
            {
                for (int i = 0; i < c.width; i++)
                {
                    int p = px.At(x + i, top + y);
                    if (p < 0) return -1;
                    int a = c.alpha[i + y * c.width], share = p & 255;
                    if (share < a - 24 || share > a + (255 - a) * 100 / 255 + 24) return -1;
                    if (a >= 128 && (p >> 8) < 128) return -1;
                    if (font.shadow && a == 0 && i > 0 && y > 0 && c.alpha[i - 1 + (y - 1) * c.width] >= 238 && share > 40) return -1;
                    if (a >= 64) score += a;
                    score -= Math.Max(0, Math.Abs(share - a) - 32);
                }
            }
            return score;
        }

        /// <summary>The best fitting character with its left at x, or ending at x.</summary>
        static OcrChar ReadChar(Pixels px, AAFontImport font, int x, int baseline, bool ending = false)
        {
            OcrChar best = null;
            foreach (var c in font.chars)
            {
                int left = ending ? x - c.width : x;
                int score = Match(px, font, c, left, baseline);
                if (score > 0 && (best == null || score > best.score))
                {
                    best = new OcrChar { chr = c.chr, left = left, baseline = baseline, width = c.width, score = score };
                }
            }
            return best;
        }

        /// <summary>
        /// Reads text of one colour whose first character starts at x and stands on row y, on
        /// through single spaces; backwards also reads what ends at x. An empty str when nothing is
        /// read.
        /// </summary>
        public static OcrLine ReadChatLine(ImageBuffer buf, Color col, AAFontImport font, int x, int y, bool backwards = false)
        {
            var px = new Pixels(buf, col, y - font.basey, font.height);
            string str = "";
            int left = x, right = x;
            for (int dir = 1; dir >= (backwards ? -1 : 1); dir -= 2)
            {
                int pos = x;
                while (true)
                {
                    var ch = ReadChar(px, font, pos, y, dir < 0);
                    bool space = ch == null && str != "";
                    if (space) ch = ReadChar(px, font, pos + dir * font.spacewidth, y, dir < 0);
                    if (ch == null) break;
                    str = dir > 0 ? str + (space ? " " : "") + ch.chr : ch.chr + (space ? " " : "") + str;
                    pos = dir > 0 ? ch.left + ch.width : ch.left;
                }
                if (dir > 0) right = pos;
                else left = pos;
            }
            return new OcrLine { str = str, area = new Rectangle(left, y - font.basey, right - left, font.basey + 1) };
        }

        /// <summary>
        /// Of colors, the one that most pixels of rect hold (the first one if none). A pixel holds the
        /// colour that fits its hue best (ScreenReader.Unblend), if it fits well and the pixel is at
        /// least half as bright. score is the share of rect's pixels that hold the colour.
        /// </summary>
        public static Color GetChatColor(ImageBuffer buf, Rectangle rect, out double score, Color[] colors)
        {
            rect.Intersect(new Rectangle(0, 0, buf.width, buf.height));
            var votes = new int[colors.Length];
            for (int y = rect.Top; y < rect.Bottom; y++)
            {
                for (int x = rect.Left; x < rect.Right; x++)
                {
                    int o = buf.PixelOffset(x, y), pick = -1, fit = 127;
                    for (int i = 0; i < colors.Length; i++)
                    {
                        var u = ScreenReader.Unblend(buf.data[o + 2], buf.data[o + 1], buf.data[o], colors[i]);
                        if (u[1] >= 128 && u[0] > fit)
                        {
                            pick = i;
                            fit = u[0];
                        }
                    }
                    if (pick >= 0) votes[pick]++;
                }
            }
            int best = Array.IndexOf(votes, votes.Max());
            score = votes[best] == 0 ? 0 : votes[best] / (double)(rect.Width * rect.Height);
            return colors[best];
        }

        /// <summary>The text colour around a spot (the mouse).</summary>
        public static Color GetChatColor(ImageBuffer buf, int x, int y)
        {
            double score;
            return GetChatColor(buf, new Rectangle(x - 20, y - 6, 40, 12), out score, fontcolors);
        }

        /// <summary>Reads the text of one colour that passes through a spot (the mouse): of the baselines near it, the one that reads longest. Null when none reads.</summary>
        public static OcrLine ReadChat(ImageBuffer buf, Color col, AAFontImport font, int x, int y)
        {
            var px = new Pixels(buf, col, y - 3 - font.basey, font.height + font.basey + 3);
            OcrLine best = null;
            for (int b = y - 3; b <= y + font.basey; b++)
            {
                for (int dx = -font.width; dx <= font.width; dx++)
                {
                    if (ReadChar(px, font, x + dx, b) == null) continue;
                    var line = ReadChatLine(buf, col, font, x + dx, b, true);
                    if (best == null || line.str.Length > best.str.Length) best = line;
                    break;
                }
            }
            return best;
        }

        /// <summary>
        /// Reads the right-click menu entry under a spot (the mouse). The menu's left border (light, 3
        /// pixels left of its "Choose Option" header) is found from the header above the spot, or else
        /// as a light line through the spot's row; the entry starts just right of it and may change
        /// colour between words. Null where there is no menu or no entry.
        /// </summary>
        public static OcrLine RightclickReadCursor(ImageBuffer buf, int x, int y)
        {
            if (chooseopt == null) chooseopt = ScreenReader.BitmapToByteArray(Properties.Resources.chooseopt);
            var header = ScreenReader.FindSubImg(buf, chooseopt, Rectangle.FromLTRB(0, 0, x + chooseopt.width, y));
            int border = header.Count != 0 ? header[0].X - 3 : -1;
            for (int c = x; border < 0 && c >= 0; c--)
            {
                if (Enumerable.Range(Math.Max(0, y - 10), Math.Min(buf.height, y + 11) - Math.Max(0, y - 10)).All(r => buf.GetPixel(c, r).R >= 110)) border = c;
            }
            if (border < 0) return null;
            OcrLine best = null;
            for (int b = y - 3; b <= y + chatfont.basey; b++)
            {
                for (int left = border; left <= border + 11; left++)
                {
                    var line = ReadColors(buf, chatfont, left, b);
                    if (line == null) continue;
                    if (best == null || line.str.Length > best.str.Length) best = line;
                    break;
                }
            }
            return best;
        }

        /// <summary>Reads text starting at x in any of fontcolors, a space where a gap lies between colours.</summary>
        static OcrLine ReadColors(ImageBuffer buf, AAFontImport font, int x, int y)
        {
            string str = "";
            int pos = x, gap = 0;
            while (gap <= font.spacewidth)
            {
                double score;
                var col = GetChatColor(buf, new Rectangle(pos + gap, y - 8, 6, 8), out score, fontcolors);
                var line = score == 0 ? null : ReadChatLine(buf, col, font, pos + gap, y);
                if (line == null || line.str == "")
                {
                    if (str == "") return null;
                    gap++;
                    continue;
                }
                str += (gap > 0 && str != "" ? " " : "") + line.str;
                pos = line.area.Right;
                gap = 0;
            }
            return new OcrLine { str = str, area = new Rectangle(x, y - font.basey, pos - x, font.basey + 1) };
        }
    }
}
