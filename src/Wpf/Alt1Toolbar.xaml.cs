/*
 * Runs the toolbar window that sits over one game client's title bar. Construction builds the app
 * icons, tray icon and status snippets. SourceInitialized then pins the window to the client. Each
 * pin move recomputes the target rectangle in device pixels, the vertical line spacing and the max
 * width, then places the window with SetWindowPos, and size changes feed the new width back. A
 * half-second timer redraws the fps, ping and world readout. Static helpers push changes to every
 * instance's toolbar on that instance's dispatcher, and statusTexts is shared by all toolbars.
 */
using Velrorel.Alt1.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Rectangle = System.Drawing.Rectangle;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Velrorel.Alt1.Wpf.ToolbarControls;

namespace Velrorel.Alt1.Wpf;

public partial class Alt1Toolbar : TrackedWindow
{
    /// <summary>
    /// Ticks every 500 ms to redraw the readout; FixFpsTimer decides whether it runs.
    /// </summary>
    public DispatcherTimer fpstimer;

    public RsInstance linkedRs;
    public WindowTracker pin;

    /// <summary>
    /// Top offset and height of the content line, in the same units as targetpos.Height. They are
    /// pushed into every VerticalToolbarWrapper so icons and text share one line, and both stay 0
    /// until the first pin move.
    /// </summary>
    private double lineTop;
    private double lineHeight;
    /// <summary>
    /// The TransformFromDevice factors captured on SourceInitialized, before the first pin move;
    /// they turn device-pixel widths into WPF units for MaxWidth.
    /// </summary>
    private System.Windows.Size layoutScale;

    /// <summary>
    /// Where the window should go, in device pixels. X is the right edge, not the left, and Width
    /// comes from the rendered width.
    /// </summary>
    public Rectangle targetpos = new Rectangle(0, 0, 1, 1);
    /// <summary>
    /// Widest the toolbar may grow, in device pixels, before conversion by layoutScale.
    /// </summary>
    public int targetMaxwidth = 1;

    /// <summary>
    /// True when the client's title bar has zero height; a change in it reapplies the style.
    /// </summary>
    private bool isFullScreen = false;
    /// <summary>
    /// Set first thing on close so FixPinned does not pin again and FixFpsTimer does not re-enable
    /// the timer.
    /// </summary>
    private bool isclosing = false;

    public Alt1Toolbar(RsInstance inst)
    {
        linkedRs = inst;

        InitializeComponent();

        setStyle();
        DrawApps();
        FixIcon();
        DrawStatusText();

        fpstimer = new DispatcherTimer(DispatcherPriority.Normal, this.Dispatcher);
        fpstimer.Tick += FpsTimerTick;
        fpstimer.Interval = TimeSpan.FromMilliseconds(500);
        FixFpsTimer();


        // The feature buttons are empty in the markup; they get the quick menu's icons.
        SetButtonIcon(infoButton, Properties.Resources.helpicon);
        SetButtonIcon(settingsButton, Properties.Resources.settingsCog);
        SetButtonIcon(uploadsButton, Properties.Resources.recentUploadsIconAlt);
        SetButtonIcon(captureButton, Properties.Resources.captureIcon);

        alt1Button.Click += Alt1Button_Click;
        infoButton.Click += (e) => { new IntroWindow2().Show(); };
        captureButton.Click += CaptureButton_Click;
        uploadsButton.Click += (e) => { new UploadedImgList().Show(); };

        settingsButton.Click += (e) => SettingsWindow.ShowSettings();



        // Each width change recomputes the pixel width and repositions the window, keeping the
        // right edge fixed.
        SizeChanged += (s, e) => SetHorizontalPosition(e.NewSize.Width);

        // Pinning needs the HWND, which exists only from SourceInitialized on. layoutScale is taken
        // first, since the first placement already sets MaxWidth from it.
        SourceInitialized += (s, e) => { var scale = GetScaling(); layoutScale = new System.Windows.Size(scale.M11, scale.M22); FixPinned(); };

        Closing += Alt1Toolbar_Closing;

        // Scales the content by the device-to-WPF factors, e.g. 0.667 at 144 DPI, so values inside
        // it such as lineHeight act as device pixels.
        Loaded += (s, e) =>
        {
            var scale = GetScaling();
            borderElement.LayoutTransform = new ScaleTransform(scale.M11, scale.M22);
        };

        linkedRs.hooks.HookIfNeeded(linkedRs);
    }

