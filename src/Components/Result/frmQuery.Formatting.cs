/*
 * Handles the query result form's toolbar, menu and panel events for two grids, the normal
 * `_dgvData` grid and the pivoted `_dgvDataPivoted` grid. Cell highlighting, column number and
 * date formats, row filter and sort, and regex find, conditional format and highlight are all
 * passed to the grid's own `usr*` members; this code adds input checks and status or message
 * feedback. The detail panes of both grids share one `_isDetailVisible` flag and one word-wrap
 * setting, so a change from either grid's toolbar updates both. Column formats, filter, sort and
 * the regex tools act only on the normal grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;


namespace dbView.Components.Result
{
    public partial class frmQuery : DockContent
    {
        /// <summary>
        /// Flips the shared detail flag and shows or hides both splitters and both detail panels
        /// together. The close buttons on each detail toolbar also route here, so closing either
        /// pane hides both.
        /// </summary>
        private void tsbResultShowHideDetail_Click(object sender, EventArgs e)
        {
            _isDetailVisible = !_isDetailVisible;

            splDetail.Visible = _isDetailVisible;
            splPivotDetail.Visible = _isDetailVisible;

            pnlDataNormalDetail.Visible = _isDetailVisible;
            pnlDataPivotDetail.Visible = _isDetailVisible;

            tsbResultShowHideDetail.Checked = _isDetailVisible;

            if (_isDetailVisible)
            {
                // On each show the normal detail panel is resized to a third of the form width,
                // e.g. a 900-pixel form gives a 300-pixel panel. Any width the user dragged to
                // earlier is lost.
                pnlDataNormalDetail.Width = this.Width / 3;

                // *** force detail display ***
                _dgvData_SelectionChanged(_dgvData, null);
                
                // The current cell is cleared and then restored so the grid raises its
                // current-cell change again. That lets any handler tied to it refresh the newly
                // shown pane. If no cell is current, it stays null.
                DataGridViewCell currentCell = _dgvData.CurrentCell;
                _dgvData.CurrentCell = null;
                _dgvData.CurrentCell = currentCell;

                // The pivoted grid gets the same third-width sizing and the same refresh sequence
                // as the normal grid.
                pnlDataPivotDetail.Width = this.Width / 3;

                // *** force detail display ***
                _dgvDataPivoted_SelectionChanged(_dgvDataPivoted, null);

                currentCell = _dgvDataPivoted.CurrentCell;
                _dgvDataPivoted.CurrentCell = null;
                _dgvDataPivoted.CurrentCell = currentCell;
            }
        }



        /// <summary>
        /// The normal-grid highlight menu items each pass a fixed color to the shared helper. The
        /// magenta, green and cyan entries use pale RGB tints, not the full named colors.
        /// </summary>
        private void tsmiResultHighlightYellow_Click(object sender, EventArgs e)
        {
            usrHighlightSelection(_dgvData, Color.Yellow);
        }
        private void tsmiResultHighlightMagenta_Click(object sender, EventArgs e)
        {
            usrHighlightSelection(_dgvData, Color.FromArgb(255, 192, 255));
        }
        private void tsmiResultHighlightGreen_Click(object sender, EventArgs e)
        {
            usrHighlightSelection(_dgvData, Color.FromArgb(192, 255, 192));
        }
        private void tsmiResultHighlightCyan_Click(object sender, EventArgs e)
        {
            usrHighlightSelection(_dgvData, Color.FromArgb(192, 255, 255));
        }
        private void tsmiResultHighlightNone_Click(object sender, EventArgs e)
        {
            usrHighlightSelectionNone(_dgvData);
        }

        /// <summary>
        /// The pivoted-grid menu items mirror the normal-grid ones exactly, with only the target
        /// grid changed.
        /// </summary>
        private void tsmiResultPivotedHighlightYellow_Click(object sender, EventArgs e)
        {
            usrHighlightSelection(_dgvDataPivoted, Color.Yellow);
        }
        private void tsmiResultPivotedHighlightMagenta_Click(object sender, EventArgs e)
        {
            usrHighlightSelection(_dgvDataPivoted, Color.FromArgb(255, 192, 255));
        }
        private void tsmiResultPivotedHighlightGreen_Click(object sender, EventArgs e)
        {
            usrHighlightSelection(_dgvDataPivoted, Color.FromArgb(192, 255, 192));
        }
        private void tsmiResultPivotedHighlightCyan_Click(object sender, EventArgs e)
        {
            usrHighlightSelection(_dgvDataPivoted, Color.FromArgb(192, 255, 255));
        }
        private void tsmiResultPivotedHighlightNone_Click(object sender, EventArgs e)
        {
            usrHighlightSelectionNone(_dgvDataPivoted);
        }

        /// <summary>
        /// Sets the cell-level back color on every selected cell in a visible column. Selected
        /// cells in hidden columns are skipped. It returns at once when the grid has no current
        /// cell, which covers an empty grid. Every cell is visited, so the cost grows with rows
        /// times columns, not with the size of the selection.
        /// </summary>
        private void usrHighlightSelection(DataGridView dgv, Color color)
        {
            if (dgv.CurrentCell == null)
                return;

            for (int rIndex = 0; rIndex < dgv.RowCount; rIndex++)
            {
                for (int cIndex = 0; cIndex < dgv.ColumnCount; cIndex++)
                {
                    if (dgv.Columns[cIndex].Visible && dgv[cIndex, rIndex].Selected)
                    {
                        dgv[cIndex, rIndex].Style.BackColor = color;
                    }
                }
            }
        }
        /// <summary>
        /// Undoes highlighting by setting the cell's own `Style` to null, so the cell falls back to
        /// inherited column and row styles. This also drops any other cell-level style, not just
        /// the back color. The guards and the visible-column rule match `usrHighlightSelection`.
        /// </summary>
        private void usrHighlightSelectionNone(DataGridView dgv)
        {
            if (dgv.CurrentCell == null)
                return;

            for (int rIndex = 0; rIndex < dgv.RowCount; rIndex++)
            {
                for (int cIndex = 0; cIndex < dgv.ColumnCount; cIndex++)
                {
                    if (dgv.Columns[cIndex].Visible && dgv[cIndex, rIndex].Selected)
                    {
                        dgv[cIndex, rIndex].Style = null;
                    }
                }
            }
        }



        /// <summary>
        /// The number and date menu items each pass a .NET custom format string. Number formats
        /// only change cells holding numeric values, and date formats only change cells holding
        /// date values; other values display unchanged.
        /// </summary>
        private void tsmiResultFormatNumber_9990_Click(object sender, EventArgs e)
        {
            usrApplyFormatToSelectedColumns("###0");
        }
        private void tsmiResultFormatNumber_9_990_Click(object sender, EventArgs e)
        {
            usrApplyFormatToSelectedColumns("#,##0");
        }
        private void tsmiResultFormatNumber_9990_00_Click(object sender, EventArgs e)
        {
            usrApplyFormatToSelectedColumns("#,##0.00");
        }

        private void tsmiResultFormatDate_mmddyyyy_Click(object sender, EventArgs e)
        {
            usrApplyFormatToSelectedColumns("MM/dd/yyyy");
        }
        private void tsmiResultFormatDate_mmddyyyy_hhmmss_Click(object sender, EventArgs e)
        {
            usrApplyFormatToSelectedColumns("MM/dd/yyyy HH:mm:ss");
        }
        private void tsmiResultFormatDate_mmddyyyy_hhmmss_fff_Click(object sender, EventArgs e)
        {
            usrApplyFormatToSelectedColumns("MM/dd/yyyy HH:mm:ss.fff");
        }
        private void tsmiResultFormatDate_yyyymmdd_Click(object sender, EventArgs e)
        {
            usrApplyFormatToSelectedColumns("yyyy-MM-dd");
        }
        private void tsmiResultFormatDate_yyyymmdd_hhmmss_Click(object sender, EventArgs e)
        {
            usrApplyFormatToSelectedColumns("yyyy-MM-dd HH:mm:ss");
        }
        private void tsmiResultFormatDate_yyyymmdd_hhmmss_fff_Click(object sender, EventArgs e)
        {
            usrApplyFormatToSelectedColumns("yyyy-MM-dd HH:mm:ss.fff");
        }

        /// <summary>
        /// Applies the format to the whole column of each selected cell, not just the selected
        /// cells, and only on the normal grid. The list removes duplicates: selecting cells in
        /// columns 2, 2 and 5 gives [2, 5], so there are two writes. Nothing happens without a
        /// current cell.
        /// </summary>
        private void usrApplyFormatToSelectedColumns(string format)
        {
            if (_dgvData.CurrentCell == null)
                return;

            List<int> formattedColumnIndexes = new List<int>();
            for (int i = 0; i < _dgvData.SelectedCells.Count; i++)
            {
                if (!formattedColumnIndexes.Contains(_dgvData.SelectedCells[i].ColumnIndex))
                {
                    formattedColumnIndexes.Add(_dgvData.SelectedCells[i].ColumnIndex);
                    _dgvData.Columns[_dgvData.SelectedCells[i].ColumnIndex].DefaultCellStyle.Format = format;
                }
            }
        }

        /// <summary>
        /// Enter applies only the filter. `SuppressKeyPress` stops the Return key from also
        /// reaching the text box.
        /// </summary>
        private void txtFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                usrResultApplyFilter();
            }
        }
        
        private void txtSort_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                usrResultApplySort();
            }
        }

        /// <summary>
        /// Runs the filter and then the sort. Each has its own try/catch, so an invalid filter
        /// still lets the sort be applied.
        /// </summary>
        private void btnApplyFilterSort_Click(object sender, EventArgs e)
        {
            usrResultApplyFilter();
            usrResultApplySort();
        }
        
        /// <summary>
        /// The grid's setter is only called when the trimmed text differs, which avoids re-applying
        /// an unchanged filter. If the setter or the display-text read throws, the user sees the
        /// exception message and the previous filter is written back. The status bar then keeps its
        /// old text.
        /// </summary>
        private void usrResultApplyFilter()
        {
            string savedRowFilter = _dgvData.usrRowFilter;
            try
            {
                if (_dgvData.usrRowFilter != txtFilter.Text.Trim())
                    _dgvData.usrRowFilter = txtFilter.Text.Trim();

                usrStatusbarFilterText = _dgvData.usrRowFilterDisplayText;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Invalid Filter",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                _dgvData.usrRowFilter = savedRowFilter;
            }
        }

        /// <summary>
        /// Follows the same pattern as the filter: write only on change, refresh the status bar
        /// from the grid, and restore the old sort if an exception is thrown.
        /// </summary>
        private void usrResultApplySort()
        {
            string savedRowSort = _dgvData.usrRowSort;
            try
            {
                if (_dgvData.usrRowSort != txtSort.Text.Trim())
                    _dgvData.usrRowSort = txtSort.Text.Trim();

                usrStatusbarSortText = _dgvData.usrSortedColumnText;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Invalid Sort",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                _dgvData.usrRowSort = savedRowSort;
            }
        }
        
        /// <summary>
        /// Clears both the text box and the grid's filter, so the next apply doesn't re-send stale
        /// text. Then the status bar is refreshed from the grid's display text.
        /// </summary>
        private void usrResultClearFilter()
        {
            txtFilter.Text = string.Empty;
            _dgvData.usrRowFilter = string.Empty;
            
            usrStatusbarFilterText = _dgvData.usrRowFilterDisplayText;
        }

        private void usrResultClearSort()
        {
            txtSort.Text = string.Empty;
            _dgvData.usrRowSort = string.Empty;

            usrStatusbarSortText = _dgvData.usrSortedColumnText;
        }

        private void btnClearFilterSort_Click(object sender, EventArgs e)
        {
            usrResultClearFilter();
            usrResultClearSort();
        }

        /// <summary>
        /// Does the same work as `usrResultClearFilter`; the toolbar button simply repeats it
        /// inline.
        /// </summary>
        private void tsbResultRemoveFiltering_Click(object sender, EventArgs e)
        {
            txtFilter.Text = string.Empty;
            _dgvData.usrRowFilter = string.Empty;

            usrStatusbarFilterText = _dgvData.usrRowFilterDisplayText;
        }

        private void tsbResultRemoveSorting_Click(object sender, EventArgs e)
        {
            txtSort.Text = string.Empty;
            _dgvData.usrRowSort = string.Empty;

            usrStatusbarSortText = _dgvData.usrSortedColumnText;
        }

        /// <summary>
        /// The filter/sort panel can only be toggled while the normal grid panel is visible. The
        /// button's checked state is taken from the panel's new visibility so the two stay in step.
        /// </summary>
        private void tsbResultFilterSort_Click(object sender, EventArgs e)
        {
            if (!pnlDataNormal.Visible)
                return;

            pnlResultFilterSort.Visible = !pnlResultFilterSort.Visible;
            tsbResultFilterSort.Checked = pnlResultFilterSort.Visible;
        }

        /// <summary>
        /// Both link labels open a fixed documentation page through the shell via `Process.Start`.
        /// </summary>
        private void lnkMSDNRowFilter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://msdn2.microsoft.com/en-us/library/system.data.dataview.rowfilter.aspx");
        }
        private void lnkMSDNRowSort_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://msdn2.microsoft.com/en-us/library/system.data.dataview.sort.aspx");
        }



        /// <summary>
        /// Reads the panel's current visibility, inverts it and writes that value to both the panel
        /// and the toolbar button, keeping them in step.
        /// </summary>
        private void usrToggleResultFindPanel()
        {
            bool isFindPanelVisible = !pnlResultFind.Visible;
            pnlResultFind.Visible = isFindPanelVisible;
            tsbResultFind.Checked = isFindPanelVisible;
        }

        /// <summary>
        /// Opens the find panel if it is hidden, but never closes it. It seeds the search box with
        /// the current cell's trimmed formatted text when that text is not blank. The seeded text
        /// is later used as a regex pattern, so characters such as '.' or '(' in the cell act as
        /// pattern syntax.
        /// </summary>
        private void usrFind()
        {
            if (!pnlDataNormal.Visible)
                return;

            if (!pnlResultFind.Visible)
                usrToggleResultFindPanel();

            if (_dgvData.CurrentCell != null 
                && _dgvData.CurrentCell.FormattedValue.ToString().Trim().Length > 0)
            {
                txtResultFind.Text = _dgvData.CurrentCell.FormattedValue.ToString().Trim();
            }

            txtResultFind.Focus();
        }

        /// <summary>
        /// The three message helpers share one label and set its text color: the default for
        /// cleared, maroon for errors and green for success.
        /// </summary>
        private void usrClearResultFindMessage()
        {
            lblResultFindMessage.Text = string.Empty;
            lblResultFindMessage.ForeColor = SystemColors.ControlText;
        }
        private void usrSetResultFindMessageError(string message)
        {
            lblResultFindMessage.Text = message;
            lblResultFindMessage.ForeColor = Color.Maroon;
        }
        private void usrSetResultFindMessageOK(string message)
        {
            lblResultFindMessage.Text = message;
            lblResultFindMessage.ForeColor = Color.Green;
        }

        /// <summary>
        /// Changing the option checkbox clears any message, since the message may no longer match
        /// the current options.
        /// </summary>
        private void chkResultFind_CheckedChanged(object sender, EventArgs e)
        {
            usrClearResultFindMessage();
        }

        /// <summary>
        /// Any key press clears the last message. Enter runs Find Next through the click handler
        /// with null arguments, which it ignores.
        /// </summary>
        private void txtResultFind_KeyDown(object sender, KeyEventArgs e)
        {
            usrClearResultFindMessage();

            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                btnResultFindNext_Click(null, null);
            }
        }

        private void btnResultFindNext_Click(object sender, EventArgs e)
        {
            usrIsFind(false);
        }
        private void btnResultFindPrevious_Click(object sender, EventArgs e)
        {
            usrIsFind(true);
        }

        /// <summary>
        /// The trimmed search text is compiled as a regex, with ignore-case taken from the
        /// checkbox. A blank pattern does nothing, and an invalid pattern shows the parser's
        /// message. The search itself, including direction, by-column order and active-column-only,
        /// is done by the grid's `usrFindRegex`.
        /// </summary>
        private void usrIsFind(bool isFindPrevious)
        {
            usrClearResultFindMessage();

            if (txtResultFind.Text.Trim().Length == 0)
                return;

            Regex regEx;
            try
            {
                regEx = new Regex(txtResultFind.Text.Trim(), (chkResultFindIgnoreCase.Checked) ? RegexOptions.IgnoreCase : RegexOptions.None);
            }
            catch (Exception ex)
            {
                usrSetResultFindMessageError("error: " + ex.Message);
                return;
            }

            bool isFound = _dgvData.usrFindRegex(regEx, chkResultFindSearchByColumn.Checked, isFindPrevious, chkResultFindActiveColumnOnly.Checked);
            if (!isFound)
            {
                // When the search fails but the current cell still matches, a match was already
                // reached earlier, so the message says "no further" matches. Otherwise it reports
                // that nothing matches at all.
                if (_dgvData.CurrentCell != null
                     && _dgvData.usrFindRegexMatch(_dgvData.CurrentCell.ColumnIndex, _dgvData.CurrentCell.RowIndex, regEx))
                {
                    usrSetResultFindMessageError("no further matches found for: '" + txtResultFind.Text.Trim() + "'");
                    return;
                }

                usrSetResultFindMessageError("no matches found for: '" + txtResultFind.Text.Trim() + "'");
            }
        }

        /// <summary>
        /// Opens a regular-expression reference page through the shell.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://docs.microsoft.com/en-us/dotnet/standard/base-types/regular-expression-language-quick-reference");
        }

        /// <summary>
        /// Each color button copies its own back color into the sample box. The sample box's fore
        /// and back colors are what conditional formatting reads later.
        /// </summary>
        private void btnResultForeColor_Click(object sender, EventArgs e)
        {
            txtSampleColor.ForeColor = ((Button)sender).BackColor;
        }

        private void btnResultBackColor_Click(object sender, EventArgs e)
        {
            txtSampleColor.BackColor = ((Button)sender).BackColor;
        }

        /// <summary>
        /// Compiles the pattern with the same rules as find, then passes the sample box's colors
        /// and the two checkbox options to the grid's `usrConditionalFormat`.
        /// </summary>
        private void btnResultFormat_Click(object sender, EventArgs e)
        {
            usrClearResultFindMessage();

            if (txtResultFind.Text.Trim().Length == 0)
                return;

            Regex regEx;
            try
            {
                regEx = new Regex(txtResultFind.Text.Trim(), (chkResultFindIgnoreCase.Checked) ? RegexOptions.IgnoreCase : RegexOptions.None);
            }
            catch (Exception ex)
            {
                usrSetResultFindMessageError("error: " + ex.Message);
                return;
            }

            _dgvData.usrConditionalFormat(regEx, txtSampleColor.ForeColor, txtSampleColor.BackColor, chkIsResetUnmatchedValues.Checked, chkIsColorEntireRow.Checked);
        }

        /// <summary>
        /// The highlight color is chosen from the highlight button's image index, so the image
        /// shown and the color applied stay tied. Any index without a case, including yellow's,
        /// falls to the default of pure yellow.
        /// </summary>
        private void btnResultHighlight_Click(object sender, EventArgs e)
        {
            usrClearResultFindMessage();

            if (txtResultFind.Text.Trim().Length == 0)
                return;

            Regex regEx;
            try
            {
                regEx = new Regex(txtResultFind.Text.Trim(), (chkResultFindIgnoreCase.Checked) ? RegexOptions.IgnoreCase : RegexOptions.None);
            }
            catch (Exception ex)
            {
                usrSetResultFindMessageError("error: " + ex.Message);
                return;
            }

            Color highlightColor;
            switch (btnResultHighlight.ImageIndex)
            {
                case _resultHighlightIndexGreen:
                    highlightColor = Color.FromArgb(192, 255, 192);
                    break;
                case _resultHighlightIndexCyan:
                    highlightColor = Color.FromArgb(192, 255, 255);
                    break;
                case _resultHighlightIndexMagenta:
                    highlightColor = Color.FromArgb(255, 192, 255);
                    break;
                default:
                    highlightColor = Color.FromArgb(255, 255, 0);
                    break;
            }

            int rows = _dgvData.usrHighlight(regEx, highlightColor);
            // Builds a singular or plural message: 1 gives "1 match found" and 3 gives "3 matches
            // found". A count of 0 is shown in the error color.
            string message = String.Format("{0} match{1} found", rows, (rows == 1) ? string.Empty : "es");
            if (rows == 0)
                usrSetResultFindMessageError(message);
            else
                usrSetResultFindMessageOK(message);
        }

        /// <summary>
        /// Any sender other than the green, cyan or magenta buttons ends at the final line and
        /// selects yellow.
        /// </summary>
        private void btnResultHighlightColor_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;

            // *** btnResultHighlight.ImageIndex is base 0 ***
            // 00 Yellow
            // 01 Green
            // 02 Cyan
            // 03 Magenta

            if (btn == btnResultHighlightGreen)
            {
                btnResultHighlight.ImageIndex = _resultHighlightIndexGreen;
                return;
            }

            if (btn == btnResultHighlightCyan)
            {
                btnResultHighlight.ImageIndex = _resultHighlightIndexCyan;
                return;
            }

            if (btn == btnResultHighlightMagenta)
            {
                btnResultHighlight.ImageIndex = _resultHighlightIndexMagenta;
                return;
            }

            btnResultHighlight.ImageIndex = _resultHighlightIndexYellow;
        }

        /// <summary>
        /// Both wrap buttons pass their own checked state at click time to one helper, which copies
        /// it to both detail viewers and both buttons.
        /// </summary>
        private void tsbDataNormalDetailWrap_Click(object sender, EventArgs e)
        {
            usrToggleDetailWordWrapState(tsbDataNormalDetailWrap.Checked);
        }

        private void tsbDataPivotDetailWrap_Click(object sender, EventArgs e)
        {
            usrToggleDetailWordWrapState(tsbDataPivotDetailWrap.Checked);
        }

        /// <summary>
        /// Word wrap is one setting for both detail views. Setting both `Checked` flags keeps the
        /// other grid's button in step with the one clicked.
        /// </summary>
        private void usrToggleDetailWordWrapState(bool isWrapText)
        {
            stxDetail.IsWordWrapEnabled = isWrapText;
            tsbDataNormalDetailWrap.Checked = isWrapText;

            stxDetailPivot.IsWordWrapEnabled = isWrapText;
            tsbDataPivotDetailWrap.Checked = isWrapText;
        }

        private void tsbDataNormalDetailClose_Click(object sender, EventArgs e)
        {
            tsbResultShowHideDetail_Click(null, null);
        }

        private void tsbDataPivotDetailClose_Click(object sender, EventArgs e)
        {
            tsbResultShowHideDetail_Click(null, null);
        }

        /// <summary>
        /// Disposes the designer `components` container only on explicit disposal, then lets
        /// `DockContent` release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
