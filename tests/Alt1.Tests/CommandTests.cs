using System.Linq;
using System.Windows.Forms;
using Velrorel.Alt1;
using Xunit;

namespace Alt1.Tests
{
    public class CommandTests
    {
        public CommandTests()
        {
            TestProgram.Start();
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
        public void ShowConsoleOpensTheConsole()
        {
            Alt1Commands.ProcessUrl("alt1:showconsole", CommandSource.Unkown);
            Assert.True(TestProgram.WaitFor(() => Application.OpenForms.OfType<Output>().Any()));
        }

        [Fact]
        public void BrowserOpensAWindowThatLoadsThePage()
        {
            Alt1Commands.ProcessUrl("alt1:browser/" + TestProgram.server + "/apps/notes/", CommandSource.Unkown);
            Assert.True(TestProgram.WaitFor(() => Program.context.allAppWindows.Any(w => w.webview.Title == "Notes")));
        }
    }
}