    private void Alt1Button_Click(MouseButtonEventArgs e)
    {
        // Only a left click opens the quick menu.
        if(e.ChangedButton == MouseButton.Left)
        {
            new QuickMenu(linkedRs).Show();
        }
    }

    private void Alt1Toolbar_Closing(object? sender, CancelEventArgs? e)
    {
        isclosing = true;

        if (pin != null)
        {
            WindowTracker.UnpinWindow(pin);
        }

        fpstimer.Stop();
    }

    private void CaptureButton_Click(MouseEventArgs e)
    {
        var tt = captureButton.ToolTip as ToolTip;
        // When the tooltip is showing, it is hidden and the selection starts 200 ms later on the
        // UI thread, so the tooltip is off screen first; the tooltip is shown again afterwards.
        if (tt != null && tt.IsVisible)
        {
            tt.Visibility = Visibility.Hidden;
            Task.Delay(200).ContinueWith(a =>
            {
                HotkeyActivator.UploadSelectArea();
                tt.Visibility = Visibility.Visible;
            }, TaskScheduler.FromCurrentSynchronizationContext());
            return;
        }

        HotkeyActivator.UploadSelectArea();
    }

    private void FixPinned()
    {
        // Pins only once, and never after closing has begun.
        if(pin == null && !isclosing)
        {
            var src = new WindowInteropHelper(this);
            src.EnsureHandle();
            pin = WindowTracker.PinWindow(src.Handle, linkedRs.hwnd, false, false, false);
            if (pin != null)
            {
                // Move notifications are posted to this window's dispatcher, so Pin_PinMove runs
                // on the UI thread.
                pin.PinMove += (r) => this.Dispatcher.BeginInvoke((Action<Rectangle>)Pin_PinMove, r);
            }
        }

        if (pin != null)
        {
            // Lays the window out immediately with the current client rect instead of waiting for
            // the first move.
            Pin_PinMove(WinApiPlug.GetClientRect(linkedRs.hwnd, true));
        }
    }

    private void Pin_PinMove(Rectangle clientrect)
    {
        var winpos = WinApiPlug.GetWindowRect(linkedRs.hwnd);

        WinApiPlug.RECT margins = new WinApiPlug.RECT();
        var margainsize = Marshal.SizeOf(margins);
        // Caption-button bounds from DWM; their width is the space kept clear at the right.
        WinApiPlug.DwmGetWindowAttribute(linkedRs.hwnd, WinApiPlug.DWMWINDOWATTRIBUTE.CaptionButtonBounds, out margins, margainsize);

        var scale = GetScaling();

        // Height floor: 20 scaled by the client's window scale and the DPI factor.
        int minheight = (int)(20 * linkedRs.windowScale.Height * scale.M22);
        var titlebarinfo = WinApiPlug.GetTitleBarInfo(linkedRs.hwnd);
        // With this style bit set, the toolbar takes the title bar's own top and height; otherwise
        // it takes the caption-button height, one pixel below the window top.
        if ((WinApiPlug.GetWindowLong(linkedRs.hwnd, WinApiPlug.GWL.STYLE) & 0x01000000) != 0)
        {
            targetpos.Height = Math.Max(minheight, (titlebarinfo.rcTitleBar.Bottom - titlebarinfo.rcTitleBar.Top));
            targetpos.Y = titlebarinfo.rcTitleBar.Top;
        }
        else
        {
            targetpos.Height = Math.Max(minheight, (margins.Bottom - margins.Top));
            targetpos.Y = winpos.Top + 1;
        }

        // Title bar height capped at 40 times the pin scale; a zero height is treated as full
        // screen.
        float titlebarHeight = Math.Min(titlebarinfo.rcTitleBar.Bottom - titlebarinfo.rcTitleBar.Top, pin.currentScale.Height * 40);

        var wasfullscreen = isFullScreen;
        isFullScreen = titlebarHeight == 0;
        if(isFullScreen != wasfullscreen)
        {
            setStyle();
        }

        // The line fills 82% of the bar and is centred. E.g. bar and title bar both 30 give
        // lineHeight round(24.6) = 25 and lineTop round(2.5) = 2, since Math.Round rounds halves
        // to even.
        lineHeight = Math.Round((isFullScreen ? targetpos.Height : titlebarHeight) * 0.82);
        lineTop = Math.Round((targetpos.Height - lineHeight) / 2);

        FixVerticalSpacing(this);

        // The right edge sits just left of the caption buttons, e.g. client right 1900 minus 140
        // px of buttons gives X = 1760.
        targetpos.X = (clientrect.Right) - (margins.Right - margins.Left);
        if (isFullScreen)
        {
            // In full screen the bar is inset 4 px from the right and from the window top.
            targetpos.X -= 4;
            targetpos.Y = winpos.Top + 4;
        }

        // Keeps 200 px clear from the window's left edge, with 100 as the floor; X 1760 and left 0
        // give 1560.
        targetMaxwidth = Math.Max(100, (targetpos.X) - (winpos.Left + 200));

        FixTargetPos();
    }

