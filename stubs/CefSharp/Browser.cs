/*
 * Stands in for CefSharp's IWebBrowser, IBrowser, IFrame and WebBrowserExtensions. The browser and its one
 * (main) frame pass everything on to the ChromiumWebBrowser that owns them; no JavaScript runs, so a script
 * given to a frame is only kept in the owner's ExecutedScripts.
 */
using System;
using System.Threading.Tasks;
using CefSharp.WinForms;

namespace CefSharp
{
    public interface IWebBrowser
    {
        void Load(string url);
        IBrowser GetBrowser();
    }

    public interface IBrowser
    {
        int Identifier { get; }
        bool IsDisposed { get; }
        IFrame MainFrame { get; }
        bool CanGoBack { get; }
        bool CanGoForward { get; }
        bool IsLoading { get; }
        void GoBack();
        void GoForward();
        void Reload(bool ignoreCache = false);
        void StopLoad();
        void CloseBrowser(bool forceClose);
    }

    public interface IFrame
    {
        string Url { get; }
        bool IsMain { get; }
        bool IsValid { get; }
        void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1);
        Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl = "about:blank", int startLine = 1, TimeSpan? timeout = null);
        void LoadHtml(string html);
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public object Result { get; set; }
    }

    public enum CefRuntimeStyle
    {
        Default,
        Chrome,
        Alloy,
    }

    public interface IWindowInfo
    {
        CefRuntimeStyle RuntimeStyle { get; set; }
    }

    public class WindowInfo : IWindowInfo
    {
        public CefRuntimeStyle RuntimeStyle { get; set; }
    }

    class CefBrowser : IBrowser
    {
        static int lastId;
        readonly ChromiumWebBrowser owner;

        public CefBrowser(ChromiumWebBrowser owner)
        {
            this.owner = owner;
            MainFrame = new CefFrame(owner, this);
        }

        public int Identifier { get; } = System.Threading.Interlocked.Increment(ref lastId);
        public bool IsDisposed { get; set; }
        public IFrame MainFrame { get; }
        public bool CanGoBack => owner.CanGoBack;
        public bool CanGoForward => owner.CanGoForward;
        public bool IsLoading => owner.IsLoading;
        public void GoBack() => owner.GoBack();
        public void GoForward() => owner.GoForward();
        /// <summary>
        /// ignoreCache is dropped here, while CefSharp bypasses the cache when it is true.
        /// </summary>
        public void Reload(bool ignoreCache = false) => owner.Reload();
        public void StopLoad() => owner.StopLoad();
        public void CloseBrowser(bool forceClose) => owner.CloseBrowser(forceClose);
    }

    class CefFrame : IFrame
    {
        readonly ChromiumWebBrowser owner;
        readonly CefBrowser browser;

        public CefFrame(ChromiumWebBrowser owner, CefBrowser browser)
        {
            this.owner = owner;
            this.browser = browser;
        }

        public string Url { get; set; } = "";
        /// <summary>
        /// This is always true because this browser has only a main frame, while CefSharp gives
        /// false for subframes.
        /// </summary>
        public bool IsMain => true;
        public bool IsValid => !browser.IsDisposed;

        public void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1)
        {
            owner.KeepScript(code);
        }

        /// <summary>
        /// This completes at once with Success false and no Result, whereas CefSharp runs the
        /// script and gives back its value or its error.
        /// </summary>
        public Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl = "about:blank", int startLine = 1, TimeSpan? timeout = null)
        {
            owner.KeepScript(script);
            return Task.FromResult(new JavascriptResponse { Success = false, Message = "JavaScript is not run by the CefSharp stand-in" });
        }

        public void LoadHtml(string html)
        {
            owner.Load("data:text/html;base64," + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(html)));
        }
    }

    public static class WebBrowserExtensions
    {
        public static void Back(this IWebBrowser browser) => browser.GetBrowser()?.GoBack();
        public static void Forward(this IWebBrowser browser) => browser.GetBrowser()?.GoForward();
        public static void Reload(this IWebBrowser browser, bool ignoreCache = false) => browser.GetBrowser()?.Reload(ignoreCache);
        /// <summary>
        /// This works only on this ChromiumWebBrowser (any other IWebBrowser fails the cast),
        /// whereas CefSharp sets the zoom through the browser host.
        /// </summary>
        public static void SetZoomLevel(this IWebBrowser browser, double zoomLevel) => ((ChromiumWebBrowser)browser).ZoomLevel = zoomLevel;

        // There are no dev tools and no rendered text to search, so these do nothing.
        public static void ShowDevTools(this IWebBrowser browser, IWindowInfo windowInfo = null, int inspectElementAtX = 0, int inspectElementAtY = 0) { }
        public static void ShowDevTools(this IBrowser browser, IWindowInfo windowInfo = null, int inspectElementAtX = 0, int inspectElementAtY = 0) { }
        public static void Find(this IWebBrowser browser, string searchText, bool forward, bool matchCase, bool findNext) { }
        public static void StopFinding(this IWebBrowser browser, bool clearSelection) { }
    }
}
