/*
 * Why an app window was opened: from the tray menu (systray, the only opening that counts towards
 * the app's usage) or otherwise. Openings by an activator carry the text read from the game and
 * the named groups of the activator's regex; openings by an event carry its type and argument.
 */
using System.Collections.Generic;

namespace Velrorel.Alt1
{
    public enum AppOpenMethod
    {
        systray, other
    }

    public class AppOpeningInfo
    {
        public AppOpenMethod openMethod;

        public AppOpeningInfo(AppOpenMethod method)
        {
            openMethod = method;
        }
    }

    public class AppOpeningInfoOcr : AppOpeningInfo
    {
        public string text;
        public Dictionary<string, string> regexMatches = new Dictionary<string, string>();

        public AppOpeningInfoOcr(string text) : base(AppOpenMethod.other)
        {
            this.text = text;
        }
    }

    public class AppOpeningInfoEvent : AppOpeningInfo
    {
        public string eventType;
        public string argument;

        public AppOpeningInfoEvent(string eventType, string argument) : base(AppOpenMethod.other)
        {
            this.eventType = eventType;
            this.argument = argument;
        }
    }
}
