/*
 * Receives render-process notifications about script contexts, focus changes and uncaught
 * JavaScript exceptions, and ignores every one of them.
 */
using CefSharp;

namespace Velrorel.Alt1.webview
{
	class A1RenderProcessMessageHandler : IRenderProcessMessageHandler
	{
		void IRenderProcessMessageHandler.OnContextCreated(IWebBrowser browserControl, IBrowser browser, IFrame frame)
		{

		}

		void IRenderProcessMessageHandler.OnContextReleased(IWebBrowser browserControl, IBrowser browser, IFrame frame)
		{

		}

		void IRenderProcessMessageHandler.OnFocusedNodeChanged(IWebBrowser browserControl, IBrowser browser, IFrame frame, IDomNode node)
		{

		}

		void IRenderProcessMessageHandler.OnUncaughtException(IWebBrowser browserControl, IBrowser browser, IFrame frame, JavascriptException exception)
		{

		}
	}
}
