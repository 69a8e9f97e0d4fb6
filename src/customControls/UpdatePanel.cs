/*
 * Shows a scrollable list of changelog entries fetched over HTTP. The constructor builds a
 * three-column table, runs LoadUpdates on a background task and hands the result to SetContent on
 * the creating thread's synchronization context. SetContent turns each entry into label rows
 * through addLine. LoadUpdates downloads and deserializes the changelog, keeps entries tagged
 * "alt1" that are newer than the last update check, and returns null on a network or JSON failure,
 * which SetContent treats as nothing to show. SetContentTS lets other threads pass entries in by
 * queuing them onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using System.Threading;


namespace Velrorel.Alt1.customControls
{
	public class UpdatePanel : Panel
	{
		TableLayoutPanel table;
		private System.ComponentModel.IContainer components = null;

		public UpdatePanel()
		{
			this.AutoScroll = true;


			table = new TableLayoutPanel();
			// The two 20 px columns act as indent steps. addLine puts a label in the column equal
			// to its indent and spans it to the end, so indent 0 spans all three columns and
			// indent 2 only the percent column.
			table.ColumnCount = 3;
			table.RowCount = 0;
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

			table.MouseEnter += (s, e) => { this.Focus(); }; //fix scrolling with mouse wheel after this object was used in webview

			table.Focus(); //fix scrolling with mouse wheel after this object was used in webview

			table.AutoSize = true;

			// Capping the auto-sized table's width to the panel makes long labels wrap instead of
			// widening the table. A height of 0 leaves the height unbounded so vertical scrolling
			// works. It is applied once now and again on every resize.
			this.Resize += (s, e) => { table.MaximumSize = new Size(this.Width - 20 /* fake space for scrollbar  */, 0); };
			table.MaximumSize = new Size(this.Width - 20 /* fake space for scrollbar  */, 0);



			// The changelog is fetched off the UI thread and shown on it when it arrives.
			System.Threading.Tasks.Task.Run(() => LoadUpdates()).ContinueWith(t =>
			{
				// Suspending layout while many rows are added lets the table lay out once at the
				// end instead of after each label.
				table.SuspendLayout();
				SetContent(t.Result);
				table.ResumeLayout();
			}, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());

			this.Controls.Add(table);
		}

		void addLine(string text, int indent)
		{
			// RowCount is raised first so the new row's index is RowCount - 1. With ColumnCount 3
			// and indent 1, the label spans 2 columns.
			table.RowCount++;
			table.RowStyles.Add(new RowStyle(SizeType.AutoSize));

			Label l = new Label() { Text = text, AutoSize = true };
			table.Controls.Add(l, indent, table.RowCount - 1);
			table.SetColumnSpan(l, table.ColumnCount - indent);
		}

		public void SetContentTS(List<JsonUpdate> updates)
		{
			// BeginInvoke queues SetContent on the UI thread and returns without waiting for it to
			// run.
			if (this.InvokeRequired == true)
			{
				this.BeginInvoke((Action)(() =>
				{
					SetContent(updates);
				}));
			}
			else
			{
				SetContent(updates);
			}
		}

		void SetContent(List<JsonUpdate> updates)
		{
			if (updates == null)
				return;

			foreach (var up in updates)
			{
				// Each entry shows its title at indent 0, then its summary and section headings at
				// indent 1, and bullet items at indent 2. Null or empty parts are skipped.
				addLine(up.title, 0);
				if (up.summary != null && up.summary != "")
					addLine(up.summary, 1);
				if (up.features != null && up.features.Count != 0)
				{
					addLine("Features", 1);
					foreach (var l in up.features)
						addLine("\t• " + l.t, 2);
				}
				if (up.changes != null && up.changes.Count != 0)
				{
					addLine("Changes", 1);
					foreach (var l in up.changes)
						addLine("\t• " + l.t, 2);
				}
				if (up.patches != null && up.patches.Count != 0)
				{
					addLine("Patches", 1);
					foreach (var l in up.patches)
						addLine("\t• " + l.t, 2);
				}
				if (up.other != null && up.other.Count != 0)
				{
					addLine("Other", 1);
					foreach (var l in up.other)
						addLine("\t• " + l.t, 2);
				}

			}
		}

		public static void CheckForUpdates()
		{
			Thread t = new Thread(() => { LoadUpdates(); });
			t.IsBackground = true;
			t.Start();
		}

		static List<JsonUpdate> LoadUpdates()
		{
			string body;
			try
			{
				WebRequest req = WebRequest.Create(Constants.httpOrigin + Lib.PrependSlash(Constants.changesLoc));

				using (WebResponse resp = req.GetResponse())
				using (Stream respStream = resp.GetResponseStream())
				using (StreamReader reader = new StreamReader(respStream))
				{
					body = reader.ReadToEnd();
				}
			}
			catch (Exception)
			{
				Console.WriteLine("could not load changelog");
				return null;
			}
			
			List<JsonUpdate> updates;
			try {
				 updates = JsonConvert.DeserializeObject<List<JsonUpdate>>(body);
			} catch {
				Console.WriteLine("invalid json received from changelog");
				return null;
			}

			// Only entries whose time is strictly greater than Config.current.lastUpdateCheck and
			// whose tags contain "alt1" are kept.
			return updates.FindAll(q => q.time > Config.current.lastUpdateCheck && q.tags.Contains("alt1"));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ResumeLayout(false);
		}
	}

	public class JsonUpdate
	{
		public List<string> tags; //alt1
		public string title;
		public string version;
		public string summary;
		public long time;
		public string status;
		public List<JsonUpdateChange> features;
		public List<JsonUpdateChange> changes;
		public List<JsonUpdateChange> patches;
		public List<JsonUpdateChange> other;
	}
	public class JsonUpdateChange
	{
		public string t;
	}

}
