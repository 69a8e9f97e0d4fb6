/*
 * Holds app messages and shows them in a borderless, always-on-top popup that closes when it loses
 * focus. MessageWindow reads the shared MessageCentre.messages list, lists up to maxMessages
 * titles on the right and shows the selected message's title, text and up to two action buttons on
 * the left. Clicking a list entry calls SelectMessage, which marks it read and recolours every
 * entry. The action button opens an http URL in the browser or hands any other URL to
 * Alt1Commands. Layout values set in code are given at design scale and converted through the
 * factor that ScaleControl accumulates.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    /// <summary>
    /// Carries the same content as Alt1Message, but with a single time and no read or notice flags.
    /// </summary>
    public class Alt1MessageImport
    {
        public string title;
        public string text;
        public string url;
        public string discussUrl;
        public long time;
        public Alt1MessageType type;
    }

    public class Alt1Message
    {
        public string title;
        public string text;
        public string url;
        public string discussUrl;
        public long receiveTime;
        public long sendTime;
        /// <summary>
        /// Set true when the constructor shows the message or SelectMessage picks it; unread
        /// entries get a yellow highlight in the list.
        /// </summary>
        public bool read;
        public bool noticeUser;
        public Alt1MessageType type;
    }

    public class MessageWindow : Form
    {
        public static MessageWindow Create()
        {
            return new MessageWindow(null);
        }

        public static MessageWindow Create(Alt1Message mes)
        {
            return new MessageWindow(mes);
        }

        /// <summary>
        /// Static, so the cap applies to every window, and only the first entries in list order are
        /// shown: 6 rows at 24 px steps from y 10 end at 154, inside the 166 px list panel.
        /// </summary>
        public static int maxMessages = 6;

        public Alt1Message curMessage;
        public List<Alt1Message> messages;

        private System.ComponentModel.IContainer components = null;
        private customControls.BorderedPanel borderedPanel1;
        private customControls.BorderedPanel messageListPanel;
        private Label messageTitle;
        private Label messageText;
        private customControls.AppListButton messageUrlButton;
        private customControls.AppListButton messageDiscussButton;

        /// <summary>
        /// Product of all ScaleControl factors so far; it starts at 1, so sizes pass through
        /// unchanged until scaling happens.
        /// </summary>
        SizeF cScale = new SizeF(1, 1);
        private MessageWindow(Alt1Message mes)
        {
            InitializeComponent();

            // Keeps a reference to the shared list, not a copy. With no message given, the first
            // entry is shown; with an empty list, curMessage stays null and DrawMessage shows the
            // empty state.
            messages = MessageCentre.messages;

            if(mes == null && messages.Count != 0)
            {
                mes = messages[0];
            }
            curMessage = mes;


            messageUrlButton.Click += MessageUrlButton_Click;
            messageDiscussButton.Click += MessageDiscussButton_Click;

            if (curMessage != null)
            {
                curMessage.read = true;
            }

            // Both draws need curMessage set first, because the list uses it to pick the
            // highlighted entry.
            DrawMessageList();
            DrawMessage();

            Shown += (s, e) => { Activate(); };

            // Activating on Shown gives the popup focus, so a click anywhere else deactivates it
            // and closes it.
            Deactivate += (s, e) => { Close(); };

            // Centres the window on the cursor, then moves it 100 px down: with the cursor at
            // (500,400) and a 365x196 window, the top-left is (318,402).
            var cr = new Rectangle(System.Windows.Forms.Cursor.Position.X - this.Width/2, System.Windows.Forms.Cursor.Position.Y - this.Height/2, this.Width, this.Height);
            cr.Y += 100;
            // Inflating by 5 before MoveInScreen and shrinking afterwards gives MoveInScreen a
            // rectangle with a 5 px margin on each side; the result goes through MoveInScreen once
            // more at its real size.
            cr.Inflate(5, 5);
            cr = Lib.MoveInScreen(cr);
            cr.Inflate(-5, -5);
            this.Bounds = Lib.MoveInScreen(cr);
            Show();

        }

        private void MessageDiscussButton_Click(object sender, EventArgs e)
        {
            Lib.OpenBrowser(curMessage.discussUrl);
        }

        private void MessageUrlButton_Click(object sender, EventArgs e)
        {
            // With no message or an empty URL, the click does nothing.
            if (curMessage == null) { return; }
            if (curMessage.url == null || curMessage.url == "") { return; }

            if (Lib.IsHttpUrl(curMessage.url))
            {
                Lib.OpenBrowser(curMessage.url);
            }
            else
            {
                // Any URL that is not http is treated as an app command.
                Alt1Commands.ProcessUrl(curMessage.url, CommandSource.Unkown);
            }
        }

        public void SelectMessage(Alt1Message mes)
        {
            curMessage = mes;
            curMessage.read = true;
            Config.current.Invalidate();
            DrawMessage();

            // The new message is marked read before this loop, so the previous selection, already
            // read, turns transparent rather than yellow.
            foreach(var o in messageListPanel.Controls)
            {
                var line = o as customControls.AppListButton;
                if (line == null) { continue; }
                var mesg = line.Tag as Alt1Message;

                // Same three-way rule as DrawMessageList: the selected entry is blue-grey, unread
                // entries are yellow, both at alpha 80, and all others are transparent.
                if (mesg == curMessage)
                {
                    line.activeColor = Color.FromArgb(80, 147, 172, 198);
                }else
                if (!mesg.read){
                    line.activeColor = Color.FromArgb(80, 255, 255, 0);
                }
                else
                {
                    line.activeColor = Color.Transparent;
                }

            }
        }

        public void DrawMessage()
        {
            if(curMessage == null)
            {
                messageTitle.Text = "No messages";
                messageText.Text = "";
                messageUrlButton.Visible = false;
                messageDiscussButton.Visible = false;
                return;
            }
            messageTitle.Text = curMessage.title;
            messageText.Text = curMessage.text;

            // The Discuss button appears only for http discussion links.
            messageDiscussButton.Visible = Lib.IsHttpUrl(curMessage.discussUrl);

            // A URL that parses as an app command takes priority over the plain http check below,
            // and the command type chooses the label and icon.
            var cmd = Alt1Commands.ParseUrl(curMessage.url);

            if(cmd != null)
            {
                messageUrlButton.Visible = true;

                if(cmd.type == "addapp") 
                {
                    messageUrlButton.appText = "Add app";
                    messageUrlButton.icon = Properties.Resources.iconimg;
                }else if(cmd.type == "browser")
                {
                    messageUrlButton.appText = "Open link";
                    messageUrlButton.icon = Properties.Resources.chromiumIcom;
                }else
                {
                    messageUrlButton.appText = "Go to link";
                    messageUrlButton.icon = null;
                }
            }
            else if (Lib.IsHttpUrl(curMessage.url))
            {
                messageUrlButton.appText = "Go to url";
                messageUrlButton.icon = Properties.Resources.globeicon;
                messageUrlButton.Visible = true;
            }else
            {
                messageUrlButton.Visible = false;
            }


        }

        public void DrawMessageList()
        {
            messageListPanel.SuspendLayout();
            int y = 10;
            var ct = 0;
            foreach(var mes in messages)
            {
                if(ct >= maxMessages)
                {
                    break; 
                }
                var line = new customControls.AppListButton();
                line.Tag = mes;
                // The handler reads the clicked control's Tag instead of capturing mes, so it
                // selects the message that button was built for.
                line.Click += (s, e) => { SelectMessage((s as Control).Tag as Alt1Message); };
                line.appText = mes.title;
                // Design sizes are converted through cScale: at factor 1.25, the width 131 becomes
                // round(163.75) = 164.
                line.Width = sizeX(131);
                line.Height = sizeY(24);
                line.Left = sizeX(32);
                line.Top = sizeY(y);

                if (mes == curMessage)
                {
                    line.activeColor = Color.FromArgb(80, 147, 172, 198);
                }else
                if (!mes.read){
                    line.activeColor = Color.FromArgb(80, 255, 255, 0);
                }
                else
                {
                    line.activeColor = Color.Transparent;
                }

                messageListPanel.Controls.Add(line);
                y += 24;
                ct++;
            }
            messageListPanel.ResumeLayout();
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Each scale step is multiplied in, so controls created later in code match the size
            // of controls the designer placed.
            cScale = new SizeF(cScale.Width * factor.Width, cScale.Height * factor.Height);
            base.ScaleControl(factor, specified);
        }

        int sizeX(int size)
        {
            return (int)Math.Round (size * cScale.Width);
        }

        int sizeY(int size)
        {
            return (int)Math.Round(size * cScale.Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.borderedPanel1 = new customControls.BorderedPanel();
            this.messageDiscussButton = new customControls.AppListButton();
            this.messageUrlButton = new customControls.AppListButton();
            this.messageText = new Label();
            this.messageTitle = new Label();
            this.messageListPanel = new customControls.BorderedPanel();
            this.borderedPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // borderedPanel1
            // 
            this.borderedPanel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.borderedPanel1.BackColor = Color.Transparent;
            this.borderedPanel1.borderColor = Color.Black;
            this.borderedPanel1.borderRadius = 10F;
            this.borderedPanel1.borderWidth = 1F;
            this.borderedPanel1.Controls.Add(this.messageDiscussButton);
            this.borderedPanel1.Controls.Add(this.messageUrlButton);
            this.borderedPanel1.Controls.Add(this.messageText);
            this.borderedPanel1.Controls.Add(this.messageTitle);
            this.borderedPanel1.gradientAngle = 90F;
            this.borderedPanel1.gradientEnd = Color.FromArgb(210, 210, 210);
            this.borderedPanel1.gradientStart = Color.FromArgb(240, 240, 240);
            this.borderedPanel1.Location = new Point(0, 0);
            this.borderedPanel1.Name = "borderedPanel1";
            this.borderedPanel1.Size = new Size(214, 196);
            this.borderedPanel1.TabIndex = 0;
            // 
            // messageDiscussButton
            // 
            this.messageDiscussButton.activeColor = Color.Transparent;
            this.messageDiscussButton.appText = "Discuss";
            this.messageDiscussButton.Cursor = Cursors.Default;
            this.messageDiscussButton.Font = new Font("Microsoft Sans Serif", 10F);
            this.messageDiscussButton.hoverColor = Color.FromArgb(100, 100, 100);
            this.messageDiscussButton.icon = Properties.Resources.forums;
            this.messageDiscussButton.Location = new Point(10, 162);
            this.messageDiscussButton.Name = "messageDiscussButton";
            this.messageDiscussButton.showCloseButton = false;
            this.messageDiscussButton.Size = new Size(97, 24);
            this.messageDiscussButton.spaceImg = true;
            this.messageDiscussButton.TabIndex = 3;
            // 
            // messageUrlButton
            // 
            this.messageUrlButton.activeColor = Color.Transparent;
            this.messageUrlButton.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.messageUrlButton.appText = "";
            this.messageUrlButton.Cursor = Cursors.Default;
            this.messageUrlButton.Font = new Font("Microsoft Sans Serif", 10F);
            this.messageUrlButton.hoverColor = Color.FromArgb(100, 100, 100);
            this.messageUrlButton.icon = null;
            this.messageUrlButton.Location = new Point(107, 162);
            this.messageUrlButton.Name = "messageUrlButton";
            this.messageUrlButton.showCloseButton = false;
            this.messageUrlButton.Size = new Size(97, 24);
            this.messageUrlButton.spaceImg = true;
            this.messageUrlButton.TabIndex = 2;
            this.messageUrlButton.Visible = false;
            // 
            // messageText
            // 
            this.messageText.AutoSize = true;
            this.messageText.Location = new Point(0, 28);
            this.messageText.MaximumSize = new Size(214, 0);
            this.messageText.Name = "messageText";
            this.messageText.Padding = new Padding(5, 0, 5, 5);
            this.messageText.Size = new Size(86, 18);
            this.messageText.TabIndex = 1;
            this.messageText.Text = "Message body";
            // 
            // messageTitle
            // 
            this.messageTitle.Dock = DockStyle.Top;
            this.messageTitle.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.messageTitle.Location = new Point(0, 0);
            this.messageTitle.Margin = new Padding(5);
            this.messageTitle.Name = "messageTitle";
            this.messageTitle.Size = new Size(214, 30);
            this.messageTitle.TabIndex = 0;
            this.messageTitle.Text = "Title";
            this.messageTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // messageListPanel
            // 
            this.messageListPanel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.messageListPanel.BackColor = Color.Transparent;
            this.messageListPanel.borderColor = Color.Black;
            this.messageListPanel.borderRadius = 10F;
            this.messageListPanel.borderWidth = 1F;
            this.messageListPanel.gradientAngle = 90F;
            this.messageListPanel.gradientEnd = Color.FromArgb(210, 210, 210);
            this.messageListPanel.gradientStart = Color.FromArgb(240, 240, 240);
            this.messageListPanel.Location = new Point(190, 18);
            this.messageListPanel.Name = "messageListPanel";
            this.messageListPanel.Size = new Size(175, 166);
            this.messageListPanel.TabIndex = 1;
            // 
            // MessageWindow
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Tomato;
            this.ClientSize = new Size(365, 196);
            this.Controls.Add(this.borderedPanel1);
            this.Controls.Add(this.messageListPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "MessageWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "MessageWindow";
            this.TopMost = true;
            this.TransparencyKey = Color.Tomato;
            this.borderedPanel1.ResumeLayout(false);
            this.borderedPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
