/*
 * A request handler that an app declares in its config JSON: it takes requests such as "player"
 * with an argument, either by running handlerScript in an open window of the app or by opening
 * handlerUrl, where %s stands for the argument. GetHandlerInfo finds the handler that the user
 * made the active one for a name: an app's own, or a web page (no appConfig, only handlerUrl).
 */
namespace Velrorel.Alt1
{
    public class AppRequestHandler
    {
        public string handlerName;
        public string handlerUrl;
        public string handlerScript;
        /// <summary>
        /// The active handler before 1.7.0, when the choice was kept on the app's handler.
        /// </summary>
        public bool isMainHandler;

        public class HandlerInfo
        {
            public AppConfig appConfig;
            public AppRequestHandler handler;
        }

        public static HandlerInfo GetHandlerInfo(string name)
        {
            var active = Config.current.GetHandler(name);
            if (active == null)
            {
                return null;
            }
            if (!active.isapp)
            {
                return new HandlerInfo { handler = new AppRequestHandler { handlerName = name, handlerUrl = active.url } };
            }
            foreach (var app in Config.current.bookmarks)
            {
                var handler = app.bookmarkUrl == active.url ? app.requestHandlers.Find(q => q.handlerName == name) : null;
                if (handler != null)
                {
                    return new HandlerInfo { appConfig = app, handler = handler };
                }
            }
            return null;
        }
    }
}
