/*
 * Follows the life of a browser. A popup opened by a page shows in a PopupBrowser over the page,
 * and its browser joins the app window's popups, which close with the window. When an app
 * window's own browser is closing, webviewClosed is set, so that the window's CloseEvent, which
 * holds the window open until then, lets it close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CefSharp;

namespace Velrorel.Alt1.webview
{
    class A1LifeSpanHandler : ILifeSpanHandler
    {
        public bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {
            newBrowser = null;
            var control = (Control)chromiumWebBrowser;
            control.BeginInvoke(new Action(() =>
            {
                var popup = new PopupBrowser(targetUrl);
                popup.Location = control.PointToScreen(Point.Empty);
                var window = chromiumWebBrowser.GetNisBrowser();
                if (window != null)
                {
                    popup.browser.IsBrowserInitializedChanged += (s, e) => window.popups.Add(popup.browser.GetBrowser());
                }
                popup.Show();
            }));
            return true;
        }

        public void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
        }

        /// <summary>
        /// Closing goes on as Chromium does it by default, which closes the window once more.
        /// </summary>
        public bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
            var window = chromiumWebBrowser.GetNisBrowser();
            if (window != null && window.webview.GetBrowser().Identifier == browser.Identifier)
            {
                window.webviewClosed = true;
            }
            return false;
        }

        public void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
        }
    }
}
