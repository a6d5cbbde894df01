/*
 * Finishes a query run and serves the result tab: usrPostExecute reads usrState, copies the log
 * text, and either shows the log or builds two sbDataGridView grids over _dtData, one for normal
 * rows and one for the pivoted view. usrConfigureDataGridView and usrFormatDataGridView style
 * those grids, and the key, mouse, selection and menu handlers below act on them. Most actions use
 * _dgvData or _dgvDataPivoted according to usrIsPivoted. Those grids exist only after
 * usrPostExecute has taken the completed-with-data path, and usrState, _cmdToCancel and _dtData
 * are shared with the execution code.
 */
using ActiproSoftware.SyntaxEditor;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DaldaTra.Common;
using DaldaTra.Controls.sbDataGridView;
using DaldaTra.Database;
using DaldaTra.Forms;

namespace dbView.Components.Result
{
    public partial class frmQuery : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region "Execute and Cancel"

        /// <summary>
        /// Runs once execution has set usrState and, for data queries, _dtData. It takes one of
        /// three paths: completed, canceled, or anything else, which counts as an error. Every path
        /// ends by revealing the results and activating this tab.
        /// </summary>
        public void usrPostExecute()
        {
            // Clearing the command first means a later CancelIfExecuting has nothing to cancel on
            // a finished run.
            _cmdToCancel = null;
            // The log text is replaced as a whole, and the selection is set back to the start so
            // the caret from an earlier text is not kept.
            stxLog.Text = _log.ToString();
            stxLog.ActiveView.Selection.StartOffset = 0;
            stxLog.ActiveView.Selection.EndOffset = 0;

            if (this.usrState == QueryStateEnum.Complete)
            {
                this.Text = _name;
                this.tsResult.Visible = true;
                // The log is shown instead of a grid for execution or schema statement sets, and
                // also when no data table was produced, even on success.
                if (_set.Type == DaldaTra.SQL.SQLStatementSetTypeEnum.Execution || _set.Type == DaldaTra.SQL.SQLStatementSetTypeEnum.Schema || this._dtData == null)
                {
                    this.stxLog.Visible = true;
                    this.stxLog.BringToFront();

                    // Putting the selection at the end of the text and scrolling to the caret
                    // shows the last log lines, which hold the final messages.
                    stxLog.ActiveView.Selection.StartOffset = stxLog.Text.Length;
                    stxLog.ActiveView.Selection.EndOffset = stxLog.Text.Length;
                    stxLog.ActiveView.Scroller.ScrollToCaret();
                }
                else
                {
                    // A new grid is built on each completed data run, and its handlers are
                    // attached before the DataSource is set.
                    this._dgvData = new sbDataGridView();
                    this._dgvData.KeyDown += this._dgvData_KeyDown;
                    this._dgvData.MouseDown += this._dgvData_MouseDown;
                    this._dgvData.MouseUp += this._dgvData_MouseUp;
                    this._dgvData.SelectionChanged += this._dgvData_SelectionChanged;
                    this._dgvData.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.pnlDataNormal.Controls.Add(this._dgvData);
                    this._dgvData.BringToFront();
                    // Styling is applied before binding; usrFormatDataGridView runs later because
                    // it needs the columns that binding generates.
                    this.usrConfigureDataGridView(this._dgvData);
                    this._dgvData.DataSource = this._dtData;
                    this.ssResult.Visible = true;
                    // The status bar starts with placeholders; the SelectionChanged handlers fill
                    // in count and sum once a selection exists.
                    this.tsslResultSort.Text = _NONE;
                    this.tsslResultFilter.Text = _NONE;
                    this.tsslResultCount.Text = " --- ";
                    this.tsslResultSum.Text = " --- ";
                    this.usrStatusbarSizeText = this.usrResultSizeAsText;

                    // The pivot grid gets the same styling but receives no data source here; it
                    // sits in its own panel, which stays hidden until pivoting.
                    this._dgvDataPivoted = new sbDataGridView();
                    this._dgvDataPivoted.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.pnlDataPivot.Controls.Add(this._dgvDataPivoted);
                    this._dgvDataPivoted.BringToFront();
                    this.usrConfigureDataGridView(this._dgvDataPivoted);
                    this._dgvDataPivoted.KeyDown += this._dgvDataPivoted_KeyDown;
                    this._dgvDataPivoted.MouseDown += this._dgvDataPivoted_MouseDown;
                    this._dgvDataPivoted.MouseUp += this._dgvDataPivoted_MouseUp;
                    this._dgvDataPivoted.SelectionChanged += this._dgvDataPivoted_SelectionChanged;

                    this.txtFilter.Text = string.Empty;
                    this.txtSort.Text = string.Empty;

                    // Only the normal data panel is visible at first; the log and the pivot panel
                    // are hidden.
                    this.stxLog.Visible = false;
                    this.pnlDataNormal.Visible = true;
                    this.pnlDataPivot.Visible = false;

                    // Runs after DataSource is set, so _dgvData has one column for each _dtData
                    // column in the same order.
                    this.usrFormatDataGridView();

                    this.tsbResultToggleDataText.Enabled = true;

                    // auto pivot
                    if (clsAppSettings.dbView_ResultIsAutoPivot && this._dgvData.RowCount > 0 && this._dgvData.RowCount <= clsAppSettings.dbView_ResultAutoPivot_MaxRowCount)
                    {
                        // Auto pivot applies only for 1 to the configured maximum rows. With a
                        // maximum of 5 and 3 rows, the cells at column 0 of rows 0, 1 and 2 are
                        // selected, and then usrIsPivoted is set to true.
                        for (int i = 0; i < this._dgvData.RowCount; i++)
                        {
                            this._dgvData[0, i].Selected = true;
                        }
                        usrIsPivoted = true;
                    }
                }

                // Query logging happens only on completion and records rows loaded, elapsed
                // seconds and the truncation flag.
                if (this._isLogResults)
                {
                    clsAppLog.LogQuery(this._connectionString, this._sql, this._resultRowsLoaded, this._resultElapsedSeconds, this._resultIsTruncated);
                }
            }
            else if (this.usrState == QueryStateEnum.Canceled)
            {
                // A canceled run hides the result toolbar and shows the log with a "(canceled)"
                // title prefix.
                this.Text = "(canceled) " + this._name;
                this.tsResult.Visible = false;
                this.stxLog.Visible = true;
                this.stxLog.BringToFront();

                stxLog.ActiveView.Selection.StartOffset = stxLog.Text.Length;
                stxLog.ActiveView.Selection.EndOffset = stxLog.Text.Length;
                stxLog.ActiveView.Scroller.ScrollToCaret();
            }
            else
            {
                // Any state other than Complete or Canceled is treated as an error: IsError is
                // set, the title gets an "(error)" suffix and the log is shown.
                this.Text = this._name + " (error)";
                this.IsError = true;
                this.tsResult.Visible = false;
                this.stxLog.Visible = true;
                this.stxLog.BringToFront();

                stxLog.ActiveView.Selection.StartOffset = stxLog.Text.Length;
                stxLog.ActiveView.Selection.EndOffset = stxLog.Text.Length;
                stxLog.ActiveView.Scroller.ScrollToCaret();
            }

            clsApp.RevealResults();
            this.Activate();
            
        }