    private void FixVerticalSpacing(DependencyObject parent)
    {
        // The root passed in is handled here as well as its visual descendants.
        if (parent is VerticalToolbarWrapper wrapper) wrapper.SetSpacing(lineTop, lineHeight);
        foreach (var item in WpfUtil.FindVisualChildren<VerticalToolbarWrapper>(parent))
        {
            item.SetSpacing(lineTop, lineHeight);
        }
    }

    private void FixTargetPos()
    {
        this.MaxWidth = targetMaxwidth * layoutScale.Width;
        uint flags = WinApiPlug.SWP.NOACTIVATE | WinApiPlug.SWP.NOZORDER | WinApiPlug.SWP.NOSENDCHANGING;
        // Left is X minus Width, so the right edge stays anchored as the width changes;
        // activation, Z-order and the changing message are left alone.
        WinApiPlug.SetWindowPos(new WindowInteropHelper(this).Handle, IntPtr.Zero,
          targetpos.X - targetpos.Width, targetpos.Y, targetpos.Width, targetpos.Height,
          flags);
    }

    private void SetHorizontalPosition()
    {
        SetHorizontalPosition(this.Width);
    }

    private void SetHorizontalPosition(double width)
    {
        // Converts the WPF width to device pixels, rounding up: 200 units at factor 0.667 gives
        // 300.
        targetpos.Width = (int)Math.Ceiling(width / GetScaling().M11);

        FixTargetPos();
    }

    /// <summary>
    /// Clears and rebuilds the icon row, so each call reflects the current bookmarks and open
    /// windows.
    /// </summary>
    private void DrawApps()
    {
        appsPanel.Children.Clear();

        const int mrucount = 5;
        // Frequently used unpinned apps with an icon and usage above 3, the five most used in
        // descending usage order; pinned apps follow them.
        var mru = Config.current.bookmarks
         .Where(q => q.usage > 3 && q.icon != null && !q.toolbarPinned)
         .OrderByDescending(q => q.usage)
         .Take(mrucount);

        var toolbarpinned = Config.current.bookmarks.Where(q => q.toolbarPinned && q.icon != null);

        var applist = mru.Concat(toolbarpinned).ToList();

        var opens = Program.context.appWindows(linkedRs);

        // Open apps missing from the list go to the front, each inserted at index 0, so the last
        // open app ends up first.
        foreach (var openapp in opens)
        {
            if (!applist.Contains(openapp.appConfig)) applist.Insert(0, openapp.appConfig);
        }

        foreach (var app in applist)
        {
            // Open apps get the active look and an (Active) line in the tooltip.
            var isopen = opens.Any(q => q.appConfig == app);
            var icon = new FancyIconButtonBorder() { IsActive = isopen };
            var verticalwrap = new VerticalToolbarWrapper();
            verticalwrap.SetSpacing(lineTop, lineHeight);
            var visualgrid = new Grid();
            visualgrid.Margin = new Thickness(2, 0, 2, 0);
            var appimage = new Image();
            visualgrid.Children.Add(appimage);
            if (app.toolbarPinned)
            {
                // The pushpin overlay is offset by a third of its pixel size, right and down, over
                // the app icon.
                var pinimage = new Image();
                var pinsource = Lib.BitmapToImageSource(Properties.Resources.pushpin);
                pinimage.Source = pinsource;
                pinimage.Margin = new Thickness(pinsource.PixelWidth / 3, pinsource.PixelHeight / 3, 0, 0);
                visualgrid.Children.Add(pinimage);
            }
            verticalwrap.Children.Add(visualgrid);
            icon.Child = verticalwrap;
            if (app.icon != null)
            {
                appimage.Source = Lib.BitmapToImageSource(ImageCache.Base64ToImage(app.icon));
            }
            icon.Click += (e) =>
                {
                    // Looks up the open window at click time rather than build time, and passes
                    // whether it was a right click.
                    var opens = Program.context.appWindows(app, linkedRs).FirstOrDefault();
                    QuickMenu.BookmarkClicked(app, opens, e.ChangedButton == MouseButton.Right, linkedRs);
                };



            var tippanel = new StackPanel();
            var tooltip = new ToolTip() { Content = tippanel, MaxWidth = 200 };
            tippanel.Children.Add(new TextBlock() { Text = app.appName, FontWeight = FontWeights.Bold, TextWrapping = System.Windows.TextWrapping.Wrap, TextAlignment = TextAlignment.Center });
            if (isopen) tippanel.Children.Add(new TextBlock() { Text = "(Active)", FontStyle = FontStyles.Italic, TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center });
            tippanel.Children.Add(new TextBlock() { Text = app.description, TextWrapping = System.Windows.TextWrapping.Wrap });

            visualgrid.ToolTip = tooltip;
            appsPanel.Children.Add(icon);
        }

        // The separator is hidden when no icons were added.
        appsSeperator.Visibility = appsPanel.Children.Count == 0 ? Visibility.Collapsed : Visibility.Visible;
    }

