/*
 * The Chromium control that every app, popup and news window uses: it attaches the program's
 * handlers (context menu, render process, requests with the alt1-currentskin and alt1: links,
 * geolocation, and the life span handler that opens popups and lets app windows close), and
 * zooms the page by a scale, which is applied again once the browser is initialized.
 */
using System;
using CefSharp;
using CefSharp.WinForms;
using Velrorel.Alt1.webview;

namespace Velrorel.Alt1
{
    public class Alt1Browser : ChromiumWebBrowser
    {
        float scale = 1;

        public Alt1Browser(string url) : base(url)
        {
            MenuHandler = new A1MenuHandler();
            RenderProcessMessageHandler = new A1RenderProcessMessageHandler();
            RequestHandler = new A1RequestHandler();
            GeolocationHandler = new A1GeoLocationHandler();
            LifeSpanHandler = new A1LifeSpanHandler();
            IsBrowserInitializedChanged += (s, e) => SetScale(scale);
        }

        /// <summary>
        /// Chromium zooms in steps of 1.2 per level, so a scale of 1.44 is zoom level 2.
        /// </summary>
        public void SetScale(float scale)
        {
            this.scale = scale;
            if (IsBrowserInitialized)
            {
                this.SetZoomLevel(Math.Log(scale) / Math.Log(1.2));
            }
        }
    }
}