        /// <summary>
        /// Styles each _dgvData column by the CLR type of the matching _dtData column, which sets
        /// its display format, alignment and color. Columns are matched by index, so both
        /// collections must have the same count and order.
        /// </summary>
        private void usrFormatDataGridView()
        {

            for (int c = 0; c < this._dtData.Columns.Count; c++)
            {
                // Header-click sorting is turned off; sorting is done through the menu handlers,
                // which also update txtSort and the status bar.
                this._dgvData.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable;

                // The switch compares full type names. For example, a column of type System.Int64
                // gives "System.Int64" and falls into the integer branch.
                switch (this._dtData.Columns[c].DataType.ToString())
                {
                    case "System.Int16":
                    case "System.Int32":
                    case "System.Int64":
                    case "System.UInt16":
                    case "System.UInt32":
                    case "System.UInt64":
                    case "System.Byte":
                    case "System.SByte":
                        
                        // When the setting is off, the format is set to null so values show
                        // without a format string.
                        if (clsAppSettings.Query_IsFormatResultsNumberWhole)
                        {
                            this._dgvData.Columns[c].DefaultCellStyle.Format = clsAppSettings.Query_FormatStringNumberWhole;
                        }
                        else
                        {
                            this._dgvData.Columns[c].DefaultCellStyle.Format = null;
                        }
                        this._dgvData.Columns[c].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopRight;
                        this._dgvData.Columns[c].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopRight;
                        // Integer columns whose lower-cased name ends in _skey, _dim_id or
                        // _fact_id get their own color. For example, "Customer_SKEY" matches,
                        // while "customer_id" gets the plain integer color.
                        if (this._dtData.Columns[c].ColumnName.ToLower().EndsWith("_skey") || this._dtData.Columns[c].ColumnName.ToLower().EndsWith("_dim_id") || this._dtData.Columns[c].ColumnName.ToLower().EndsWith("_fact_id"))
                        {
                            this._dgvData.Columns[c].HeaderCell.Style.ForeColor = clsAppSettings.Application_FieldColorNumberSKey;
                            this._dgvData.Columns[c].DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorNumberSKey;
                        }
                        else
                        {
                            this._dgvData.Columns[c].HeaderCell.Style.ForeColor = clsAppSettings.Application_FieldColorNumberInteger;
                            this._dgvData.Columns[c].DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorNumberInteger;
                        }
                        break;

                    // Floating and decimal types share the real-number format setting and color,
                    // and are right-aligned like integers.
                    case "System.Single":
                    case "System.Double":
                    case "System.Decimal":

                        if (clsAppSettings.Query_IsFormatResultsNumberReal)
                        {
                            this._dgvData.Columns[c].DefaultCellStyle.Format = clsAppSettings.Query_FormatStringNumberReal;
                        }
                        else
                        {
                            this._dgvData.Columns[c].DefaultCellStyle.Format = null;
                        }
                        this._dgvData.Columns[c].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopRight;
                        this._dgvData.Columns[c].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopRight;
                        this._dgvData.Columns[c].HeaderCell.Style.ForeColor = clsAppSettings.Application_FieldColorNumberNonInteger;
                        this._dgvData.Columns[c].DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorNumberNonInteger;
                        break;

                    // Date-time columns are left-aligned and use their own optional format string.
                    case "System.DateTime":
                        if (clsAppSettings.Query_IsFormatResultsDateTime)
                        {
                            this._dgvData.Columns[c].DefaultCellStyle.Format = clsAppSettings.Query_FormatStringDateTime;
                        }
                        else
                        {
                            this._dgvData.Columns[c].DefaultCellStyle.Format = null;
                        }
                        this._dgvData.Columns[c].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopLeft;
                        this._dgvData.Columns[c].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                        this._dgvData.Columns[c].HeaderCell.Style.ForeColor = clsAppSettings.Application_FieldColorDateTime;
                        this._dgvData.Columns[c].DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorDateTime;
                        break;

                    // Strings get no format string, only left alignment and the string color.
                    case "System.String":
                        this._dgvData.Columns[c].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopLeft;
                        this._dgvData.Columns[c].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                        this._dgvData.Columns[c].HeaderCell.Style.ForeColor = clsAppSettings.Application_FieldColorString;
                        this._dgvData.Columns[c].DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorString;
                        break;

                    // Any other type, such as Boolean, Guid or byte arrays, uses the "other" color
                    // and left alignment.
                    default:
                        this._dgvData.Columns[c].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopLeft;
                        this._dgvData.Columns[c].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                        this._dgvData.Columns[c].HeaderCell.Style.ForeColor = clsAppSettings.Application_FieldColorOther;
                        this._dgvData.Columns[c].DefaultCellStyle.ForeColor = clsAppSettings.Application_FieldColorOther;
                        break;
                }
            }

            // turn off autofit columns -- it is slow
            this._dgvData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

            // instead use autofit based on a limited number of rows
            this._dgvData.usrAutoSizeCols(10, 300);

            // allow user to set row height
            this._dgvData.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

            // autofit headers only
            this._dgvData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        }

