/*
 * Shows one database table in the query builder as a small child form with a two-column list of
 * key markers and field names, coloured by column type. It is filled either from a saved field
 * list or from database metadata through the two usrInitialize overloads, and usrTableColumns
 * returns the rows in the shape the first overload takes back. Dragging a single field onto
 * another table's form adds a column pair to a relationship held by the parent frmQueryBuilder,
 * and double-clicking a field adds it to the parent's grid. The parent reference is captured in
 * Shown, so the move, resize, enter and alias handlers do nothing before the form is shown.
 * Double-clicking the title bar collapses or expands the form, and usrGetHandlePosition gives the
 * parent the vertical position of a named field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using dbView.Components.Documents.ModelBuilder;
namespace dbView.Components.Documents.QueryBuilder
{
    public class frmTable : Form
    {
        /// <summary>
        /// Defaults to the creation tick count so the form has a key before usrInitialize(key, ...)
        /// replaces it. The metadata overload leaves it unchanged.
        /// </summary>
        private string _key = DateTime.Now.Ticks.ToString();
        /// <summary>
        /// The list view subclass adds a VerticalScroll event. Its two columns are addressed
        /// through _ITM_COLUMN_KEYS and _ITM_COLUMN_NAME.
        /// </summary>
        private CustomListView _lvwFields;
        public const int _ITM_COLUMN_KEYS = 0;
        public const int _ITM_COLUMN_NAME = 1;
        private string _tableFullName;//schemaname.tablename
        private bool _isView;
        private frmQueryBuilder _parentForm;
        /// <summary>
        /// Pixel offset from the list's client top to the first row, measured once in the
        /// constructor. It is added to handle positions, and usrSelectFieldByName uses it to skip
        /// EnsureVisible when only the header fits.
        /// </summary>
        private int _i32HeaderHeight;
        /// <summary>
        /// These hold the size restored by usrExpand. They start at the defaults, so expanding a
        /// form that was never collapsed gives 255 by 255.
        /// </summary>
        private int _lastHeight = DEFAULT_HEIGHT;
        private int _lastWidth = DEFAULT_WIDTH;
        private const int DEFAULT_HEIGHT = 255;
        private const int DEFAULT_WIDTH = 255;
        /// <summary>
        /// WndProc compares the exact height against this value to choose between collapsing and
        /// expanding.
        /// </summary>
        private const int COLLAPSED_HEIGHT = 39;

        #region "form"
        private ToolTip tipTable;
        private System.ComponentModel.IContainer components;
        public frmTable()
        {
            InitializeComponent();
            _lvwFields = new CustomListView();
            this.Controls.Add(_lvwFields);
            // Docked controls are laid out in reverse z-order. Bringing the list to the front
            // docks it last, so Fill takes the area left by the tool strip, which docks to the top
            // by default.
            _lvwFields.BringToFront();
            _lvwFields.Dock = DockStyle.Fill;
            _lvwFields.BorderStyle = BorderStyle.FixedSingle;
            _lvwFields.AllowDrop = true;
            _lvwFields.FullRowSelect = true;
            _lvwFields.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _lvwFields.HideSelection = false;
            _lvwFields.CheckBoxes = false;
            _lvwFields.View = View.Details;
            _lvwFields.GridLines = true;
            _lvwFields.DragEnter += _lvwFields_DragEnter;
            _lvwFields.DoubleClick += _lvwFields_DoubleClick;
            _lvwFields.DragOver += _lvwFields_DragOver;
            _lvwFields.ItemDrag += _lvwFields_ItemDrag;
            _lvwFields.DragDrop += _lvwFields_DragDrop;
            _lvwFields.VerticalScroll += _lvwFields_VerticalScroll;
            _lvwFields.MouseWheel += _lvwFields_MouseWheel;
            _lvwFields.MouseDown += anyControl_MouseDown;
            _lvwFields.KeyDown += _lvwFields_KeyDown;
            // The width of 10 is only a placeholder until AutoResizeColumn runs after the rows are
            // loaded.
            _lvwFields.Columns.Add("  key", 10, HorizontalAlignment.Left);
            _lvwFields.Columns.Add("field", 10, HorizontalAlignment.Left);

            //figure out the height of the listview's header so that we can adjust the handles
            _lvwFields.Items.Add("dummy");
            // A temporary row's top edge equals the header height. The row is cleared at once, so
            // the list starts empty.
            _i32HeaderHeight = _lvwFields.Items[0].Bounds.Top;
            _lvwFields.Items.Clear();
        }
        #endregion

        #region "initializing"

        //some methods to initialize this form.
        public void usrInitialize(string key, string name, string alias, bool isView, List<clsTableField> fields)
        {
            // Restores a form from saved fields in list order, keeping each row's key text, colour
            // and bold state. Unlike the metadata overload, it adds no "*" row of its own and does
            // not change the form width.
            _key = key;
            _tableFullName = name;
            _isView = isView;
            txtAlias.Text = alias;
            // A view gets a suffix in the title, for example "dbo.orders (view)".
            this.Text = _tableFullName + (_isView ? " (view)" : "");
            foreach (clsTableField field in fields)
            {
                // The item text fills the keys column and the sub-item fills the name column,
                // matching the two index constants.
                ListViewItem itm = _lvwFields.Items.Add(field.Keys);
                itm.SubItems.Add(field.Name);
                itm.ForeColor = field.ForeColor;
                if (field.IsBold)
                {
                    itm.Font = new Font(itm.Font, FontStyle.Bold);
                }
            }
            // Both columns are sized to their content only after every row exists.
            _lvwFields.AutoResizeColumn(_ITM_COLUMN_KEYS, ColumnHeaderAutoResizeStyle.ColumnContent);
            _lvwFields.AutoResizeColumn(_ITM_COLUMN_NAME, ColumnHeaderAutoResizeStyle.ColumnContent);
        }
        //this information comes from the database metadata
        public void usrInitialize(DaldaTra.Database.clsTable table)
        {
            // Builds rows from metadata in four passes. First comes a "*" row, then one row per
            // column with a PK or FKn marker, type colour and bold for primary keys. Next the FK
            // numbers are renumbered. Finally UXn markers are appended, and then the columns and
            // form width are sized.
            _tableFullName = table.FullName;

            _isView = table.IsView;

            this.Text = _tableFullName + (_isView ? " (view)" : "");

            //first one is the "*"
            _lvwFields.Items.Add(string.Empty).SubItems.Add("*");

            foreach (DaldaTra.Database.clsColumn column in table.Columns.Values)
            {
                //add keys (PK, FK?, UX?) later
                string keys = string.Empty;
                // A primary key column gets "PK" and skips the foreign key scan, so it never gets
                // an FK marker.
                if (column.IsPrimaryKey)
                {
                    keys = "PK";
                }
                else
                {
                    // fkCnt is the position of the constraint among all foreign constraints. Each
                    // constraint's Columns text is read as "col=refcol;col2=refcol2", and each
                    // pair must contain '=' for names[1] to exist. For example, with constraints
                    // listing cust_id=id and then prod_id=id, column prod_id gets "FK2".
                    int fkCnt = 0;
                    foreach (DaldaTra.Database.clsConstraint constraint in table.ForeignConstraints.Values)
                    {
                        fkCnt++;
                        foreach (string pair in constraint.Columns.Split(new char[] { ';' }))
                        {
                            string[] names = pair.Split(new char[] { '=' });
                            string colName = names[0].Trim();
                            string refcolName = names[1].Trim();
                            if (column.Name == colName)
                            {
                                keys = "FK" + fkCnt.ToString();
                                // Leaves the pair loop. The check below then leaves the constraint
                                // loop, so the first constraint naming the column decides its
                                // number.
                                break;
                            }
                        }
                        if (keys != string.Empty)
                        {
                            break;
                        }
                    }
                }

                ListViewItem itm = _lvwFields.Items.Add(keys);
                itm.SubItems.Add(column.Name);


                // Picks the row colour from the column category. A category not matched here keeps
                // the list's default ForeColor.
                switch (column.Category)
                {
                    case DaldaTra.Database.ColumnCategoryEnum.Integer:
                        //special case for surrogate keys
                        if (column.Name.ToLower().EndsWith("_skey") || column.Name.ToLower().EndsWith("_dim_id") || column.Name.ToLower().EndsWith("_fact_id"))
                        {
                            itm.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorNumberSKey;
                        }
                        else
                        {
                            itm.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorNumberInteger;
                        }
                        break;
                    case DaldaTra.Database.ColumnCategoryEnum.NonInteger:
                        itm.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorNumberNonInteger;
                        break;
                    case DaldaTra.Database.ColumnCategoryEnum.DateTime:
                        itm.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorDateTime;
                        break;
                    case DaldaTra.Database.ColumnCategoryEnum.Other:
                        itm.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorOther;
                        break;
                }

                if (column.IsPrimaryKey)
                {
                    // Bold marks the primary key, and usrTableColumns saves it back as IsBold.
                    itm.Font = new Font(itm.Font, FontStyle.Bold);
                }
            }

            //fix FK? numbering that is off
            Dictionary<string, int> newOrdinals = new Dictionary<string, int>();
            // The first pass numbers by constraint position, which can skip or reorder numbers.
            // Here markers are renumbered by first appearance from top to bottom, so rows showing
            // FK3, FK1, FK3 become FK1, FK2, FK1.
            int newOrdinal = 0;
            foreach (ListViewItem itm in _lvwFields.Items)
            {
                string keys = itm.SubItems[_ITM_COLUMN_KEYS].Text;
                if (keys.StartsWith("FK"))
                {
                    if (!newOrdinals.ContainsKey(keys))
                    {
                        // The pre-increment makes the first new ordinal 1.
                        newOrdinals.Add(keys, ++newOrdinal);
                    }
                    itm.SubItems[_ITM_COLUMN_KEYS].Text = "FK" + newOrdinals[keys].ToString();
                }
            }

            //add unique properties
            foreach (ListViewItem itm in _lvwFields.Items)
            {
                string columnName = itm.SubItems[_ITM_COLUMN_NAME].Text;
                int uks = 0;
                foreach (DaldaTra.Database.clsIndex index in table.Indexes.Values)
                {
                    if (index.IndexType == DaldaTra.Database.IndexTypeEnum.Unique)
                    {
                        string uk = "UX" + (++uks).ToString();
                        // Index column text is split on '-' and '+' with empty parts dropped, and
                        // each name is trimmed before comparing.
                        string[] columnNames = index.Columns.Split(new char[] { '-', '+' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int u = 0; u < columnNames.Length; u++)
                        {
                            if (columnName == columnNames[u].Trim())
                            {
                                if (itm.SubItems[_ITM_COLUMN_KEYS].Text.Length > 0)
                                {
                                    itm.SubItems[_ITM_COLUMN_KEYS].Text += "." + uk;
                                }
                                else
                                {
                                    itm.SubItems[_ITM_COLUMN_KEYS].Text = uk;
                                }
                                // Stops scanning this index's columns once the row matched, so one
                                // index adds at most one marker per row.
                                break;
                            }
                        }
                    }
                }
            }

            _lvwFields.AutoResizeColumn(_ITM_COLUMN_KEYS, ColumnHeaderAutoResizeStyle.ColumnContent);
            _lvwFields.AutoResizeColumn(_ITM_COLUMN_NAME, ColumnHeaderAutoResizeStyle.ColumnContent);

            // The width is the two column widths, plus the scroll bar width, plus twice the frame
            // difference (outer width minus client width), minus 16. With columns of 40 and 120, a
            // 17-pixel scroll bar and a 16-pixel frame difference, that gives 40+120+17+32-16 =
            // 193.
            this.Width = _lvwFields.Columns[_ITM_COLUMN_KEYS].Width + _lvwFields.Columns[_ITM_COLUMN_NAME].Width + SystemInformation.VerticalScrollBarWidth + 2 * (this.Width - this.ClientSize.Width) - 16;
        }
        #endregion

        #region "form"


        protected override void WndProc(ref Message m)
        {
            // The base handles the message first, so the caption action completes before the
            // collapse toggle or selection runs.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case 0x00A3://WM_NCLBUTTONDBLCLK
                    // Any height other than exactly COLLAPSED_HEIGHT counts as expanded, so a
                    // double-click on the caption collapses the form.
                    if (this.Height != COLLAPSED_HEIGHT)
                    {
                        usrCollapse();
                    }
                    else
                    {
                        usrExpand();
                    }
                    break;
                case 0x00A1://ncleftbtndwn
                    // A left press on the non-client area, such as the caption, marks this table
                    // as selected in the parent.
                    _parentForm.usrSetSelectedTable(this);
                    break;
                default:
                    break;
            }
        }
        private void _lvwFields_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Control)
            {
                // Ctrl+A selects all rows. BeginUpdate and EndUpdate make the list repaint once
                // rather than once per row.
                _lvwFields.BeginUpdate();
                foreach (ListViewItem item in _lvwFields.Items)
                {
                    item.Selected = true;
                }
                _lvwFields.EndUpdate();
            }
        }

        /// <summary>
        /// The parent receives this key, for example in usrUpdateDataGridTableAlias, to identify
        /// this table.
        /// </summary>
        public string usrKey
        {
            get
            {
                return _key;
            }
        }

        private void _lvwFields_MouseWheel(object sender, MouseEventArgs e)
        {
            // Handle positions from usrGetHandlePosition depend on the top visible row, so the
            // parent container is repainted after wheel scrolling.
            this.Parent.Refresh();
        }
        public bool usrIsView
        {
            get
            {
                return _isView;
            }
        }
        public string usrSchemaName
        {
            get
            {
                // The text before the first dot, so "dbo.orders" gives "dbo" and a name without a
                // dot gives an empty string.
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
        public string usrTableName
        {
            get
            {
                // The text after the first dot, so "a.b.c" gives "b.c" while usrSchemaName gives
                // "a".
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
        public string usrTableNameAndAlias
        {
            get
            {
                // The trimmed alias is appended in query form, such as "dbo.orders as o". The
                // display variant below gives "dbo.orders (o)", and usrTableNameOrAlias returns
                // "o" alone.
                if (usrHasTableAlias)
                {
                    return _tableFullName + " as " + txtAlias.Text.Trim();
                }
                else
                {
                    return _tableFullName;
                }
            }
        }
        public string usrTableNameAndAliasDisplay
        {
            get
            {
                if (usrHasTableAlias)
                {
                    return _tableFullName + " (" + txtAlias.Text.Trim() + ")";
                }
                else
                {
                    return _tableFullName;
                }
            }
        }
        public string usrTableNameOrAlias
        {
            get
            {
                if (txtAlias.Text.Trim().Length > 0)
                {
                    return txtAlias.Text.Trim();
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
        public string usrTableAlias
        {
            get
            {
                return txtAlias.Text.Trim();
            }
        }
        public bool usrHasTableAlias
        {
            get
            {
                return txtAlias.Text.Trim().Length > 0;
            }
        }
        private void _lvwFields_VerticalScroll(object sender, ScrollEventArgs e)
        {
            // Raised by CustomListView after a vertical scroll bar message. It repaints the parent
            // for the same reason as the wheel handler.
            this.Parent.Refresh();
        }
        #endregion

        #region "field display and manipulation"

        private void _lvwFields_DoubleClick(object sender, EventArgs e)
        {
            // Only the first selected row is sent to the parent grid. With no selection nothing
            // happens.
            if (_lvwFields.SelectedItems.Count == 0)
            {
                return;
            }
            ((frmQueryBuilder)this.ParentForm).usrAddColumnToGrid(usrItemToLink(_lvwFields.SelectedItems[0]));
        }

        private clsLink usrItemToLink(ListViewItem item)
        {
            // The index is the row's position at the time of the call, and the field name comes
            // from the name column.
            return new clsLink(this, item.Index, item.SubItems[_ITM_COLUMN_NAME].Text);
        }
        //initiate a drag operation
        private void _lvwFields_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (_lvwFields.SelectedItems.Count == 0)
            {
                return;
            }
            // The drag carries every selected row as List<clsLink> and allows Copy or Link. The
            // handlers on this form accept only a one-element list.
            List<clsLink> links = new List<clsLink>();
            foreach (ListViewItem item in _lvwFields.SelectedItems)
            {
                links.Add(usrItemToLink(item));
            }
            _lvwFields.DoDragDrop(links, DragDropEffects.Copy | DragDropEffects.Link);
        }
        //accept the drag and set cursor
        private void _lvwFields_DragEnter(object sender, DragEventArgs e)
        {
            // Effect starts as None, so every early return refuses the drop. A drop is accepted
            // only for a single link from another table that is not the "*" row.
            e.Effect = DragDropEffects.None;
            if (!e.Data.GetDataPresent(typeof(List<clsLink>)))
            {
                return;
            }
            List<clsLink> links = (List<clsLink>)(e.Data.GetData(typeof(List<clsLink>)));
            if (links.Count != 1)
            {
                return;
            }
            if (links[0].frmTable == this)
            {
                return; //same table so dont allow to link
            }
            if (links[0].FieldName == "*")
            {
                return;
            }
            //we need focus to get the drag over highlight
            _lvwFields.Focus();

            e.Effect = DragDropEffects.Link;
        }
        //highlight the column under the drag
        private void _lvwFields_DragOver(object sender, DragEventArgs e)
        {
            //if the drag cannot progress drop here, dont highlight the not-ok column
            if (e.Effect == DragDropEffects.None)
            {
                return;
            }

            // The drag position arrives in screen coordinates and is converted to list coordinates
            // to find the row. Selecting that row is what tells DragDrop the target field.
            Point p = _lvwFields.PointToClient(new Point(e.X, e.Y));
            ListViewItem itm = _lvwFields.GetItemAt(p.X, p.Y);
            if (itm == null)
            {
                return;
            }
            // The old selection is cleared first so SelectedItems[0] in DragDrop is the row under
            // the cursor.
            _lvwFields.SelectedItems.Clear();
            itm.Selected = true;
            itm.EnsureVisible();
        }
        //handle the drop, add a relationship
        private void _lvwFields_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(List<clsLink>)))
            {
                return;
            }
            // Repeats the source checks from DragEnter. The target field is whichever row DragOver
            // left selected.
            List<clsLink> links = (List<clsLink>)(e.Data.GetData(typeof(List<clsLink>)));
            if (links.Count != 1)
            {
                return;
            }
            if (links[0].frmTable == this)
            {
                return; //same table so dont allow to link
            }
            if (_lvwFields.SelectedItems.Count == 0)
            {
                return; //dropped where no field is selected
            }

            // Both tables map to one relationship key. If none exists yet, a new inner join is
            // created with the dragged-from table as its first table.
            string key = clsRelationship.BuildKey(links[0].frmTable, this);
            if (!_parentForm.usrRelationships.ContainsKey(key))
            {
                _parentForm.usrRelationships.Add(key, new clsRelationship(links[0].frmTable, this, RelationshipType.InnerJoin));
            }
            clsRelationship relationship = _parentForm.usrRelationships[key];
            string parentFieldName;
            string childFieldName;
            // An existing relationship may have either form as parent, so the field roles follow
            // its ParentTable. The selected row is the parent field when this form is the parent,
            // otherwise the dragged field is.
            if (this == relationship.ParentTable)
            {
                parentFieldName = _lvwFields.SelectedItems[0].SubItems[_ITM_COLUMN_NAME].Text;
                childFieldName = links[0].FieldName;
            }
            else
            {
                parentFieldName = links[0].FieldName;
                childFieldName = _lvwFields.SelectedItems[0].SubItems[_ITM_COLUMN_NAME].Text;
            }
            string columnKey = clsRelationshipColumn.BuildKey(relationship.ParentTable, parentFieldName, relationship.ChildTable, childFieldName);
            // A column pair that is already present is not added again, but the refresh and
            // modified flag below still run.
            if (!_parentForm.usrRelationships[key].Columns.ContainsKey(columnKey))
            {
                relationship.Columns.Add(columnKey, new clsRelationshipColumn(relationship.ParentTable, parentFieldName, relationship.ChildTable, childFieldName));
            }
            _parentForm.usrRefresh();
            _parentForm.usrDisplayRelationships();
            _parentForm.usrIsModified = true;
        }
        //this method should return a height in pixel closest to the specified field (height is relative to inside the form)
        public int usrGetHandlePosition(string columnName)
        {
            //which rows are showing
            if (_lvwFields.TopItem == null)
            {
                return this.Top + 2;
            }
            int arrowTop = 0;
            int topIndex = _lvwFields.TopItem.Index;
            int rowHeight = _lvwFields.GetItemRect(topIndex).Height;
            // rowCount is how many rows of the first row's height fit in the list. If all items
            // fit, the last visible index is the last item.
            int rowCount = _lvwFields.Height / rowHeight;
            int bottomIndex;
            if (_lvwFields.Items.Count <= rowCount)
            {
                bottomIndex = _lvwFields.Items.Count - 1;
            }
            else
            {
                bottomIndex = topIndex + rowCount - 1;
            }
            for (int i = 0; i < _lvwFields.Items.Count; i++)
            {
                if (_lvwFields.Items[i].SubItems[_ITM_COLUMN_NAME].Text == columnName)
                {
                    // A field scrolled above the view points to Top+2 and one below it to
                    // Top+Height-2. A name that is not found leaves the offset at 0, giving Top
                    // itself.
                    if (i < topIndex)
                    {
                        arrowTop = 2;
                    }
                    else if (i > bottomIndex)
                    {
                        arrowTop = this.Height - 2;
                    }
                    else
                    {
                        // For a visible field the offset is the list's top within the form, plus
                        // the row's middle, plus 2 and the header height. For example, with the
                        // list 50 px down, top index 3, field index 5, 16-px rows and a 20-px
                        // header: 50+32+8+2+20 = 112.
                        arrowTop = _lvwFields.PointToScreen(new Point(0, 0)).Y - this.Parent.PointToScreen(new Point(0, this.Top)).Y + (i - topIndex) * rowHeight + rowHeight / 2 + 2;
                        arrowTop += _i32HeaderHeight;
                    }
                    break;
                }
            }
            return this.Top + arrowTop;
        }
        public void usrSelectFieldByName(string fieldName)
        {
            // Selects and focuses the first row whose name matches. An unknown name leaves nothing
            // selected.
            _lvwFields.SelectedItems.Clear();
            foreach (ListViewItem item in _lvwFields.Items)
            {
                if(item.SubItems[_ITM_COLUMN_NAME].Text== fieldName)
                {
                    item.Selected = true;
                    item.Focused = true;
                    // Scrolling is skipped when the list is no taller than its header, as in a
                    // collapsed form.
                    if (_lvwFields.Height > _i32HeaderHeight)
                    {
                        item.EnsureVisible();
                    }
                    break;
                }
            }
        }
        #endregion

        #region "form events"
        private void frmTable_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The parent decides whether the table can be removed, and a refusal cancels the
            // close. The parent is refreshed either way.
            if (!_parentForm.usrRemoveTable(this))
            {
                e.Cancel = true;
            }
            _parentForm.usrRefresh();
        }
        private void frmTable_Shown(object sender, EventArgs e)
        {
            //need this for closing down
            _parentForm = (frmQueryBuilder)this.ParentForm;
        }
        private void frmTable_Move(object sender, EventArgs e)
        {
            // Moves made during setup, before Shown, neither adjust the panel nor mark the query
            // modified.
            if (_parentForm == null)
            {
                return;
            }
            _parentForm.usrAdjustPanel();
            _parentForm.usrIsModified = true;
        }

        private void frmTable_Resize(object sender, EventArgs e)
        {
            if (_parentForm == null)
            {
                return;
            }
            _parentForm.usrRefresh();
            _parentForm.usrIsModified = true;
        }
        public List<clsTableField> usrTableColumns
        {
            get
            {
                // Returns a snapshot of the rows in display order with 1-based Column_Nr, so the
                // "*" row of a metadata-built form is number 1. This is the list
                // usrInitialize(key, ...) restores from.
                List<clsTableField> res = new List<clsTableField>();
                for (int i = 0; i < _lvwFields.Items.Count; i++)
                {
                    clsTableField field = new clsTableField();
                    field.Column_Nr = i + 1;
                    field.Keys = _lvwFields.Items[i].SubItems[_ITM_COLUMN_KEYS].Text;
                    field.Name = _lvwFields.Items[i].SubItems[_ITM_COLUMN_NAME].Text;
                    field.IsBold = _lvwFields.Items[i].Font.Bold;
                    field.ForeColor = _lvwFields.Items[i].ForeColor;
                    res.Add(field);
                }
                return res;
            }
        }
        #endregion


        private void frmTable_Enter(object sender, EventArgs e)
        {
            if (_parentForm == null)
            {
                return;
            }
            // Entering the form clears any relationship selection in the parent and raises this
            // table above the others.
            _parentForm.usrDeselectRelationships();
            this.BringToFront();
        }

        public void usrCollapse()
        {
            //remember the size
            if (this.Height > COLLAPSED_HEIGHT)
            {
                _lastHeight = this.Height;
            }
            else
            {
                _lastHeight = DEFAULT_HEIGHT;
            }
            if (this.Width != DEFAULT_WIDTH)
            {
                _lastWidth = this.Width;
            }
            else
            {
                _lastWidth = DEFAULT_WIDTH;
            }

            // Collapsing always sets the width to 255, whatever the width was before.
            this.Height = COLLAPSED_HEIGHT;
            this.Width = DEFAULT_WIDTH;
        }

        public void usrExpand()
        {
            // Restores the size stored by the last collapse, or 255 by 255 if none happened.
            this.Height = _lastHeight;
            this.Width = _lastWidth;
        }

        private void tsbDelete_Click(object sender, EventArgs e)
        {
            // Asks for confirmation with No as the default button. Closing runs FormClosing, which
            // asks the parent to remove the table.
            if (clsApp.AppMessageBoxYesNo("Remove " + this.Text + " from query ?", MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            this.Close();
        }

        private void txtAlias_TextChanged(object sender, EventArgs e)
        {
            // Changes made before Shown, including the alias set in usrInitialize, update nothing
            // and do not mark the query modified.
            if (_parentForm != null)
            {
                _parentForm.usrRefresh();
                _parentForm.usrUpdateDataGridTableAlias(this.usrKey, this.usrTableAlias);
                _parentForm.usrIsModified = true;
            }
        }

        private void anyControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Every control's MouseDown is routed here, so any press on the form raises it and
            // selects it in the parent.
            this.BringToFront();
            _parentForm.usrSetSelectedTable(this);
        }

        private void tsbFindInDatabase_Click(object sender, EventArgs e)
        {
            // Does nothing without an active database form. Otherwise it passes the schema and
            // table split at the first dot.
            if (clsApp.ActiveDatabaseForm == null)
            {
                return;
            }
            clsApp.ActiveDatabaseForm.usrFindTable(usrSchemaName, usrTableName, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the alias box over the tool strip and the tool strip buttons. Validate, compare
        /// and refresh are hidden and have no click handler; only find and remove do. Every
        /// control's MouseDown goes to anyControl_MouseDown, and the form-level events are wired to
        /// the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tipTable = new System.Windows.Forms.ToolTip(this.components);
            this.txtAlias = new System.Windows.Forms.TextBox();
            this.tsTable = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbValidate = new System.Windows.Forms.ToolStripButton();
            this.tsbCompare = new System.Windows.Forms.ToolStripButton();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsbFindInDatabase = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.tsTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtAlias
            // 
            this.txtAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAlias.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtAlias.Location = new System.Drawing.Point(62, 5);
            this.txtAlias.Name = "txtAlias";
            this.txtAlias.Size = new System.Drawing.Size(153, 15);
            this.txtAlias.TabIndex = 3;
            this.tipTable.SetToolTip(this.txtAlias, "table alias in query");
            this.txtAlias.TextChanged += new System.EventHandler(this.txtAlias_TextChanged);
            this.txtAlias.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // tsTable
            // 
            this.tsTable.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.tsbCompare,
            this.tsbDelete,
            this.tsbValidate,
            this.tsbRefresh,
            this.tsbFindInDatabase,
            this.toolStripSeparator3});
            this.tsTable.Location = new System.Drawing.Point(0, 0);
            this.tsTable.Name = "tsTable";
            this.tsTable.Size = new System.Drawing.Size(227, 25);
            this.tsTable.TabIndex = 2;
            this.tsTable.Text = "toolStrip1";
            this.tsTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbValidate
            // 
            this.tsbValidate.BackColor = System.Drawing.Color.Yellow;
            this.tsbValidate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbValidate.Image = global::dbView.Properties.Resources.app_validate;
            this.tsbValidate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbValidate.Name = "tsbValidate";
            this.tsbValidate.Size = new System.Drawing.Size(23, 22);
            this.tsbValidate.Text = "validate table against current database";
            this.tsbValidate.Visible = false;
            this.tsbValidate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // tsbCompare
            // 
            this.tsbCompare.BackColor = System.Drawing.Color.Yellow;
            this.tsbCompare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCompare.Image = global::dbView.Properties.Resources.app_compare;
            this.tsbCompare.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCompare.Name = "tsbCompare";
            this.tsbCompare.Size = new System.Drawing.Size(23, 22);
            this.tsbCompare.Text = "toolStripButton1";
            this.tsbCompare.ToolTipText = "compare table to current database";
            this.tsbCompare.Visible = false;
            this.tsbCompare.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.BackColor = System.Drawing.Color.Yellow;
            this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefresh.Image = global::dbView.Properties.Resources.app_refresh;
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(23, 22);
            this.tsbRefresh.Text = "refresh";
            this.tsbRefresh.ToolTipText = "refresh from current database";
            this.tsbRefresh.Visible = false;
            this.tsbRefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // tsbFindInDatabase
            // 
            this.tsbFindInDatabase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFindInDatabase.Image = global::dbView.Properties.Resources.app_query_builder_table_find_source;
            this.tsbFindInDatabase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFindInDatabase.Name = "tsbFindInDatabase";
            this.tsbFindInDatabase.Size = new System.Drawing.Size(23, 22);
            this.tsbFindInDatabase.Text = "find";
            this.tsbFindInDatabase.ToolTipText = "find in current database";
            this.tsbFindInDatabase.Click += new System.EventHandler(this.tsbFindInDatabase_Click);
            this.tsbFindInDatabase.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelete.Image = global::dbView.Properties.Resources.app_delete;
            this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new System.Drawing.Size(23, 22);
            this.tsbDelete.Text = "remove";
            this.tsbDelete.ToolTipText = "remove from query";
            this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            this.tsbDelete.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // frmTable
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 15);
            this.ClientSize = new System.Drawing.Size(227, 186);
            this.ControlBox = false;
            this.Controls.Add(this.txtAlias);
            this.Controls.Add(this.tsTable);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTable";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmQueryBuilderTable";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTable_FormClosing);
            this.Shown += new System.EventHandler(this.frmTable_Shown);
            this.Enter += new System.EventHandler(this.frmTable_Enter);
            this.Move += new System.EventHandler(this.frmTable_Move);
            this.Resize += new System.EventHandler(this.frmTable_Resize);
            this.tsTable.ResumeLayout(false);
            this.tsTable.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// A ListView that raises VerticalScroll after each vertical scroll bar message and can
        /// block checkbox changes for one click.
        /// </summary>
        private class CustomListView : ListView
        {
            private bool _isSuppressCheck = false;

            public event ScrollEventHandler VerticalScroll;
            protected virtual void OnScroll(ScrollEventArgs e)
            {
                if (VerticalScroll != null)
                    VerticalScroll(this, e);
            }
            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);
                if (m.Msg == 0x115)    // Trap WM_VSCROLL
                    OnScroll(new ScrollEventArgs((ScrollEventType)(m.WParam.ToInt32() & 0xffff), 0));
            }

            protected override void OnItemCheck(ItemCheckEventArgs ice)
            {
                if (_isSuppressCheck)
                {
                    // Resetting NewValue to CurrentValue leaves the check state unchanged.
                    ice.NewValue = ice.CurrentValue;
                    return;
                }
                base.OnItemCheck(ice);
            }
            //disable checkbox-checking when doubleclicking a node
            //disable checkbox-checking when ctrl or shift is down
            protected override void OnMouseDown(MouseEventArgs e)
            {
                // The flag is set on each mouse down: double left clicks and presses with Ctrl or
                // Shift held suppress the check toggle that the same click would cause.
                if (((e.Button == MouseButtons.Left) && (e.Clicks > 1)) || ((Control.ModifierKeys & Keys.Control) != 0) || ((Control.ModifierKeys & Keys.Shift) != 0))
                {
                    _isSuppressCheck = true;
                }
                else
                {
                    _isSuppressCheck = false;
                }
                base.OnMouseDown(e);
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                base.OnKeyDown(e);
            }
        }
        private ToolStrip tsTable;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbValidate;
        private ToolStripButton tsbCompare;
        private ToolStripButton tsbRefresh;
        private ToolStripButton tsbFindInDatabase;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbDelete;
        /// <summary>
        /// Its trimmed text is the alias read by usrTableAlias, usrHasTableAlias and the
        /// name-with-alias properties.
        /// </summary>
        private TextBox txtAlias;
    }
}
