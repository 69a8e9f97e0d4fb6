/*
 * Stands in for the maker's native library (CPU feature detection, vectorised image search and the
 * hooks into the game client), which cannot be had. It reports no vector features, searches images
 * in plain managed code and has no hook: a client is never hooked, so it has no fps, no GL session
 * and no frame to hand to the hooked captures. The hook DLLs that the uninstall checks ship beside it
 * as blank files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Velrorel.Alt1
{
    public static unsafe class Alt1Native
    {
        [Flags]
        public enum CpuFeatureFlags
        {
            none = 0,
            using_mm128 = 1,
            using_mm256 = 2,
            vector_disabled = 4,
        }

        public enum HookType
        {
            None, OldGlHook, Alt1GlHook, IncompatibleGlHook
        }

        /// <summary>A 4 byte a pixel picture (blue, green, red, alpha), rows without padding.</summary>
        public struct CppImageData
        {
            public int width;
            public int height;
            public byte* data;
        }

        public struct CppRectangle
        {
            public int x, y, width, height;

            public static CppRectangle FromRect(Rectangle r)
            {
                return new CppRectangle { x = r.X, y = r.Y, width = r.Width, height = r.Height };
            }
        }

        public struct CppPoint
        {
            public int x, y;

            public Point ToPoint()
            {
                return new Point(x, y);
            }
        }

        /// <summary>Memory use of the GL capture session in a hooked client.</summary>
        public struct GlSessionInfo
        {
            public long heapsize;
            public long heapfree;

            public static GlSessionInfo Empty()
            {
                return new GlSessionInfo();
            }
        }

        public static CpuFeatureFlags CpuFeatures()
        {
            return CpuFeatureFlags.none;
        }

        /// <summary>Puts the hook into a client process; None when it could not.</summary>
        public static HookType HookProcess(uint pid, IntPtr hwnd)
        {
            return HookType.None;
        }

        /// <summary>The hooked client's frames a second, -1 when it is not hooked.</summary>
        public static double GetFps(uint pid)
        {
            return -1;
        }

        public static bool SetFpsCap(uint pid, int cap)
        {
            return false;
        }

        public static GlSessionInfo GetGlSessionInfo(uint pid)
        {
            return GlSessionInfo.Empty();
        }

        public static void KillGlSession(uint pid)
        {
        }

        /// <summary>Copies area of the hooked client's last frame (DirectX or OpenGL) into buf; false when there is none.</summary>
        public static bool CaptureHooked(IntPtr hwnd, bool opengl, ref CppImageData buf, CppRectangle area)
        {
            return false;
        }

        /// <summary>
        /// Every place in area (column by column) where needle fits into buf: no pixel differs by more
        /// than maxdif (the sum over red, green and blue, weighed by the needle's alpha).
        /// </summary>
        public static void FindSubImg(out CppPoint[] output, out int count, ref CppImageData buf, ref CppImageData needle, CppRectangle area, int maxdif)
        {
            var found = new List<CppPoint>();
            for (int x = area.x; x <= area.x + area.width - needle.width; x++)
            {
                for (int y = area.y; y <= area.y + area.height - needle.height; y++)
                {
                    bool fits = true;
                    for (int i = 0; i < needle.width * needle.height && fits; i++)
                    {
                        byte* n = needle.data + i * 4;
                        byte* b = buf.data + ((x + i % needle.width) + (y + i / needle.width) * buf.width) * 4;
                        fits = (Math.Abs(b[0] - n[0]) + Math.Abs(b[1] - n[1]) + Math.Abs(b[2] - n[2])) * n[3] / 255 <= maxdif;
                    }
                    if (fits) found.Add(new CppPoint { x = x, y = y });
                }
            }
            output = found.ToArray();
            count = found.Count;
        }
    }
}
