/*
 * Stands in for CefSharp's handler interfaces (request, resource request, scheme, life span, context menu,
 * render process, geolocation) and the request/response/menu types they are given.
 */
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public enum CefReturnValue
    {
        Cancel = 0,
        Continue = 1,
        ContinueAsync = 2,
    }

    public enum UrlRequestStatus
    {
        Unknown = 0,
        Success = 1,
        IoPending = 2,
        Canceled = 3,
        Failed = 4,
    }

    /// <summary>
    /// This has only Url and Method of CefSharp's IRequest; headers, post data and the rest are
    /// missing.
    /// </summary>
    public interface IRequest
    {
        string Url { get; set; }
        string Method { get; set; }
    }

    public interface IResponse
    {
        int StatusCode { get; set; }
        string StatusText { get; set; }
        string MimeType { get; set; }
    }

    class CefRequest : IRequest
    {
        public string Url { get; set; }
        public string Method { get; set; } = "GET";
    }

    class CefResponse : IResponse
    {
        public int StatusCode { get; set; } = 200;
        public string StatusText { get; set; } = "OK";
        public string MimeType { get; set; } = "text/html";
    }

    public interface ICookieAccessFilter { }
    public interface IResponseFilter { }
    public interface IRequestCallback { }
    public interface IRunContextMenuCallback { }
    public interface IDomNode { }
    public interface IGeolocationCallback
    {
        void Continue(bool allow);
    }

    public class JavascriptException { }

    /// <summary>
    /// This holds only GetResourceRequestHandler of CefSharp's IRequestHandler, which also has
    /// OnBeforeBrowse, certificate, authentication and render process callbacks among others.
    /// </summary>
    public interface IRequestHandler
    {
        IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling);
    }

    /// <summary>
    /// The ChromiumWebBrowser here calls only GetResourceHandler, OnBeforeResourceLoad and
    /// OnProtocolExecution, so the cookie, filter, redirect, response and completion callbacks that
    /// CefSharp makes never come.
    /// </summary>
    public interface IResourceRequestHandler : IDisposable
    {
        ICookieAccessFilter GetCookieAccessFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request);
        IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request);
        IResponseFilter GetResourceResponseFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response);
        CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback);
        bool OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request);
        void OnResourceLoadComplete(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength);
        void OnResourceRedirect(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl);
        bool OnResourceResponse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response);
    }

    public interface ISchemeHandlerFactory
    {
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
    }

    public enum WindowOpenDisposition
    {
        Unknown,
        NewPopup,
    }

    public interface IPopupFeatures { }
    public interface IBrowserSettings { }

    /// <summary>OnBeforePopup is never called: with no JavaScript, pages open no popups.</summary>
    public interface ILifeSpanHandler
    {
        bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
        void OnAfterCreated(IWebBrowser chromiumWebBrowser, IBrowser browser);
        bool DoClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnBeforeClose(IWebBrowser chromiumWebBrowser, IBrowser browser);
    }

    public interface IRenderProcessMessageHandler
    {
        void OnContextCreated(IWebBrowser browserControl, IBrowser browser, IFrame frame);
        void OnContextReleased(IWebBrowser browserControl, IBrowser browser, IFrame frame);
        void OnFocusedNodeChanged(IWebBrowser browserControl, IBrowser browser, IFrame frame, IDomNode node);
        void OnUncaughtException(IWebBrowser browserControl, IBrowser browser, IFrame frame, JavascriptException exception);
    }

    public interface IGeolocationHandler
    {
        bool OnRequestGeolocationPermission(IWebBrowser browserControl, IBrowser browser, string requestingUrl, int requestId, IGeolocationCallback callback);
        void OnCancelGeolocationPermission(IWebBrowser browserControl, IBrowser browser, int requestId);
    }

    /// <summary>
    /// These are only a few of CEF's menu command ids, kept under CEF's own numbers.
    /// </summary>
    public enum CefMenuCommand
    {
        NotFound = -1,
        Back = 100,
        Forward = 101,
        Reload = 102,
        Stop = 104,
        Cut = 112,
        Copy = 113,
        Paste = 114,
        SpellCheckSuggestion0 = 200,
        AddToDictionary = 206,
    }

    [Flags]
    public enum CefEventFlags
    {
        None = 0,
    }

    public interface IContextMenuParams
    {
        string LinkUrl { get; }
        bool IsEditable { get; }
        string SelectionText { get; }
        List<string> DictionarySuggestions { get; }
        string MisspelledWord { get; }
        int XCoord { get; }
        int YCoord { get; }
    }

    /// <summary>What was under the cursor: with no page rendered, never a link, selection or editable field.</summary>
    class ContextMenuParams : IContextMenuParams
    {
        public string LinkUrl { get; } = "";
        public bool IsEditable { get; } = false;
        public string SelectionText { get; } = "";
        public List<string> DictionarySuggestions { get; } = new List<string>();
        public string MisspelledWord { get; } = "";
        public int XCoord { get; set; }
        public int YCoord { get; set; }
    }

    /// <summary>
    /// This has only four of the calls of CefSharp's IMenuModel.
    /// </summary>
    public interface IMenuModel
    {
        bool Clear();
        bool AddItem(CefMenuCommand commandId, string label);
        bool AddSeparator();
        bool SetEnabled(CefMenuCommand commandId, bool enabled);
    }

    /// <summary>A context menu as a list of items; a separator has no label.</summary>
    public class MenuModel : IMenuModel
    {
        public class Item
        {
            public CefMenuCommand Command;
            public string Label;
            public bool Enabled = true;
        }

        public readonly List<Item> Items = new List<Item>();

        public bool Clear()
        {
            Items.Clear();
            return true;
        }

        public bool AddItem(CefMenuCommand commandId, string label)
        {
            Items.Add(new Item { Command = commandId, Label = label });
            return true;
        }

        public bool AddSeparator()
        {
            Items.Add(new Item { Command = CefMenuCommand.NotFound });
            return true;
        }

        public bool SetEnabled(CefMenuCommand commandId, bool enabled)
        {
            var item = Items.Find(i => i.Label != null && i.Command == commandId);
            if (item == null)
            {
                return false;
            }
            item.Enabled = enabled;
            return true;
        }
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
        bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);
        void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame);
        bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }
}
