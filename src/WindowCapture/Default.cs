/*
 * Holds the single active capture object for the game window and routes capture requests to it,
 * returning null when none is set. SetMethod records the chosen method in the config, disposes the
 * old instance and builds a desktop, DirectX or OpenGL one for the given window. TryAutoToggle
 * probes all three through DetectModesAsync and switches to the top suitable method, announcing
 * the change with a tray balloon through AutoToggleTo. TryToggleDPI uses DetectScalingOverride,
 * which captures through the current instance, to flip the config's scale override in a similar
 * way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1.WindowCapture
{
	/// <summary>
	/// Class used by other code to get capture methods
	/// </summary>
	class Default
	{
		/// <summary>
		/// Changes method and rs window used
		/// </summary>
		/// <param name="newMethod">New method to use</param>
		public static void SetMethod(CaptureMethod newMethod) { SetMethod(newMethod, WindowTracker.rsWindow); }
		/// <summary>
		/// Does nothing before a config is loaded; the other overloads assume Config.current is
		/// set.
		/// </summary>
		public static void SetMethod(IntPtr newWindow) { if (Config.current != null) SetMethod(Config.current.captureMethod, newWindow); }
		public static void SetMethod(CaptureMethod newMethod, IntPtr newWindow)
		{
			// The method is saved and the old instance disposed even when newWindow is zero. That
			// leaves instance null, so every capture call returns null until a window is set;
			// CaptureMethod.None also leaves it null.
			Config.current.captureMethod = newMethod;
			Config.current.Invalidate();

			if (instance != null)
			{
				instance.Dispose();
				instance = null;
			}

			if (newWindow != IntPtr.Zero)
			{
				if (newMethod == CaptureMethod.Desktop) instance = new DesktopCapture(newWindow);
				if (newMethod == CaptureMethod.DirectX) instance = new DirectXCapture(newWindow);
				if (newMethod == CaptureMethod.OpenGL) instance = new OpenGLCapture(newWindow);
			}
		}

		/// <summary>
		/// Current capture instance
		/// </summary>
		public static CaptureInstance instance;

		/// <summary>
		/// Number of automatic capture mode detections already done
		/// </summary>
		public static int ToggleAttempts;

		/// <inheritdoc cref="CaptureInstance.CaptureArea(Rectangle)" />
		public static ImageBuffer CaptureArea(Rectangle rect)
		{
			if (instance == null) return null;
			return instance.CaptureArea(rect);
		}
		/// <inheritdoc cref="CaptureInstance.CaptureMulti(List{Rectangle})" />
		public static List<ImageBuffer> CaptureMulti(List<Rectangle> rects)
		{
			if (instance == null) return null;
			return instance.CaptureMulti(rects);
		}
		/// <inheritdoc cref="CaptureInstance.CaptureFull" />
		public static ImageBuffer CaptureFull()
		{
			if (instance == null) return null;
			return instance.CaptureFull();
		}

		/// <summary>
		/// Attemps to auto toggle capture type if in use.
		/// this will auto select the best capture type for the current application
		/// Only attemps to do one detection per execution
		/// </summary>
		/// <param name="force">If true, detection will be ran regardless of earlier executions</param>
		public async static Task TryAutoToggle(bool force = false)
        {
            // The attempt counter is raised before the await, so a second call made while
            // detection is running also returns early. force skips this check and leaves the
            // counter alone.
            if (!Config.current.compatibleAutoToggle) return;
            if (!force)
            {
                if (Default.ToggleAttempts > 0) return;
                Default.ToggleAttempts++;
            }

            List<CaptureMethod> methods = await Default.DetectModesAsync();
            // The current method is kept whenever detection lists it; otherwise the highest-ranked
            // detected method is used. An empty result changes nothing.
            if (methods.Count != 0 && !methods.Contains(Config.current.captureMethod))
            {
                Default.AutoToggleTo(methods.First());
            }
        }
		/// <summary>
		/// Toggles capture method with notification ballon
		/// </summary>
		/// <param name="method">New method to use</param>
		public static void AutoToggleTo(CaptureMethod method)
		{
			// Switching to the current method or to None does nothing, so no balloon appears.
			if (method == Config.current.captureMethod) return;
			if (method == CaptureMethod.None) return;

			CaptureMethod fromMethod = Config.current.captureMethod;

			Default.SetMethod(method);

			// Subscribes a handler that opens the capture page of the settings window when the
			// balloon is clicked.
			IconManager.balloontipClick += delegate (object s, EventArgs e)
			{
				SettingsWindow.ShowSettings("capture");
			};

		    string tip;
			


			// The message depends on the method being left, but a switch to Desktop always gets
			// the fallback text, whatever the source.
			if (fromMethod == CaptureMethod.Desktop)
            {
				tip = "Alt1 switched capture mode.";
                if(method == CaptureMethod.DirectX)
                {
                    tip = "Alt1 found a better capture mode and switched to DirectX capture. This method offers better performance and can capture rs while it is in the background.";
                }
                if (method == CaptureMethod.OpenGL)
                {
                    tip = "Alt1 found a better capture mode and switched to OpenGL capture. This method offers better performance and can capture rs while it is in the background.";
                }
            }
            else
            {
                tip = "Alt1 switched capture mode.";
                if (method == CaptureMethod.DirectX)
                {
                    tip = "Alt1 switched to DirectX capture.";
                }
                if (method == CaptureMethod.OpenGL)
                {
                    tip = "Alt1 switched to OpenGL capture.";
                }
            }

            if(method == CaptureMethod.Desktop)
            {
				tip = "Alt1 switched to desktop capture mode as fallback. It is recommended to check the settings for a better capture method.";
            }

			tip += "\nClick here for more info.";

			IconManager.trayIcon.ShowBalloonTip(2000, "Capture mode changed", tip, ToolTipIcon.Info);
		}

		public static async Task<List<CaptureMethod>> DetectModesAsync()
		{
			IntPtr hwnd = WindowTracker.rsWindow;
			List<CaptureMethod> methods = new List<CaptureMethod>();

			if (hwnd == IntPtr.Zero) return methods;

			Rectangle outsize = WinApiPlug.GetClientRect(hwnd);
			// The client size is divided by the game window scale before the size check. A window
			// under 200 pixels on either side is not probed and gives an empty list.
			outsize.Width = (int)Math.Round(outsize.Width / WindowTracker.rsScale.Width);
			outsize.Height = (int)Math.Round(outsize.Height / WindowTracker.rsScale.Height);
			if (outsize.Width < 200 || outsize.Height < 200) return methods;

			// The probe area is 400 by 400, centred horizontally and starting 200 pixels down,
			// then clipped to the client area. Example: a 1000 by 500 client gives (300, 200, 400,
			// 300).
			Rectangle area = new Rectangle(outsize.Width / 2 - 200, 200, 400, 400);
			area.Intersect(new Rectangle(Point.Empty, outsize.Size));

			// All three probe captures are disposed when detection ends, whatever it returns.
			using (DirectXCapture dxcapt = new DirectXCapture(hwnd))
			using (OpenGLCapture openglcapt = new OpenGLCapture(hwnd))
			using (DesktopCapture desktopcapt = new DesktopCapture(hwnd))
			{
				bool dxworking = false;
				bool glworking = false;
				bool desktopworking = false;

				bool dxmoving = false;
				bool glmoving = false;

				ImageBuffer gllast = null;
				ImageBuffer dxlast = null;

				// Waits up to ten seconds, one second at a time, for RsHooks to report this window
				// as hooked, then continues either way.
				for (int i = 0; i < 10 && RsHooks.hookedHwnd != hwnd; i++)
				{
					await Task.Delay(1000);
				}

				// Runs two rounds two seconds apart. A source counts as working if a frame's
				// border luminance exceeds 10, and as moving if its second working frame differs
				// from the first.
				for (int i = 0; i < 2; i++)
				{
					if (i != 0) await Task.Delay(2000);

					ImageBuffer glimg = openglcapt.CaptureArea(area);
					if (glimg != null)
					{
						int gllum = ScreenReader.BufferBorderLuminance(glimg);
						if (gllum > 10)
						{
							glworking = true;
							glmoving = glmoving || (gllast != null && !ScreenReader.SimpleCompare(gllast, glimg, 0, 0));
							gllast = glimg;
						}
					}


					ImageBuffer dximg = dxcapt.CaptureArea(area);
					if (dximg != null)
					{
						int dxlum = ScreenReader.BufferBorderLuminance(dximg);
						if (dxlum > 10)
						{
							dxworking = true;
							dxmoving = dxmoving || (dxlast != null && !ScreenReader.SimpleCompare(dxlast, dximg, 0, 0));
							dxlast = dximg;
						}
					}
				}



				// Desktop capture is sampled only once, and it is offered only when neither
				// DirectX nor OpenGL works.
				ImageBuffer desktopimg = desktopcapt.CaptureArea(area);
				if (desktopimg != null)
				{
					int lum = ScreenReader.BufferBorderLuminance(desktopimg);
					if (lum > 10)
					{
						desktopworking = true;
					}
				}



				// Moving sources rank first, DirectX before OpenGL, then working ones. Example:
				// OpenGL moving and DirectX working but static gives only OpenGL, since DirectX is
				// added only when OpenGL is neither moving nor working.
				if (dxmoving) methods.Add(CaptureMethod.DirectX);
				if (glmoving) methods.Add(CaptureMethod.OpenGL);

				if (!glmoving && dxworking) methods.Add(CaptureMethod.DirectX);
				if (glworking) methods.Add(CaptureMethod.OpenGL);
				if (!glworking && dxworking) methods.Add(CaptureMethod.DirectX);

				if (methods.Count == 0 && desktopworking) methods.Add(CaptureMethod.Desktop);

				// Removes the repeats that the overlapping rules add, before logging.
				methods = methods.Distinct().ToList();

				string printmethods = "Capture method autodetect: ";
				methods.ForEach(m => printmethods += m.ToString());

				Output.Log(printmethods);

				return methods;
			}
		}

		public static void TryToggleDPI()
		{
			// Skipped unless automatic toggling is enabled in the config.
			if (!Config.current.compatibleAutoToggle) return;

			CaptureDPIMode mode = Default.DetectScalingOverride();



			bool changed = false;

			// Scaled clears the override to -1 and NotScaled sets it to 1, each only when the
			// config doesn't already hold that state; None and Unknown change nothing.
			if(mode == CaptureDPIMode.Scaled && Config.current.overrideScale != -1)
			{
				Config.current.overrideScale = -1;
				changed = true;
			}

			if (mode == CaptureDPIMode.NotScaled && Config.current.overrideScale == -1)
			{
				Config.current.overrideScale = 1;
				changed = true;
			}



			if (changed)
			{
				// Only an actual change re-applies the window scale and shows the balloon.
				Config.current.Invalidate();
				WindowTracker.SetRsScale();

				IconManager.balloontipClick += delegate (object s, EventArgs e)
				{
					SettingsWindow.ShowSettings("capture");
				};

				string tip = "Alt1 changed DPI scaling mode as it detected different settings on you computer.\nClick for more info.";

				IconManager.trayIcon.ShowBalloonTip(2000, "DPI Scaling mode changed", tip, ToolTipIcon.Info);
			}
		}

		public static CaptureDPIMode DetectScalingOverride()
		{
			// None means there is no window or no image. Unknown means a unit scale or a dark
			// top-left region.
			if (WindowTracker.rsWindow == IntPtr.Zero) return CaptureDPIMode.None;

			SizeF scale = WindowTracker.GetWindowScale(WindowTracker.rsWindow);
			if (Lib.IsUnitScale(scale)) return CaptureDPIMode.Unknown;

			Rectangle rect = WinApiPlug.GetClientRect(WindowTracker.rsWindow);
			// Captures through the current instance, so the answer reflects the method now in use.
			ImageBuffer img = CaptureArea(rect);

			if (img == null) return CaptureDPIMode.None;
			// test 1 scaling corner
			int rw = (int)(img.width / scale.Width) + 10;
			int rh = (int)(img.height / scale.Height) + 10;
			
			// A dark top-left region gives Unknown. Otherwise any brightness to its right or below
			// it gives NotScaled, and brightness confined to it gives Scaled.
			int l1 = ScreenReader.BufferBorderLuminance(img, new Rectangle(0, 0, rw, rh));

			// test 2 nice corner
			int l2 = ScreenReader.BufferBorderLuminance(img, new Rectangle(rw, 0, img.width - rw, img.height));

			// test 3 weird corner
			int l3 = ScreenReader.BufferBorderLuminance(img, new Rectangle(0, rh, rw, img.height - rh));

			//good capture
			if (l1 <= 10) return CaptureDPIMode.Unknown;
			//not scaled
			if (l2 > 10 || l3 > 10) return CaptureDPIMode.NotScaled;

			//scale ok
			return CaptureDPIMode.Scaled;
		}
	}
}
