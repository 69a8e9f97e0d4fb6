/*
 * Stands in for the shell's taskbar list (ITaskbarList3) in the Mono build: X has no taskbar
 * progress, so every call is taken and nothing is shown.
 */
using System;

namespace Velrorel.Alt1
{
    static partial class TaskbarProgress
    {
        class TaskbarInstance : ITaskbarList3
        {
            public void HrInit() { }
            public void AddTab(IntPtr hwnd) { }
            public void DeleteTab(IntPtr hwnd) { }
            public void ActivateTab(IntPtr hwnd) { }
            public void SetActiveAlt(IntPtr hwnd) { }
            public void MarkFullscreenWindow(IntPtr hwnd, bool fFullscreen) { }
            public void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal) { }
            public void SetProgressState(IntPtr hwnd, TaskbarStates state) { }
        }
    }
}
