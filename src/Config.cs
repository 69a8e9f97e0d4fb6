/*
 * The user's settings and installed apps, kept as JSON in config.json in the data folder. current
 * is loaded on first use; Invalidate saves it. Bookmarks (apps and plain pages) sit in a folder
 * tree under rootfolder, and every change to them ends in a redraw of the app lists. Presets keep
 * which apps were open and where, the request handlers say which app or page answers a
 * right-click handler, and velrorelConfig is the app config feed (default apps and web handlers).
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Velrorel.Alt1.Wpf;
using Velrorel.Alt1.WindowCapture;

namespace Velrorel.Alt1
{
    public class Config
    {
        private static Config _current;
        public static Config current
        {
            get { if (_current == null) Load(); return _current; }
            set { _current = value; }
        }

        /// <summary>
        /// Values that are set without Invalidate are saved when the program exits.
        /// </summary>
        static Config()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (_current != null) Save(); };
        }

        static JsonSerializerSettings jsonSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace, Formatting = Formatting.Indented };

        public static string configPath => Program.filePath + Constants.configFile;

        public int lastStartVersion = 0;
        public string skinId = Constants.defaultSkinId;
        public BookmarkFolder rootfolder = new BookmarkFolder();
        public List<AppConfig> bookmarks = new List<AppConfig>();
        public Dictionary<string, AppHost> appHosts = new Dictionary<string, AppHost>();
        public Dictionary<string, ActiveRequestHandler> requestHandlers = new Dictionary<string, ActiveRequestHandler>();
        public Dictionary<string, Preset> presets = new Dictionary<string, Preset>();
        public List<MissingAppInfo> defaultAppCache = new List<MissingAppInfo>();
        public VelrorelConfig velrorelConfig = null;
        public List<LauncherAccount> launcherAccounts = new List<LauncherAccount>();
        public List<NewsMessage> newsMessages = new List<NewsMessage>();
        public List<string> infoSeen = new List<string>();

        public int hotkey1 = Constants.defaultHotkey1;
        public int hotkey2 = Constants.defaultHotkey2;
        public int hotkey3 = Constants.defaultHotkey3;
        public int hotkey4 = Constants.defaultHotkey4;
        public int hotkey5 = Constants.defaultHotkey5;

        public SquirrelUpdateTrack updateTrack = SquirrelUpdateTrack.Normal;
        public bool checkUpdatesOnStart = true;
        public long lastUpdateCheck = 0;
        public long MessageLastCheck = 0;
        public bool runOnStartup = false;
        public bool schemeInstalled = false;
        public bool startmenuAppShortcuts = true;

        public CaptureMethod captureMethod = CaptureMethod.Desktop;
        public bool compatibleAutoToggle = true;
        public float overrideScale = -1;
        public bool disableCpuVectorAccelleration = false;
        public bool experimentalEnableGlApi = false;
        public bool experimentalThreadPerBrowser = false;
        public bool enableFpsCap = false;
        public int fpsCapActive = 60;
        public int fpsCapInactive = 20;

        public NisWindowLayout defaultLayout = NisWindowLayout.WithTitle;
        public bool allowPinning = true;
        public bool snapResize = true;
        public bool rightclickDetect = true;
        public bool showToolbar = true;
        public ToolbarStyle toolbarStyle = ToolbarStyle.Transparent;
        public int toolbarBackground = unchecked((int)0xff2b3a44);
        public bool showFps = false;
        public bool showPing = false;
        public bool showWorld = false;
        public bool reopenAppsOnRsOpen = true;
        public bool closeAppsOnRsClose = true;
        public bool dontWarnIfRsIsAdmin = false;
        public bool openPuush = false;
        public bool debugDraw = false;
        public bool debugPinNotepad = false;

        public bool imgSaveLocal = false;
        public bool imgSaveJpg = false;
        public bool imgPasteClipboard = true;
        public string imgSaveDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        public string reservedImgId = "";

        /// <summary>
        /// Loads config.json; a missing file gives a new config. False when the file can't be read.
        /// </summary>
        public static bool Load()
        {
            if (!File.Exists(configPath)) return ForceReset();
            try
            {
                var loaded = JsonConvert.DeserializeObject<Config>(File.ReadAllText(configPath), jsonSettings);
                if (loaded == null) return false;
                loaded.rootfolder.FixParents();
                foreach (var app in loaded.bookmarks) app.folder = loaded.FolderAt(app.folderPath);
                _current = loaded;
                return true;
            }
            catch (Exception e)
            {
                Output.Log("failed to load config: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Replaces the config with a new one and saves it. Its default apps come with the next
        /// UpdateVelrorelConfig (at start, LateStartup's), as none of them is in its cache yet.
        /// </summary>
        public static bool ForceReset()
        {
            _current = new Config();
            return Save();
        }

        public static void ResetConfig()
        {
            foreach (var window in Program.context.allAppWindows.ToList()) window.Close();
            ForceReset();
            Lib.Forget(current.UpdateVelrorelConfig());
            Program.context.DrawBookmarks();
            Alt1ApplicationContext.SetHotKeys();
        }

        public static bool Save()
        {
            try
            {
                File.WriteAllText(configPath, JsonConvert.SerializeObject(_current, jsonSettings));
                return true;
            }
            catch (Exception e)
            {
                Output.Log("failed to save config: " + e.Message);
                return false;
            }
        }

        public void Invalidate()
        {
            Save();
        }

        /// <summary>
        /// Downloads the app config feed, then installs the default apps that are new since the last
        /// check.
        /// </summary>
        public async Task UpdateVelrorelConfig()
        {
            try
            {
                velrorelConfig = JsonConvert.DeserializeObject<VelrorelConfig>(await Lib.DownloadStringAsync(Constants.homepage + "velrorelconfig.json"));
            }
            catch (Exception e)
            {
                Output.Log("failed to download app config feed: " + e.Message);
                return;
            }
            Invalidate();
            await Alt1Commands.InstallNewDefaultApps();
        }

        public int CountMissingDefaultApps()
        {
            return MissingAppInfo.CountMissingApps();
        }

        public void AddBookmark(AppConfig app)
        {
            if (app.folder == null) app.folder = rootfolder;
            bookmarks.Add(app);
            Invalidate();
            Program.context.DrawBookmarks();
            SquirrelUpdateWindow.InvalidateShortcuts();
        }

        public void RemoveApp(AppConfig app)
        {
            foreach (var window in Program.context.appWindows(app).ToList()) window.Close();
            bookmarks.Remove(app);
            Invalidate();
            Program.context.DrawBookmarks();
            SquirrelUpdateWindow.InvalidateShortcuts();
        }

        public void UpdateAppUsage(AppConfig app)
        {
            app.usage++;
            Invalidate();
        }

        /// <summary>
        /// Finds or makes the folder at a path like "a/b"; an empty path is the root folder.
        /// </summary>
        public BookmarkFolder CreateFolder(string path)
        {
            var folder = FolderAt(path);
            Invalidate();
            return folder;
        }

        BookmarkFolder FolderAt(string path)
        {
            var folder = rootfolder;
            foreach (var name in (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var child = folder.children.Find(q => q.name == name);
                if (child == null)
                {
                    child = new BookmarkFolder { name = name, parent = folder };
                    folder.children.Add(child);
                }
                folder = child;
            }
            return folder;
        }

        /// <summary>
        /// Removes a folder; its apps and subfolders move up to its parent.
        /// </summary>
        public void RemoveFolder(BookmarkFolder folder)
        {
            var parent = folder.GetParent();
            if (parent == null) return;
            foreach (var app in folder.GetBookmarks().ToList()) app.folder = parent;
            foreach (var child in folder.children) { child.parent = parent; parent.children.Add(child); }
            parent.children.Remove(folder);
            Invalidate();
            Program.context.DrawBookmarks();
        }

        public ActiveRequestHandler GetHandler(string name)
        {
            return requestHandlers.TryGetValue(name, out var handler) ? handler : null;
        }

        public void MakeMainHandler(string handler, AppConfig app)
        {
            requestHandlers[handler] = new ActiveRequestHandler { handlerName = handler, isapp = true, url = app.bookmarkUrl };
            Invalidate();
        }

        public void MakeMainHandlerWeb(string handler, string url)
        {
            requestHandlers[handler] = new ActiveRequestHandler { handlerName = handler, isapp = false, url = url };
            Invalidate();
        }

        public void MakeMainHandlerEmpty(string handler)
        {
            requestHandlers.Remove(handler);
            Invalidate();
        }

        /// <summary>
        /// Adds an empty preset named "Preset N" and returns its name.
        /// </summary>
        public string NewPreset()
        {
            var n = 1;
            while (presets.ContainsKey("Preset " + n)) n++;
            var name = "Preset " + n;
            presets[name] = new Preset { presetName = name };
            Invalidate();
            return name;
        }

        public void ChangePresetName(string oldname, string newname)
        {
            if (oldname == null || !presets.TryGetValue(oldname, out var preset)) return;
            presets.Remove(oldname);
            preset.presetName = newname;
            presets[newname] = preset;
            Invalidate();
        }

        public void DeletePreset(string name)
        {
            if (name != null && presets.Remove(name)) Invalidate();
        }

        /// <summary>
        /// Stores the open app windows and their places in the preset.
        /// </summary>
        public void SavePreset(string name)
        {
            if (name == null || !presets.TryGetValue(name, out var preset)) return;
            preset.apps.Clear();
            foreach (var window in Program.context.appWindows(null, null))
            {
                if (window.appConfig == null) continue;
                window.SetConfig();
                preset.apps.Add(new PresetApp { bookmarkUrl = window.appConfig.bookmarkUrl, dockRegion = Copy(window.appConfig.dockRegion) });
            }
            Invalidate();
        }

        static DockedRegion Copy(DockedRegion region)
        {
            return JsonConvert.DeserializeObject<DockedRegion>(JsonConvert.SerializeObject(region));
        }

        /// <summary>
        /// Closes the open app windows and opens the preset's apps at their saved places.
        /// </summary>
        public void LoadPreset(string name)
        {
            if (name == null || !presets.TryGetValue(name, out var preset)) return;
            foreach (var window in Program.context.appWindows(null, null).ToList()) window.Close();
            foreach (var item in preset.apps)
            {
                var app = bookmarks.Find(q => q.bookmarkUrl == item.bookmarkUrl);
                if (app == null) continue;
                app.dockRegion = Copy(item.dockRegion);
                Lib.Forget(NisBrowser.OpenApp(app, RsInstance.Default));
            }
        }
    }

    public class Preset
    {
        public string presetName;
        public string activator = "None";
        public List<PresetApp> apps = new List<PresetApp>();
    }

    public class PresetApp
    {
        public string bookmarkUrl;
        public DockedRegion dockRegion;
    }

    public class LauncherAccount
    {
        public string username;
        public string accountId;
        public string accountIcon;
    }

    /// <summary>
    /// The app config feed: the default apps and the web pages that can answer right-click handlers.
    /// </summary>
    public class VelrorelConfig
    {
        public List<MissingAppInfo> defaultapps = new List<MissingAppInfo>();
        public List<WebsiteRequestHandler> rightclickHandlers = new List<WebsiteRequestHandler>();
    }

    /// <summary>
    /// A default app from the feed; relUrl is its config url relative to the web service.
    /// </summary>
    public class MissingAppInfo
    {
        public string relUrl;
        public string name;
        public string folder;

        public static async Task<List<MissingAppInfo>> GetDefaultApps()
        {
            if (Config.current.velrorelConfig == null) await Config.current.UpdateVelrorelConfig();
            return Config.current.velrorelConfig?.defaultapps ?? new List<MissingAppInfo>();
        }

        public static int CountMissingApps()
        {
            var apps = Config.current.velrorelConfig?.defaultapps;
            if (apps == null) return 0;
            return apps.Count(q => Uri.TryCreate(new Uri(Constants.httpOrigin), q.relUrl, out var uri) && AppConfig.GetAppconfig(uri) == null);
        }
    }

    public class BookmarkFolder
    {
        public string name = "";
        public List<BookmarkFolder> children = new List<BookmarkFolder>();
        [JsonIgnore]
        public BookmarkFolder parent;

        public void FixParents()
        {
            foreach (var child in children)
            {
                child.parent = this;
                child.FixParents();
            }
        }

        public BookmarkFolder GetParent() => parent;
        public IEnumerable<BookmarkFolder> GetChildren() => children;
        public string GetPath() => parent == null ? "/" : parent.GetPath() + name + "/";

        public IEnumerable<AppConfig> GetBookmarks()
        {
            return Config.current.bookmarks.Where(q => (q.folder ?? Config.current.rootfolder) == this);
        }
    }
}
