/*
 * Finds the game's chatbox in a capture of the default client and reads its lines with OCR,
 * keeping everything read so far in the shared static lastRead. Find starts one background search
 * at a time, in which FindInner looks for a three-pixel grey border pattern and FindInnerStep2
 * grows it into a box. Only after a search succeeds do GetState and GetStateBegin read anything. A
 * read scans the box bottom up and appends only the lines that follow the longest run of stored
 * lines it can match. Searches and reads report through JsEventForwarder events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Threading;

namespace Velrorel.Alt1.nisTracker
{
	class Chatbox
	{
		/// <summary>
		/// Null until a search succeeds and after Reset; a read adds its new lines to this same
		/// object and returns it.
		/// </summary>
		public static ChatboxState lastRead = null;
		/// <summary>
		/// searching is true while a search task runs; notFound blocks further searches after a
		/// failed one until Reset.
		/// </summary>
		public static bool searching = false;
		public static bool notFound = false;
		/// <summary>
		/// Id of the background read in progress, 0 when none; GetStateBegin starts no second read
		/// while it is set.
		/// </summary>
		public static int readingcallback = 0;

		/// <summary>
		/// Fewest read lines that must match the end of the stored lines before a read counts them
		/// as already known.
		/// </summary>
		const int minOverlap = 3;

		public static void Reset()
		{
			notFound = false;
			lastRead = null;
		}

		/// <summary>
		/// Returns whether a search is running after the call. Without reset, a call after a
		/// success or a failure starts nothing.
		/// </summary>
		public static bool Find(bool reset = false)
		{
			if (reset && !searching)
				Reset();

			if (!searching && lastRead == null && !notFound)
			{
				JsEventForwarder.DoEvent(new JsEventInterfaceSearching(Interfaces.chatbox));
				// Set before the task starts, so a second call meanwhile starts no second search.
				searching = true;
				Task findTask = new Task(FindTask);
				findTask.Start();
			}
			return searching;
		}

		/// <summary>
		/// searching is cleared only after lastRead or notFound is set, so Find never sees neither
		/// and starts a second search.
		/// </summary>
		static void FindTask()
		{
			ChatboxState found = FindInner();
			if (found != null)
			{
				lastRead = found;
				JsEventForwarder.DoEvent(new JsEventInterfaceFound(Interfaces.chatbox, found.captArea));
			}
			else
			{
				notFound = true;
				JsEventForwarder.DoEvent(new JsEventInterfaceNotFound(Interfaces.chatbox));
			}
			searching = false;
		}
	
		/// <summary>
		/// A state read less than 500 ms ago comes back as is, with no capture and no event;
		/// otherwise data applies to a fresh read, announced with callback id 0.
		/// </summary>
		public static ChatboxState GetState(string data = "")
		{
			if (lastRead == null)
				return null;
			if (lastRead.time + 500 > Lib.TimeJs())
				return lastRead;
			ChatboxState state = ReadState(data);
			JsEventForwarder.DoEvent(new JsEventInterfaceRead(Interfaces.chatbox, state, 0));
			return state;
		}
        /// <summary>
        /// Returns id, or 0 when no chatbox is known or another read is pending; the result arrives
        /// in a read event carrying the id.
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
				ChatboxState state = ReadState("");
				JsEventForwarder.DoEvent(new JsEventInterfaceRead(Interfaces.chatbox, state, readingcallback));
				readingcallback = 0;
			});
			return id;
		}

		/// <summary>
		/// Empty data gives the ArgObj defaults. Colours are ARGB integers, used only when the list
		/// is non-empty. A font name is looked up in the browser's fonts, then the global ones; an
		/// unknown name keeps the default. Any exception is swallowed, keeping fields set before
		/// it.
		/// </summary>
		public static ArgObj parseArgs(string data, NisBrowser contextBrowser = null)
		{
			ArgObj args = new ArgObj();
			if (data != "")
			{
				try
				{
					ArgImport import = Newtonsoft.Json.JsonConvert.DeserializeObject<ArgImport>(data);
					args.allowgap = import.allowgap;
					args.backwards = import.backwards;
					args.budget = import.budget;
					args.allowmulticol = import.allowmulticol;
					if (import.colors != null && import.colors.Count != 0)
						args.colors = import.colors.ConvertAll(q => Color.FromArgb(q)).ToArray();
					if (import.fontname != "")
					{
						if (contextBrowser != null && contextBrowser.ocrFonts.ContainsKey(import.fontname))
							args.font = contextBrowser.ocrFonts[import.fontname];
						else if (OCR.fonts.ContainsKey(import.fontname))
							args.font = OCR.fonts[import.fontname];
					}
				}
				catch {}
			}
			return args;
		}
		public static ChatboxState ReadState(string data = "")
		{
			long tcol = 0, treadl = 0;

			ArgObj args = parseArgs(data);

			if (lastRead == null)
				return null;
			
			List<ChatboxLine> lines = new List<ChatboxLine>();
			int overlap = 0;
			// A failed capture returns the previous state with its time unchanged, so the next
			// GetState reads again.
			ImageBuffer buf = WindowCapture.Default.CaptureArea(lastRead.captArea);
			if (buf == null)
				return lastRead;

			//we go from bottom to top, beacuse this usualy attaches the lines to most recent
			//minus 8 because we start reading at y-8 (window caching thing)
			for (int row = lastRead.captArea.Height - 7; row >= 0; )
			{
				ChatboxLine line = readChatLine(buf, 2, row, args);  //minus 8 because we start reading at y-8 (window caching thing)
				
				if (line == null || line.text == "")
				{
					// Before the first line the scan moves one pixel at a time to find a baseline;
					// after it, a line height of 14.
					row -= lines.Count == 0 ? 1 : 14; //if there is already a line then no text means end of chatbox
					continue;
				}
				row -= 14;
				lines.Insert(0, line); //we insert it line by line, because this handles partial overlap between reappends single lines


				// Longest overlap first: the top lineOverlap read lines must equal the last
				// lineOverlap stored ones. With stored A B C D and read B C D E, 4 fails on B
				// against A, 3 matches, so only E is added.
				for (int lineOverlap = lines.Count; lineOverlap >= minOverlap && lineOverlap <= lastRead.lines.Count; lineOverlap--)
				{
					bool match = true;

					for (int i = 0; i < lineOverlap; i++)
					{
						if (!lines[i].Matches(lastRead.lines[lastRead.lines.Count - lineOverlap + i]))
						{
							match = false;
							break;
						}
					}
					if (match)
					{
						overlap = lineOverlap;
						break;
					}
				}
				// With no match the scan runs to the top of the box and every read line is
				// appended.
				if (overlap != 0) break;
			}
			
			for (int i = overlap; i < lines.Count; i++) //add additional lines
				lastRead.lines.Add(lines[i]);

			Output.Log(string.Format("Chatbox read, overlap:{0}, new lines:{1}", overlap, lines.Count));

			lastRead.time = Lib.TimeJs();

			
			Output.Log(string.Format("Chatbox read. coltime:{0}, readtime:{1}", tcol / 10000, treadl / 10000));

			return lastRead;
		}
		/// <summary>
		/// Reads fragments left to right from x on baseline y, each in the colour found in the 6 by
		/// 8 box above the baseline. Null when nothing is read or no fragment exceeds 2 characters.
		/// </summary>
		public static ChatboxLine readChatLine(ImageBuffer buf, int x, int y, ArgObj args)
		{
			List<ChatboxLineFragment> fragments = new List<ChatboxLineFragment>();
			int frags = 0;
			int maxlen = 0;
			string fulltxt = "";

			if (OCR.debugOutput) debugUtil.FontDecoderOverview.StartCapture();
			int gapSinceText = 0;

			int cx = x;
			while (true)
			{
				//fisrt search for a colored char
				double colSim;
				
				args.tcol-= DateTime.UtcNow.Ticks;
				Color col = OCR.GetChatColor(buf, new Rectangle(cx, y - 8, 6, 8), out colSim, args.colors);
				args.tcol+= DateTime.UtcNow.Ticks;

				args.tread -= DateTime.UtcNow.Ticks;
				// Only the first fragment may be read backwards.
				OCR.OcrLine line = OCR.ReadChatLine(buf, col, args.font, cx, y, args.backwards && frags==0, true, true, true); //read the full info so we will get more info on errors
				args.tread += DateTime.UtcNow.Ticks;


				if (line == null || line.str == "" || line.area.Width == 0)
				{
					// Stops after one fragment unless several colours are allowed, or once the gap
					// reaches the font width and gaps are off, the gap is 20 pixels, the scan is
					// 100 pixels past x, or the budget is spent.
					if (!args.allowmulticol && frags != 0 || (gapSinceText >= args.font.width && (!args.allowgap || gapSinceText >= 20 || cx - x >= 100 || args.budget < 0)))
						break;
					// Right after a fragment the scan jumps a space's width; otherwise it moves
					// one pixel, each step costing one budget unit.
					int gs = (gapSinceText==0 && frags!=0) ? OCR.chatfont.spacewidth : 1;
					cx += gs;
					gapSinceText += gs;
					args.budget--;

					continue;
				}

				// A gap of 2 or more pixels becomes one space, in both the full text and the
				// previous fragment.
				if (gapSinceText >= 2 && fulltxt != "")
				{
					fulltxt += " ";
					if (fragments.Count!=0) fragments.Last().text += " ";
				}

				// Colour packed as 0xRRGGBB; index is the start in the full text, so after Hello
				// and a 3 pixel gap, world gets 6.
				fragments.Add(new ChatboxLineFragment() {color = col.R * 256 * 256 + col.G * 256 + col.B, text = line.str, index = fulltxt.Length });
				frags++;
				fulltxt += line.str;
				maxlen = Math.Max(maxlen, line.str.Length);

				cx += line.area.Width;
				gapSinceText = 0;
			}
			if (OCR.debugOutput) debugUtil.FontDecoderOverview.Create("");
			if (fragments.Count == 0 || maxlen <= 2)
				return null;
			return new ChatboxLine() { fragments = fragments, text = fulltxt };
		}

		/// <summary>
		/// Scans columns left to right, each top to bottom, returning the first segment
		/// FindInnerStep2 grows into a box.
		/// </summary>
		public static ChatboxState FindInner()
		{
			ImageBuffer buf = WindowCapture.Default.CaptureFull();
			if (buf == null)
				return null;

			for (int x = 0; x < buf.width; x++)
			{
				for (int y = 0; y + 2 < buf.height; y++)
				{
					if (!checkBorderSegment(buf, x, y))
						continue;
					ChatboxState ret = FindInnerStep2(buf, x, y);
					if (ret != null) return ret;
				}
			}
			return null;
		}

		/// <summary>
		/// The top edge is the run of segments through (x,y) and must span 200 pixels; the bottom
		/// edge is the first segment at least 20 rows lower in column x, under the same rule, and
		/// sets the box's sides.
		/// </summary>
		public static ChatboxState FindInnerStep2(ImageBuffer buf, int x, int y)
		{
			int top = y;
			int left = x;
			while (left >= 1 && checkBorderSegment(buf, left - 1, top)) left--;
			int right = x;
			while (right < buf.width - 1 && checkBorderSegment(buf, right + 1, top)) right++;
			if (right - left < 200) return null;
		

			int bottom = 0;
			for (int by = y + 20; by < buf.height - 3; by++)
			{
				if (checkBorderSegment(buf, x, by))
				{
					bottom = by;
					break;
				}
			}
			// Zero means none was found, since any found row is at least y + 20.
			if (bottom == 0)
				return null;

			int bottomleft = x;
			while (bottomleft >= 1 && checkBorderSegment(buf, bottomleft - 1, bottom)) bottomleft--;
			int bottomright = x;
			while (bottomright < buf.width - 1 && checkBorderSegment(buf, bottomright + 1, bottom)) bottomright++;
			if (bottomright - bottomleft < 200) return null;

			Rectangle box = new Rectangle(bottomleft, top, bottomright - bottomleft, bottom - top);

			if (Config.current.debugDraw) Velrorel.Alt1.overlay.OldHighlightApi.DrawRectangle(WindowTracker.RsRectToScreen(box), Color.Purple, 2, 3000);

			return new ChatboxState() { time = Lib.TimeJs(), captArea = box };
		}

		/// <summary>
		/// True where three stacked pixels are near greys 88, 122 and 28, within 10, 50 and 10,
		/// with bytes taken as blue, green, red; callers keep y + 2 inside the buffer.
		/// </summary>
		static bool checkBorderSegment(ImageBuffer buf, int x, int y)
		{
			//first line is a (88,88,88)
            int offset = buf.PixelOffset(x, y);
			if (ScreenReader.Coldif(buf.data[offset + 2], buf.data[offset + 1], buf.data[offset], 88, 88, 88) > 10)
				return false;
			//second line is a (122,122,122)
            offset = buf.PixelOffset(x, y + 1);
			if (ScreenReader.Coldif(buf.data[offset + 2], buf.data[offset + 1], buf.data[offset], 122, 122, 122) > 50)
				return false;

			//third line is a (28,28,28)
            offset = buf.PixelOffset(x, y + 2);
			if (ScreenReader.Coldif(buf.data[offset + 2], buf.data[offset + 1], buf.data[offset], 28, 28, 28) > 10)
				return false;

			return true;
		}
	}
}
