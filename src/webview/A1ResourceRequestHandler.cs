/*
 * Hooks each resource request from the embedded browser, with two active behaviours. Requests
 * whose last folder segment is alt1-currentskin/ are redirected to the same file name under the
 * current skin's URL. Links using the alt1: protocol are handed to the command processor. The
 * other callbacks return null or false or do nothing, leaving default loading, cookie and response
 * handling in place.
 */
using CefSharp;
using System;
using System.Linq;

namespace Velrorel.Alt1.webview
{
	class A1ResourceRequestHandler : IResourceRequestHandler, IDisposable
	{
		void IDisposable.Dispose()
		{
		}

		ICookieAccessFilter IResourceRequestHandler.GetCookieAccessFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
		{
			return null;
		}

		IResourceHandler IResourceRequestHandler.GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
		{
			return null;
		}

		IResponseFilter IResourceRequestHandler.GetResourceResponseFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)
		{
			return null;
		}

		CefReturnValue IResourceRequestHandler.OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
		{

			Uri parsedUri;
			if (Uri.TryCreate(request.Url, UriKind.Absolute, out parsedUri))
			{
				// Segments keep their trailing slashes, so for "/x/alt1-currentskin/style.css" the
				// last segment is "style.css" and the one before it is "alt1-currentskin/".
				var filename = parsedUri.Segments[parsedUri.Segments.Length - 1];
				if (parsedUri.Segments.Length >= 2
				&& parsedUri.Segments[parsedUri.Segments.Length - 2] == "alt1-currentskin/")
				{
					// Changing request.Url before continuing sends the load to the current skin
					// location instead of the requested path.
					request.Url = Lib.AppendSlash(SkinManager.currentSkinConfig.url) + filename;
					return CefReturnValue.Continue;
				}
			}

			return CefReturnValue.Continue;
		}

		bool IResourceRequestHandler.OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
		{
			// Only alt1: URLs are acted on; they run as app commands with an unknown source.
			if (request.Url.StartsWith("alt1:"))
			{
				Alt1Commands.ProcessUrl(request.Url, CommandSource.Unkown);
				Output.Log("protocol command executed from internal browser: " + request.Url);
			}
			// False keeps the URL from being passed to the operating system's external protocol
			// handler.
			return false;
		}

		void IResourceRequestHandler.OnResourceLoadComplete(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)
		{

		}

		void IResourceRequestHandler.OnResourceRedirect(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
		{

		}

		bool IResourceRequestHandler.OnResourceResponse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)
		{
			return false;
		}
	}
}
