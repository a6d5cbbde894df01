/*
 * Shows one table or view of the model builder as a small window with a checkable, four-column
 * field list under a toolbar. Rows are filled either from a live clsTable, which works out PK, FK
 * and UX labels and a color per column, or from a saved clsTableField list; usrTableColumns reads
 * the same rows back. Dragging one row onto a row of another such window adds a column pair to the
 * parent frmModelBuilder's usrRelationships. The parent reference is taken only in Shown, so
 * handlers that touch it need Shown to have run first. The validate, compare and refresh buttons
 * look the table up in the active database by schema and name, compare column snapshots, and set
 * the missing and different flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using DaldaTra.Common;   // clsAppSettings
using DaldaTra.Database; // clsTable, clsColumn, ColumnCategoryEnum

namespace dbView.Components.Documents.ModelBuilder
{
    public partial class frmTable : Form
    {
       

        #region Attributes (Nested Classes)

        /// <summary>
        /// List view that raises VerticalScroll when it scrolls vertically, and that keeps a row's
        /// checkbox unchanged when the click that caused the change was a double-click or was made
        /// with Ctrl or Shift held.
        /// </summary>
        class CustomListView : ListView
        {
            /// <summary>
            /// Raised after the base list view has handled a WM_VSCROLL message; frmTable uses it
            /// to repaint its parent while the rows move.
            /// </summary>
            public event ScrollEventHandler VerticalScroll;

            protected virtual void OnScroll(ScrollEventArgs e)
            {
                // The delegate is copied to a local before the null test, so a handler removed
                // between the test and the call cannot cause a null invocation.
                ScrollEventHandler handler = VerticalScroll;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            protected override void WndProc(ref Message m)
            {
                // The base runs first, so subscribers see the scroll position after the list has
                // moved.
                base.WndProc(ref m);

                if (m.Msg == WM_VSCROLL)
                {
                    // The low word of WParam holds the scroll request code; the new value is
                    // passed as 0 because the message is not read for it.
                    OnScroll(new ScrollEventArgs((ScrollEventType)(m.WParam.ToInt32() & 0xFFFF), 0));
                }
            }

            /// <summary>
            /// Set on every mouse down and read by OnItemCheck. It stays set until the next mouse
            /// down, so a check change from any source after a Ctrl or Shift click is also held
            /// back.
            /// </summary>
            private bool _isSuppressCheck;
            protected override void OnItemCheck(ItemCheckEventArgs ice)
            {
                if (_isSuppressCheck)
                {
                    // Putting CurrentValue back into NewValue keeps the checkbox as it was, and
                    // base.OnItemCheck is skipped, so ItemCheck subscribers never see the attempt.
                    ice.NewValue = ice.CurrentValue;
                }
                else
                {
                    base.OnItemCheck(ice);
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                // A second left click (Clicks > 1), or Ctrl or Shift held, means the user is
                // selecting rows rather than ticking one. ModifierKeys reports the keyboard state
                // at the moment of the click.
                if ((e.Button == MouseButtons.Left && e.Clicks > 1) || ((ModifierKeys & Keys.Control) != 0) || ((ModifierKeys & Keys.Shift) != 0))
                {
                    _isSuppressCheck = true;
                }
                else
                {
                    _isSuppressCheck = false;
                }

                // The flag is set before the base handler runs, so a check change raised while
                // this click is handled already sees it.
                base.OnMouseDown(e);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
            }
        }
        #endregion

        #region Attributes

        /// <summary>
        /// Created in the constructor instead of the designer because it is the nested subclass; it
        /// fills the area below the toolbar.
        /// </summary>
        private CustomListView _lvwFields;

        /// <summary>
        /// Sub-item indexes of the four list columns. They match the order of Columns.Add in the
        /// constructor and of SubItems.Add in both usrInitialize overloads, so all of these must
        /// change together.
        /// </summary>
        public const int _ITM_COLUMN_KEYS = 0;
        public const int _ITM_COLUMN_NAME = 1;
        public const int _ITM_COLUMN_DATATYPE = 2;
        public const int _ITM_COLUMN_NULLS = 3;

        /// <summary>
        /// Either "schema.table" or a bare name; usrSchemaName and usrTableName split it at the
        /// first dot.
        /// </summary>
        private string _tableFullName;
        private bool _isView;
        /// <summary>
        /// Starts as a new GUID string. The list-based usrInitialize replaces it with the key it is
        /// given, while the clsTable overload keeps it.
        /// </summary>
        private string _key = System.Guid.NewGuid().ToString();

        /// <summary>
        /// What the table looked like when it was loaded. Validate and compare set its snapshot
        /// against the active database's current one, and compare writes all three to the left-hand
        /// file.
        /// </summary>
        public string usrOriginalTableDatabase { get; set; } = string.Empty;
        public string usrOriginalTableTimestamp { get; set; } = string.Empty;
        public string usrOriginalTableSnapshot { get; set; } = string.Empty;

        /// <summary>
        /// Set by validate, compare and refresh. Compare only ever sets them, validate sets or
        /// clears them, and refresh clears both after a reload.
        /// </summary>
        public bool usrIsMissingFromActiveDatabase { get; set; }
        public bool usrIsDifferentFromActiveDatabase { get; set; }

        /// <summary>
        /// Assigned in frmTable_Shown and null before that, which is why Enter, Move and Resize
        /// test it first.
        /// </summary>
        private frmModelBuilder _parentForm;
        /// <summary>
        /// Pixel distance from the top of the list to its first row, which is the column header
        /// height. It is measured once in the constructor.
        /// </summary>
        private int _i32HeaderHeight;

        /// <summary>
        /// Size that usrExpand restores; usrCollapse writes both values.
        /// </summary>
        private int _lastHeight = DEFAULT_HEIGHT;
        private int _lastWidth = DEFAULT_WIDTH;

        #endregion

        #region Constants

        /// <summary>
        /// COLLAPSED_HEIGHT is both the height usrCollapse sets and the value WndProc compares
        /// against to decide whether a title-bar double-click expands or collapses the window.
        /// </summary>
        private const int DEFAULT_HEIGHT = 255;
        private const int DEFAULT_WIDTH = 255;
        private const int COLLAPSED_HEIGHT = 39;

        /// <summary>
        /// Win32 message ids: left button down and left double-click on the non-client area (title
        /// bar or border), and a vertical scroll.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int WM_NCLBUTTONDBLCLK = 0xA3;
        private const int WM_VSCROLL = 0x115;
        #endregion

        public frmTable()
        {
            this.InitializeComponent();

            // Added after InitializeComponent, then brought to the front of the z-order. WinForms
            // docks the front-most control last, so Fill takes only the space the toolbar leaves.
            _lvwFields = new CustomListView();
            this.Controls.Add(_lvwFields);
            _lvwFields.BringToFront();
            _lvwFields.Dock = DockStyle.Fill;
            _lvwFields.BorderStyle = BorderStyle.FixedSingle;
            _lvwFields.AllowDrop = true;

            _lvwFields.FullRowSelect = true;
            _lvwFields.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _lvwFields.HideSelection = false;
            _lvwFields.CheckBoxes = true;
            _lvwFields.View = View.Details;
            _lvwFields.GridLines = true;
            _lvwFields.DragEnter += new DragEventHandler(_lvwFields_DragEnter);
            _lvwFields.DragOver += new DragEventHandler(_lvwFields_DragOver);
            _lvwFields.ItemDrag += new ItemDragEventHandler(_lvwFields_ItemDrag);
            _lvwFields.DragDrop += new DragEventHandler(_lvwFields_DragDrop);
            _lvwFields.VerticalScroll += new ScrollEventHandler(_lvwFields_VerticalScroll);
            _lvwFields.MouseWheel += new MouseEventHandler(_lvwFields_MouseWheel);
            _lvwFields.MouseUp += new MouseEventHandler(_lvwFields_MouseUp);
            _lvwFields.MouseDown += new MouseEventHandler(anyControl_MouseDown);
            _lvwFields.KeyDown += new KeyEventHandler(_lvwFields_KeyDown);

            // The starting width of 10 is replaced once the initializers autosize each column to
            // its content.
            _lvwFields.Columns.Add("  key", 10, HorizontalAlignment.Left);
            _lvwFields.Columns.Add("field", 10, HorizontalAlignment.Left);
            _lvwFields.Columns.Add("datatype", 10, HorizontalAlignment.Left);
            _lvwFields.Columns.Add("nulls", 10, HorizontalAlignment.Left);

            // A temporary row's Bounds.Top is the height of the header, because in Details view
            // the first row starts just below it. The row is removed at once so the list starts
            // empty.
            _lvwFields.Items.Add("dummy");
            _i32HeaderHeight = _lvwFields.Items[0].Bounds.Top;
            _lvwFields.Items.Clear();

        }

        /// <summary>
        /// Only a right-button release opens cmsFields, placed at the cursor point relative to the
        /// list.
        /// </summary>
        private void _lvwFields_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            // show context menu strip
            //
            cmsFields.Show((Control)(sender), e.X, e.Y);
        }

        #region Public Methods

        /// <summary>
        /// Rebuilds the rows from saved clsTableField values: key label, name, type, nulls, color
        /// and checked state are taken as stored, and primary-key rows are shown bold and
        /// underlined. Rows are appended to whatever the list already holds, which is empty on a
        /// newly built window.
        /// </summary>
        public void usrInitialize(string key, string name, bool isView, string originalTableDatabase, string originalTableTimestamp, string originalTableSnapshot, List<clsTableField> fields)
        {
            _key = key;
            _tableFullName = name;
            _isView = isView;
            usrOriginalTableDatabase = originalTableDatabase;
            usrOriginalTableTimestamp = originalTableTimestamp;
            usrOriginalTableSnapshot = originalTableSnapshot;

            this.Text = _tableFullName + (_isView ? " (view)" : "");

            foreach (var tableField in fields)
            {
                ListViewItem itm = _lvwFields.Items.Add(tableField.Keys);
                itm.SubItems.Add(tableField.Name);
                itm.SubItems.Add(tableField.DataType);
                itm.SubItems.Add(tableField.Nulls);
                itm.ForeColor = tableField.ForeColor;
                if (tableField.IsPrimaryKey)
                {
                    // Font objects cannot be changed, so a new font is derived from the row's
                    // current one with the combined style.
                    itm.Font = new Font(itm.Font, FontStyle.Bold | FontStyle.Underline);
                }
                itm.Checked = tableField.IsSelected;
            }
            // Sizing is done after every row has been added so each column fits its widest cell.
            // ColumnContent sizes by the cells only, so a header wider than its cells can be cut
            // short.
            _lvwFields.AutoResizeColumn(_ITM_COLUMN_KEYS, ColumnHeaderAutoResizeStyle.ColumnContent);
            _lvwFields.AutoResizeColumn(_ITM_COLUMN_NAME, ColumnHeaderAutoResizeStyle.ColumnContent);
            _lvwFields.AutoResizeColumn(_ITM_COLUMN_DATATYPE, ColumnHeaderAutoResizeStyle.ColumnContent);
            _lvwFields.AutoResizeColumn(_ITM_COLUMN_NULLS, ColumnHeaderAutoResizeStyle.ColumnContent);

        }

        /// <summary>
        /// Loads from a live clsTable. It clears the list, records the database name, a UTC
        /// timestamp and the column snapshot, then makes three passes: a PK or raw FK label per
        /// column, FK renumbering, and appended UX labels. The busy status is cleared in finally,
        /// even when an exception escapes.
        /// </summary>
        public void usrInitialize(clsTable table)
        {
            try
            {
                clsApp.AppForm.usrStatusShowBusy($"Adding {table.FullName}");

                _lvwFields.Items.Clear();
                _tableFullName = table.FullName;
                _isView = table.IsView;
                this.Text = _tableFullName + (_isView ? " (view)" : "");

                usrOriginalTableDatabase = table.DatabaseName;
                DateTime now = DateTime.UtcNow;
                // Stored as text in year-month-day hour:minute:second form with a UTC suffix;
                // compare prints it unchanged in the left-hand file.
                usrOriginalTableTimestamp = now.ToString("yyyy-MM-dd HH:mm:ss UTC");
                usrOriginalTableSnapshot = table.ColumnSnapshot;

                foreach (clsColumn column in table.Columns.Values)
                {
                    string keys = string.Empty;
                    if (column.IsPrimaryKey)
                    {
                        keys = "PK";
                    }
                    else
                    {
                        // foreign key = any column that appears on the left-hand side of a foreign key constraint (eg, Table1.Column1 = Table2.Column2;...)
                        //
                        var fkCount = 0;
                        // fkCount is the position of the constraint in enumeration order, so a
                        // column gets the label of the first constraint whose left side names it.
                        // Example: constraint 1 "C1=X;C2=Y" and constraint 2 "C3=Z" label C3 as
                        // FK2. Pass two renumbers these labels.
                        foreach (clsConstraint constraint in table.ForeignConstraints.Values)
                        {
                            fkCount += 1;
                            // Constraint columns are ';'-separated "left = right" pairs. A snippet
                            // without '=' makes the read of index 1 throw, and that exception
                            // leaves usrInitialize.
                            foreach (var snippet in constraint.Columns.Split(';'))
                            {
                                var col1Col2 = snippet.Split('=');
                                var col1 = col1Col2[0].Trim();
                                var col2 = col1Col2[1].Trim();

                                // Exact, case-sensitive match against the trimmed left-hand name
                                // only.
                                if (column.Name == col1)
                                {
                                    keys = $"FK{fkCount}";
                                    break;
                                }
                            }
                            // Leaving the constraint loop here makes the first matching constraint
                            // win.
                            if (keys != string.Empty)
                            {
                                break;
                            }
                        }
                    }

                    var itm = _lvwFields.Items.Add(keys);
                    // Every row loaded from the database starts checked.
                    itm.Checked = true;
                    itm.SubItems.Add(column.Name);
                    itm.SubItems.Add(column.DataType);
                    itm.SubItems.Add(column.Nulls);

                    // set foreground color based upon datatype category
                    //
                    switch (column.Category)
                    {
                        case ColumnCategoryEnum.Integer:
                            // integer numbers, eg, int, smallint, tinyint, bigint, etc
                            //
                            if ((column.Name.ToLower().EndsWith("_skey")) ||
                                (column.Name.ToLower().EndsWith("_dim_id")) ||
                                (column.Name.ToLower().EndsWith("_fact_id")))
                            {
                                itm.ForeColor = clsAppSettings.Application_FieldColorNumberSKey;
                            }
                            else
                            {
                                itm.ForeColor = clsAppSettings.Application_FieldColorNumberInteger;
                            }
                            break;

                        case ColumnCategoryEnum.NonInteger:
                            // non-integer numbers, eg, decimal, numeric, float, real, money, etc
                            //
                            itm.ForeColor = clsAppSettings.Application_FieldColorNumberNonInteger;
                            break;

                        case ColumnCategoryEnum.DateTime:
                            // date-time fields, eg, date, datetime, smalldatetime, datetime2, date, time, etc
                            //
                            itm.ForeColor = clsAppSettings.Application_FieldColorDateTime;
                            break;

                        case ColumnCategoryEnum.Misc:
                            // all other fields, eg, varchar, nvarchar, bit, etc.
                            //
                            itm.ForeColor = clsAppSettings.Application_FieldColorOther;
                            break;

                        case ColumnCategoryEnum.Hash:
                            // hash strings, eg, varchar with "_hkey" suffix
                            //
                            if (column.Name.ToLower().EndsWith("_hkey"))
                            {
                                itm.ForeColor = clsAppSettings.Application_FieldColorNumberSKey;
                            }
                            break;
                    }

                    // set font style based upon (pk) attribute
                    //
                    if (column.IsPrimaryKey)
                    {
                        itm.Font = new Font(itm.Font, FontStyle.Bold | FontStyle.Underline);
                    }
                }


                // set key name
                //
                // PK = primary key, only returned for primary key column
                // UX = unique-key, only returned for unique index column (each table may have multiple unique indexes)
                // FK = foreign key
                //
                Dictionary<string, int> fksUsed = new Dictionary<string, int>();
                var fkOrdinal = 0;
                foreach (ListViewItem itm in _lvwFields.Items)
                {
                    var tableFieldKey = itm.SubItems[_ITM_COLUMN_KEYS].Text;
                    if (tableFieldKey.StartsWith("FK"))
                    {
                        if (!fksUsed.ContainsKey(tableFieldKey))
                        {
                            // The pre-increment makes the first number 1.
                            fksUsed.Add(tableFieldKey, ++fkOrdinal);
                        }
                        itm.SubItems[_ITM_COLUMN_KEYS].Text = $"FK{fksUsed[tableFieldKey]}";
                    }
                }


                // The third pass adds unique-index labels. uniqueIndexOrdinal restarts for each
                // row but counts every unique index in the same enumeration order, so one index
                // gets the same UX number on every row. A PK column in the second unique index
                // becomes "PK.UX2", and a plain column in the first two becomes "UX1.UX2".
                foreach (ListViewItem itm in _lvwFields.Items)
                {
                    var tableFieldName = itm.SubItems[_ITM_COLUMN_NAME].Text;
                    var uniqueIndexOrdinal = 0;
                    foreach (clsIndex index in table.Indexes.Values)
                    {
                        if (index.IndexType == IndexTypeEnum.UniqueIndex)
                        {
                            // unique indexes can span multiple columns
                            //
                            var uniqueKeyForSegment = $"UX{++uniqueIndexOrdinal}";

                            // determine if this field is an element of this unique index
                            //
                            foreach (var indexColumnName in index.Columns.Split(new char[] { '-', '+' }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                if (tableFieldName == indexColumnName.Trim())
                                {
                                    if (itm.SubItems[_ITM_COLUMN_KEYS].Text.Length > 0)
                                    {
                                        // field is already part of a primary or foreign key
                                        //
                                        itm.SubItems[_ITM_COLUMN_KEYS].Text += $".{uniqueKeyForSegment}";
                                    }
                                    else
                                    {
                                        // field is NOT already part of a primary or foreign key
                                        //
                                        itm.SubItems[_ITM_COLUMN_KEYS].Text = uniqueKeyForSegment;
                                    }
                                    // Stops at the first match, so a column listed twice in one
                                    // index is labelled once.
                                    break;
                                }
                            }
                        }
                    }
                }

                _lvwFields.AutoResizeColumn(_ITM_COLUMN_KEYS, ColumnHeaderAutoResizeStyle.ColumnContent);
                _lvwFields.AutoResizeColumn(_ITM_COLUMN_NAME, ColumnHeaderAutoResizeStyle.ColumnContent);
                _lvwFields.AutoResizeColumn(_ITM_COLUMN_DATATYPE, ColumnHeaderAutoResizeStyle.ColumnContent);
                _lvwFields.AutoResizeColumn(_ITM_COLUMN_NULLS, ColumnHeaderAutoResizeStyle.ColumnContent);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on both success and failure, so the busy message never stays shown.
                clsApp.AppForm.usrStatusClear();
            }
        }

        #endregion

        /// <summary>
        /// The base handles the message first. A double-click on the title bar expands the window
        /// only when it is exactly COLLAPSED_HEIGHT tall and collapses it at any other height. A
        /// non-client button press selects this table in the parent, which needs _parentForm to be
        /// set by Shown.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == WM_NCLBUTTONDBLCLK)
            {
                // toggle expanded / collapsed size
                if (this.Height == COLLAPSED_HEIGHT)
                {
                    this.usrExpand();
                }
                else
                {
                    this.usrCollapse();
                }
            }
            else if (m.Msg == WM_NCLBUTTONDOWN)
            {
                _parentForm.usrSetSelectedTable(this);
            }
            return;
        }

        /// <summary>
        /// Ctrl+A selects every row. BeginUpdate and EndUpdate hold back repainting until all rows
        /// are selected.
        /// </summary>
        private void _lvwFields_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Control)
            {
                _lvwFields.BeginUpdate();
                foreach (ListViewItem item in _lvwFields.Items)
                {
                    item.Selected = true;
                }
                _lvwFields.EndUpdate();
            }
            return;
        }

        /// <summary>
        /// Identity of this window: the constructor GUID or the key given to the list-based
        /// usrInitialize.
        /// </summary>
        public string usrKey { get { return _key; } }

        /// <summary>
        /// Runs when focus enters the window. The parent's relationship selection is cleared before
        /// this table is selected. The null test covers Enter firing before Shown.
        /// </summary>
        private void frmTable_Enter(object sender, EventArgs e)
        {
            // clear all selected tables
            //
            if (_parentForm == null)
            {
                return;
            }

            _parentForm.usrDeselectRelationships();

            // make this table selected
            //
            _parentForm.usrSetSelectedTable(this);
            return;
        }

        private void tsTable_MouseDown(object sender, MouseEventArgs e)
        {
            // make this table selected
            //
            _parentForm.usrSetSelectedTable(this);
            return;
        }

        /// <summary>
        /// The designer wires this to the toolbar and its buttons, and the constructor wires it to
        /// the field list. BringToFront lifts this window above the other table windows before the
        /// parent marks it selected.
        /// </summary>
        private void anyControl_MouseDown(object sender, MouseEventArgs e)
        {
            // make this table selected
            //
            this.BringToFront();
            _parentForm.usrSetSelectedTable(this);
            return;
        }

        /// <summary>
        /// Repaints the containing control right away, since scrolling changes the row positions
        /// that usrGetHandlePosition reports.
        /// </summary>
        private void _lvwFields_MouseWheel(object sender, MouseEventArgs e)
        {
            this.Parent.Refresh();
            return;
        }

        public bool usrIsView { get { return _isView; } }

        /// <summary>
        /// Text before the first dot, or empty when there is none. Example: "sales.orders" gives
        /// "sales", and "a.b.c" gives "a".
        /// </summary>
        public string usrSchemaName
        {
            get
            {
                if (_tableFullName.Contains("."))
                {
                    return _tableFullName.Substring(0, _tableFullName.IndexOf("."));
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Text after the first dot, so "a.b.c" gives "b.c". The toolbar handlers instead split at
        /// every dot and take the second piece, "b".
        /// </summary>
        public string usrTableName
        {
            get
            {
                if (_tableFullName.Contains("."))
                {
                    return _tableFullName.Substring(_tableFullName.IndexOf(".") + 1);
                }
                else
                {
                    return _tableFullName;
                }
            }
        }
        public string usrTableFullName
        {
            get
            {
                return _tableFullName;
            }
        }

        private void _lvwFields_VerticalScroll(object sender, ScrollEventArgs e)
        {
            this.Parent.Refresh();
            return;
        }

        /// <summary>
        /// A link carries this window, the row index and the field name, which is all a drop target
        /// reads.
        /// </summary>
        private clsLink usrItemToLink(ListViewItem item)
        {
            return new clsLink(this, item.Index, item.SubItems[_ITM_COLUMN_NAME].Text);
        }

        /// <summary>
        /// Packs every selected row into the drag data. DragEnter and DragDrop accept only a single
        /// link, so a drag of several rows is refused by other table windows.
        /// </summary>
        private void _lvwFields_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (_lvwFields.SelectedItems.Count == 0)
            {
                return;
            }

            List<clsLink> links = new List<clsLink>();
            foreach (ListViewItem item in _lvwFields.SelectedItems)
            {
                links.Add(this.usrItemToLink(item));
            }

            _lvwFields.DoDragDrop(links, DragDropEffects.Copy | DragDropEffects.Link);
        }

        /// <summary>
        /// Starts from None and grants Link only after every test passes: the data is a
        /// List&lt;clsLink&gt;, it holds exactly one link, the link comes from a different window,
        /// and its field is not "*".
        /// </summary>
        private void _lvwFields_DragEnter(object sender, DragEventArgs e)
        {
            // no effect unless all criteria is met
            //
            e.Effect = DragDropEffects.None;

            // must be a list of clsLinks
            //
            if (!e.Data.GetDataPresent(typeof(List<clsLink>)))
            {
                return;
            }

            // must be one clsLink
            //
            var links = (List<clsLink>)e.Data.GetData(typeof(List<clsLink>));
            if (links.Count != 1)
            {
                return;
            }

            // must not be this frmTable
            //
            if (links[0].frmTable == this)
            {
                return;
            }

            // dragee can not be an asterisk
            //
            if (links[0].FieldName == "*")
            {
                return;
            }

            // must get focus, so we can determine item at later by using GetItem()
            //
            _lvwFields.Focus();

            e.Effect = DragDropEffects.Link;

            return;
        }

        /// <summary>
        /// While the effect is not None, the row under the cursor becomes the only selected row.
        /// DragDrop reads that row as the target column.
        /// </summary>
        private void _lvwFields_DragOver(object sender, DragEventArgs e)
        {
            if (e.Effect == DragDropEffects.None)
            {
                return;
            }

            Point screenPoint = new Point(e.X, e.Y);
            // Drag coordinates are in screen space; GetItemAt needs list client coordinates.
            Point clientPoint = _lvwFields.PointToClient(screenPoint);
            var item = _lvwFields.GetItemAt(clientPoint.X, clientPoint.Y);
            if (item == null)
            {
                return;
            }

            _lvwFields.SelectedItems.Clear();
            item.Selected = true;
            item.EnsureVisible();
            return;
        }

        /// <summary>
        /// Repeats the data tests because a drop is handled on its own terms. The target column is
        /// the row DragOver selected, and with no selection nothing is added. The relationship for
        /// the two windows is created with Undefined types if it does not yet exist. The column
        /// pair is added only when it is new, and the parent is then refreshed and marked modified.
        /// </summary>
        private void _lvwFields_DragDrop(object sender, DragEventArgs e)
        {
            // we only accept list<clsLink>
            if (!e.Data.GetDataPresent(typeof(List<clsLink>)))
            {
                return;
            }

            var links = (List<clsLink>)e.Data.GetData(typeof(List<clsLink>));
            if (links.Count != 1)
            {
                return;
            }

            var table1 = links[0].frmTable;
            var table2 = this;
            if (table1 == table2)
            {
                return;
            }

            if (_lvwFields.SelectedItems.Count == 0)
            {
                return;
            }

            var key = clsRelationship.BuildKey(table1, table2);
            if (!_parentForm.usrRelationships.ContainsKey(key))
            {
                _parentForm.usrRelationships.Add(key, new clsRelationship(table1, table2, RelationshipType.Undefined, RelationshipType.Undefined));
            }
            var relationship = _parentForm.usrRelationships[key];

            string table1ColumnName, table2ColumnName;
            // The relationship may have been created from a drag in the other direction, so each
            // column name is placed on the side whose window it belongs to. Example: if this
            // window is frmTable1, the dropped-on row is the table-1 column.
            if (table2 == relationship.frmTable1)
            {
                table1ColumnName = _lvwFields.SelectedItems[0].SubItems[_ITM_COLUMN_NAME].Text;
                table2ColumnName = links[0].FieldName;
            }
            else
            {
                table1ColumnName = links[0].FieldName;
                table2ColumnName = _lvwFields.SelectedItems[0].SubItems[_ITM_COLUMN_NAME].Text;
            }

            var pairKey = clsRelationshipColumn.BuildKey(table1ColumnName, table2ColumnName);
            if (!_parentForm.usrRelationships[key].Columns.ContainsKey(pairKey))
            {
                relationship.Columns.Add(pairKey, new clsRelationshipColumn(table1ColumnName, table2ColumnName));
            }
            _parentForm.usrRefresh();
            _parentForm.usrIsModified = true;
            return;
        }

        /// <summary>
        /// Returns the y position, in the parent's coordinates, where a connector for columnName
        /// attaches. Rows scrolled above the view give Top+2, rows below give the bottom edge less
        /// 2, and visible rows give their vertical middle. A name that is not found leaves y at 0,
        /// so the result is Top.
        /// </summary>
        public int usrGetHandlePosition(string columnName)
        {
            // if no items, return top-left of frame
            //
            if (_lvwFields.TopItem == null)
            {
                // An empty list has no TopItem, so the top of the window is used.
                return (this.Top + 2);
            }

            int y = 0;

            // determine what items are fully displayed in the items list
            //
            int indexTopItem = _lvwFields.TopItem.Index;
            int itemHeight = _lvwFields.GetItemRect(indexTopItem).Height;
            // Integer division counts whole rows only. Example: a list 200 high with rows 17 high
            // gives 11, and a top index of 3 with 30 rows makes the bottom index 13.
            int visibleItems = _lvwFields.Height / itemHeight;

            int indexBottomItem;
            if ((_lvwFields.Items.Count) <= visibleItems)
            {
                indexBottomItem = _lvwFields.Items.Count - 1;
            }
            else
            {
                indexBottomItem = (indexTopItem + visibleItems) - 1;
            }

            for (var i = 0; i < _lvwFields.Items.Count; i += 1)
            {
                if (_lvwFields.Items[i].SubItems[_ITM_COLUMN_NAME].Text == columnName)
                {
                    if (i < indexTopItem)
                    {
                        y = 2;
                    }
                    else if (i > indexBottomItem)
                    {
                        y = this.Height - 2;
                    }
                    else
                    {
                        // The list's screen Y minus the screen Y of this window's top is the
                        // list's offset inside the window (title bar and toolbar). Adding (i -
                        // top) row heights, half a row, 2 and the header height lands on the row's
                        // middle. Example: index 5, top 3, height 17 gives 34 + 8 + 2 before the
                        // two offsets.
                        y = _lvwFields.PointToScreen(new Point(0, 0)).Y - this.Parent.PointToScreen(new Point(0, this.Top)).Y + ((i - indexTopItem) * itemHeight) + (itemHeight / 2) + 2;
                        y += _i32HeaderHeight;
                    }
                    break;
                }
            }

            return this.Top + y;

        }

        /// <summary>
        /// Selects and focuses the first row with this name. The row is scrolled into view only
        /// when the list is taller than its header, so a window shrunk to hide the rows is not
        /// scrolled.
        /// </summary>
        public void usrSelectFieldByName(string fieldName)
        {
            _lvwFields.SelectedItems.Clear();
            foreach (ListViewItem itm in _lvwFields.Items)
            {
                if (itm.SubItems[_ITM_COLUMN_NAME].Text == fieldName)
                {
                    itm.Selected = true;
                    itm.Focused = true;
                    if (_lvwFields.Height > _i32HeaderHeight)
                    {
                        itm.EnsureVisible();
                    }
                    break;
                }
            }
            return;
        }

        /// <summary>
        /// The parent's usrRemoveTable decides whether the window may close, and a false result
        /// cancels the close. The parent is refreshed in both cases.
        /// </summary>
        private void frmTable_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_parentForm.usrRemoveTable(this))
            {
                e.Cancel = true;
            }
            _parentForm.usrRefresh();
            return;
        }

        private void frmTable_Shown(object sender, EventArgs e)
        {
            // ParentForm is the form that hosts this window. The cast throws if that form is not a
            // frmModelBuilder.
            _parentForm = (frmModelBuilder)this.ParentForm;
        }

        /// <summary>
        /// Because of the null test, moves made before Shown, such as the first placement, neither
        /// adjust the panel nor mark the model modified.
        /// </summary>
        private void frmTable_Move(object sender, EventArgs e)
        {
            if (_parentForm == null)
            {
                return;
            }

            _parentForm.usrAdjustPanel();

            _parentForm.usrIsModified = true;
            return;
        }
        private void frmTable_Resize(object sender, EventArgs e)
        {
            if (_parentForm == null)
            {
                return;
            }

            _parentForm.usrRefresh();
            _parentForm.usrIsModified = true;
            return;
        }

        /// <summary>
        /// Builds a new list on every read, so changing it does not touch the rows. Column_Nr is
        /// 1-based in row order. The result is the same shape the list-based usrInitialize accepts.
        /// </summary>
        public List<clsTableField> usrTableColumns
        {
            get
            {
                List<clsTableField> lstTableFields = new List<clsTableField>();
                for (var n = 0; n < _lvwFields.Items.Count; n += 1)
                {
                    clsTableField field = new clsTableField();
                    field.Column_Nr = n + 1;
                    field.Keys = _lvwFields.Items[n].SubItems[_ITM_COLUMN_KEYS].Text;
                    field.Name = _lvwFields.Items[n].SubItems[_ITM_COLUMN_NAME].Text;
                    field.DataType = _lvwFields.Items[n].SubItems[_ITM_COLUMN_DATATYPE].Text;
                    field.Nulls = _lvwFields.Items[n].SubItems[_ITM_COLUMN_NULLS].Text;
                    field.ForeColor = _lvwFields.Items[n].ForeColor;
                    field.IsSelected = _lvwFields.Items[n].Checked;
                    lstTableFields.Add(field);
                }

                return lstTableFields;
            }
        }

        /// <summary>
        /// Stores the current height only when it is above the collapsed height, so collapsing
        /// twice does not store 39. Both width branches store the current width, because the else
        /// branch runs only when it already equals DEFAULT_WIDTH. Example: 300 wide by 400 high
        /// stores 400 and 300 and shrinks to 255 by 39; a second collapse then stores 255 and 255.
        /// </summary>
        public void usrCollapse()
        {
            if (this.Height > COLLAPSED_HEIGHT)
            {
                _lastHeight = this.Height;
            }
            else
            {
                _lastHeight = frmTable.DEFAULT_HEIGHT;
            }

            if (this.Width != frmTable.DEFAULT_WIDTH)
            {
                _lastWidth = this.Width;
            }
            else
            {
                _lastWidth = frmTable.DEFAULT_WIDTH;
            }

            this.Height = frmTable.COLLAPSED_HEIGHT;
            this.Width = frmTable.DEFAULT_WIDTH;
        }

        /// <summary>
        /// Restores the size stored by usrCollapse. Before any collapse this is the 255 by 255
        /// default.
        /// </summary>
        public void usrExpand()
        {
            this.Height = _lastHeight;
            this.Width = _lastWidth;
        }

        /// <summary>
        /// Width is the four column widths, plus a scroll bar, plus twice the non-client width
        /// (Width - ClientSize.Width) less 16. Example: columns 280, scroll bar 17 and borders 16
        /// give 280 + 17 + 16 = 313.
        /// </summary>
        private void tsbResizeToAllColumns_Click(object sender, EventArgs e)
        {
            this.Width =
                _lvwFields.Columns[0].Width +
                _lvwFields.Columns[1].Width +
                _lvwFields.Columns[2].Width +
                _lvwFields.Columns[3].Width +
                SystemInformation.VerticalScrollBarWidth +
                ((2 * (this.Width - this.ClientSize.Width)) - 16);
        }

        /// <summary>
        /// Same formula using only the key and name columns.
        /// </summary>
        private void tsbResizeToNameColumn_Click(object sender, EventArgs e)
        {
            this.Width =
                _lvwFields.Columns[_ITM_COLUMN_KEYS].Width +
                _lvwFields.Columns[_ITM_COLUMN_NAME].Width +
                SystemInformation.VerticalScrollBarWidth +
                ((2 * (this.Width - this.ClientSize.Width)) - 16);
        }

        private void tsbRestore_Click(object sender, EventArgs e)
        {
            this.usrExpand();
            return;
        }

        private void tsbMinimize_Click(object sender, EventArgs e)
        {
            this.usrCollapse();
            return;
        }

        private void tsbMinimizeStandard_Click(object sender, EventArgs e)
        {
            this.usrCollapse();
            return;
        }

        /// <summary>
        /// Does nothing when no database form is active; otherwise it passes the schema and table
        /// name split at the first dot.
        /// </summary>
        private void tsbFindInDatabase_Click(object sender, EventArgs e)
        {
            if (clsApp.ActiveDatabaseForm == null)
            {
                return;
            }

            clsApp.ActiveDatabaseForm.usrFindTable(this.usrSchemaName, this.usrTableName, true);
            return;
        }

        /// <summary>
        /// The confirmation defaults to No. Close raises FormClosing, where the parent decides
        /// whether to remove the table.
        /// </summary>
        private void tsbDelete_Click(object sender, EventArgs e)
        {
            if (clsApp.AppMessageBoxYesNo($"Remove {this.Text} from model ?", MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            this.Close();
            return;
        }

        /// <summary>
        /// Looks the table up again in the active database and updates both flags. A missing table
        /// sets missing, and a found one clears missing, then sets or clears different by comparing
        /// trimmed snapshots. The parent is refreshed in every branch. Any exception clears the
        /// status and is shown as an error message.
        /// </summary>
        private void tsbValidate_Click(object sender, EventArgs e)
        {
            if (clsApp.ActiveDatabase == null)
            {
                clsApp.AppMessageBoxInfo("No Active Database");
                return;
            }

            try
            {
                clsApp.AppForm.usrStatusShowBusy("Validating table against current database");

                // get refreshed table from active database
                //
                var schemaName = string.Empty;
                var tableName = string.Empty;
                // Empty pieces are dropped, so "dbo.Orders" gives two pieces and "Orders" gives
                // one. With three or more pieces only the first two are used.
                var fullName = usrTableFullName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (fullName.Length == 1)
                {
                    tableName = fullName[0];
                }
                else
                {
                    schemaName = fullName[0];
                    tableName = fullName[1];
                }

                clsTable currentTable = null;
                // A schema-qualified name is looked up only when the database uses schemas, and a
                // bare name only when it does not. Any other mix leaves currentTable null and the
                // table is marked missing.
                if ((schemaName.Length > 0) && (clsApp.ActiveDatabase.IsSchemas) && (clsApp.ActiveDatabase.Schemas.ContainsKey(schemaName)) && clsApp.ActiveDatabase.Schemas[schemaName].Tables.ContainsKey(tableName))
                {
                    currentTable = clsApp.ActiveDatabase.Schemas[schemaName].Tables[tableName];
                }
                else if ((schemaName.Length == 0) && (!clsApp.ActiveDatabase.IsSchemas) && (clsApp.ActiveDatabase.Tables.ContainsKey(tableName)))
                {
                    currentTable = clsApp.ActiveDatabase.Tables[tableName];
                }

                if (currentTable == null)
                {
                    // table no longer : mark as missing
                    //
                    this.usrIsMissingFromActiveDatabase = true;
                    _parentForm.usrRefresh();
                }
                else
                {
                    this.usrIsMissingFromActiveDatabase = false;

                    // some fields not longer exist ?
                    //
                    if (currentTable.ColumnSnapshot.Trim() != this.usrOriginalTableSnapshot.Trim())
                    {
                        // different : mark as different
                        //
                        this.usrIsDifferentFromActiveDatabase = true;
                        _parentForm.usrRefresh();
                    }
                    else
                    {
                        this.usrIsDifferentFromActiveDatabase = false;
                        _parentForm.usrRefresh();
                    }
                }
                clsApp.AppForm.usrStatusClear();

                clsApp.AppMessageBoxInfo("table validation complete");
            }
            catch (Exception ex)
            {
                clsApp.AppForm.usrStatusClear();
                clsApp.AppMessageBoxError(ex.Message);
            }

            return;
        }

        /// <summary>
        /// Needs an external compare tool and an active database, then finds the table the same way
        /// validate does. A missing table sets the flag and stops. A changed snapshot sets the
        /// different flag, which this handler never clears. It then writes the original and current
        /// snapshots with short headers to left.txt and right.txt and opens both in the tool.
        /// </summary>
        private void tsbCompare_Click(object sender, EventArgs e)
        {
            if (!clsApp.ExternalCompareUtilityDefined())
            {
                clsApp.AppMessageBoxInfo("Please define an external text comparison utility in application settings.");
                return;
            }

            if (clsApp.ActiveDatabase == null)
            {
                clsApp.AppMessageBoxInfo("No Active Database");
                return;
            }

            // get refreshed table from active database
            //
            var schemaName = string.Empty;
            var tableName = string.Empty;
            var fullName = usrTableFullName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (fullName.Length == 1)
            {
                tableName = fullName[0];
            }
            else
            {
                schemaName = fullName[0];
                tableName = fullName[1];
            }

            clsTable currentTable = null;
            if ((schemaName.Length > 0) && (clsApp.ActiveDatabase.IsSchemas) && (clsApp.ActiveDatabase.Schemas.ContainsKey(schemaName)) && clsApp.ActiveDatabase.Schemas[schemaName].Tables.ContainsKey(tableName))
            {
                currentTable = clsApp.ActiveDatabase.Schemas[schemaName].Tables[tableName];
            }
            else if ((schemaName.Length == 0) && (!clsApp.ActiveDatabase.IsSchemas) && (clsApp.ActiveDatabase.Tables.ContainsKey(tableName)))
            {
                currentTable = clsApp.ActiveDatabase.Tables[tableName];
            }

            if (currentTable == null)
            {
                // table no longer : mark as missing
                //
                this.usrIsMissingFromActiveDatabase = true;
                _parentForm.usrRefresh();
                return;
            }
            else
            {
                // some fields not longer exist ?
                //
                if (currentTable.ColumnSnapshot.Trim() != this.usrOriginalTableSnapshot.Trim())
                {
                    // different : mark as different
                    //
                    this.usrIsDifferentFromActiveDatabase = true;
                    _parentForm.usrRefresh();
                }
            }

            // create temporary text files
            //
            string file1Path = $"{clsAppSettings.Application_TempDataFolder_DbView}\\left.txt";
            string file2Path = $"{clsAppSettings.Application_TempDataFolder_DbView}\\right.txt";

            // create original table file
            //
            using (var sw = new System.IO.StreamWriter(file1Path, false))
            {
                sw.WriteLine($"Original Database : {this.usrOriginalTableDatabase.Trim()}");
                sw.WriteLine($"Original Timestamp: {this.usrOriginalTableTimestamp}");
                if (this.usrIsView)
                {
                    sw.WriteLine($"View              : {this.usrTableFullName}");
                }
                else
                {
                    sw.WriteLine($"Table             : {this.usrTableFullName}");
                }
                sw.WriteLine();
                sw.WriteLine(this.usrOriginalTableSnapshot.Trim());
                sw.Flush();
                sw.Close();
            }

            // create current table file
            //
            using (var sw2 = new System.IO.StreamWriter(file2Path, false))
            {
                // The right-hand file shows the live database name and a new UTC timestamp, in the
                // same layout as the left-hand file, so the compare tool lines up their headers.
                sw2.WriteLine($"Current Database : {clsApp.ActiveDatabase.DatabaseName.Trim()}");
                DateTime now = DateTime.UtcNow;
                sw2.WriteLine($"Current Timestamp: {now.ToString("yyyy-MM-dd HH:mm:ss UTC")}");
                if (this.usrIsView)
                {
                    sw2.WriteLine($"View              : {this.usrTableFullName}");
                }
                else
                {
                    sw2.WriteLine($"Table             : {this.usrTableFullName}");
                }
                sw2.WriteLine();
                sw2.WriteLine(currentTable.ColumnSnapshot.Trim());
                sw2.Flush();
                sw2.Close();
            }

            // launch comparison utility
            //
            clsAppUtility.StartProcess(clsAppSettings.Application_ExternalCompareUtility, $"\"{file1Path}\" \"{file2Path}\"");

            return;
        }

        /// <summary>
        /// Reloads the rows from the live table after a confirmation that defaults to No. A missing
        /// table sets the flag and shows a message without refreshing the parent. After a reload
        /// every row is checked again, the key labels are rebuilt, the timestamp and snapshot are
        /// renewed, and both flags are cleared.
        /// </summary>
        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            if (clsApp.ActiveDatabase == null)
            {
                clsApp.AppMessageBoxInfo("No Active Database");
                return;
            }

            // get refreshed table from active database
            //
            var schemaName = string.Empty;
            var tableName = string.Empty;
            var fullName = usrTableFullName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (fullName.Length == 1)
            {
                tableName = fullName[0];
            }
            else
            {
                schemaName = fullName[0];
                tableName = fullName[1];
            }

            clsTable currentTable = null;
            if ((schemaName.Length > 0) && (clsApp.ActiveDatabase.IsSchemas) && (clsApp.ActiveDatabase.Schemas.ContainsKey(schemaName)) && clsApp.ActiveDatabase.Schemas[schemaName].Tables.ContainsKey(tableName))
            {
                currentTable = clsApp.ActiveDatabase.Schemas[schemaName].Tables[tableName];
            }
            else if ((schemaName.Length == 0) && (!clsApp.ActiveDatabase.IsSchemas) && (clsApp.ActiveDatabase.Tables.ContainsKey(tableName)))
            {
                currentTable = clsApp.ActiveDatabase.Tables[tableName];
            }

            if (currentTable == null)
            {
                // table no longer : mark as missing
                //
                this.usrIsMissingFromActiveDatabase = true;
                clsApp.AppMessageBoxInfo($"{(this.usrIsView ? "View" : "Table")} not found in active database");
                return;
            }

            // get permission from caller to redo table
            //
            if (clsApp.AppMessageBoxYesNo($"Refresh {(this.usrIsView ? "view" : "table")} {this.usrTableFullName} metadata from current database ?", MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            // reinit table
            //
            this.usrInitialize(currentTable);

            this.usrIsMissingFromActiveDatabase = false;
            this.usrIsDifferentFromActiveDatabase = false;
            _parentForm.usrRefresh();

            return;
        }

        /// <summary>
        /// Checks every row and marks the model modified.
        /// </summary>
        private void tsmiFieldsSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in _lvwFields.Items)
            {
                item.Checked = true;
            }
            _parentForm.usrIsModified = true;
            return;
        }

        /// <summary>
        /// Unchecks every row and marks the model modified.
        /// </summary>
        private void tsmiFieldsUnselectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in _lvwFields.Items)
            {
                item.Checked = false;
            }
            _parentForm.usrIsModified = true;
            return;
        }

        /// <summary>
        /// Checks a row only when its name appears on this window's side of a column pair in any
        /// parent relationship, and unchecks every other row. The search stops at the first match.
        /// </summary>
        private void tsmiFieldsSelectRelationshipsOnly_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in _lvwFields.Items)
            {
                var isSelected = false;

                // If field is part of a relationship, set selection (be liberal, if any field in relation is selected include all)
                //
                string tableFieldName = item.SubItems[_ITM_COLUMN_NAME].Text;
                foreach (clsRelationship itm in _parentForm.usrRelationships.Values)
                {
                    if (itm.frmTable1 == this)
                    {
                        foreach (clsRelationshipColumn column in itm.Columns.Values)
                        {
                            if (column.Table1ColumnName == tableFieldName)
                            {
                                isSelected = true;
                                break;
                            }
                        }
                    }
                    else if (itm.frmTable2 == this)
                    {
                        foreach (clsRelationshipColumn column in itm.Columns.Values)
                        {
                            if (column.Table2ColumnName == tableFieldName)
                            {
                                isSelected = true;
                                break;
                            }
                        }
                    }

                    if (isSelected)
                    {
                        break;
                    }
                }
                item.Checked = isSelected;
                // Set once per row, so an empty list leaves the modified flag unchanged.
                _parentForm.usrIsModified = true;
            }
            return;
        }

        private void tsbAllButtons_MouseDown(object sender, MouseEventArgs e)
        {
            // make this table selected
            //
            _parentForm.usrSetSelectedTable(this);
        }
    }
}
