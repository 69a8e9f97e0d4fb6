/*
 * Stands in for Squirrel.Windows' SquirrelAwareApp: reads the hook arguments that the installer and
 * updater start the app with (--squirrel-install/-updated/-obsolete/-uninstall <version>, or
 * --squirrel-firstrun) and calls the matching handler. It leaves exiting to the caller.
 */
using NuGet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Squirrel
{
    public static class SquirrelAwareApp
    {
        public static void HandleEvents(Action<SemanticVersion> onInitialInstall = null, Action<SemanticVersion> onAppUpdate = null, Action<SemanticVersion> onAppObsoleted = null, Action<SemanticVersion> onAppUninstall = null, Action onFirstRun = null, string[] arguments = null)
        {
            var args = arguments ?? Environment.GetCommandLineArgs().Skip(1).ToArray();
            if (args.Length == 0)
            {
                return;
            }
            if (args[0] == "--squirrel-firstrun")
            {
                onFirstRun?.Invoke();
                return;
            }
            var hooks = new Dictionary<string, Action<SemanticVersion>>
            {
                { "--squirrel-install", onInitialInstall },
                { "--squirrel-updated", onAppUpdate },
                { "--squirrel-obsolete", onAppObsoleted },
                { "--squirrel-uninstall", onAppUninstall }
            };
            if (args.Length > 1 && hooks.TryGetValue(args[0], out var hook))
            {
                hook?.Invoke(SemanticVersion.Parse(args[1]));
            }
        }
    }
}