    private static void SetButtonIcon(FancyIconButtonBorder button, System.Drawing.Image img)
    {
        var wrap = new VerticalToolbarWrapper();
        wrap.Children.Add(new Image() { Source = Lib.BitmapToImageSource(img), Margin = new Thickness(2, 0, 2, 0) });
        button.Child = wrap;
    }

    private void FixIcon()
    {
        // IconManager's image is read under its lock.
        lock (IconManager.imageLock)
        {
            if (IconManager.trayImage != null)
            {
                iconImage.Source = Lib.BitmapToImageSource(IconManager.trayImage);
            }
        }
        ((alt1Button.ToolTip as ToolTip).Content as TextBlock).Text = IconManager.trayText;

    }

    private void FpsTimerTick(object sender, object ev)
    {
        DrawFpsPing();
    }

    private void DrawFpsPing()
    {
        var cap = linkedRs.hooks.currentFpsCap;
        // The fps part also shows whenever an fps cap is active, even with showFps off.
        var shouldShowFps = Config.current.showFps || cap != 0;
        var shouldDoSomething = shouldShowFps || Config.current.showPing || Config.current.showWorld;

        fpscapSeperator.Visibility = shouldDoSomething ? Visibility.Visible : Visibility.Collapsed;
        fpscapbox.Visibility = shouldDoSomething ? Visibility.Visible : Visibility.Collapsed;

        var text = "";
        if (shouldShowFps)
        {
            var fps = (int)Math.Round(linkedRs.GetFps());
            // Numbers are left-padded to three characters, e.g. 60 gets one pad character, which
            // keeps the readout width steady.
            text += fps.ToString().PadLeft(3, (char)8199) + " fps";
        }

        if (Config.current.showPing)
        {
            var ping = linkedRs.pinger.GetPing();
            if (text != "") text += " ";
            text += ping.ToString().PadLeft(3, (char)8199) + "ms";
        }

        if (Config.current.showWorld)
        {
            var w = linkedRs.pinger.GetWorld();
            if (text != "") text += " ";
            // The world part carries its own leading space, so after a separator there are two
            // spaces before w; a world of -1 shows as w??.
            text += " w" + (w == -1 ? "??" : w.ToString());
        }

        fpscapLabel.Text = text;

        // Menu checkmarks follow the config, which toggles on any toolbar can change.
        dropdownFpsOpt.IsChecked = Config.current.showFps;
        dropdownPingOpt.IsChecked = Config.current.showPing;
        dropdownWorldOpt.IsChecked = Config.current.showWorld;
    }

    /// <summary>
    /// Status snippets per app, shared by all toolbars; SetStatusText writes it and DrawStatusText
    /// reads a snapshot.
    /// </summary>
    public static Dictionary<AppConfig, string> statusTexts = new Dictionary<AppConfig, string>();

