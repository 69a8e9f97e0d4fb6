/*
 * The types of the interface readers (ChatboxReader, XpCounter) that the app events in JsEvents
 * name; the readers themselves are left out of the build.
 */
using System.Collections.Generic;
using System.Drawing;
using Newtonsoft.Json;

namespace Velrorel.Alt1.nisTracker
{
	enum Interfaces { xprise, xpcounter, chatbox }

	public class XpCountersState
	{
		public long time { get; set; }
        [JsonConverter(typeof(JsonExtension.RectangleConv))]
        public Rectangle captArea;
		public List<XpCounterState> counters = new List<XpCounterState>();
	}
	public class XpCounterState
	{
        [JsonConverter(typeof(JsonExtension.PointConv))]
        public Point pos;
		public string skill;
		public string text;
		public int value;
	}
}
