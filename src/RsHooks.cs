/*
 * The hooks that the native library puts into a game client's process: frames for the DirectX and
 * OpenGL captures, the fps readout and cap, and the GL session.
 */
using System;
using Velrorel.Alt1.WindowCapture;

namespace Velrorel.Alt1
{
    public class RsHooks
    {
        /// <summary>The client window that was hooked last.</summary>
        public static IntPtr hookedHwnd = IntPtr.Zero;

        public readonly uint pid;
        public readonly IntPtr hwnd;
        public Alt1Native.HookType hooktype = Alt1Native.HookType.None;
        public int currentFpsCap = 0;

        public RsHooks(uint pid, IntPtr hwnd)
        {
            this.pid = pid;
            this.hwnd = hwnd;
        }

        public bool hooked
        {
            get { return hooktype != Alt1Native.HookType.None; }
        }

        /// <summary>Hooks the client when a hooked capture method, the fps readout or the fps cap wants it.</summary>
        public void HookIfNeeded(RsInstance rs)
        {
            bool needed = rs.capturer.GetMethod() != CaptureMethod.Desktop || Config.current.showFps || Config.current.enableFpsCap;
            if (!needed || hooked) return;
            hooktype = Alt1Native.HookProcess(pid, hwnd);
            if (hooked) hookedHwnd = hwnd;
        }

        public void SetFpsCap(int cap)
        {
            if (hooked && Alt1Native.SetFpsCap(pid, cap)) currentFpsCap = cap;
        }

        /// <summary>-1 without a hook.</summary>
        public double GetFps()
        {
            return Alt1Native.GetFps(pid);
        }

        public Alt1Native.GlSessionInfo GetGlSessionInfo()
        {
            return Alt1Native.GetGlSessionInfo(pid);
        }

        /// <summary>Ends the client's GL session.</summary>
        public void KillGlSession()
        {
            Alt1Native.KillGlSession(pid);
        }
    }
}
