/*
 * Reports an exception by writing its formatted text to crash.txt, posting it as the body form
 * field to the bug endpoint, and optionally showing an error dialog with the server's reply.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace Velrorel.Alt1.util
{
	class ErrorReport
	{

		public static void SendError(Exception ex, bool showmessage = false, bool shutdown = false)
		{

			var errorstring = ErrorWindow.ErrorString(ex);

			// Write failures are ignored so the upload and dialog still happen.
			try
			{
				File.WriteAllText(Program.filePath + "crash.txt", errorstring);
			}
			catch
			{

			}

			// Kept when the upload throws, so the console line and the dialog still show a reply.
			String response = "<Upload failed>";

			using (var wb = new WebClient())
			{
				var data = new NameValueCollection();
				data["body"] = errorstring;

				try
				{
					var responsebytes = wb.UploadValues(Constants.httpOrigin + "/submitbug.php", data);
					response = System.Text.Encoding.Default.GetString(responsebytes);
				}
				catch
				{

				}
				Console.WriteLine("error upload response: " + response);
			}

			if (showmessage)
			{
				var errorwindow = ErrorWindow.Create(ex, response, shutdown);

				errorwindow.ShowDialog();

			}

		}

	}
}
