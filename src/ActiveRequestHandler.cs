/*
 * Plain data holders that pair a handler name with either a request URL and app flag or a handler
 * URL and display name.
 */
namespace Velrorel.Alt1
{
    public class ActiveRequestHandler
    {
        public string url;
        public string handlerName;
        public bool isapp;
    }

    public class WebsiteRequestHandler
    {
        public string handlerName;
        public string handlerUrl;
        public string displayName;
    }
}
