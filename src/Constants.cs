/*
 * Holds the app's fixed settings as mutable static fields, set once when the class first loads:
 * server paths, release numbers, hotkeys, snapping and timing limits, window sizes and image
 * limits. Several values are built from earlier fields, so their order matters and later edits to
 * a base field do not update the fields already derived from it.
 */
using System.Linq;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    static class Constants
    {
        public static bool isRelease = true;


        /// <summary>
        /// Static initializers run top to bottom, so host must stay above httpOrigin, and
        /// httpOrigin above every URL built from it, or those URLs are built from null.
        /// The httpOrigin setting in the exe's config file replaces the origin (and so the host).
        /// </summary>
        static string originSetting = System.Configuration.ConfigurationManager.AppSettings["httpOrigin"];
        public static string host = originSetting != null ? new System.Uri(originSetting).Host : "toolhub.example";

        public static string httpOrigin = originSetting ?? "https://" + host;
        /// <summary>
        /// The imageHost setting replaces the image host's origins. Read here at startup: under Mono
        /// the settings can't be read any more once System.Web has read its own configuration.
        /// </summary>
        public static string imageHost = System.Configuration.ConfigurationManager.AppSettings["imageHost"];
        /// <summary>
        /// Thirty minutes in milliseconds (30 * 60 * 1000 = 1,800,000).
        /// </summary>
        public static int messageDownloadInterval = 30 * 60 * 1000;

        public static int releaseMajor = 1, releaseMinor = 7, releaseBuild = 0;
        public static string releaseUrl = httpOrigin + "/downloads/alt1squirrel/";
        /// <summary>
        /// Packs the version into one comparable number, e.g. 1.7.0 gives 1*1,000,000 + 7*1000 + 0
        /// = 1,007,000; ordering only holds while minor and build stay below 1000.
        /// </summary>
        public static int releaseInt = (releaseMajor * 1000 * 1000) + (releaseMinor * 1000) + releaseBuild;
        /// <summary>
        /// The same three numbers as dotted text, giving "1.7.0".
        /// </summary>
        public static string releaseString = string.Format("{0}.{1}.{2}", releaseMajor, releaseMinor, releaseBuild);

        ///<summary> Maximum length of javascript-side transfer </summary> 
        public static int maxJsTransfer = 10_000_000;

        ///<summary> Maximum JS data length of arrays returned from screen methods </summary> 
        public static int maxJsStreamSize = 10_000;

        public static string homepage = httpOrigin + "/apps/alt1/";

        public static string messageUrl = httpOrigin + "/news/messages.php";
        /// <summary> Path of the changelog JSON that UpdatePanel reads. </summary>
        public static string changesLoc = "/news/changes.php";
        public static string imgUploadPath = "/i/upload.php";
        public static string imageViewPath = "/i/{imgid}";
        /// <summary>
        /// The {imgid} and {imageformat} placeholders are literal text for callers to replace.
        /// </summary>
        public static string imageDirectPath = "/i/{imgid}.{imageformat}";

        /// <summary>
        /// Alt+1 to Alt+4; the fifth is unbound.
        /// </summary>
        public static int defaultHotkey1 = (int)(Keys.Alt | Keys.D1);
        public static int defaultHotkey2 = (int)(Keys.Alt | Keys.D2);
        public static int defaultHotkey3 = (int)(Keys.Alt | Keys.D3);
        public static int defaultHotkey4 = (int)(Keys.Alt | Keys.D4);
        public static int defaultHotkey5 = (int)Keys.None;


        /// <summary> Distance from  target to snap. </summary>
        public static int snaplimit = 9;

        /// <summary> Amount of pixels to check for in target snapping. </summary>
        public static int snapTestLength = 40;
        /// <summary> Mouse distance treshold for moving back windows that have gone temprarily out of borders. </summary> 
        public static int tempMinimizeDist = 120;

        public static int doubleClick = 500;

        /// <summary>
        /// Counts read attempts, while moveTime and doubleClick are in milliseconds.
        /// </summary>
        public static int maxReadAttemps = 10000;
        public static int moveTime = 500;

        public static string defaultSkinId = "default";
        public static string skinFolder = @"skins\";
        public static bool multiThreadedWindows = true;
        public static string multiProcessMutexName = "Alt1HostInstance";
        public static string multiProcessHostPipe = "Alt1HostPipe";
        /// <summary>
        /// Ten seconds in milliseconds.
        /// </summary>
        public static int pingInterval = 10 * 1000;

        public static string schemeName = "alt1";

        public static string configFile = "config.json";

        public static string cacheFolder = @"chromecache\";

        /// <summary> Interval for updating coutner panels </summary>
        public static int intervalXpCounter = 8; //8 fps

        /// <summary> Refreshing of XP progress bars and tooltips </summary>
        public static int intervalXpRise = 1; //1 fps
      
        /// <summary>
        /// The app window bounds come in pairs of width and height, in pixels.
        /// </summary>
        public static int minAppWidth = 80;
        public static int minAppHeight = 30;
        public static int maxAppMinWidth = 400;
        public static int maxAppMinHeight = 400;
        public static int maxAppDefaultWidth = 500;
        public static int maxAppDefaultHeight = 700;

        public static int maxAppActivators = 20;
        public static string appActivatorRegexTag = "regex:";

        public static int maxImgSize = 10_000;
        public static int maxThumbSize = 1_000;
        /// <summary>
        /// One day in milliseconds (24 * 60 * 60 * 1000 = 86,400,000), held as long.
        /// </summary>
        public static long thumbCacheDuration = 24 * 60 * 60 * 1000;

        /// <summary>
        /// The standard Windows baseline of 96 dots per inch.
        /// </summary>
        public static float defaultDpi = 96f;

        public static long maxRecorderIdle = 2_000;

    }
}
