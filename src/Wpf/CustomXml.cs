/*
 * Turns an app's status-bar markup into WPF elements for the toolbar. The string is wrapped in a
 * span root, parsed as XML and walked recursively. A span becomes a horizontal row, text a scaled
 * TextBlock, img a scaled image loaded in the background, countdown a CountdownDisplay and vr a
 * spacer. Title and userevent attributes add a tooltip or click forwarding. Malformed markup, or
 * an img without a usable src, yields a small Error element instead.
 */
using System;
using System.Threading.Tasks;
using System.Xml;
using System.Drawing;
using System.Windows.Controls;
using System.Windows;

namespace Velrorel.Alt1.Wpf;

/// <summary>
/// Carries the source app and instance down the recursive parse.
/// </summary>
internal class ParseMeta
{
    public AppConfig app;
    public RsInstance linkedRs;
}

internal class CustomXml
{
    /// <summary>
    /// Parses xml and returns a native ui element 
    /// </summary>
    /// <param name="str">XML string</param>
    /// <param name="app">origin of the xml, any relative uri's are relatively to this app</param>
    /// <returns></returns>
    public static UIElement CreateFromString(string str, AppConfig app, RsInstance linkedRs)
    {
        var meta = new ParseMeta {	app = app, linkedRs = linkedRs };
        var doc = new XmlDocument();
        // A null resolver keeps the parser from fetching external resources such as DTDs.
        doc.XmlResolver = null;
        try
        {
            // The span wrapper lets bare text or several sibling tags parse as one document; e.g.
            // a<vr/>b becomes a row of text, spacer, text.
            doc.LoadXml("<span>" + str + "</span>");
            return ParseNode(doc.DocumentElement, meta);
        }
        catch (XmlException ex)
        {
            Output.Log(ex.Message);
            return ErrorText(ex);
        }
    }

    private static FrameworkElement ErrorText(Exception ex)
    {
        var txt = new TextBlock() { Text = "Error" };
        var tooltip = new ToolTip() { Content = "Error parsing status bar xml" + "\n" + ex.Message };
        return new Viewbox() { Child = txt, ToolTip = tooltip };
    }

    private static FrameworkElement ParseNode(XmlElement node, ParseMeta meta)
    {
        FrameworkElement? result = null;

        // Unknown tags return null and are dropped by ParseSpan, along with their contents.
        if (node.Name == "img")
        {
            result = ParseImg(node, meta);
        }

        if (node.Name == "span")
        {
            result = ParseSpan(node, meta);
        }

        if (node.Name == "countdown")
        {
            result = ParseCountdown(node, meta);
        }

        if (node.Name == "vr")
        {
            result = ParseVr(node, meta);
        }

        if (result == null)
        {
            return null;
        }
        ParseAttributes(result, node, meta);
        return result;
    }

    private static FrameworkElement ParseImg(XmlElement node, ParseMeta meta)
    {
        if (!node.HasAttribute("src"))
        {
            throw new XmlException("no src attribute on img");
        }

        var viewbox = new Viewbox();
        var img = new System.Windows.Controls.Image();

        double height;
        if (node.HasAttribute("height") && double.TryParse(node.GetAttribute("height"), out height))
        {
            img.Height = height;
        }

        double width;
        if (node.HasAttribute("width") && double.TryParse(node.GetAttribute("width"), out width))
        {
            img.Width = width;
        }

        viewbox.Child = img;

        Uri uri;
        // Relative src values resolve against the app's bookmark URI, and the result must be
        // absolute.
        if (!Uri.TryCreate(meta.app.bookmarkUriObj, node.GetAttribute("src"), out uri) || !uri.IsAbsoluteUri)
        {
            throw new XmlException("invalid img src");
        }

        // The download finishes later and the continuation runs on the calling UI context, so the
        // viewbox stays empty until then.
        Lib.DownloadImgAsync(uri.AbsoluteUri).ContinueWith(q =>
        {
            if (q.IsCompleted && q.Result != null)
            {
                img.Source = Lib.BitmapToImageSource(q.Result);
            }
            else
            {
                Output.Log("failed to download img, source: " + uri.AbsoluteUri);
            }
        }, TaskScheduler.FromCurrentSynchronizationContext());
        
        return viewbox;
    }

    private static FrameworkElement ParseSpan(XmlElement node, ParseMeta meta)
    {
        var stack = new StackPanel(); stack.Orientation = Orientation.Horizontal;

        for (int i = 0; i < node.ChildNodes.Count; i++)
        {

            var child = node.ChildNodes[i];
            UIElement? ui = null;
            // Only text and element children are kept; other node types such as comments are
            // ignored.
            if (child.NodeType == XmlNodeType.Text) ui = ParseText(child, meta);
            if (child.NodeType == XmlNodeType.Element) ui = ParseNode(child as XmlElement, meta);
            if (ui != null) stack.Children.Add(ui);

        }

        return stack;
    }

    private static FrameworkElement ParseText(XmlNode node, ParseMeta meta)
    {
        var el = new TextBlock();
        el.Text = node.InnerText;
        return new Viewbox() { Child = el };
    }

    private static FrameworkElement ParseVr(XmlElement node, ParseMeta meta)
    {
        return new ToolbarSpacer();
    }

    private static FrameworkElement ParseCountdown(XmlElement node, ParseMeta meta)
    {
        var tb = new CountdownDisplay();
        var vb = new Viewbox() { Child = tb };

        long target;
        // The content is the target time; text that does not parse becomes 0, which shows zero
        // time left.
        if (!long.TryParse(node.InnerText, out target)) target = 0;

        tb.SetTime(target);

        return vb;
    }

    private static void ParseAttributes(FrameworkElement el, XmlElement node, ParseMeta meta)
    {
        if (node.HasAttribute("title"))
        {
            var tooltip = new ToolTip() { MaxWidth = 250 };
            tooltip.Content = new TextBlock() { TextWrapping = System.Windows.TextWrapping.Wrap, Text = node.GetAttribute("title") };
            el.ToolTip = tooltip;
        }

        if (node.HasAttribute("userevent"))
        {
            // A left button release forwards the event name with the app and instance.
            el.MouseLeftButtonUp += (s, e) =>
            {
                JsEventForwarder.UserEvent(meta.app, node.GetAttribute("userevent"), meta.linkedRs);
            };
        }
    }
}
