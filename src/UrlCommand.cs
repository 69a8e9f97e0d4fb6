/*
 * A command read from an alt1: link or a command string: its type and the argument after it.
 * CommandSource says where it came from; only a Trusted source runs config commands without
 * asking the user first.
 */
using System;

namespace Velrorel.Alt1
{
    public class UrlCommand
    {
        public string type;
        public string argument;

        public override string ToString()
        {
            return type + ":" + argument;
        }
    }

    [Flags]
    public enum CommandSource
    {
        Unkown = 0,
        Trusted = 1
    }
}
