/*
 * Json.NET converters that write System.Drawing Rectangle and Point as plain objects with
 * lowercase x, y, width and height properties, and read that same shape back. Each converter
 * claims only its exact struct type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;

namespace Velrorel.Alt1
{
    class JsonExtension
    {
        public class RectangleConv : JsonConverter
        {
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var rect = (Rectangle)value;
                // Example: Rectangle(10, 20, 300, 40) is written as
                // {"x":10,"y":20,"width":300,"height":40}.
                JObject.FromObject(new { x = rect.X, y = rect.Y, width = rect.Width, height = rect.Height }).WriteTo(writer);
            }
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JObject jsonrect = JObject.Load(reader);

                // Reads the four named integer properties from a whole JSON object.
                return new Rectangle(jsonrect.Value<int>("x"), jsonrect.Value<int>("y"), jsonrect.Value<int>("width"), jsonrect.Value<int>("height"));
            }

            public override bool CanConvert(Type objectType)
            {
                // An exact type comparison, so a nullable Rectangle? is not claimed.
                return objectType == typeof(Rectangle);
            }
        }

        public class PointConv : JsonConverter
        {
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var pt = (Point)value;
                // Example: Point(5, 7) is written as {"x":5,"y":7}.
                JObject.FromObject(new { x = pt.X, y = pt.Y }).WriteTo(writer);
            }
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JObject jsonpt = JObject.Load(reader);
                return new Point(jsonpt.Value<int>("x"), jsonpt.Value<int>("y"));
            }
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(Point);
            }
        }
    }
}
