/*
 * Builds a SELECT visually. Tables dragged onto the panel become embedded frmTable windows, joins
 * between them live in _relationships and are drawn as lines, and rows in the column grid name the
 * fields to select. The table windows call back into the public usr members to select, add grid
 * columns, change aliases or remove themselves. Most changes end in usrRefresh, which repaints the
 * panel and rebuilds the SQL preview. usrSqlText is recomputed on every read from the tables,
 * relationships and grid rows. As a docked document it tracks a modified flag, shown as a "* "
 * prefix on the tab text, and saves the generated SQL to a file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DaldaTra.Common;
using DaldaTra.Database;
using WeifenLuo.WinFormsUI.Docking;

namespace dbView.Components.Documents.QueryBuilder
{
    /// <summary>
    /// The query builder: tables dropped from the explorer's tree show as table windows; a field dragged
    /// onto another table's field joins the two tables, drawn as a line (right-click it for the join type);
    /// a double-clicked field joins the grid of chosen columns. usrSqlText is the SELECT they make.
    /// </summary>
    public partial class frmQueryBuilder : DockContent, IDocument
    {
        /// <summary>
        /// Cell indexes into each grid row; they must match the order of colKey, colTable, colField
        /// and colAlias in the grid.
        /// </summary>
        private const int GRID_COLUMN_KEY = 0;
        private const int GRID_COLUMN_TABLE = 1;
        private const int GRID_COLUMN_FIELD = 2;
        private const int GRID_COLUMN_ALIAS = 3;

        /// <summary>
        /// Keyed by clsRelationship.Key; the delete-join item removes by that key, and
        /// usrRemoveTable removes every key that contains the table's key.
        /// </summary>
        private Dictionary<string, clsRelationship> _relationships = new Dictionary<string, clsRelationship>();
        /// <summary>
        /// Insertion order matters: the first table becomes the FROM table, and cross joins follow
        /// this order.
        /// </summary>
        private List<frmTable> _tables = new List<frmTable>();
        /// <summary>
        /// Drawn with a gold frame behind it; cleared when that table is removed.
        /// </summary>
        private frmTable _selectedTable;
        /// <summary>
        /// The relationship under the last mouse-down on the panel; it is drawn red and is the
        /// target of the join context menu.
        /// </summary>
        private clsRelationship _selectedRelationship;
        private string _filePath;
        private bool _isModified;

        public frmQueryBuilder()
        {
            InitializeComponent();

            // Limits the form to the document area, where it shows as a tab with cmsEditorTab as
            // its tab menu.
            ShowHint = DockState.Document;
            DockAreas = DockAreas.Document;
            TabPageContextMenuStrip = cmsEditorTab;
        }

        #region what the table windows call

        /// <summary>
        /// Table windows add and change joins here directly; painting and usrSqlText read whatever
        /// this dictionary holds.
        /// </summary>
        public Dictionary<string, clsRelationship> usrRelationships
        {
            get { return _relationships; }
        }

        public void usrSetSelectedTable(frmTable table)
        {
            _selectedTable = table;
            usrRefresh();
        }

        public void usrDeselectRelationships()
        {
            // Clears the selection flag on every column pair of every relationship, not only on
            // the selected one.
            foreach (clsRelationshipColumn column in _relationships.Values.SelectMany(r => r.Columns.Values))
            {
                column.IsSelected = false;
            }
            _selectedRelationship = null;
            usrRefresh();
        }

        public void usrRefresh()
        {
            // Repainting redraws the join lines and the selected-table frame; the preview text is
            // then regenerated so both stay in step with the state.
            pnlTables.Invalidate();
            txtSql.Text = usrSqlText;
        }

        /// <summary>Shows the joins in the SQL preview.</summary>
        public void usrDisplayRelationships()
        {
            txtSql.Text = usrSqlText;
        }

        /// <summary>The panel scrolls to take in a table moved past its edge.</summary>
        public void usrAdjustPanel()
        {
            int right = 0;
            int bottom = 0;
            foreach (frmTable table in usrTables)
            {
                // AutoScrollPosition is negative when scrolled, so subtracting it gives the
                // table's edge in content coordinates: a table with Right 500 while scrolled 100
                // to the right counts as 600.
                right = Math.Max(right, table.Right - pnlTables.AutoScrollPosition.X);
                bottom = Math.Max(bottom, table.Bottom - pnlTables.AutoScrollPosition.Y);
            }
            // A 20-pixel margin beyond the farthest table; the 600 above gives a minimum width of
            // 620, and with no tables the minimum is 20 by 20.
            pnlTables.AutoScrollMinSize = new Size(right + 20, bottom + 20);
            usrRefresh();
        }

        public void usrAddColumnToGrid(clsLink link)
        {
            // The hidden key cell ties the row to its table window, which is how usrSqlText, alias
            // updates and table removal find it; the alias starts empty.
            dgvColumns.Rows.Add(link.frmTable.usrKey, link.frmTable.usrTableNameOrAlias, link.FieldName, string.Empty);
            usrIsModified = true;
            usrRefresh();
        }

        public void usrUpdateDataGridTableAlias(string tableKey, string alias)
        {
            frmTable table = usrTables.FirstOrDefault(t => t.usrKey == tableKey);
            foreach (DataGridViewRow row in dgvColumns.Rows)
            {
                if ((string)row.Cells[GRID_COLUMN_KEY].Value == tableKey)
                {
                    // An empty alias falls back to the table's full name, so clearing alias "o"
                    // shows the full name again; if no open table has the key, the alias is
                    // written as given.
                    row.Cells[GRID_COLUMN_TABLE].Value = alias.Length > 0 || table == null ? alias : table.usrTableFullName;
                }
            }
            usrRefresh();
        }

        /// <summary>Takes the table, its joins and its columns out of the query.</summary>
        public bool usrRemoveTable(frmTable table)
        {
            // ToList copies the matching keys first, since removing from a dictionary while
            // enumerating its Keys throws.
            foreach (string key in _relationships.Keys.Where(k => k.Contains(table.usrKey)).ToList())
            {
                _relationships.Remove(key);
            }
            // Rows are collected before removal for the same reason; each removal raises
            // RowsRemoved, which marks the document modified and rebuilds the preview.
            foreach (DataGridViewRow row in dgvColumns.Rows.Cast<DataGridViewRow>().Where(r => (string)r.Cells[GRID_COLUMN_KEY].Value == table.usrKey).ToList())
            {
                dgvColumns.Rows.Remove(row);
            }
            pnlTables.Controls.Remove(table);
            _tables.Remove(table);
            if (_selectedTable == table) { _selectedTable = null; }
            usrIsModified = true;
            return true;
        }

        /// <summary>The table windows in the order they came; the first is the query's FROM table.</summary>
        private IEnumerable<frmTable> usrTables
        {
            get { return _tables; }
        }

        #endregion

        #region the SQL

        /// <summary>The SELECT of the chosen columns from the tables, joined as linked (unlinked tables cross join).</summary>
        public string usrSqlText
        {
            get
            {
                List<frmTable> tables = usrTables.ToList();
                // With no tables the result is empty and no FROM is produced.
                if (tables.Count == 0) { return string.Empty; }
                string indent = clsAppSettings.Editor_IndentString;

                StringBuilder sb = new StringBuilder();
                sb.AppendLine("select");
                int pos = 0;
                foreach (DataGridViewRow row in dgvColumns.Rows)
                {
                    // Rows whose key matches no open table are skipped.
                    frmTable table = tables.FirstOrDefault(t => t.usrKey == (string)row.Cells[GRID_COLUMN_KEY].Value);
                    if (table == null) { continue; }
                    // Convert.ToString turns a null alias cell into an empty string, so Trim is
                    // safe.
                    string alias = Convert.ToString(row.Cells[GRID_COLUMN_ALIAS].Value).Trim();
                    // The first column gets a leading space and later ones a leading comma, so the
                    // list lines up as " a.x" then ",b.y".
                    sb.Append(indent).Append(pos++ == 0 ? ' ' : ',');
                    sb.AppendLine(table.usrTableNameOrAlias + "." + row.Cells[GRID_COLUMN_FIELD].Value + (alias.Length > 0 ? " as " + alias : string.Empty));
                }
                // With no usable grid rows the query selects *.
                if (pos == 0) { sb.AppendLine(indent + " *"); }

                // The tables already placed in the FROM clause; each loop pass adds exactly one,
                // so the loop ends.
                List<frmTable> joined = new List<frmTable> { tables[0] };
                sb.AppendLine("from " + tables[0].usrTableNameAndAlias);
                while (joined.Count < tables.Count)
                {
                    // Takes the first relationship with at least one column pair where exactly one
                    // end is already joined (the != on two bools is an exclusive or), so it brings
                    // in one new table; relationships with no column pairs never join.
                    clsRelationship next = _relationships.Values.FirstOrDefault(r => r.Columns.Count > 0 && joined.Contains(r.ParentTable) != joined.Contains(r.ChildTable));
                    if (next == null)
                    {
                        // When no relationship reaches the remaining tables, the first unjoined
                        // table in insertion order is cross joined. With tables A, B, C and one
                        // join A–B, the result is from A, inner join B on ..., cross join C.
                        frmTable table = tables.First(t => !joined.Contains(t));
                        sb.AppendLine("cross join " + table.usrTableNameAndAlias);
                        joined.Add(table);
                        continue;
                    }
                    frmTable newTable = joined.Contains(next.ParentTable) ? next.ChildTable : next.ParentTable;
                    // Only LeftOuterJoin emits a left outer join; any other type emits an inner
                    // join.
                    sb.AppendLine((next.RelationshipType == RelationshipType.LeftOuterJoin ? "left outer join " : "inner join ") + newTable.usrTableNameAndAlias);
                    joined.Add(newTable);
                    string prefix = indent + "on ";
                    // Every relationship between the new table and tables already joined adds its
                    // pairs, the first prefixed "on" and the rest "and", so several links to the
                    // same table become one compound condition.
                    foreach (clsRelationship relationship in _relationships.Values.Where(r => joined.Contains(r.ParentTable) && joined.Contains(r.ChildTable) && (r.ParentTable == newTable || r.ChildTable == newTable)))
                    {
                        foreach (clsRelationshipColumn column in relationship.Columns.Values)
                        {
                            // The parent table is always on the left of "=", whichever end is new.
                            sb.AppendLine(string.Format("{0}{1}.{2} = {3}.{4}", prefix, relationship.ParentTable.usrTableNameOrAlias, column.Column1Name, relationship.ChildTable.usrTableNameOrAlias, column.Column2Name));
                            prefix = indent + "and ";
                        }
                    }
                }
                sb.Append(";");
                return sb.ToString();
            }
        }

        #endregion

        #region tables in, lines drawn, joins picked

        private void pnlTables_DragEnter(object sender, DragEventArgs e)
        {
            // Only a clsTable payload is accepted, as a copy; anything else shows the no-drop
            // cursor.
            e.Effect = e.Data.GetDataPresent(typeof(clsTable)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void pnlTables_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(clsTable))) { return; }
            // Drag coordinates are screen-based, so they are converted to the panel's client area
            // before the window is placed.
            Point location = pnlTables.PointToClient(new Point(e.X, e.Y));
            usrAddTable((clsTable)e.Data.GetData(typeof(clsTable)), location);
        }

        /// <summary>A table window for the table at the location in the panel.</summary>
        public frmTable usrAddTable(clsTable table, Point location)
        {
            // TopLevel must be false for a Form to be hosted as a child control of the panel.
            frmTable frmTable = new frmTable();
            frmTable.usrInitialize(table);
            frmTable.TopLevel = false;
            // Appending to _tables before anything else fixes this table's place in the FROM
            // order.
            _tables.Add(frmTable);
            pnlTables.Controls.Add(frmTable);
            frmTable.Location = location;
            frmTable.BringToFront();
            frmTable.Show();
            usrIsModified = true;
            // Grows the scroll area to include the new window, then refreshes.
            usrAdjustPanel();
            return frmTable;
        }

        private void pnlTables_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            if (_selectedTable != null && pnlTables.Controls.Contains(_selectedTable))
            {
                // The gold rectangle extends 4 pixels past each side of the selected table and is
                // painted beneath the table windows.
                g.FillRectangle(Brushes.Gold, new Rectangle(_selectedTable.Left - 4, _selectedTable.Top - 4, _selectedTable.Width + 8, _selectedTable.Height + 8));
            }
            foreach (clsRelationship relationship in _relationships.Values)
            {
                // Lines run from the right edge of the leftmost table to the left edge of the
                // other; on equal Left values the parent counts as left.
                frmTable left = relationship.ParentTable.Left <= relationship.ChildTable.Left ? relationship.ParentTable : relationship.ChildTable;
                frmTable right = left == relationship.ParentTable ? relationship.ChildTable : relationship.ParentTable;
                foreach (clsRelationshipColumn column in relationship.Columns.Values)
                {
                    // When the child is on the left the two column names swap, so each end of the
                    // line meets its own table's row.
                    string leftColumn = left == relationship.ParentTable ? column.Column1Name : column.Column2Name;
                    string rightColumn = left == relationship.ParentTable ? column.Column2Name : column.Column1Name;
                    // These stored end points are what IsPointOnLine tests on mouse-down, so
                    // hit-testing follows the last painted positions.
                    column.Point1 = new Point(left.Right, left.usrGetHandlePosition(leftColumn));
                    column.Point2 = new Point(right.Left, right.usrGetHandlePosition(rightColumn));
                    bool isSelected = relationship == _selectedRelationship;
                    // The selected relationship is drawn red and 3 pixels wide, others black and 2
                    // wide; left outer joins are dashed.
                    using (Pen pen = new Pen(isSelected ? Color.Red : Color.Black, isSelected ? 3 : 2))
                    {
                        if (relationship.RelationshipType == RelationshipType.LeftOuterJoin) { pen.DashStyle = DashStyle.Dash; }
                        g.DrawLine(pen, column.Point1, column.Point2);
                    }
                }
            }
        }

        private void pnlTables_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button selects the first relationship whose line is under the cursor, or
            // clears the selection when none is.
            _selectedRelationship = _relationships.Values.FirstOrDefault(r => r.Columns.Values.Any(c => c.IsPointOnLine(e.X, e.Y)));
            pnlTables.Invalidate();
            // The join menu opens only on a right-click over a line, with the current join type
            // checked.
            if (_selectedRelationship != null && e.Button == MouseButtons.Right)
            {
                tsmiJoinInner.Checked = _selectedRelationship.RelationshipType == RelationshipType.InnerJoin;
                tsmiJoinLeftOuter.Checked = _selectedRelationship.RelationshipType == RelationshipType.LeftOuterJoin;
                cmsRelationship.Show(pnlTables, e.Location);
            }
        }

        private void usrSetJoinType(RelationshipType type)
        {
            // Does nothing when no line is selected.
            if (_selectedRelationship == null) { return; }
            _selectedRelationship.RelationshipType = type;
            usrIsModified = true;
            usrRefresh();
        }

        private void tsmiJoinInner_Click(object sender, EventArgs e)
        {
            usrSetJoinType(RelationshipType.InnerJoin);
        }

        private void tsmiJoinLeftOuter_Click(object sender, EventArgs e)
        {
            usrSetJoinType(RelationshipType.LeftOuterJoin);
        }

        private void tsmiJoinDelete_Click(object sender, EventArgs e)
        {
            if (_selectedRelationship == null) { return; }
            // Removes by the relationship's Key, the same key it is stored under.
            _relationships.Remove(_selectedRelationship.Key);
            _selectedRelationship = null;
            usrIsModified = true;
            usrRefresh();
        }

        /// <summary>
        /// Handles both cell edits and row removals; only the preview is rebuilt, as the panel
        /// drawing does not depend on the grid.
        /// </summary>
        private void dgvColumns_Changed(object sender, EventArgs e)
        {
            usrIsModified = true;
            txtSql.Text = usrSqlText;
        }

        private void tsbRun_Click(object sender, EventArgs e)
        {
            clsApp.ExecuteCurrentQuery();
        }

        #endregion


        #region document

        public bool usrIsModified
        {
            get { return _isModified; }
            set
            {
                _isModified = value;
                // The StartsWith checks keep repeated sets from stacking or over-stripping the "*
                // " marker.
                if (value && !Text.StartsWith("* ")) { Text = "* " + Text; }
                if (!value && Text.StartsWith("* ")) { Text = Text.Substring(2); }
            }
        }

        public string usrFilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public string usrName
        {
            // The tab text without the unsaved marker.
            get { return Text.StartsWith("* ") ? Text.Substring(2) : Text; }
        }

        public bool usrIsFormClosingAlreadyHandled { get; set; }

        /// <summary>Saves the query's SQL; the file opens again in the SQL editor.</summary>
        public bool usrSave()
        {
            // With no file path yet, saving goes through the Save As dialog.
            return string.IsNullOrEmpty(_filePath) ? usrSaveAs() : usrSave(_filePath);
        }

        public bool usrSave(string filePath)
        {
            // Only the generated SQL is written; the table windows, their positions and joins are
            // not stored in the file.
            File.WriteAllText(filePath, usrSqlText);
            _filePath = filePath;
            // Replacing Text with the file name also drops any "* " marker before the flag is
            // cleared.
            Text = Path.GetFileName(filePath);
            ToolTipText = filePath;
            usrIsModified = false;
            return true;
        }

        public bool usrSaveAs()
        {
            // The suggested file name is the tab name plus ".sql".
            saveFileDialog.FileName = usrName + ".sql";
            // The && short-circuits, so a cancelled dialog returns false without writing anything.
            return saveFileDialog.ShowDialog(this) == DialogResult.OK && usrSave(saveFileDialog.FileName);
        }

        public void usrCheckFileCurrency()
        {
        }

        public void usrUnwireEditorEvents()
        {
        }

        void IDocument.Close()
        {
            base.Close();
        }

        private void frmQueryBuilder_FormClosing(object sender, FormClosingEventArgs e)
        {
            // No prompt when closing is handled elsewhere, nothing changed, or no tables are open.
            if (usrIsFormClosingAlreadyHandled || !usrIsModified || usrTables.Count() == 0) { return; }
            DialogResult result = MessageBox.Show(this, "Save query '" + usrName + "' ?", clsApp.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
            // Cancel, or Yes followed by a failed or cancelled save, keeps the form open; No
            // closes without saving.
            e.Cancel = result == DialogResult.Cancel || (result == DialogResult.Yes && !usrSave());
        }

        private void tsmiEditorTabSave_Click(object sender, EventArgs e)
        {
            clsApp.FileSave();
        }

        private void tsmiEditorTabClose_Click(object sender, EventArgs e)
        {
            clsApp.FileClose();
        }

        private void tsmiEditorTabCloseAllDocuments_Click(object sender, EventArgs e)
        {
            // Close All Documents passes false, Close All But This passes true.
            clsApp.FileCloseAll(false);
        }

        private void tsmiEditorTabCloseAllButThis_Click(object sender, EventArgs e)
        {
            clsApp.FileCloseAll(true);
        }

        #endregion
    }
}
