/*
 * Binds system-wide hotkeys. Each key combination is registered for a hidden window made on the
 * thread of the first registration; its WM_HOTKEY messages are turned back into the Keys value
 * (key code plus Alt, Control and Shift) and raised as HotKeyPressed.
 */
using System;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    public class BoundHotkey
    {
        public Keys keys;
        public int id;
    }

    public class HotKeyEventArgs : EventArgs
    {
        public readonly Keys KeyData;

        public HotKeyEventArgs(Keys keyData)
        {
            KeyData = keyData;
        }
    }

    public static class HotKeyManager
    {
        const uint MOD_ALT = 1, MOD_CONTROL = 2, MOD_SHIFT = 4;

        public static event EventHandler<HotKeyEventArgs> HotKeyPressed;

        static HotkeyWindow window;
        static int lastId = 0;

        /// <summary>
        /// Returns null for a combination without a key and when the system refuses the binding,
        /// for example because another program holds it.
        /// </summary>
        public static BoundHotkey RegisterHotKey(Keys keys)
        {
            var vk = keys & Keys.KeyCode;
            if (vk == Keys.None) return null;
            if (window == null) window = new HotkeyWindow();

            uint mods = ((keys & Keys.Alt) != 0 ? MOD_ALT : 0) | ((keys & Keys.Control) != 0 ? MOD_CONTROL : 0) | ((keys & Keys.Shift) != 0 ? MOD_SHIFT : 0);
            int id = ++lastId;
            if (!WinApiPlug.RegisterHotKey(window.Handle, id, mods, (uint)vk)) return null;
            return new BoundHotkey { keys = keys, id = id };
        }

        public static void UnregisterHotKey(BoundHotkey hotkey)
        {
            if (window != null) WinApiPlug.UnregisterHotKey(window.Handle, hotkey.id);
        }

        /// <summary>
        /// Never shown; exists for its handle, which receives WM_HOTKEY with the id in wParam and
        /// the key code and modifiers in the high and low words of lParam.
        /// </summary>
        public class HotkeyWindow : Form
        {
            public HotkeyWindow()
            {
                CreateHandle();
            }

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WinApiPlug.WM_HOTKEY)
                {
                    long l = (long)m.LParam;
                    var keys = (Keys)((l >> 16) & 0xFFFF);
                    if ((l & MOD_ALT) != 0) keys |= Keys.Alt;
                    if ((l & MOD_CONTROL) != 0) keys |= Keys.Control;
                    if ((l & MOD_SHIFT) != 0) keys |= Keys.Shift;
                    HotKeyPressed?.Invoke(null, new HotKeyEventArgs(keys));
                }
                base.WndProc(ref m);
            }
        }
    }
}
