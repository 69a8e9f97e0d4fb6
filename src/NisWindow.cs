/*
 * A borderless, topmost tool window form whose frame, title bar and exit, minimize and settings
 * buttons are drawn from a skin, with its own move, resize and edge snapping logic. A mouse press
 * on a border or drag panel calls MoveStart, which records the start bounds and cursor and starts
 * a 10 ms timer. On each tick GlobalMouseMove rebuilds the bounds from the cursor, clamps the
 * minimum size and, if snapping is enabled, pushes edges onto visual edges found in a screen
 * capture. MoveStop ends the move once the left button is up. Pinning through WindowTracker
 * supplies a dock region and a scale, and cScale, which grows through ScaleControl, turns the
 * skin's pixel sizes into window sizes via sizeX and sizeY.
 */
using Velrorel.Alt1.BoundObject;
using Velrorel.Alt1.customControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    public class NisWindow : Form
    {
        /// <summary>
        /// Window that PinToRs pins this form to. When it is null, PinToRs falls back to
        /// RsInstance.Default, and _SetScale uses its windowScale only when no pin is active.
        /// </summary>
        public RsInstance linkedRs;
        /// <summary>
        /// True while the settings panel is open. It is flipped by buttonSettings_MouseClick and
        /// set by ShowSettings.
        /// </summary>
        public bool settingShown;
        /// <summary>
        /// When false, a left click on the settings button only raises SettingsClick and the panel
        /// never opens.
        /// </summary>
        public bool enableSettingsPanel = true;
        /// <summary>
        /// Set by SetVisibility. While it is true, SetRegion cuts the window down to the three
        /// buttons and the drag handle.
        /// </summary>
        public bool windowHidden;
        /// <summary>
        /// Saved placement. PinToRs hands it to the tracker, or takes it from the tracker, and
        /// ApplyDockRegion turns it into Bounds.
        /// </summary>
        public DockedRegion dockRegion;
        /// <summary>
        /// Null when the form is not pinned. The PinStop handler also resets it to null.
        /// </summary>
        public WindowTracker pinLink;
        public NisWindowLayout nisLayout;

        public Skin currentSkin = null;
        /// <summary>
        /// Screen capture taken on the first snapping tick of a drag and disposed by MoveStop.
        /// snapBuffer holds its raw bytes for SnapGetPixel, snapBitmapBounds is its screen
        /// rectangle, and snapBitmapGap is the part where the capture shows this window rather than
        /// what lies behind it.
        /// </summary>
        private Bitmap snapBitmap = null;
        private ImageBuffer snapBuffer;
        private Rectangle snapBitmapBounds;
        private Rectangle snapBitmapGap;
        /// <summary>
        /// Polls the cursor during a move. GlobalMouseMove reads the global cursor position, so the
        /// drag keeps following the pointer after it leaves the small border panels.
        /// </summary>
        private Timer dragtimer;

        public static SizeF designDpi = new SizeF(96, 96);
        /// <summary>
        /// windowsDpi is updated from WM_DPICHANGED. cScale is the scale applied to the controls so
        /// far, and targetScale is the scale _SetScale last wanted.
        /// </summary>
        public SizeF windowsDpi = new SizeF(96, 96);
        public SizeF cScale = new SizeF(1.0f, 1.0f);
        public SizeF targetScale = new SizeF(1.0f, 1.0f);

        #region delayedDraw
        /// <summary>
        /// Raised before the built-in handling and for every mouse button. For example, ExitClick
        /// fires even on a right click, which does not close the form.
        /// </summary>
        public event Action<object, MouseEventArgs> SettingsClick;
        public event Action<object, MouseEventArgs> MinimizeClick;
        public event Action<object, MouseEventArgs> ExitClick;
        /// <summary>
        /// Lets subscribers fill a fresh ContextMenuStrip when the drag handle or title is
        /// right-clicked.
        /// </summary>
        public event Action<object, MouseEventArgs, ContextMenuStrip> BuildDragContext;
        #endregion
        /// <summary>
        /// Images keyed by bind id. lastBoundCapture reads and writes the entry at lastcaptbindid.
        /// </summary>
        public Dictionary<int, BoundImage> boundBitmaps = new Dictionary<int, BoundImage>();
        public int lastcaptbindid = 1;
		public int lastRightclickBindid = -1;
		/// <summary>
		/// When nonzero, PinToRs pins this handle instead of the form's own Handle, and PinStop
		/// restores topmost on it.
		/// </summary>
		public IntPtr overridePinHwnd = IntPtr.Zero;

        /// <summary>
        /// minWidth and minHeight are unscaled. GlobalMouseMove converts them through sizeX and
        /// sizeY, so 150 at a cScale of 1.5 becomes a 225 px limit.
        /// </summary>
        public int minWidth = 150;
        public int minHeight = 100;
        public int maxWidth = 10000;
        public int maxHeight = 10000;

        /// <summary>
        /// Returns null when no image is stored under lastcaptbindid. Assigning null removes the
        /// entry instead of storing null.
        /// </summary>
        public BoundImage lastBoundCapture
        {
            get
            {
                if (!boundBitmaps.ContainsKey(lastcaptbindid)) return null;
                return boundBitmaps[lastcaptbindid];
            }
            set
            {
                if (value == null)
                {
                    boundBitmaps.Remove(lastcaptbindid);
                }
                else
                {
                    boundBitmaps[lastcaptbindid] = value;
                }
            }
        }
        /// <summary>
        /// Rectangle that SetRegion cuts out of the window shape. Empty means nothing is cut out.
        /// </summary>
        public Rectangle transRect = Rectangle.Empty;
        /// <summary>
        /// Lets GlobalMouseMove skip ticks in which the cursor did not move.
        /// </summary>
        private Point lastMousePos = Point.Empty;

        /// <summary>
        /// The early return at design time leaves a designer-created instance without registration
        /// with Program.context and without any handlers. InitializeComponent still runs first, so
        /// the controls exist either way.
        /// </summary>
        public NisWindow(RsInstance linkedRs)
        {
            InitializeComponent();
            this.linkedRs = linkedRs;
            AutoScaleMode = AutoScaleMode.None;

            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            Program.context?.OpenNisWindow(this);

            Load += Niswindow_Load;

            // The region is built from Width and Height, so it has to be rebuilt after every
            // resize.
            Resize += (s, e) => SetRegion();

            FormClosing += CloseEvent;


            //help drag and resize
            borderTL.MouseDown += (sender, e) => { MoveStart(new moveTypes { top = true, left = true, }); };
            // Each edge or corner panel starts a resize whose flags name the edges that follow the
            // cursor. The drag handles set all four flags, which turns the resize into a plain
            // move.
            borderT.MouseDown += (sender, e) => { MoveStart(new moveTypes { top = true, }); };
            borderTR.MouseDown += (sender, e) => { MoveStart(new moveTypes { top = true, right = true, }); };
            borderR.MouseDown += (sender, e) => { MoveStart(new moveTypes { right = true, }); };
            borderBR.MouseDown += (sender, e) => { MoveStart(new moveTypes { bottom = true, right = true, }); };
            borderB.MouseDown += (sender, e) => { MoveStart(new moveTypes { bottom = true, }); };
            borderBL.MouseDown += (sender, e) => { MoveStart(new moveTypes { bottom = true, left = true, }); };
            borderL.MouseDown += (sender, e) => { MoveStart(new moveTypes { left = true, }); };
            borderDrag.MouseDown += borderDrag_MouseDown;

            titleBorderT.MouseDown += (sender, e) => { MoveStart(new moveTypes { top = true, }); };
            titleBorderTL.MouseDown += (sender, e) => { MoveStart(new moveTypes { top = true, left = true, }); };
            titleBorderTR.MouseDown += (sender, e) => { MoveStart(new moveTypes { top = true, right = true, }); };
            titleBorderDrag.MouseDown += borderDrag_MouseDown;
            windowTitle.MouseDown += borderDrag_MouseDown;

            // help snap
            move = null;
            // The timer is configured and started only in MoveStart, and its tick drives
            // GlobalMouseMove.
            dragtimer = new Timer();
            dragtimer.Tick += GlobalMouseMove;

            // The off-screen text box gets focus during a move, so the arrow keys can nudge the
            // window by one pixel.
            hiddenInput.KeyDown += HiddenInput_KeyDown;

            // Keeps the title label in step with the form's Text.
            TextChanged += (sender, e) =>
            {
                windowTitle.Text = Text;
            };


            //smooth button drags
            typeof(Panel).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, buttonExit, new object[] { true });
            typeof(Panel).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, buttonSettings, new object[] { true });
            typeof(Panel).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, buttonMinimize, new object[] { true });
        }
        /// <summary>
        /// Unregisters the form, unpins it from its tracker and disposes the drag timer when the
        /// form closes.
        /// </summary>
        public virtual void CloseEvent(object sender, FormClosingEventArgs e)
        {
            Program.context.CloseNisWindow(this);
            if (pinLink != null) WindowTracker.UnpinWindow(pinLink);

            dragtimer.Dispose();
        }

        private void HiddenInput_KeyDown(object sender, KeyEventArgs e)
        {
            // Cleared on every key, so typed characters never pile up in the hidden box.
            hiddenInput.Text = "";
            if (move != null)
            {
                int xd = 0;
                int yd = 0;
                if (e.KeyCode == Keys.Left) xd = -1;
                if (e.KeyCode == Keys.Right) xd = 1;
                if (e.KeyCode == Keys.Up) yd = -1;
                if (e.KeyCode == Keys.Down) yd = 1;
                if (xd != 0 || yd != 0)
                {
                    // Moving the left edge changes Width in the opposite direction, which keeps
                    // the right edge fixed. With the left edge on a -1 nudge, Left drops by 1 and
                    // Width grows by 1. When both left and right are set (a move), only Left
                    // changes and the size stays.
                    if (move.moveType.left)
                    {
                        Left += xd;
                        if (!move.moveType.right) Width -= xd;
                    }
                    else if (move.moveType.right)
                    {
                        Width += xd;
                    }

                    if (move.moveType.top)
                    {
                        Top += yd;
                        if (!move.moveType.bottom) Height -= yd;
                    }
                    else if (move.moveType.bottom)
                    {
                        Height += yd;
                    }
                    // Stores the nudged position with the tracker so the pin keeps it.
                    if (pinLink != null) pinLink.SaveCurrentPosition();
                }
            }
        }

        /// <summary>
        /// Normally the region is the whole window. When the window is hidden, only the exit,
        /// minimize, settings and drag handle rectangles remain. transRect is then removed from
        /// whatever is left.
        /// </summary>
        public void SetRegion()
        {
            Rectangle b = new Rectangle(0, 0, Width, Height);

            Region r = new Region(b);

            if (!transRect.IsEmpty || windowHidden)
            {
                if (windowHidden)
                {
                    r = new Region();
                    r.MakeEmpty();
                    r.Union(buttonExit.Bounds);
                    r.Union(buttonMinimize.Bounds);
                    r.Union(buttonSettings.Bounds);
                    r.Union(borderDrag.Bounds);
                }
                r.Exclude(transRect);

                using (Graphics g = CreateGraphics())
                {
                    // An empty result is replaced by a 1x1 region at the top-left corner.
                    if (r.IsEmpty(g))
                        r = new Region(new Rectangle(0, 0, 1, 1));
                }
            }

            // Region is assigned on the UI thread. Off that thread, the assignment is queued with
            // BeginInvoke and runs later.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() =>
                {
                    Region = r;
                }));
                return;
            }
            Region = r;

        }

        private void Niswindow_Load(object sender, EventArgs e)
        {
            DrawSettings();
        }

        /// <summary>
        /// Hook for subclasses; the base does nothing. It runs on Load and again from ShowSettings.
        /// </summary>
        public virtual void DrawSettings()
        {
        }

        /// <summary>
        /// Subclasses may override this; buttonSettings_MouseClick makes the panel visible
        /// according to settingShown after it returns.
        /// </summary>
        public virtual void ShowSettings()
        {
            DrawSettings();
            settingShown = true;
        }

        #region control events

        /// <summary>
        /// Hover handlers swap the button image for the skin's hover or normal image. The minimize
        /// pair picks the restore images while the window is hidden.
        /// </summary>
        private void XButtonMouseEnter(object sender, EventArgs e)
        {
            Panel p = sender as Panel;
            if (p == null) return;
            p.BackgroundImage = currentSkin.imgs["exitHover"];
        }

        private void XButtonMouseLeave(object sender, EventArgs e)
        {
            Panel p = sender as Panel;
            if (p == null) return;
            p.BackgroundImage = currentSkin.imgs["exit"];
        }

        private void CogButtonMouseEnter(object sender, EventArgs e)
        {
            Panel p = sender as Panel;
            if (p == null) return;
            p.BackgroundImage = currentSkin.imgs["settingsHover"];
        }

        private void CogButtonMouseLeave(object sender, EventArgs e)
        {
            Panel p = sender as Panel;
            if (p == null) return;
            p.BackgroundImage = currentSkin.imgs["settings"];
        }


        private void buttonMinimizeMouseEnter(object sender, EventArgs e)
        {
            Panel p = sender as Panel;
            if (p == null) return;
            p.BackgroundImage = windowHidden ? currentSkin.imgs["restoreHover"] : currentSkin.imgs["minimizeHover"];
        }

        private void buttonMinimizeMouseLeave(object sender, EventArgs e)
        {
            Panel p = sender as Panel;
            if (p == null) return;
            p.BackgroundImage = windowHidden ? currentSkin.imgs["restore"] : currentSkin.imgs["minimize"];
        }


        /// <summary>
        /// A right click builds a new menu through BuildDragContext and disposes the previous one.
        /// The new menu is assigned to the control rather than shown here. Any other button starts
        /// a move with all four edges.
        /// </summary>
        private void borderDrag_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Control c = sender as Control;

                ContextMenuStrip cms = new ContextMenuStrip();

                BuildDragContext?.Invoke(sender, e, cms);

                c.ContextMenuStrip?.Dispose();
                c.ContextMenuStrip = cms;
            }
            else
            {
                MoveStart(new moveTypes { top = true, right = true, bottom = true, left = true });
            }
        }

        private void buttonExit_MouseClick(object sender, MouseEventArgs e)
        {
            ExitClick?.Invoke(sender, e);
            // Only a left click closes the form, after ExitClick has already run.
            if (e.Button == MouseButtons.Left) Close();
        }

        private void buttonSettings_MouseClick(object sender, MouseEventArgs e)
        {
            SettingsClick?.Invoke(sender, e);

            // Left clicks toggle the panel. Opening goes through ShowSettings, and the panel's
            // visibility then follows settingShown.
            if (e.Button == MouseButtons.Left && enableSettingsPanel)
            {
                if (settingShown)
                {
                    settingsPanel.Visible = false;
                    settingShown = false;
                }
                else
                {
                    ShowSettings();
                    settingsPanel.Visible = settingShown;
                }
            }
        }

        /// <summary>
        /// Hides or restores the window. A right-click hide is temporary: a 100 ms timer calls
        /// RestoreIfOutside with the bounds from before hiding, and stops once the window is shown
        /// again. MinimizeClick is raised after the state has changed.
        /// </summary>
        private void buttonMinimize_MouseClick(object sender, MouseEventArgs e)
        {
            if (!windowHidden)
            {
                if (e.Button == MouseButtons.Right)
                {
                    var t = new Timer();
                    Rectangle beforeHideBounds = Bounds;
                    t.Interval = 100;
                    t.Tick += (a, b) =>
                    {
                        if (RestoreIfOutside(beforeHideBounds))
                        {
                            t.Stop();
                            t.Dispose();
                        }
                    };
                    t.Start();
                }
                SetVisibilityTS(false);
            }
            else
            {
                SetVisibilityTS(true);
            }


            MinimizeClick?.Invoke(sender, e);
        }

        /// <summary>
        /// Returns true to stop the polling timer, either because the window is already visible or
        /// because it restores it here. movedist adds the cursor's distance outside the bounds on
        /// each axis. Example: bounds x 100..300, cursor x 320 with y inside gives movedist 20,
        /// which restores only if 20 exceeds Constants.tempMinimizeDist.
        /// </summary>
        private bool RestoreIfOutside(Rectangle bounds)
        {
            if (!windowHidden) return true;
            Point p = Cursor.Position;
            int movedist = 0;

            if (p.X < bounds.Left) movedist += bounds.Left - p.X;
            if (p.X > bounds.Right) movedist += p.X - bounds.Right;
            if (p.Y < bounds.Top) movedist += bounds.Top - p.Y;
            if (p.Y > bounds.Bottom) movedist += p.Y - bounds.Bottom;

            if (movedist > Constants.tempMinimizeDist)
            {
                SetVisibilityTS(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Marshals SetVisibility onto the UI thread when called from another thread.
        /// </summary>
        public void SetVisibilityTS(bool visible)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() =>
                {
                    SetVisibility(visible);
                }));
                return;
            }
            SetVisibility(visible);
        }

        /// <summary>
        /// While hidden, the drag handle is forced visible so the small remaining region can still
        /// be dragged. On restore it is hidden again only in the WithTitle layout. The cursor is
        /// then converted to window coordinates so the minimize image matches the new state and the
        /// hover.
        /// </summary>
        public virtual void SetVisibility(bool visible)
        {
            windowHidden = !visible;
            if (visible) BringToFront();
            if (visible && nisLayout == NisWindowLayout.WithTitle)
                borderDrag.Visible = false;
            if (!visible)
                borderDrag.Visible = true;
            SetRegion();

            Point p = Cursor.Position;
            p.Offset(-Left, -Top);
            if (buttonMinimize.Bounds.Contains(p)) buttonMinimizeMouseEnter(buttonMinimize, null);
            else buttonMinimizeMouseLeave(buttonMinimize, null);
        }

        #endregion

        #region dock/link

        /// <summary>
        /// Pins the form to linkedRs, or to the default instance when linkedRs is null. With no
        /// instance at all it unpins and returns.
        /// </summary>
        public virtual void PinToRs()
        {
            IntPtr pinHandle = (overridePinHwnd == IntPtr.Zero) ? Handle : overridePinHwnd;
            if (linkedRs == null)
            {
                linkedRs = RsInstance.Default;
            }

            if (linkedRs == null)
            {
                WindowTracker.UnpinWindow(pinLink);
                pinLink = null;
                return;
            }

            pinLink = WindowTracker.PinWindow(pinHandle, linkedRs.hwnd, true, true, false);

            if (pinLink == null) return;
            {

                // An existing dock region is pushed into the new tracker. Otherwise the tracker
                // records the current position and that becomes dockRegion.
                if (dockRegion != null)
                {
                    pinLink.dock = dockRegion;
                }
                else
                {
                    pinLink.SaveCurrentPosition();
                    dockRegion = pinLink.dock;
                }


                // When the tracker stops pinning, the window is set topmost again without moving
                // or resizing, and pinLink is cleared.
                pinLink.PinStop += () =>
                {
                    WinApiPlug.SetWindowPos(pinHandle, WinApiPlug.HWND.TOPMOST, 0, 0, 0, 0, WinApiPlug.SWP.NOMOVE | WinApiPlug.SWP.NOSIZE);
                    pinLink = null;
                };
                pinLink.scaleChanged += () =>
                {
                    SetScale(false);
                };
                SetScale(false);

            }
            
        }

        #endregion
        #region apply look
        public void SetLookTS(string skinid, NisWindowLayout layout)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() =>
                {
                    SetLook(skinid, layout);
                }));
                return;
            }
            SetLook(skinid, layout);
        }
        /// <summary>
        /// The skin is reloaded only when none is loaded yet or a different id is asked for. A null
        /// id with no skin loaded falls back to Config.current.skinId. An Invalid layout leaves the
        /// layout alone.
        /// </summary>
        public void SetLook(string skinid, NisWindowLayout layout)
        {
            if (currentSkin == null || (skinid != null && currentSkin.id != skinid))
                SetSkin(skinid ?? Config.current.skinId);
            if (layout != NisWindowLayout.Invalid)
                SetLayout(layout);
        }
        public void SetLayout(NisWindowLayout layout)
        {
            // Invalid keeps the stored layout but still reapplies its panel visibility.
            if (layout != NisWindowLayout.Invalid) nisLayout = layout;
            if (nisLayout == NisWindowLayout.Normal)
            {
                titleBar.Visible = false;
                headPanel.Visible = true;
                borderDrag.Visible = true;
            }
            if (nisLayout == NisWindowLayout.WithTitle)
            {
                titleBar.Visible = true;
                headPanel.Visible = false;
                borderDrag.Visible = false;
            }

        }

        /// <summary>
        /// A null skinid keeps currentSkin and only reapplies its sizes at the current cScale.
        /// Every size comes from the skin's pixel values through sizeX and sizeY.
        /// </summary>
        public virtual void SetSkin(string skinid)
        {
            if (skinid != null) currentSkin = SkinManager.GetSkin(skinid);
            
            Console.WriteLine("setskin window: " + cScale.ToString());
            
            SuspendLayout();


            headPanel.Height = sizeY(currentSkin.config.borderTop);
            borderT.BackgroundImage = currentSkin.imgs["borderT"];

            borderTL.Width = sizeX(currentSkin.config.borderLeft);
            borderTL.BackgroundImage = currentSkin.imgs["borderTL"];

            borderTR.Width = sizeX(currentSkin.config.borderRight);
            borderTR.BackgroundImage = currentSkin.imgs["borderTR"];

            borderL.Width = sizeX(currentSkin.config.borderLeft);
            borderL.BackgroundImage = currentSkin.imgs["borderL"];
            borderR.Width = sizeX(currentSkin.config.borderRight);
            borderR.BackgroundImage = currentSkin.imgs["borderR"];

            footPanel.Height = sizeY(currentSkin.config.borderBottom);
            borderB.BackgroundImage = currentSkin.imgs["borderB"];

            borderBL.Width = sizeX(currentSkin.config.borderLeft);
            borderBL.BackgroundImage = currentSkin.imgs["borderBL"];

            borderBR.Width = sizeX(currentSkin.config.borderRight);
            borderBR.BackgroundImage = currentSkin.imgs["borderBR"];

            settingsPanel.BackgroundImage = currentSkin.imgs["background"];

            settingBorderL.Width = sizeX(currentSkin.config.borderLeft);
            settingBorderL.BackgroundImage = currentSkin.imgs["borderL"];

            // Top is computed from the old Bottom before Height changes, which keeps the panel's
            // bottom edge where it was.
            settingBorderBL.Top = settingBorderBL.Bottom - sizeY(currentSkin.config.borderBottom);
            settingBorderBL.Height = sizeY(currentSkin.config.borderBottom);
            settingBorderBL.Width = sizeX(currentSkin.config.borderLeft);
            settingBorderBL.BackgroundImage = currentSkin.imgs["borderBL"];

            settingBorderB.Top = settingBorderB.Bottom - sizeY(currentSkin.imgs["borderB"].Height);
            settingBorderB.Height = sizeY(currentSkin.imgs["borderB"].Height);
            settingBorderB.BackgroundImage = currentSkin.imgs["borderB"];

            // The buttons are placed right to left from the form's width. With Width 500, cScale 1
            // and 12 px images, exit sits at 488, minimize at 476 and settings at 464. A 24 px
            // drag image then puts borderDrag at 440.
            int drawx = Width;
            drawx -= sizeX(currentSkin.imgs["exit"].Width);
            buttonExit.Left = drawx;
            buttonExit.Width = sizeX(currentSkin.imgs["exit"].Width);
            buttonExit.Height = sizeY(currentSkin.imgs["exit"].Height);
            buttonExit.BackgroundImage = currentSkin.imgs["exit"];

            drawx -= sizeX(currentSkin.imgs["minimize"].Width);
            buttonMinimize.Left = drawx;
            buttonMinimize.Width = sizeX(currentSkin.imgs["minimize"].Width);
            buttonMinimize.Height = sizeY(currentSkin.imgs["minimize"].Height);
            buttonMinimize.BackgroundImage = currentSkin.imgs["minimize"];

            drawx -= sizeX(currentSkin.imgs["settings"].Width);
            buttonSettings.Left = drawx;
            buttonSettings.Width = sizeX(currentSkin.imgs["settings"].Width);
            buttonSettings.Height = sizeY(currentSkin.imgs["settings"].Height);
            buttonSettings.BackgroundImage = currentSkin.imgs["settings"];

            drawx -= sizeX(currentSkin.imgs["borderDrag"].Width);
            borderDrag.Left = drawx;
            borderDrag.Width = sizeX(currentSkin.imgs["borderDrag"].Width);
            borderDrag.Height = sizeY(currentSkin.imgs["borderDrag"].Height);
            borderDrag.BackgroundImage = currentSkin.imgs["borderDrag"];

            titleBar.Height = sizeY(currentSkin.config.titleHeight);

            titleBorderTL.Width = sizeX(currentSkin.imgs["titleBorderTL"].Width);
            titleBorderTL.BackgroundImage = currentSkin.imgs["titleBorderTL"];

            titleBorderTR.Width = sizeX(currentSkin.imgs["titleBorderTR"].Width);
            titleBorderTR.BackgroundImage = currentSkin.imgs["titleBorderTR"];

            titleBorderDrag.BackgroundImage = currentSkin.imgs["titleBorderT"];

            titleBorderT.Height = sizeY(currentSkin.config.borderTop);

            windowTitle.ForeColor = Lib.ParseColString(currentSkin.config.titleColor);




            ResumeLayout();
        }


        #endregion

        protected override CreateParams CreateParams
        {
            get
            {
                var baseParams = base.CreateParams;

                // WS_EX_TOOLWINDOW applied
                // see http://msdn.microsoft.com/en-us/library/windows/desktop/ff700543(v=vs.85).aspx
                // and http://msdn.microsoft.com/en-us/library/windows/desktop/ms632600(v=vs.85).aspx
                baseParams.ExStyle |= 0x80;

                return baseParams;
            }
        }


        /// <summary>
        /// Multiplies each scaling factor into cScale, so cScale tracks the total scaling applied
        /// since creation. Example: cScale 1.0 scaled by 1.5 becomes 1.5.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            Console.WriteLine("scale changed: "+cScale.Width+"x"+ factor.Width+"=" + (factor.Width * cScale.Width));
            cScale = new SizeF(cScale.Width * factor.Width, cScale.Height * factor.Height);
            base.ScaleControl(factor, specified);
        }

        /// <summary>
        /// Rounds the scaled value, so 4 at a cScale of 1.25 becomes 5.
        /// </summary>
        public int sizeX(int size)
        {
            return (int)Math.Round(size * cScale.Width);
        }

        public int sizeY(int size)
        {
            return (int)Math.Round(size * cScale.Height);
        }

        /// <summary>
        /// Marshals _SetScale onto the UI thread when called from another thread.
        /// </summary>
        public void SetScale(bool forcedock)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() =>
                {
                    _SetScale(forcedock);
                }));
                return;
            }
            _SetScale(forcedock);
        }

        /// <summary>
        /// The target scale comes from the tracker when pinned, else from linkedRs.windowScale,
        /// else from windowsDpi over designDpi, for example 144/96 = 1.5. Scale is called with the
        /// target divided by the current scale, so a cScale of 1.0 and a target of 1.5 passes 1.5
        /// and ScaleControl then sets cScale to 1.5.
        /// </summary>
        private void _SetScale(bool forcedock)
        {
            targetScale = cScale;

            if (pinLink != null)
            {
                targetScale = pinLink.currentScale;
            }
            else if (linkedRs != null)
            {
                targetScale = linkedRs.windowScale;
            }
            else
            {
                targetScale = new SizeF(windowsDpi.Width / designDpi.Width,
                    windowsDpi.Height / designDpi.Height);
            }

            //remove floating point errors
            bool sizeChanged = Lib.compareSizeF(targetScale, cScale) > 0.1f;
            if (sizeChanged)
            {
                Output.Log("niswnd call scale");
                Scale(new SizeF(targetScale.Width / cScale.Width, targetScale.Height / cScale.Height));
            }
            // After a rescale, or when forced, the docked bounds are reapplied. With no dock
            // region, a forced call resets the form to 400x500 at (50, 50).
            if (sizeChanged || forcedock)
            {
                if (dockRegion != null) ApplyDockRegion();
                else if (forcedock)
                {
                    Bounds = new Rectangle(50, 50, 400, 500);

                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Both DPI words are read from wParam before rescaling. The method returns without
            // calling base.WndProc, so SetScale is the only handling this message gets.
            const int WM_DPICHANGED = 0x02E0;
            if (m.Msg == WM_DPICHANGED)
            {
                windowsDpi = new Size(m.WParam.ToInt32() >> 16 & 0xffff, m.WParam.ToInt32() & 0xffff);
                SetScale(false);
                return;
            }
            base.WndProc(ref m);
        }

        #region move and snap

        /// <summary>
        /// Flags for the edges that follow the cursor. All four set means the window moves without
        /// changing size.
        /// </summary>
        public struct moveTypes
        {
            public bool top;
            public bool left;
            public bool right;
            public bool bottom;
        }

        /// <summary>
        /// Ends the move once the left button is up. newh and neww hold the bottom and right edges,
        /// not the height and width. Example: a right-edge drag from Right 500 with the cursor 30
        /// px right of startloc gives neww 530.
        /// </summary>
        void GlobalMouseMove(object sender, EventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Left) == 0) MoveStop();

            if (move != null)
            {
                if (Cursor.Position == lastMousePos) return;
                lastMousePos = Cursor.Position;

                int newy = move.startRect.Top;
                int newx = move.startRect.Left;
                int newh = move.startRect.Bottom;
                int neww = move.startRect.Right;

                int t_offr = 0, t_offt = 0, t_offl = 0, t_offb = 0;

                //client move
                if (move.moveType.top) newy += Cursor.Position.Y - move.startloc.Y;
                if (move.moveType.left) newx += Cursor.Position.X - move.startloc.X;
                if (move.moveType.right) neww += Cursor.Position.X - move.startloc.X;
                if (move.moveType.bottom) newh += Cursor.Position.Y - move.startloc.Y;

                //block min size
                bool minw = true;
                // When the box is too small, the dragged edge is held back at the minimum.
                // Clearing minw or minh skips snapping on that axis for this tick.
                if (neww - newx < sizeX(minWidth))
                {
                    if (move.moveType.left) newx = neww - sizeX(minWidth);
                    else neww = newx + sizeX(minWidth);
                    minw = false;
                }

                bool minh = true;
                if (newh - newy < sizeY(minHeight))
                {
                    if (move.moveType.top) newy = newh - sizeY(minHeight);
                    else newh = newy + sizeY(minHeight);
                    minh = false;
                }



                if (Config.current.snapResize)
                {

                    // The display is captured once per drag. snapBitmapGap records where the
                    // window itself covered the capture.
                    if (snapBitmap == null)
                    {
                        snapBitmapBounds = ScreenReader.GetDisplayBounds();
                        snapBitmap = ScreenReader.GetDisplayRegion(snapBitmapBounds);
                        if (snapBitmap != null) snapBuffer = ScreenReader.BitmapToByteArray(snapBitmap);
                        snapBitmapGap = Bounds;

                        if (Config.current.debugDraw && linkedRs != null)
                        {
                            linkedRs.highlightOld.DrawNamedRect(snapBitmapGap, "Blind spot", Color.Blue);
                        }
                    }
                    if (snapBitmap != null)
                    {
                        // The arrays are ordered right, top, left, bottom to match
                        // SnapCheckDirection's dir 0 to 3. Offsets come back measured outward, so
                        // the left and top results are negated into screen coordinates.
                        bool[] snaps = { move.snapR, move.snapT, move.snapL, move.snapB };
                        int[] wndBounds = { Right, Top, Left, Bottom };
                        int[] movebounds = { neww, newy, newx, newh };
                        if (minw) t_offr = SnapCheckDirection(ref snaps, wndBounds, movebounds, 0);
                        if (minw) t_offl = -SnapCheckDirection(ref snaps, wndBounds, movebounds, 2);

                        if (minh) t_offt = -SnapCheckDirection(ref snaps, wndBounds, movebounds, 1);
                        if (minh) t_offb = SnapCheckDirection(ref snaps, wndBounds, movebounds, 3);
                        move.snapR = snaps[0];
                        move.snapT = snaps[1];
                        move.snapL = snaps[2];
                        move.snapB = snaps[3];
                    }

                    // For a move, one offset shifts both edges so the size stays the same, with
                    // left taking priority over right and top over bottom. For a resize, each edge
                    // takes its own offset.
                    if (move.moveType.left && move.moveType.right)
                    {
                        if (move.snapL)
                        {
                            newx += t_offl;
                            neww += t_offl;
                        }
                        else if (move.snapR)
                        {
                            neww += t_offr;
                            newx += t_offr;
                        }
                    }
                    else
                    {
                        newx += t_offl;
                        neww += t_offr;
                    }

                    if (move.moveType.top && move.moveType.bottom)
                    {
                        if (move.snapT)
                        {
                            newy += t_offt;
                            newh += t_offt;
                        }
                        else if (move.snapB)
                        {
                            newh += t_offb;
                            newy += t_offb;
                        }
                    }
                    else
                    {
                        newy += t_offt;
                        newh += t_offb;
                    }
                }

                // A move sets only Location, so rounding in the edge math cannot change the size.
                if (move.moveType.left && move.moveType.top && move.moveType.right && move.moveType.bottom)
                {
                    Location = new Point(newx, newy);
                }
                else
                {
                    Bounds = new Rectangle(newx, newy, neww - newx, newh - newy);
                }

                // Keeps the tracker's saved position in step with each drag tick.
                if (pinLink != null) pinLink.SaveCurrentPosition();
            }
        }

        /// <summary>
        /// State of one drag. The snap flags carry over between ticks so a snapped edge stays put
        /// until SnapCheckDirection releases it.
        /// </summary>
        public class MoveAction
        {
            public moveTypes moveType;
            public Point startloc;
            public Rectangle startRect;
            public bool snapT;
            public bool snapR;
            public bool snapB;
            public bool snapL;
        }
        public MoveAction move = null;

        /// <summary>
        /// Any running move is stopped first. Stretch panels switch to lazy drawing during the
        /// drag, and the hidden input takes focus for arrow-key nudges.
        /// </summary>
        public void MoveStart(moveTypes type)
        {
            if (move != null)
            {
                MoveStop();
            }

            move = new MoveAction();
            move.moveType = type;
            move.startRect = new Rectangle(Location, Size);
            move.startloc = new Point(Cursor.Position.X, Cursor.Position.Y);


            var s = Lib.FindChildControls<StrechPanel>(this);
            s.ForEach(q => q.lazyDraw = true);

            hiddenInput.Focus();

            dragtimer.Interval = 10;
            dragtimer.Start();
        }

        /// <summary>
        /// Disposes the capture so the next drag takes a fresh one, returns focus from the hidden
        /// box to the form, and has the stretch panels redraw.
        /// </summary>
        void MoveStop()
        {
            dragtimer.Stop();
            if (move != null)
            {
                move = null;
                if (snapBitmap != null) snapBitmap.Dispose();
                snapBitmap = null;
                snapBuffer = null;

                if (hiddenInput.Focused) Focus();

                var s = Lib.FindChildControls<StrechPanel>(this);
                s.ForEach(q =>
                {
                    q.lazyDraw = false;
                    q.Invalidate();
                });
            }
        }

        /// <summary>
        /// Returns 0 when the opposite edge is already snapped. An already snapped edge stays at
        /// the window's current edge while the proposed edge is inward of it by 0 to
        /// Constants.snaplimit px, and is released outside that range. Otherwise a search happens
        /// only when the proposed edge lies beyond the current one.
        /// </summary>
        public int SnapCheckDirection(ref bool[] snaps, int[] wndbounds, int[] movebounds, int dir)
        {
            if (snaps[(dir + 2) % 4]) return 0;

            int[] arr_xy_xy = (new int[][]
            {
                new[]{1/*x*/, 0/*y*/, 0/*cross x*/, 1/*cross y*/},
                new[]{0, 1, -1, 0},
                new[]{-1, 0, 0, -1},
                new[]{0, -1, 1, 0},
            })[dir];
            // Same table with the along-edge direction reversed, so the second scan starts at the
            // far end of the edge and walks back.
            int[] arr_xy_xy_inv = new[] { arr_xy_xy[0], arr_xy_xy[1] * -1, arr_xy_xy[2], arr_xy_xy[3] * -1 };

            int parallel_size = Math.Abs(movebounds[(dir + 1) % 4] - movebounds[(dir + 3) % 4]);

            // Distance from the proposed edge back to the current edge, measured inward. For the
            // right edge this is Right - neww, so Right 500 and neww 510 give -10.
            int offsetx = ((wndbounds[dir] - movebounds[dir]) * arr_xy_xy[0]) + ((wndbounds[dir] - movebounds[dir]) * arr_xy_xy[2]);

            if (snaps[dir])
            {
                if (offsetx < 0) snaps[dir] = false;
                else if (offsetx > Constants.snaplimit) snaps[dir] = false;
                else return offsetx;
            }
            if (offsetx >= 0) return 0;

            int arrsx = Math.Abs(arr_xy_xy[0]) * movebounds[dir] + Math.Abs(arr_xy_xy[1]) * movebounds[(dir + 1) % 4];
            int arrsy = Math.Abs(arr_xy_xy[2]) * movebounds[dir] + Math.Abs(arr_xy_xy[3]) * movebounds[(dir + 1) % 4];
            int arrex = arr_xy_xy[0] * Constants.snaplimit + arr_xy_xy[1] * Math.Abs(movebounds[(dir + 3) % 4] - movebounds[(dir + 1) % 4]);
            int arrey = arr_xy_xy[2] * Constants.snaplimit + arr_xy_xy[3] * Math.Abs(movebounds[(dir + 3) % 4] - movebounds[(dir + 1) % 4]);
            // The search area reaches snaplimit px outward from the edge along its full length.
            // For the right edge with neww 500, newy 100 and height 300, it is (500, 100,
            // snaplimit, 300). If it touches the area where the capture shows this window, that
            // area is recaptured first.
            Rectangle testmaxrect = new Rectangle(arrex > 0 ? arrsx : arrsx + arrex, arrey > 0 ? arrsy : arrsy + arrey, Math.Abs(arrex), Math.Abs(arrey));
            if (snapBitmapGap.IntersectsWith(testmaxrect)) FillSnapGap();


            SnapCheckResult res1 = SnapCheckPart(arr_xy_xy, arrsx, arrsy);
            SnapCheckResult res2 = SnapCheckPart(arr_xy_xy_inv, arrsx + (arr_xy_xy[1] * parallel_size), arrsy + (arr_xy_xy[3] * parallel_size));

            // When both ends find an edge, the nearer distance wins, and either hit marks the edge
            // as snapped.
            if (res1 != null && res2 != null)
            {
                snaps[dir] = true;
                return Math.Min(res1.dist, res2.dist);
            }
            else if (res1 != null)
            {
                snaps[dir] = true;
                return res1.dist;
            }
            else if (res2 != null)
            {
                snaps[dir] = true;
                return res2.dist;
            }
            return 0;
        }

        /// <summary>
        /// Steps outward one pixel at a time up to snaplimit. At each depth it sums colour
        /// differences along the edge (count) and across it (count2), each capped at 200. A depth
        /// is reported as an edge when count2 exceeds count by more than 3500. With no change along
        /// and full change across, that needs at least 18 samples.
        /// </summary>
        public SnapCheckResult SnapCheckPart(int[] trans, int orx, int ory)
        {
            int distlimit = 3500;

            for (int i = 0; i < Constants.snaplimit; i++)
            {
                int count = 0;
                int count2 = 0;

                for (int j = 0; j < Constants.snapTestLength; j++)
                {
                    Color m1 = SnapGetPixel(trans, orx, ory, i, j);
                    Color m2 = SnapGetPixel(trans, orx, ory, i, j + 1);
                    Color p1 = SnapGetPixel(trans, orx, ory, i + 1, j);
                    Color p2 = SnapGetPixel(trans, orx, ory, i + 2, j);

                    int invalidadd = 0;
                    int s1 = Math.Min(200, ScreenReader.Coldif(m1, m2));
                    int s2 = Math.Min(200, ScreenReader.Coldif(m1, p1));
                    // The first colour equals the BackColor given to the border panels in
                    // InitializeComponent. When both pixels match, 200 is added to the across
                    // score.
                    if (ScreenReader.Coldif(Color.FromArgb(43, 58, 67), p1) < 20 &&
                        ScreenReader.Coldif(Color.FromArgb(19, 34, 43), p2) < 20)
                    {
                        invalidadd += 200;
                    }

                    count += s1;
                    count2 += s2 + invalidadd;
                }
                if (count2 - count > distlimit)
                {
                    return new SnapCheckResult { dist = i + 1 };
                }
            }
            return null;
        }
        public class SnapCheckResult
        {
            public int dist;
        }

        /// <summary>
        /// Maps a step of dx outward and dy along the edge to buffer coordinates. The rounding term
        /// is 0 for a +1 step and -1 for a -1 step. This way the scan starts just outside the edge
        /// on each side: the exclusive Right is read as is, while the inclusive Left reads Left -
        /// 1.
        /// </summary>
        public Color SnapGetPixel(int[] trans, int orx, int ory, int dx, int dy)
        {
            int ttx = -snapBitmapBounds.X + orx + trans[0] * dx + trans[1] * dy;
            int tty = -snapBitmapBounds.Y + ory + trans[2] * dx + trans[3] * dy;
            ttx += (int)(0.5 * trans[0] + 0.5 * trans[1] + 1) - 1;
            tty += (int)(0.5 * trans[2] + 0.5 * trans[3] + 1) - 1;
            // Points outside the capture return a fixed colour instead of reading past the buffer.
            if (tty < 0 || ttx < 0) return Color.FromArgb(255, 0, 255);
            if (ttx >= snapBuffer.width || tty >= snapBuffer.height) return Color.FromArgb(255, 0, 255);

            int offset = ttx * snapBuffer.bpp + (tty * snapBuffer.stride);
            // The buffer is read as four bytes per pixel in blue, green, red, alpha order.
            return Color.FromArgb(snapBuffer.data[offset + 3], snapBuffer.data[offset + 2], snapBuffer.data[offset + 1], snapBuffer.data[offset + 0]);
        }

		/// <summary>
		/// Also updates the tracker's dock, so later tracking keeps the new region.
		/// </summary>
		public void SetDockRegion(DockedRegion dock)
		{
			dockRegion = dock;
			if (pinLink != null) pinLink.dock = dock;

            ApplyDockRegion();
		}

        public void ApplyDockRegion()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(_ApplyDockRegion));
                return;
            }
            _ApplyDockRegion();
        }
        /// <summary>
        /// Needs a non-null dockRegion. IntPtr.Zero is passed when there is no linked instance.
        /// </summary>
        public virtual void _ApplyDockRegion()
        {
            Bounds = dockRegion.GetBounds((linkedRs != null) ? linkedRs.hwnd : IntPtr.Zero, cScale);
        }



        //if we snapped, we must fill in the location that was previously hidden behind the window
        private void FillSnapGap()
        {
            // Recaptures the covered area and draws it into snapBitmap. Areas under 500x500 px
            // patch the byte buffer in place; larger ones rebuild it from the whole bitmap.
            if (snapBitmapGap.Height == 0 || snapBitmapGap.Width == 0) { return; }
            Bitmap area = ScreenReader.GetDisplayRegion(snapBitmapGap);
            if (area == null) return;

            Graphics g = Graphics.FromImage(snapBitmap);
            g.DrawImage(area, snapBitmapGap.X - snapBitmapBounds.X, snapBitmapGap.Y - snapBitmapBounds.Y);
            g.Dispose();

            if (Lib.Area(area.Size) < 500 * 500)
            {
                ImageBuffer areabuffer = ScreenReader.BitmapToByteArray(area);
                snapBuffer.DrawBuffer(areabuffer, snapBitmapGap.X - snapBitmapBounds.X, snapBitmapGap.Y - snapBitmapBounds.Y);
            }
            else
            {
                snapBuffer = ScreenReader.BitmapToByteArray(snapBitmap);
            }
            area.Dispose();


            // Whatever the window still covers is stale even after recapturing, so the gap shrinks
            // to its overlap with the current Bounds. With no overlap it becomes Empty.
            snapBitmapGap.Intersect(Bounds);
            if (snapBitmapGap.Height == 0 || snapBitmapGap.Width == 0)
            {
                snapBitmapGap = Rectangle.Empty;
                return;
            }

            if (Config.current.debugDraw && linkedRs != null)
            {
                linkedRs.highlightOld.DrawNamedRect(snapBitmapGap, "Blind spot", Color.Blue);
            }
        }

        #endregion


        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout in 96 DPI pixels; SetSkin and ScaleControl resize it later. hiddenInput
        /// is placed at (-100, -100) with zero width so it can hold focus unseen.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonSettings = new System.Windows.Forms.Panel();
            this.borderTL = new System.Windows.Forms.Panel();
            this.borderTR = new System.Windows.Forms.Panel();
            this.borderBR = new System.Windows.Forms.Panel();
            this.borderBL = new System.Windows.Forms.Panel();
            this.buttonExit = new System.Windows.Forms.Panel();
            this.borderDrag = new System.Windows.Forms.Panel();
            this.settingsPanel = new System.Windows.Forms.Panel();
            this.settingBorderBL = new System.Windows.Forms.Panel();
            this.settingBorderB = new Velrorel.Alt1.customControls.StrechPanel();
            this.settingBorderL = new Velrorel.Alt1.customControls.StrechPanel();
            this.buttonMinimize = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.headPanel = new System.Windows.Forms.Panel();
            this.borderT = new Velrorel.Alt1.customControls.StrechPanel();
            this.footPanel = new System.Windows.Forms.Panel();
            this.borderB = new Velrorel.Alt1.customControls.StrechPanel();
            this.hiddenInput = new System.Windows.Forms.TextBox();
            this.borderL = new Velrorel.Alt1.customControls.StrechPanel();
            this.borderR = new Velrorel.Alt1.customControls.StrechPanel();
            this.titleBar = new Velrorel.Alt1.customControls.StrechPanel();
            this.titleBorderDrag = new Velrorel.Alt1.customControls.StrechPanel();
            this.windowTitle = new System.Windows.Forms.Label();
            this.titleBorderT = new System.Windows.Forms.Panel();
            this.titleBorderTR = new System.Windows.Forms.Panel();
            this.titleBorderTL = new System.Windows.Forms.Panel();
            this.settingsPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.headPanel.SuspendLayout();
            this.footPanel.SuspendLayout();
            this.titleBar.SuspendLayout();
            this.titleBorderDrag.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSettings
            // 
            this.buttonSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSettings.Location = new System.Drawing.Point(464, 0);
            this.buttonSettings.Margin = new System.Windows.Forms.Padding(0);
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.Size = new System.Drawing.Size(12, 12);
            this.buttonSettings.TabIndex = 9;
            this.buttonSettings.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonSettings_MouseClick);
            this.buttonSettings.MouseEnter += new System.EventHandler(this.CogButtonMouseEnter);
            this.buttonSettings.MouseLeave += new System.EventHandler(this.CogButtonMouseLeave);
            // 
            // borderTL
            // 
            this.borderTL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.borderTL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.borderTL.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.borderTL.Dock = System.Windows.Forms.DockStyle.Left;
            this.borderTL.Location = new System.Drawing.Point(0, 0);
            this.borderTL.Margin = new System.Windows.Forms.Padding(0);
            this.borderTL.Name = "borderTL";
            this.borderTL.Size = new System.Drawing.Size(4, 4);
            this.borderTL.TabIndex = 2;
            // 
            // borderTR
            // 
            this.borderTR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.borderTR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.borderTR.Cursor = System.Windows.Forms.Cursors.SizeNESW;
            this.borderTR.Dock = System.Windows.Forms.DockStyle.Right;
            this.borderTR.Location = new System.Drawing.Point(496, 0);
            this.borderTR.Margin = new System.Windows.Forms.Padding(0);
            this.borderTR.Name = "borderTR";
            this.borderTR.Size = new System.Drawing.Size(4, 4);
            this.borderTR.TabIndex = 3;
            // 
            // borderBR
            // 
            this.borderBR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.borderBR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.borderBR.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.borderBR.Dock = System.Windows.Forms.DockStyle.Right;
            this.borderBR.Location = new System.Drawing.Point(496, 0);
            this.borderBR.Margin = new System.Windows.Forms.Padding(0);
            this.borderBR.Name = "borderBR";
            this.borderBR.Size = new System.Drawing.Size(4, 4);
            this.borderBR.TabIndex = 5;
            // 
            // borderBL
            // 
            this.borderBL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.borderBL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.borderBL.Cursor = System.Windows.Forms.Cursors.SizeNESW;
            this.borderBL.Dock = System.Windows.Forms.DockStyle.Left;
            this.borderBL.Location = new System.Drawing.Point(0, 0);
            this.borderBL.Margin = new System.Windows.Forms.Padding(0);
            this.borderBL.Name = "borderBL";
            this.borderBL.Size = new System.Drawing.Size(4, 4);
            this.borderBL.TabIndex = 7;
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonExit.Location = new System.Drawing.Point(488, 0);
            this.buttonExit.Margin = new System.Windows.Forms.Padding(0);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(12, 12);
            this.buttonExit.TabIndex = 8;
            this.buttonExit.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonExit_MouseClick);
            this.buttonExit.MouseEnter += new System.EventHandler(this.XButtonMouseEnter);
            this.buttonExit.MouseLeave += new System.EventHandler(this.XButtonMouseLeave);
            // 
            // borderDrag
            // 
            this.borderDrag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.borderDrag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.borderDrag.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.borderDrag.Location = new System.Drawing.Point(440, 0);
            this.borderDrag.Name = "borderDrag";
            this.borderDrag.Size = new System.Drawing.Size(24, 8);
            this.borderDrag.TabIndex = 10;
            // 
            // settingsPanel
            // 
            this.settingsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.settingsPanel.Controls.Add(this.settingBorderBL);
            this.settingsPanel.Controls.Add(this.settingBorderB);
            this.settingsPanel.Controls.Add(this.settingBorderL);
            this.settingsPanel.Location = new System.Drawing.Point(374, 0);
            this.settingsPanel.Name = "settingsPanel";
            this.settingsPanel.Size = new System.Drawing.Size(118, 140);
            this.settingsPanel.TabIndex = 1;
            this.settingsPanel.Visible = false;
            // 
            // settingBorderBL
            // 
            this.settingBorderBL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.settingBorderBL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.settingBorderBL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.settingBorderBL.Location = new System.Drawing.Point(0, 136);
            this.settingBorderBL.Name = "settingBorderBL";
            this.settingBorderBL.Size = new System.Drawing.Size(4, 4);
            this.settingBorderBL.TabIndex = 3;
            // 
            // settingBorderB
            // 
            this.settingBorderB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.settingBorderB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.settingBorderB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.settingBorderB.Location = new System.Drawing.Point(4, 136);
            this.settingBorderB.Name = "settingBorderB";
            this.settingBorderB.Size = new System.Drawing.Size(114, 4);
            this.settingBorderB.TabIndex = 2;
            this.settingBorderB.vertical = false;
            // 
            // settingBorderL
            // 
            this.settingBorderL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.settingBorderL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.settingBorderL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.settingBorderL.Location = new System.Drawing.Point(0, 0);
            this.settingBorderL.Name = "settingBorderL";
            this.settingBorderL.Size = new System.Drawing.Size(4, 136);
            this.settingBorderL.TabIndex = 1;
            this.settingBorderL.vertical = true;
            // 
            // buttonMinimize
            // 
            this.buttonMinimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMinimize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonMinimize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonMinimize.Location = new System.Drawing.Point(476, 0);
            this.buttonMinimize.Margin = new System.Windows.Forms.Padding(0);
            this.buttonMinimize.Name = "buttonMinimize";
            this.buttonMinimize.Size = new System.Drawing.Size(12, 12);
            this.buttonMinimize.TabIndex = 11;
            this.buttonMinimize.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonMinimize_MouseClick);
            this.buttonMinimize.MouseEnter += new System.EventHandler(this.buttonMinimizeMouseEnter);
            this.buttonMinimize.MouseLeave += new System.EventHandler(this.buttonMinimizeMouseLeave);
            // 
            // contentPanel
            // 
            this.contentPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.contentPanel.Controls.Add(this.settingsPanel);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(4, 34);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(492, 462);
            this.contentPanel.TabIndex = 12;
            // 
            // headPanel
            // 
            this.headPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.headPanel.Controls.Add(this.borderTL);
            this.headPanel.Controls.Add(this.borderT);
            this.headPanel.Controls.Add(this.borderTR);
            this.headPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headPanel.Location = new System.Drawing.Point(0, 30);
            this.headPanel.Name = "headPanel";
            this.headPanel.Size = new System.Drawing.Size(500, 4);
            this.headPanel.TabIndex = 1;
            // 
            // borderT
            // 
            this.borderT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.borderT.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.borderT.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.borderT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderT.Location = new System.Drawing.Point(0, 0);
            this.borderT.Margin = new System.Windows.Forms.Padding(0);
            this.borderT.Name = "borderT";
            this.borderT.Size = new System.Drawing.Size(496, 4);
            this.borderT.TabIndex = 1;
            this.borderT.vertical = false;
            // 
            // footPanel
            // 
            this.footPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.footPanel.Controls.Add(this.borderBL);
            this.footPanel.Controls.Add(this.borderB);
            this.footPanel.Controls.Add(this.borderBR);
            this.footPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.footPanel.Location = new System.Drawing.Point(0, 496);
            this.footPanel.Name = "footPanel";
            this.footPanel.Size = new System.Drawing.Size(500, 4);
            this.footPanel.TabIndex = 2;
            // 
            // borderB
            // 
            this.borderB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.borderB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.borderB.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.borderB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.borderB.Location = new System.Drawing.Point(0, 0);
            this.borderB.Margin = new System.Windows.Forms.Padding(0);
            this.borderB.Name = "borderB";
            this.borderB.Size = new System.Drawing.Size(496, 4);
            this.borderB.TabIndex = 6;
            this.borderB.vertical = false;
            // 
            // hiddenInput
            // 
            this.hiddenInput.AcceptsReturn = true;
            this.hiddenInput.AcceptsTab = true;
            this.hiddenInput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hiddenInput.Location = new System.Drawing.Point(-100, -100);
            this.hiddenInput.Name = "hiddenInput";
            this.hiddenInput.Size = new System.Drawing.Size(0, 13);
            this.hiddenInput.TabIndex = 13;
            this.hiddenInput.TabStop = false;
            this.hiddenInput.WordWrap = false;
            // 
            // borderL
            // 
            this.borderL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.borderL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.borderL.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.borderL.Dock = System.Windows.Forms.DockStyle.Left;
            this.borderL.Location = new System.Drawing.Point(0, 34);
            this.borderL.Margin = new System.Windows.Forms.Padding(0);
            this.borderL.Name = "borderL";
            this.borderL.Size = new System.Drawing.Size(4, 462);
            this.borderL.TabIndex = 0;
            this.borderL.vertical = true;
            // 
            // borderR
            // 
            this.borderR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.borderR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.borderR.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.borderR.Dock = System.Windows.Forms.DockStyle.Right;
            this.borderR.Location = new System.Drawing.Point(496, 34);
            this.borderR.Margin = new System.Windows.Forms.Padding(0);
            this.borderR.Name = "borderR";
            this.borderR.Size = new System.Drawing.Size(4, 462);
            this.borderR.TabIndex = 4;
            this.borderR.vertical = true;
            // 
            // titleBar
            // 
            this.titleBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(12)))), ((int)(((byte)(29)))), ((int)(((byte)(41)))));
            this.titleBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.titleBar.Controls.Add(this.titleBorderDrag);
            this.titleBar.Controls.Add(this.titleBorderTR);
            this.titleBar.Controls.Add(this.titleBorderTL);
            this.titleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBar.Location = new System.Drawing.Point(0, 0);
            this.titleBar.Name = "titleBar";
            this.titleBar.Size = new System.Drawing.Size(500, 30);
            this.titleBar.TabIndex = 0;
            this.titleBar.vertical = false;
            this.titleBar.Visible = false;
            // 
            // titleBorderDrag
            // 
            this.titleBorderDrag.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.titleBorderDrag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.titleBorderDrag.Controls.Add(this.windowTitle);
            this.titleBorderDrag.Controls.Add(this.titleBorderT);
            this.titleBorderDrag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.titleBorderDrag.Location = new System.Drawing.Point(30, 0);
            this.titleBorderDrag.Name = "titleBorderDrag";
            this.titleBorderDrag.Size = new System.Drawing.Size(440, 30);
            this.titleBorderDrag.TabIndex = 3;
            this.titleBorderDrag.vertical = false;
            // 
            // windowTitle
            // 
            this.windowTitle.BackColor = System.Drawing.Color.Transparent;
            this.windowTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.windowTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.windowTitle.ForeColor = System.Drawing.Color.Silver;
            this.windowTitle.Location = new System.Drawing.Point(0, 4);
            this.windowTitle.Name = "windowTitle";
            this.windowTitle.Size = new System.Drawing.Size(440, 26);
            this.windowTitle.TabIndex = 0;
            this.windowTitle.Text = "Title";
            this.windowTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // titleBorderT
            // 
            this.titleBorderT.BackColor = System.Drawing.Color.Transparent;
            this.titleBorderT.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.titleBorderT.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.titleBorderT.Dock = System.Windows.Forms.DockStyle.Top;
            this.titleBorderT.Location = new System.Drawing.Point(0, 0);
            this.titleBorderT.Name = "titleBorderT";
            this.titleBorderT.Size = new System.Drawing.Size(440, 4);
            this.titleBorderT.TabIndex = 2;
            // 
            // titleBorderTR
            // 
            this.titleBorderTR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.titleBorderTR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.titleBorderTR.Cursor = System.Windows.Forms.Cursors.SizeNESW;
            this.titleBorderTR.Dock = System.Windows.Forms.DockStyle.Right;
            this.titleBorderTR.Location = new System.Drawing.Point(470, 0);
            this.titleBorderTR.Name = "titleBorderTR";
            this.titleBorderTR.Size = new System.Drawing.Size(30, 30);
            this.titleBorderTR.TabIndex = 2;
            // 
            // titleBorderTL
            // 
            this.titleBorderTL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(58)))), ((int)(((byte)(67)))));
            this.titleBorderTL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.titleBorderTL.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.titleBorderTL.Dock = System.Windows.Forms.DockStyle.Left;
            this.titleBorderTL.Location = new System.Drawing.Point(0, 0);
            this.titleBorderTL.Name = "titleBorderTL";
            this.titleBorderTL.Size = new System.Drawing.Size(30, 30);
            this.titleBorderTL.TabIndex = 1;
            // 
            // NisWindow
            // 
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(500, 500);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.buttonMinimize);
            this.Controls.Add(this.buttonSettings);
            this.Controls.Add(this.borderDrag);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.borderL);
            this.Controls.Add(this.borderR);
            this.Controls.Add(this.headPanel);
            this.Controls.Add(this.titleBar);
            this.Controls.Add(this.footPanel);
            this.Controls.Add(this.hiddenInput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "NisWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Alt1";
            this.TopMost = true;
            this.settingsPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.headPanel.ResumeLayout(false);
            this.footPanel.ResumeLayout(false);
            this.titleBar.ResumeLayout(false);
            this.titleBorderDrag.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public Panel settingsPanel;
        public Panel settingBorderBL;
        /// <summary>
        /// Fills the space between the border panels and holds settingsPanel.
        /// </summary>
        public Panel contentPanel;
        private Panel headPanel;
        private Panel footPanel;

        private Label windowTitle;
        private Panel titleBorderTR;
        private Panel titleBorderTL;
        private StrechPanel titleBorderDrag;
        public StrechPanel settingBorderB;
        public StrechPanel settingBorderL;
        private Panel titleBorderT;
        private Panel borderTL;
        private Panel borderTR;
        private Panel borderBR;
        private Panel borderBL;
        private StrechPanel borderL;
        private StrechPanel borderT;
        private StrechPanel borderR;
        private StrechPanel borderB;
        private StrechPanel titleBar;
        public Panel buttonExit;
        public Panel buttonSettings;
        public Panel borderDrag;
        public Panel buttonMinimize;
        private TextBox hiddenInput;
    }
}
