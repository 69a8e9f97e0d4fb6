using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Velrorel.Alt1
{
	class Alt1Commands
	{
		public static UrlCommand ParseUrl(string url)
		{
			var match = Regex.Match(url, @"^" + Constants.schemeName + ":(//)?(?<command>.+)$");
			if (!match.Success) return null;

			return ReadCommand(match.Groups["command"].Value);
		}

		public static UrlCommand ReadCommand(string commandstr)
		{
			var match = Regex.Match(commandstr, @"^(?<type>\w+)([:/](?<arg>.*))?$");
			if (!match.Success) return null;

			UrlCommand command = new UrlCommand();
			command.type = match.Groups["type"].Value;
			command.argument = match.Groups["arg"].Value;

			return command;
		}

		public static void ProcessUrl(string url, CommandSource source)
		{
			ProcessCommand(ParseUrl(url), source);
		}

		public static void ProcessCommand(string commandstr, CommandSource source)
		{
			ProcessCommand(ReadCommand(commandstr), source);
		}

		/**
		 * command strings are either types with params split by colon
		 */
		public static void ProcessCommand(UrlCommand commandObj, CommandSource source)
		{
			Program.dispatcher.BeginInvoke(new Action(() =>
			{
				_ProcessCommand(commandObj, source);
			}));
		}

		static void _ProcessCommand(UrlCommand commandObj, CommandSource source)
		{
			if (commandObj == null) return;

			var arg = commandObj.argument;
			var type = commandObj.type;
			Output.Log("received url command " + source + ": " + commandObj);

			if (type == "shownews")
			{
				menus.NewsWindow.Create();
			}
			else if (type == "showsettings")
			{
				SettingsWindow.ShowSettings(arg);
			}
			else if (type == "addapp")
			{
				AppAddWindow.CreateFromUrlAsync(arg);
			}
			else if (type == "browser")
			{
				NisBrowser.OpenBrowser(arg);
			}
			else if (type == "openapp")
			{
				NisBrowser.TryOpenAppFromUrl(arg);
			}
			else if (type == "checkforupdates")
			{
				Lib.Forget(SquirrelUpdateWindow.CheckForUpdateAsync(true));
			}
			else if (type == "showconsole")
			{
				Output.Create();
			}
			else if (type == "config")
			{
				ProcessConfigCommand(arg, source);
			}
			else if (type == "event")
			{
				ProcessEventCommand(arg, source);
			}
			else
			{
				Output.Log("unknown command: " + type);
			}
		}

		static void ProcessEventCommand(string command, CommandSource source)
		{
			var match = Regex.Match(command, @"^(?<type>\w+)([:/](?<arg>.*))?$");
			if (!match.Success) return;

			string type = match.Groups["type"].Value;
			string arg = match.Groups["arg"].Value;

			if (type == "userevent")
			{
				JsEventForwarder.UserEventCommand(arg);
			}
		}

		static void ProcessConfigCommand(string command, CommandSource source)
		{
			var match = Regex.Match(command, @"^(?<type>\w+)([:/](?<arg>.*))?$");
			if (!match.Success)
			{
				Output.Log("invalid config command syntax");
				return;
			}

			string type = match.Groups["type"].Value;
			string arg = match.Groups["arg"].Value;


			Action fun = null;
			string description = "";

			if (type == "installapp")
			{
				Uri configUri;
				if (Uri.TryCreate(arg, UriKind.Absolute, out configUri))
				{
					description = "Add a new app from:\n" + configUri.Scheme + "://" + configUri.Host;
					fun = delegate() { AddAppTemplate(configUri); };
				}
			}
			if (type == "installdefaultapps")
			{
				description = "Install all default apps that are currently not installed.";
				fun = delegate() { Lib.Forget(InstallDefaultApps()); };
			}
			if (type == "installnewdefaultapps")
			{
				description = "Checks if new default apps have been added and installs them";
				fun = delegate() { Lib.Forget(InstallNewDefaultApps()); };
			}
			if (type == "reset")
			{
				description = "Reset all your settings and installed apps to the default settings.\nSettings and data saved by apps will not be lost.";
				fun = delegate() { Config.ResetConfig(); };
			}
			if (type == "resetapps")
			{
				description = "Reset your installed apps to the default list. This will remove non-default apps. No saved data will be lost.";
				fun = delegate() { ResetDefaultApps(); };
			}

			if (fun == null || description == "")
			{
				Output.Log("no config action matched");
				return;
			}

			if (source.HasFlag(CommandSource.Trusted))
			{
				fun();
			}
			else
			{
				new CommandConfirmWindow(description, fun);
			}
		}
	
		public static void AddVelrorelAppTemplate(MissingAppInfo appinfo)
		{
			Uri configUri;
			if (!Uri.TryCreate(new Uri(Constants.httpOrigin), appinfo.relUrl, out configUri))
			{
				Output.Log("invalid app relative url in AddAppTemplate");
				return;
			}

			AddAppTemplate(configUri, appinfo.name, appinfo.folder);
		}

		public static void AddAppTemplate(Uri configUri, string name = "", string folder = "")
		{
			if (name == "") name = "[" + configUri.Host + "]";

			var appconfig = AppConfig.GetAppconfig(configUri);
			if (appconfig != null)
			{
				appconfig.folder = Config.current.CreateFolder(folder);
				Output.Log("Tried to install existing app, name: " + appconfig.appName);
				return;
			}

			if (!Lib.ValidateConfigUrl(configUri))
			{
				Output.Log("Tried to install app with invalid url");
				return;
			}

			appconfig = AppConfig.CreateDefaultConfig(name, configUri);
			appconfig.folder = Config.current.CreateFolder(folder);
			appconfig.GetHostConfig();

			Config.current.AddBookmark(appconfig);
		}

		public static void ResetDefaultApps()
		{
			foreach (var window in Program.context.allAppWindows.ToList())
			{
				window.Close();
			}

			Config.current.bookmarks.Clear();

			InstallDefaultApps();
		}

		public async static Task InstallDefaultApps()
		{
			var defaultApps = await MissingAppInfo.GetDefaultApps();

			foreach (var appinfo in defaultApps)
			{
				AddVelrorelAppTemplate(appinfo);
			}

			Config.current.bookmarks[0].GetHostConfig();

			if (!Config.current.appHosts.ContainsKey(Constants.host))
			{
				Config.current.appHosts.Add(Constants.host, new AppHost() { hostName = Constants.host });
			}

			var host = Config.current.appHosts[Constants.host];
			host.gamestate = true;
			host.tooltip = true;
			host.pixel = true;

			Config.current.defaultAppCache = defaultApps;
			Config.current.Invalidate();
		}

		public async static Task InstallNewDefaultApps()
		{
			var newDefaultApps = await MissingAppInfo.GetDefaultApps();

			//Install all new default apps that were not in the default app cache
			foreach (var app in newDefaultApps)
			{
				if (!Config.current.defaultAppCache.Exists((a) => a.relUrl == app.relUrl))
				{
					AddVelrorelAppTemplate(app);
				}
			}

			Config.current.defaultAppCache = newDefaultApps;
			Config.current.Invalidate();
		}
	}
}
