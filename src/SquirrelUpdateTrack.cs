/*
 * Three update tracks, Normal, Slow and Preview; an unset value is Normal.
 */
using NuGet;
using Squirrel;

namespace Velrorel.Alt1
{
    public enum SquirrelUpdateTrack
    {
        Normal, Slow, Preview
    }
}
