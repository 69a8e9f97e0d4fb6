/*
 * One installed app or bookmarked page, saved in the config. An app is known by the url of its
 * app config JSON (bookmarkUrl); the app itself opens at appUrl, relative to that. A template made
 * from a url alone needs init: TryInitAsync downloads the JSON and copies it in with UpdateConfig.
 * Permissions are kept per host (AppHost), so every app of one host shares them.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Velrorel.Alt1.BoundObject;

namespace Velrorel.Alt1
{
    public class AppConfig
    {
        public string appName = "";
        public string description = "";
        public string bookmarkUrl = "";
        public string appUrl = "";
        public bool isApp = true;
        public bool needsInit = false;
        public bool showAddress = false;
        public bool pinned = true;
        public bool toolbarPinned = false;
        public bool reopenOnRsFound = false;
        public bool reopenMinized = false;
        public int usage = 0;
        public string icon = "";
        public string iconUrl = "";
        public long lastThumbCheck = 0;
        public DockedRegion dockRegion = null;
        public int defaultWidth = 300, defaultHeight = 300;
        public int minWidth = Constants.minAppWidth, minHeight = Constants.minAppHeight;
        public int maxWidth = int.MaxValue, maxHeight = int.MaxValue;
        /// <summary>
        /// Activator strings of configs from before 1.4.6; UpdateConfig(1004006) moves them to activatorObjects.
        /// </summary>
        public List<string> activators = new List<string>();
        public List<AppActivator> activatorObjects = new List<AppActivator>();
        public List<AppRequestHandler> requestHandlers = new List<AppRequestHandler>();

        [JsonIgnore]
        public BookmarkFolder folder;
        [JsonProperty("folder")]
        public string folderPath { get { return folder?.GetPath() ?? _folderPath; } set { _folderPath = value; } }
        string _folderPath;

        [JsonIgnore]
        public StatusDaemon statusDaemon = null;

        [JsonIgnore]
        public Uri bookmarkUriObj => Uri.TryCreate(bookmarkUrl, UriKind.Absolute, out var uri) ? uri : null;
        [JsonIgnore]
        public string getHost => bookmarkUriObj?.Host ?? "";

        /// <summary>
        /// Where the window opens: appUrl relative to the config url for apps, the page for bookmarks.
        /// </summary>
        [JsonIgnore]
        public string absoluteUrl
        {
            get
            {
                if (!isApp || bookmarkUriObj == null) return bookmarkUrl;
                return Uri.TryCreate(bookmarkUriObj, appUrl, out var uri) ? uri.AbsoluteUri : bookmarkUrl;
            }
        }

        /// <summary>
        /// The installed app whose config url is the given one, http and https alike.
        /// </summary>
        public static AppConfig GetAppconfig(Uri uri)
        {
            var key = uri.GetComponents(UriComponents.HostAndPort | UriComponents.PathAndQuery, UriFormat.UriEscaped);
            return Config.current.bookmarks.Find(q => q.isApp && q.bookmarkUriObj != null && q.bookmarkUriObj.GetComponents(UriComponents.HostAndPort | UriComponents.PathAndQuery, UriFormat.UriEscaped) == key);
        }

        public static AppConfig CreateDefaultConfig(string name, Uri configUri)
        {
            return new AppConfig { appName = name, bookmarkUrl = configUri.AbsoluteUri, isApp = true, needsInit = true };
        }

        public static void TryInitAll()
        {
            foreach (var app in Config.current.bookmarks.Where(q => q.needsInit).ToList()) Lib.Forget(app.TryInitAsync());
        }

        public async Task<bool> TryInitAsync()
        {
            try
            {
                UpdateConfig(JsonConvert.DeserializeObject<AppConfigImport>(await Lib.DownloadStringAsync(bookmarkUrl)));
            }
            catch (Exception e)
            {
                Output.Log("app config download failed: " + e.Message);
                return false;
            }
            Config.current.Invalidate();
            Program.context.DrawBookmarks();
            return true;
        }

        /// <summary>
        /// Copies an app config JSON into this app. Activators from the JSON replace the earlier
        /// ones from it, keeping whether the user turned them off; the user's own stay.
        /// </summary>
        public void UpdateConfig(AppConfigImport imp)
        {
            if (imp == null) return;
            needsInit = false;
            appName = imp.appName ?? appName;
            description = imp.description ?? description;
            appUrl = imp.appUrl ?? appUrl;
            minWidth = Math.Min(Math.Max(imp.minWidth, Constants.minAppWidth), Constants.maxAppMinWidth);
            minHeight = Math.Min(Math.Max(imp.minHeight, Constants.minAppHeight), Constants.maxAppMinHeight);
            maxWidth = Math.Max(minWidth, imp.maxWidth);
            maxHeight = Math.Max(minHeight, imp.maxHeight);
            defaultWidth = Math.Min(Math.Max(imp.defaultWidth, minWidth), Math.Min(maxWidth, Constants.maxAppDefaultWidth));
            defaultHeight = Math.Min(Math.Max(imp.defaultHeight, minHeight), Math.Min(maxHeight, Constants.maxAppDefaultHeight));

            var old = activatorObjects.Where(q => q.fromConfig).ToList();
            activatorObjects.RemoveAll(q => q.fromConfig);
            foreach (var a in (imp.activators ?? new List<string>()).Take(Constants.maxAppActivators))
            {
                activatorObjects.Add(new AppActivator { activator = a, fromConfig = true, active = old.Find(q => q.activator == a)?.active ?? true });
            }
            requestHandlers = imp.requestHandlers ?? new List<AppRequestHandler>();

            if (!string.IsNullOrEmpty(imp.iconUrl))
            {
                ImageCache.DownloadAppThumbAsync(imp.iconUrl, this);
            }
            Config.current.Invalidate();
        }

        public void ToggleHttps(bool https)
        {
            var uri = bookmarkUriObj;
            if (uri == null || (uri.Scheme == "https") == https) return;
            bookmarkUrl = new UriBuilder(uri) { Scheme = https ? "https" : "http", Port = -1 }.Uri.AbsoluteUri;
            Config.current.Invalidate();
        }

        public bool CheckPermission(Permission type)
        {
            if (type == Permission.None) return true;
            if (type == Permission.Installed) return isApp;
            return GetHostConfig().permissions.HasFlag(type);
        }

        public AppHost GetHostConfig()
        {
            if (!Config.current.appHosts.TryGetValue(getHost, out var host))
            {
                host = new AppHost { hostName = getHost };
                Config.current.appHosts[getHost] = host;
            }
            return host;
        }
    }

    /// <summary>
    /// The app config JSON that an app serves, as the program reads it.
    /// </summary>
    public class AppConfigImport
    {
        public string appName;
        public string description;
        public string appUrl;
        public string configUrl;
        public string iconUrl;
        public int defaultWidth = 300, defaultHeight = 300;
        public int minWidth = Constants.minAppWidth, minHeight = Constants.minAppHeight;
        public int maxWidth = int.MaxValue, maxHeight = int.MaxValue;
        public List<string> activators;
        public List<AppRequestHandler> requestHandlers;
    }

    public class AppActivator
    {
        public string activator;
        /// <summary>
        /// Came from the app's config JSON; the user can turn it off but not remove it.
        /// </summary>
        public bool fromConfig;
        public bool legacy;
        public bool active = true;
    }

    /// <summary>
    /// Permissions given to every app of one host.
    /// </summary>
    public class AppHost
    {
        public string hostName;
        public Permission permissions = Permission.None;

        public void SetPermission(Permission perm, bool value)
        {
            SetFlag(perm, value);
            Config.current.Invalidate();
        }

        /// <summary>
        /// Only the web service's own host may use the GL api.
        /// </summary>
        public bool IsGlApiWhitelisted()
        {
            return hostName == Constants.host;
        }

        [JsonIgnore]
        public bool gamestate { get { return permissions.HasFlag(Permission.Gamestate); } set { SetFlag(Permission.Gamestate, value); } }
        [JsonIgnore]
        public bool tooltip { get { return permissions.HasFlag(Permission.Overlay); } set { SetFlag(Permission.Overlay, value); } }
        [JsonIgnore]
        public bool pixel { get { return permissions.HasFlag(Permission.Pixel); } set { SetFlag(Permission.Pixel, value); } }

        void SetFlag(Permission perm, bool value)
        {
            permissions = value ? permissions | perm : permissions & ~perm;
        }
    }

    /// <summary>
    /// Runs an app's status update; the program runs it again when the computer wakes up.
    /// </summary>
    public class StatusDaemon
    {
        public Action update;

        public void Run(object sender = null, EventArgs e = null)
        {
            update?.Invoke();
        }
    }
}
