/*
 * Denies every page's geolocation permission request by answering its callback with false.
 * Cancellations need no action.
 */
using CefSharp;

namespace Velrorel.Alt1.webview
{
	class A1GeoLocationHandler : IGeolocationHandler
	{
		public void OnCancelGeolocationPermission(IWebBrowser browserControl, IBrowser browser, int requestId)
		{
		}

		public bool OnRequestGeolocationPermission(IWebBrowser browserControl, IBrowser browser, string requestingUrl, int requestId, IGeolocationCallback callback)
		{
			callback.Continue(false);
			return false;
		}
	}
}
