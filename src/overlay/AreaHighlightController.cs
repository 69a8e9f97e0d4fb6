/*
 * Holds the list of highlight commands for one game instance and tells the WinForms overlay window
 * when it must appear or repaint. Callers add and remove commands and freeze or continue whole
 * groups. Freezing holds back both new commands and removals, so all of a group's changes show
 * together when the group is continued. Every change that alters what is visible sets invalidated.
 * UpdateState turns that flag into a repaint request, or opens the window when none exists and
 * commands are waiting. The window reads and prunes the same list under rwlock, so all access to
 * commands goes through that lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Drawing;

namespace Velrorel.Alt1.overlay
{
    public class AreaHighlightController
    {
        /// <summary>
        /// Set by ShowWindow and cleared when the form closes, so the next UpdateState with pending
        /// commands opens a fresh window.
        /// </summary>
        public AreaHighlight currentWindow = null;

        /// <summary>
        /// Dirty flag shared with the window: raised by any visible change here or by expiry in the
        /// window, and cleared at the start of each paint.
        /// </summary>
        public bool invalidated = false;

        public List<HighlightCommand> commands = new List<HighlightCommand>();
        public Dictionary<string, HighlightGroup> groups = new Dictionary<string, HighlightGroup>();

        public ReaderWriterLockSlim rwlock = new ReaderWriterLockSlim();

        public RsInstance instance;

        public AreaHighlightController(RsInstance inst)
        {
            this.instance = inst;
        }

        /// <summary>
        /// Maps pure black to a near-black, because the overlay form uses black as its transparency
        /// key and black pixels would otherwise vanish.
        /// </summary>
        public static Color NotBlack(Color col)
        {
            if (col == Color.Black) return Color.FromArgb(1, 1, 1);
            return col;
        }

        /// <summary>
        /// Raises invalidated only when some command's zIndex actually changed, so repeating the
        /// same value does not cause a repaint.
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
        /// Only normal commands become frozen; commands created while frozen keep frozenCreated, so
        /// they stay hidden until continueGroup.
        /// </summary>
        public void freezeGroup(string groupid)
        {
            rwlock.EnterReadLock();
            try
            {
                foreach (var c in commands.Where(c => c.group == groupid))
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
        /// The upgradeable read lock lets the scan run beside plain readers while keeping the right
        /// to take the write lock for the removals; only one thread may hold it at a time.
        /// </summary>
        public void continueGroup(string groupid)
        {
            rwlock.EnterUpgradeableReadLock();
            try
            {
                // Removals are collected first because the list cannot be modified while the Where
                // enumeration is running over it.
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
                        // Both frozen and frozenCreated return to normal here, so later removals
                        // of these commands happen at once again.
                        c.frozenState = CommandState.normal;
                    }
                }
                if (delete.Count > 0)
                {
                    invalidated = true; //something just disappeared
                    rwlock.EnterWriteLock();
                    try
                    {
                        foreach (var c in delete)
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
        /// A frozen add is stored as frozenCreated and does not raise invalidated, so paints skip
        /// it until its group is continued.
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
        /// <summary>
        /// A frozen command is only marked frozenDeleted and is still drawn; continueGroup removes
        /// it later, or the window drops it once its time plus ten seconds has passed.
        /// </summary>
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



        /// <summary>
        /// Never touches the window directly: opening goes to Program.dispatcher and repainting
        /// goes to the form's own thread, both through BeginInvoke.
        /// </summary>
        public void UpdateState()
        {
            // One read of the window, which its own thread clears when it closes.
            var window = currentWindow;
            if (window == null)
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
            }
            else
            {
                if (invalidated)
                {
                    window.BeginInvoke(new Action(window.Invalidate));
                }
            }
        }

        /// <summary>
        /// The null check makes a second queued ShowWindow do nothing when UpdateState posted it
        /// twice before the first one ran.
        /// </summary>
        public void ShowWindow()
        {
            if (currentWindow != null) return;
            currentWindow = new AreaHighlight(this);
            currentWindow.FormClosing += CurrentWindow_FormClosing;
        }

        private void CurrentWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            currentWindow = null;
        }
    }
}
