/*
 * Locates rectangular interface panels in a full capture of the game window by matching four
 * corner templates and pairing corners that line up. Scan turns every template match into a
 * Corner, seeds one DetectPanel per corner, offers that panel every corner through AddCorner, and
 * then lets CheckPossibles fill in a missing diagonal corner. Panels with at least three corners
 * become NisPanel rectangles, duplicate rectangles are dropped, and CheckTabs grows each panel
 * upward when tab templates sit above it. The template buffers and the border and tab sizes are
 * static and shared by all scans.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Velrorel.Alt1.overlay;
using Velrorel.Alt1.WindowCapture;
using Velrorel.Alt1.Properties;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
	class NisScanner
	{
		private enum Dir
		{
			None = 0,
			
			Top = 1,
			Right = 2,
			Bottom = 4,
			Left = 8,

			/// <summary>
			/// Each corner is named by the two directions its edges run from it: a top-left corner
			/// has edges going right and down. So TL = 6, TR = 12, BL = 3 and BR = 9, and
			/// diagonally opposite corners share no bit.
			/// </summary>
			TL = Right|Bottom,
			TR = Bottom|Left,

			BL = Top|Right,
			BR = Top|Left, 
		}

		/// <summary>
		/// Corner class used during scanning
		/// </summary>
		private class Corner
		{
			public Dir dir;
			public Point pos;

			public Corner(Point ipos, Dir idir)
			{
				pos = ipos;
				dir = idir;
			}
		}

		/// <summary>
		/// Class used for nis panel detecting
		/// </summary>
		private class DetectPanel
		{
			/// <summary>
			/// Width and height start at 10000 as an upper bound, and each accepted neighbour can
			/// only keep or shrink them, so the nearest aligned corner wins. A dimension stays at
			/// 10000 until a corner on that axis is accepted.
			/// </summary>
			public int width = 10000;
			public int height = 10000;

			public Corner tl;
			public Corner tr;
			public Corner bl;
			public Corner br;

			/// <summary>
			/// Direction of the first corner found
			/// </summary>
			public Dir basedir;

			/// <summary>
			/// Number of corners already found
			/// </summary>
			public int amount
			{ 
				get{ return (tl==null?0:1) + (tr==null?0:1) + (bl==null?0:1) + (br==null?0:1); } 
			}

			/// <summary>
			/// List of corners that could form a panel, but didnt due to absense of other corners
			/// </summary>
			public List<Corner> possibles = new List<Corner>();

			/// <summary>
			/// attempt to add a corner to this panel
			/// </summary>
			/// <param name="c"></param>
			/// <returns>true if succesfull, false if not</returns>
			public bool AddCorner(Corner c)
			{
				// Corners in the seed's own direction are refused, which also drops the seed
				// itself when Scan offers it a second time.
				if (c.dir == basedir) return false;

				//already used well
				if (c.dir == Dir.TL && basedir == Dir.BR) { possibles.Add(c); return false; }
				// The corner diagonally opposite the seed shares no edge with it, so it can't be
				// checked yet; it is parked in possibles for CheckPossibles.
				if (c.dir == Dir.TR && basedir == Dir.BL) { possibles.Add(c); return false; }
				if (c.dir == Dir.BL && basedir == Dir.TR) { possibles.Add(c); return false; }
				if (c.dir == Dir.BR && basedir == Dir.TL) { possibles.Add(c); return false; }

				// Candidate dimensions default to the current bounds, so an axis with no neighbour
				// keeps its old value.
				int iwidth = width, iheight = height;

				if (c.dir == Dir.TL)
				{
					// The first corner offered becomes the seed and fixes basedir for the panel's
					// whole life.
					if (amount == 0) { tl = c; basedir = c.dir; return true; }
					if (tr != null)
					{
						// Alignment is exact: a top-right partner must sit on the same row and a
						// bottom-left partner in the same column.
						if (tr.pos.Y != c.pos.Y) return false;
						iwidth = tr.pos.X - c.pos.X;
						if (iwidth > width || iwidth < 0) return false;
					}
					if (bl != null)
					{
						if (bl.pos.X != c.pos.X) return false;
						iheight = bl.pos.Y - c.pos.Y;
						if (iheight > height || iheight < 0) return false;
					}
					if (tr == null && bl == null) { possibles.Add(c); return false; }
					tl = c;
					width = iwidth;
					height = iheight;
					return true;
				}

				if (c.dir == Dir.TR)
				{
					if (amount == 0) { tr = c; basedir = c.dir; return true; }
					if (tl != null)
					{
						// Example: with seed tl at (10,20), a TR at (110,20) gives width 100. A
						// later TR at (200,20) gives 190 and is refused, while one at (60,20)
						// gives 50 and replaces it.
						if (tl.pos.Y != c.pos.Y) return false;
						iwidth = c.pos.X - tl.pos.X;
						if (iwidth > width || iwidth < 0) return false;
					}
					if (br != null)
					{
						if (br.pos.X != c.pos.X) return false;
						iheight = br.pos.Y - c.pos.Y;
						if (iheight > height || iheight < 0) return false;
					}
					if (tl == null && br == null) { possibles.Add(c); return false; }
					tr = c;
					width = iwidth;
					height = iheight;
					return true;
				}

				if (c.dir == Dir.BL)
				{
					if (amount == 0) { bl = c; basedir = c.dir; return true; }
					if (br != null)
					{
						if (br.pos.Y != c.pos.Y) return false;
						iwidth = br.pos.X - c.pos.X;
						if (iwidth > width || iwidth < 0) return false;
					}
					if (tl != null)
					{
						if (tl.pos.X != c.pos.X) return false;
						iheight = c.pos.Y - tl.pos.Y;
						if (iheight > height || iheight < 0) return false;
					}
					if (tl == null && br == null) { possibles.Add(c); return false; }
					bl = c;
					width = iwidth;
					height = iheight;
					return true;
				}

				if (c.dir == Dir.BR)
				{
					if (amount == 0) { br = c; basedir = c.dir; return true; }
					if (bl != null)
					{
						if (bl.pos.Y != c.pos.Y) return false;
						iwidth = c.pos.X - bl.pos.X;
						if (iwidth > width || iwidth < 0) return false;
					}
					if (tr != null)
					{
						if (tr.pos.X != c.pos.X) return false;
						iheight = c.pos.Y - tr.pos.Y;
						if (iheight > height || iheight < 0) return false;
					}
					if (tr == null && bl == null) { possibles.Add(c); return false; }
					br = c;
					width = iwidth;
					height = iheight;
					return true;
				}

				return false;
			}

			public void CheckPossibles()
			{
				// Only a panel with exactly three corners can be completed. With four corners the
				// parked candidates are discarded; with fewer than three they are left untouched.
				if (amount < 3) return;
				if (amount == 4)
				{
					possibles.Clear();
					return;
				}

				while (possibles.Count != 0)
				{
					// With three corners the missing one is opposite basedir, so both of its
					// neighbours are set. A candidate must match the row of one neighbour and the
					// column of the other; the first match is taken, and each non-matching
					// candidate before it is removed.
					Corner c = possibles[0];

					bool done = false;
					if (c.dir == Dir.TL && basedir==Dir.BR && c.pos.Y == tr.pos.Y && c.pos.X == bl.pos.X) { done = true; tl = c; }
					if (c.dir == Dir.TR && basedir == Dir.BL && c.pos.Y == tl.pos.Y && c.pos.X == br.pos.X) { done = true; tr = c; }
					if (c.dir == Dir.BL && basedir == Dir.TR && c.pos.Y == br.pos.Y && c.pos.X == tl.pos.X) { done = true; bl = c; }
					if (c.dir == Dir.BR && basedir == Dir.TL && c.pos.Y == bl.pos.Y && c.pos.X == tr.pos.X) { done = true; br = c; }

					if (done)
					{
						possibles.Clear();
						break;
					}
					else
					{
						possibles.RemoveAt(0);
					}
				}
			}

			/// <summary>
			/// Construct panel rectangle
			/// </summary>
			/// <returns></returns>
			public Rectangle ToRect()
			{
				// Fewer than three corners yields Rectangle.Empty, which Scan uses to skip the
				// panel. With three or four corners, some corner sets each bound.
				if (amount < 3) return Rectangle.Empty;

				int minx = -1;
				int miny = -1;
				int maxx = -1;
				int maxy = -1;

				if (tl != null) { miny = tl.pos.Y; minx = tl.pos.X; }
				if (tr != null) { miny = tr.pos.Y; maxx = tr.pos.X; }
				if (bl != null) { maxy = bl.pos.Y; minx = bl.pos.X; }
				if (br != null) { maxy = br.pos.Y; maxx = br.pos.X; }

				if (minx < 0 && maxx >= 0) minx = maxx;
				if (maxx < 0 && minx >= 0) maxx = minx;

				if (miny < 0 && maxy >= 0) miny = maxy;
				if (maxy < 0 && miny >= 0) maxy = miny;

				// borderWidth is added so the far corner's border is included. Example: tl at
				// (10,20) and br at (110,80) give (10, 20, 104, 64).
				return new Rectangle(minx, miny, maxx - minx + borderWidth, maxy - miny + borderWidth);
			}

			public NisPanel ToNisPanel()
			{
				if (amount < 3) return null;
				return new NisPanel(ToRect());
			}

			public void DebugDraw()
			{
				// Corner markers are 8-pixel boxes offset from each corner position. Every
				// rectangle is converted from game-window to screen coordinates before drawing.
				Func<Point, Rectangle> cornerBox = pt => new Rectangle(pt.X - 2, pt.Y - 4, 8, 8);

				Rectangle prect = ToRect();

				OldHighlightApi.DrawRectangle(WindowTracker.RsRectToScreen(prect), Color.Blue, 2, 3000, "", false, 0);

				if (tl != null) OldHighlightApi.DrawRectangle(WindowTracker.RsRectToScreen(cornerBox(tl.pos)), Color.ForestGreen, 2, 3000, "", false, 0);
				if (tr != null) OldHighlightApi.DrawRectangle(WindowTracker.RsRectToScreen(cornerBox(tr.pos)), Color.ForestGreen, 2, 3000, "", false, 0);
				if (bl != null) OldHighlightApi.DrawRectangle(WindowTracker.RsRectToScreen(cornerBox(bl.pos)), Color.ForestGreen, 2, 3000, "", false, 0);
				if (br != null) OldHighlightApi.DrawRectangle(WindowTracker.RsRectToScreen(cornerBox(br.pos)), Color.ForestGreen, 2, 3000, "", false, 0);

				OldHighlightApi.DrawText(WindowTracker.RsToScreen(prect.Location), amount + "", Color.Cyan, 12, 3000, "", false, null, true, false, 0);
			}
		}

		/// <summary>
		/// Result of a scan: innerRect is the panel's border rectangle, and outerRect equals it
		/// unless a tab row is found above.
		/// </summary>
		public class NisPanel
		{
			public string name = "";
			public Rectangle innerRect;
			public Rectangle outerRect;
			public Boolean tabbed = false;
			public List<string> tabs = null;

			public NisPanel(Rectangle irect) { innerRect = irect; outerRect = irect; }
			
			public void CheckTabs(ImageBuffer buf)
			{
				// Tabs need tabHeight (28) pixels above the panel, so a panel nearer the top of
				// the capture than that is never marked tabbed.
				if (innerRect.Y < tabHeight) return;

				// A match of either tab corner template at its expected spot is enough. Example:
				// innerRect (10,50,104,64) probes (10,22) and (110,22); on a match, outerRect
				// becomes (10,22,104,92).
				if (ScreenReader.SimpleCompare(buf, bufTabTl, innerRect.X, innerRect.Y - tabHeight) ||
					ScreenReader.SimpleCompare(buf, bufTabTr, innerRect.Right - borderWidth, innerRect.Y - tabHeight))
				{
					tabbed = true;
					outerRect = new Rectangle(innerRect.X, innerRect.Y - tabHeight, innerRect.Width, innerRect.Height + tabHeight);
				}
			}

			public void DebugDraw()
			{
				OldHighlightApi.DrawRectangle(WindowTracker.RsRectToScreen(innerRect), Color.Cyan, 3, 3000, "", false, 0);
				OldHighlightApi.DrawRectangle(WindowTracker.RsRectToScreen(outerRect), Color.DarkGreen, 2, 3000, "", false, 0);
				OldHighlightApi.DrawText(WindowTracker.RsToScreen(innerRect.Location), name==""?"Unknown":name, Color.Green, 12, 3000, "", false, null, true, false, 0);
			}
		}

		/// <summary>
		/// Templates are converted once, when the class is first used, and every scan shares them.
		/// </summary>
		public static ImageBuffer bufTl = ScreenReader.BitmapToByteArray(Resources.nistl);
		public static ImageBuffer bufTr = ScreenReader.BitmapToByteArray(Resources.nistr);
		public static ImageBuffer bufBl = ScreenReader.BitmapToByteArray(Resources.nisbl);
		public static ImageBuffer bufBr = ScreenReader.BitmapToByteArray(Resources.nisbr);

		public static ImageBuffer bufTabTl = ScreenReader.BitmapToByteArray(Resources.nistabtl);
		public static ImageBuffer bufTabTr = ScreenReader.BitmapToByteArray(Resources.nistabtr);

		private static int borderWidth = 4;
        private static int tabHeight = 28;

		public static void Scan()
		{
			// A null capture, as when no capture instance is set, ends the scan with only a
			// console message.
			ImageBuffer buf = WindowCapture.Default.CaptureFull();
			if (buf == null) { Console.WriteLine("failed to get screen image for interface find"); return; }

			List<Corner> corners = new List<Corner>();

			// Every match of each corner template becomes a Corner tagged with its direction. The
			// list is ordered by template first, then by the order FindSubImg returns.
			foreach (Point p in ScreenReader.FindSubImg(buf, bufTl)) corners.Add(new Corner(p, Dir.TL));
			foreach (Point p in ScreenReader.FindSubImg(buf, bufTr)) corners.Add(new Corner(p, Dir.TR));
			foreach (Point p in ScreenReader.FindSubImg(buf, bufBl)) corners.Add(new Corner(p, Dir.BL));
			foreach (Point p in ScreenReader.FindSubImg(buf, bufBr)) corners.Add(new Corner(p, Dir.BR));

			List<DetectPanel> detectPanels = new List<DetectPanel>();

			foreach (Corner c in corners)
			{
				// Each corner seeds its own panel and is offered every corner in turn, itself
				// included, so the same panel can be found from several seeds. With n corners this
				// costs about n² AddCorner calls.
				DetectPanel panel = new DetectPanel();

				detectPanels.Add(panel);

				panel.AddCorner(c);
				foreach (Corner c2 in corners)
				{
					panel.AddCorner(c2);
				}

				panel.CheckPossibles();
			}

			List<NisPanel> detectedPanels = new List<NisPanel>();

			foreach (DetectPanel d in detectPanels)
			{
				// Panels from different seeds that produce the same rectangle are added only once;
				// the comparison uses the untabbed inner rectangle.
				if (!d.ToRect().IsEmpty)
				{
					Boolean add = true;
					foreach (NisPanel pd in detectedPanels)
					{
						if (pd.innerRect == d.ToRect())
						{
							add = false;
							break;
						}
					}

					if (add)
						detectedPanels.Add(d.ToNisPanel());
				}
			}

			foreach (NisPanel panel in detectedPanels)
			{
				// Tab checks reuse the same capture, so they see the same frame as the corner
				// search.
				panel.CheckTabs(buf);

				if (Config.current.debugDraw)
					panel.DebugDraw();
			}
		}
	}
}
