/*
 * Defines the event payloads pushed to hosted apps, each naming itself through the eventName set
 * in its constructor. The focus, blur and menu-end events set permission to
 * BoundObject.Permission.Gamestate, and the others keep JsEvent's default.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Velrorel.Alt1
{
  class JsEventMenuEnded : JsEvent
  {
    /// <summary>
    /// Serialized through the custom Rectangle converter.
    /// </summary>
    [JsonConverter(typeof(JsonExtension.RectangleConv))]
    public Rectangle rectangle;

    /// <summary>
    /// Holds a JsEventMenuDetected for use on the host side only, and is excluded from the JSON
    /// sent to apps.
    /// </summary>
    [JsonIgnore]
    internal JsEventMenuDetected startEvent;

    public JsEventMenuEnded(Rectangle rect)
    {
      permission = BoundObject.Permission.Gamestate;
      eventName = "menuended";
      rectangle = rect;
    }
  }

  class JsEventActivatorHandler : JsEvent
  {
    public string argument;
    public string handlerName;
    /// <summary>
    /// The handler name comes first and the argument second, the reverse of the field order.
    /// </summary>
    public JsEventActivatorHandler(string handlername, string argument)
    {
      eventName = "activatorhandler";
      this.handlerName = handlername;
      this.argument = argument;
    }
  }

  class JsEventRsLinked : JsEvent
  {
    public JsEventRsLinked()
    {
      eventName = "rslinked";
    }
  }

  class JsEventRsUnLinked : JsEvent
  {
    public JsEventRsUnLinked()
    {
      eventName = "rsunlinked";
    }
  }

  class JsEventPosreset : JsEvent
  {
    public JsEventPosreset()
    {
      eventName = "posreset";
    }
  }

  class JsEventPermissionChanged : JsEvent
  {
    public JsEventPermissionChanged()
    {
      eventName = "permissionchanged";
    }
  }

  class JsEventRsFocus : JsEvent
  {
    public JsEventRsFocus()
    {
      eventName = "rsfocus";
      permission = BoundObject.Permission.Gamestate;
    }
  }

  class JsEventRsBlur : JsEvent
  {
    public JsEventRsBlur()
    {
      eventName = "rsblur";
      permission = BoundObject.Permission.Gamestate;
    }
  }
}
