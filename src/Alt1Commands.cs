/*
 * Turns scheme links or bare command strings into a type and argument pair, then runs the matching
 * action on the program dispatcher. Parsing drops the scheme prefix and an optional "//", then
 * splits at the first ':' or '/' that follows a leading word. Config commands set a prompt and an
 * action together, and the action runs at once only for trusted sources; otherwise both go to a
 * confirm window. Installing default apps first awaits UpdateVelrorelConfig, then adds each listed
 * template and invalidates the config.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

namespace Velrorel.Alt1
{
	partial class Alt1Commands
	{
		public static UrlCommand ParseUrl(string url)
		{
			var m = System.Text.RegularExpressions.Regex.Match(url, "^" + Constants.schemeName + ":(//)?(?<command>.+)$");
			if (!m.Success) return null;

			return ReadCommand(m.Groups["command"].Value);
		}

		public static UrlCommand ReadCommand(string commandstr)
		{
			// \w+ stops at the first non-word character, so "config/reset" gives type "config" and
			// argument "reset". A bare "shownews" gives an empty argument, because an unmatched
			// group's Value is empty.
			var m = System.Text.RegularExpressions.Regex.Match(commandstr, "^(?<type>\\w+)([:/](?<arg>.*))?$");
			if (!m.Success) return null;

			return new UrlCommand() { type = m.Groups["type"].Value, argument = m.Groups["arg"].Value };
		}

		public static void ProcessUrl(string url, CommandSource source)
		{
			ProcessCommand(ParseUrl(url), source);
		}

		public static void ProcessCommand(string commandstr, CommandSource source)
		{
			ProcessCommand(ReadCommand(commandstr), source);
		}

		public static void ProcessCommand(UrlCommand commandObj, CommandSource source)
		{
			// The command is queued rather than run, so callers return at once and every handler
			// runs on the dispatcher's thread. Null commands are queued too and are dropped there.
			Program.dispatcher.BeginInvoke(new Action(() => _ProcessCommand(commandObj, source)));
		}

		private static void _ProcessCommand(UrlCommand commandObj, CommandSource source)
		{
			// Null here means ParseUrl or ReadCommand failed to match.
			if (commandObj == null) return;

			var argument = commandObj.argument;
			var type = commandObj.type;

			Output.Log("received url command " + source.ToString() + ": " + commandObj);

			if (type == "shownews")
			{
				menus.NewsWindow.Create();
			}
			else if (type == "showsettings")
			{
				SettingsWindow.ShowSettings(argument);
			}
			else if (type == "addapp")
			{
				AppAddWindow.CreateFromUrlAsync(argument);
			}
			else if (type == "browser")
			{
				NisBrowser.OpenBrowser(argument);
			}
			else if (type == "openapp")
			{
				NisBrowser.TryOpenAppFromUrl(argument);
			}
			else if (type == "checkforupdates")
			{
				// These tasks are not awaited, so handling returns without their result.
				Lib.Forget(SquirrelUpdateWindow.CheckForUpdateAsync(true));
			}
			else if (type == "showconsole")
			{
				Output.Create();
			}
			else if (type == "config")
			{
				ProcessConfigCommand(argument, source);
			}
			else if (type == "event")
			{
				ProcessEventCommand(argument, source);
			}
			else if(type == "launchgame")
			{
				Lib.Forget(GameLauncher.LaunchGame(argument));
			}
			else
			{
				Output.Log("unknown command: " + type);
			}
		}

		private static void ProcessEventCommand(string command, CommandSource source)
		{
			// This applies the same split as ReadCommand to the argument, so "userevent:x" gives
			// event type "userevent" and argument "x". Unknown event types are ignored without a
			// log.
			var m = System.Text.RegularExpressions.Regex.Match(command, "^(?<type>\\w+)([:/](?<arg>.*))?$");
			if (!m.Success) return;

			var type = m.Groups["type"].Value;
			var arg = m.Groups["arg"].Value;

			if(type == "userevent")
			{
				JsEventForwarder.UserEventCommand(arg);
			}
		}

		private static void ProcessConfigCommand(string command, CommandSource source)
		{
			var m = System.Text.RegularExpressions.Regex.Match(command, "^(?<type>\\w+)([:/](?<arg>.*))?$");
			if (!m.Success)
			{
				Output.Log("invalid config command syntax");
				return;
			}

			var type = m.Groups["type"].Value;
			var arg = m.Groups["arg"].Value;

			Action action = null;
			string prompt = "";

			// The checks are separate ifs, but the type strings differ, so at most one matches. If
			// installapp gets a non-absolute argument, nothing is set and the no-match log below
			// fires.
			if(type == "installapp")
			{
				Uri url;
				if(Uri.TryCreate(arg, UriKind.Absolute, out url))
				{
					prompt = "Add a new app from:\n" + url.Scheme + "://" + url.Host;
					action = () => { AddAppTemplate(url, "", ""); };
				}
			}
			if (type == "installdefaultapps")
			{
				prompt = "Install all default apps that are currently not installed.";
				action = () => { Lib.Forget(InstallDefaultApps()); };
			}
			if (type == "installnewdefaultapps")
			{
				prompt = "Checks if new default apps have been added and installs them.";
				action = () => { Lib.Forget(Config.current.UpdateVelrorelConfig()); };
			}
			if (type == "reset")
			{
				prompt = "Reset all your settings and installed apps to the default settings.\nSettings and data saved by apps will not be lost.";
				action = () => { Config.ResetConfig(); };
			}
			if (type == "resetapps")
			{
				prompt = "Reset your installed apps to the default list. This will remove non-default apps. No saved data will be lost.";
				action = () => { ResetDefaultApps(); };
			}

			// The prompt is still "" only when no branch matched.
			if(action == null || prompt == "")
			{
				Output.Log("no config action matched");
				return;
			}

			// HasFlag lets Trusted be combined with other flags. For any other source, the window
			// receives the prompt and the action, and whether the action runs is left to it.
			if (source.HasFlag(CommandSource.Trusted)) action();
			else new CommandConfirmWindow(prompt, action);
		}

		public static void ResetDefaultApps()
		{
			// ToList copies the list first, so closing windows cannot change the collection while
			// it is being enumerated.
			foreach (var window in Program.context.allAppWindows.ToList()) window.Close();

			// Clearing bookmarks removes every installed app before the defaults are re-added
			// asynchronously.
			Config.current.bookmarks.Clear();

			Lib.Forget(InstallDefaultApps());
		}

		public static async Task InstallDefaultApps()
		{
			await Config.current.UpdateVelrorelConfig();

			// If velrorelConfig is still null after the update, no templates are added, but
			// Invalidate still runs.
			if (Config.current.velrorelConfig != null)
			{
				foreach (var i in Config.current.velrorelConfig.defaultapps) AddVelrorelAppTemplate(i);
			}

			Config.current.Invalidate();
		}
	}
}
