using System.IO;

namespace Velrorel.Alt1.util
{
	class DependencyToggle
	{
		public static bool ToggleFile(string name, bool enable)
		{
			var src = "./" + name;
			var dest = "./dllfixes/" + name;

			bool enabled = File.Exists(src);
			if (enabled && !enable)
			{
				File.Delete(src);
				return true;
			}
			else if (!enabled & enable)
			{
				File.Copy(dest, src);
				return true;
			}
			return false;
		}
	}
}
