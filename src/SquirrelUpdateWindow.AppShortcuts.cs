/*
 * An app-only start-menu pass: keeps one .lnk per installed app (no account links, unlike
 * FixStartMenuExtras) and deletes every other extra link in the folder.
 */
using Squirrel.Shell;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Velrorel.Alt1
{
    public partial class SquirrelUpdateWindow : Form
    {
        /// <summary>
        /// Brings the per-app start menu shortcuts in line with the current bookmarks. It first
        /// builds a list of wanted links from bookmarks flagged as apps, then walks the folder's
        /// existing .lnk files. A file that exactly matches a wanted entry is kept and that entry
        /// is dropped from the list; any other file is deleted. Whatever entries remain are then
        /// written as new links, each with its own icon file. When removeAll is true or the config
        /// setting is off, the list stays empty, so every link except the main one is deleted.
        /// </summary>
        public static void FixAppShortcuts(bool removeAll = false)
        {
            const string mainShortcutName = "Alt1 Toolkit";

            //ensure app shortcuts
            Output.Log("Starting app .lnk shortcuts check");
            // If this folder is missing, the method logs and returns without creating it, so no
            // shortcuts are made.
            var appsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "Programs", "VelroRel");
            if (!Directory.Exists(appsFolder))
            {
                Output.Log("Failed to find start menu folder while updating app links");
                return;
            }

            List<appShortCutData> shortcuts = new List<appShortCutData>();

            string exepath = Assembly.GetEntryAssembly().Location ?? "";
            if (!removeAll && Config.current.startmenuAppShortcuts)
            {
                foreach (AppConfig app in Config.current.bookmarks)
                {
                    // Bookmarks that are not apps, and an app whose name equals the main shortcut
                    // name, get no link.
                    if (!app.isApp || app.appName == mainShortcutName)
                        continue;


                    string safename = "Alt1 - " + app.appName;
                    {
                        var invalid = Path.GetInvalidFileNameChars();
                        // Splitting on invalid characters with empty entries removed, then joining
                        // with "_", turns "A/B" into "A_B". A run such as "A//B" also becomes
                        // "A_B", and invalid characters at either end are dropped.
                        safename = string.Join("_", safename.Split(invalid, StringSplitOptions.RemoveEmptyEntries));
                    }

                    var data = new appShortCutData();
                    // This exact string is later compared with each existing link's Arguments, so
                    // any change to its format makes every existing link be deleted and recreated.
                    data.args = "protocolurl=" + "alt1://openapp/" + Uri.EscapeUriString(app.bookmarkUrl);
                    var basename = appsFolder + "\\" + safename;
                    data.filename = basename + ".lnk";
                    data.iconPath = basename + ".ico";
                    data.description = app.description;
                    data.name = app.appName;
                    data.icon = app.icon;

                    // When two apps sanitize to the same file name, only the first one gets a
                    // link.
                    bool isduplicate = false;
                    foreach (appShortCutData item in shortcuts)
                    {
                        if (item.filename == data.filename)
                        {
                            isduplicate = true;
                            break;
                        }
                    }

                    if(!isduplicate)
                    {
                        shortcuts.Add(data);
                    }
                }
            }


            try
            {
                foreach (string path in Directory.EnumerateFiles(appsFolder))
                {
                    // The main shortcut and any non-.lnk files, including the .ico files written
                    // below, are never touched.
                    if (Path.GetFileNameWithoutExtension(path) == mainShortcutName || Path.GetExtension(path) != ".lnk")
                    {
                        continue;
                    }

                    using (ShellLink link = new ShellLink(path))
                    {
                        bool found = false;
                        foreach (appShortCutData data in shortcuts)
                        {
                            // All five fields must match for a link to be kept. On any difference
                            // the file is deleted, its entry stays in the list, and the link is
                            // rebuilt below.
                            if (
                                data.filename == path
                                && data.args == link.Arguments
                                && data.description == link.Description
                                && exepath == link.Target
                                && Program.exePath == link.WorkingDirectory
                            )
                            {
                                found = true;
                                // Removing an item inside the foreach would throw on the next
                                // iteration, so the break right after it is required.
                                shortcuts.Remove(data);
                                break;
                            }
                        }

                        if (!found)
                        {
                            File.Delete(path);
                            Output.Log("App shortcut removed: " + Path.GetFileName(path));
                        }
                    }
                }

                // These are the wanted entries that had no matching file.
                foreach (appShortCutData data in shortcuts)
                {
                    using (ShellLink link = new ShellLink())
                    {
                        var icon = ImageCache.Base64ToImage(data.icon, 32, 32);
                        // If decoding fails, no icon file is written, but IconPath still points to
                        // basename.ico.
                        if (icon != null)
                        {
                            var fs = new FileStream(data.iconPath, FileMode.Create);
                            ImageCache.ImgToIconStream(fs, icon);
                            fs.Close();
                            icon.Dispose();
                        }

                        link.Target = exepath;
                        link.Arguments = data.args;
                        link.WorkingDirectory = Program.exePath;
                        link.Description = data.description;
                        link.DisplayMode = ShellLink.LinkDisplayMode.edmNormal;
                        link.IconPath = data.iconPath;
                        link.Save(data.filename);

                        Output.Log("App shortcut added for: " + data.name);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception stops the rest of the pass, so later deletions or new links wait
                // for the next call.
                Output.Log("error while updating start menu shortcuts: " + e.Message);
            }
        }
    }
}
