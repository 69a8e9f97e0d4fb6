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
            ArgObj o = new ArgObj();
            if (data != "")
            {
                try
                {
                    ArgImport i = JsonConvert.DeserializeObject<ArgImport>(data);
                    o.allowgap = i.allowgap;
                    o.backwards = i.backwards;
                    o.budget = i.budget;
                    o.allowmulticol = i.allowmulticol;
                    o.debug = i.debug;
                    if (i.colors != null && i.colors.Count != 0)
                    {
                        o.colors = i.colors.ConvertAll(q => Color.FromArgb(q)).ToArray();
                    }
                    if (i.fontname != "")
                    {
                        if (contextBrowser != null && contextBrowser.ocrFonts.ContainsKey(i.fontname))
                        {
                            o.font = contextBrowser.ocrFonts[i.fontname];
                        }
                        else if (OCR.fonts.ContainsKey(i.fontname))
                        {
                            o.font = OCR.fonts[i.fontname];
                        }
                    }
                }
                catch { }
            }
            return o;
        }

        public static ChatboxLine readChatLine(ImageBuffer buf, int x, int y, ArgObj args)
        {

            List<ChatboxLineFragment> o = new List<ChatboxLineFragment>();
            int n = 0;
            int longest = 0;

            var text = "";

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

                double qy;

                args.tcol -= DateTime.UtcNow.Ticks; 
                var col = OCR.GetChatColor(buf, new Rectangle(searchx, y - 8, 6, 8), out qy, args.colors);
                args.tcol += DateTime.UtcNow.Ticks;

                OCR.OcrLine ln = null;

                args.tread -= DateTime.UtcNow.Ticks;
                ln = OCR.ReadChatLine(buf, col, args.font, searchx, y, args.backwards && n == 0);
                args.tread += DateTime.UtcNow.Ticks;

                if (ln == null || ln.str == "" || ln.area.Width == 0)
                {
                    if ((!args.allowmulticol && n != 0) || (gapbuf >= args.font.width && (!args.allowgap || gapbuf >= 20 || (searchx - x >= 100) || args.budget < 0)))
                    {
                        break;
                    }

                    int adv = (gapbuf == 0 && n != 0) ? OCR.chatfont.spacewidth : 1;

                    searchx += adv;
                    gapbuf += adv;
                    args.budget--;

                    continue;
                }

                if (gapbuf >= 2 && text != "")
                {
                    text += " ";
                    if (o.Count != 0)
                    {
                        o.Last().text += " ";
                    }
                }

                o.Add(new ChatboxLineFragment()
                {
                    color = col.R * 256 * 256 + col.G * 256 + col.B,
                    text = ln.str,
                    index = text.Length,
                });
                n++;
                text += ln.str;
                longest = Math.Max(longest, ln.str.Length);
                searchx = Math.Max(searchx + args.font.spacewidth, ln.area.Right);
                gapbuf = 0;
            }

            if (OCR.debugOutput)
            {
                FontDecoderOverview.Create();
            }
            OCR.debugOutput = debug;

            if (o.Count == 0 || longest <= 2)
            {
                return null;
            }

            return new ChatboxLine() { fragments = o, text = text};
        }
    }
}
