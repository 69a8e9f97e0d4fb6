/*
 * Follows top-level windows system-wide through window event hooks, delivered on the thread that
 * called Start (the main thread). A game client window that is created, shown, or moved or resized
 * into a match is linked as an RsInstance; a linked window that is hidden or destroyed is removed.
 * A new foreground window refreshes every client's focus state, and WindowTracker hears of each
 * handled event (as moving during a move, as ended when a move or resize ends).
 */
using System;

namespace Velrorel.Alt1
{
    static class WinEventHook
    {
        // Held here so the callback outlives the hooks that call it.
        static readonly WinApiPlug.WinEventDelegate callback = OnEvent;

        public static void Start()
        {
            WinApiPlug.SetWinEventHook(WinApiPlug.EVENT_SYSTEM_FOREGROUND, WinApiPlug.EVENT_SYSTEM_MOVESIZEEND, IntPtr.Zero, callback, 0, 0, WinApiPlug.WINEVENT_OUTOFCONTEXT);
            WinApiPlug.SetWinEventHook(WinApiPlug.EVENT_OBJECT_CREATE, WinApiPlug.EVENT_OBJECT_LOCATIONCHANGE, IntPtr.Zero, callback, 0, 0, WinApiPlug.WINEVENT_OUTOFCONTEXT);
        }

        static void OnEvent(IntPtr hook, uint ev, IntPtr hwnd, int idObject, int idChild, uint thread, uint time)
        {
            // Only events about a window itself (OBJID_WINDOW, CHILDID_SELF), not its caret,
            // cursor or parts.
            if (idObject != 0 || idChild != 0 || hwnd == IntPtr.Zero) return;

            switch (ev)
            {
                case WinApiPlug.EVENT_SYSTEM_FOREGROUND:
                    RsInstance.FixFpsCaps();
                    break;
                case WinApiPlug.EVENT_OBJECT_DESTROY:
                case WinApiPlug.EVENT_OBJECT_HIDE:
                    if (RsInstance.IsLinkedHwnd(hwnd))
                    {
                        Output.Log(WinApiPlug.eventNames[ev] + ": client window gone");
                        RsInstance.RemoveRsInstance(hwnd);
                    }
                    break;
                case WinApiPlug.EVENT_OBJECT_CREATE:
                case WinApiPlug.EVENT_OBJECT_SHOW:
                case WinApiPlug.EVENT_OBJECT_LOCATIONCHANGE:
                    if (!RsInstance.IsLinkedHwnd(hwnd) && RsInstance.IsRsHwnd(hwnd))
                    {
                        Output.Log(WinApiPlug.eventNames[ev] + ": client window found");
                        RsInstance.AddRsInstance(hwnd);
                    }
                    break;
                case WinApiPlug.EVENT_SYSTEM_MOVESIZEEND:
                    break;
                default:
                    return;
            }
            WindowTracker.WindowMoved(hwnd, ev == WinApiPlug.EVENT_OBJECT_LOCATIONCHANGE, ev == WinApiPlug.EVENT_SYSTEM_MOVESIZEEND);
        }
    }
}
