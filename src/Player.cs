/*
 * A player name read from the game screen, passed to the app that handles player lookups. A name
 * read from a chat line or a list (exact false) may carry more than the name, so it is cut down to
 * what a name can hold: letters, digits, spaces, - and _, at most 12 characters.
 */
using System;
using System.Text.RegularExpressions;

namespace Velrorel.Alt1
{
    public class Player
    {
        public string name;
        public bool exact;

        public Player(string name, bool exact = true)
        {
            this.name = name.Trim();
            this.exact = exact;
        }

        public string exportName
        {
            get
            {
                if (exact) return name;
                var clean = Regex.Replace(name, @"[^\w -]", "");
                return clean.Substring(0, Math.Min(12, clean.Length)).Trim();
            }
        }
    }
}
