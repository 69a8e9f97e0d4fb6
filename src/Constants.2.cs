using System.Windows.Forms;

namespace Velrorel.Alt1
{
    static class Constants
    {
        public static bool isRelease = true;
        public static string host = "velrorel.org"; //needs to be configurable for debugging wrapper

        public static string httpOrigin = "https://" + host;
        public static int messageDownloadInterval = 1000 * 60 * 30;

        public static int releaseMajor = 1;
        public static int releaseMinor = 6;
        public static int releaseBuild = 0;

        public static string releaseUrl = Constants.httpOrigin + "/downloads/alt1squirrel/";

        public static int releaseInt = Constants.releaseMajor * 1000 * 1000 + Constants.releaseMinor * 1000 + Constants.releaseBuild;

        public static string releaseString = Constants.releaseMajor + "." + Constants.releaseMinor + "." + Constants.releaseBuild;

        public static int maxJsTransfer = 10000000; //10MB hard limit, to prevent an infinite loop from exploding
        public static int maxJsStreamSize = 10000;
        public static string homepage = Constants.httpOrigin + "/apps/alt1/";
        public static string messageUrl = Constants.httpOrigin + "/news/messages.php";

        public static string imgUploadPath = "/i/upload.php";
        public static string imageViewPath = "/i/{imgid}";
        public static string imageDirectPath = "/i/{imgid}.{imageformat}";

        public static int defaultHotkey1 = (int)(Keys.Alt | Keys.D1);
        public static int defaultHotkey2 = (int)(Keys.Alt | Keys.D2);
        public static int defaultHotkey3 = (int)(Keys.Alt | Keys.D3);
        public static int defaultHotkey4 = (int)(Keys.Alt | Keys.D4);
        public static int defaultHotkey5 = 0;

        public static int snaplimit = 9; //max px distance between windows when they snap together
        public static int snapTestLength = 40; //px length to check for snapping

        public static int tempMinimizeDist = 120;
        public static int doubleClick = 500;

        public static int maxReadAttemps = 10_000; //max reads to perform per rect, 10k = max app size of 200x50 px
        public static int moveTime = 500;

        public static string defaultSkinId = "default";
        public static string skinFolder = "skins\\";

        public static bool multiThreadedWindows = true;
        public static string multiProcessMutexName = "Alt1HostInstance";
        public static string multiProcessHostPipe = "Alt1HostPipe";
        public static int pingInterval = 10000;

        public static string schemeName = "alt1";
        public static string configFile = "config.json";
        public static string cacheFolder = "chromecache\\";

        public static int intervalXpCounter = 8;
        public static int intervalXpRise = 1;

        public static int minAppWidth = 80; //absolute minimum, even if its smaller than the size app says. Must be > 30 or things are gonna break
        public static int minAppHeight = 30;
        public static int maxAppMinWidth = 400; //max value of  minWidth/minHeight we will accept
        public static int maxAppMinHeight = 400;

        public static int maxAppDefaultWidth = 500; //max value of width/height we will accept, larger than most screens
        public static int maxAppDefaultHeight = 700;

        public static int maxAppActivators = 20; //max appActivators we will accept
        public static string appActivatorRegexTag= "regex:"; //if an activator af appname starts with this we use it as regex

        public static int maxImgSize = 10000; //max allowed size imgRefs would get to be on imgur
        public static int maxThumbSize = 1000; //max size of the little thumbnail preview in the bugsnack form above which we scale it down
        public static long thumbCacheDuration = 1000*60*60*24; //duration to store an image on the local imgur cache in bugsnack

        public static float defaultDpi = 96f;

        public static long maxRecorderIdle = 2000;

    }
}
