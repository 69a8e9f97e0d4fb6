/*
 * The object that an app window registers for its page under the name alt1. It knows the app's
 * config (null for a plain browser window) and the window it belongs to.
 */
namespace Velrorel.Alt1.BoundObject
{
    public class Alt1BoundObject
    {
        readonly AppConfig appConfig;
        readonly NisBrowser window;

        public Alt1BoundObject(AppConfig appConfig, NisBrowser window)
        {
            this.appConfig = appConfig;
            this.window = window;
        }
    }
}
