/*
 * Shows a live, cropped copy of another window in a small topmost form by registering a DWM
 * thumbnail of the target and mapping a chosen source rectangle onto the client area. Nine panels
 * tile the client area, and their MouseDown and MouseUp start and end a drag. While a drag is
 * active, mouse moves seen by an application message filter recompute the form bounds from the
 * drag's starting snapshot, and each size change refits the thumbnail through UpdateThumbOutput. A
 * 50 ms timer tracks how long the cursor has been still, opens the context menu after a long hover
 * in click-through mode, and reapplies opacity on every tick. The form is shown only once SetRect
 * has registered the thumbnail.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
	public class ThumbWrapper : Form
	{
		public enum BorderType
		{
			None,
			Normal
		}

		public BorderType preNisBorder = BorderType.Normal;



		public IntPtr targetWindow;
		public Rectangle thumbBounds;

		/// <summary>
		/// DWM thumbnail handle; IntPtr.Zero means none is registered, which makes
		/// UpdateThumbOutput a no-op and makes SetRect register a new one.
		/// </summary>
		public IntPtr thumb;
		public WinApiPlug.DWM_THUMBNAIL_PROPERTIES thumbProps;

		/// <summary>
		/// Time of the last cursor movement as returned by Lib.Time; 0 means no sample yet, which
		/// forces the first tick to record one.
		/// </summary>
		public long notMovedSince = 0L;

		private const int hovertime = 1500;
		private const int ticktime = 50;

		public Point lastCursorPos;

		public ContextMenuStrip currentContextMenu;

		public Timer hoverTimer;


		/// <summary>
		/// None means no drag is in progress. Otherwise it holds the ResizeModes from the Tag of
		/// the panel that was pressed.
		/// </summary>
		public ResizeModes dragging = ResizeModes.None;
		/// <summary>
		/// Form bounds and cursor position captured at MouseDown. Every mouse move is computed
		/// against these, so rounding errors do not pile up during a drag.
		/// </summary>
		public Rectangle dragWindowStart;
		public Point dragStart;

		public WindowTracker pinLink;

		public bool moveLocked = false;

		public bool clickThrough = false;

		/// <summary>
		/// Base opacity chosen by the user. In click-through mode FixOpacity scales it down near
		/// the cursor.
		/// </summary>
		public double targetOpacity = 1.0;


		public ThumbWrapper(IntPtr window, bool fullWindow = false)
		{
			InitializeComponent();
			CreateBorders();
			DrawBorders();
			targetWindow = window;
			Text = "Clone of " + WinApiPlug.GetWindowText(targetWindow);

			TopMost = true;

			// Borders are created and laid out before the event hooks and before SetRect, because
			// SetRect can resize the form, and the Resize handler lays the panels out again.
			FormClosing += ThumbWrapper_FormClosing;
			Resize += ThumbWrapper_Resize;
			Move += ThumbWrapper_Move;

			var gmh = new GlobalMouseHandler();
			gmh.TheMouseMoved += gmh_TheMouseMoved;
			// The filter reports mouse moves to gmh_TheMouseMoved. It is removed on FormClosed so
			// it does not outlive the form.
			Application.AddMessageFilter(gmh);
			FormClosed += (s, e) => Application.RemoveMessageFilter(gmh);

			if (fullWindow)
			{
				// The target's client rectangle goes through the one-argument SetRect, which
				// treats it as screen coordinates and converts it.
				SetRect(WinApiPlug.GetClientRect(targetWindow, true));
			}
			else
			{
				// The area the user selects arrives later through the SetRect callback, and only
				// then is the form shown.
				AreaSelector.Start(SetRect, "");
			}

			StartCursorTimer();
		}


		void ThumbWrapper_Move(object sender, EventArgs e)
		{
			if (pinLink != null)
			{
				// Keeps the pin tracker's saved position in step with moves made by the user.
				pinLink.SaveCurrentPosition();
			}
		}

		void CreateBorders()
		{
			// Each Tag holds the ResizeModes that StartDrag reads; the cursors hint at the edge or
			// corner each panel resizes.
			borderTL = new Panel() { Cursor = Cursors.SizeNWSE, Tag = ResizeModes.TopLeft };
			borderT = new Panel() { Cursor = Cursors.SizeNS, Tag = ResizeModes.Top };
			borderTR = new Panel() { Cursor = Cursors.SizeNESW, Tag = ResizeModes.TopRight };
			borderR = new Panel() { Cursor = Cursors.SizeWE, Tag = ResizeModes.Right };
			borderBR = new Panel() { Cursor = Cursors.SizeNWSE, Tag = ResizeModes.BottomRight };
			borderB = new Panel() { Cursor = Cursors.SizeNS, Tag = ResizeModes.Bottom };
			borderBL = new Panel() { Cursor = Cursors.SizeNESW, Tag = ResizeModes.BottomLeft };
			borderL = new Panel() { Cursor = Cursors.SizeWE, Tag = ResizeModes.Left };
			borderM = new Panel() { Cursor = Cursors.SizeAll, Tag = ResizeModes.All };


			borderTL.MouseDown += StartDrag;
			borderT.MouseDown += StartDrag;
			borderTR.MouseDown += StartDrag;
			borderR.MouseDown += StartDrag;
			borderBR.MouseDown += StartDrag;
			borderB.MouseDown += StartDrag;
			borderBL.MouseDown += StartDrag;
			borderL.MouseDown += StartDrag;
			borderM.MouseDown += StartDrag;

			borderTL.MouseUp += EndDrag;
			borderT.MouseUp += EndDrag;
			borderTR.MouseUp += EndDrag;
			borderR.MouseUp += EndDrag;
			borderBR.MouseUp += EndDrag;
			borderB.MouseUp += EndDrag;
			borderBL.MouseUp += EndDrag;
			borderL.MouseUp += EndDrag;
			borderM.MouseUp += EndDrag;

			Controls.Add(borderTL);
			Controls.Add(borderT);
			Controls.Add(borderTR);
			Controls.Add(borderR);
			Controls.Add(borderBR);
			Controls.Add(borderB);
			Controls.Add(borderBL);
			Controls.Add(borderL);
			Controls.Add(borderM);
		}

		/// <summary>
		/// Only changes cursors and the flag; StartDrag is what refuses to begin a drag while
		/// locked.
		/// </summary>
		void SetLocked(bool locked)
		{
			moveLocked = locked;
			if (locked)
			{
				borderTL.Cursor = Cursors.Default;
				borderT.Cursor = Cursors.Default;
				borderTR.Cursor = Cursors.Default;
				borderR.Cursor = Cursors.Default;
				borderBR.Cursor = Cursors.Default;
				borderB.Cursor = Cursors.Default;
				borderBL.Cursor = Cursors.Default;
				borderL.Cursor = Cursors.Default;
				borderM.Cursor = Cursors.Default;
			}
			else
			{
				borderTL.Cursor = Cursors.SizeNWSE;
				borderT.Cursor = Cursors.SizeNS;
				borderTR.Cursor = Cursors.SizeNESW;
				borderR.Cursor = Cursors.SizeWE;
				borderBR.Cursor = Cursors.SizeNWSE;
				borderB.Cursor = Cursors.SizeNS;
				borderBL.Cursor = Cursors.SizeNESW;
				borderL.Cursor = Cursors.SizeWE;
				borderM.Cursor = Cursors.SizeAll;
			}
		}


		void DrawBorders()
		{
			// The frame grows with the form. For example, 250x125 gives 10 + 12 = 22 px corners,
			// edges fill the space between them, and borderM covers the centre.
			int borderWidth = 10 + Math.Min(Width, Height) / 10;

			int w = ClientSize.Width;
			int h = ClientSize.Height;
			borderTL.SetBounds(0, 0, borderWidth, borderWidth);
			borderT.SetBounds(borderWidth, 0, w - 2 * borderWidth, borderWidth);
			borderTR.SetBounds(w - borderWidth, 0, borderWidth, borderWidth);
			borderR.SetBounds(w - borderWidth, borderWidth, borderWidth, h - 2 * borderWidth);
			borderBR.SetBounds(w - borderWidth, h - borderWidth, borderWidth, borderWidth);
			borderB.SetBounds(borderWidth, h - borderWidth, w - 2 * borderWidth, borderWidth);
			borderBL.SetBounds(0, h - borderWidth, borderWidth, borderWidth);
			borderL.SetBounds(0, borderWidth, borderWidth, h - 2 * borderWidth);
			borderM.SetBounds(borderWidth, borderWidth, w - 2 * borderWidth, h - 2 * borderWidth);
		}

		void StartCursorTimer()
		{
			hoverTimer = new Timer();
			hoverTimer.Interval = ticktime;

			hoverTimer.Tick += CursorTimer_Tick;

			hoverTimer.Start();
		}

		void CursorTimer_Tick(object sender, EventArgs e)
		{
			// Any movement, or the first tick, restarts the hover clock at the current time.
			if (lastCursorPos != Cursor.Position || notMovedSince == 0)
			{
				notMovedSince = Lib.Time();
				lastCursorPos = Cursor.Position;
			}
			else if (Lib.Time() - notMovedSince > hovertime)
			{
				// Hovering opens the menu only over the form and only in click-through mode, where
				// clicks pass through the transparency-keyed area.
				if (Bounds.Contains(Cursor.Position) && TransparencyKey == BackColor)
				{
					ShowContextMenu();
				}
			}

			FixOpacity();
		}

		void gmh_TheMouseMoved()
		{
			if (dragging == ResizeModes.None)
			{
				return;
			}
			var bounds = dragWindowStart;

			bool left = dragging.HasFlag(ResizeModes.Left);
			bool right = dragging.HasFlag(ResizeModes.Right);
			bool top = dragging.HasFlag(ResizeModes.Top);
			bool bottom = dragging.HasFlag(ResizeModes.Bottom);

			// A corner has exactly one horizontal and one vertical flag. A mode with all four
			// flags moves the window instead of resizing it.
			bool corner = ((left ^ right) && (top ^ bottom));

			int diffx = Cursor.Position.X - dragStart.X;
			int diffy = Cursor.Position.Y - dragStart.Y;

			if (left && right && top && bottom)
			{
				bounds.X += diffx;
				bounds.Y += diffy;
			}
			else
			{
				// Every resize keeps the aspect ratio by scaling both sides by one factor. For
				// example, dragging the right edge of a 200x100 form by +50 gives wscale 1.25, so
				// the form becomes 250x125.
				double wscale = 1.0;
				double hscale = 1.0;

				if (left) wscale = (bounds.Width - diffx) / (double)bounds.Width;
				if (right) wscale = (bounds.Width + diffx) / (double)bounds.Width;
				if (top) hscale = (bounds.Height - diffy) / (double)bounds.Height;
				if (bottom) hscale = (bounds.Height + diffy) / (double)bounds.Height;

				double scale = 1.0;

				if (corner)
				{
					// At a corner, the smaller of the two scales wins, so the form never outgrows
					// the cursor on either axis.
					scale = Math.Min(wscale, hscale);
				}
				else if (left || right)
				{
					scale = wscale;
				}
				else if (top || bottom)
				{
					scale = hscale;
				}

				// The lower bound is max(50/width, 50/height), so both sides stay at least 50 px.
				// For 200x100 the floor is 0.5.
				scale = Math.Max(scale, Math.Max(50.0 / bounds.Width, 50.0 / bounds.Height));

				int wadd = (int)(scale * bounds.Width - bounds.Width);
				int hadd = (int)(scale * bounds.Height - bounds.Height);

				bounds.Width += wadd;
				bounds.Height += hadd;

				// Growth from the left or top edge shifts the origin, so the opposite edge stays
				// fixed.
				if (left) bounds.X -= wadd;
				if (top) bounds.Y -= hadd;

				if (!corner)
				{
					// For a single-edge drag, the perpendicular axis grows around its centre. In
					// the 200x100 example, hadd is 25, so Y moves up by 12.
					if (!left && !right) bounds.X -= wadd / 2;
					if (!top && !bottom) bounds.Y -= hadd / 2;
				}
			}

			Bounds = bounds;
			UpdateThumbOutput();
		}

		void StartDrag(object sender, MouseEventArgs e)
		{
			var control = ((Control)sender);
			var dragControl = control.Tag;

			if (!(dragControl is ResizeModes))
			{
				return;
			}
			// When locked, dragStart is still recorded, so EndDrag can still tell a click from a
			// drag.
			if (!moveLocked) dragging = (ResizeModes)dragControl;

			dragStart = Cursor.Position;
			dragWindowStart = Bounds;
		}

		void EndDrag(object sender, MouseEventArgs e)
		{
			dragging = ResizeModes.None;

			// An unmoved cursor counts as a click. A right click opens the menu, and a left click
			// raises the target window without changing its size or position.
			if (Cursor.Position == dragStart)
			{
				if (e.Button == MouseButtons.Right)
				{
					ShowContextMenu();
				}
				if (e.Button == MouseButtons.Left)
				{
					WinApiPlug.SetWindowPos(targetWindow, WinApiPlug.HWND.TOP, 0, 0, 0, 0, WinApiPlug.SWP.NOSIZE | WinApiPlug.SWP.NOMOVE);
				}
			}
		}

		BorderType GetBorder()
		{
			if (FormBorderStyle == FormBorderStyle.Sizable)
			{
				return BorderType.Normal;
			}
			return BorderType.None;
		}

		void SetNisWrapper(bool active)
		{
			var nis = NisWrapper.GetEmbed(Handle);
			// Does nothing if the embed is already in the requested state. Embedding first unpins
			// the form and removes the frame.
			if (active && nis != null) return;
			if (!active && nis == null) return;

			if (active)
			{
				PinToWindow(false);
				SetBorder(BorderType.None); 
				NisWrapper.Create(Handle);
			}
			else
			{
				// The close is posted through the embed's BeginInvoke instead of running inside
				// the current call.
				nis.BeginInvoke(new Action(nis.Close));
			}
		}

		void SetBorder(BorderType border)
		{
			// Any change of border first closes an existing embed.
			var nis = NisWrapper.GetEmbed(Handle);
			if (nis != null)
			{
				nis.BeginInvoke(new Action(nis.Close));
			}

			var prevBorder = FormBorderStyle == FormBorderStyle.Sizable;

			if (border == BorderType.Normal)
			{
				var clientRect = ClientRectangle;
				FormBorderStyle = FormBorderStyle.Sizable;
				if (!prevBorder)
				{
					Size = clientRect.Size;
					Location.Offset(clientRect.Location);
				}
			}
			if (border == BorderType.None)
			{
				// Removing the frame keeps the outer bounds on screen: the new client area takes
				// the old window size and position.
				var bounds = Bounds;
				FormBorderStyle = FormBorderStyle.None;
				if (prevBorder)
				{
					ClientSize = bounds.Size;
					Location = bounds.Location;
				}
			}
		}


		void SetSizeable(bool newBorder)
		{
			var prevBorder = FormBorderStyle == FormBorderStyle.Sizable;
			if (newBorder)
			{
				var clientRect = ClientRectangle;
				FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
				if (!prevBorder)
				{
					Size = clientRect.Size;
					Location.Offset(clientRect.Location);
				}
			}
			else
			{
				var bounds = Bounds;
				FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				if (prevBorder)
				{
					ClientSize = bounds.Size;
					Location = bounds.Location;
				}
			}
		}

		void FixOpacity()
		{
			double newOpacity;

			// Click-through is detected by the transparency key equal to the back colour, which is
			// what SetClickThrough sets.
			if (BackColor == TransparencyKey) //in clicktrough
			{
				var p = Cursor.Position;
				// Distance from the cursor to the nearest point of the form. Inside the form both
				// parts are 0, and the sign is irrelevant because they are squared.
				int distanceX = p.X < Left ? Left - p.X : (p.X > Right ? Right - p.X : 0);
				int distanceY = p.Y < Top ? Top - p.Y : (p.Y > Bottom ? Bottom - p.Y : 0);

				var distance = Math.Sqrt(distanceX * distanceX + distanceY * distanceY);

				// The form fades as the cursor approaches. With targetOpacity 1, a cursor 100 px
				// away gives 0.5, one inside gives the floor of 0.1, and one 200 px or more away
				// gives the cap of 0.95.
				newOpacity = Lib.Clip(0.1, 0.95, targetOpacity * Lib.Clip(0.0, 1.0, distance / 200.0));
			}
			else
			{
				newOpacity = targetOpacity;
			}

			Opacity = newOpacity;
		}

		public void SetTargetOpacity(double v)
		{
			targetOpacity = v;
			FixOpacity();
			var nis = NisWrapper.GetEmbed(Handle);
			if (nis != null) nis.SetStartWS(false);
		}


		public void SetClickThrough(bool newval)
		{
			var nis = NisWrapper.GetEmbed(Handle);
			if (newval)
			{
				TransparencyKey = BackColor;
			}
			else
			{
				TransparencyKey = Color.Empty;
			}
			if (nis != null) nis.SetStartWS(false);
			// Other code checks TransparencyKey against BackColor rather than this flag.
			clickThrough = newval;
		}


		void ShowContextMenu()
		{
			// Only one menu at a time; the hover timer would otherwise reopen it on every tick.
			if (currentContextMenu != null) return;

			currentContextMenu = new ContextMenuStrip();
			// Handlers capture the embed state from when the menu opened.
			var nis = NisWrapper.GetEmbed(Handle);

			var menu = currentContextMenu;

			#region embed

			menu.Items.Add(new ToolStripMenuItem("Embed in alt1", null, (s2, e2) =>
			{
				SetNisWrapper(nis == null);
			})
			{
				Checked = (nis != null)
			});

			#endregion

			#region pin to rs

			if (nis != null)
			{
				// Pinning to rs is offered only while embedded, and it acts on the embed.
				menu.Items.Add(new ToolStripMenuItem("Pin to rs", null, (s2, e2) =>
				{
					SetPinToRs(nis.pinLink == null, nis);
				})
				{
					Checked = (nis != null && nis.pinLink != null)
				});
			}

			#endregion

			#region lock position

			menu.Items.Add(new ToolStripMenuItem("Lock position", null, (s2, e2) =>
			{
				SetLocked(!moveLocked);
			})
			{
				Checked = moveLocked
			});

			menu.Items.Add(new ToolStripSeparator());

			#endregion

			#region clickthrough

			var clickThroughOpt = new ToolStripMenuItem("Click through");
			clickThroughOpt.Checked = TransparencyKey == BackColor;
			clickThroughOpt.Click += (s2, e2) =>
			{
				SetClickThrough(!clickThroughOpt.Checked);
			};
			menu.Items.Add(clickThroughOpt);

			#endregion

			#region opacity

			var opacity = new ToolStripMenuItem("Opacity (" + (Math.Round(Opacity * 100.0)) + "%)");

			opacity.DropDownItems.Add(new ToolStripMenuItem("25%", null, (s2, e2) =>
			{
				SetTargetOpacity(0.25);
			})
			{
				Checked = targetOpacity == 0.25
			});

			opacity.DropDownItems.Add(new ToolStripMenuItem("50%", null, (s2, e2) =>
			{
				SetTargetOpacity(0.5);
			})
			{
				Checked = targetOpacity == 0.5
			});

			opacity.DropDownItems.Add(new ToolStripMenuItem("75%", null, (s2, e2) =>
			{
				SetTargetOpacity(0.75);
			})
			{
				Checked = targetOpacity == 0.75
			});

			opacity.DropDownItems.Add(new ToolStripMenuItem("100%", null, (s2, e2) =>
			{
				SetTargetOpacity(1.0);
			})
			{
				Checked = targetOpacity == 1.0
			});

			menu.Items.Add(opacity);

			#endregion

			#region pin to window

			var bind = new ToolStripMenuItem("Pin to window");
			// Pinning to another window is available only while not embedded. Each entry's Tag
			// holds the window handle that its click handler reads back.
			bind.Enabled = nis == null;
			if (nis == null)
			{
				var wl = WinApiPlug.ListWindows();
				bind.DropDownItems.Add(new ToolStripMenuItem("None - topmost", null, (s2, e2) =>
				{
					PinToWindow(false);
				})
				{
					Checked = pinLink == null
				});

				bind.DropDownItems.Add(new ToolStripSeparator());

				foreach (var w in wl)
				{
					if (w.hwnd == Handle) continue;


					bind.DropDownItems.Add(new ToolStripMenuItem(Lib.TrimString(w.title, 30), null, (s2, e2) =>
					{
						PinToWindow((IntPtr)((ToolStripItem)s2).Tag);
					})
					{
						Tag = w.hwnd,
						Checked = pinLink != null && pinLink.parentHwnd == w.hwnd
					});
				}
			}
			menu.Items.Add(bind);

			#endregion

			#region refocus

			var refocus = new ToolStripMenuItem("Select area to clone");
			// The target is raised and given 200 ms to come to the front before the area selector
			// starts, so the target can be seen while selecting.
			refocus.Click += async (sender, e) =>
			{
				WinApiPlug.SetWindowPos(targetWindow, WinApiPlug.HWND.TOP, 0, 0, 0, 0, WinApiPlug.SWP.NOSIZE | WinApiPlug.SWP.NOMOVE);
				await System.Threading.Tasks.Task.Delay(200);
				AreaSelector.Start(SetRect, "");
			};
			menu.Items.Add(refocus);

			#endregion

			menu.Items.Add(new ToolStripSeparator());
			menu.Items.Add(new ToolStripMenuItem("Close", null, (s2, e2) =>
			{
				Close();
			}));

			menu.Closed += (s2, e2) =>
			{
				currentContextMenu = null;
				// The hover wait starts again, so the menu does not reopen at once.
				notMovedSince = Lib.Time();
				// Disposal is posted instead of run directly because this runs inside the menu's
				// own Closed event.
				BeginInvoke(new Action(menu.Dispose));
			};

			WinApiPlug.SetForegroundWindow(menu.Handle);
			menu.Show(Cursor.Position);
		}

		void ThumbWrapper_Resize(object sender, EventArgs e)
		{
			DrawBorders();
			// Each size change refits the thumbnail source to the new client aspect.
			UpdateThumbOutput();
			if (pinLink != null)
			{
				pinLink.SaveCurrentPosition();
			}
		}

		void ThumbWrapper_FormClosing(object sender, FormClosingEventArgs e)
		{
			hoverTimer.Dispose();
			// Unregisters the DWM thumbnail before the window goes away.
			ClearThumb();
		}


		public void SetPinToRs(bool pin, NisWrapper embed)
		{
			if (pin)
			{
				embed.PinToRs();
			}
			else
			{
				if (embed.pinLink != null)
				{
					WindowTracker.UnpinWindow(embed.pinLink);
					embed.pinLink = null;
				}
			}
		}

		public void UpdateThumbOutput()
		{
			if (thumb == IntPtr.Zero) return;
			if (!WinApiPlug.IsWindow(targetWindow)) return;

			// The destination is 2 px larger than the client area and starts at -1, overhanging by
			// one pixel on each side.
			var targetSize = new Size(ClientSize.Width + 2, ClientSize.Height + 2); //client size of preview
			// The scale is the source-to-destination ratio on the larger axis. Between 0.75 and
			// 1.25 it snaps to 1 for a pixel-for-pixel copy centred on the selection.
			var scale = Math.Max(thumbBounds.Width / (double)targetSize.Width, thumbBounds.Height / (double)targetSize.Height);
			if (scale > 0.75 && scale < 1.25) scale = 1;

			// The source grows to the destination's aspect, and the padding is split evenly. For
			// example, thumbBounds (100,50,200,100) and client 250x125 give target 252x127, scale
			// 0.794 snapped to 1, extra (52,27), and start (74,37).
			var extra = new Size((int)(targetSize.Width * scale - thumbBounds.Width), (int)(targetSize.Height * scale - thumbBounds.Height));
			var start = new Point(thumbBounds.X - extra.Width / 2, thumbBounds.Y - extra.Height / 2);
			Size size;
			if (scale == 1.0)
			{
				size = new Size(start.X + targetSize.Width, start.Y + targetSize.Height);
			}
			else
			{
				size = new Size(thumbBounds.Right + extra.Width / 2, thumbBounds.Bottom + extra.Height / 2);
			}

			thumbProps.rcSource = new WinApiPlug.RECT(start.X - 1, start.Y - 1, size.Width, size.Height);
			thumbProps.rcDestination = new WinApiPlug.RECT(-1, -1, targetSize.Width, targetSize.Height);

			WinApiPlug.DwmUpdateThumbnailProperties(thumb, ref thumbProps);
		}

		public void SetRect(Rectangle bounds)
		{
			SetRect(bounds, true);
		}

		public void SetRect(Rectangle bounds, bool absolute)
		{
			if (absolute)
			{
				var windowrect = WinApiPlug.GetWindowRect(targetWindow);
				// Screen coordinates become relative to the target window's rectangle, which is
				// the frame the thumbnail source uses.
				bounds.Offset(-windowrect.X, -windowrect.Y);
			}
			thumbBounds = bounds;

			// The thumbnail is registered once and reused when a new area is selected.
			if (thumb == IntPtr.Zero)
			{
				WinApiPlug.DwmRegisterThumbnail(Handle, targetWindow, out thumb);
			}

			// If registration fails, the method returns early and the form is never shown.
			if (thumb == IntPtr.Zero)
			{
				Console.WriteLine("failed to register thumbnail");
				return;
			}

			thumbProps.dwFlags = WinApiPlug.DWM_TNP.ALL;
			thumbProps.fVisible = true;
			thumbProps.opacity = 255;
			thumbProps.fSourceClientAreaOnly = false;

			thumbProps.rcSource = new WinApiPlug.RECT(thumbBounds);
			thumbProps.rcDestination = new WinApiPlug.RECT(0, 0, ClientSize.Width, ClientSize.Height);

			WinApiPlug.DwmUpdateThumbnailProperties(thumb, ref thumbProps);

			// The longer side is set to 250 px while the area's aspect is kept. For example, a
			// 400x100 area gives 250x62, and the Resize that follows refits the thumbnail.
			var scale = thumbBounds.Width / (double)thumbBounds.Height;
			if (scale > 1)
			{
				ClientSize = new Size(250, (int)(250 / scale));
			}
			else
			{
				ClientSize = new Size((int)(250 * scale), 250);
			}

			Show();
		}


		public void ClearThumb()
		{
			WinApiPlug.DwmUnregisterThumbnail(thumb);
			thumb = IntPtr.Zero;
		}

		public void PinToWindow(bool pin)
		{
			// Only false does anything: it unpins and returns the form to topmost.
			if (!pin)
			{
				PinToWindow(WinApiPlug.HWND.TOPMOST);
			}
		}

		public void PinToWindow(IntPtr hwnd)
		{
			if (hwnd == WinApiPlug.HWND.TOPMOST)
			{
				WindowTracker.UnpinWindow(pinLink);
				pinLink = null;
				TopMost = true;
			}
			// If PinWindow returns null, pinLink stays null and no docking is set up. Otherwise
			// the current position is saved and applied through OnMove.
			pinLink = WindowTracker.PinWindow(Handle, hwnd, true, true, false);
			if (pinLink == null) return;
			pinLink.dock = new DockedRegion();
			pinLink.SaveCurrentPosition();
			pinLink.OnMove();
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // ThumbWrapper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::Velrorel.Alt1.Properties.Resources.icon;
            this.Name = "ThumbWrapper";
            this.ShowInTaskbar = false;
            this.Text = "ThumbWrapper";
            this.ResumeLayout(false);

        }

		#endregion

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Nine panels tiling the client area, laid out by DrawBorders and used as drag handles.
		/// </summary>
		private Panel borderTL;
		private Panel borderT;
		private Panel borderTR;
		private Panel borderR;
		private Panel borderBR;
		private Panel borderB;
		private Panel borderBL;
		private Panel borderL;
		private Panel borderM;
	}
}
