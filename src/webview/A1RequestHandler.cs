/*
 * Hands every request of a browser to an A1ResourceRequestHandler.
 */
using CefSharp;

namespace Velrorel.Alt1.webview
{
    class A1RequestHandler : IRequestHandler
    {
        public IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            return new A1ResourceRequestHandler();
        }
    }
}
