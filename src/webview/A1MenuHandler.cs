/*
 * Builds the embedded browser's right-click menu and handles the custom entries it adds.
 * OnBeforeContextMenu clears the default menu and picks one layout: selected text outside an
 * editable field, an editable field, a link, or page navigation. OnContextMenuCommand handles only
 * the four custom command ids and returns false for the rest, so built-in ids such as Copy or Back
 * keep their default action. CheckTextUri is used by both methods, so text is offered and opened
 * as a link only when it is a well-formed absolute http or https address.
 */
using CefSharp;
using System;
using System.Web;
using System.Windows.Forms;

namespace Velrorel.Alt1.webview
{
	class A1MenuHandler : IContextMenuHandler
	{
		/// <summary>
		/// OnContextMenuCommand switches on these ids, so they must stay distinct from the built-in
		/// CefMenuCommand values used here.
		/// </summary>
		const CefMenuCommand commandSearchGoogle = (CefMenuCommand)26500;
		const CefMenuCommand commandOpenLink = (CefMenuCommand)26501;
		const CefMenuCommand commandCopyLink = (CefMenuCommand)26502;
		const CefMenuCommand commandDevtools = (CefMenuCommand)26503;

		Uri CheckTextUri(string text)
		{
			Uri result;
			if (!Uri.TryCreate(text, UriKind.Absolute, out result))
			{
				return null;
			}

			if (!(result.Scheme == Uri.UriSchemeHttp || result.Scheme == Uri.UriSchemeHttps))
			{
				return null;
			}

			if (!result.IsWellFormedOriginalString())
			{
				return null;
			}

			return result;
		}

		void IContextMenuHandler.OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
		{
			model.Clear();

			var linkurl = parameters.LinkUrl;

			// Selected text outside an editable field takes priority over any link under the
			// cursor, because this branch is checked first.
			if (!parameters.IsEditable && parameters.SelectionText != "")
			{
				model.AddItem(CefMenuCommand.Copy, "Copy");

				var searchmsg = "Search google for '" + Lib.TrimString(parameters.SelectionText, 30) + "'";
				model.AddItem(commandSearchGoogle, searchmsg);

				var urlCheck = CheckTextUri(parameters.SelectionText);
				if (urlCheck != null)
				{
					var urltext = "Open link in browser '" + Lib.TrimString(urlCheck.Host + (urlCheck.PathAndQuery == "/" ? "" : urlCheck.PathAndQuery), 20) + "'";
					model.AddItem(commandOpenLink, urltext);
				}
			}
			else if (parameters.IsEditable)
			{
				if (parameters.DictionarySuggestions.Count != 0)
				{
					var max = 5;
					// At most five suggestions are listed, each on consecutive spell-check ids, so
					// the third uses SpellCheckSuggestion0 + 2.
					for (int i = 0; i < parameters.DictionarySuggestions.Count && i < max; i++)
					{
						string suggestion = parameters.DictionarySuggestions[i];
						model.AddItem(CefMenuCommand.SpellCheckSuggestion0 + i, suggestion);
					}
					model.AddSeparator();
					model.AddItem(CefMenuCommand.AddToDictionary, "Add '" + parameters.MisspelledWord + "' to dictionary");
					model.AddSeparator();
				}
				model.AddItem(CefMenuCommand.Cut, "Cut");
				model.AddItem(CefMenuCommand.Copy, "Copy");
				model.AddItem(CefMenuCommand.Paste, "Paste");
			}
			else if (linkurl != "")
			{
				model.AddItem(commandOpenLink, "Open link in default browser");
				model.AddItem(commandCopyLink, "Copy link address");
			}
			else
			{
				model.AddItem(CefMenuCommand.Back, "Back");
				model.AddItem(CefMenuCommand.Forward, "Forward");
				// Back and Forward are always present but disabled when the history has nowhere to
				// go.
				model.SetEnabled(CefMenuCommand.Back, browser.CanGoBack);
				model.SetEnabled(CefMenuCommand.Forward, browser.CanGoForward);

				// Only one of Stop or Reload is shown, chosen by the current load state.
				if (browser.IsLoading)
				{
					model.AddItem(CefMenuCommand.Stop, "Stop");
				}
				else
				{
					model.AddItem(CefMenuCommand.Reload, "Reload");
				}

				model.AddSeparator();
				model.AddItem(commandDevtools, "Inspect element");
			}
		}

		bool IContextMenuHandler.OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
		{
			switch (commandId)
			{
				case commandSearchGoogle:
					Lib.OpenBrowser("https://www.google.com/search?q=" + HttpUtility.UrlEncode(parameters.SelectionText));
					return true;
				case commandOpenLink:
					// Open link is offered for both a link and a selected URL, so the selection is
					// used when there is no link URL, and it is validated again before opening.
					var urlCheck = CheckTextUri(string.IsNullOrEmpty(parameters.LinkUrl) ? parameters.SelectionText : parameters.LinkUrl);
					if (urlCheck != null)
					{
						Lib.OpenBrowser(urlCheck.AbsoluteUri);
					}
					return true;
				case commandDevtools:
					browser.ShowDevTools(null, parameters.XCoord, parameters.YCoord);
					return true;
				case commandCopyLink:
					if (parameters.LinkUrl != "")
					{
						Clipboard.SetText(parameters.LinkUrl);
					}
					return true;
			}
			// Ids not handled here return false so the browser runs its default action for them.
			return false;
		}

		void IContextMenuHandler.OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
		{
		}

		/// <summary>
		/// False lets the browser show the menu built above itself.
		/// </summary>
		bool IContextMenuHandler.RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
		{
			return false;
		}
	}
}