        #endregion 

        #region "Data Grid View"

        /// <summary>
        /// Applies the shared read-only and multi-select settings, fonts, highlighting and null
        /// display to either grid. Both grids go through here, so a change affects the normal and
        /// the pivoted view alike.
        /// </summary>
        private void usrConfigureDataGridView(sbDataGridView dgv)
        {
            dgv.AllowUserToOrderColumns = true;
            dgv.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            dgv.MultiSelect = true;
            dgv.Font = new Font("Verdana", 10f);
            dgv.ReadOnly = true;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            // The row header width is 1.1 times the column header height, truncated by the int
            // cast. For example, a 23-pixel header gives 25.3, which becomes 25.
            dgv.RowHeadersWidth = (int)(1.1 * dgv.ColumnHeadersHeight);
            dgv.RowsDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgv.ShowCellToolTips = false;

            // Highlighting of null values, empty strings and whitespace, and their colors, are
            // copied from the settings when the grid is built, so later changes to the settings do
            // not reach an existing grid.
            dgv.usrIsHighlightNullValues = clsAppSettings.Query_IsHighlightNullValues;
            dgv.usrNullValueBackgroundColor = clsAppSettings.Query_NullValueBackGroundColor;
            dgv.usrIsHighlightEmptyStrings = clsAppSettings.Query_IsHighlightEmptyStrings;
            dgv.usrEmptyStringBackgroundColor = clsAppSettings.Query_EmptyStringBackGroundColor;
            dgv.usrIsHighlightWhitespace = clsAppSettings.Query_IsHighlightWhitespace;
            dgv.usrWhitespaceBackgroundColor = clsAppSettings.Query_WhitespaceBackGroundColor;

            // With the setting on, null cells show the configured string; otherwise the null
            // display value is cleared.
            if (clsAppSettings.Query_IsUseNullValueString)
            {
                dgv.RowsDefaultCellStyle.NullValue = clsAppSettings.Query_NullValueString;
            }
            else
            {
                dgv.RowsDefaultCellStyle.NullValue = null;
            }


            // The grid's own Copy Special, Sum Selection and Find events go to form methods, which
            // pick the normal or pivoted grid by usrIsPivoted.
            dgv.CopySpecial += this.Dgv_CopySpecial;
            dgv.SumSelection += this.Dgv_SumSelection;
            dgv.Find += Dgv_Find;
        }

