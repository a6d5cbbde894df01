/*
 * A DataGridView subclass for showing query results. Filtering and sorting go through the bound
 * table's DataView, via the View property. Find, highlight and conditional formatting run a Regex
 * over each cell's text. The selection can be pivoted, summed, or copied as aligned text or HTML,
 * and the whole view can be exported to a delimited file. Keyboard shortcuts only raise events;
 * the owner decides what to do and calls back into the usr methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DaldaTra.Controls.sbDataGridView
{
    /// <summary>
    /// The result grid: a DataGridView over a DataTable with filtering and sorting through the table's
    /// view, regular-expression find and highlight, pivoting of the selection, sums of the selection,
    /// highlighting of nulls, empty strings and whitespace, and copying as fixed-width text or HTML.
    /// </summary>
    public class sbDataGridView : DataGridView
    {
        /// <summary>
        /// When set, OnCellFormatting shows blanks and line breaks as visible marks. Only the
        /// displayed text changes, not the data.
        /// </summary>
        private bool _isWhitespaceVisible;

        /// <summary>
        /// Raised by OnKeyDown. With no subscriber, the key falls through to the DataGridView.
        /// </summary>
        public event GridCommandDelegate CopySpecial;
        public event GridCommandDelegate SumSelection;
        public event GridCommandDelegate Find;

        public sbDataGridView()
        {
            // Draws through an off-screen buffer to reduce flicker when scrolling large results.
            DoubleBuffered = true;
        }

        public bool usrIsHighlightNullValues { get; set; }
        public bool usrIsHighlightEmptyStrings { get; set; }
        public bool usrIsHighlightWhitespace { get; set; }
        public Color usrNullValueBackgroundColor { get; set; }
        public Color usrEmptyStringBackgroundColor { get; set; }
        public Color usrWhitespaceBackgroundColor { get; set; }

        /// <summary>
        /// A DataTable source yields its DefaultView, and a DataView source yields itself. Any
        /// other source yields null. The filter and sort setters therefore need one of those two
        /// sources.
        /// </summary>
        private DataView View
        {
            get { return DataSource is DataTable ? ((DataTable)DataSource).DefaultView : DataSource as DataView; }
        }

        /// <summary>A column's own style names the grid's font: Mono leaves InheritedStyle.Font empty otherwise.</summary>
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            // A font the column already has is kept.
            if (e.Column.DefaultCellStyle.Font == null)
            {
                e.Column.DefaultCellStyle.Font = DefaultCellStyle.Font ?? Font;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            GridCommandDelegate command = null;
            // Ctrl+Shift+C is copy special, Ctrl+Shift+S is sum selection, and Ctrl+F is find.
            if (e.Control && e.Shift && e.KeyCode == Keys.C) { command = CopySpecial; }
            else if (e.Control && e.Shift && e.KeyCode == Keys.S) { command = SumSelection; }
            else if (e.Control && !e.Shift && e.KeyCode == Keys.F) { command = Find; }

            // Only a shortcut with a subscriber is swallowed. Otherwise the base class still sees
            // the key.
            if (command != null)
            {
                command();
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            // Header cells have a negative index and get no highlighting.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) { return; }

            object value = e.Value;
            // Nulls are tested first, because DBNull is not a string.
            if (value == null || value is DBNull)
            {
                if (usrIsHighlightNullValues) { e.CellStyle.BackColor = usrNullValueBackgroundColor; }
            }
            else if (value is string)
            {
                string text = (string)value;
                // An empty string only gets the empty-string colour, never the whitespace colour.
                if (text.Length == 0 && usrIsHighlightEmptyStrings) { e.CellStyle.BackColor = usrEmptyStringBackgroundColor; }
                else if (text.Length > 0 && text.Trim().Length != text.Length && usrIsHighlightWhitespace) { e.CellStyle.BackColor = usrWhitespaceBackgroundColor; }
                if (_isWhitespaceVisible)
                {
                    // A blank becomes a middle dot and a tab a right arrow. A carriage return
                    // becomes a left arrow and a line feed a down arrow. FormattingApplied tells
                    // the grid to use this text as it is.
                    e.Value = text.Replace(' ', '\u00B7').Replace("\t", "\u2192").Replace("\r", "\u2190").Replace("\n", "\u2193");
                    e.FormattingApplied = true;
                }
            }
        }

        #region whitespace

        public bool usrIsWhitespaceVisible
        {
            get { return _isWhitespaceVisible; }
        }

        public void usrShowWhitespace(bool isVisible)
        {
            _isWhitespaceVisible = isVisible;
            // Repaints so the change shows at once.
            Invalidate();
        }

        #endregion

        #region sizes and order

        /// <summary>Sizes each column to its header and its first rows' values (rows -1: all), at most maxWidth.</summary>
        public void usrAutoSizeCols(int rows, int maxWidth)
        {
            using (Graphics g = CreateGraphics())
            {
                foreach (DataGridViewColumn column in Columns)
                {
                    Font font = column.DefaultCellStyle.Font ?? DefaultCellStyle.Font ?? Font;
                    // The header gets 24 pixels of padding and each value 8.
                    float width = g.MeasureString(column.HeaderText, ColumnHeadersDefaultCellStyle.Font ?? Font).Width + 24;
                    // A negative rows value means all rows. A larger count is clamped, so rows 100
                    // over 30 rows measures 30.
                    int count = rows < 0 ? RowCount : Math.Min(rows, RowCount);
                    for (int r = 0; r < count; r++)
                    {
                        object value = this[column.Index, r].FormattedValue;
                        // Measures the formatted value, the text the user sees.
                        width = Math.Max(width, g.MeasureString(Convert.ToString(value), font).Width + 8);
                    }
                    // For example, a widest value of 412.3 pixels with maxWidth 300 gives 300.
                    column.Width = (int)Math.Min(maxWidth, width);
                }
            }
        }

        public void usrAutoSizeRows()
        {
            AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
        }

        public void usrResetColumnOrder()
        {
            foreach (DataGridViewColumn column in Columns)
            {
                // Display order goes back to creation order, and every hidden column is shown
                // again.
                column.DisplayIndex = column.Index;
                column.Visible = true;
            }
        }

        /// <summary>A dialog that orders and shows or hides the columns; width and height are its last size.</summary>
        public void usrArrangeColumns(IWin32Window owner, ref int width, ref int height, string title, bool isAllowHide)
        {
            using (Form frm = new Form())
            {
                frm.Text = "Arrange Columns - " + title;
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.Size = new Size(width, height);
                frm.MinimizeBox = false;
                frm.MaximizeBox = false;
                frm.ShowInTaskbar = false;

                CheckedListBox lst = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                // Columns are listed in their current display order. When hiding is not allowed,
                // every item starts checked.
                foreach (DataGridViewColumn column in Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex))
                {
                    lst.Items.Add(column.Name, column.Visible || !isAllowHide);
                }
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                Button down = new Button { Text = "Down" };
                Button up = new Button { Text = "Up" };
                up.Click += (s, e) => usrMoveItem(lst, -1);
                down.Click += (s, e) => usrMoveItem(lst, 1);
                buttons.Controls.AddRange(new Control[] { cancel, ok, down, up });
                frm.Controls.Add(lst);
                frm.Controls.Add(buttons);
                frm.AcceptButton = ok;
                frm.CancelButton = cancel;

                DialogResult result = frm.ShowDialog(owner);
                // The size is handed back even on Cancel, so the caller can reopen the dialog at
                // the same size.
                width = frm.Width;
                height = frm.Height;
                if (result != DialogResult.OK) { return; }

                for (int i = 0; i < lst.Items.Count; i++)
                {
                    // Items are column names, looked up through the grid's Columns by name.
                    DataGridViewColumn column = Columns[(string)lst.Items[i]];
                    column.DisplayIndex = i;
                    // Without isAllowHide every column ends visible, whatever the check boxes say.
                    column.Visible = !isAllowHide || lst.GetItemChecked(i);
                }
            }
        }

        private static void usrMoveItem(CheckedListBox lst, int step)
        {
            int index = lst.SelectedIndex;
            // Moving past either end, or with nothing selected, does nothing.
            if (index < 0 || index + step < 0 || index + step >= lst.Items.Count) { return; }
            object item = lst.Items[index];
            // The check state is saved before the remove and restored after the insert.
            bool isChecked = lst.GetItemChecked(index);
            lst.Items.RemoveAt(index);
            lst.Items.Insert(index + step, item);
            lst.SetItemChecked(index + step, isChecked);
            lst.SelectedIndex = index + step;
        }

        #endregion

        #region filter and sort through the table's view

        private static string usrBracket(string columnName)
        {
            // Escapes "]" for DataColumn expressions. For example, a]b becomes [a\]b].
            return "[" + columnName.Replace("]", "\\]") + "]";
        }

        /// <summary>The table view's row filter; a wrong filter throws and leaves the old one.</summary>
        public string usrRowFilter
        {
            get { return View == null ? string.Empty : View.RowFilter; }
            set { View.RowFilter = value; }
        }

        public string usrRowFilterDisplayText
        {
            get { return usrRowFilter.Length == 0 ? "(none)" : usrRowFilter; }
        }

        public string usrRowSort
        {
            get { return View == null ? string.Empty : View.Sort; }
            set { View.Sort = value; }
        }

        public string usrSortedColumnText
        {
            get { return usrRowSort.Length == 0 ? "(none)" : usrRowSort; }
        }

        /// <summary>Sorts on the current column; with Ctrl held, after the sort already there.</summary>
        private void usrColumnSort(string direction)
        {
            if (CurrentCell == null || View == null) { return; }
            // Uses DataPropertyName, the bound table's column name, not the header text.
            string sort = usrBracket(Columns[CurrentCell.ColumnIndex].DataPropertyName) + " " + direction;
            // For example, with "[Name] ASC" in place, Ctrl held and descending on Amount gives
            // "[Name] ASC, [Amount] DESC". Without Ctrl the new sort replaces the old one.
            usrRowSort = (ModifierKeys & Keys.Control) == Keys.Control && usrRowSort.Length > 0 ? usrRowSort + ", " + sort : sort;
        }

        public void usrColumnSortAscending()
        {
            usrColumnSort("ASC");
        }

        public void usrColumnSortDescending()
        {
            usrColumnSort("DESC");
        }

        /// <summary>Keeps only the rows whose current column has the current cell's value, on top of the filter there.</summary>
        public void usrFilterOnCurrentCellAdditive()
        {
            if (CurrentCell == null || View == null) { return; }
            string column = usrBracket(Columns[CurrentCell.ColumnIndex].DataPropertyName);
            object value = CurrentCell.Value;
            string condition;
            // Each type gets the literal form DataView expressions accept. Strings are quoted with
            // inner quotes doubled, and dates go between # in invariant form. DateTime is tested
            // before the general IFormattable case because it would pass that test too.
            if (value == null || value is DBNull) { condition = column + " IS NULL"; }
            else if (value is string) { condition = column + " = '" + ((string)value).Replace("'", "''") + "'"; }
            else if (value is DateTime) { condition = column + " = #" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture) + "#"; }
            else if (value is bool) { condition = column + " = " + value; }
            else if (value is IFormattable && value is IConvertible) { condition = column + " = " + ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture); }
            else { condition = "Convert(" + column + ", 'System.String') = '" + (value is TimeSpan ? System.Xml.XmlConvert.ToString((TimeSpan)value) : value.ToString()).Replace("'", "''") + "'"; } // a time span converts as XML writes it
            // For example, "[A] = 1" plus a null cell in B gives "([A] = 1) AND [B] IS NULL".
            usrRowFilter = usrRowFilter.Length == 0 ? condition : "(" + usrRowFilter + ") AND " + condition;
        }

        #endregion

        #region find and highlight

        private string usrCellText(int col, int row)
        {
            object value = this[col, row].Value;
            // Null and DBNull read as an empty string, so a pattern such as ^$ finds them.
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public bool usrFindRegexMatch(int col, int row, Regex regex)
        {
            return regex.IsMatch(usrCellText(col, row));
        }

        /// <summary>Moves to the next (or previous) cell that matches, row by row or column by column; false if none.</summary>
        public bool usrFindRegex(Regex regex, bool byColumn, bool findPrevious, bool activeColumnOnly)
        {
            // Only visible columns are searched, in the order the user sees them.
            List<DataGridViewColumn> columns = Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            if (columns.Count == 0 || RowCount == 0) { return false; }
            if (activeColumnOnly && CurrentCell != null)
            {
                columns = columns.Where(c => c.Index == CurrentCell.ColumnIndex).ToList();
                // Forced to column order, so the search walks down the one remaining column.
                byColumn = true;
            }

            int colCount = columns.Count;
            int total = colCount * RowCount;
            int current = -1;
            if (CurrentCell != null)
            {
                int c = columns.FindIndex(x => x.Index == CurrentCell.ColumnIndex);
                // Each cell gets a single linear position. For example, with 3 columns and 10
                // rows, the cell at column position 1 and row 2 is 2*3+1 = 7 by row and 1*10+2 =
                // 12 by column. The position is -1 with no current cell, so the first step lands
                // on 0.
                if (c >= 0) { current = byColumn ? c * RowCount + CurrentCell.RowIndex : CurrentCell.RowIndex * colCount + c; }
            }

            for (int step = 1; step <= total; step++)
            {
                // The double modulo wraps negatives around. For example, with total 30, current 0
                // and searching backwards, step 1 gives (-1 % 30 + 30) % 30 = 29. Each cell is
                // tried once, and the starting cell comes last.
                int position = ((current + (findPrevious ? -step : step)) % total + total) % total;
                int col = byColumn ? position / RowCount : position % colCount;
                int row = byColumn ? position % RowCount : position / colCount;
                if (usrFindRegexMatch(columns[col].Index, row, regex))
                {
                    // Setting CurrentCell moves the selection and scrolls the cell into view.
                    CurrentCell = this[columns[col].Index, row];
                    return true;
                }
            }
            return false;
        }

        /// <summary>Colours the cells that match; the number of rows that have one.</summary>
        public int usrHighlight(Regex regex, Color color)
        {
            int rows = 0;
            for (int r = 0; r < RowCount; r++)
            {
                bool isRowMatched = false;
                // Covers every column, hidden ones included. Cells coloured by an earlier call
                // keep their colour.
                for (int c = 0; c < ColumnCount; c++)
                {
                    if (usrFindRegexMatch(c, r, regex))
                    {
                        this[c, r].Style.BackColor = color;
                        isRowMatched = true;
                    }
                }
                if (isRowMatched) { rows++; }
            }
            return rows;
        }

        public void usrConditionalFormat(Regex regex, Color foreColor, Color backColor, bool isResetUnmatched, bool isColorEntireRow)
        {
            for (int r = 0; r < RowCount; r++)
            {
                for (int c = 0; c < ColumnCount; c++)
                {
                    if (usrFindRegexMatch(c, r, regex))
                    {
                        // The colour goes on the whole row's default style or on the cell's own
                        // style.
                        DataGridViewCellStyle style = isColorEntireRow ? Rows[r].DefaultCellStyle : this[c, r].Style;
                        style.ForeColor = foreColor;
                        style.BackColor = backColor;
                    }
                    else if (isResetUnmatched && !isColorEntireRow)
                    {
                        this[c, r].Style.ForeColor = Color.Empty;
                        this[c, r].Style.BackColor = Color.Empty;
                    }
                }
            }
        }

        #endregion

        #region selection

        private List<int> usrSelectedRowIndexes()
        {
            // Distinct rows in ascending index order, whatever order they were selected in.
            return SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().OrderBy(r => r).ToList();
        }

        private List<DataGridViewColumn> usrSelectedColumns()
        {
            // Distinct columns in display order.
            return SelectedCells.Cast<DataGridViewCell>().Select(c => Columns[c.ColumnIndex]).Distinct().OrderBy(c => c.DisplayIndex).ToList();
        }

        /// <summary>The selected rows turned on their side: a row a column, a column a selected row (at most maxColumns).</summary>
        public DataTable usrPivotSelection(int maxColumns)
        {
            // Keeps the lowest row indexes. For example, rows 3, 7 and 12 with maxColumns 2 give
            // the columns "row 4" and "row 8".
            List<int> rows = usrSelectedRowIndexes().Take(maxColumns).ToList();
            DataTable dt = new DataTable("pivot");
            dt.Columns.Add("column", typeof(string));
            foreach (int r in rows) { dt.Columns.Add("row " + (r + 1), typeof(string)); }
            // One pivot row for each visible column, labelled with its header. Values are kept as
            // text, and nulls stay DBNull.
            foreach (DataGridViewColumn column in Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex))
            {
                DataRow dr = dt.NewRow();
                dr[0] = column.HeaderText;
                for (int i = 0; i < rows.Count; i++)
                {
                    object value = this[column.Index, rows[i]].Value;
                    dr[i + 1] = value == null || value is DBNull ? DBNull.Value : Convert.ToString(value);
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        public int usrCountSelection()
        {
            // Counts every selected cell, numbers or not.
            return SelectedCells.Count;
        }

        private List<decimal> usrSelectedNumbers()
        {
            List<decimal> numbers = new List<decimal>();
            foreach (DataGridViewCell cell in SelectedCells)
            {
                decimal number;
                // Nulls and booleans are skipped. The text is parsed in the current culture with
                // NumberStyles.Any, which accepts thousands separators, currency signs and
                // parentheses. For example, "(5)" gives -5.
                if (cell.Value != null && !(cell.Value is DBNull) && !(cell.Value is bool) && decimal.TryParse(Convert.ToString(cell.Value, CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                {
                    numbers.Add(number);
                }
            }
            return numbers;
        }

        /// <summary>The sum of the selected numbers, or an empty string when none is a number.</summary>
        public string usrSumSelectionFormatted()
        {
            List<decimal> numbers = usrSelectedNumbers();
            // Up to eight decimals are shown. For example, 1234.5 formats as "1,234.5" under an
            // English culture.
            return numbers.Count == 0 ? string.Empty : numbers.Sum().ToString("#,##0.########");
        }

        public void usrShowSumSelection()
        {
            List<decimal> numbers = usrSelectedNumbers();
            string text = numbers.Count == 0
                ? "No numbers are selected."
                : string.Format("Sum  : {0:#,##0.########}\nCount: {1:#,##0} of {2:#,##0} cells", numbers.Sum(), numbers.Count, SelectedCells.Count);
            MessageBox.Show(FindForm(), text, "Sum Selection", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region copying the selection

        private List<List<string>> usrSelectionCells(out List<DataGridViewColumn> columns, out List<int> rows)
        {
            // Builds the rectangle of the selected rows and selected columns. Unselected cells
            // inside it become empty strings, so an uneven selection still lines up.
            columns = usrSelectedColumns();
            rows = usrSelectedRowIndexes();
            List<List<string>> cells = new List<List<string>>();
            foreach (int r in rows)
            {
                List<string> line = new List<string>();
                foreach (DataGridViewColumn column in columns)
                {
                    DataGridViewCell cell = this[column.Index, r];
                    // FormattedValue goes through OnCellFormatting, so the copy shows text as
                    // displayed, including whitespace marks when they are on.
                    line.Add(cell.Selected ? Convert.ToString(cell.FormattedValue) : string.Empty);
                }
                cells.Add(line);
            }
            return cells;
        }

        /// <summary>
        /// The selection as fixed-width text: columns columnSpacing apart, values wrapped at wrapLength
        /// characters (0: no wrap), with column and row dividers and row numbers on request.
        /// </summary>
        public string usrDataTableToString(int wrapLength, bool isColumnDividers, bool isRowDividers, bool isIncludeRowNumbers, int columnSpacing)
        {
            List<DataGridViewColumn> columns;
            List<int> rows;
            List<List<string>> cells = usrSelectionCells(out columns, out rows);
            List<string> header = columns.Select(c => c.HeaderText).ToList();
            if (isIncludeRowNumbers)
            {
                header.Insert(0, "#");
                // Row numbers are one-based and match the "#" header.
                for (int i = 0; i < cells.Count; i++) { cells[i].Insert(0, (rows[i] + 1).ToString()); }
            }

            // Splits on line feeds after dropping carriage returns, then cuts each line into
            // wrapLength pieces. For example, "abcdefg" with wrapLength 3 gives "abc", "def", "g".
            // Empty text yields one empty piece, so the Max calls below always have an element.
            Func<string, List<string>> wrap = text =>
            {
                List<string> parts = new List<string>();
                foreach (string line in text.Replace("\r", string.Empty).Split('\n'))
                {
                    string rest = line;
                    while (wrapLength > 0 && rest.Length > wrapLength) { parts.Add(rest.Substring(0, wrapLength)); rest = rest.Substring(wrapLength); }
                    parts.Add(rest);
                }
                return parts;
            };

            int[] widths = header.Select(h => h.Length).ToArray();
            foreach (List<string> line in cells)
            {
                // A column's width is its longest header or wrapped piece.
                for (int c = 0; c < widths.Length; c++) { widths[c] = Math.Max(widths[c], wrap(line[c]).Max(p => p.Length)); }
            }
            // With dividers, the spacing minus one is split around "|". For example, columnSpacing
            // 3 gives " | ". Without dividers the gap is columnSpacing blanks.
            string gap = isColumnDividers ? new string(' ', Math.Max(0, columnSpacing - 1) / 2) + "|" + new string(' ', Math.Max(0, columnSpacing - 1) - Math.Max(0, columnSpacing - 1) / 2) : new string(' ', columnSpacing);
            // For example, the gap " | " gives "-+-" between the dash runs. Without column
            // dividers, blanks of the gap's length are used.
            string divider = string.Join(isColumnDividers ? new string('-', gap.Length / 2) + "+" + new string('-', gap.Length - gap.Length / 2 - 1) : new string(' ', gap.Length), widths.Select(w => new string('-', w)).ToArray());

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Join(gap, header.Select((h, c) => h.PadRight(widths[c])).ToArray()).TrimEnd());
            sb.AppendLine(divider);
            foreach (List<string> line in cells)
            {
                List<List<string>> parts = line.Select(wrap).ToList();
                // A row takes as many text lines as its tallest cell. Shorter cells are padded
                // with blank lines.
                int height = parts.Max(p => p.Count);
                for (int h = 0; h < height; h++)
                {
                    sb.AppendLine(string.Join(gap, parts.Select((p, c) => (h < p.Count ? p[h] : string.Empty).PadRight(widths[c])).ToArray()).TrimEnd());
                }
                // Also drawn after the last row.
                if (isRowDividers) { sb.AppendLine(divider); }
            }
            return sb.ToString();
        }

        /// <summary>The selection as an HTML table in the given point size.</summary>
        public string usrDataTableToHTML(int fontSize)
        {
            List<DataGridViewColumn> columns;
            List<int> rows;
            List<List<string>> cells = usrSelectionCells(out columns, out rows);
            StringBuilder sb = new StringBuilder();
            // Styles are inline so the table keeps its look when pasted into another program.
            sb.AppendLine(string.Format("<table style=\"border-collapse:collapse;font-family:Calibri,sans-serif;font-size:{0}pt\">", fontSize));
            sb.Append("<tr>");
            foreach (DataGridViewColumn column in columns)
            {
                sb.Append("<th style=\"border:1px solid #999;background:#eee;padding:2px 4px\">" + WebUtility.HtmlEncode(column.HeaderText) + "</th>");
            }
            sb.AppendLine("</tr>");
            for (int r = 0; r < cells.Count; r++)
            {
                sb.Append("<tr>");
                for (int c = 0; c < columns.Count; c++)
                {
                    // Reads the cell's own style colour, for example from usrHighlight. Row-level
                    // colours are not read, and an empty colour adds no background.
                    Color back = this[columns[c].Index, rows[r]].Style.BackColor;
                    string style = "border:1px solid #999;padding:2px 4px" + (back.IsEmpty ? string.Empty : ";background:" + ColorTranslator.ToHtml(back));
                    // HtmlEncode keeps characters such as < and & in values from being read as
                    // markup.
                    sb.Append("<td style=\"" + style + "\">" + WebUtility.HtmlEncode(cells[r][c]) + "</td>");
                }
                sb.AppendLine("</tr>");
            }
            sb.AppendLine("</table>");
            return sb.ToString();
        }

        #endregion

        #region export

        /// <summary>Writes the grid's rows (its view's filter and order, its visible columns) to a text file.</summary>
        public void DataTableToFile(clsExportToFileDefinition definition)
        {
            // Iterating the view applies its current filter and sort. Values come from the bound
            // rows by DataPropertyName, not from the displayed text.
            DataView view = View;
            List<DataGridViewColumn> columns = Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            // false overwrites any existing file.
            using (StreamWriter sw = new StreamWriter(definition.FileName, false))
            {
                if (definition.IncludeFieldNamesOnFirstRow)
                {
                    sw.Write(string.Join(definition.FieldDelimiter, columns.Select(c => usrQualify(c.HeaderText, definition.TextQualifier)).ToArray()));
                    sw.Write(definition.LineDelimiter);
                }
                foreach (DataRowView row in view)
                {
                    sw.Write(string.Join(definition.FieldDelimiter, columns.Select(c => usrFileValue(row[c.DataPropertyName], definition)).ToArray()));
                    sw.Write(definition.LineDelimiter);
                }
            }
        }

        private static string usrQualify(string text, string qualifier)
        {
            // An inner qualifier is doubled. For example, with the qualifier " the text a"b is
            // written as "a""b".
            return string.IsNullOrEmpty(qualifier) ? text : qualifier + text.Replace(qualifier, qualifier + qualifier) + qualifier;
        }

        private static string usrFileValue(object value, clsExportToFileDefinition definition)
        {
            if (value == null || value is DBNull) { return string.Empty; }
            // Booleans are written as the definition's own strings, with their own qualifier.
            if (value is bool) { return usrQualify((bool)value ? definition.BooleanTrueValueString : definition.BooleanFalseValueString, definition.BooleanQualifier); }
            // A fixed date format with milliseconds, whatever the culture.
            if (value is DateTime) { return usrQualify(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff"), definition.DateTimeQualifier); }
            if (value is string) { return usrQualify((string)value, definition.TextQualifier); }
            // Other values, such as numbers, are written unqualified in the invariant culture, so
            // 1234.5 stays "1234.5".
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
