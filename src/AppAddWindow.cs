/*
 * Shows the app config JSON of an app (its name, description and where it comes from) and adds
 * the app to the installed apps when the user clicks Add. CreateFromUrlAsync downloads the JSON
 * from a url first; a url or JSON that can't be read is only logged.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Velrorel.Alt1
{
    /// <summary>
    /// The window is built from the JSON already read, so opening it needs no download and the add
    /// button needs none either.
    /// </summary>
    public class AppAddWindow : Form
    {
        private Label nameLabel;
        private Label descriptionLabel;
        private Label sourceLabel;
        private Button addButton;
        private Button cancelButton;

        AppAddWindow(Uri configUrl, AppConfigImport import)
        {
            InitializeComponent();
            nameLabel.Text = import.appName;
            descriptionLabel.Text = import.description;
            // Only the scheme and host are shown, so the user sees which site the app comes from
            // but not the path of its config JSON.
            sourceLabel.Text = "From: " + configUrl.Scheme + "://" + configUrl.Host;
            addButton.Click += (s, e) =>
            {
                // An empty name makes AddAppTemplate use "[host]". If an app with this config url
                // is installed already, it only sets that app's folder and returns.
                Alt1Commands.AddAppTemplate(configUrl, import.appName ?? "");
                // GetAppconfig finds the app by host, port, path and query, and UpdateConfig
                // copies the JSON in and clears needsInit. It is null only when AddAppTemplate
                // turned the url down, and then nothing is copied.
                AppConfig.GetAppconfig(configUrl)?.UpdateConfig(import);
                Close();
            };
            cancelButton.Click += (s, e) => Close();
        }

        /// <summary>
        /// The window opens over the browser window the app was found in, if any.
        /// </summary>
        public static void Create(Uri configUrl, AppConfigImport import, NisBrowser window)
        {
            var wnd = new AppAddWindow(configUrl, import);
            if (window != null)
            {
                wnd.StartPosition = FormStartPosition.Manual;
                wnd.Location = window.Location;
            }
            wnd.Show();
        }

        public static async Task CreateFromUrlAsync(string url)
        {
            // The url is checked before it is turned into a Uri and downloaded; an invalid one is
            // logged and no window opens.
            if (!Lib.ValidateConfigUrl(url))
            {
                Output.Log("Tried to add app from an invalid url");
                return;
            }
            var uri = new Uri(url);
            AppConfigImport import;
            try
            {
                import = JsonConvert.DeserializeObject<AppConfigImport>(await Lib.DownloadStringAsync(uri));
            }
            catch (Exception e)
            {
                Output.Log("failed to load app config: " + e.Message);
                return;
            }
            // A JSON body of null deserializes to null without throwing, so that case opens no
            // window either.
            if (import != null)
            {
                // With no browser window the form keeps its CenterScreen start position.
                Create(uri, import, null);
            }
        }

        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.sourceLabel = new System.Windows.Forms.Label();
            this.addButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.nameLabel.Location = new System.Drawing.Point(12, 9);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(336, 22);
            this.nameLabel.TabIndex = 0;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(12, 36);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(336, 60);
            this.descriptionLabel.TabIndex = 1;
            // 
            // sourceLabel
            // 
            this.sourceLabel.Location = new System.Drawing.Point(12, 99);
            this.sourceLabel.Name = "sourceLabel";
            this.sourceLabel.Size = new System.Drawing.Size(336, 16);
            this.sourceLabel.TabIndex = 2;
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(192, 122);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(75, 23);
            this.addButton.TabIndex = 3;
            this.addButton.Text = "Add app";
            this.addButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(273, 122);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // AppAddWindow
            // 
            this.AcceptButton = this.addButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(360, 157);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.sourceLabel);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::Velrorel.Alt1.Properties.Resources.icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppAddWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add app";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
