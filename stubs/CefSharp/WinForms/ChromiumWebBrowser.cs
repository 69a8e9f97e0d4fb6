/*
 * Stands in for CefSharp.WinForms.ChromiumWebBrowser and its Host base class. Once its handle exists it
 * loads its address: http(s) and file urls are fetched on a background thread (after the request handler's
 * OnBeforeResourceLoad), urls of a scheme registered through Cef.Initialize are served by that scheme's
 * handler factory, and other schemes (alt1:) go to the request handler's OnProtocolExecution. Events come in
 * CefSharp's order on the UI thread. It paints the page's title and address, the scripts given to the page
 * (how many, and the start of the last one as one line) and the first lines of the body's text, or the status
 * and type of an answer that is not HTML; it keeps back/forward history, shows the menu handler's model on a
 * right click and runs no JavaScript.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp.Internals;
using CefSharp.WinForms.Host;

namespace CefSharp.WinForms.Host
{
    public class ChromiumHostControlBase : Control
    {
    }
}

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : ChromiumHostControlBase, IWebBrowser
    {
        class Page
        {
            public int Status = 200;
            public string Html = "";
            public string MimeType = "text/html";
            public CefErrorCode Error;
            public string ErrorText;
        }

        readonly CefBrowser browser;
        readonly List<string> history = new List<string>();
        int historyIndex = -1;
        int loadId;
        bool disposed;
        string pageText = "";

        public ChromiumWebBrowser(string address = "")
        {
            Address = address;
            browser = new CefBrowser(this);
        }

        public string Address { get; private set; }
        public string Title { get; private set; } = "";
        public bool IsBrowserInitialized { get; private set; }
        public bool IsLoading { get; private set; }
        public bool CanExecuteJavascriptInMainFrame { get; private set; }
        /// <summary>Set by SetZoomLevel; nothing is drawn larger.</summary>
        public double ZoomLevel { get; internal set; }
        public bool CanGoBack => historyIndex > 0;
        public bool CanGoForward => historyIndex < history.Count - 1;
        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();
        public IRequestHandler RequestHandler { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public IContextMenuHandler MenuHandler { get; set; }
        public IRenderProcessMessageHandler RenderProcessMessageHandler { get; set; }
        public IGeolocationHandler GeolocationHandler { get; set; }

        /// <summary>Every script given to the main frame to run or evaluate, oldest first (lock it to read).</summary>
        public List<string> ExecutedScripts { get; } = new List<string>();

        public event EventHandler IsBrowserInitializedChanged;
        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;
        public event EventHandler<AddressChangedEventArgs> AddressChanged;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<LoadErrorEventArgs> LoadError;

        public IBrowser GetBrowser()
        {
            return IsBrowserInitialized ? browser : null;
        }

        /// <summary>Loads url; before the browser exists it only becomes the address to start with.</summary>
        public void Load(string url)
        {
            if (IsBrowserInitialized)
            {
                Ui(() => Navigate(url, true));
            }
            else
            {
                Address = url;
            }
        }

        internal void GoBack() => Ui(() => { if (CanGoBack) Navigate(history[--historyIndex], false); });
        internal void GoForward() => Ui(() => { if (CanGoForward) Navigate(history[++historyIndex], false); });
        internal void Reload() => Ui(() => { if (historyIndex >= 0) Navigate(history[historyIndex], false); });

        internal void StopLoad()
        {
            Ui(() =>
            {
                if (IsLoading)
                {
                    Loaded(loadId, Address, new Page { Error = CefErrorCode.Aborted, ErrorText = "ERR_ABORTED" });
                    loadId++;
                }
            });
        }

        /// <summary>Unless the life span handler's DoClose keeps it open, closes the browser and calls OnBeforeClose.</summary>
        internal void CloseBrowser(bool forceClose)
        {
            if (browser.IsDisposed || (!forceClose && LifeSpanHandler != null && LifeSpanHandler.DoClose(this, browser)))
            {
                return;
            }
            Ui(() =>
            {
                if (!browser.IsDisposed)
                {
                    browser.IsDisposed = true;
                    IsLoading = false;
                    loadId++;
                    LifeSpanHandler?.OnBeforeClose(this, browser);
                }
            });
        }

        internal void KeepScript(string script)
        {
            lock (ExecutedScripts)
            {
                ExecutedScripts.Add(script);
            }
            Ui(Invalidate);
        }

        void Ui(Action action)
        {
            if (IsHandleCreated && !disposed)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BeginInvoke((Action)(() =>
            {
                if (IsBrowserInitialized || disposed)
                {
                    return;
                }
                IsBrowserInitialized = true;
                IsBrowserInitializedChanged?.Invoke(this, EventArgs.Empty);
                LifeSpanHandler?.OnAfterCreated(this, browser);
                if (!string.IsNullOrEmpty(Address))
                {
                    Navigate(Address, true);
                }
            }));
        }

        void Navigate(string url, bool addToHistory)
        {
            if (browser.IsDisposed)
            {
                return;
            }
            var frame = (CefFrame)browser.MainFrame;
            var request = new CefRequest { Url = url };
            var disableDefault = false;
            // Only the page itself is requested, so this handler is asked for once per navigation,
            // with isNavigation true, isDownload false and no initiator; CefSharp also asks for
            // every image, script, style sheet and XHR a page loads, which never happens here.
            var handler = RequestHandler?.GetResourceRequestHandler(this, browser, frame, request, true, false, null, ref disableDefault);
            Uri uri = null;
            if (!url.StartsWith("data:") && !url.StartsWith("about:"))
            {
                if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                {
                    LoadError?.Invoke(this, new LoadErrorEventArgs(browser, frame, CefErrorCode.InvalidUrl, "ERR_INVALID_URL", url));
                    return;
                }
                if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && !uri.IsFile && Cef.FindScheme(uri) == null)
                {
                    handler?.OnProtocolExecution(this, browser, frame, request);
                    return;
                }
            }
            if (addToHistory)
            {
                history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
                history.Add(url);
                historyIndex++;
            }
            var id = ++loadId;
            frame.Url = url;
            Address = url;
            IsLoading = true;
            CanExecuteJavascriptInMainFrame = false;
            // CefSharp raises its load and address events on CEF's own threads, so handlers there
            // must invoke onto the UI thread themselves, whereas here they are raised on the
            // control's thread.
            FrameLoadStart?.Invoke(this, new FrameLoadStartEventArgs(browser, frame, url));
            AddressChanged?.Invoke(this, new AddressChangedEventArgs(browser, url));
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(browser, CanGoBack, CanGoForward, true));
            Invalidate();
            Task.Run(() =>
            {
                var page = Fetch(request, uri, handler, frame);
                Ui(() => Loaded(id, url, page));
            });
        }

        /// <summary>Runs on a background thread; uri is null for data: and about: urls.</summary>
        Page Fetch(CefRequest request, Uri uri, IResourceRequestHandler handler, IFrame frame)
        {
            var page = new Page();
            try
            {
                var url = request.Url;
                if (uri == null)
                {
                    var comma = url.IndexOf(',');
                    if (comma > 0)
                    {
                        var body = url.Substring(comma + 1);
                        page.Html = url.Substring(0, comma).EndsWith(";base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(body)) : Uri.UnescapeDataString(body);
                    }
                    return page;
                }
                // Only Cancel stops the load. ContinueAsync goes on at once and the callback
                // passed is null, whereas CefSharp waits until the handler calls Continue or
                // Cancel on its callback. A url the handler writes into request is then followed.
                if (handler != null && handler.OnBeforeResourceLoad(this, browser, frame, request, null) == CefReturnValue.Cancel)
                {
                    return new Page { Error = CefErrorCode.Aborted, ErrorText = "ERR_ABORTED" };
                }
                uri = new Uri(request.Url);
                var resource = handler?.GetResourceHandler(this, browser, frame, request) ?? Cef.FindScheme(uri)?.SchemeHandlerFactory?.Create(browser, frame, uri.Scheme, request);
                if (resource != null)
                {
                    using (resource)
                    {
                        bool handle;
                        // The result of Open and its handleRequest, like the redirect url given
                        // back below, are ignored and the body is read at once, whereas CefSharp
                        // may cancel, wait for the callback or follow the redirect.
                        resource.Open(request, out handle, null);
                        var response = new CefResponse();
                        long length;
                        string redirect;
                        resource.GetResponseHeaders(response, out length, out redirect);
                        var data = new MemoryStream();
                        int read;
                        while (resource.Read(data, out read, null) && read > 0)
                        {
                        }
                        page.Status = response.StatusCode;
                        page.MimeType = response.MimeType;
                        // The body is always decoded as UTF-8 here and for web answers below,
                        // whatever charset the response names, unlike Chromium.
                        page.Html = Encoding.UTF8.GetString(data.ToArray());
                    }
                    return page;
                }
                WebResponse web;
                try
                {
                    web = WebRequest.Create(uri).GetResponse();
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    web = ex.Response;
                }
                using (web)
                using (var reader = new StreamReader(web.GetResponseStream(), Encoding.UTF8))
                {
                    page.Status = web is HttpWebResponse http ? (int)http.StatusCode : 200;
                    page.MimeType = web is HttpWebResponse ? web.ContentType : page.MimeType;
                    page.Html = reader.ReadToEnd();
                }
            }
            catch (WebException ex)
            {
                page.Error = ex.Status == WebExceptionStatus.NameResolutionFailure ? CefErrorCode.NameNotResolved
                    : ex.Status == WebExceptionStatus.ConnectFailure ? CefErrorCode.ConnectionRefused
                    : ex.Status == WebExceptionStatus.Timeout ? CefErrorCode.TimedOut : CefErrorCode.Failed;
                page.ErrorText = ex.Message;
            }
            catch (Exception ex)
            {
                page.Error = CefErrorCode.Failed;
                page.ErrorText = ex.Message;
            }
            return page;
        }

        void Loaded(int id, string url, Page page)
        {
            if (id != loadId || browser.IsDisposed)
            {
                return;
            }
            IsLoading = false;
            var frame = browser.MainFrame;
            if (page.Error != CefErrorCode.None)
            {
                Title = url;
                pageText = page.ErrorText;
                LoadError?.Invoke(this, new LoadErrorEventArgs(browser, frame, page.Error, page.ErrorText, url));
            }
            else
            {
                var title = Regex.Match(page.Html, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                Title = title.Success ? WebUtility.HtmlDecode(title.Groups[1].Value.Trim()) : url;
                pageText = page.MimeType.StartsWith("text/html") ? BodyText(page.Html) : "HTTP " + page.Status + " " + page.MimeType;
                // CefSharp makes the script context, sets CanExecuteJavascriptInMainFrame and
                // calls OnContextCreated early in a load, before FrameLoadEnd; here all three wait
                // until the whole body has been fetched.
                CanExecuteJavascriptInMainFrame = true;
                RenderProcessMessageHandler?.OnContextCreated(this, browser, frame);
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(browser, frame, url, page.Status));
            }
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(browser, CanGoBack, CanGoForward, false));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string scripts;
            lock (ExecutedScripts)
            {
                var last = ExecutedScripts.Count == 0 ? "" : Regex.Replace(ExecutedScripts[ExecutedScripts.Count - 1], @"\s+", " ");
                scripts = "scripts: " + ExecutedScripts.Count + (last == "" ? "" : ", last: " + (last.Length > 200 ? last.Substring(0, 200) + "..." : last));
            }
            TextRenderer.DrawText(e.Graphics, Title + "\n" + Address + "\n" + scripts + "\n" + pageText, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
        }

        /// <summary>The first lines of the text in the body of html, without its scripts and styles.</summary>
        static string BodyText(string html)
        {
            var body = Regex.Match(html, "<body[^>]*>(.*)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var text = Regex.Replace(body.Success ? body.Groups[1].Value : html, @"<(script|style)\b.*?</\1>|</?(p|div|br|h\d|li|tr|pre)\b[^>]*>", "\n", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var lines = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", "")).Split('\n');
            return string.Join("\n", lines.Select(l => Regex.Replace(l, @"\s+", " ").Trim()).Where(l => l != "").Take(10));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right && IsBrowserInitialized)
            {
                ShowContextMenu(e.X, e.Y);
            }
        }

        /// <summary>
        /// What a right click at (x, y) does: builds the default menu, lets MenuHandler change it and, unless
        /// the handler's RunContextMenu shows it, shows it as a menu strip. Returns the model.
        /// </summary>
        public MenuModel ShowContextMenu(int x, int y)
        {
            var model = new MenuModel();
            model.AddItem(CefMenuCommand.Back, "Back");
            model.AddItem(CefMenuCommand.Forward, "Forward");
            model.AddItem(CefMenuCommand.Reload, "Reload");
            model.SetEnabled(CefMenuCommand.Back, CanGoBack);
            model.SetEnabled(CefMenuCommand.Forward, CanGoForward);
            var parameters = new ContextMenuParams { XCoord = x, YCoord = y };
            var frame = browser.MainFrame;
            MenuHandler?.OnBeforeContextMenu(this, browser, frame, parameters, model);
            // The callback given to RunContextMenu is null, whereas in CefSharp a handler that
            // returns true later calls Continue or Cancel on it.
            if (model.Items.Count == 0 || (MenuHandler != null && MenuHandler.RunContextMenu(this, browser, frame, parameters, model, null)))
            {
                return model;
            }
            var menu = new ContextMenuStrip();
            foreach (var item in model.Items)
            {
                var command = item.Command;
                menu.Items.Add(item.Label == null ? (ToolStripItem)new ToolStripSeparator()
                    : new ToolStripMenuItem(item.Label, null, (s, a) => RunMenuCommand(parameters, command)) { Enabled = item.Enabled });
            }
            menu.Closed += (s, a) => MenuHandler?.OnContextMenuDismissed(this, browser, frame);
            menu.Show(this, new Point(x, y));
            return model;
        }

        void RunMenuCommand(IContextMenuParams parameters, CefMenuCommand command)
        {
            if (MenuHandler != null && MenuHandler.OnContextMenuCommand(this, browser, browser.MainFrame, parameters, command, CefEventFlags.None))
            {
                return;
            }
            // Cut, Copy, Paste and the spelling commands do nothing here, whereas Chromium carries
            // them out by default.
            switch (command)
            {
                case CefMenuCommand.Back: GoBack(); break;
                case CefMenuCommand.Forward: GoForward(); break;
                case CefMenuCommand.Reload: Reload(); break;
                case CefMenuCommand.Stop: StopLoad(); break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            disposed |= disposing;
            if (disposing && IsBrowserInitialized)
            {
                CloseBrowser(true);
            }
            base.Dispose(disposing);
        }
    }
}
