/*
 * Finds the app browser form that hosts a browser control, returning null if the control is not a
 * WinForms control, has no form, or its form is another type.
 */
using CefSharp;
using Velrorel.Alt1;

namespace Velrorel.Alt1
{
    static class Alt1BrowserExtensions
    {
        public static NisBrowser GetNisBrowser(this IWebBrowser browserControl)
        {
            var control = browserControl as System.Windows.Forms.Control;
            if (control == null) return null;
            var form = control.FindForm();
            if (form == null) return null;
            return form as NisBrowser;
        }
    }
}
