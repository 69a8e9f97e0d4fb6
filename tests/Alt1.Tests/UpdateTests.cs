/*
 * Checks the program's install, update and uninstall hooks, a full update run, image uploads,
 * crash reports and the migration of old configs. The update test copies the built program into a
 * new folder laid out as an install, starts a second test server on port 8096 offering a newer
 * release, and drives the copy's update window with xdotool clicks while reading its standard
 * output. Processes run with HOME pointing at that folder, so Mono keeps their registry there and
 * the test reads it as files. The other tests use the program started once by TestProgram, with a
 * new config each.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Velrorel.Alt1;
using Velrorel.Alt1.util;
using Xunit;
using static Alt1.Tests.TestProgram;

namespace Alt1.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// The per-user run-on-start key, used to plant an entry that points to another install
        /// path.
        /// </summary>
        const string runKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

        public UpdateTests()
        {
            Start();
            NewConfig();
        }

        /// <summary>
        /// Starts a process without the shell so its environment can be set; with a home folder,
        /// HOME and TMPDIR point there, so Mono's registry and temp files of that process stay
        /// inside it.
        /// </summary>
        static Process Run(string file, string args, string home, bool output = false)
        {
            var info = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = output };
            if (home != null)
            {
                // Mono has no start menu folder: shortcuts go to Programs/ in the working folder.
                info.WorkingDirectory = home;
                info.EnvironmentVariables["HOME"] = home;
                info.EnvironmentVariables["TMPDIR"] = home;
            }
            return Process.Start(info);
        }

        /// <summary>
        /// Clicks a window of the other process at a share of its width, some pixels above its
        /// bottom edge; false while there is no such window.
        /// </summary>
        static bool Click(string window, double x, int fromBottom)
        {
            var p = Run("xdotool", "search --limit 1 --name \"" + window + "\" getwindowgeometry --shell", null, true);
            var geo = p.StandardOutput.ReadToEnd().Split('\n').Where(l => l.Contains("=")).ToDictionary(l => l.Split('=')[0], l => int.Parse(l.Split('=')[1]));
            if (!geo.ContainsKey("WINDOW")) return false;
            Run("xdotool", $"mousemove --window {geo["WINDOW"]} {(int)(geo["WIDTH"] * x)} {geo["HEIGHT"] - fromBottom} click 1", null).WaitForExit();
            return true;
        }

        /// <summary>
        /// Installs the program as the README says (Update.exe beside app-1.7.0), runs the install
        /// hook, then lets the installed program find the server's 1.10.0, update and restart into it.
        /// </summary>
        [Fact]
        public void InstalledProgramUpdatesAndRestartsIntoTheNewVersion()
        {
            var dir = Path.Combine(Path.GetTempPath(), "alt1inst-" + Guid.NewGuid().ToString("N"));
            // Same layout as an installed copy: versioned app folders beside Update.exe, inside an
            // Alt1 folder.
            var app = Path.Combine(dir, "Alt1", "app-1.7.0");
            foreach (var f in Directory.GetFiles(Program.exePath, "*", SearchOption.AllDirectories))
            {
                // The relative path is taken by cutting exePath and the separator after it, so
                // subfolders are copied as well.
                var target = Path.Combine(app, f.Substring(Program.exePath.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(f, target);
            }
            // Points the copy at the second server on 8096 instead of the shared one on 8085.
            File.WriteAllText(Path.Combine(app, "Alt1.exe.config"), File.ReadAllText(Path.Combine(app, "Alt1.exe.config")).Replace("8085", "8096"));
            File.WriteAllText(Path.Combine(dir, "Alt1", "Update.exe"), "");
            // A config left by an earlier install: the install hook's update track replaces its own.
            File.WriteAllText(Path.Combine(dir, "Alt1", "config.json"), "{\"updateTrack\": 2}");
            // Five folders up from the build output; the server started below serves the app
            // folder as release 1.10.0 and runs until the cleanup below kills it.
            var root = Path.GetFullPath(Path.Combine(Program.exePath, "../../../../.."));
            Run("mono", $"\"{root}/bin/server/Server.exe\" 8096 --data \"{dir}/data\" --app \"{app}\" --release 1.10.0", null);
            try
            {
                // The install hook is run with HOME set to the install folder, so its registry
                // writes land in the files checked next.
                var install = Run("mono", $"\"{app}/Alt1.exe\" --squirrel-install 1.7.0", dir);
                Assert.True(install.WaitForExit(30000), "install hook did not exit");
                var runValue = Path.Combine(dir, ".mono/registry/CurrentUser/software/microsoft/windows/currentversion/run/values.xml");
                Assert.Contains("app-1.7.0", File.ReadAllText(runValue));
                Assert.True(Directory.Exists(Path.Combine(dir, ".mono/registry/CurrentUser/software/classes/alt1")));
                // The install hook is expected to replace the earlier updateTrack value of 2 with
                // 0.
                Assert.Contains("\"updateTrack\": 0", File.ReadAllText(Path.Combine(dir, "Alt1", "config.json")));

                // Standard output is collected line by line; the program logs progress lines that
                // the waits below search for.
                var program = Run("mono", $"\"{app}/Alt1.exe\"", dir, true);
                var log = "";
                program.OutputDataReceived += (s, e) => log += e.Data + "\n";
                program.BeginOutputReadLine();
                Assert.True(SpinWait.SpinUntil(() => log.Contains("update check done"), 30000), log);
                // Gives the update window time to appear after the check, before it can be found
                // and clicked.
                Thread.Sleep(1500);
                // The update button, at the bottom left; restart is at the bottom right.
                Assert.True(Click("Update Alt1 Toolkit", 0.15, 25));
                // After the update, the new version's folder must exist and the run-on-start value
                // must point to it.
                Assert.True(SpinWait.SpinUntil(() => log.Contains("update progress: 100"), 30000), log);
                Assert.True(File.Exists(Path.Combine(dir, "Alt1", "app-1.10.0", "Alt1.exe")));
                Assert.Contains("app-1.10.0", File.ReadAllText(runValue));
                Thread.Sleep(1000);
                // Only output written after the restart click is searched, so the old process's
                // own startup lines can't satisfy the check.
                var restart = log.Length;
                Assert.True(Click("Update Alt1 Toolkit", 0.85, 25));
                Assert.True(SpinWait.SpinUntil(() => log.Substring(restart).Contains("alt1 version: 1.10.0") && log.Substring(restart).Contains("startup"), 30000), log);
                // The 1.7.0 process must exit once it has handed over to the new version.
                Assert.True(program.WaitForExit(10000));
            }
            finally
            {
                // Kills every process whose command line names the install folder (the second
                // server, the program and its restarted copy); processes that end meanwhile or
                // can't be read throw and are skipped.
                foreach (var pid in Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(p => p.All(char.IsDigit)))
                {
                    try
                    {
                        if (File.ReadAllText("/proc/" + pid + "/cmdline").Contains(dir)) Process.GetProcessById(int.Parse(pid)).Kill();
                    }
                    catch (Exception)
                    {
                    }
                }
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The install hook registers the scheme and run-on-start; an update hook renews only what
        /// is there (any path), and the uninstall hook removes both.
        /// </summary>
        [Fact]
        public void HooksRegisterAndRemoveSchemeAndRunOnStart()
        {
            // The install hook registers both the alt1 scheme and run on start; the scheme's open
            // command passes the URL as "protocolurl=%1".
            OnMain(() => SquirrelUpdateWindow.InstallThisVersion(null, true));
            Assert.True(SquirrelUpdateWindow.GetRunOnStart());
            Assert.True(SquirrelUpdateWindow.GetSchemeInstalled());
            var command = (string)Registry.CurrentUser.OpenSubKey(@"SOFTWARE\classes\alt1\shell\open\command").GetValue(null);
            Assert.Equal("\"" + Application.ExecutablePath + "\" \"protocolurl=%1\"", command);

            OnMain(() => SquirrelUpdateWindow.UnInstall(null));
            Assert.False(SquirrelUpdateWindow.GetRunOnStart(true));
            Assert.False(SquirrelUpdateWindow.GetSchemeInstalled());

            // A run entry for another install path doesn't count as run on start for this copy.
            Registry.CurrentUser.CreateSubKey(runKey).SetValue("VelroRel Alt1", "\"/old/app-1.6.0/Alt1.exe\"");
            Assert.False(SquirrelUpdateWindow.GetRunOnStart());
            // Without the second argument, as on an update, only the existing run entry is renewed
            // for this path; the scheme stays unregistered.
            OnMain(() => SquirrelUpdateWindow.InstallThisVersion(null));
            Assert.True(SquirrelUpdateWindow.GetRunOnStart());
            Assert.False(SquirrelUpdateWindow.GetSchemeInstalled());
            // Leaves the shared registry without a run entry for later tests.
            SquirrelUpdateWindow.SetRunOnStart(false);
        }

        [Fact]
        public void CapturedAreaIsUploadedListedAndDeleted()
        {
            var before = UploadedImgList.Uploads.Count;
            // Uploads a 40 by 30 area of the screen; the new upload is then read from the front of
            // the list.
            OnMain(() => ImgUploadedWindow.UploadBmp(new Rectangle(0, 0, 40, 30)));
            Assert.True(WaitFor(() => UploadedImgList.Uploads.Count == before + 1));
            var img = UploadedImgList.Uploads[0];
            var wc = new WebClient();
            // Downloading the image by its direct URL and checking its size confirms the server
            // stored it.
            using (var bmp = new Bitmap(new MemoryStream(wc.DownloadData(img.GetUrl(true)))))
            {
                Assert.Equal(new Size(40, 30), bmp.Size);
            }
            Assert.Contains(img.id, File.ReadAllText(Program.filePath + "uploads.json"));
            var window = OnMain(() => Application.OpenForms.OfType<ImgUploadedWindow>().Last());
            // The window's first link and the first row of a new upload list both show the page
            // URL.
            Assert.Equal(img.GetUrl(false), OnMain(() => window.Controls.OfType<LinkLabel>().First().Text));
            OnMain(() => window.Close());
            var list = OnMain(() => new UploadedImgList());
            Assert.Equal(img.GetUrl(false), OnMain(() => list.Controls.OfType<ListView>().First().Items[0].SubItems[1].Text));
            OnMain(() => list.Dispose());

            // Deleting must succeed, drop the image from the list and make its URL answer 404; a
            // second delete with the same hash must return false, and an upload of bytes that
            // aren't an image must throw a WebException.
            Assert.True(OnMain(() => UploadedImgList.Delete(img)).Result);
            Assert.DoesNotContain(img, UploadedImgList.Uploads);
            var e = Assert.Throws<WebException>(() => wc.DownloadData(img.GetUrl(true)));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)e.Response).StatusCode);
            Assert.False(Imgur.DeleteImage(img.deletehash).Result);
            Assert.ThrowsAny<WebException>(() => Imgur.UploadImage(Convert.ToBase64String(new byte[] { 1, 2, 3 })).GetAwaiter().GetResult());
        }

        [Fact]
        public void ErrorIsWrittenToCrashFileAndReported()
        {
            // The Guid makes the text unique, so an earlier report can't match.
            var mark = "crash test " + Guid.NewGuid().ToString("N");
            ErrorReport.SendError(new InvalidOperationException(mark));
            Assert.Contains(mark, File.ReadAllText(Program.filePath + "crash.txt"));
            var wc = new WebClient();
            // Reports are read by id from 1 up to the first failing request, at most 10000;
            // TakeWhile stops lazily at that first null.
            var reports = Enumerable.Range(1, 10000).Select(i =>
            {
                try { return wc.DownloadString(server + "/submitbug.php?id=" + i); }
                catch (WebException) { return null; }
            }).TakeWhile(r => r != null);
            Assert.Contains(reports, r => r.Contains(mark));
        }

        [Fact]
        public void UpdateConfigMovesActivatorsOfConfigsBefore146()
        {
            // Activators given as plain strings, the form that UpdateConfig is expected to move
            // into activatorObjects.
            var app = new AppConfig { bookmarkUrl = server + "/apps/old/appconfig.json" };
            app.activators.AddRange(new[] { "Hans", "Bob" });
            OnMain(() =>
            {
                Config.current.bookmarks.Add(app);
                // Stored as ticks divided by 10000, that is milliseconds since DateTime's zero;
                // UpdateConfig is expected to rewrite it to the value asserted below.
                Config.current.MessageLastCheck = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks / 10000;
            });

            // UpdateConfig returns a task that is waited for off the main thread before the config
            // is checked.
            OnMain(() => SquirrelUpdateWindow.UpdateConfig(1004005)).Wait();

            Assert.Empty(app.activators);
            Assert.Equal(new[] { "Hans", "Bob" }, app.activatorObjects.Select(a => a.activator));
            // Moved activators are expected to be marked legacy and not as coming from the app's
            // config.
            Assert.All(app.activatorObjects, a => Assert.True(a.legacy && !a.fromConfig));
            Assert.Equal(1577836800000, Config.current.MessageLastCheck);
        }
    }
}
