/*
 * The program's embedded resources: icons, button and reference images, OCR font data and the
 * error page. Each file lies in src/Resources under the resource's name and is embedded as
 * Alt1.Resources.<file>; a property reads it from the assembly each time it is asked for.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Velrorel.Alt1.Properties
{
    /// <summary>
    /// Each property builds a new object from a fresh resource stream on every read, so callers
    /// that use a resource often keep their own copy; OCR, for one, converts chooseopt once and
    /// holds on to the buffer.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The name is matched exactly and has to include the extension. GetManifestResourceStream
        /// returns null when no resource has that name, so a misspelt file fails later, in the
        /// caller, and not here.
        /// </summary>
        private static Stream Open(string file)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream("Alt1.Resources." + file);
        }

        private static Bitmap Image(string name)
        {
            // The bitmap keeps reading its stream, so it gets a copy in memory of its own.
            var memory = new MemoryStream();
            // Only the embedded stream is closed here. The memory copy is left open, because the
            // returned Bitmap goes on depending on it for as long as the bitmap lives.
            using (var stream = Open(name + ".png")) stream.CopyTo(memory);
            return new Bitmap(memory);
        }

        private static string Text(string file)
        {
            // StreamReader decodes as UTF-8 unless the data starts with a byte order mark.
            // Disposing the reader also closes the resource stream.
            using (var reader = new StreamReader(Open(file)))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Output sets its window icon from this property, so each console window it opens gets an
        /// Icon of its own.
        /// </summary>
        internal static Icon icon => new Icon(Open("icon.ico"));
        internal static Icon browsericon => new Icon(Open("browsericon.ico"));

        internal static string errorPage => Text("errorPage.html");
        /// <summary>
        /// These are the raw JSON texts of the OCR fonts, in the layout that OCR.ImportAAFont
        /// deserialises. Each read hands back the text without parsing it.
        /// </summary>
        internal static string fontchat => Text("fontchat.json");
        internal static string fontchatnoshadow => Text("fontchatnoshadow.json");
        internal static string fontxpcounter => Text("fontxpcounter.json");

        /// <summary>
        /// Each read decodes the PNG again. The caller owns the Bitmap it gets and can dispose it
        /// without affecting later reads.
        /// </summary>
        internal static Bitmap addapp => Image("addapp");
        internal static Bitmap addapphover => Image("addapphover");
        internal static Bitmap backbutton1 => Image("backbutton1");
        internal static Bitmap backbutton2 => Image("backbutton2");
        internal static Bitmap backbutton3 => Image("backbutton3");
        internal static Bitmap captureIcon => Image("captureIcon");
        /// <summary>
        /// This is the menu's "Choose Option" header, which OCR.RightclickReadCursor searches for
        /// above the mouse to find the menu's left border.
        /// </summary>
        internal static Bitmap chooseopt => Image("chooseopt");
        internal static Bitmap chromiumIcom => Image("chromiumIcom");
        internal static Bitmap closeicon => Image("closeicon");
        internal static Bitmap exitIcon => Image("exitIcon");
        internal static Bitmap favoriteappbutton2 => Image("favoriteappbutton2");
        internal static Bitmap favoriteappbutton3 => Image("favoriteappbutton3");
        internal static Bitmap favoritebutton1 => Image("favoritebutton1");
        internal static Bitmap favoritebutton2 => Image("favoritebutton2");
        internal static Bitmap favoritebutton3 => Image("favoritebutton3");
        internal static Bitmap favoritefullbutton2 => Image("favoritefullbutton2");
        internal static Bitmap favoritefullbutton3 => Image("favoritefullbutton3");
        internal static Bitmap foldericon => Image("foldericon");
        internal static Bitmap forums => Image("forums");
        internal static Bitmap forwardbutton1 => Image("forwardbutton1");
        internal static Bitmap forwardbutton2 => Image("forwardbutton2");
        internal static Bitmap forwardbutton3 => Image("forwardbutton3");
        internal static Bitmap globeicon => Image("globeicon");
        internal static Bitmap helpicon => Image("helpicon");
        internal static Bitmap iconimg => Image("iconimg");
        internal static Bitmap matchhomeport => Image("matchhomeport");
        internal static Bitmap matchhomeport1 => Image("matchhomeport1");
        internal static Bitmap matchhomeport2 => Image("matchhomeport2");
        internal static Bitmap message2 => Image("message2");
        internal static Bitmap minimiseicon => Image("minimiseicon");
        internal static Bitmap pushpin => Image("pushpin");
        internal static Bitmap recentUploadsIconAlt => Image("recentUploadsIconAlt");
        internal static Bitmap reloadbutton1 => Image("reloadbutton1");
        internal static Bitmap reloadbutton2 => Image("reloadbutton2");
        internal static Bitmap reloadbutton3 => Image("reloadbutton3");
        internal static Bitmap required => Image("required");
        internal static Bitmap restoreicon => Image("restoreicon");
        internal static Bitmap settingsCog => Image("settingsCog");
    }
}
