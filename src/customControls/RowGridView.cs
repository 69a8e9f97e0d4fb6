/*
 * A DataGridView whose rows can be reordered by dragging with the left button. MouseDown records
 * the row under the pointer and the press point. MouseMove turns the press into a drag once the
 * pointer moves more than 20 px on either axis, and keeps tracking it so OnPaint can draw a dashed
 * drop line. MouseUp moves the row to the row under the pointer, selects it alone and raises
 * rowOrderChanged with the old and new index. Added rows are turned off and selection is single
 * full-row, so every row index is a data row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Velrorel.Alt1.customControls
{
    //Datagrid that allows to sort rows with drag and drop
    class RowGridView : DataGridView
    {
        /// <summary>
        /// Drag state shared by the three mouse handlers and OnPaint.
        /// </summary>
        public bool dragging = false;
        public int draggingrow = 0;

        /// <summary>
        /// Point.Empty stands for "no pending press".
        /// </summary>
        public Point mouseDownPos = Point.Empty;
        public Point draggingMousePos = Point.Empty;

        /// <summary>
        /// Arguments are the old and new index, raised after the grid rows have already moved.
        /// </summary>
        public event Action<int, int> rowOrderChanged;

        public RowGridView() : base()
        {
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AllowUserToAddRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;

            this.MouseDown += RowGridView_MouseDown;
            this.MouseUp += RowGridView_MouseUp;
            this.MouseMove += RowGridView_MouseMove;
            this.DoubleBuffered = true;
        }

        private void RowGridView_MouseUp(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                dragging = false;
                var target = HitTest(e.X, e.Y).RowIndex;
                // Dropping outside the rows, or back on the same row, cancels without raising the
                // event.
                if (target == -1 || target == draggingrow) return;
                var row = Rows[draggingrow];
                // Remove then insert at target: rows A,B,C,D with 0 dragged to 2 give B,C,A,D; 3
                // dragged to 1 gives A,D,B,C.
                Rows.RemoveAt(draggingrow);
                Rows.Insert(target, row);
                // Resets the selection so only the moved row is selected.
                for (int i = 0; i < Rows.Count; i++)
                {
                    this.SetSelectedRowCore(i, i == target);
                }
                if (this.rowOrderChanged != null) rowOrderChanged(draggingrow, target);

            }
        }

        private void RowGridView_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                draggingMousePos = new Point(e.X, e.Y);
                this.Invalidate();
            }
            if (e.Button.HasFlag(MouseButtons.Left))
            {
                if (!dragging && this.mouseDownPos != Point.Empty)
                {
                    // The 20 px threshold keeps ordinary clicks from starting a drag.
                    if (Math.Abs(mouseDownPos.X - e.X) > 20 || Math.Abs(mouseDownPos.Y - e.Y) > 20)
                    {
                        dragging = true;
                    }
                }

            }
            else
            {
                // Releasing the button clears the press, so later moves cannot start a drag
                // without a new press.
                this.mouseDownPos = Point.Empty;
            }
        }

        private void RowGridView_MouseDown(object sender, MouseEventArgs e)
        {
            var hit = HitTest(e.X, e.Y).RowIndex;
            if (hit != -1)
            {
                draggingrow = hit;
                mouseDownPos = new Point(e.X, e.Y);
            }
            else
            {
                mouseDownPos = Point.Empty;
            }

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (dragging)
            {
                if (draggingMousePos != Point.Empty)
                {
                    var hit = HitTest(draggingMousePos.X, draggingMousePos.Y);
                    // The line goes at the top of a row above the dragged one and at the bottom of
                    // a row below it, matching where remove-then-insert will put the row.
                    if (hit.RowIndex != draggingrow)
                    {
                        var y = hit.RowY;
                        if (hit.RowIndex > draggingrow)
                        {
                            y += Rows[hit.RowIndex].Height;
                        }
                        var p = new Pen(Color.Navy, 2);
                        p.DashPattern = new float[] { 1, 1 };
                        // The line spans only the clip rectangle's width.
                        e.Graphics.DrawLine(p, e.ClipRectangle.Left, y, e.ClipRectangle.Right, y);
                        p.Dispose();
                    }
                }
            }
        }
    }
}
