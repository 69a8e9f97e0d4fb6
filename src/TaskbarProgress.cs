/*
 * Shows a progress state and value on a window's taskbar button through the shell's
 * ITaskbarList3. Without WPF (the Mono build) stubs/Windows serves the taskbar instance.
 */
using System;
using System.Runtime.InteropServices;

namespace Velrorel.Alt1
{
    static partial class TaskbarProgress
    {
        public enum TaskbarStates
        {
            NoProgress = 0,
            Indeterminate = 0x1,
            Normal = 0x2,
            Error = 0x4,
            Paused = 0x8
        }

        [ComImport, Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface ITaskbarList3
        {
            // ITaskbarList
            [PreserveSig] void HrInit();
            [PreserveSig] void AddTab(IntPtr hwnd);
            [PreserveSig] void DeleteTab(IntPtr hwnd);
            [PreserveSig] void ActivateTab(IntPtr hwnd);
            [PreserveSig] void SetActiveAlt(IntPtr hwnd);
            // ITaskbarList2
            [PreserveSig] void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fFullscreen);
            // ITaskbarList3
            [PreserveSig] void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal);
            [PreserveSig] void SetProgressState(IntPtr hwnd, TaskbarStates state);
        }

#if WPF
        [ComImport, Guid("56FDF344-FD6D-11d0-958A-006097C9A090"), ClassInterface(ClassInterfaceType.None)]
        class TaskbarInstance
        {
        }
#endif

        static readonly ITaskbarList3 taskbar = (ITaskbarList3)new TaskbarInstance();

        static TaskbarProgress()
        {
            taskbar.HrInit();
        }

        public static void SetState(IntPtr hwnd, TaskbarStates state)
        {
            taskbar.SetProgressState(hwnd, state);
        }

        public static void SetValue(IntPtr hwnd, double value, double max)
        {
            taskbar.SetProgressValue(hwnd, (ulong)value, (ulong)max);
        }
    }
}
