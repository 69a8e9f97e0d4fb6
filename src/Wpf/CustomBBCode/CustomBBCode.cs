/*
 * Turns tagged text into a horizontal StackPanel of WPF elements. CreateFromCode scans with one
 * regex for bracket escapes, opening tags, closing tags and the end of the string. It buffers
 * plain text and flushes it as a text node before any tag and at the end. A stack of elements
 * tracks nesting, with the root panel at the bottom. Content tags take raw text up to their
 * closing tag, self-closing tags are added at once, and malformed input throws CBBException.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows;
using Velrorel.Alt1.Wpf;

namespace Velrorel.Alt1.Wpf.CustomBBCode
{
	class Builder
	{
		public static UIElement CreateFromCode(string code, Uri uribase)
		{
			var el = new CBBStackPanel();
			var stack = new Stack<ICBBElement>();
			stack.Push(el);
			// The final \z alternative always matches at the end of the string, so the loop sees
			// one last zero-length match that flushes any pending text.
			var patt = new Regex(@"\[\[|\]\]|\[(?<tag>\w+)(=(?<tagarg>\w+))?\]|\[/(?<closingtag>\w+)\]|\z");

			var match= patt.Match(code,0);
			int coffset = 0;
			string txtbuild = "";
			while (match.Success)
			{
				// Text between the previous match and this one is buffered, and "[[" or "]]" then
				// adds a literal bracket; "a[[b" buffers "a[", then "b" at the end.
				txtbuild += code.Substring(coffset, match.Index - coffset);
				coffset = match.Index + match.Length;
				if (match.Value == "[[") { txtbuild += "["; }
				if (match.Value == "]]") { txtbuild += "]"; }
				var tag = match.Groups["tag"].Value;
				var ctag= match.Groups["closingtag"].Value;

				// Text is flushed only at a tag or at the end, so escapes merge with the text
				// around them into one node.
				if (tag != "" || ctag != "" || match.Index == code.Length)
				{
					if (txtbuild != "")//dump text first
					{
						var txt = new CBBTextNode();
						txt.SetContent(txtbuild);
						(stack.Peek() as ICBBContainer).AddChild(txt.GetEl());
						txtbuild = "";
					}
				}

				if (tag != "")//open?
				{
					if (tag == "img")
					{
						stack.Push( new CBBImage(uribase));
					}else if(tag== "countdown")
					{
						stack.Push(new CBBCountdown());
					}
					else if (tag=="vr")
					{
						stack.Push(new CBBVr());
					}
					else
					{
						throw new CBBException("Node type "+tag+" not recognised.");
					}

					// img and countdown take everything up to the matching [/tag] as raw content,
					// so tags inside it are not parsed. "[img]x.png[/img]" sets the content
					// "x.png" and scanning resumes after the closing tag.
					if (stack.Peek() is ICBBEndNode)//eat text until closing tag.
					{
						var tagpatt = new Regex(@"\[/" + tag + @"\]");
						var endmatch = tagpatt.Match(code, coffset);
						if (!endmatch.Success)
						{
							throw new CBBException("Could not find closing tag of "+tag);
						}
						(stack.Peek() as ICBBEndNode).SetContent(code.Substring(coffset, endmatch.Index - coffset));
						coffset = endmatch.Index + endmatch.Length;
						var child = stack.Pop();

						(stack.Peek() as ICBBContainer).AddChild(child.GetEl());
					}

					// [vr] has no content or closing tag and goes straight into its parent.
					if (stack.Peek() is ICBBSelfClosing)
					{
						var child = stack.Pop();
						(stack.Peek() as ICBBContainer).AddChild(child.GetEl());
					}
				}
				if (ctag != "")//close?
				{
					// Pops the innermost open element, whose tag must equal the closing tag; the
					// root reports "span".
					var child = stack.Pop();
					if (child.GetTag() != ctag)
					{
						throw new CBBException("End tag " + ctag + " does not match expected end tag " + child.GetTag() + ".");
					}
					
					if(stack.Count==0)
					{
						throw new CBBException("Unmatched end tag "+ctag);
					}
					(stack.Peek() as ICBBContainer).AddChild(child.GetEl());
				}

				// Stops after the end-of-string match, because matching again at code.Length would
				// return the same zero-length match.
				if(match.Index== code.Length) { break; }
				match = patt.Match(code, coffset);
			}
			return el.GetEl() ;
		}
	}

	/// <summary>
	/// Holds the top-level children in a horizontal StackPanel; its tag is used only when a closing
	/// tag is checked.
	/// </summary>
	class CBBStackPanel : ICBBElement, ICBBContainer //Not a real tag, just a convenient root.
	{
		StackPanel el;

		public CBBStackPanel()
		{
			el = new StackPanel();
			el.Orientation = Orientation.Horizontal;
		}

		public void AddChild(UIElement child)
		{
			el.Children.Add(child);
		}

		public UIElement GetEl()
		{
			return el;
		}

		public string GetTag()
		{
			return "span";
		}
	}

	class CBBImage : ICBBElement, ICBBEndNode //Special case tag
	{
		Image el;
		Uri uribase;
		public CBBImage(Uri uribase)
		{
			// Images, countdowns and text are all 30 high so that mixed items line up in the row.
			el = new Image() { Height=30};
			this.uribase = uribase;
		}

		public void SetContent(string str)
		{
			// Relative paths are resolved against uribase, and text that gives no absolute URI
			// leaves the image empty. The continuation runs on the synchronization context current
			// when SetContent ran; it sets Source from the converted bitmap, or logs to the
			// console when the result is null.
			if(Uri.TryCreate(uribase,str,out Uri uri) && uri.IsAbsoluteUri)
			{
				Lib.DownloadImgAsync(uri.AbsoluteUri).ContinueWith(q => {
					if(q.IsCompleted && q.Result!=null)
					{
						el.Source = Lib.BitmapToImageSource(q.Result);
					}else
					{
						Console.WriteLine("failed to download img, source: " + uri.AbsoluteUri);
					}
				}, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
			}
		}

		public UIElement GetEl()
		{
			return el;
		}

		public string GetTag()
		{
			return "img";
		}
	}

	class CBBVr : ICBBElement, ICBBSelfClosing//Just a vertical bar
	{
		ToolbarSpacer el;
		public CBBVr()
		{
			el = new ToolbarSpacer();
		}

		public UIElement GetEl()
		{
			return el;
		}

		public string GetTag()
		{
			return "vr";
		}
	}

	class CBBCountdown : ICBBElement, ICBBEndNode//Special case tag
	{
		CountdownDisplay el;
		Viewbox viewbox;
		public long targettime;
		public CBBCountdown()
		{
			viewbox = new Viewbox() { Height = 30 };
			el = new CountdownDisplay();
			
			viewbox.Child = el;
		}

		public void SetContent(string str)
		{
			// Content that is not a number sets a target of 0.
			if(!long.TryParse(str,out targettime))
			{
				targettime = 0;
			}
			el.SetTime(targettime);
		}

		public string GetTag()
		{
			return "countdown";
		}

		public UIElement GetEl()
		{
			return viewbox;
		}
	}
	
	class CBBTextNode :  ICBBElement, ICBBEndNode//Special case tag
	{
		Viewbox viewbox;
		TextBlock textblock;
		public CBBTextNode()
		{
			// The Viewbox scales the text to 30 pixels tall whatever its font size.
			viewbox = new Viewbox() { Height = 30 };
			textblock = new TextBlock() { };
			viewbox.Child = textblock;
		}

		public virtual void SetContent(string str)
		{
			textblock.Text = str;
		}

		public string GetTag()
		{
			return "text";
		}

		public UIElement GetEl()
		{
			return viewbox;
		}
	}

	/// <summary>
	/// Thrown for unknown tags and for missing or mismatched closing tags; the message names the
	/// tag.
	/// </summary>
	class CBBException : System.Exception
	{
		public CBBException(string message) : base(message) { }
	}
}
