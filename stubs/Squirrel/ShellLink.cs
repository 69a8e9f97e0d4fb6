/*
 * Stands in for Squirrel.Windows' Shell.ShellLink: a shortcut's target, arguments, working folder,
 * description, icon and window mode, kept in the link file as a small JSON object.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace Squirrel.Shell
{
    public class ShellLink : IDisposable
    {
        public enum LinkDisplayMode : uint
        {
            edmNormal = 1,
            edmMaximized = 3,
            edmMinimized = 7
        }

        public string Target { get; set; } = "";
        public string Arguments { get; set; } = "";
        public string WorkingDirectory { get; set; } = "";
        public string Description { get; set; } = "";
        public string IconPath { get; set; } = "";
        public LinkDisplayMode DisplayMode { get; set; } = LinkDisplayMode.edmNormal;

        public ShellLink()
        {
        }

        public ShellLink(string linkFile)
        {
            JsonConvert.PopulateObject(File.ReadAllText(linkFile), this);
        }

        public void Save(string linkFile)
        {
            File.WriteAllText(linkFile, JsonConvert.SerializeObject(this, Formatting.Indented));
        }

        public void Dispose()
        {
        }
    }
}
