/*
 * Two option sets for text reading with different defaults. ArgImport names the font by string and
 * gives colours as ints, with budget 15 and gaps off. ArgObj holds an OCR font and a Color array,
 * with budget 1000 and gaps on.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography; 
using System.Windows.Forms;

namespace Velrorel.Alt1.nisTracker
{
    public class ArgImport
    {
        public string fontname = "chatfont";
        public List<int> colors;
        public int budget = 15;
        public bool allowmulticol = true;
        public bool backwards = false;
        public bool allowgap = false;
    }

    public class ArgObj
    {
        public long tread;
        public long tcol;
        public bool backwards = false;
        public OCR.AAFontImport font = OCR.chatfont;
        public Color[] colors = OCR.fontcolors;
        public int budget = 1000;
        public bool allowgap = true;
        public bool allowmulticol = true;
    }

}
