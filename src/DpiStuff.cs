/*
 * Reports how strongly displays are scaled, and reads or toggles the DPIUNAWARE compatibility flag
 * for each game client executable found. The scale queries use per-monitor DPI when
 * Program.DpiPerMonitor is set, and otherwise the single system DPI. GetRsClientExes supplies the
 * paths that GetRsDpiSetting looks up as value names under the current user's Layers registry key.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Velrorel.Alt1
{
    class DpiStuff
    {
        public static SizeF GetWindowScale(IntPtr window)
        {
            if (Program.DpiPerMonitor)
                return WinApiPlug.GetDpiForMonitor(WinApiPlug.MonitorFromWindow(window, WinApiPlug.MONITOR.DEFAULTTONEAREST));
            else
                return Program.systemDpiSize;
        }

        public static int CountScaledMonitors()
        {
            if (Program.DpiPerMonitor)
            {
                int ret = 0;
                // The callback runs once per monitor and adds one for each monitor not at unit
                // scale; returning true keeps the enumeration going.
                WinApiPlug.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero,
                    (IntPtr hMonitor, IntPtr hdcMonitor, ref WinApiPlug.RECT lprcMonitor, IntPtr dwData) =>
                    {
                        ret += Lib.IsUnitScale(WinApiPlug.GetDpiForMonitor(hMonitor)) ? 0 : 1;
                        return true;
                    }, IntPtr.Zero);

                return ret;
            }
            else
            {
                // With only a system DPI there is a single scale, so the count is 0 or 1.
                return Lib.IsUnitScale(Program.systemDpiSize) ? 0 : 1;
            }
        }


        public enum SetDPIEnum
        {
            On,
            Off,
            None
		}

        public static List<string> GetRsClientExes()
        {
			var possiblepaths = new List<string>() { 
				@"C:\ProgramData\Jagex\launcher\rs2client.exe",
				@"C:\ProgramData\Jagex\launcher\BETA\rs2client.exe",
				@"C:\Program Files (x86)\Steam\steamapps\common\RuneScape\launcher\rs2client.exe",
				@"C:\Program Files\Steam\steamapps\common\RuneScape\launcher\rs2client.exe",
			};
			// Only files that exist are kept, so an empty list makes GetRsDpiSetting change
			// nothing and return true.
			return possiblepaths.Where(File.Exists).Distinct().ToList();
		}

        public static bool GetRsDpiSetting(SetDPIEnum setdpi = SetDPIEnum.None)
        {
            using var layersregkey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers", true);
            // A missing key gives false without reading or writing anything.
            if (layersregkey == null) return false;

            var paths = GetRsClientExes();
            var allok = true;

            foreach (var path in paths)
            {
                var cur = layersregkey.GetValue(path) as string ?? "";
                // Example: "~ A B" splits into [A, B], dropping the leading marker and empty
                // pieces.
                var options = Regex.Split(cur, @"\s").Where(q => q != "" && q != "~").ToList();

                var hasdpi = options.Contains("DPIUNAWARE");

                var changed = false;

                if (setdpi == SetDPIEnum.On && !hasdpi)
                {
                    // The flag goes before the last two entries, or first if fewer exist: [A, B,
                    // C] becomes [A, DPIUNAWARE, B, C].
                    options.Insert(Math.Max(0, options.Count - 2), "DPIUNAWARE");
                    changed = true;
                }
                else if (setdpi == SetDPIEnum.Off && hasdpi)
                {
                    options.Remove("DPIUNAWARE");
                    changed = true;
                }
                else
                {
                    // Only paths left unchanged count toward the result, so with On it is true
                    // only if every such path already had the flag.
                    allok &= hasdpi;
                }

                if (changed)
                {
                    if (options.Count == 0)
                    {
                        // An emptied list deletes the value rather than writing a bare marker.
                        layersregkey.DeleteValue(path);
                        Output.Log("removed compat setting for " + path + " in Software\\Microsoft\\Windows NT\\CurrentVersion\\AppCompatFlags\\Layers, (was " + cur + ")");
                    }
                    else
                    {
                        layersregkey.SetValue(path, "~ " + string.Join(" ", options));
                        Output.Log("updated compat setting for " + path + " in Software\\Microsoft\\Windows NT\\CurrentVersion\\AppCompatFlags\\Layers, (was " + cur + ")");
                    }
                }
            }

            return allok;
        }
    }
}
