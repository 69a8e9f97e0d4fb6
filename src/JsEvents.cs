/*
 * Event objects that are sent to apps as JSON. Each subclass sets its eventName in its
 * constructor, and all but JsEventUserEvent raise permission to Gamestate; permission itself is
 * never serialized. Enum fields are written as their names through StringEnumConverter, and points
 * and rectangles go through the JsonExtension converters.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Velrorel.Alt1.nisTracker;
using System;
using System.Drawing;

namespace Velrorel.Alt1
{
    /// <summary>
    /// The four interface events share the Gamestate permission and differ in name and payload:
    /// found carries a rectangle, read carries a state and a requestId, and notfound and searching
    /// carry only the type.
    /// </summary>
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
        /// <summary>
        /// Serialized as whatever object the caller passes, so its JSON shape is that object's
        /// shape.
        /// </summary>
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
        /// <summary>
        /// The whole XpCountersState object is written into the payload.
        /// </summary>
        public XpCountersState counters;


        public JsEventXpCounter(XpCountersState counterinfo)
        {
            permission = BoundObject.Permission.Gamestate;

            eventName = "xpcounter";

            counters = counterinfo;
        }
    }

    /// <summary>
    /// Base of the events pushed to apps: only windows holding permission get it, under eventName.
    /// </summary>
    class JsEvent
    {
        [JsonIgnore]
        public BoundObject.Permission permission = BoundObject.Permission.nativeEvents;
        public string eventName;
    }

    class JsEventAlt1Pressed : JsEvent
    {
        public string text;
        [JsonConverter(typeof(JsonExtension.PointConv))]
        public Point mouseAbs;
        [JsonConverter(typeof(JsonExtension.PointConv))]
        public Point mouseRs;

        public JsEventAlt1Pressed(string text, Point mouseabs, Point mousers)
        {
            permission = BoundObject.Permission.Gamestate;
            eventName = "alt1pressed";

            this.text = text;
            mouseAbs = mouseabs;
            mouseRs = mousers;
        }
    }

    /// <summary>
    /// The captured image is bound to each receiving window under bindId, so the app can read the
    /// menu's pixels from the alt1api in client coordinates.
    /// </summary>
    class JsEventMenuDetected : JsEvent
    {
        [JsonConverter(typeof(JsonExtension.RectangleConv))]
        public Rectangle rectangle;
        /// <summary>
        /// The image is kept out of the JSON; apps receive only bindId, which is copied from img.id
        /// during construction.
        /// </summary>
        [JsonIgnore]
        public BoundObject.BoundImage img;
        public int bindId;

        public JsEventMenuDetected(Rectangle menu, ImageBuffer buffer, Rectangle bufferArea)
        {
            permission = BoundObject.Permission.Gamestate;
            eventName = "menudetected";

            rectangle = menu;
            img = new BoundObject.BoundImage(buffer, bufferArea);
            bindId = img.id;
        }
    }

    class JsEventUserEvent : JsEvent
    {
        public string argument;

        public JsEventUserEvent(string argument)
        {
            // No permission is set here, so this event keeps the nativeEvents default from
            // JsEvent.
            eventName = "userevent";
            this.argument = argument;
        }
    }

    /// <summary>
    /// The argument of an alt1:event/userevent command, sent to the app with bookmarkUrl configUrl.
    /// </summary>
    class UserAppEventData
    {
        public string configUrl;
        public string argument;
    }
}
