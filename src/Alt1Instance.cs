/*
 * Holds a client id and game window handle; Me builds a new one from MultiProcess and
 * WindowTracker on each read.
 */
using System;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Velrorel.Alt1
{
	class Alt1Instance
	{
		public string clientId;

		public static Alt1Instance Me
		{ 
			get { return new Alt1Instance { clientId = MultiProcess.clientId, rsHandle = WindowTracker.rsWindow }; } 
		}

		public IntPtr rsHandle = IntPtr.Zero;
	}
}
