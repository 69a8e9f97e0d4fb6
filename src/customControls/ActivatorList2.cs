/*
 * Shows a list of AppActivator entries as a two-column grid, with a phrase cell and a button cell,
 * and keeps that list in step with what the user does. Setting `activators` rebuilds the grid from
 * the list. Editing a phrase changes or appends the matching list entry. Clicking the button
 * column, or clearing a phrase, goes through toggleRow, which then redraws. Grid row indexes are
 * treated as list indexes, which holds because DrawActivators adds one row per entry in list
 * order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Velrorel.Alt1.customControls
{
    public class ActivatorList2 : UserControl
    {
        private List<AppActivator> _activators;
        /// <summary>
        /// The setter stores the given list reference and redraws at once; later edits and toggles
        /// change this same list instance.
        /// </summary>
        public List<AppActivator> activators { get { return _activators; } set { _activators = value; DrawActivators(); } }

        public ActivatorList2()
        {
            InitializeComponent();
            this.grid.CellClick += activatorTable_CellClick;
            this.grid.CellValueChanged += activatorTable_CellValueChanged;
            this.grid.RowsAdded += this.activatorTable_RowsAdded;
            this.grid.RowsRemoved += this.activatorTable_RowsRemoved;
        }
        private void activatorTable_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            toggleRow(e.RowIndex, true);
        }

        private void activatorTable_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // e.RowIndex is the first of the rows just added, so only that row's button cell gets
            // the tag.
            this.grid.Rows[e.RowIndex].Cells[1].Tag = "Remove";
        }

        private void activatorTable_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report index -1 and have no row to read.
            if (e.RowIndex == -1 || e.ColumnIndex == -1) return;
            var s = (string)this.grid.Rows[e.RowIndex].Cells[0].Value;
            // An emptied phrase on an existing row counts as a removal; the new-row placeholder is
            // skipped so clearing it removes nothing.
            if (s == "" || s == null)
            {
                if (!this.grid.Rows[e.RowIndex].IsNewRow)
                {
                    toggleRow(e.RowIndex, true);
                }
            }
            else
            {
                // Typing in the placeholder row gives an index equal to Count, e.g. row 3 with 3
                // entries, so a fourth entry is appended as a non-config entry.
                if (e.RowIndex >= activators.Count)
                {
                    activators.Add(new AppActivator { activator = s, fromConfig = false });
                }
                else
                {
                    activators[e.RowIndex].activator = s;
                }
            }
        }

        private void activatorTable_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Matched by column Name, so clicks on the phrase column are ignored.
            if (grid.Columns[e.ColumnIndex].Name == "RemoveColumn")
            {
                this.toggleRow(e.RowIndex,false);
            }
        }

        public void toggleRow(int index, bool remove)
        {
            // The upper bound leaves out the last grid row, the new-row placeholder: with 3
            // entries the grid has 4 rows and only 0 to 2 are accepted.
            if (index < 0 || index >= this.grid.Rows.Count - 1) return;
            var a = this.activators[index];
            // Config entries are never deleted: remove=true forces them inactive, otherwise active
            // flips (active becomes inactive and inactive becomes active).
            if (a.fromConfig) { a.active = !a.active && !remove; }
            else
            {
                activators.RemoveAt(index);
            }
            // The row set and button labels both come from the list, so the grid is rebuilt after
            // every change.
            DrawActivators();
        }

        public void DrawActivators()
        {
            if (activators == null) return;
            this.grid.Rows.Clear();
            foreach (var activator in activators)
            {
                var row = new DataGridViewRow();
                // Two initial values, the phrase and an empty button text; the button label is set
                // after the row is in the grid.
                row.CreateCells(grid, activator.activator,"");
                row.Tag = activator;
                this.grid.Rows.Add(row);
                // Config entries show their state as "Active" or "Inactive"; user-added entries
                // show "Remove".
                row.Cells[1].Value = activator.fromConfig ? activator.active ? "Active" : "Inactive" : "Remove";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grid = new System.Windows.Forms.DataGridView();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RemoveColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeColumns = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.ColumnHeadersVisible = false;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameColumn,
            this.RemoveColumn});
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.RowHeadersVisible = false;
            this.grid.Size = new System.Drawing.Size(276, 159);
            this.grid.TabIndex = 0;
            // 
            // nameColumn
            // 
            this.nameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameColumn.HeaderText = "Activator phrase";
            this.nameColumn.Name = "nameColumn";
            // 
            // RemoveColumn
            // 
            this.RemoveColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.RemoveColumn.HeaderText = "Remove";
            this.RemoveColumn.Name = "RemoveColumn";
            this.RemoveColumn.Text = "Remove";
            this.RemoveColumn.UseColumnTextForButtonValue = false;
            this.RemoveColumn.Width = 70;
            // 
            // ActivatorList2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "ActivatorList2";
            this.Size = new System.Drawing.Size(276, 159);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
        private System.Windows.Forms.DataGridViewButtonColumn RemoveColumn;
    }
}
