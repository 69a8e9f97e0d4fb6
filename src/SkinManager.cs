/*
 * Finds the window skins in the skins folder (one folder each, with skin.json and its images)
 * and keeps the chosen one. A skin loads only when its config and every image it names load.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Velrorel.Alt1
{
    static class SkinManager
    {
        public static string skinFolder => Program.exePath + Path.DirectorySeparatorChar + Constants.skinFolder;
        public static List<string> allSkins = new List<string>();
        static Dictionary<string, Skin> loaded = new Dictionary<string, Skin>();
        public static SkinConfig currentSkinConfig;

        public static bool DetectSkins()
        {
            if (!Directory.Exists(skinFolder)) return false;
            allSkins = Directory.GetDirectories(skinFolder).Where(d => File.Exists(Path.Combine(d, "skin.json"))).Select(Path.GetFileName).ToList();
            return allSkins.Count != 0;
        }

        public static bool SetSkin(string id)
        {
            var skin = GetSkin(id);
            if (skin == null) return false;
            currentSkinConfig = skin.config;
            Config.current.skinId = id;
            Config.current.Invalidate();
            return true;
        }

        /// <summary>
        /// The skin with this id, loaded on first use; null when it can't be loaded.
        /// </summary>
        public static Skin GetSkin(string id)
        {
            if (id == null) return null;
            lock (loaded)
            {
                if (loaded.TryGetValue(id, out var skin)) return skin;
                try
                {
                    var folder = Path.Combine(skinFolder, id);
                    skin = new Skin { id = id, config = JsonConvert.DeserializeObject<SkinConfig>(File.ReadAllText(Path.Combine(folder, "skin.json"))) };
                    skin.config.url = new Uri(folder + Path.DirectorySeparatorChar).AbsoluteUri;
                    foreach (var name in Skin.imageNames)
                    {
                        skin.imgs[name] = new Bitmap(new MemoryStream(File.ReadAllBytes(Path.Combine(folder, name + ".png"))));
                    }
                }
                catch (Exception e)
                {
                    Output.Log("failed to load skin " + id + ": " + e.Message);
                    return null;
                }
                loaded[id] = skin;
                return skin;
            }
        }
    }

    public class Skin
    {
        public static readonly string[] imageNames = { "addressBack", "background", "borderB", "borderBL", "borderBR", "borderDrag", "borderL", "borderR", "borderT", "borderTL", "borderTR", "exit", "exitHover", "minimize", "minimizeHover", "restore", "restoreHover", "settings", "settingsHover", "titleBorderT", "titleBorderTL", "titleBorderTR" };
        public string id;
        public SkinConfig config;
        public Dictionary<string, Image> imgs = new Dictionary<string, Image>();
    }

    /// <summary>
    /// skin.json: border sizes in pixels and colours as "r,g,b"; url is the skin folder's address.
    /// </summary>
    public class SkinConfig
    {
        public int borderTop, borderLeft, borderRight, borderBottom, titleHeight;
        public string titleColor = "255,255,255";
        public string fontColor = "255,255,255";
        public string addressBackColor = "0,0,0";
        [JsonIgnore]
        public string url;
    }
}