        /// <summary>
        /// Forwards the grid's Find event, which carries no arguments, to the form's find routine.
        /// </summary>
        private void Dgv_Find()
        {
            this.usrFind();
        }

        private void Dgv_SumSelection()
        {
            this.usrShowSumSelection();
        }

        private void Dgv_CopySpecial()
        {
            this.usrCopySpecial();
        }


        #endregion

        #region "Cancel"

        /// <summary>
        /// Marks the run as canceled and, if a command is still registered, asks it to cancel. Any
        /// exception from Cancel is swallowed, and the state is set even when no command is
        /// registered.
        /// </summary>
        public void CancelIfExecuting()
        {
            try
            {
                // The state is set before the Cancel call, so usrPostExecute takes the canceled
                // branch even if Cancel throws.
                this.usrState = QueryStateEnum.Canceled;
                if (this._cmdToCancel != null)
                {
                    _cmdToCancel.Cancel();
                }
            }
            catch
            {

            }
        }

        #endregion 

        #region "Data Grid View Events" 

        /// <summary>
        /// Updates the position, detail text, sum and count in the status bar for the normal grid.
        /// When there is no current cell, only sum and count are reset to placeholders, and the
        /// position keeps its last value.
        /// </summary>
        private void _dgvData_SelectionChanged(object sender, EventArgs e)
        {
            if (this._dgvData.CurrentCell == null)
            {
                this.tsslResultSum.Text = " --- ";
                this.tsslResultCount.Text = " --- ";
                return;
            }

            // Grid indexes are zero-based but the text is one-based. For example, RowIndex 0 and
            // ColumnIndex 2 show "row 1, col 3".
            this.tsslResultPosition.Text = string.Format("row {0}, col {1}", this._dgvData.CurrentCell.RowIndex + 1, this._dgvData.CurrentCell.ColumnIndex + 1);

            if (this.stxDetail.Visible)
            {
                this.stxDetail.Text = this._dgvData.CurrentCell.Value.ToString();
            }

            // sum

            string sumSelection = this._dgvData.usrSumSelectionFormatted();
            // An empty string from usrSumSelectionFormatted means there is no sum to show, so the
            // placeholder is used.
            if (sumSelection != string.Empty)
            {
                this.tsslResultSum.Text = sumSelection;
            }
            else
            {
                this.tsslResultSum.Text = " --- ";
            }

            // The count uses a grouped format. For example, 1234 shows as "1,234" and 0 as "0".
            this.tsslResultCount.Text = this._dgvData.usrCountSelection().ToString("#,##0");
        }

