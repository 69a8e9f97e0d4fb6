using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Velrorel.Alt1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alt1.Tests
{
    /// <summary>
    /// Starts the program once for all tests as Program.Main does, on an STA thread with its
    /// message loop, with its data in a new temporary folder. The server stand-in runs beside it.
    /// </summary>
    public static class TestProgram
    {
        static readonly object startLock = new object();
        static bool started;

        public static void Start()
        {
            lock (startLock)
            {
                if (started) return;
                started = true;
                NewDataFolder();
                Program.exePath = Path.GetDirectoryName(typeof(Program).Assembly.Location);
                var ready = new ManualResetEvent(false);
                var thread = new Thread(() =>
                {
                    Program.mainThread = Thread.CurrentThread;
                    Program.dispatcher = Dispatcher.CurrentDispatcher;
                    Program.InitializeCef();
                    Program.context = new Alt1ApplicationContext();
                    Alt1ApplicationContext.Started += () => ready.Set();
                    Application.Run(Program.context);
                }) { IsBackground = true, Name = "main" };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                Assert.True(ready.WaitOne(60000), "program did not start");
                // Mono's tray icon crashes in its finalizer once the X connection is gone.
                AppDomain.CurrentDomain.DomainUnload += (s, e) =>
                {
                    var done = new ManualResetEvent(false);
                    Program.dispatcher.BeginInvoke(new Action(() => { IconManager.trayIcon?.Dispose(); done.Set(); }));
                    done.WaitOne(5000);
                    foreach (var folder in dataFolders) Directory.Delete(folder, true);
                };
            }
        }

        static readonly List<string> dataFolders = new List<string>();

        /// <summary>
        /// Points the program at a new temporary data folder, removed when the tests end.
        /// </summary>
        static void NewDataFolder()
        {
            Program.filePath = Path.Combine(Path.GetTempPath(), "alt1test-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            dataFolders.Add(Directory.CreateDirectory(Program.filePath).FullName);
        }

        /// <summary>
        /// Runs f on the program's main thread and returns its result.
        /// </summary>
        public static T OnMain<T>(Func<T> f)
        {
            return Program.dispatcher.Invoke(f);
        }

        public static void OnMain(Action a)
        {
            OnMain(() => { a(); return 0; });
        }

        /// <summary>
        /// Waits until the condition holds, checking it on the main thread.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (OnMain(condition)) return true;
                Thread.Sleep(50);
            }
            return false;
        }

        /// <summary>
        /// Gives the program a new config, with the default apps, in a new data folder.
        /// </summary>
        public static void NewConfig()
        {
            NewDataFolder();
            // As at a first start: a reset config, then the feed's default apps from the server stand-in.
            OnMain(() => { Config.ForceReset(); Lib.Forget(Config.current.UpdateVelrorelConfig()); });
            // The config settles once both default apps are in.
            Assert.True(WaitFor(() => Config.current.bookmarks.Count == 2));
            Thread.Sleep(300);
        }

        public const string server = "http://127.0.0.1:8085";

        /// <summary>
        /// Points the game launcher at a new folder with the server stand-in's session and a client
        /// script that writes its session, account id and name to started.txt; returns the old folder.
        /// </summary>
        public static string FakeLauncher()
        {
            var folder = GameLauncher.launcherFolder;
            GameLauncher.launcherFolder = Path.Combine(Program.filePath, "launcher");
            Directory.CreateDirectory(GameLauncher.launcherFolder);
            File.WriteAllText(Path.Combine(GameLauncher.launcherFolder, "credentials.json"), "{\"GameSessionId\":\"dev-session-0001\"}");
            var client = Path.Combine(GameLauncher.launcherFolder, "RuneScape.exe");
            File.WriteAllText(client, "#!/bin/sh\necho \"$JX_SESSION_ID $JX_CHARACTER_ID $JX_DISPLAY_NAME\" > started.txt\n");
            System.Diagnostics.Process.Start("chmod", "+x " + client).WaitForExit();
            return folder;
        }
    }
}
