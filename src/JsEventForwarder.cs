/*
 * Delivers host-side events into the JavaScript of open app windows, and opens or activates apps
 * in response to handler calls, user events and recognised text. DoEvent filters a snapshot of all
 * app windows by window, game instance, host, app config, permission and script readiness. It then
 * serialises the event to JSON and runs a script that calls each listener registered in
 * alt1.events under that event name. For menu events each window keeps one bound bitmap: the new
 * image is stored under its bind id, and the previous one is removed once the script task
 * completes. OpenEvent, UserEvent and ActivateApp either reuse a running app window or open a new
 * one through NisBrowser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using CefSharp;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using System.Web;

namespace Velrorel.Alt1
{
    class JsEventForwarder
    {
        static public string[] handlerNames = new string[] { "player", "object" };

        /// <summary>
        /// Calls a global alt1onrightclick function if the page defines one, passing the event as a
        /// JSON literal embedded in the script, and logs a deprecation warning in the page console;
        /// nothing waits for the script to finish.
        /// </summary>
        static void Rightclick(JsEventAlt1Pressed evtobj, NisBrowser window)
        {
            //only for compatibility with old versions of alt1
            string script = "(function(){if(window.alt1onrightclick){alt1onrightclick(" + JsonConvert.SerializeObject(evtobj) + "); console.warn('use of \"alt1onrightclick\" in the global scope is depricated and will be removed in a future version. Use window.alt1.events.rightclick.push(listener) instead.')}})();";
            window.webview.GetBrowser().MainFrame.ExecuteJavaScriptAsync(script,"about:blank",1);
        }

        /// <summary>
        /// Each optional argument narrows the recipients, and its default (empty host, null) means
        /// that property is not filtered; e.g. DoEvent(e, "", app, inst) reaches only windows of
        /// that app config linked to that instance, and of those only the ones whose permissions
        /// include e.permission.
        /// </summary>
        public static void DoEvent(JsEvent e, string host="", AppConfig appconfig = null, RsInstance inst = null, NisBrowser wnd = null)
        {
            // ToList takes a snapshot, so the loop is unaffected if windows open or close while
            // events are sent.
            var appWindows = Program.context.allAppWindows.ToList();
            foreach (var window in appWindows)
            {
                if (wnd != null && window != wnd)
                {
                    continue;
                }
                if (inst != null && window.linkedRs != inst)
                {
                    continue;
                }
                if (host != "" && window.host != host)
                {
                    continue;
                }
                if (appconfig != null && window.appConfig != appconfig)
                {
                    continue;
                }
                if (!window.CheckPermission(e.permission))
                {
                    continue;
                }
                // Windows that cannot run script in the main frame right now miss this event;
                // nothing is queued for them.
                if (!window.webview.CanExecuteJavascriptInMainFrame)
                {
                    continue;
                }

                string eventJson = "";
                // Alt1-pressed events go through the legacy global callback and also through the
                // alt1.events dispatch below.
                if (e is JsEventAlt1Pressed)
                {
                    Rightclick(e as JsEventAlt1Pressed, window);
                }

                // -1 means no previous bitmap needs removing after this event.
                var deleteBoundBitmapId = -1;
                if (e is JsEventMenuDetected)
                {
                    var menuEvent = e as JsEventMenuDetected;
                    // The previous bind id is remembered for removal, and the new image is stored
                    // under the event's bind id before the script is evaluated.
                    deleteBoundBitmapId = window.lastRightclickBindid;
                    window.lastRightclickBindid = menuEvent.bindId;
                    window.boundBitmaps[menuEvent.bindId] = menuEvent.img;
                }

                eventJson = JsonConvert.SerializeObject(e);
                
                // Each step of window.alt1.events[name] is checked, so pages without the API or
                // without listeners for this event do nothing; for..in walks the listener indices
                // and calls each listener with the event object.
                var js = "(function(){"
                        + "if(window.alt1 && alt1.events && alt1.events['" + e.eventName + "']){"
                            + "for(var i in alt1.events['" + e.eventName + "']){"
                                + "alt1.events['" + e.eventName + "'][i](" + eventJson + ");"
                                + "}"
                            + "}"
                        + "})()";

                try
                {
                    // The continuation has no options, so it runs whether evaluation succeeded,
                    // failed or hit the five-second timeout; the old bitmap stays bound until
                    // then.
                    window.webview.GetBrowser().MainFrame.EvaluateScriptAsync(js, "about:blank", 1, new TimeSpan(0, 0, 5)).ContinueWith(r =>
                    {
                        if (deleteBoundBitmapId != -1)
                        {
                            window.boundBitmaps.Remove(deleteBoundBitmapId);
                        }
                    });
                }
                catch
                {
                    //swapping apps fast can cause some intstability but is simple and actions are near guaranteed.
                }
            }
        }

        /// <summary>
        /// Routes arg to the named handler in one of three ways: with no app config its URL opens
        /// in a browser; otherwise the first script-ready window of that app for the instance runs
        /// the handler script and is shown; failing that, a new app window opens at the handler
        /// URL. Returns the window used, or null if the handler is unknown or the URL cannot be
        /// built.
        /// </summary>
        public static NisWindow OpenEvent(string handlerName, String arg, RsInstance inst)
        {
            var info = AppRequestHandler.GetHandlerInfo(handlerName);
            if (info == null)
            {
                return null;
            }
            if (info.appConfig == null)
            {
                // %s is replaced with the URI-escaped argument, so "a b" becomes "a%20b".
                return NisBrowser.OpenBrowser(info.handler.handlerUrl.Replace("%s", Uri.EscapeDataString(arg)));
            }

            foreach (NisBrowser nbrowser in Program.context.appWindows(info.appConfig, inst))
            {
                if (nbrowser.webview.CanExecuteJavascriptInMainFrame)
                {
                    // In scripts the argument is escaped with JavaScriptStringEncode, which
                    // escapes quotes and backslashes but adds no surrounding quotes.
                    var scr = info.handler.handlerScript.Replace("%s", HttpUtility.JavaScriptStringEncode(arg));
                    nbrowser.webview.GetBrowser().MainFrame.ExecuteJavaScriptAsync(scr, "about:blank", 1);
                    nbrowser.SetVisibilityTS(true);
                    return nbrowser;
                }
            }
            
            var url = info.handler.handlerUrl.Replace("%s", System.Uri.EscapeDataString(arg));
            Uri uri;
            // A relative handler URL is resolved against the app's bookmark URI; an absolute one
            // replaces it.
            if (!Uri.TryCreate(info.appConfig.bookmarkUriObj, url, out uri))
            {
                Output.Log("failed to make app uri for event handler");
                return null;
            }

            // The window opens with empty OCR opening info, so the argument reaches it only
            // through the URL.
            return NisBrowser.OpenApp(uri.AbsoluteUri, info.appConfig, new AppOpeningInfoOcr(""), inst);
        }

        /// <summary>
        /// With no window of the app for the instance, the app is opened with the argument as
        /// opening info, on the default instance when inst is null; otherwise the argument goes to
        /// running windows as a user event. The open is not awaited, and Forget only logs a
        /// failure.
        /// </summary>
        public static void UserEvent(AppConfig app, string argument, RsInstance inst)
        {
            if (Program.context.appWindows(app, inst).Count() == 0)
            {
                var opening = new AppOpeningInfoEvent("userevent", argument);
                Lib.Forget(NisBrowser.OpenApp(app, opening, inst ?? RsInstance.Default));
            }
            else
            {
                DoEvent(new JsEventUserEvent(argument), "", app, inst);
            }
        }

        public static void UserEventCommand(string eventarg)
        {
            UserAppEventData eventdata;
            try
            {
                // The argument is URL-decoded before JSON parsing; malformed JSON is logged and
                // dropped, while input that parses to null is dropped without a log.
                eventdata = JsonConvert.DeserializeObject<UserAppEventData>(HttpUtility.UrlDecode(eventarg));
            }
            catch
            {
                Output.Log("Failed to decode userevent argument, required structure: {configUrl:string,argument:string}");
                return;
            }
            if (eventdata == null)
            {
                return;
            }

            // Apps match by exact, case-sensitive comparison of bookmark URL with configUrl, and
            // the first match is used.
            var config = Config.current.bookmarks.FirstOrDefault(q => q.bookmarkUrl == eventdata.configUrl);
            if (config == null)
            {
                Output.Log("Tried to send user event to non existing app.");
                return;
            }

            UserEvent(config, eventdata.argument, null);
        }

        /// <summary>
        /// Tests str against every active activator of every bookmarked app. An activator carrying
        /// the regex tag must match the whole string as a regex, and any other must equal str
        /// exactly; a matching app is opened only if it has no window.
        /// </summary>
        public static void ActivateApp(string str, RsInstance instance)
        {
            foreach (var app in Config.current.bookmarks)
            {
                foreach (var activator in app.activatorObjects.Where(q => q.active))
                {
                    AppOpeningInfo opening = null;
                    bool match = false;
                    var regex = Lib.ActivatorRegex(activator.activator);
                    // If a regex activator fails to match, the plain equality branch is not tried.
                    if (regex != null)
                    {
                        var m = regex.Match(str);
                        if (m.Success)
                        {
                            var ositem = new AppOpeningInfoOcr(str);
                            match = true;
                            // Every group name is recorded, including the whole-match group "0";
                            // groups that took no part map to an empty string.
                            foreach (var name in regex.GetGroupNames())
                            {
                                ositem.regexMatches.Add(name, m.Groups[name].Value);
                            }
                            opening = ositem;
                        }
                    }
                    else if (activator.activator == str)
                    {
                        match = true;
                        opening = new AppOpeningInfoOcr(str);
                    }

                    if (match && Program.context.appWindows(app).Count() == 0)
                    {
                        Lib.Forget(NisBrowser.OpenApp(app, opening, instance));
                    }
                }
            }
        }
    }
}
