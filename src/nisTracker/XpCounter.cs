/*
 * Finds on-screen XP counters by scanning a full window capture for text, then re-reads their
 * numbers from a small capture region. Find starts FindTask on a background task, and the static
 * flags searching, lastRead and notFound keep a second search from starting. FindTask stores the
 * result in lastRead, or sets notFound, and raises a found or not-found event. Once counters are
 * found, GetState and GetStateBegin call ReadState, which captures only lastRead.captArea and
 * updates each counter's text and value in place. All state is static and shared between callers
 * and worker threads, and Reset clears it so a later Find searches again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Velrorel.Alt1.debugUtil;
using System.Threading;
using System.Threading.Tasks;

namespace Velrorel.Alt1.nisTracker
{
	class XpCounter
	{
		public static XpCountersState lastRead = null;
		public static bool notFound = false;
		public static bool searching = false;
		public static int readingcallback = 0;

		public static void Reset()
		{
			lastRead = null;
			notFound = false;
		}

		/// <summary>
		/// A reset request is ignored while a search runs. The return value is true while a search
		/// is in progress, and false if a result or notFound already blocked a new search.
		/// </summary>
		public static bool Find(bool reset = false)
		{
			if (reset && !searching)
				Reset();

			if (!searching && lastRead == null && !notFound)
			{
				JsEventForwarder.DoEvent(new JsEventInterfaceSearching(Interfaces.xpcounter));
				// Set before the task starts, so a second call meanwhile starts no second search.
				searching = true;
				Task findTask = new Task(FindTask);
				findTask.Start();
			}
			return searching;
		}

		static void FindTask()
		{
			XpCountersState found = FindInner();
			if (found != null)
			{
				lastRead = found;
				JsEventForwarder.DoEvent(new JsEventInterfaceFound(Interfaces.xpcounter, found.captArea));
			}
			else
			{
				notFound = true;
				JsEventForwarder.DoEvent(new JsEventInterfaceNotFound(Interfaces.xpcounter));
			}
			searching = false;
		}

		public static XpCountersState GetState()
		{
			if (lastRead == null)
				return null;
			// ReadState does not change time, so once 500 ms have passed since the find, each call
			// captures and OCRs again.
			if (lastRead.time + 500 > Lib.TimeJs())
				return lastRead;
			XpCountersState state = ReadState();
			JsEventForwarder.DoEvent(new JsEventInterfaceRead(Interfaces.xpcounter, state, 0));
			return state;
		}
        /// <summary>
        /// Returns 0 and starts nothing when no counters are known, when lastRead.time is more than
        /// 500 ms ahead of now, or when a read is already pending. Otherwise it reads on the thread
        /// pool, tags the event with id, clears readingcallback and returns id.
        /// </summary>
        public static int GetStateBegin(int id)
        {
            if (lastRead == null)
                return 0;
            if (lastRead.time > Lib.TimeJs() + 500)
				return 0;
			if (readingcallback != 0)
				return 0;
            readingcallback = id;
			ThreadPool.QueueUserWorkItem(a =>
			{
				XpCountersState state = ReadState();
				JsEventForwarder.DoEvent(new JsEventInterfaceRead(Interfaces.xpcounter, state, readingcallback));
				readingcallback = 0;
			});
			return id;
		}

		public static XpCountersState ReadState()
		{
			if (lastRead == null)
				return null;
			ImageBuffer buf = WindowCapture.Default.CaptureArea(lastRead.captArea);
			if (buf == null)
				return null;
			foreach (var counter in lastRead.counters)
			{
				// Window positions become buffer positions by subtracting the capture origin. Rows
				// added by the scan in FindInner store y + 1, so the -1 returns to the row where a
				// character matched.
				OCR.OcrLine line = OCR.ReadChatLine(buf, OCR.xpCounterCol, OCR.xpfont, counter.pos.X - lastRead.captArea.X, counter.pos.Y - lastRead.captArea.Y - 1);
				if (line != null)
				{
					counter.text = line.str;
					// Accepts 1–3 digits plus at most two comma- or space-separated groups of
					// three, so "12,345" gives 12345. "1,234,567,890" is rejected and the previous
					// value is kept, which also keeps the result below Int32's maximum
					// (999,999,999 at most).
					if (Regex.Match(line.str, @"^\d{1,3}([, ]\d{3}){0,2}$").Success)
						counter.value = Convert.ToInt32(counter.text.Replace(",","").Replace(" ",""));
				}
			}

			JsEventForwarder.DoEvent(new JsEventXpCounter(lastRead) );
			return lastRead;
		}


		public static XpCountersState FindInner()
		{
			long starttime = Lib.Time();

			Color xpcol = Color.FromArgb(220, 220, 220);

			// The capture is bucketed into 4x4 cells. sbuf counts matching pixels per cell,
			// rounded up, so a width of 1001 gives 251 cells.
			int xskip = 4;
			int yskip = 4;
			int triggermargin = 2;
			int matchcount = 10;

			ImageBuffer buf = WindowCapture.Default.CaptureFull();
			if (buf == null)
				return null;

			ImageBuffer ubuf = ScreenReader.UnblendCheckBuffer(buf, xpcol);
			var img = ubuf.data;

			ImageBuffer sbuf = new ImageBuffer((int)Math.Ceiling(ubuf.width / (double)xskip), (int)Math.Ceiling(ubuf.height / (double)yskip), 1);



			//hacky text recognition

			for (int y = 1; y < ubuf.height - 1; y += 1)
			for (int x = 1; x < ubuf.width - 1; x += 1)
			{
				int o = x * ubuf.bpp + y * ubuf.stride;
				// The test reads three channel bytes of the unblended buffer against fixed
				// thresholds. The loops skip a one-pixel border.
				if (img[o] > 225 && img[o + 1] < 30 && img[o + 2] > 160)
					sbuf.data[x / xskip * sbuf.bpp + y / yskip * sbuf.stride]++;
			}

			int attempts = 0;

			List<OCR.OcrLine> lines = new List<OCR.OcrLine>();
			for (int y = 0; y < sbuf.height; y++)
			for (int x = 0; x < sbuf.width; x++)
			{
				int o = x * sbuf.bpp + y * sbuf.stride;
				if (sbuf.data[o] >= 1)
				{
					attempts++;
					// A cell with any hit becomes an 8x8 probe: the cell inflated by 2 px per
					// side, so cell (x, y) starts at (4x-2, 4y-2). It is then shifted up by the
					// font's basey so it covers glyph tops above the baseline.
					Rectangle r = new Rectangle(x * xskip, y * yskip, xskip, yskip);
					r.Inflate(triggermargin, triggermargin);

					if (Config.current.debugDraw) Velrorel.Alt1.overlay.OldHighlightApi.DrawRectangle(WindowTracker.RsRectToScreen(r), Color.Red, 2, 2000);

					r.Y += -OCR.xpfont.basey; 

					//don't waste time checking regions that we already detected
					bool overlap = false;
					foreach (var l in lines)
					{
						// Intersections larger than 8 px (half a cell) with an already read line
						// skip this probe.
						if (Lib.Area(Rectangle.Intersect(l.area, r)) > xskip * yskip / 2)
						{
							overlap = true;
							break;
						}
					}
					if (overlap) continue;

					var ch = OCR.BruteFindAAText(ubuf, Color.Empty, OCR.xpfont, r);
					if (ch == null) continue;


					//don't waste time checking regions that we already detected #2
					overlap = false;
					foreach (var l in lines)
					{
						if (Lib.Area(Rectangle.Intersect(l.area, r)) > xskip * yskip / 2)
						{
							overlap = true;
							break;
						}
					}
					if (overlap) continue;

					// Reading the whole line from the found character's left edge and baseline
					// gives the area that later probes are checked against.
					OCR.OcrLine line = OCR.ReadChatLine(ubuf, Color.Empty, OCR.xpfont, ch.left, ch.baseline, true, checkcolor: false);

					lines.Add(line);

					if (Config.current.debugDraw) Velrorel.Alt1.overlay.OldHighlightApi.DrawText(WindowTracker.RsToScreen(line.area.Location), line.str, Color.Blue, 8, 1000);
				}
			}

			Console.WriteLine("xp counter results: (" + lines.Count + " total, " + attempts + " attempts)");


			//lets find some numbers in it
			List<OCR.OcrLine> nums = new List<OCR.OcrLine>();
			// Unlike ReadState's pattern, at least one separator group is required here, so
			// "1,234" counts as a number but "999" does not.
			foreach (var l in lines)
				if (Regex.Match(l.str, @"^\d{1,3}([, ]\d{3})+$").Success)
				{
					nums.Add(l);
					if (Config.current.debugDraw) Velrorel.Alt1.overlay.OldHighlightApi.DrawRectangle(WindowTracker.RsRectToScreen(l.area), Color.Purple, 2, 3000);
					Console.WriteLine(l.str);
				}

			//the counters are the region with the most numbers starting at the same left pos, within 100px Y differance
			int bestmatcount = 0;
			XpCountersState bestmat = null;

			// Each number gathers up to matchcount numbers with exactly the same left edge and a Y
			// within 100 px, storing their bottoms. Only a strictly larger group replaces the
			// best, so ties keep the earlier group.
			foreach (var num in nums)
			{
				List<int> nline = new List<int>();
			
				foreach (var n in nums)
				{
					if (n.area.Left == num.area.Left && Math.Abs(num.area.Y - n.area.Y) < 100)
					{
						nline.Add(n.area.Bottom);
						if (nline.Count >= matchcount) break;
					}
				}
				if (nline.Count <= bestmatcount || nline.Count <= 0)
					continue;
				bestmatcount = nline.Count;

				nline.Sort();

				// Rows from 60 above the first bottom to 60 below the last are probed at the
				// column's left edge, skipping rows within 9 px of known lines. The bound reads
				// the last list entry on each pass and hits are appended unsorted, so each hit
				// pushes the scan's end to 60 rows below it.
				for (int y = Math.Max(0, nline[0] - 60); y < Math.Min(buf.height, nline[nline.Count - 1] + 60); y++) //"scanning" the bounding region for other lines
				{
					bool safe = true;
					foreach (int yy in nline)
						if (y < yy + 10 && y > yy - 10)
						{
							safe = false;
							break;
						}
					if (!safe) continue; //don't reread lines

					var ch = OCR.ReadChatChar(ubuf, Color.Empty, OCR.xpfont, num.area.Left, y);
					if (ch != null)
						nline.Add(y + 1);
				}
				nline.Sort();

				//done, now collect the lines
				bestmat = new XpCountersState();
				bestmat.time = Lib.TimeJs();
				// The region starts 15 px above the first line, is 90 px wide and ends 5 px below
				// the last line. Lines at 200 and 240 give top 185 and height 60.
				bestmat.captArea = new Rectangle(num.area.Left, nline[0] - 15, 90, nline[nline.Count - 1] - (nline[0] - 15) + 5);
				foreach (int y in nline)
				{
					XpCounterState counter = new XpCounterState();
					counter.pos = new Point(num.area.Left, y);
					counter.skill = "";
					bestmat.counters.Add(counter);
				}
			}

			Console.WriteLine("time: " + (Lib.Time() - starttime));

			return bestmat;
		}
	}
	
}