        /// <summary>
        /// Does the same work as the normal-grid handler, but for the pivoted grid and its own
        /// status labels and detail box.
        /// </summary>
        private void _dgvDataPivoted_SelectionChanged(object sender, EventArgs e)
        {
            if (this._dgvDataPivoted.CurrentCell == null)
            {
                this.tsslResultPivotCount.Text = " --- ";
                this.tsslResultPivotSum.Text = " --- ";
                return;
            }

            this.tsslResultPivotPosition.Text = string.Format("row {0}, col {1}", this._dgvDataPivoted.CurrentCell.RowIndex + 1, this._dgvDataPivoted.CurrentCell.ColumnIndex + 1);

            if (this.stxDetailPivot.Visible)
            {
                this.stxDetailPivot.Text = this._dgvDataPivoted.CurrentCell.Value.ToString();
            }

            // sum

            string sumSelection = this._dgvDataPivoted.usrSumSelectionFormatted();
            if (sumSelection != string.Empty)
            {
                this.tsslResultPivotSum.Text = sumSelection;
            }
            else
            {
                this.tsslResultPivotSum.Text = " --- ";
            }

            this.tsslResultPivotCount.Text = this._dgvDataPivoted.usrCountSelection().ToString("#,##0");
        }

        #endregion

        #region "Key Events"

