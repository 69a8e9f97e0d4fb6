/*
 * The hooks that the native library puts into a game client's process: frames for the DirectX and
 * OpenGL captures, the fps readout and cap, and the GL session. The native library is not to be had
 * here and has no hook, so a client is never hooked: HookIfNeeded notes once that a hook is wanted,
 * and the callers take their unhooked ways (no fps, desktop capture).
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
        bool noted = false;

        public RsHooks(uint pid, IntPtr hwnd)
        {
            this.pid = pid;
            this.hwnd = hwnd;
        }

        public bool hooked
        {
            get { return hooktype != Alt1Native.HookType.None; }
        }

        /// <summary>A hook is wanted for a hooked capture method, the fps readout or the fps cap.</summary>
        public void HookIfNeeded(RsInstance rs)
        {
            bool needed = rs.capturer.GetMethod() != CaptureMethod.Desktop || Config.current.showFps || Config.current.enableFpsCap;
            if (!needed || hooked || noted) return;
            noted = true;
            Output.Log("client " + pid + " wants a hook, but there is none to put in");
        }

        public void SetFpsCap(int cap)
        {
            if (hooked) currentFpsCap = cap;
        }

        /// <summary>-1 without a hook.</summary>
        public double GetFps()
        {
            return -1;
        }

        public Alt1Native.GlSessionInfo GetGlSessionInfo()
        {
            return Alt1Native.GlSessionInfo.Empty();
        }

        /// <summary>Ends the client's GL session; there is none without a hook.</summary>
        public void KillGlSession()
        {
        }
    }
}
