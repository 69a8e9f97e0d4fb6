/*
 * Shows a one-time tip form by id. An id already in Config.current.infoSeen, or an unknown id,
 * returns null; otherwise the id is marked seen and the form is shown and returned.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Velrorel.Alt1.infoWindows
{
	class InfoProvider
	{
		public static Form ShowInfo(string id)
		{
			if (Config.current.infoSeen.Contains(id)) { return null; }
			Form form = null;
			if (id == "minimize")
			{
				form = new Minimize();
			}
			if (form == null) { return null; }
			Config.current.infoSeen.Add(id);
			form.Show();
			return form;
		}
	}
}
