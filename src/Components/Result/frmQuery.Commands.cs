/*
 * Runs the context-menu and toolbar commands of a query result window: freezing columns, profiling
 * columns, counting distinct values, comparing two rows in an external tool, colouring rows by
 * value, pivoting, hiding empty columns, sizing, copying and saving. Most commands act on the
 * normal grid _dgvData, and several do nothing unless usrState is Complete. The pivot, copy and
 * width commands check usrIsPivoted to pick or skip the pivoted grid. cmsResult_Opening sets
 * _resultIsFrozen, and tsmiResultFreeze_Click reads it, so the menu must open before the freeze
 * item is clicked. Profile and distinct results are built as new DataTables and passed to
 * clsApp.ResultsShowDataTable, with the log text attached.
 */
using DaldaTra.Common;
using DaldaTra.SQL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace dbView.Components.Result
{
    public partial class frmQuery : DockContent
    {
        #region Events - Other

        #region mnuResult
        /// <summary>
        /// Sets up the result context menu just before it shows. It sets the freeze item's label
        /// and the shared _resultIsFrozen flag, and it shows number or date format items only for
        /// the column types under the current selection.
        /// </summary>
        private void cmsResult_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // On these early returns only the freeze item is disabled. The freeze label, the
            // detail check mark and the format items keep whatever state the previous opening left
            // them in.
            if (usrState != QueryStateEnum.Complete) { tsmiResultFreeze.Enabled = false; return; }
            if (_dgvData.CurrentCell == null) { tsmiResultFreeze.Enabled = false; return; }

            // Any one frozen column counts as a frozen result. The flag is reset here so the click
            // handler sees the state at this opening and not an older one.
            _resultIsFrozen = false;
            for (int i = 0; i < _dgvData.ColumnCount; i++)
            {
                if (_dgvData.Columns[i].Frozen)
                {
                    _resultIsFrozen = true;
                    break;
                }
            }

            if (_resultIsFrozen)
            {
                tsmiResultFreeze.Text = "Unfreeze Columns";
            }
            else
            {
                tsmiResultFreeze.Text = "Freeze Column";

            }

            // Mirrors the detail pane state so the menu check mark matches what is on screen.
            tsmiResultSelectedCellDetail.Checked = _isDetailVisible;

            if (_dgvData.CurrentCell != null)
            {
                bool dateColumnSelected = false;
                bool numericColumnSelected = false;
                // Holds the column indexes already checked, so a column is classified once however
                // many of its cells are selected.
                List<int> _ci = new List<int>();
                for (int i = 0; i < _dgvData.SelectedCells.Count; i++)
                {
                    if (!_ci.Contains(_dgvData.SelectedCells[i].ColumnIndex))
                    {
                        _ci.Add(_dgvData.SelectedCells[i].ColumnIndex);
                        // Matches on the lower-cased short type name. For example, a column of
                        // type Int32 gives "int32" and counts as numeric. Types not listed, such
                        // as Byte or String, leave both flags unchanged.
                        switch (_dgvData.Columns[_dgvData.SelectedCells[i].ColumnIndex].ValueType.Name.ToLower())
                        {
                            case "datetime":
                                dateColumnSelected = true;
                                break;
                            case "int16":
                            case "int32":
                            case "int64":
                            case "uint16":
                            case "uint32":
                            case "uint64":
                            case "decimal":
                            case "double":
                            case "single":
                                numericColumnSelected = true;
                                break;
                            default:
                                break;
                        }
                    }
                }
                // A selection that spans a date column and a numeric column shows both groups of
                // format items.
                tsmiResultFormatNumber_separator.Visible = numericColumnSelected;
                tsmiResultFormatNumber_9990.Visible = numericColumnSelected;
                tsmiResultFormatNumber_9_990.Visible = numericColumnSelected;
                tsmiResultFormatNumber_9990_00.Visible = numericColumnSelected;
                tsmiResultFormatDate_mmddyyyy_separator.Visible = dateColumnSelected;
                tsmiResultFormatDate_mmddyyyy.Visible = dateColumnSelected;
                tsmiResultFormatDate_mmddyyyy_hhmmss.Visible = dateColumnSelected;
                tsmiResultFormatDate_mmddyyyy_hhmmss_fff.Visible = dateColumnSelected;
                tsmiResultFormatDate_yyyymmdd_separator.Visible = dateColumnSelected;
                tsmiResultFormatDate_yyyymmdd.Visible = dateColumnSelected;
                tsmiResultFormatDate_yyyymmdd_hhmmss.Visible = dateColumnSelected;
                tsmiResultFormatDate_yyyymmdd_hhmmss_fff.Visible = dateColumnSelected;
            }
        }
        #endregion

        #region tsmiResultFreeze
        /// <summary>
        /// Freezes up to the current column or unfreezes everything, depending on the flag
        /// cmsResult_Opening set.
        /// </summary>
        private void tsmiResultFreeze_Click(object sender, EventArgs e)
        {
            if (!_resultIsFrozen)
            {
                // Works in display order, not collection order, because the user may have dragged
                // columns into a new position.
                int di = _dgvData.Columns[_dgvData.CurrentCell.ColumnIndex].DisplayIndex;
                // Builds one shared style copied from the grid default with a grey background, so
                // frozen columns look different from scrolling ones.
                DataGridViewCellStyle style = new DataGridViewCellStyle(_dgvData.DefaultCellStyle);
                style.BackColor = Color.WhiteSmoke;
                for (int i = 0; i < _dgvData.ColumnCount; i++)
                {
                    // Only the column at the current display position is marked Frozen. The
                    // DataGridView then freezes every column to its left as well. For example,
                    // with the cursor in the third displayed column, display indexes 0 to 2 stay
                    // fixed and all three turn grey.
                    if (_dgvData.Columns[i].DisplayIndex == di)
                    {
                        _dgvData.Columns[i].Frozen = true;
                    }

                    if (_dgvData.Columns[i].DisplayIndex <= di)
                    {
                        _dgvData.Columns[i].DefaultCellStyle = style;
                    }
                }
            }
            else
            {
                for (int i = 0; i < _dgvData.ColumnCount; i++)
                {
                    _dgvData.Columns[i].Frozen = false;
                    // Putting back the grid's default style removes the grey background the freeze
                    // step applied.
                    _dgvData.Columns[i].DefaultCellStyle = _dgvData.DefaultCellStyle;
                }
            }
        }
        #endregion

        #region tsmiResultProfile
        /// <summary>
        /// Builds one profile record per grid column by scanning every cell. It then turns the
        /// records into a summary table with one row per column and shows it as a new result.
        /// </summary>
        private void tsmiResultProfile_Click(object sender, EventArgs e)
        {
            if (_dgvData.RowCount == 0) { return; }

            List<clsProfileResult> profile = new List<clsProfileResult>();
            for (int col = 0; col < _dgvData.ColumnCount; col++)
            {
                profile.Add(new clsProfileResult());

                // Each cell counts as either null (DBNull) or populated. Only populated cells go
                // on to the distinct and per-type checks.
                for (int row = 0; row < _dgvData.RowCount; row++)
                {
                    if (_dgvData[col, row].Value == DBNull.Value)
                    {
                        profile[col].NullCount++;
                    }
                    else
                    {
                        profile[col].PopulatedCount++; ;

                        string val = _dgvData[col, row].Value.ToString();
                        // Distinct values are compared by their string form, and empty strings are
                        // left out of the distinct set.
                        if (val.Length > 0 && !profile[col].DistinctValues.Contains(val))
                        {
                            profile[col].DistinctValues.Add(val);
                        }

                        // Dispatches on the full type name, such as "System.Int32". Boolean
                        // columns get only the null, populated and distinct counts.
                        string type = _dgvData.Columns[col].ValueType.ToString();
                        decimal vd;
                        DateTime vdt;
                        switch (type)
                        {
                            case "System.Boolean":
                                break;
                            case "System.Byte":
                            case "System.SByte":
                            case "System.Int16":
                            case "System.Int32":
                            case "System.Int64":
                            case "System.UInt16":
                            case "System.UInt32":
                            case "System.UInt64":
                            case "System.Single":
                            case "System.Double":
                            case "System.Decimal":
                                // Parses the text form with NumberStyles.Float and the current
                                // culture. A value that cannot fit, such as a Double of 1e300,
                                // becomes Decimal.MaxValue. Its negative counterpart "-1e300"
                                // becomes Decimal.MinValue, so extreme values still push the min
                                // or max to the edge.
                                if (!Decimal.TryParse(val, System.Globalization.NumberStyles.Float, null, out vd))
                                {
                                    vd = val.StartsWith("-") ? Decimal.MinValue : Decimal.MaxValue; // past decimal's range
                                }
                                if (vd < profile[col].NumericMinValue) { profile[col].NumericMinValue = vd; }
                                if (vd > profile[col].NumericMaxValue) { profile[col].NumericMaxValue = vd; }
                                break;
                            case "System.DateTime":
                                // DateTime cells are cast directly, so no text round trip can lose
                                // precision.
                                vdt = (DateTime)_dgvData[col, row].Value;
                                if (vdt < profile[col].DateTimeMinValue) { profile[col].DateTimeMinValue = vdt; }
                                if (vdt > profile[col].DateTimeMaxValue) { profile[col].DateTimeMaxValue = vdt; }
                                break;
                            case "System.String":
                                // Sorts string cells into buckets. "" is empty. "   " is blank. "
                                // a" counts as leading whitespace and "a " as trailing. " a " adds
                                // to both the leading and the trailing counters.
                                if (_dgvData[col, row].Value.ToString().Length == 0)
                                {
                                    profile[col].StringEmptyCount++;
                                }
                                else if (_dgvData[col, row].Value.ToString().Trim().Length == 0)
                                {
                                    profile[col].StringBlankCount++;
                                }
                                else
                                {
                                    if (_dgvData[col, row].Value.ToString().TrimStart().Length != _dgvData[col, row].Value.ToString().Length)
                                    {
                                        profile[col].StringLeadingWhitespaceCount++;
                                    }
                                    if (_dgvData[col, row].Value.ToString().TrimEnd().Length != _dgvData[col, row].Value.ToString().Length)
                                    {
                                        profile[col].StringTrailingWhitespaceCount++;
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            DataTable dt = new DataTable();
            // Column order here fixes the positional indexes used in the cleanup loop below: 4 is
            // null, 5 is populated, 7 is distinct, 8 to 11 are the string counters, 12 and 13 are
            // the numeric bounds, and 14 and 15 are the date bounds.
            dt.Columns.Add("#", Type.GetType("System.Int32"));
            dt.Columns.Add("column", Type.GetType("System.String"));
            dt.Columns.Add("type", Type.GetType("System.String"));
            dt.Columns.Add("total", Type.GetType("System.Int32"));
            dt.Columns.Add("null", Type.GetType("System.Int32"));
            dt.Columns.Add("populated", Type.GetType("System.Int32"));
            dt.Columns.Add("pct_populated", Type.GetType("System.Decimal"));
            dt.Columns.Add("distinct", Type.GetType("System.Int32"));
            dt.Columns.Add("string_empty", Type.GetType("System.Int32"));
            dt.Columns.Add("string_blank", Type.GetType("System.Int32"));
            dt.Columns.Add("string_lead_ws", Type.GetType("System.Int32"));
            dt.Columns.Add("string_trail_ws", Type.GetType("System.Int32"));
            dt.Columns.Add("numeric_min", Type.GetType("System.Decimal"));
            dt.Columns.Add("numeric_max", Type.GetType("System.Decimal"));
            dt.Columns.Add("datetime_min", Type.GetType("System.DateTime"));
            dt.Columns.Add("datetime_max", Type.GetType("System.DateTime"));
            // BeginLoadData pauses notifications and constraint checks while the rows are added.
            // EndLoadData below turns them back on.
            dt.BeginLoadData();
            for (int col = 0; col < _dgvData.ColumnCount; col++)
            {
                dt.Rows.Add(new object[] { col + 1,
                    _dgvData.Columns[col].Name,
                    _dgvData.Columns[col].ValueType.ToString(),
                    profile[col].TotalCount,
                    profile[col].NullCount,
                    profile[col].PopulatedCount,
                    profile[col].PopulatedPercent,
                    profile[col].DistinctCount,
                    profile[col].StringEmptyCount,
                    profile[col].StringBlankCount,
                    profile[col].StringLeadingWhitespaceCount,
                    profile[col].StringTrailingWhitespaceCount,
                    profile[col].NumericMinValue,
                    profile[col].NumericMaxValue,
                    profile[col].DateTimeMinValue,
                    profile[col].DateTimeMaxValue
                });
            }
            dt.EndLoadData();

            // Turns values that mean "nothing recorded" into nulls so the summary grid shows
            // blanks. Zero counts become null. Any min or max still at its type's extreme also
            // becomes null, so a column with no numbers or dates gets no bounds. Total and
            // pct_populated are always shown.
            foreach (DataRow row in dt.Rows)
            {
                if ((int)row[5] <= 0) { row[5] = DBNull.Value; }
                if ((int)row[4] <= 0) { row[4] = DBNull.Value; }
                if ((int)row[7] <= 0) { row[7] = DBNull.Value; }
                if ((int)row[8] <= 0) { row[8] = DBNull.Value; }
                if ((int)row[9] <= 0) { row[9] = DBNull.Value; }
                if ((int)row[10] <= 0) { row[10] = DBNull.Value; }
                if ((int)row[11] <= 0) { row[11] = DBNull.Value; }
                if ((decimal)row[12] == Decimal.MaxValue) { row[12] = DBNull.Value; }
                if ((decimal)row[13] == Decimal.MinValue) { row[13] = DBNull.Value; }
                if ((DateTime)row[14] == DateTime.MaxValue) { row[14] = DBNull.Value; }
                if ((DateTime)row[15] == DateTime.MinValue) { row[15] = DBNull.Value; }
            }

            // The profile opens as its own result, titled from usrName, with this window's log
            // text attached for context.
            clsApp.ResultsShowDataTable("profile " + usrName, dt, "Profile of " + usrName + Environment.NewLine + Environment.NewLine + stxLog.Text);
        }
        #endregion

        #region tsmiResultDistinctValuesToNewDataset
        /// <summary>
        /// Counts how often each value appears in the current cell's column. It then opens the
        /// counts as a new result with a percentage and a text bar chart.
        /// </summary>
        private void tsmiResultDistinctValuesToNewDataset_Click(object sender, EventArgs e)
        {
            if (_dgvData.CurrentCell == null) { return; }

            // Keys are the cell objects themselves, so values of different types never merge.
            // Every null cell shares the single DBNull.Value key.
            Dictionary<object, int> distinct = new Dictionary<object, int>();
            for (int row = 0; row < _dgvData.RowCount; row++)
            {
                object value = _dgvData[_dgvData.CurrentCell.ColumnIndex, row].Value;
                if (!distinct.ContainsKey(value))
                {
                    distinct.Add(value, 0);
                }
                distinct[value]++;
            }

            DataTable dt = new DataTable();
            // The value column takes the source DataTable's type at the grid column's index, so
            // keys keep their type in the new table.
            dt.Columns.Add(_dgvData.Columns[_dgvData.CurrentCell.ColumnIndex].Name, _dtData.Columns[_dgvData.Columns[_dgvData.CurrentCell.ColumnIndex].Index].DataType);
            dt.Columns.Add("Count", Type.GetType("System.Int32"));
            dt.Columns.Add("Percent", Type.GetType("System.Decimal"));
            dt.Columns.Add("Graph", Type.GetType("System.String"));
            dt.BeginLoadData();
            foreach (var key in distinct.Keys)
            {
                // The percentage is taken over all grid rows. For example, 3 of 200 rows gives
                // 1.5, which is kept at three decimals, and (int)1.5 draws one asterisk.
                double p = ((double)distinct[key] / _dgvData.RowCount) * 100;
                // Below 1 percent the bar would have zero asterisks, so a single '-' marks the
                // value instead. For example, 1 of 200 rows gives 0.5.
                if (p < 1)
                {
                    dt.Rows.Add(new object[] { key, distinct[key], Math.Round(p, 3), '-' });
                }
                else
                {
                    dt.Rows.Add(new object[] { key, distinct[key], Math.Round(p, 3), new string('*', (int)p) });
                }
            }
            dt.EndLoadData();

            clsApp.ResultsShowDataTable("distinct " + usrName + "." + _dgvData.Columns[_dgvData.CurrentCell.ColumnIndex].Name, dt, "Distinct of " + usrName + "." + _dgvData.Columns[_dgvData.CurrentCell.ColumnIndex].Name + Environment.NewLine + Environment.NewLine + stxLog.Text);
        }
        #endregion

        #region tsmiResultCompareSelectedRows
        /// <summary>
        /// Writes the two selected rows as "[column] == value" lines, each followed by an 80-dash
        /// rule. It then opens the two text files side by side in the configured external compare
        /// program.
        /// </summary>
        private void tsmiResultCompareSelectedRows_Click(object sender, EventArgs e)
        {
            if (_dgvData.RowCount == 0) { return; }
            // Needs exactly two whole selected rows. SelectedRows[0] becomes the left file and
            // SelectedRows[1] the right file.
            if (_dgvData.SelectedRows.Count != 2) { return; }

            StringBuilder s1 = new StringBuilder();
            for (int i = 0; i < _dgvData.SelectedRows[0].Cells.Count; i++)
            {
                s1.AppendFormat("[{0}] == {1}", _dgvData.Columns[i].Name, _dgvData.SelectedRows[0].Cells[i].Value.ToString());
                s1.AppendLine();
                s1.AppendLine(new string('-', 80));
            }

            StringBuilder s2 = new StringBuilder();
            for (int i = 0; i < _dgvData.SelectedRows[1].Cells.Count; i++)
            {
                s2.AppendFormat("[{0}] == {1}", _dgvData.Columns[i].Name, _dgvData.SelectedRows[1].Cells[i].Value.ToString());
                s2.AppendLine();
                s2.AppendLine(new string('-', 80));
            }

            if (!clsApp.ExternalCompareUtilityDefined()) { return; }

            // Fixed file names in the application temp folder, opened with append set to false, so
            // each compare overwrites the previous pair.
            string fp1 = string.Format("{0}\\left.txt", clsAppSettings.Application_TempDataFolder_DbView);
            string fp2 = string.Format("{0}\\right.txt", clsAppSettings.Application_TempDataFolder_DbView);
            using (StreamWriter m = new StreamWriter(fp1, false))
            {
                m.WriteLine(s1.ToString());
                m.Flush();
                m.Close();
            }
            using (StreamWriter m = new StreamWriter(fp2, false))
            {
                m.WriteLine(s2.ToString());
                m.Flush();
                m.Close();
            }
            // Both paths are wrapped in quotes so folders that contain spaces still arrive as two
            // arguments.
            clsAppUtility.StartProcess(clsAppSettings.Application_ExternalCompareUtility, string.Format("\"{0}\" \"{1}\"", fp1, fp2));
        }
        #endregion

        #region tsmiResultCompareColorizeRows
        /// <summary>
        /// Colours whole rows by the value in the current cell's column. The first six distinct
        /// values, in the order they appear, each get one of six pastel colours.
        /// </summary>
        private void tsmiResultCompareColorizeRows_Click(object sender, EventArgs e)
        {
            if (_dgvData.CurrentCell == null) { return; }

            List<Color> colors = new List<Color>() { Color.Lavender, Color.LightCyan, Color.Honeydew, Color.Ivory, Color.PapayaWhip, Color.MistyRose };
            List<object> values = new List<object>();

            for (int row = 0; row < _dgvData.RowCount; row++)
            {
                object value = _dgvData[_dgvData.CurrentCell.ColumnIndex, row].Value;
                // values keeps first-appearance order, so a value's colour depends on where it
                // first shows up. It does not depend on the value itself.
                if (!values.Contains(value)) { values.Add(value); }
                for (int col = 0; col < _dgvData.ColumnCount; col++)
                {
                    // Clearing first means rows whose value is the seventh distinct value or later
                    // lose any colour a previous run gave them. For example, index 6 is not below
                    // colors.Count of 6.
                    _dgvData[col, row].Style.BackColor = Color.Empty;
                    if (values.IndexOf(value) < colors.Count)
                    {
                        _dgvData[col, row].Style.BackColor = colors[values.IndexOf(value)];
                    }
                }
            }
        }
        #endregion

        #region tsbResultToggleDataText
        /// <summary>
        /// Switches between the log text and the data panel. The button caption names the view a
        /// click will show next.
        /// </summary>
        private void tsbResultToggleDataText_Click(object sender, EventArgs e)
        {
            if (usrState != QueryStateEnum.Complete) { return; }

            if (stxLog.Visible)
            {
                stxLog.Visible = false;
                pnlData.Visible = true;
                tsbResultToggleDataText.Text = "log";
            }
            else
            {
                stxLog.Visible = true;
                pnlData.Visible = false;
                tsbResultToggleDataText.Text = "data";
            }

            // Every other toolbar button is enabled only while the data is visible, because those
            // buttons act on the grid.
            for (int i = 0; i < tsResult.Items.Count; i++)
            {

                if (tsResult.Items[i] is ToolStripButton && tsResult.Items[i] != tsbResultToggleDataText)
                {
                    tsResult.Items[i].Enabled = !stxLog.Visible;
                }
            }
        }
        #endregion

        #region tsbResultPivot
        /// <summary>
        /// Only flips the property. The usrIsPivoted setter does the actual pivot or unpivot.
        /// </summary>
        private void tsbResultPivot_Click(object sender, EventArgs e)
        {
            if (usrState != QueryStateEnum.Complete) { return; }

            if (_dgvData.RowCount == 0) { return; }

            usrIsPivoted = !usrIsPivoted;
        }
        #endregion

        #region tsbResultRerun
        private void tsbResultRerun_Click(object sender, EventArgs e)
        {
            if (usrState != QueryStateEnum.Complete) { return; }

            // A set of type ScriptOnly cannot be rerun from here.
            if (usrSet.Type == SQLStatementSetTypeEnum.ScriptOnly) { return; }

            // Reinitialises this window before the result manager starts, so the new run fills a
            // cleared window.
            usrInitialize();
            clsApp.StartResultManager();
        }
        #endregion

        #region tsbResultReset
        /// <summary>
        /// Puts the grid back to its initial view: no frozen columns, not pivoted, no sorting or
        /// filtering, original column order, and default formatting.
        /// </summary>
        private void tsbResultReset_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < _dgvData.ColumnCount; i++)
            {
                _dgvData.Columns[i].Frozen = false;
            }

            usrIsPivoted = false;
            // Calls the click handlers directly with null arguments to reuse their reset logic.
            tsbResultRemoveSorting_Click(null, null);
            tsbResultRemoveFiltering_Click(null, null);
            if (_dgvData != null) { _dgvData.usrResetColumnOrder(); }
            usrFormatDataGridView();
        }
        #endregion

        #region usrIsPivoted
        /// <summary>
        /// True while the pivoted grid exists and its panel is showing. Setting it rebuilds or
        /// drops the pivoted grid and switches panels and toolbar state to match.
        /// </summary>
        public bool usrIsPivoted
        {
            get
            {
                if (_dgvDataPivoted == null) { return false; }
                return pnlDataPivot.Visible;
            }

            set
            {
                // Without both grids the setter does nothing, and the getter then keeps returning
                // false.
                if (_dgvData == null || _dgvDataPivoted == null) { return; }

                this.tsbResultPivot.Checked = value;
                // Each of these toolbar buttons works on the normal grid, so they are disabled
                // while the pivot is showing and enabled again when it is removed.
                this.tsbResultFilterSort.Enabled = !this.tsbResultPivot.Checked;
                this.tsbResultRerun.Enabled = !this.tsbResultPivot.Checked;
                this.tsbResultShowWhitespace.Enabled = !this.tsbResultPivot.Checked;
                this.tsbResultReset.Enabled = !this.tsbResultPivot.Checked;
                this.tsbResultAdvancedSortingAndFiltering.Enabled = !this.tsbResultPivot.Checked;
                this.tsbResultColumnSizeFull.Enabled = !this.tsbResultPivot.Checked;
                this.tsbResultColumnSizeDataOnly.Enabled = !this.tsbResultPivot.Checked;
                this.tsbResultFind.Enabled = !this.tsbResultPivot.Checked;
                this.tsbResultSaveText.Enabled = !this.tsbResultPivot.Checked;
                this.tsbResultSaveExcel.Enabled = !this.tsbResultPivot.Checked;
                this.tsbResultSaveDatabase.Enabled = !this.tsbResultPivot.Checked;
                this.tsbResultHideNullColumns.Enabled = !this.tsbResultPivot.Checked;

                if (value)
                {
                    // Pivots the current selection, capped at the column count set in the
                    // application settings.
                    _dgvDataPivoted.DataSource = _dgvData.usrPivotSelection(clsAppSettings.dbView_MaxPivotColumns);
                    _dgvDataPivoted.usrAutoSizeRows();
                    if (_dgvDataPivoted.Columns.Count > 0)
                    {
                        // Keeps the first pivoted column in place while scrolling sideways. That
                        // column holds the source column names, which the colour loop below relies
                        // on.
                        _dgvDataPivoted.Columns[0].Frozen = true;
                    }
                    for (int i = 0; i < _dgvDataPivoted.Columns.Count; i++)
                    {
                        // The pivot table is a fixed layout, so header clicks are not allowed to
                        // sort it.
                        _dgvDataPivoted.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                    pnlDataPivot.Visible = true;
                    pnlDataNormal.Visible = false;
                    // The find and filter panels drive the normal grid, so they are hidden while
                    // pivoted and brought back in the else branch.
                    pnlResultFind.Visible = false;
                    pnlResultFilterSort.Visible = false;
                    tsslResultPivotSize.Text = usrResultPivotSizeAsText;
                    ssResultPivot.AutoSize = false; // under Mono the strip and its fixed-size label keep a height of almost the whole panel
                    ssResultPivot.Height = _DEFAULT_SS_RESULT_HEIGHT;
                    tsslResultPivotPosition.Height = tsslResultPosition.Height;
                    _dgvDataPivoted.usrAutoSizeCols(-1, 300);

                    //set column foreground colors to match
                    for (int i = 0; i < _dgvDataPivoted.Rows.Count; i++)
                    {
                        for (int c = 0; c < _dgvDataPivoted.Columns.Count; c++)
                        {
                            // Looks up each pivoted row's source column by the name in its first
                            // cell. It then copies that column's text colour across the whole row,
                            // so formatting survives the pivot.
                            _dgvDataPivoted[c, i].Style.ForeColor = _dgvData.Columns[_dgvDataPivoted[0, i].Value.ToString()].DefaultCellStyle.ForeColor;
                        }
                    }
                    _dgvDataPivoted.Focus();
                    // Calls the selection handler directly so the status bar shows the pivoted
                    // grid's position right away.
                    _dgvDataPivoted_SelectionChanged(null, null);
                }
                else
                {
                    // Unbinding frees the pivot data. The panels then come back to the state their
                    // toolbar buttons record.
                    _dgvDataPivoted.DataSource = null;
                    pnlDataPivot.Visible = false;
                    pnlDataNormal.Visible = true;
                    pnlResultFind.Visible = this.tsbResultFind.Checked;
                    pnlResultFilterSort.Visible = this.tsbResultFilterSort.Checked;
                    _dgvData.Focus();
                    _dgvData_SelectionChanged(null, null);
                }
            }
        }
        #endregion

        #region tsmiResultHideNullColumns
        /// <summary>
        /// Hides every column whose cells are all DBNull.Value. Any non-null value, even an empty
        /// string, keeps a column visible.
        /// </summary>
        private void tsmiResultHideNullColumns_Click(object sender, EventArgs e)
        {
            //hide columns that are null in every row
            if (usrState != QueryStateEnum.Complete) { return; }

            for (int i = 0; i < _dgvData.ColumnCount; i++)
            {
                bool isAllNulls = true;
                for (int r = 0; r < _dgvData.RowCount; r++)
                {
                    if (_dgvData[i, r].Value != DBNull.Value)
                    {
                        isAllNulls = false;
                        break;
                    }
                }
                if (isAllNulls) { _dgvData.Columns[i].Visible = false; }
            }
        }
        #endregion

        #region tsbResultColumnSizeFull
        private void tsbResultColumnSizeFull_Click(object sender, EventArgs e)
        {
            usrSetResultColumnWidths(true);
        }
        #endregion

        #region tsbResultColumnSizeDataOnly
        private void tsbResultColumnSizeDataOnly_Click(object sender, EventArgs e)
        {
            usrSetResultColumnWidths(false);
        }
        #endregion

        #region usrSetResultColumnWidths
        /// <summary>
        /// Sizes columns to their displayed cells, with or without headers, then caps each width at
        /// 300 pixels. Does nothing while the pivot is showing.
        /// </summary>
        private void usrSetResultColumnWidths(bool isIncludeHeader)
        {
            if (_dgvData.DataSource == null) { return; }
            if (usrIsPivoted) { return; }

            if (isIncludeHeader)
            {
                _dgvData.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            }
            else
            {
                _dgvData.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCellsExceptHeader);
            }
            for (int i = 0; i < _dgvData.ColumnCount; i++)
            {
                // The cap keeps one long value from pushing the other columns off screen.
                _dgvData.Columns[i].Width = Math.Min(300, _dgvData.Columns[i].Width);
            }
        }
        #endregion

        #region tsbResultShowWhitespace
        private void tsbResultShowWhitespace_Click(object sender, EventArgs e)
        {
            if (usrState != QueryStateEnum.Complete) { return; }
            if (_dgvData.DataSource == null) { return; }

            // Flips the grid's whitespace display and sets the button's check state from what the
            // grid reports afterwards.
            _dgvData.usrShowWhitespace(!_dgvData.usrIsWhitespaceVisible);
            this.tsbResultShowWhitespace.Checked = _dgvData.usrIsWhitespaceVisible;
        }
        #endregion

        #region tsbResultCopySpecialFixedWidth
        /// <summary>
        /// Copies the grid that is on screen, pivoted or normal, to the clipboard as fixed-width
        /// text.
        /// </summary>
        private void tsbResultCopySpecialFixedWidth_Click(object sender, EventArgs e)
        {
            DaldaTra.Controls.sbDataGridView.sbDataGridView d;
            if (usrIsPivoted) { d = _dgvDataPivoted; } else { d = _dgvData; }
            clsAppUtility.SetClipboardText(d.usrDataTableToString(0, false, false, false, 2).ToString());
            clsApp.AppForm.usrStatusShowMsg("selection copied to clipboard as fixed-width text", 3);

        }
        #endregion

        #region tsbResultCopySpecialHTML
        /// <summary>
        /// Copies the grid that is on screen to the clipboard as HTML.
        /// </summary>
        private void tsbResultCopySpecialHTML_Click(object sender, EventArgs e)
        {
            DaldaTra.Controls.sbDataGridView.sbDataGridView d;
            if (usrIsPivoted) { d = _dgvDataPivoted; } else { d = _dgvData; }
            clsAppUtility.SetClipboardHTML(d.usrDataTableToHTML(10).ToString());
            clsApp.AppForm.usrStatusShowMsg("selection copied to clipboard in html format", 3);

        }
        #endregion

        #region usrStatusbarFilterText
        /// <summary>
        /// Setting the filter text also colours the label. It gets the plain control colour when
        /// the text equals _NONE and the highlight colour otherwise.
        /// </summary>
        private string usrStatusbarFilterText
        {
            get { return tsslResultFilter.Text; }
            set
            {
                tsslResultFilter.Text = value;
                if (tsslResultFilter.Text.Equals(_NONE))
                {
                    tsslResultFilter.BackColor = SystemColors.Control;
                }
                else
                {
                    tsslResultFilter.BackColor = _colorHighlight;
                }
                // Pins the status strip back to its default height after each text change.
                ssResult.Height = _DEFAULT_SS_RESULT_HEIGHT;
            }
        }
        #endregion

        #region usrStatusbarSortText
        /// <summary>
        /// Works like the filter text above, but for the sort label.
        /// </summary>
        private string usrStatusbarSortText
        {
            get { return tsslResultSort.Text; }
            set
            {
                tsslResultSort.Text = value;
                if (tsslResultSort.Text.Equals(_NONE))
                {
                    tsslResultSort.BackColor = SystemColors.Control;
                }
                else
                {
                    tsslResultSort.BackColor = _colorHighlight;
                }
                ssResult.Height = _DEFAULT_SS_RESULT_HEIGHT;
            }
        }
        #endregion

        #region usrStatusbarSizeText
        private string usrStatusbarSizeText
        {
            get { return tsslResultSize.Text; }
            set
            {
                tsslResultSize.Text = value;
                // A size text that ends in "(truncated)" turns dark red. usrResultSizeAsText
                // produces that suffix when _resultIsTruncated is set.
                if (value.EndsWith("(truncated)"))
                {
                    tsslResultSize.ForeColor = Color.DarkRed;
                }
                else
                {
                    tsslResultSize.ForeColor = SystemColors.ControlText;
                }
            }
        }
        #endregion

        #region usrResultSizeAsText
        private string usrResultSizeAsText
        {
            get
            {
                // For example, 150 rows and 8 columns of a truncated result give "150 rows x 8
                // cols (truncated)".
                return $"{_dgvData.RowCount} rows x {_dgvData.ColumnCount} cols{(_resultIsTruncated ? " (truncated)" : String.Empty)}";
            }
        }
        #endregion

        #region usrResultPivotSizeAsText
        private string usrResultPivotSizeAsText
        {
            get
            {
                // For example, a 12 by 4 pivot gives "12 rows x 4 cols (pivoted)".
                return $"{_dgvDataPivoted.RowCount} rows x {_dgvDataPivoted.ColumnCount} cols{" (pivoted)"}";
            }
        }
        #endregion

        #region tsbResultFind
        private void tsbResultFind_Click(object sender, EventArgs e)
        {
            // Find works only on the normal grid, so clicks are ignored while the pivot panel is
            // showing.
            if (!pnlDataNormal.Visible) { return; }

            usrToggleResultFindPanel();
            // A search runs only when the toggle has just opened the panel.
            if (pnlResultFind.Visible) { usrFind(); }
        }
        #endregion

        #region tsbResultSaveText
        private void tsbResultSaveText_Click(object sender, EventArgs e)
        {
            // The save commands pass the window title as the name, the normal grid as the data and
            // the log text as the description.
            clsApp.SaveDataTableToTabDelimitedFile(this.Text, _dgvData, stxLog.Text);
        }
        #endregion

        #region tsbResultSaveExcel
        private void tsbResultSaveExcel_Click(object sender, EventArgs e)
        {
            clsApp.SaveDataTableToExcelFile(this.Text, _dgvData, stxLog.Text);
        }
        #endregion

        #region tsbResultSaveDatabase
        private void tsbResultSaveDatabase_Click(object sender, EventArgs e)
        {
            clsApp.SaveDataTableToSqliteTable(this.Text, _dgvData, stxLog.Text);
        }
        #endregion

        #region tsbResultHideNullColumns
        /// <summary>
        /// Hides columns whose cells are all blank after trimming. DBNull gives an empty string
        /// here. With Shift held, "-" and any text that parses to zero, such as "0.00", also count
        /// as blank.
        /// </summary>
        private void tsbResultHideNullColumns_Click(object sender, EventArgs e)
        {
            //hide columns that are null in every row
            if (usrState != QueryStateEnum.Complete) { return; }

            bool isShiftKeyDown = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
            for (int i = 0; i < _dgvData.ColumnCount; i++)
            {
                bool isAllNulls = true;
                for (int r = 0; r < _dgvData.RowCount; r++)
                {
                    string v = _dgvData[i, r].Value.ToString().Trim();
                    if (isShiftKeyDown && v.Equals("-"))
                    {
                        v = string.Empty;
                    }
                    else if (isShiftKeyDown)
                    {
                        double d = -1;
                        // With Shift held, a value that does not parse as a number stays as it is
                        // and keeps the column visible.
                        if (double.TryParse(v, out d) && d == 0)
                        {
                            v = string.Empty;
                        }
                    }
                    if (v.Length > 0)
                    {
                        isAllNulls = false;
                        break;
                    }
                }

                if (isAllNulls) { _dgvData.Columns[i].Visible = false; }
            }

            //if all columns are hidden, It would be hard to undo the change, so, show the first column.
            bool isAtLeastOneColumnVisible = false;
            // Stops at the first visible column. If none is found, the first column is shown again
            // so there is still a visible column to work from.
            for (int i = 0; i < _dgvData.ColumnCount; i++)
            {
                isAtLeastOneColumnVisible = _dgvData.Columns[i].Visible;
                if (isAtLeastOneColumnVisible) { break; }
            }
            if (!isAtLeastOneColumnVisible)
            {
                clsApp.AppMessageBoxInfo("At least on column must remain visible.\n\nSetting first column to visible.");
                _dgvData.Columns[0].Visible = true;
            }
        }
        #endregion

        #region tsmiResultPivotedSelectedCellDetail
        /// <summary>
        /// The pivoted and normal detail menu items both go to the same show/hide detail handler.
        /// </summary>
        private void tsmiResultPivotedSelectedCellDetail_Click(object sender, EventArgs e)
        {
            tsbResultShowHideDetail_Click(null, null);
        }
        #endregion

        #region tsmiResultSelectedCellDetail
        private void tsmiResultSelectedCellDetail_Click(object sender, EventArgs e)
        {
            tsbResultShowHideDetail_Click(null, null);
        }
        #endregion

        #endregion
    }
}
