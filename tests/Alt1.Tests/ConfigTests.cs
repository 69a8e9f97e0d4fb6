using System;
using System.IO;
using System.Linq;
using Velrorel.Alt1;
using Xunit;

namespace Alt1.Tests
{
    [Collection("program")]
    public class ConfigTests
    {
        public ConfigTests()
        {
            Program.filePath = Path.Combine(Path.GetTempPath(), "alt1test-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Program.filePath);
            Program.context = new Alt1ApplicationContext();
        }

        [Fact]
        public void LoadWritesNewConfigAndReadsItBack()
        {
            Assert.True(Config.Load());
            Assert.True(File.Exists(Program.filePath + "config.json"));
            Config.current.hotkey5 = 0x40035;
            Config.current.CreateFolder("tools/ocr");
            Config.current.Invalidate();

            Config.current = null;
            Assert.True(Config.Load());
            Assert.Equal(0x40035, Config.current.hotkey5);
            Assert.Equal(Constants.defaultHotkey1, Config.current.hotkey1);
            Assert.Equal("/tools/ocr/", Config.current.rootfolder.children[0].children[0].GetPath());
        }

        [Fact]
        public void BrokenConfigIsReplacedByReset()
        {
            File.WriteAllText(Program.filePath + "config.json", "{ not json");
            Assert.False(Config.Load());
            Assert.True(Config.ForceReset());
            Config.current = null;
            Assert.True(Config.Load());
            Assert.Equal(Constants.defaultSkinId, Config.current.skinId);
        }

        [Fact]
        public void UpdateConfigMovesMainHandlersOfOldConfigs()
        {
            Config.ForceReset();
            var app = new AppConfig { bookmarkUrl = "http://127.0.0.1:8085/apps/a/appconfig.json" };
            app.requestHandlers.Add(new AppRequestHandler { handlerName = "player", isMainHandler = true });
            Config.current.bookmarks.Add(app);

            SquirrelUpdateWindow.UpdateConfig(1006000).Wait();

            var handler = Config.current.GetHandler("player");
            Assert.True(handler.isapp);
            Assert.Equal(app.bookmarkUrl, handler.url);
        }

        [Fact]
        public void FolderRemovalKeepsItsApps()
        {
            Config.ForceReset();
            var folder = Config.current.CreateFolder("games");
            var app = new AppConfig { appName = "x", folder = folder };
            Config.current.AddBookmark(app);

            Config.current.RemoveFolder(folder);

            Assert.Empty(Config.current.rootfolder.children);
            Assert.Contains(app, Config.current.rootfolder.GetBookmarks());
        }

        [Fact]
        public void PresetRenameAndDelete()
        {
            Config.ForceReset();
            var name = Config.current.NewPreset();
            Assert.Equal("Preset 1", name);
            Assert.Equal("Preset 2", Config.current.NewPreset());

            Config.current.ChangePresetName(name, "Preset 2");
            Assert.Equal(name, Config.current.presets[name].presetName);
            Config.current.ChangePresetName(name, "pvm");
            Assert.Equal("pvm", Config.current.presets["pvm"].presetName);
            Config.current.DeletePreset("pvm");
            Assert.Single(Config.current.presets);
        }
    }
}
