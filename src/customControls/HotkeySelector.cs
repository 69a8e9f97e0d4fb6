/*
 * A label that works as a hotkey picker. Clicking focuses it and shows "Select hotkey"; releasing
 * a key then tries to register that key through HotKeyManager and shows the resulting key. Every
 * change of binding goes through SetBinding and is passed to callback. Short messages temporarily
 * replace the text through TextOverWrite and a one-shot timer. Selection ends by giving focus to a
 * hidden child label, which raises LostFocus and redraws the key name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1.customControls
{
    class HotkeySelector : Label
    {
        /// <summary>
        /// Called with each new binding, which can be null when nothing is bound.
        /// </summary>
        public Action<BoundHotkey> callback;
        public BoundHotkey binding;

        /// <summary>
        /// A hidden child label that takes focus when selection ends, so this control loses focus
        /// and shows the key name again.
        /// </summary>
        Label focusdump;

        /// <summary>
        /// While non-empty, SetText shows this string instead of the key or the prompt.
        /// </summary>
        public string TextOverWrite = "";
        private Keys _key;

        public Keys key
        {
            get
            {
                return _key;
            }

            set
            {
                _key = value;
                // Assigning a key also ends selection mode when the control sits on a form.
                var form = FindForm();
                if (focusdump!=null&&form!=null)
                {
                    form.ActiveControl = focusdump;
                }
                SetText();
                
            }
        }

        private void SetText()
        {
            if (TextOverWrite == "")
            {
                var text = "";
                // While focused the prompt is shown whatever the current key is.
                if (Focused) text = "Select hotkey";
                else
                {
                    text = new KeysConverter().ConvertToString(key);
                    // Used when KeysConverter gives no name, showing the raw number, e.g. "Unknown
                    // #255".
                    if (text == "") text = "Unknown #" + (int)key;
                    
                }
                // The comparison avoids setting Text to the same value, since TextChanged calls
                // SetText again.
                if (text != Text) Text = text;
            }
            else
            {
                this.Text = TextOverWrite;
            }
        }

        private void ShowMessage(string message, int time)
        {
            TextOverWrite = message;
            // A WinForms timer ticks on the UI thread; it stops and disposes itself on its first
            // tick. Each call starts its own timer, and the first one to tick clears the override.
            var t = new Timer();
            t.Tick += (sender, a) =>
            {
                TextOverWrite = "";
                SetText();
                t.Stop();
                t.Dispose();
            };
            t.Interval = time;
            t.Start();
            SetText();
        }

        public HotkeySelector():base()
        {
            Padding = new Padding(2);
            BorderStyle = BorderStyle.Fixed3D;
            TextAlign = ContentAlignment.MiddleCenter;
            BackColor = Color.FromKnownColor(KnownColor.Control);
            Cursor = Cursors.Hand;


            focusdump = new Label();
            focusdump.Visible = false;
            Controls.Add(focusdump);

            GotFocus += (sender, e) =>
            {
                SetText();
            };

            LostFocus += (sender, e) =>
            {
                SetText();
            };
            // Any outside change to Text is replaced by the computed text.
            TextChanged += (sender, e) =>
            {
                SetText();
            };
            Click += (sender, e) =>
            {
                Focus();
            };
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            var kc = e.KeyData;
            // Marks the key as consumed so it goes no further.
            e.Handled = true;
            e.SuppressKeyPress = true;

            // KeyData includes modifier bits, so the range checks match only unmodified digits,
            // letters and Space, plus lone Shift, Ctrl or Alt keys. Those end up rejected at the
            // !notallowed check, while combinations such as Ctrl+A pass because their value lies
            // above Keys.Z.
            var notallowed = true;
            if (kc>=Keys.D0&& kc<=Keys.D9) notallowed = false;
            if (kc>=Keys.A && kc<=Keys.Z) notallowed = false;
            if (kc == Keys.Space) notallowed = false;
            if (e.KeyCode == Keys.ShiftKey) notallowed = false;
            if (e.KeyCode == Keys.ControlKey) notallowed = false;
            if (e.KeyCode == Keys.Menu) notallowed = false;

            // Escape only drops focus and leaves the binding unchanged.
            if (kc == Keys.Escape)
            {
                var form = FindForm();
                if (focusdump != null && form!=null)
                {
                    form.ActiveControl = focusdump;
                }
                return;
            }
            // Back or Delete removes the current binding. The handler then continues with
            // Keys.None, which is not in the rejected set, and TryRegister is called with it.
            if (kc == Keys.Back || kc == Keys.Delete)
            {
                if (binding != null)
                {
                    HotKeyManager.UnregisterHotKey(binding);
                    binding = null;
                }
                ShowMessage("Removed", 700);
                kc = Keys.None;
            }
            var kcs = new KeysConverter().ConvertToString(kc);
            if (!notallowed)
            {
                ShowMessage("'" + kcs + "' not allowed", 700);
                return;
            }

            TryRegister(kc);

            // Shows whatever binding ended up in place, e.g. the old key when a new registration
            // failed and the old one was restored.
            key = binding != null ? binding.keys : Keys.None;
        }

        private void SetBinding(BoundHotkey bind)
        {
            this.binding = bind;
            if (callback != null)
            {
                callback(bind);
            }
        }

        private void TryRegister(Keys keys)
        {
            // An id of 0 is treated as not registered, so there is nothing to unregister.
            if (this.binding!=null && this.binding.id != 0)
            {
                HotKeyManager.UnregisterHotKey(this.binding);
            }
            var bind = HotKeyManager.RegisterHotKey(keys);
            if (bind != null)
            {
                SetBinding(bind); ;
            }
            else
            {
                // The old keys were unregistered above, so after a failure they are registered
                // again; if that also fails, the binding is cleared.
                if (binding != null)
                {
                    var oldbin = HotKeyManager.RegisterHotKey(binding.keys);
                    if (oldbin == null) SetBinding(null);
                    else SetBinding(oldbin);
                    ShowMessage("Failed to bind", 700);
                }
                else
                {
                    SetBinding(null);
                }
            }
        }

        /// <summary>
        /// Returning true claims every dialog key, including Tab and Escape, so the form acts on
        /// none of them while this control has focus.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            //Makes enter keydown not cause form accept event

            return true;
        }
    }
}
