/*
 * Starts the program: lets the updater handle its install arguments, keeps a single instance
 * (a second start hands its protocolurl=alt1:... argument to the first over a named pipe and
 * exits), initialises the browser engine and runs Alt1ApplicationContext on the main thread.
 * Unhandled exceptions are written to crash.txt and reported through ErrorReport.
 */
using CefSharp;
using CefSharp.WinForms;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Velrorel.Alt1.util;
using Velrorel.Alt1.webview;

namespace Velrorel.Alt1
{
    static class Program
    {
        public static Alt1ApplicationContext context;
        public static Dispatcher dispatcher;
        public static Thread mainThread;
        /// <summary>
        /// The data folder, ending in a separator; the install root when installed by the updater.
        /// </summary>
        public static string filePath = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The folder of the running exe, the working folder of its shortcuts.
        /// </summary>
        public static string exePath = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location ?? filePath);
        public static bool closing = false;
        public static bool DpiPerMonitor = false;
        public static SizeF systemDpiSize = new SizeF(1, 1);
        static Mutex instanceMutex;

        [STAThread]
        static void Main(string[] args)
        {
            mainThread = Thread.CurrentThread;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (s, e) => ErrorReport.SendError(e.Exception, true);
            AppDomain.CurrentDomain.UnhandledException += (s, e) => ErrorReport.SendError((Exception)e.ExceptionObject, true, true);

            SquirrelUpdateWindow.StartupArgCheck();

            var protocolUrl = args.Where(a => a.StartsWith("protocolurl=")).Select(a => a.Substring("protocolurl=".Length)).FirstOrDefault();
            instanceMutex = new Mutex(true, Constants.multiProcessMutexName, out bool createdNew);
            // Mono's named mutexes don't reach other processes, so a host that answers counts too.
            if (SendToHost(protocolUrl ?? "") || !createdNew) return;

            dispatcher = Dispatcher.CurrentDispatcher;
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
            {
                systemDpiSize = new SizeF(g.DpiX / Constants.defaultDpi, g.DpiY / Constants.defaultDpi);
            }
            DpiPerMonitor = Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 3);

            InitializeCef();

            new Thread(HostPipe) { IsBackground = true, Name = "HostPipe" }.Start();

            context = new Alt1ApplicationContext();
            if (protocolUrl != null)
            {
                Alt1ApplicationContext.Started += () => Alt1Commands.ProcessUrl(protocolUrl, CommandSource.Unkown);
            }
            Application.Run(context);
        }

        /// <summary>
        /// Starts the browser engine with its cache in the data folder and the alt1api scheme.
        /// </summary>
        public static void InitializeCef()
        {
            var settings = new CefSettings { CachePath = filePath + Constants.cacheFolder };
            settings.RegisterScheme(new CefCustomScheme { SchemeName = "http", DomainName = "alt1api", SchemeHandlerFactory = new A1SchemeHandlerFactory() });
            settings.RegisterScheme(new CefCustomScheme { SchemeName = "https", DomainName = "alt1api", SchemeHandlerFactory = new A1SchemeHandlerFactory() });
            Cef.Initialize(settings);
        }

        /// <summary>
        /// Hands a protocol url to the running instance; false when none answers.
        /// </summary>
        static bool SendToHost(string url)
        {
            try
            {
                using (var pipe = new NamedPipeClientStream(".", Constants.multiProcessHostPipe, PipeDirection.Out))
                {
                    pipe.Connect(500);
                    using (var writer = new StreamWriter(pipe)) writer.WriteLine(url);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs each url that a later start sends; an empty line only means it was started again.
        /// </summary>
        static void HostPipe()
        {
            while (!closing)
            {
                try
                {
                    using (var pipe = new NamedPipeServerStream(Constants.multiProcessHostPipe, PipeDirection.In))
                    {
                        pipe.WaitForConnection();
                        var url = new StreamReader(pipe).ReadLine();
                        Output.Log("received from second instance: " + url);
                        if (!string.IsNullOrEmpty(url)) Alt1Commands.ProcessUrl(url, CommandSource.Unkown);
                    }
                }
                catch (Exception e)
                {
                    Output.Log("host pipe failed: " + e.Message);
                    Thread.Sleep(1000);
                }
            }
        }

        public static void ExitMain(bool restart = false)
        {
            closing = true;
            if (IconManager.trayIcon != null) IconManager.trayIcon.Visible = false;
            if (context != null) foreach (var window in context.allAppWindows.ToList()) window.Close();
            instanceMutex?.ReleaseMutex();
            if (restart)
            {
                // An update sits in its own app-<version> folder beside this one: start the newest.
                var exe = Application.ExecutablePath;
                if (SquirrelUpdateWindow.isInstalled)
                {
                    var newest = Directory.GetDirectories(SquirrelUpdateWindow.installPath, "app-*")
                        .Where(d => NuGet.SemanticVersion.TryParse(Path.GetFileName(d).Substring(4), out _))
                        .OrderByDescending(d => NuGet.SemanticVersion.Parse(Path.GetFileName(d).Substring(4))).First();
                    exe = Path.Combine(newest, Path.GetFileName(exe));
                }
                System.Diagnostics.Process.Start(exe);
            }
            Application.Exit();
            Environment.Exit(0);
        }

        /// <summary>
        /// SystemEvents calls its handlers on the threads that added them; a handler left by a
        /// thread that has ended makes it wait forever. Logs every such handler.
        /// </summary>
        public static void CheckSystemEventsHandlersForFreeze()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            var handlers = typeof(SystemEvents).GetField("_handlers", flags)?.GetValue(null) as IDictionary;
            if (handlers == null) return;
            foreach (IList list in handlers.Values)
            {
                foreach (var info in list)
                {
                    var sync = info.GetType().GetField("_syncContext", flags)?.GetValue(info);
                    var thread = sync?.GetType().GetProperty("DestinationThread", flags)?.GetValue(sync) as Thread;
                    if (thread != null && !thread.IsAlive)
                    {
                        Output.Log("SystemEvents handler left on ended thread " + thread.Name);
                    }
                }
            }
        }
    }
}
