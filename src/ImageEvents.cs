using System.Drawing.Imaging;

namespace Velrorel.Alt1
{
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
