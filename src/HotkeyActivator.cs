/*
 * Routes global hotkey presses to their actions and reads the game text under the cursor to open
 * matching in-app events. HotkeyPressed compares the pressed key with the five configured hotkeys,
 * using one shared timestamp to ignore repeats. Rightclick captures a strip around the cursor in
 * each tracked game instance and tries context-menu OCR first, then chat OCR. It tests the text
 * against ordered patterns until one opens a player or object event, a link, or a preset.
 * UploadSelectArea starts an area selection whose result goes to the image upload window.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
	class HotkeyActivator
	{
		/// <summary>
		/// Shared by all hotkeys, so pressing any of them restarts the wait for every other one.
		/// </summary>
		static long lastActivate = 0;
		public static void HotkeyPressed(object sender, HotKeyEventArgs e)
		{
			Program.CheckSystemEventsHandlersForFreeze();

			long time = Lib.Time();
			// Each branch below has its own minimum gap. For example, hotkey4 needs more than 50
			// units since the last accepted press, but hotkey2 needs more than 1000.
			long diffTime = time - lastActivate;
			if (diffTime > 200 && (int)e.KeyData == Config.current.hotkey1)
			{
				lastActivate = time;
				Rightclick();
			}
			if (diffTime > 1000 && (int)e.KeyData == Config.current.hotkey2)
			{
				lastActivate = time;
				UploadSelectArea();
			}
			if (diffTime > 1000 && (int)e.KeyData == Config.current.hotkey3)
			{
				lastActivate = time;
				WindowOptions.Create(WinApiPlug.GetForegroundWindow());
			}
			if (diffTime > 50 && (int)e.KeyData == Config.current.hotkey4)
			{
				lastActivate = time;
				WindowTracker.ToggleActiveRS();
			}
			if (diffTime > 500 && (int)e.KeyData == Config.current.hotkey5)
			{
				lastActivate = time;
				WindowTracker.ToggleActiveTopmost();
			}
		}

		public static void Rightclick()
		{
			var cpos = Cursor.Position;
			bool handled = false;
			// The handled flag lives outside this loop. Once one instance opens an event, later
			// instances still raise the pressed event and ActivateApp, but open nothing further.
			foreach (var rs in RsInstance.instances.Values) {
				Lib.Forget(rs.capturer.TryAutoToggle(false));
				var wcpos = rs.ScreenToClient(cpos);

				// This is a 600 by 100 area in client coordinates, centred on the cursor. With the
				// cursor at (400,200) it spans x 100 to 700 and y 150 to 250, so the cursor sits
				// at (300,50) inside the captured image, which is the point passed to the OCR
				// calls.
				var captureArea = new Rectangle(wcpos.X - 300, wcpos.Y - 50, 600, 100);
				var img = rs.capturer.CaptureArea(captureArea);
				var textFound = false;

				if (img != null)
				{
					//its a context menu
					OCR.OcrLine readCursor = OCR.RightclickReadCursor(img, 300, 50);
					if (readCursor != null && readCursor.str != "")
					{
						if (Config.current.debugDraw) {
							// The OCR area is relative to the image. Adding the capture origin
							// turns it into client coordinates, which are then converted to screen
							// coordinates for drawing.
							var debugRect = rs.ClientRectToScreen(new Rectangle(readCursor.area.X + captureArea.X, readCursor.area.Y + captureArea.Y, readCursor.area.Width, readCursor.area.Height));
							rs.highlightOld.DrawRectangle(debugRect, Color.GreenYellow, 2, itime: 3000);
							rs.highlightOld.DrawText(debugRect.Location, readCursor.str, Color.White, isize: 10, itime: 3000);
						}
						var s = readCursor.str;
						JsEventForwarder.DoEvent(new JsEventAlt1Pressed(s, cpos, wcpos), "", null, rs);

						textFound = true;
						Output.Log(s);
						// The patterns are tried in order and the first match wins. The character
						// class has no parentheses, so "Report Name (level: 5)" fails this pattern
						// and the next one, and is picked up by the level pattern below.
						var m = Regex.Match(s, @"^(Kick\/ban|Message|Quick Message|Trail|Join|Add Note|Delete|Remove friend|Temp ban|Edit Note) ([\w _,-]+)$");
						if (!handled && m.Success) { JsEventForwarder.OpenEvent("player", new Player(m.Groups[2].Value, exact:false).exportName, rs); handled = true; }
						m = Regex.Match(s, @"^(Report|Add friend|Add ignore) ([\w _,-]+)$");
						if (!handled && m.Success) { JsEventForwarder.OpenEvent("player", new Player(m.Groups[2].Value).exportName, rs); handled = true; }
						m = Regex.Match(s, @"^(Report|Walk here|Follow|Trade with|Req Assist|Report|Duel) ([\w _,-]+) \((skill|level):? [\d]+( \d+)?\)$");
						if (!handled && m.Success) { JsEventForwarder.OpenEvent("player", new Player(m.Groups[2].Value).exportName, rs); handled = true; }
						m = Regex.Match(s, @"^(Examine|Talk to|Trade) (.+?)(\(level:? \d+\))?$");
						if (!handled && m.Success) { JsEventForwarder.OpenEvent("object", m.Groups[2].Value, rs); handled = true; }
						m = Regex.Match(s, @"^(Examine|Info) (.+)$");
						if (!handled && m.Success) { JsEventForwarder.OpenEvent("object", m.Groups[2].Value, rs); handled = true; }

						JsEventForwarder.ActivateApp(s, rs);
					}
					// Chat OCR runs only when the context-menu read gave no text.
					if (!textFound) {
						var color = OCR.GetChatColor(img, 300, 50);
						var chat = OCR.ReadChat(img, color, OCR.chatfont, 300, 50);
						if (chat != null && chat.str != "")
						{
							if (Config.current.debugDraw) {
								var debugRect = rs.ClientRectToScreen(new Rectangle(chat.area.X + captureArea.X, chat.area.Y + captureArea.Y, chat.area.Width, chat.area.Height));
								rs.highlightOld.DrawRectangle(debugRect, Color.Green, 2, itime: 3000);
								rs.highlightOld.DrawText(debugRect.Location, chat.str, Color.White, isize: 10, itime: 3000);
							}
							var s = chat.str;
							Output.Log(s);
							textFound = true;
							JsEventForwarder.DoEvent(new JsEventAlt1Pressed(s, cpos, wcpos), "", null, rs);
							Match m;
							// This matches a short code after "i/" or "I/", such as "i/abcd", and
							// opens it as an image.
							m = Regex.Match(s, @"(\W|^)(i|I)/(\w{3,5})(\W|$)");
							if (!handled && m.Success) { Lib.OpenBrowserImg(m.Groups[3].Value); handled = true; }
							m = Regex.Match(s, @"(\W|^)(p|P)/(\w{1,12})(\W|$)");
							if (!handled && m.Success) { Process.Start(Constants.httpOrigin + "/pp-" + m.Groups[3].Value); handled = true; }
							// Some patterns only apply when the detected chat colour matches the
							// exact RGB value given here.
							if (color == Color.FromArgb(164, 153, 125)) {
								m = Regex.Match(s, @"^([\w -]{1,12})$");
								if (!handled && m.Success) { JsEventForwarder.OpenEvent("player", new Player(m.Groups[1].Value, exact:false).exportName, rs); handled = true; }
							}
							if (color == Color.FromArgb(255, 255, 255)) {
								m = Regex.Match(s, @"^(\] )?(To|From) ([\w -]{1,12})");
								if (!handled && m.Success) { JsEventForwarder.OpenEvent("player", new Player(m.Groups[3].Value, exact:false).exportName, rs); handled = true; }
								m = Regex.Match(s, @"^(\] )?([\w -]{2,12}):?$");
								if (!handled && m.Success) { JsEventForwarder.OpenEvent("player", new Player(m.Groups[2].Value, exact:false).exportName, rs); handled = true; }
							}
							// A preset loads only when its activator string equals the whole OCR
							// line exactly. The loop stops at the first preset that matches.
							if (color == Color.FromArgb(215, 195, 119) && !handled) {
								foreach (var preset in Config.current.presets) {
									if (preset.Value.activator == s) {
										Config.current.LoadPreset(preset.Key);
										handled = true;
										break;
									}
								}
							}
							m = Regex.Match(s, @"^([\w -]{1,12}) has logged (in|out)\.?$");
							if (!handled && m.Success) { JsEventForwarder.OpenEvent("player", new Player(m.Groups[1].Value, exact:false).exportName, rs); handled = true; }
							m = Regex.Match(s, @"News: ([\w -]{1,12}) (completed a|has achieved|has just achieved|has been awarded|has unlocked|has received)");
							if (!handled && m.Success) { JsEventForwarder.OpenEvent("player", new Player(m.Groups[1].Value, exact:false).exportName, rs); handled = true; }
							m = Regex.Match(s, @"^News: ([\w -]{1,12}) just died in");
							if (!handled && m.Success) { JsEventForwarder.OpenEvent("player", new Player(m.Groups[1].Value, exact:false).exportName, rs); handled = true; }

							m = Regex.Match(s, @"^([\w -]{1,12}) wishes to trade with you$");
							if (!handled && m.Success) { JsEventForwarder.OpenEvent("player", new Player(m.Groups[1].Value, exact:false).exportName, rs); handled = true; }

							// This needs four dash-separated digit groups of 2, 2, 3 and 8 digits.
							// Each group is copied into the query string in order.
							m = Regex.Match(s, @"\b(\d{2})-(\d{2})-(\d{3})-(\d{8})\b");
							if (!handled && m.Success) { Process.Start("http://services.runescape.com/m=forum/forums.ws?" + m.Groups[1].Value + "," + m.Groups[2].Value + "," + m.Groups[3].Value + "," + m.Groups[4].Value); handled = true; }

							m = Regex.Match(s, @"[pP]uush ((:?\w ?){5})");
							if (!handled && m.Success) { handled = true; PuushWarning.Alt1Pressed(m.Groups[1].Value.Replace(" ", "")); }

							JsEventForwarder.ActivateApp(s, rs);
						}
					}
				}
				// When neither OCR path found text, the pressed event is still raised, with an
				// empty string and the same cursor positions.
				if (!textFound) {
					JsEventForwarder.DoEvent(new JsEventAlt1Pressed(""
							, cpos
							, rs.ScreenToClient(cpos)
						), "", null, rs);
				}
			}
		}

		public static void UploadSelectArea(int delay)
		{
			// Runs the parameterless overload after the given delay.
			Lib.Delay(UploadSelectArea, delay, 1);
		}

		public static void UploadSelectArea()
		{
			// An empty id passes an empty string. Otherwise the id is passed with an "i/" prefix,
			// the same form the chat pattern above recognises.
			var id = Config.current.reservedImgId;
			AreaSelector.Start(ImgUploadedWindow.UploadBmp, id == "" ? "" : "i/" + id);
		}

	}
}
