/*
 * Uploads a screen area and shows the result. UploadBmp, the area selector's callback, captures
 * the area, keeps a local copy when the settings ask for one, sends it to the image host as png or
 * jpeg, adds it to the uploads list and copies its link when set to. Meanwhile the window shows
 * the picture and the upload's state, then the link with copy and delete buttons.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    /// <summary>
    /// Captures a screen rectangle, shows it at once in a new topmost window, then saves and
    /// uploads it and fills the window in when the upload ends. UploadBmp drives the whole flow,
    /// and the window only waits for SetUploaded; its link, copy and delete actions need the record
    /// that call stores. The captured bitmap belongs to the window and is disposed when the window
    /// closes. After each upload attempt, whether it succeeded or failed, the tray icon's progress
    /// is reset and the icon redrawn.
    /// </summary>
    public class ImgUploadedWindow : Form
    {
        UploadedImgInfo img;

        private PictureBox picture;
        private LinkLabel linkLabel;
        private Button copyButton;
        private Button deleteButton;

        public static async void UploadBmp(Rectangle area)
        {
            // An empty or inverted selection ends here, before any capture or window is made.
            if (area.Width <= 0 || area.Height <= 0)
            {
                return;
            }
            var bmp = new Bitmap(area.Width, area.Height);
            using (var g = Graphics.FromImage(bmp))
            {
                g.CopyFromScreen(area.Location, Point.Empty, area.Size);
            }
            var window = new ImgUploadedWindow(bmp);
            window.Show();

            // The image is encoded once: the same bytes go to the local file and, as base64, to
            // the image host, and format is both the file extension and part of the upload record.
            var format = Config.current.imgSaveJpg ? "jpg" : "png";
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, Config.current.imgSaveJpg ? ImageFormat.Jpeg : ImageFormat.Png);
                bytes = ms.ToArray();
            }
            try
            {
                if (Config.current.imgSaveLocal)
                {
                    Directory.CreateDirectory(Config.current.imgSaveDirectory);
                    // The local copy is written before the upload, so a failed upload still leaves
                    // the file, while a failed write throws into the catch and skips the upload.
                    File.WriteAllBytes(Path.Combine(Config.current.imgSaveDirectory, "alt1-" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + "." + format), bytes);
                }
                var res = await Imgur.UploadImage(Convert.ToBase64String(bytes));
                var info = new UploadedImgInfo { id = res.data.id, deletehash = res.data.deletehash, format = format, time = Lib.TimeJs() };
                UploadedImgList.Add(info);
                if (Config.current.imgPasteClipboard)
                {
                    Lib.CopyImgUrl(info);
                }
                window.SetUploaded(info);
            }
            catch (Exception e)
            {
                Output.Log("image upload failed: " + e.Message);
                // The user may have closed the window while the upload was running.
                if (!window.IsDisposed)
                {
                    window.linkLabel.Text = "Upload failed: " + e.Message;
                }
            }
            finally
            {
                IconManager.loadProgress = 0;
                IconManager.SetIcon();
            }
        }

        public ImgUploadedWindow(Bitmap bmp)
        {
            InitializeComponent();
            picture.Image = bmp;
            // These handlers read img, which stays null until SetUploaded runs; until then the
            // buttons are disabled and the link area is empty.
            linkLabel.LinkClicked += (s, e) => Lib.OpenBrowserImg(img.id);
            copyButton.Click += (s, e) => Lib.CopyImgUrl(img);
            deleteButton.Click += async (s, e) =>
            {
                if (await UploadedImgList.Delete(img))
                {
                    Close();
                }
                else
                {
                    linkLabel.Text = "Could not delete the image.";
                }
            };
            FormClosed += (s, e) => bmp.Dispose();
        }

        void SetUploaded(UploadedImgInfo info)
        {
            if (IsDisposed)
            {
                return;
            }
            img = info;
            linkLabel.Text = info.GetUrl(false);
            linkLabel.LinkArea = new LinkArea(0, linkLabel.Text.Length);
            copyButton.Enabled = true;
            deleteButton.Enabled = true;
        }

        private void InitializeComponent()
        {
            this.picture = new PictureBox();
            this.linkLabel = new LinkLabel();
            this.copyButton = new Button();
            this.deleteButton = new Button();
            this.SuspendLayout();
            // 
            // picture
            // 
            this.picture.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.picture.Location = new Point(12, 12);
            this.picture.Size = new Size(300, 160);
            this.picture.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // linkLabel
            // 
            this.linkLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.linkLabel.LinkArea = new LinkArea(0, 0);
            this.linkLabel.Location = new Point(12, 180);
            this.linkLabel.Size = new Size(300, 20);
            this.linkLabel.Text = "Uploading...";
            // 
            // copyButton
            // 
            this.copyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.copyButton.Enabled = false;
            this.copyButton.Location = new Point(12, 205);
            this.copyButton.Size = new Size(87, 23);
            this.copyButton.Text = "Copy link";
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.deleteButton.Enabled = false;
            this.deleteButton.Location = new Point(225, 205);
            this.deleteButton.Size = new Size(87, 23);
            this.deleteButton.Text = "Delete";
            // 
            // ImgUploadedWindow
            // 
            this.ClientSize = new Size(324, 240);
            this.Controls.Add(this.picture);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this.deleteButton);
            this.Icon = Properties.Resources.icon;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Image upload";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