    public static void FixState()
    {
        // Must be called on the main thread; each instance then updates asynchronously on its own
        // dispatcher.
        Lib.AssertThreadMain();

        foreach (var q in RsInstance.instances.Values)
        {
            q.dispatcher.BeginInvoke(new Action(q.FixToolbar));
        }
    }

    public static void UpdateApplist()
    {
        foreach (var q in RsInstance.instances.Values)
        {
            // Posted without waiting; instances without a toolbar are skipped.
#if WPF
            if (q.toolbar != null) q.dispatcher.BeginInvoke(new Action(q.toolbar.DrawApps));
#endif
        }
    }

    public static void UpdateIcon()
    {
        foreach (var q in RsInstance.instances.Values)
        {
#if WPF
            if (q.toolbar != null) q.dispatcher.BeginInvoke(new Action(q.toolbar.FixIcon));
#endif
        }
    }

    public static void SetStatusText(AppConfig app, string text)
    {
        // An empty string removes the app's snippet; anything else replaces it.
        if (text == "") statusTexts.Remove(app);
        else statusTexts[app] = text;

        foreach (var q in RsInstance.instances.Values)
        {
            // Invoke blocks until each toolbar has redrawn, unlike the BeginInvoke helpers above.
#if WPF
            if (q.toolbar != null) q.dispatcher.Invoke(new Action(q.toolbar.DrawStatusText));
#endif
        }
    }

    public static void SetStyleTS()
    {
        foreach (var q in RsInstance.instances.Values)
        {
#if WPF
            if (q.toolbar != null) q.dispatcher.Invoke(new Action(q.toolbar.setStyle));
#endif
        }
    }

    public static void FixFpsTimerTS()
    {
        foreach (var q in RsInstance.instances.Values)
        {
#if WPF
            if (q.toolbar != null) q.dispatcher.Invoke(new Action(q.toolbar.FixFpsTimer));
#endif
        }
    }

    private void FixFpsTimer()
    {
        // The timer runs only while the window is not closing and some readout is enabled.
        fpstimer.IsEnabled = !isclosing && (Config.current.showFps || Config.current.showPing || Config.current.showWorld);
        // Draws once now, so the readout box hides or shows even when the timer stays off.
        DrawFpsPing();
        linkedRs.hooks.HookIfNeeded(linkedRs);
    }

    private void setStyle()
    {
        var background = Config.current.toolbarBackground;
        var isopaque = Config.current.toolbarStyle == ToolbarStyle.Opaque;

        // Opaque style gets 1 px side borders and the configured colour; other styles get neither.
        borderElement.BorderThickness = isopaque ? new Thickness(1, 0, 1, 0) : new Thickness(0);
        if (Config.current.toolbarStyle == ToolbarStyle.Opaque)
        {
            borderElement.Background = new SolidColorBrush(Lib.WpfColorFromInt(background));
        }
        else
        {
            //Make sure transparent background is set back to null.
            borderElement.Background = null;
        }
    }

    private void DrawStatusText()
    {
        statusTextPanel.Children.Clear();
        // Each snippet becomes a wrapper holding the parsed element and a trailing spacer, spaced
        // to the current line.
        foreach (var q in statusTexts.ToArray())
        {
            var xml = CustomXml.CreateFromString(q.Value, q.Key, linkedRs);
            if (xml != null)
            {
                var wrapper = new VerticalToolbarWrapper();
                wrapper.Children.Add(xml);
                wrapper.Children.Add(new ToolbarSpacer());
                FixVerticalSpacing(wrapper);
                statusTextPanel.Children.Add(wrapper);
            }
        }
    }

    /// <summary>
    /// Device-to-WPF transform; it needs the window to have a presentation source, so it is used
    /// only from SourceInitialized on.
    /// </summary>
    private Matrix GetScaling()
    {
        return PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
    }

    private void toggleFpsClick(object sender, RoutedEventArgs e)
    {
        // Flipping the setting refreshes the timer on every toolbar, not just this one.
        Config.current.showFps = !Config.current.showFps;
        FixFpsTimerTS();
        linkedRs.CheckFocus();
    }

    private void togglePingClick(object sender, RoutedEventArgs e)
    {
        Config.current.showPing = !Config.current.showPing;
        FixFpsTimerTS();
    }

    private void toggleWorldClick(object sender, RoutedEventArgs e)
    {
        Config.current.showWorld = !Config.current.showWorld;
        FixFpsTimerTS();
    }

    private void WigglePatreon()
    {
    }
}
