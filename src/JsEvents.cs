using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Velrorel.Alt1.nisTracker;
using System;
using System.Drawing;

namespace Velrorel.Alt1
{
    class JsEventInterfaceFound : JsEvent
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public Interfaces type;
        [JsonConverter(typeof(JsonExtension.RectangleConv))]
        public Rectangle rectangle;

        public JsEventInterfaceFound(Interfaces t, Rectangle rect)
        {
            permission = BoundObject.Permission.Gamestate;
            eventName = "interfacefound";

            type = t;
            rectangle = rect;
        }
    }


    class JsEventInterfaceRead : JsEvent
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public Interfaces type;
        public Object state;
        public int requestId;

        public JsEventInterfaceRead(Interfaces t, Object data, int reqid)
        {
            permission = BoundObject.Permission.Gamestate;
            eventName = "interfaceread";

            type = t;
            state = data;
            requestId = reqid;
        }
    }

    class JsEventInterfaceNotFound : JsEvent
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public Interfaces type;

        public JsEventInterfaceNotFound(Interfaces t)
        {
            permission = BoundObject.Permission.Gamestate;
            type = t;
            eventName = "interfacenotfound";
        }
    }

    class JsEventInterfaceSearching : JsEvent
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public Interfaces type;

        public JsEventInterfaceSearching(Interfaces t)
        {
            permission = BoundObject.Permission.Gamestate;
            type = t;
            eventName = "interfacesearching";
        }
    }


    class JsEventXpCounter : JsEvent
    {
        public XpCountersState counters;


        public JsEventXpCounter(XpCountersState counterinfo)
        {
            permission = BoundObject.Permission.Gamestate;

            eventName = "xpcounter";

            counters = counterinfo;
        }
    }
}
