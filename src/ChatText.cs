/*
 * Reads one line of chat text from an image buffer by scanning right from a starting point, after
 * parsing a JSON argument string into OCR options. parseArgs fills an ArgObj, looking up the font
 * in the browser's fonts before the global table. readChatLine repeatedly detects a color near the
 * cursor and reads a run of text in that color. Each run becomes a fragment holding its color and
 * its offset in the joined text, and gaps between runs are stepped over until a limit ends the
 * scan. Timing totals and the remaining budget are written back into the shared ArgObj.
 */
using Newtonsoft.Json;
using Velrorel.Alt1.debugUtil;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Velrorel.Alt1
{
    class ChatText
    {
        public static ArgObj parseArgs(string data, NisBrowser contextBrowser = null)
        {
            ArgObj args = new ArgObj();
            // An empty string yields a default ArgObj. Any exception is swallowed, so bad input
            // also gives defaults, though fields copied before the failure stay set.
            if (data != "")
            {
                try
                {
                    ArgImport import = JsonConvert.DeserializeObject<ArgImport>(data);
                    args.allowgap = import.allowgap;
                    args.backwards = import.backwards;
                    args.budget = import.budget;
                    args.allowmulticol = import.allowmulticol;
                    args.debug = import.debug;
                    if (import.colors != null && import.colors.Count != 0)
                    {
                        // Each integer is taken as a packed ARGB value.
                        args.colors = import.colors.ConvertAll(q => Color.FromArgb(q)).ToArray();
                    }
                    if (import.fontname != "")
                    {
                        // Browser fonts take precedence; an unknown name keeps the default font.
                        if (contextBrowser != null && contextBrowser.ocrFonts.ContainsKey(import.fontname))
                        {
                            args.font = contextBrowser.ocrFonts[import.fontname];
                        }
                        else if (OCR.fonts.ContainsKey(import.fontname))
                        {
                            args.font = OCR.fonts[import.fontname];
                        }
                    }
                }
                catch { }
            }
            return args;
        }

        public static ChatboxLine readChatLine(ImageBuffer buf, int x, int y, ArgObj args)
        {

            List<ChatboxLineFragment> fragments = new List<ChatboxLineFragment>();
            int frags = 0;
            int longest = 0;

            var text = "";

            // The global flag is saved and restored after the loop, so enabling debug for one read
            // does not leak into later calls.
            var debug = OCR.debugOutput;
            if (args.debug && Config.current.debugDraw)
            {
                OCR.debugOutput = true;
            }

            if (OCR.debugOutput)
            {
                FontDecoderOverview.StartCapture();
            }

            int gapbuf = 0;
            int searchx = x;

            while (true)
            {

                double colSim;

                // Subtracting the start ticks and adding the end ticks accumulates elapsed time,
                // across calls too.
                args.tcol -= DateTime.UtcNow.Ticks; 
                var col = OCR.GetChatColor(buf, new Rectangle(searchx, y - 8, 6, 8), out colSim, args.colors);
                args.tcol += DateTime.UtcNow.Ticks;

                args.tread -= DateTime.UtcNow.Ticks;
                // Backwards reading applies only to the first fragment.
                OCR.OcrLine ln = OCR.ReadChatLine(buf, col, args.font, searchx, y, args.backwards && frags == 0);
                args.tread += DateTime.UtcNow.Ticks;

                if (ln == null || ln.str == "" || ln.area.Width == 0)
                {
                    // Without allowmulticol, any blank after the first fragment ends the line.
                    // Otherwise the scan stops once the gap reaches the font width, unless gaps
                    // are allowed, the gap is under 20, the scan is under 100 past x and the
                    // budget is non-negative. For example, width 5, gap 5, offset 40 and budget 3
                    // with allowgap set keeps going.
                    if ((!args.allowmulticol && frags != 0) || (gapbuf >= args.font.width && (!args.allowgap || gapbuf >= 20 || (searchx - x >= 100) || args.budget < 0)))
                    {
                        break;
                    }

                    // The first step after text skips a space width; later steps move one pixel.
                    int adv = (gapbuf == 0 && frags != 0) ? OCR.chatfont.spacewidth : 1;

                    searchx += adv;
                    gapbuf += adv;
                    args.budget--;

                    continue;
                }

                // A gap of two or more counts as a word break.
                if (gapbuf >= 2 && text != "")
                {
                    text += " ";
                    if (fragments.Count != 0)
                    {
                        fragments.Last().text += " ";
                    }
                }

                // The color is packed as 0xRRGGBB, and index is the fragment's start offset in
                // text.
                fragments.Add(new ChatboxLineFragment()
                {
                    color = col.R * 256 * 256 + col.G * 256 + col.B,
                    text = ln.str,
                    index = text.Length,
                });
                frags++;
                text += ln.str;
                longest = Math.Max(longest, ln.str.Length);
                // Advances at least a space width even if the read area ends sooner.
                searchx = Math.Max(searchx + args.font.spacewidth, ln.area.Right);
                gapbuf = 0;
            }

            if (OCR.debugOutput)
            {
                FontDecoderOverview.Create();
            }
            OCR.debugOutput = debug;

            // Returns null when there are no fragments, or when the longest fragment has two or
            // fewer characters.
            if (fragments.Count == 0 || longest <= 2)
            {
                return null;
            }

            return new ChatboxLine() { fragments = fragments, text = text};
        }
    }
}
