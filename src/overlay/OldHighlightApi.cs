/*
 * Exposes flat draw calls over the controller. Each draw method builds one command and passes its
 * colour through NotBlack. It sets an expiry of Lib.Time() plus itime, a group and a z-index, then
 * hands the command to AddCommand with the frozen flag and calls UpdateState. clearGroup removes
 * every command whose group matches in a copy of the controller's command list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Velrorel.Alt1.overlay
{
    /// <summary>
    /// Old highlight api, kept to have certain scripts keep working
    /// </summary>
    public class OldHighlightApi
    {
        public AreaHighlightController controller;
        public OldHighlightApi(AreaHighlightController controller)
        {
            this.controller = controller;
        }

        public void clearGroup(string groupid)
        {
            // The scan runs over a copy taken under the read lock, as the window's paint and timer
            // change the list under the write lock. RemoveCommand takes that lock for each match.
            List<HighlightCommand> commands;
            controller.rwlock.EnterReadLock();
            try { commands = controller.commands.ToList(); }
            finally { controller.rwlock.ExitReadLock(); }
            for (int i = commands.Count - 1; i >= 0; i--)
            {
                var c = commands[i];
                if (c.group == groupid)
                {
                    controller.RemoveCommand(c);
                }
            }

            // UpdateState runs once, after all matches are gone.
            controller.UpdateState();
        }

        public void DrawRectangle(Rectangle irect, Color icolor, int width = 2, int itime = 3000, string groupname = "", bool frozen = false, int zindex = 0)
        {
            // time holds an absolute expiry, so if Lib.Time() is 1000 and itime is 3000 the
            // command's time is 4000.
            var c = new HighlightRect(irect, width)
            {
                color = AreaHighlightController.NotBlack(icolor),
                time = Lib.Time() + itime,
                group = groupname,
                zIndex = zindex,
            };

            controller.AddCommand(frozen, c);
            controller.UpdateState();
        }

        public void DrawText(Point ipos, string itext, Color icolor, int isize = 12, int itime = 3000, string groupname = "", bool centered = false, FontFamily fontfamily = null, bool shadow = true, bool frozen = false, int zindex = 0)
        {
            var c = new HighlightText(itext, isize, ipos, fontfamily, centered)
            {
                color = AreaHighlightController.NotBlack(icolor),
                time = Lib.Time() + itime,
                shadow = shadow,
                group = groupname,
                zIndex = zindex,
            };

            controller.AddCommand(frozen, c);
            controller.UpdateState();
        }

        public void DrawLine(Point ipos1, Point ipos2, Color icolor, int iwidth = 2, int itime = 3000, string groupname = "", bool frozen = false, int zindex = 0)
        {
            var c = new HighlightLine(ipos1, ipos2, iwidth)
            {
                color = AreaHighlightController.NotBlack(icolor),
                time = Lib.Time() + itime,
                group = groupname,
                zIndex = zindex,
            };

            controller.AddCommand(frozen, c);
            controller.UpdateState();
        }

        public void DrawImage(Rectangle rect, Image img, int itime = 3000, string groupname = "", bool frozen = false, int zindex = 0)
        {
            // Images take no colour, so NotBlack is not applied here.
            var c = new HighlightImage(rect, img)
            {
                time = Lib.Time() + itime,
                group = groupname,
                zIndex = zindex,
            };

            controller.AddCommand(frozen, c);
            controller.UpdateState();
        }

        public void DrawNamedRect(Rectangle irect, string itext, Color icolor, int itime = 3000, int width = 2, string groupname = "", bool frozen = false, int zindex = 0)
        {
            var c = new HighlightRect(irect, width)
            {
                color = AreaHighlightController.NotBlack(icolor),
                time = Lib.Time() + itime,
                group = groupname,
                zIndex = zindex,
            };

            // The label is drawn at size 10, uncentred, at the rectangle's top-left corner. It
            // shares the rectangle's colour, expiry, group and z-index, so clearGroup removes the
            // two together.
            var t = new HighlightText(itext, 10, irect.Location)
            {
                color = AreaHighlightController.NotBlack(icolor),
                time = Lib.Time() + itime,
                group = groupname,
                zIndex = zindex,
            };

            // Both commands are added before a single UpdateState call.
            controller.AddCommand(frozen, c);
            controller.AddCommand(frozen, t);
            controller.UpdateState();
        }
    }
}
