/*
 * Handles a puu.sh image link that a chat line spells out when alt+1 is pressed on it. Such links
 * come from other players and lead outside the game, so they are opened only when the
 * openPuush setting is on; otherwise a warning tells why and can turn the setting on.
 */
using System;

namespace Velrorel.Alt1
{
    static class PuushWarning
    {
        public static void Alt1Pressed(string id)
        {
            if (Config.current.openPuush)
            {
                Lib.OpenBrowser("https://puu.sh/" + id);
                return;
            }
            new menus.InfoDialogDontShowAgain("puu.sh link", "This chat line links to the image puu.sh/" + id + ". Links from other players can lead to harmful pages, so Alt1 does not open them unless you allow it.", "Open puu.sh links when pressing alt+1", () => { Config.current.openPuush = true; }).Show();
        }
    }
}
