using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using static Velrorel.Alt1.Displays;

namespace Velrorel.Alt1.overlay
{
	public class AreaHighlightController
	{
		public AreaHighlight currentWindow;
		public bool invalidated = false;

		public RsInstance instance;

		public List<HighlightCommand> commands = new List<HighlightCommand>();
		public Dictionary<string, HighlightGroup> groups = new Dictionary<string, HighlightGroup>();

		public ReaderWriterLockSlim rwlock = new ReaderWriterLockSlim();

		public AreaHighlightController(RsInstance inst)
		{
			instance = inst;
		}

		public static Color NotBlack(Color col)
		{
			if (col == Color.Black)
				return Color.FromArgb(1, 1, 1);
			return col;
		}

		public void setGroupZIndex(string groupid, int zindex)
		{
			rwlock.EnterReadLock();
			try
			{
				foreach (var command in commands.Where(c => c.group == groupid))
				{
					if (command.zIndex != zindex)
					{
						command.zIndex = zindex;
						invalidated = true;
					}
				}
			}
			finally
			{
				rwlock.ExitReadLock();
			}
		}

		public void freezeGroup(string groupid)
		{
			rwlock.EnterReadLock();
			try
			{
				foreach (var cmd in commands.Where(c => c.group == groupid))
				{
					if (cmd.frozenState == CommandState.normal)
					{
						cmd.frozenState = CommandState.frozen;
					}
				}
			}
			finally
			{
				rwlock.ExitReadLock();
			}
		}

		public void continueGroup(string groupid)
		{
			rwlock.EnterUpgradeableReadLock();
			try
			{
				var deleted = new List<HighlightCommand>();


				foreach (var cmd in commands.Where(c => c.group == groupid))
				{
					if (cmd.frozenState == CommandState.frozenDeleted)
					{
						deleted.Add(cmd);
						continue;
					}

					//if its created or recreated we need to make sure its displayed
					if (cmd.frozenState == CommandState.frozenCreated)
					{
						invalidated = true;
					}

					cmd.frozenState = CommandState.normal;
				}

				if (deleted.Count != 0)
				{
					invalidated = true;
					rwlock.EnterWriteLock();
					try
					{
						foreach (var cmd in deleted)
							commands.Remove(cmd);
					}
					finally
					{
						rwlock.ExitWriteLock();
					}
				}
			}
			finally
			{
				rwlock.ExitUpgradeableReadLock();
			}
		}

		public void AddCommand(bool frozen, HighlightCommand command)
		{
			rwlock.EnterWriteLock();
			try
			{
				commands.Add(command);
				if (frozen)
				{
					command.frozenState = CommandState.frozenCreated;
				}
				else
				{
					invalidated = true;
				}
			}
			finally
			{
				rwlock.ExitWriteLock();
			}
		}

		public void RemoveCommand(HighlightCommand command)
		{
			rwlock.EnterUpgradeableReadLock();
			try
			{
				if (command.IsFrozen())
				{
					command.frozenState = CommandState.frozenDeleted;
				}
				else
				{
					rwlock.EnterWriteLock();
					try
					{
						commands.Remove(command);
						invalidated = true;
					}
					finally
					{
						rwlock.ExitWriteLock();
					}
				}
			}
			finally
			{
				rwlock.ExitUpgradeableReadLock();
			}
		}

		public void UpdateState()
		{
			if (currentWindow == null)
			{
				rwlock.EnterReadLock();
				try
				{
					if (commands.Count != 0)
					{
						Program.dispatcher.BeginInvoke((System.Action)ShowWindow);
					}
				}
				finally
				{
					rwlock.ExitReadLock();
				}
			}
			else
			{
				if (invalidated)
				{
					currentWindow.BeginInvoke((System.Action)currentWindow.Invalidate);
				}
			}
		}

		public void ShowWindow()
		{
			if (currentWindow != null)
			{
				return;
			}

			currentWindow = new AreaHighlight(this);
			currentWindow.FormClosing += CurrentWindow_FormClosing;

			return;
		}

		private void CurrentWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			currentWindow = null;
		}
	}
}
