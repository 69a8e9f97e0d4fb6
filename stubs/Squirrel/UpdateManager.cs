/*
 * Stands in for Squirrel.Windows' UpdateManager and its easy-mode extensions. An install is laid
 * out as root/Update.exe beside root/app-<version>/<exe>; the constructor throws outside such a
 * layout. The feed (an http url or a folder) holds a RELEASES file of "SHA1 filename size" lines
 * and the full packages it names: zips whose lib/<framework>/ files are unpacked into a new
 * app-<version> folder beside the current one, whose exe then gets the --squirrel-updated hook.
 */
using NuGet;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Squirrel
{
    public enum UpdaterIntention
    {
        Install,
        Update
    }

    [Flags]
    public enum ShortcutLocation
    {
        StartMenu = 1,
        Desktop = 2
    }

    public interface IFileDownloader
    {
        Task DownloadFile(string url, string targetFile, Action<int> progress);
        Task<byte[]> DownloadUrl(string url);
    }

    /// <summary>
    /// WebClient also reads plain and file:// paths, so one downloader serves both kinds of feed.
    /// </summary>
    public class FileDownloader : IFileDownloader
    {
        public async Task DownloadFile(string url, string targetFile, Action<int> progress)
        {
            using (var wc = new WebClient())
            {
                wc.DownloadProgressChanged += (s, e) => progress(e.ProgressPercentage);
                await wc.DownloadFileTaskAsync(url, targetFile);
            }
        }

        public async Task<byte[]> DownloadUrl(string url)
        {
            using (var wc = new WebClient())
            {
                return await wc.DownloadDataTaskAsync(url);
            }
        }
    }

    public class ReleaseEntry
    {
        public string SHA1;
        public string Filename;
        public long Filesize;
        public SemanticVersion Version;
        public bool IsDelta;

        /// <summary>
        /// Reads one RELEASES line, e.g. "&lt;40 hex&gt; Alt1-1.8.0-full.nupkg 123456"; null for
        /// anything else.
        /// </summary>
        public static ReleaseEntry ParseReleaseEntry(string line)
        {
            var m = Regex.Match(line, @"^\s*([0-9a-fA-F]{40})\s+(\S+?-(\d+(\.\d+){1,3})-(full|delta)\.nupkg)\s+(\d+)");
            if (!m.Success)
            {
                return null;
            }
            return new ReleaseEntry { SHA1 = m.Groups[1].Value, Filename = m.Groups[2].Value, Version = SemanticVersion.Parse(m.Groups[3].Value), IsDelta = m.Groups[5].Value == "delta", Filesize = long.Parse(m.Groups[6].Value) };
        }
    }

    public class UpdateInfo
    {
        public List<ReleaseEntry> ReleasesToApply = new List<ReleaseEntry>();
    }

    public class UpdateManager : IDisposable
    {
        string updateUrlOrPath;
        IFileDownloader downloader;

        public string RootAppDirectory { get; }

        /// <summary>
        /// Without a root directory or app name, the root is the parent of the running exe's folder.
        /// </summary>
        public UpdateManager(string urlOrPath, string applicationName = null, string rootDirectory = null, IFileDownloader urlDownloader = null)
        {
            updateUrlOrPath = urlOrPath;
            downloader = urlDownloader ?? new FileDownloader();
            var parent = Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));
            RootAppDirectory = Path.Combine(rootDirectory ?? Path.GetDirectoryName(parent), applicationName ?? Path.GetFileName(parent));
            if (!File.Exists(Path.Combine(RootAppDirectory, "Update.exe")))
            {
                throw new InvalidOperationException("Update.exe not found in " + RootAppDirectory + ", not a Squirrel-installed app");
            }
        }

        /// <summary>
        /// The version in the app-&lt;version&gt; folder holding the exe, or null when the exe lies
        /// outside the root.
        /// </summary>
        public SemanticVersion CurrentlyInstalledVersion(string executable = null)
        {
            executable = executable ?? Assembly.GetEntryAssembly().Location;
            var m = Regex.Match(Path.GetFileName(Path.GetDirectoryName(executable)), @"^app-(.+)$");
            if (!m.Success || !executable.StartsWith(RootAppDirectory, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return SemanticVersion.Parse(m.Groups[1].Value);
        }

        /// <summary>
        /// Lists the full releases in the feed that are newer than the installed version.
        /// </summary>
        public async Task<UpdateInfo> CheckForUpdate(bool ignoreDeltaUpdates = false, Action<int> progress = null, UpdaterIntention intention = UpdaterIntention.Update)
        {
            var current = intention == UpdaterIntention.Update ? CurrentlyInstalledVersion() : null;
            var releases = Encoding.UTF8.GetString(await downloader.DownloadUrl(FeedFile("RELEASES")));
            progress?.Invoke(100);
            return new UpdateInfo
            {
                ReleasesToApply = releases.Split('\n').Select(ReleaseEntry.ParseReleaseEntry).Where(r => r != null && !r.IsDelta && (current == null || r.Version > current)).ToList()
            };
        }

        /// <summary>
        /// Downloads the package into root/packages, checks its size and SHA1, unpacks its lib files
        /// into root/app-&lt;version&gt; and runs that version's exe with the update hook.
        /// </summary>
        public async Task ApplyRelease(ReleaseEntry release, Action<int> progress)
        {
            var packages = Directory.CreateDirectory(Path.Combine(RootAppDirectory, "packages")).FullName;
            var file = Path.Combine(packages, release.Filename);
            await downloader.DownloadFile(FeedFile(release.Filename), file, p => progress(p * 8 / 10));

            string sha1;
            using (var s = File.OpenRead(file))
            using (var hash = System.Security.Cryptography.SHA1.Create())
            {
                sha1 = BitConverter.ToString(hash.ComputeHash(s)).Replace("-", "");
            }
            if (new FileInfo(file).Length != release.Filesize || !sha1.Equals(release.SHA1, StringComparison.OrdinalIgnoreCase))
            {
                File.Delete(file);
                throw new InvalidDataException("Checksum of " + release.Filename + " does not match its RELEASES entry");
            }

            var appDir = Path.Combine(RootAppDirectory, "app-" + release.Version);
            using (var zip = ZipFile.OpenRead(file))
            {
                foreach (var entry in zip.Entries)
                {
                    var m = Regex.Match(entry.FullName, @"^lib/[^/]+/(.+[^/])$");
                    if (!m.Success)
                    {
                        continue;
                    }
                    var target = Path.Combine(appDir, m.Groups[1].Value);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
            progress(90);

            var exe = Path.Combine(appDir, Path.GetFileName(Assembly.GetEntryAssembly().Location));
            if (File.Exists(exe))
            {
                Process.Start(exe, "--squirrel-updated " + release.Version).WaitForExit(15000);
            }
            progress(100);
        }

        public void CreateShortcutsForExecutable(string exeName, ShortcutLocation locations, bool updateOnly, string programArguments = null, string icon = null)
        {
            var target = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), exeName);
            var info = FileVersionInfo.GetVersionInfo(target);
            foreach (var file in ShortcutFiles(exeName, locations))
            {
                if (updateOnly && !File.Exists(file))
                {
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                using (var link = new Shell.ShellLink { Target = target, Arguments = programArguments ?? "", WorkingDirectory = Path.GetDirectoryName(target), Description = info.FileDescription ?? "", IconPath = icon ?? target })
                {
                    link.Save(file);
                }
            }
        }

        public void RemoveShortcutsForExecutable(string exeName, ShortcutLocation locations)
        {
            foreach (var file in ShortcutFiles(exeName, locations).Where(File.Exists))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Start menu links go to Programs/&lt;company&gt;/&lt;product&gt;.lnk, desktop links to
        /// &lt;product&gt;.lnk, named from the exe's version info.
        /// </summary>
        IEnumerable<string> ShortcutFiles(string exeName, ShortcutLocation locations)
        {
            var info = FileVersionInfo.GetVersionInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), exeName));
            var title = (string.IsNullOrEmpty(info.ProductName) ? Path.GetFileNameWithoutExtension(exeName) : info.ProductName) + ".lnk";
            if (locations.HasFlag(ShortcutLocation.StartMenu))
            {
                yield return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs", info.CompanyName ?? "", title);
            }
            if (locations.HasFlag(ShortcutLocation.Desktop))
            {
                yield return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), title);
            }
        }

        string FeedFile(string name)
        {
            return updateUrlOrPath.TrimEnd('/', '\\') + "/" + name;
        }

        public void Dispose()
        {
        }
    }

    public static class EasyModeMixin
    {
        /// <summary>
        /// Installs the newest release from the feed; null when there is none.
        /// </summary>
        public static async Task<ReleaseEntry> UpdateApp(this UpdateManager mgr, Action<int> progress = null)
        {
            progress = progress ?? (p => { });
            var info = await mgr.CheckForUpdate(false, p => progress(p / 10));
            var newest = info.ReleasesToApply.OrderBy(x => x.Version).LastOrDefault();
            if (newest != null)
            {
                await mgr.ApplyRelease(newest, p => progress(10 + p * 9 / 10));
            }
            return newest;
        }

        public static void CreateShortcutForThisExe(this UpdateManager mgr)
        {
            mgr.CreateShortcutsForExecutable(Path.GetFileName(Assembly.GetEntryAssembly().Location), ShortcutLocation.Desktop | ShortcutLocation.StartMenu, !Environment.CommandLine.Contains("squirrel-install"));
        }

        public static void RemoveShortcutForThisExe(this UpdateManager mgr)
        {
            mgr.RemoveShortcutsForExecutable(Path.GetFileName(Assembly.GetEntryAssembly().Location), ShortcutLocation.Desktop | ShortcutLocation.StartMenu);
        }
    }
}
