/*
 * Defines the quick-menu panel, which carries a bookmark folder and its owning form, and an
 * editable grid mirroring a list of activator strings. The grid rebuilds its rows from the list
 * whenever the list is assigned or an entry is removed. User edits go back into the list: an empty
 * value on a committed row deletes it, text in the trailing new row appends, and text in an
 * existing row replaces that entry. The Remove button column deletes by row index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Velrorel.Alt1.mainWindows;

namespace Velrorel.Alt1.customControls
{
    public class QuickMenuPanel : BorderedPanel
    {


        public BookmarkFolder folder;
        public Form parentwnd;

    }

    class ActivatorList : DataGridView
    {
        private List<String> _activators;
        /// <summary>
        /// Assigning a list redraws the rows at once; after that the same list object is edited in
        /// place.
        /// </summary>
        public List<String> activators { get { return _activators; } set { _activators = value; DrawActivators(); } }
        public DataGridViewTextBoxColumn nameColumn;
        public DataGridViewButtonColumn removeColumn;

        public ActivatorList()
        {
            nameColumn = new DataGridViewTextBoxColumn();
            removeColumn = new DataGridViewButtonColumn();
            this.AllowUserToResizeColumns = false;
            this.AllowUserToResizeRows = false;
            this.BackgroundColor = System.Drawing.SystemColors.Window;
            this.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ColumnHeadersVisible = false;
            this.Columns.AddRange(new DataGridViewColumn[] { nameColumn, removeColumn });
            this.Location = new System.Drawing.Point(12, 243);
            this.Name = "activatorTable";
            this.RowHeadersVisible = false;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.nameColumn.HeaderText = "Activator";
            this.nameColumn.Name = "nameColumn";
            this.removeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.removeColumn.HeaderText = "Remove";
            this.removeColumn.Name = "removeColumn";
            this.removeColumn.Text = "Remove";
            this.removeColumn.UseColumnTextForButtonValue = true;
            this.removeColumn.Width = 70;
            this.CellClick += new DataGridViewCellEventHandler(activatorTable_CellClick);
            this.CellValueChanged += new DataGridViewCellEventHandler(activatorTable_CellValueChanged);
            this.RowsAdded += new DataGridViewRowsAddedEventHandler(activatorTable_RowsAdded);
            this.RowsRemoved += activatorTable_RowsRemoved;
        }

        void activatorTable_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            removeRow(e.RowIndex);
        }

        void activatorTable_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            Rows[e.RowIndex].Cells[1].Tag = "Remove";
        }

        void activatorTable_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report -1 and are ignored. The last grid row is the new-row
            // placeholder, so its index equals activators.Count. With three activators, typing in
            // row 3 appends a fourth.
            if (e.RowIndex == -1 || e.ColumnIndex == -1) return;
            String cellValue = (String)this.Rows[e.RowIndex].Cells[0].Value;
            if (cellValue == "" || cellValue == null)
            {
                // Clearing a committed row removes it; clearing the placeholder does nothing.
                if (!this.Rows[e.RowIndex].IsNewRow)
                {
                    removeRow(e.RowIndex);
                }
            }
            else
            {
                if (e.RowIndex >= activators.Count)
                {
                    activators.Add(cellValue);
                }
                else
                {
                    activators[e.RowIndex] = cellValue;
                }
            }
        }

        void activatorTable_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Remove clicks are recognized by column name, not by index.
            if (this.Columns[e.ColumnIndex].Name == "removeColumn")
            {
                removeRow(e.RowIndex);
            }
        }

        public void removeRow(int index)
        {
            if (index == -1) return;
            // The last row is the placeholder with no activator behind it, so indexes from
            // Rows.Count - 1 upward are rejected.
            if (index >= this.Rows.Count - 1) return;
            activators.RemoveAt(index);
            DrawActivators();
        }

        public void DrawActivators()
        {
            if (activators == null) return;
            // Rows are rebuilt from scratch, and each is tagged with its activator string.
            this.Rows.Clear();
            foreach (String activator in activators)
            {
                DataGridViewRow rw = new DataGridViewRow();
                rw.CreateCells(this, new object[] { activator, "Remove" });
                rw.Tag = activator;
                this.Rows.Add(rw);
            }
        }

    }

}
