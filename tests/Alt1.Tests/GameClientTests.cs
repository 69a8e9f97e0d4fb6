/*
 * Checks how the program tracks the game client's window: recognising it, removing its instance
 * and app windows when the process exits, and moving pinned app windows when the client moves.
 * StartClient launches the client under mono from the repo root and waits up to 30 seconds for an
 * RsInstance with that process id. Dispose kills the process if it is still running.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Velrorel.Alt1;
using Xunit;
using static Alt1.Tests.TestProgram;

namespace Alt1.Tests
{
    /// <summary>
    /// Finding and following the game client: each test starts the game client stand-in (built
    /// into bin/gameclient by run.sh) and stops it at the end.
    /// </summary>
    public class GameClientTests : IDisposable
    {
        Process client;

        public GameClientTests()
        {
            Start();
        }

        /// <summary>
        /// Starts the stand-in and waits until the window event hook links its window.
        /// </summary>
        RsInstance StartClient()
        {
            // The runner works in the test assembly's folder, five below the repo root.
            var root = Path.Combine(Path.GetDirectoryName(typeof(GameClientTests).Assembly.Location), "../../../../..");
            // The relative exe and resource paths are resolved against the repo root given as the
            // working directory.
            client = Process.Start(new ProcessStartInfo("mono", "bin/gameclient/GameClient.exe --resources src/Resources") { UseShellExecute = false, WorkingDirectory = root });
            RsInstance rs = null;
            // Matching on the process id ignores instances of any other running client.
            Assert.True(WaitFor(() => (rs = RsInstance.instances.Values.FirstOrDefault(i => i.pid == client.Id)) != null, 30000));
            return rs;
        }

        public void Dispose()
        {
            if (!client.HasExited) client.Kill();
        }

        [Fact]
        public void IsRsHwndMatchesTheClientButNotASmallWindowOfItsTitle()
        {
            var rs = StartClient();
            Assert.True(OnMain(() => RsInstance.IsRsHwnd(rs.hwnd)));
            var small = OnMain(() => { var f = new Form { Text = "RuneScape", ClientSize = new Size(300, 150) }; f.Show(); return f; });
            // A 300×150 form with the same title is rejected, so the title alone isn't enough to
            // count as the client.
            Assert.False(OnMain(() => RsInstance.IsRsHwnd(small.Handle)));
            OnMain(() => small.Close());
        }

        [Fact]
        public void ClosingTheClientRemovesItsInstanceAndAppWindows()
        {
            var rs = StartClient();
            Assert.True(rs.thread.IsAlive);
            Alt1Commands.ProcessUrl("alt1:openapp/" + server + "/apps/clock/appconfig.json", CommandSource.Unkown);
            Assert.True(WaitFor(() => Program.context.appWindows(rs).Any()));
            client.Kill();
            // The instance's own thread must end within 10 seconds of the kill.
            Assert.True(rs.thread.Join(10000), "client thread still running");
            // Both the link to the window and the app windows on the client must be gone.
            Assert.True(WaitFor(() => !RsInstance.IsLinkedHwnd(rs.hwnd) && !Program.context.appWindows(rs).Any()));
        }

        [Fact]
        public void AppWindowFollowsTheClient()
        {
            var rs = StartClient();
            Alt1Commands.ProcessUrl("alt1:openapp/" + server + "/apps/clock/appconfig.json", CommandSource.Unkown);
            NisBrowser form = null;
            // Only a window with a pinLink, which ties it to the client, is taken.
            Assert.True(WaitFor(() => (form = Program.context.appWindows(rs).FirstOrDefault(w => w.pinLink != null)) != null));
            var before = OnMain(() => form.Location);
            var r = WinApiPlug.GetWindowRect(rs.hwnd);
            // Moves the client window by (100, 50) with an external command.
            Process.Start("xdotool", $"windowmove {rs.hwnd} {r.X + 100} {r.Y + 50}").WaitForExit();
            // The pinned window must move by the same offset from where it was.
            Assert.True(WaitFor(() => form.Location == new Point(before.X + 100, before.Y + 50)));
            OnMain(() => form.Close());
        }
    }
}
