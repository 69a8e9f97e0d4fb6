/*
 * Stands in for CefSharp's JavascriptObjectRepository, its binding settings and BindingOptions. With no
 * JavaScript engine, Register only keeps each object under its name.
 */
using System.Collections.Generic;

namespace CefSharp
{
    public class BindingOptions { }

    public class JavascriptBindingSettings
    {
        public bool LegacyBindingEnabled { get; set; }
        public bool JavascriptBindingApiEnabled { get; set; } = true;
    }
}

namespace CefSharp.Internals
{
    public class JavascriptObjectRepository
    {
        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        /// <summary>The registered objects by name.</summary>
        public Dictionary<string, object> Objects { get; } = new Dictionary<string, object>();

        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            Objects.Add(name, objectToBind);
        }
    }
}
