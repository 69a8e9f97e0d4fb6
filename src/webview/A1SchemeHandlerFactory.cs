/*
 * Serves requests for the alt1api host over http or https by turning them into HttpApi calls. It
 * returns null, so the request loads normally, whenever the URL, frame, host or scheme doesn't
 * qualify. The calling window is found by matching browser identifiers, and exceptions are turned
 * into error responses.
 */
using CefSharp;
using Velrorel.Alt1.HttpApi;
using System;
using System.Linq;

namespace Velrorel.Alt1.webview
{
	class A1SchemeHandlerFactory : ISchemeHandlerFactory
	{
		IResourceHandler ISchemeHandlerFactory.Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
		{
			Uri fetchUri;
			if (!Uri.TryCreate(request.Url, UriKind.Absolute, out fetchUri))
				return null;

			if (!frame.IsValid || !frame.IsMain)
				return null; // only serving the main frame

			if (fetchUri.Host != "alt1api")
				return null;

			if (fetchUri.Scheme != Uri.UriSchemeHttps && fetchUri.Scheme != Uri.UriSchemeHttp)
				return null;

			Uri frameUri;
			if (!Uri.TryCreate(frame.Url, UriKind.Absolute, out frameUri))
				return null;

			// wnd is null when no initialized app window owns this browser; the meta still carries
			// it.
			var wnd = Program.context.allAppWindows.FirstOrDefault(a =>
				a.webview.IsBrowserInitialized && a.webview.GetBrowser().Identifier == browser.Identifier);

			var meta = new HttpApiMeta
			{
				frame = frame,
				frameUri = frameUri,
				boundwindow = wnd,
			};

			try
			{
				return HttpApiBase.CallApi(fetchUri, meta);
			}
			catch (HttpApiException ex)
			{
				return ex.toHttpResponse();
			}
			catch
			{
				return new HttpApiException("unexpected error").toHttpResponse();
			}
		}
	}
}
