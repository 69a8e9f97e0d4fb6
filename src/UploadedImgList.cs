/*
 * The images uploaded from this machine, newest first, kept in uploads.json in the data folder so
 * that they can still be opened, copied or deleted later; and the window that lists them with
 * open, copy-link and delete buttons. Deleting asks the image host to remove the image by its
 * delete hash and drops it from the list only when that succeeded.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    public class UploadedImgInfo
    {
        public string id;
        public string deletehash;
        public string format;
        public long time;

        /// <summary>
        /// The image file itself when direct, else its page; "i/" + id is its short form in chat.
        /// </summary>
        public string GetUrl(bool direct)
        {
            return Constants.httpOrigin + (direct ? Constants.imageDirectPath : Constants.imageViewPath).Replace("{imgid}", id).Replace("{imageformat}", format);
        }
    }

    public class UploadedImgList : Form
    {
        static List<UploadedImgInfo> uploads;
        static string uploadsFile => Program.filePath + "uploads.json";

        public static List<UploadedImgInfo> Uploads
        {
            get
            {
                if (uploads == null)
                {
                    uploads = File.Exists(uploadsFile) ? JsonConvert.DeserializeObject<List<UploadedImgInfo>>(File.ReadAllText(uploadsFile)) : new List<UploadedImgInfo>();
                }
                return uploads;
            }
        }

        public static void Add(UploadedImgInfo img)
        {
            Uploads.Insert(0, img);
            File.WriteAllText(uploadsFile, JsonConvert.SerializeObject(uploads));
        }

        public static async Task<bool> Delete(UploadedImgInfo img)
        {
            if (!await Imgur.DeleteImage(img.deletehash))
            {
                return false;
            }
            Uploads.Remove(img);
            File.WriteAllText(uploadsFile, JsonConvert.SerializeObject(uploads));
            return true;
        }

        private ListView imgList;
        private Button openButton;
        private Button copyButton;
        private Button deleteButton;

        public UploadedImgList()
        {
            InitializeComponent();
            foreach (var img in Uploads)
            {
                var item = new ListViewItem(new[] { DateTimeOffset.FromUnixTimeMilliseconds(img.time).LocalDateTime.ToString("g"), img.GetUrl(false) }) { Tag = img };
                imgList.Items.Add(item);
            }
            imgList.DoubleClick += (s, e) => Selected(img => Lib.OpenBrowserImg(img.id));
            openButton.Click += (s, e) => Selected(img => Lib.OpenBrowserImg(img.id));
            copyButton.Click += (s, e) => Selected(Lib.CopyImgUrl);
            deleteButton.Click += (s, e) => Selected(async img =>
            {
                if (MessageBox.Show("Delete this image from the image host?", "Delete image", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
                if (await Delete(img))
                {
                    imgList.Items.Remove(imgList.Items.Cast<ListViewItem>().First(q => q.Tag == img));
                }
                else
                {
                    MessageBox.Show("The image could not be deleted.", "Delete image");
                }
            });
        }

        void Selected(Action<UploadedImgInfo> action)
        {
            if (imgList.SelectedItems.Count != 0)
            {
                action((UploadedImgInfo)imgList.SelectedItems[0].Tag);
            }
        }

        private void InitializeComponent()
        {
            this.imgList = new ListView();
            this.openButton = new Button();
            this.copyButton = new Button();
            this.deleteButton = new Button();
            this.SuspendLayout();
            // 
            // imgList
            // 
            this.imgList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.imgList.Columns.Add("Uploaded", 120);
            this.imgList.Columns.Add("Link", 250);
            this.imgList.FullRowSelect = true;
            this.imgList.HideSelection = false;
            this.imgList.Location = new Point(12, 12);
            this.imgList.MultiSelect = false;
            this.imgList.Size = new Size(380, 250);
            this.imgList.View = View.Details;
            // 
            // openButton
            // 
            this.openButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.openButton.Location = new Point(12, 270);
            this.openButton.Size = new Size(87, 23);
            this.openButton.Text = "Open";
            // 
            // copyButton
            // 
            this.copyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.copyButton.Location = new Point(105, 270);
            this.copyButton.Size = new Size(87, 23);
            this.copyButton.Text = "Copy link";
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.deleteButton.Location = new Point(305, 270);
            this.deleteButton.Size = new Size(87, 23);
            this.deleteButton.Text = "Delete";
            // 
            // UploadedImgList
            // 
            this.ClientSize = new Size(404, 305);
            this.Controls.Add(this.imgList);
            this.Controls.Add(this.openButton);
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this.deleteButton);
            this.Icon = Properties.Resources.icon;
            this.MinimumSize = new Size(300, 200);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Recent uploads";
            this.ResumeLayout(false);
        }
    }
}
