/*
 * Keeps the same command bookkeeping as the WinForms controller, but drives the WPF overlay
 * window. Commands are added, removed, frozen and continued under rwlock, and every visible change
 * raises invalidated. UpdateState posts ShowWindow to Program.dispatcher when there is no window
 * and commands are waiting. When a window exists and invalidated is set, it posts PaintElements to
 * the window's own Dispatcher. Freezing a group holds back new commands and removals until
 * continueGroup applies them together. The window prunes and reads the same list, so the lock
 * covers all access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Drawing;

namespace Velrorel.Alt1.overlay
{
    public class AreaHighlightControllerWpf
    {
        /// <summary>
        /// Cleared from the window's Closing event, so UpdateState opens a new window the next time
        /// commands exist.
        /// </summary>
        public AreaHighlightWpf currentWindow = null;

        /// <summary>
        /// Raised here on visible changes and by expiry in the window; PaintElements clears it
        /// before drawing.
        /// </summary>
        public bool invalidated = false;

        public List<HighlightCommand> commands = new List<HighlightCommand>();
        public Dictionary<string, HighlightGroup> groups = new Dictionary<string, HighlightGroup>();

        public ReaderWriterLockSlim rwlock = new ReaderWriterLockSlim();

        public RsInstance instance;

        public AreaHighlightControllerWpf(RsInstance inst)
        {
            this.instance = inst;
        }


        /// <summary>
        /// Swaps pure black for RGB(1,1,1) and passes every other colour through unchanged.
        /// </summary>
        public static Color NotBlack(Color col)
        {
            if (col == Color.Black) return Color.FromArgb(1, 1, 1);
            return col;
        }

        /// <summary>
        /// Raises invalidated only when some command in the group really gets a new zIndex.
        /// </summary>
        public void setGroupZIndex(string groupid, int zindex)
        {
            rwlock.EnterReadLock();
            try
            {
                foreach (var c in commands.Where(c => c.group == groupid))
                {
                    if (c.zIndex != zindex) { c.zIndex = zindex; invalidated = true; }
                }
            }
            finally
            {
                rwlock.ExitReadLock();
            }
        }

        /// <summary>
        /// Marks only normal commands as frozen, leaving the frozenCreated and frozenDeleted
        /// markers as they are.
        /// </summary>
        public void freezeGroup(string groupid)
        {
            rwlock.EnterReadLock();
            try
            {
                foreach(var c in commands.Where(c => c.group == groupid))
                {
                    if (c.frozenState == CommandState.normal) c.frozenState = CommandState.frozen;
                }
            }
            finally
            {
                rwlock.ExitReadLock();
            }
        }

        /// <summary>
        /// Commands marked frozenDeleted are removed now; all others return to normal, and any
        /// frozenCreated one raises invalidated because it becomes visible on the next paint.
        /// </summary>
        public void continueGroup(string groupid)
        {
            rwlock.EnterUpgradeableReadLock();
            try
            {
                // Collected apart from the enumeration because removing entries during Where would
                // break the iteration.
                var delete = new List<HighlightCommand>();
                foreach (var c in commands.Where(c => c.group == groupid))
                {
                    if (c.frozenState == CommandState.frozenDeleted) //repurpose frozenstate field as deleted marker for frozen commands, actual delete now
                    {
                        delete.Add(c);
                    }
                    else
                    {
                        if (c.frozenState == CommandState.frozenCreated)
                        { //something just became visible
                            invalidated = true;
                        }
                        c.frozenState = CommandState.normal;                    
                    }
                }
                if(delete.Count > 0)
                {
                    invalidated = true; //something just disappeared
                    // Upgrading is allowed because this thread holds the upgradeable read lock; a
                    // plain read lock could not be upgraded.
                    rwlock.EnterWriteLock();
                    try
                    {
                        foreach(var c in delete)
                        {
                            commands.Remove(c);
                        }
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

        /// <summary>
        /// The command is always stored; frozen only decides whether it starts hidden as
        /// frozenCreated or triggers a repaint.
        /// </summary>
        public void AddCommand(bool frozen, HighlightCommand command)
        {
            rwlock.EnterWriteLock();
            try
            {
                commands.Add(command);
                if (frozen)
                {
                    command.frozenState = CommandState.frozenCreated;
                } else
                {
                    invalidated = true;
                }             
            } finally
            {
                rwlock.ExitWriteLock();
            }
        }
        /// <summary>
        /// Removing a frozen command is deferred by marking it, and it keeps being drawn until
        /// continueGroup or expiry.
        /// </summary>
        public void RemoveCommand(HighlightCommand command)
        {
            rwlock.EnterUpgradeableReadLock();
            try
            {
                if(command.IsFrozen())
                {
                    command.frozenState = CommandState.frozenDeleted;
                } else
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



        /// <summary>
        /// PaintElements clears invalidated on the window's thread, so several posts before it runs
        /// lead to repeated paints of the same state.
        /// </summary>
        public void UpdateState()
        {
            // One read of the window, which its own thread clears when it closes.
            var window = currentWindow;
            if(window == null)
            {
                rwlock.EnterReadLock();
                try
                {
                    if (commands.Count > 0)
                    {
                        Program.dispatcher.BeginInvoke(new Action(ShowWindow));
                    }
                }
                finally
                {
                    rwlock.ExitReadLock();
                }
            } else
            {
                if(invalidated)
                {
                    window.Dispatcher.BeginInvoke(new Action(window.PaintElements));
                }
            }
        }

        /// <summary>
        /// Stops a second window from being created when ShowWindow was posted more than once.
        /// </summary>
        public void ShowWindow()
        {
            if (currentWindow != null) return;
            currentWindow = new AreaHighlightWpf(this);
            currentWindow.Closing += CurrentWindow_Closing;
        }

        private void CurrentWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            currentWindow = null;
        }
    }
}
