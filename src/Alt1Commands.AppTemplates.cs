/*
 * The app template helpers: AddAppTemplate installs one app from its config url into a
 * folder, and InstallNewDefaultApps adds the default apps missing from the cached default list.
 */
using System;
using System.Threading.Tasks;

namespace Velrorel.Alt1
{
	partial class Alt1Commands
	{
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
