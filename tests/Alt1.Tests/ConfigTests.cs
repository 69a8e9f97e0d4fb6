/*
 * Tests config loading and saving, recovery from a broken file, migration of old request handlers,
 * and folder removal. The constructor starts the program and gives each test a fresh config
 * through NewConfig. Changes to Config.current are made on the main thread through OnMain.
 */
using System.IO;
using Velrorel.Alt1;
using Xunit;
using static Alt1.Tests.TestProgram;

namespace Alt1.Tests
{
    public class ConfigTests
    {
        public ConfigTests()
        {
            Start();
            NewConfig();
        }

        [Fact]
        public void LoadWritesNewConfigAndReadsItBack()
        {
            // NewConfig's reset wrote the file.
            Assert.True(File.Exists(Program.filePath + "config.json"));
            Assert.True(OnMain(() =>
            {
                Config.current.hotkey5 = 0x40035;
                Config.current.CreateFolder("tools/ocr");
                // Clearing Config.current makes Load build the config again, so the asserts below
                // show that the hotkey5 value and the folder survived, while the untouched hotkey1
                // keeps its default.
                Config.current = null;
                return Config.Load();
            }));
            Assert.Equal(0x40035, Config.current.hotkey5);
            Assert.Equal(Constants.defaultHotkey1, Config.current.hotkey1);
            // CreateFolder("tools/ocr") made both levels: a "tools" child of the root holding a
            // child whose path is "/tools/ocr/".
            Assert.NotNull(OnMain(() => Config.current.rootfolder.children.Find(q => q.name == "tools").children.Find(q => q.GetPath() == "/tools/ocr/")));
        }

        [Fact]
        public void BrokenConfigIsReplacedByReset()
        {
            File.WriteAllText(Program.filePath + "config.json", "{ not json");
            // Invalid JSON makes Load return false.
            Assert.False(OnMain(() => Config.Load()));
            // Because && short-circuits, Load only runs if ForceReset succeeded.
            Assert.True(OnMain(() => Config.ForceReset() && Config.Load()));
            Assert.Equal(Constants.defaultSkinId, Config.current.skinId);
        }

        [Fact]
        public void UpdateConfigMovesMainHandlersOfOldConfigs()
        {
            var app = new AppConfig { bookmarkUrl = server + "/apps/a/appconfig.json" };
            app.requestHandlers.Add(new AppRequestHandler { handlerName = "player", isMainHandler = true });
            OnMain(() => Config.current.bookmarks.Add(app));

            // Wait blocks until the task returned by the update finishes.
            OnMain(() => SquirrelUpdateWindow.UpdateConfig(1006000)).Wait();

            // After the update, the main handler of the old-style app is recorded as an app
            // handler pointing at that app's bookmark url.
            var handler = Config.current.GetHandler("player");
            Assert.True(handler.isapp);
            Assert.Equal(app.bookmarkUrl, handler.url);
        }

        [Fact]
        public void FolderRemovalKeepsItsApps()
        {
            var app = new AppConfig { appName = "x" };
            OnMain(() =>
            {
                app.folder = Config.current.CreateFolder("games");
                Config.current.AddBookmark(app);
                Config.current.RemoveFolder(app.folder);
            });
            Assert.DoesNotContain(Config.current.rootfolder.children, q => q.name == "games");
            // Removing the folder must keep the app among the root's bookmarks.
            Assert.Contains(app, OnMain(() => Config.current.rootfolder.GetBookmarks()));
        }
    }
}
