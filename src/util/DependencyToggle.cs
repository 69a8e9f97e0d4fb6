/*
 * Adds or removes the named file in the working directory, copying it from dllfixes or deleting
 * it, and returns true only when something changed.
 */
using System.IO;

namespace Velrorel.Alt1.util
{
	class DependencyToggle
	{
		public static bool ToggleFile(string name, bool enable)
		{
			var inUse = "./" + name;
			var stored = "./dllfixes/" + name;

			bool enabled = File.Exists(inUse);
			if (enabled && !enable)
			{
				File.Delete(inUse);
				return true;
			}
			else if (!enabled & enable)
			{
				File.Copy(stored, inUse);
				return true;
			}
			return false;
		}
	}
}
