/*
 * Shows a five-second tray balloon with the given title and body, using a single space when body
 * is null.
 */
using Squirrel;
using System;
using System.Windows.Forms;

namespace Velrorel.Alt1.menus
{
    class AppNotification
    {
        public static void ShowNotification(AppConfig app, String title, String body, String imageurl)
        {
            IconManager.trayIcon.ShowBalloonTip(5000, title, body ?? " ", ToolTipIcon.None);
            return;
        }
    }
}
