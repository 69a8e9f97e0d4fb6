/*
 * Stands in for CefSharp's Cef, CefSettings and CefCustomScheme: Initialize records the settings and their
 * schemes, which the stand-in browser asks for a scheme handler factory when it loads a url.
 */
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public static class Cef
    {
        public static string ChromiumVersion
        {
            get { return "0.0 (CefSharp stand-in, no Chromium)"; }
        }

        /// <summary>The settings given to Initialize.</summary>
        public static CefSettings Settings { get; private set; }

        public static bool Initialize(CefSettings settings, bool performDependencyCheck = true)
        {
            Settings = settings;
            return true;
        }

        /// <summary>The registered scheme serving this url: same scheme and, where given, same domain.</summary>
        internal static CefCustomScheme FindScheme(Uri uri)
        {
            if (Settings == null)
            {
                return null;
            }
            return Settings.CefCustomSchemes.Find(s => string.Equals(s.SchemeName, uri.Scheme, StringComparison.OrdinalIgnoreCase)
                && (string.IsNullOrEmpty(s.DomainName) || string.Equals(s.DomainName, uri.Host, StringComparison.OrdinalIgnoreCase)));
        }
    }

    public class CefSettings
    {
        public string CachePath { get; set; }
        public List<CefCustomScheme> CefCustomSchemes { get; } = new List<CefCustomScheme>();

        public void RegisterScheme(CefCustomScheme scheme)
        {
            CefCustomSchemes.Add(scheme);
        }
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }
        public string DomainName { get; set; }
        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }
}