        /// <summary>
        /// Delete hides columns, and F8 or F4 pressed with no modifier toggles the pivot or the
        /// detail pane. Hiding only runs while the grid is read-only, which
        /// usrConfigureDataGridView always sets.
        /// </summary>
        private void _dgvData_KeyDown(object sender, KeyEventArgs e)
        {
            if (this._dgvData.ReadOnly && e.KeyCode == Keys.Delete)
            {
                this.usrHandleResultHideSelectedColumns(null, null);
            }
            else if (e.KeyCode == Keys.F8 && e.Control == false && e.Shift == false && e.Alt == false)
            {
                // The toolbar click handler is reused with null arguments, and SuppressKeyPress
                // stops the grid from also handling the key.
                this.tsbResultPivot_Click(null, null);
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.F4 && e.Control == false && e.Shift == false && e.Alt == false)
            {
                this.tsbResultShowHideDetail_Click(null, null);
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Hides columns in the normal grid and moves the current cell to the nearest column that
        /// is still visible. Columns are hidden, not removed, so the data table is unchanged.
        /// </summary>
        private void usrHandleResultHideSelectedColumns(object sender, EventArgs e)
        {
            bool doDelete = false;
            // The current cell's position is captured before hiding, because hiding its column can
            // change or clear CurrentCell.
            int currentCellRowIndex = -1;
            int currentCellColumnIndex = -1;

            if (this._dgvData.CurrentCell != null)
            {
                currentCellRowIndex = this._dgvData.CurrentCell.RowIndex;
                currentCellColumnIndex = this._dgvData.CurrentCell.ColumnIndex;
            }

            // Whole-column selections take priority. Each selected column is deselected and
            // hidden, and doDelete records that at least one was found.
            for (int i = this._dgvData.ColumnCount - 1; i >= 0; i--)
            {
                if (this._dgvData.Columns[i].Selected)
                {
                    doDelete = true;
                    this._dgvData.Columns[i].Selected = false;
                    this._dgvData.Columns[i].Visible = false;
                }
            }

            // With no whole column selected, every column that holds a selected cell is hidden.
            // For example, cells in columns 1 and 4 hide both of those columns.
            if (!doDelete && this._dgvData.CurrentCell != null)
            {
                foreach (DataGridViewCell dgvCell in this._dgvData.SelectedCells)
                {
                    if (this._dgvData.Columns[dgvCell.ColumnIndex].Visible)
                    {
                        this._dgvData.Columns[dgvCell.ColumnIndex].Visible = false;
                    }
                }
            }

            // The nearest visible column to the left is tried first, then the one to the right.
            // For example, if the current cell was at column 3, column 3 is hidden and column 2 is
            // visible, the cell moves to column 2 in the same row.
            if (currentCellRowIndex >= 0 && currentCellColumnIndex >= 0)
            {
                try
                {
                    // move left by one visible column
                    bool activeCellSet = false;
                    for (int i = currentCellColumnIndex - 1; i >= 0; i--)
                    {
                        if (this._dgvData.Columns[i].Visible)
                        {
                            activeCellSet = true;
                            this._dgvData.CurrentCell = this._dgvData[i, currentCellRowIndex];
                            break;
                        }
                    }

                    if (!activeCellSet)
                    {
                        // move right by one visible column
                        for (int i = currentCellColumnIndex + 1; i < this._dgvData.ColumnCount; i++)
                        {
                            if (this._dgvData.Columns[i].Visible)
                            {
                                activeCellSet = true;
                                this._dgvData.CurrentCell = this._dgvData[i, currentCellRowIndex];
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    // do nothing, the last visible column in the data grid view was hidden; can't select cell
                }
            }
        }


        #endregion

        #region "Mouse Events"

        /// <summary>
        /// A right-click moves the current cell to the clicked cell, so the context menu opened on
        /// MouseUp acts on that cell.
        /// </summary>
        private void _dgvData_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            DataGridView.HitTestInfo hit = this._dgvData.HitTest(e.X, e.Y);

            if (hit == null)
            {
                return;
            }

            // Header and row-header hits have a negative index and leave the current cell
            // unchanged.
            if (hit.ColumnIndex >= 0 && hit.RowIndex >= 0)
            {
                this._dgvData.CurrentCell = this._dgvData[hit.ColumnIndex, hit.RowIndex];
            }
        }

        /// <summary>
        /// The context menu opens on button release, at the mouse position relative to the grid.
        /// </summary>
        private void _dgvData_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.cmsResult.Show(this._dgvData, e.X, e.Y);
            }
        }

        /// <summary>
        /// Does the same right-click cell selection for the pivoted grid, which has its own context
        /// menu.
        /// </summary>
        private void _dgvDataPivoted_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            DataGridView.HitTestInfo hit = this._dgvDataPivoted.HitTest(e.X, e.Y);

            if (hit == null)
            {
                return;
            }

            if (hit.ColumnIndex >= 0 && hit.RowIndex >= 0)
            {
                this._dgvDataPivoted.CurrentCell = this._dgvDataPivoted[hit.ColumnIndex, hit.RowIndex];
            }
        }

        private void _dgvDataPivoted_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.cmsResultPivoted.Show(this._dgvDataPivoted, e.X, e.Y);
            }
        }

        /// <summary>
        /// The pivoted grid handles only F8, which toggles back through the same pivot handler.
        /// </summary>
        private void _dgvDataPivoted_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F8 && e.Control == false && e.Shift == false && e.Alt == false)
            {
                this.tsbResultPivot_Click(null, null);
                e.SuppressKeyPress = true;
            }
        }

        #endregion


        #region "Menu Events"

        /// <summary>
        /// Menu entries for Copy Special and Sum Selection do nothing until the query has
        /// completed.
        /// </summary>
        private void tsmiCopySpecial_Click(object sender, EventArgs e)
        {
            if (this.usrState != QueryStateEnum.Complete)
            {
                return;
            }
            usrCopySpecial();

        }

        private void tsmiResultPivotedCopySpecial_Click(object sender, EventArgs e)
        {
            if (this.usrState != QueryStateEnum.Complete)
            {
                return;
            }

            usrCopySpecial();
        }

        /// <summary>
        /// Opens the Copy Special dialog on whichever grid is showing, seeds it with the saved
        /// options, and saves back the options the dialog holds afterwards.
        /// </summary>
        private void usrCopySpecial()
        {
            if (this.usrState != QueryStateEnum.Complete)
            {
                return;
            }

            sbDataGridView dgv = null;

            // When pivoted, the pivoted grid's layout is what gets copied.
            if (this.usrIsPivoted)
            {
                dgv = this._dgvDataPivoted;
            }
            else
            {
                dgv = this._dgvData;
            }

            using (frmCopySpecial frm = new frmCopySpecial())
            {
                frm.ApplFormat = clsAppSettings.CopySpecial_Format;
                frm.ApplWrapColumnText = clsAppSettings.CopySpecial_WrapColumnText;
                frm.ApplFixedWidthWrapLength = clsAppSettings.CopySpecial_FixedWidthWrapLength;
                frm.ApplFixedWidthColumnSpacing = clsAppSettings.CopySpecial_FixedWithColumnLength;
                frm.ApplColumnDividers = clsAppSettings.CopySpecial_ColumnDividers;
                frm.ApplRowDividers = clsAppSettings.CopySpecial_RowDividers;
                frm.ApplIncludeRowNumbers = clsAppSettings.CopySpecial_IncludeRowNumbers;
                frm.ApplHtmlFontSize = clsAppSettings.CopySpecial_HtmlFontSize;
                frm.DataGrid = dgv;
                // The dialog is modal. The options are read back once it closes, whatever button
                // closed it.
                frm.ShowDialog(clsApp.AppForm);
                // IsImmediateExecute is false while the eight options are written and set back to
                // true after the last one.
                clsAppSettings.IsImmediateExecute = false;
                clsAppSettings.CopySpecial_Format = frm.ApplFormat;
                clsAppSettings.CopySpecial_WrapColumnText = frm.ApplWrapColumnText;
                clsAppSettings.CopySpecial_FixedWidthWrapLength = frm.ApplFixedWidthWrapLength;
                clsAppSettings.CopySpecial_FixedWithColumnLength = frm.ApplFixedWidthColumnSpacing;
                clsAppSettings.CopySpecial_ColumnDividers = frm.ApplColumnDividers;
                clsAppSettings.CopySpecial_RowDividers = frm.ApplRowDividers;
                clsAppSettings.CopySpecial_IncludeRowNumbers = frm.ApplIncludeRowNumbers;
                clsAppSettings.CopySpecial_HtmlFontSize = frm.ApplHtmlFontSize;
                clsAppSettings.IsImmediateExecute = true;

            }

        }

        /// <summary>
        /// Copies the current column's name, delimited for the database type found from the
        /// connection string.
        /// </summary>
        private void tsmiCopyColumnNameToClipboard_Click(object sender, EventArgs e)
        {
            if (this._dgvData.CurrentCell == null)
            {
                return;
            }
            else
            {
                Clipboard.SetText(clsDb.DelimitStringSQL(this._dgvData.Columns[this._dgvData.CurrentCell.ColumnIndex].Name, clsDb.DatabaseType(this._connectionString)));
            }
        }

        /// <summary>
        /// Column arrangement, sorting and filtering through this dialog work only on the normal
        /// grid and are skipped while pivoted.
        /// </summary>
        private void tsbResultAdvancedSortingAndFiltering_Click(object sender, EventArgs e)
        {
            if (this.usrIsPivoted)
            {
                return;
            }

            // The last dialog size goes in by ref and the size comes back out, then is saved so
            // the next dialog opens at the same size.
            int lastWidth = clsAppSettings.dbView_ArrangeColumns_LastWidth;
            int lastHeight = clsAppSettings.dbView_ArrangeColumns_LastHeight;

            this._dgvData.usrArrangeColumns(clsApp.AppForm, ref lastWidth, ref lastHeight, this.Text, true);

            this.usrStatusbarFilterText = this._dgvData.usrRowFilterDisplayText;
            this.usrStatusbarSortText = this._dgvData.usrSortedColumnText;

            clsAppSettings.dbView_ArrangeColumns_LastWidth = lastWidth;
            clsAppSettings.dbView_ArrangeColumns_LastHeight = lastHeight;
        }

        /// <summary>
        /// After sorting, the text box shows the grid's sort expression and the status bar shows
        /// the sorted column text.
        /// </summary>
        private void tsmiResultSortAscending_Click(object sender, EventArgs e)
        {
            this._dgvData.usrColumnSortAscending();
            this.txtSort.Text = this._dgvData.usrRowSort;
            this.usrStatusbarSortText = this._dgvData.usrSortedColumnText;
        }

        private void tsmiResultSortDescending_Click(object sender, EventArgs e)
        {
            this._dgvData.usrColumnSortDescending();
            this.txtSort.Text = this._dgvData.usrRowSort;
            this.usrStatusbarSortText = this._dgvData.usrSortedColumnText;
        }

        /// <summary>
        /// Adds a filter on the current cell's value to the existing filter, then mirrors the
        /// filter text into txtFilter and the status bar.
        /// </summary>
        private void tsmiResultFilter_Click(object sender, EventArgs e)
        {
            this._dgvData.usrFilterOnCurrentCellAdditive();
            this.txtFilter.Text = this._dgvData.usrRowFilter;
            this.usrStatusbarFilterText = this._dgvData.usrRowFilterDisplayText;
        }

        private void tsmiResultSumSelection_Click(object sender, EventArgs e)
        {
            if (this.usrState != QueryStateEnum.Complete)
            {
                return;
            }

            usrShowSumSelection();
        }

        private void tsmiResultPivotedSumSelected_Click(object sender, EventArgs e)
        {
            if (this.usrState != QueryStateEnum.Complete)
            {
                return;
            }

            usrShowSumSelection();
        }

        /// <summary>
        /// Sums the selection of the grid that is showing, chosen by usrIsPivoted.
        /// </summary>
        private void usrShowSumSelection()
        {
            if (this.usrIsPivoted)
            {
                this._dgvDataPivoted.usrShowSumSelection();
            }
            else
            {
                this._dgvData.usrShowSumSelection();
            }
        }

        /// <summary>
        /// Sets a fixed-width font on every column that holds a selected cell in the normal grid.
        /// </summary>
        private void tsmiResultFontFixedColumn_Click(object sender, EventArgs e)
        {
            if (this._dgvData.CurrentCell == null)
            {
                return;
            }

            // colIndice removes repeated columns, so a column with many selected cells gets one
            // new Font, not one for each cell.
            List<int> colIndice = new List<int>();

            for (int i = 0; i < this._dgvData.SelectedCells.Count; i++)
            {
                if (colIndice.Contains(this._dgvData.SelectedCells[i].ColumnIndex) == false)
                {
                    colIndice.Add(this._dgvData.SelectedCells[i].ColumnIndex);
                    this._dgvData.Columns[this._dgvData.SelectedCells[i].ColumnIndex].DefaultCellStyle.Font = new Font("Consolas", 10f);
                }
            }
        }

        #endregion

        #region "Context Menus"

        /// <summary>
        /// The check mark is taken from _isDetailVisible each time the menu opens, so it matches
        /// the detail pane even after F4 or toolbar toggles.
        /// </summary>
        private void cmsResultPivoted_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.tsmiResultPivotedSelectedCellDetail.Checked = this._isDetailVisible;
        }

        #endregion
    }
}
