/*
 * Tests alt1: command urls: ParseUrl splitting them into a type and an argument, and ProcessUrl
 * carrying out the commands that open windows, change the config, install apps, start the game
 * launcher and pass events to app pages. Commands are sent from the test thread, and their effects
 * are polled with WaitFor or found with OpenForm. Tests that install or reset first call
 * NewConfig, and use RemoveApp so the app is absent beforehand. Config commands are sent as
 * Trusted, while reset is sent as Unkown and is expected to ask for confirmation first.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Velrorel.Alt1;
using Xunit;
using static Alt1.Tests.TestProgram;

namespace Alt1.Tests
{
    public class CommandTests
    {
        const string clockUrl = server + "/apps/clock/appconfig.json";
        const string notesUrl = server + "/apps/notes/appconfig.json";

        public CommandTests()
        {
            TestProgram.Start();
            OnMain(() => Program.context.allAppWindows.ToList().ForEach(w => w.Close()));
        }

        static AppConfig App(string url)
        {
            // Looks up the installed app by its config url; these tests treat null as "not
            // installed".
            return AppConfig.GetAppconfig(new Uri(url));
        }

        static void RemoveApp(string url)
        {
            OnMain(() => Config.current.RemoveApp(App(url)));
        }

        static T OpenForm<T>() where T : Form
        {
            T form = null;
            // Polls the open forms and keeps the last one of type T, which the lambda assigns to
            // form.
            Assert.True(WaitFor(() => (form = Application.OpenForms.OfType<T>().LastOrDefault()) != null));
            return form;
        }

        [Theory]
        [InlineData("alt1:shownews", "shownews", "")]
        [InlineData("alt1://showsettings/hotkeys", "showsettings", "hotkeys")]
        [InlineData("alt1:config:reset", "config", "reset")]
        [InlineData("alt1:browser/http://a.b/c?d=e", "browser", "http://a.b/c?d=e")]
        public void ParseUrlSplitsTypeAndArgument(string url, string type, string argument)
        {
            var command = Alt1Commands.ParseUrl(url);
            Assert.Equal(type, command.type);
            Assert.Equal(argument, command.argument);
        }

        [Theory]
        [InlineData("http://alt1/shownews")]
        [InlineData("alt1:")]
        [InlineData("alt1:/x")]
        public void ParseUrlRejectsOtherForms(string url)
        {
            Assert.Null(Alt1Commands.ParseUrl(url));
        }

        [Fact]
        public void DelayStartedAtOnceRunsAsOftenAsAsked()
        {
            var calls = 0;
            // The test name reads the last two arguments as one run and an immediate start; after
            // 400 ms, far beyond the 50 ms delay, exactly one call is expected.
            OnMain(() => Lib.Delay(() => { calls++; }, 50, 1, true));
            System.Threading.Thread.Sleep(400);
            // calls is read on the main thread, where the delayed action increments it.
            Assert.Equal(1, OnMain(() => calls));
        }

        [Fact]
        public void ShowConsoleOpensTheConsole()
        {
            Alt1Commands.ProcessUrl("alt1:showconsole", CommandSource.Unkown);
            Assert.True(TestProgram.WaitFor(() => Application.OpenForms.OfType<Output>().Any()));
            // Left open, the console scrolls on every later log line, which Mono's TextBox may hang in.
            TestProgram.OnMain(() => Application.OpenForms.OfType<Output>().First().Close());
        }

        [Fact]
        public void BrowserOpensAWindowThatLoadsThePage()
        {
            Alt1Commands.ProcessUrl("alt1:browser/" + TestProgram.server + "/apps/notes/", CommandSource.Unkown);
            // The window is recognised by its page title, which means the page has loaded.
            Assert.True(TestProgram.WaitFor(() => Program.context.allAppWindows.Any(w => w.webview.Title == "Notes")));
        }
        [Fact]
        public void BrowserShowsTheLoadErrorOfAnUnreachableAddress()
        {
            Alt1Commands.ProcessUrl("alt1:browser/http://127.0.0.1:9/", CommandSource.Unkown);
            // The window keeps the requested url while its title reports the failed load.
            Assert.True(WaitFor(() => Program.context.allAppWindows.Any(w => w.url == "http://127.0.0.1:9/" && w.webview.Title == "Page failed to load")));
        }

        [Fact]
        public void ShowNewsOpensTheNewsWindow()
        {
            Alt1Commands.ProcessUrl("alt1:shownews", CommandSource.Unkown);
            OpenForm<Velrorel.Alt1.menus.NewsWindow>();
        }

        [Fact]
        public void ShowSettingsOpensTheTab()
        {
            Alt1Commands.ProcessUrl("alt1:showsettings/hotkeys", CommandSource.Unkown);
            // The null-conditional treats a settings window that doesn't exist yet as not ready.
            // The first TabControl must then show the tab named "hotkeysTab" for the "hotkeys"
            // argument.
            Assert.True(WaitFor(() => SettingsWindow.currentWindow?.Visible == true && Lib.FindChildControls<TabControl>(SettingsWindow.currentWindow)[0].SelectedTab.Name == "hotkeysTab"));
        }

        [Fact]
        public void AddAppAsksThenAddsTheAppToTheConfigFile()
        {
            NewConfig();
            // Removing Notes first makes sure the command really adds it.
            RemoveApp(notesUrl);
            Alt1Commands.ProcessUrl("alt1:addapp/" + notesUrl, CommandSource.Unkown);
            var window = OpenForm<AppAddWindow>();
            // Clicking the accept button confirms the prompt on the main thread.
            OnMain(() => window.AcceptButton.PerformClick());
            // These asserts run straight after the click, so the add has to finish inside the
            // click handler.
            Assert.Equal("Notes", App(notesUrl)?.appName);
            Assert.False(App(notesUrl).needsInit);
            // Read on the main thread, where the program saves its config.
            var saved = JObject.Parse(OnMain(() => File.ReadAllText(Program.filePath + "config.json")));
            // The saved config.json must list Notes among its bookmarks, showing the change was
            // written to disk and not only held in memory.
            Assert.Contains(saved["bookmarks"], b => (string)b["bookmarkUrl"] == notesUrl);
        }

        [Fact]
        public void OpenAppOpensTheInstalledApp()
        {
            Alt1Commands.ProcessUrl("alt1:openapp/" + clockUrl, CommandSource.Unkown);
            // The null-conditional skips plain browser windows that have no app.
            Assert.True(WaitFor(() => Program.context.allAppWindows.Any(w => w.appConfig?.appName == "Clock" && w.webview.Title == "Clock" && w.webview.Address == server + "/apps/clock/")));
        }

        [Fact]
        public void CheckForUpdatesTellsThatItIsNotInstalled()
        {
            Alt1Commands.ProcessUrl("alt1:checkforupdates", CommandSource.Unkown);
            // The message form is found by the start of its title.
            Assert.True(WaitFor(() => Application.OpenForms.Cast<Form>().Any(f => f.Text.StartsWith("You need to have Alt1 installed"))));
        }

        [Fact]
        public void UserEventReachesTheOpenAppWindow()
        {
            Alt1Commands.ProcessUrl("alt1:openapp/" + clockUrl, CommandSource.Unkown);
            NisBrowser window = null;
            // Waits for the clock's window to be able to run scripts, so the event has a page to
            // reach.
            Assert.True(WaitFor(() => (window = Program.context.allAppWindows.FirstOrDefault(w => w.appConfig?.bookmarkUrl == clockUrl && w.webview.CanExecuteJavascriptInMainFrame)) != null));
            var json = JsonConvert.SerializeObject(new { configUrl = clockUrl, argument = "hello there" });
            // The JSON is escaped as one data string, so its quotes, braces and spaces travel in
            // the url as a single argument.
            Alt1Commands.ProcessUrl("alt1:event/userevent/" + Uri.EscapeDataString(json), CommandSource.Unkown);
            var scripts = window.webview.ExecutedScripts;
            // The event counts as delivered once a script addresses the userevent handler and
            // carries the argument text.
            Assert.True(WaitFor(() => { lock (scripts) return scripts.Any(s => s.Contains("alt1.events['userevent']") && s.Contains("hello there")); }));
        }

        [Fact]
        public void LaunchGameStartsTheClientAsTheAccount()
        {
            // FakeLauncher returns the previous launcher folder, which the finally block restores.
            var folder = TestProgram.FakeLauncher();
            try
            {
                Alt1Commands.ProcessUrl("alt1:launchgame/1002", CommandSource.Unkown);
                var started = Path.Combine(GameLauncher.launcherFolder, "started.txt");
                // The trimmed started.txt must equal the expected line exactly, including the
                // account id 1002 given in the command.
                Assert.True(WaitFor(() => File.Exists(started) && File.ReadAllText(started).Trim() == "dev-session-0001 1002 Velro Iron"));
            }
            finally
            {
                GameLauncher.launcherFolder = folder;
            }
        }

        [Fact]
        public void InstallAppAddsTheApp()
        {
            NewConfig();
            RemoveApp(notesUrl);
            Alt1Commands.ProcessUrl("alt1:config/installapp/" + notesUrl, CommandSource.Trusted);
            Assert.True(WaitFor(() => App(notesUrl) != null));
        }

        [Fact]
        public void InstallDefaultAppsAddsTheMissingOnes()
        {
            NewConfig();
            RemoveApp(notesUrl);
            Alt1Commands.ProcessUrl("alt1:config/installdefaultapps", CommandSource.Trusted);
            Assert.True(WaitFor(() => App(notesUrl) != null));
        }

        [Fact]
        public void InstallNewDefaultAppsAddsOnlyAppsNewToTheFeed()
        {
            NewConfig();
            RemoveApp(clockUrl);
            RemoveApp(notesUrl);
            // Entries are matched when notesUrl ends with their relUrl, so Notes looks new to the
            // feed while Clock stays cached as known. The asserts below expect Notes to be
            // installed and Clock left out.
            OnMain(() => Config.current.defaultAppCache.RemoveAll(a => notesUrl.EndsWith(a.relUrl)));
            Alt1Commands.ProcessUrl("alt1:config/installnewdefaultapps", CommandSource.Trusted);
            Assert.True(WaitFor(() => App(notesUrl) != null));
            Assert.Null(App(clockUrl));
        }

        [Fact]
        public void ResetAsksBeforeItResets()
        {
            NewConfig();
            OnMain(() => Config.current.skinId = "other");
            Alt1Commands.ProcessUrl("alt1:config/reset", CommandSource.Unkown);
            var confirm = OpenForm<CommandConfirmWindow>();
            // Nothing is reset while the confirmation is still open.
            Assert.Equal("other", Config.current.skinId);
            OnMain(() => confirm.AcceptButton.PerformClick());
            // Two bookmarks is the count a fresh config holds in these tests.
            Assert.True(WaitFor(() => Config.current.skinId == Constants.defaultSkinId && Config.current.bookmarks.Count == 2));
        }

        [Fact]
        public void ResetAppsClosesTheAppsAndKeepsOnlyTheDefaults()
        {
            NewConfig();
            // A non-default app, which the reset must remove.
            OnMain(() => Config.current.AddBookmark(new AppConfig { appName = "Mine", bookmarkUrl = server + "/apps/mine/appconfig.json" }));
            Alt1Commands.ProcessUrl("alt1:openapp/" + clockUrl, CommandSource.Unkown);
            NisBrowser window = null;
            Assert.True(WaitFor(() => (window = Program.context.allAppWindows.FirstOrDefault()) != null));
            Alt1Commands.ProcessUrl("alt1:config/resetapps", CommandSource.Trusted);
            // The open window must be disposed, and only the two default apps, Clock and Notes,
            // may remain.
            Assert.True(WaitFor(() => window.IsDisposed && Config.current.bookmarks.Count == 2 && App(clockUrl) != null && App(notesUrl) != null));
        }
    }
}
