/*
 * Starts the game client logged in as one of the game launcher's accounts, the way the launcher
 * does: the launcher's login (credentials.json in its data folder) holds a game session id, the
 * web service lists that session's accounts, and the client (RuneScape.exe in the same folder)
 * starts with the session, account id and display name in JX_* environment variables. Account
 * icons for the start menu shortcuts come from the web service too.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Velrorel.Alt1
{
    public class JagexCredfile
    {
        public string GameSessionId;
    }

    public class RSAccount
    {
        public string AccountId;
        public string DisplayName;
    }

    public static class GameLauncher
    {
        public class AccountData
        {
            public List<RSAccount> accounts = new List<RSAccount>();
        }

        public static string launcherFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Jagex Launcher");
        public static string accountsUrl = Constants.httpOrigin + "/launcher/accounts";
        public static string avatarUrl = Constants.httpOrigin + "/launcher/avatars/{accountid}.png";

        public static JagexCredfile LoadLoginCredentials()
        {
            return JsonConvert.DeserializeObject<JagexCredfile>(File.ReadAllText(Path.Combine(launcherFolder, "credentials.json")));
        }

        public static async Task<AccountData> LoadAccountData(string sessionId)
        {
            using (var wc = new WebClient())
            {
                wc.Headers.Add("Authorization", "Bearer " + sessionId);
                return JsonConvert.DeserializeObject<AccountData>(await wc.DownloadStringTaskAsync(accountsUrl));
            }
        }

        public static void CreateClient(string sessionId, string accountId, string displayName)
        {
            var info = new ProcessStartInfo(Path.Combine(launcherFolder, "RuneScape.exe")) { UseShellExecute = false, WorkingDirectory = launcherFolder };
            info.EnvironmentVariables["JX_SESSION_ID"] = sessionId;
            info.EnvironmentVariables["JX_CHARACTER_ID"] = accountId;
            info.EnvironmentVariables["JX_DISPLAY_NAME"] = displayName;
            Process.Start(info);
            Output.Log("game client started for " + displayName);
        }

        /// <summary>
        /// Starts the client for an account id alone, as the start menu shortcuts do.
        /// </summary>
        public static async Task LaunchGame(string accountId)
        {
            try
            {
                var creds = LoadLoginCredentials();
                var acc = (await LoadAccountData(creds.GameSessionId)).accounts.Find(q => q.AccountId == accountId);
                if (acc == null)
                {
                    Output.Log("launcher account not found: " + accountId);
                    return;
                }
                CreateClient(creds.GameSessionId, acc.AccountId, acc.DisplayName);
            }
            catch (Exception e)
            {
                Output.Log("failed to launch game: " + e.Message);
            }
        }

        /// <summary>
        /// Fetches the icon of every saved account that has none, then redoes the shortcuts.
        /// </summary>
        public static async Task UpdateAccountIcons()
        {
            foreach (var acc in Config.current.launcherAccounts.ToArray())
            {
                if (!string.IsNullOrEmpty(acc.accountIcon))
                {
                    continue;
                }
                using (var img = await Lib.DownloadImgAsync(avatarUrl.Replace("{accountid}", Uri.EscapeDataString(acc.accountId))))
                {
                    if (img != null)
                    {
                        acc.accountIcon = ImageCache.ImageToBase64(img);
                    }
                }
            }
            Config.current.Invalidate();
            SquirrelUpdateWindow.InvalidateShortcuts();
        }
    }
}
