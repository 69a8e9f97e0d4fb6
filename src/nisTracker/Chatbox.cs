using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Velrorel.Alt1.nisTracker
{
    //Chatbox state
    public class ChatboxState
    {
        public long time;  

        [JsonConverter(typeof(JsonExtension.RectangleConv))]
        public Rectangle captArea;
        public List<ChatboxLine> lines = new List<ChatboxLine>();
    }

    //Chatbox message
    public class ChatboxLine
    {
        //Array of text fragments
        public List<ChatboxLineFragment> fragments;
        //Convinience text for the full messages, not for matching
        public string text;

        //Check if a message is a near match for another message
        public bool Matches(ChatboxLine other)
        {
            return MatchString(text) == MatchString(other.text);
        }

        public static string MatchString(string str)
        {
            //Unify similar characters like l and I, underscore and space
            str = Regex.Replace(str, @"[ ':;,.\[\]_]", "");
            str = Regex.Replace(str, @"[|!lIji]", "l");
            return str;
        }
    }

    public class ChatboxLineFragment
    {
        public string text;
        public int color;
        public int index;
    }

}
