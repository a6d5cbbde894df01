/*
 * Builds a Visio data-model diagram from the tables and relationships handed to usrInitialize,
 * either on a new document made from a template or by updating a page of an existing document.
 * Generation drives Visio through COM interop: it opens a hidden, read-only stencil from the
 * executable's folder and drops its Title, Entity, Relationship and Origin masters onto the page.
 * When updating, the chosen page is renamed as a timestamped backup and its shapes are copied onto
 * a fresh page with the original name. Shapes on that page are matched to the model through their
 * User.Name and User.ID cells, so matches are updated in place, missing ones are added and
 * leftovers are deleted. The three column options are loaded from clsAppSettings when the dialog
 * is built and written back when it closes.
 */
using dbView.Properties;
using DaldaTra.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace dbView.Components.Documents.ModelBuilder
{
    /// <summary>
    /// Modal dialog that collects the target (new or existing document, page name), the title and
    /// the column options, then writes progress lines into rtbOutput while the diagram is
    /// generated.
    /// </summary>
    public class frmGenerateVisioDiagramDialog : Form
    {
        // ===================================================================
        // vars
        // ===================================================================

        private List<frmTable> _tables;
        /// <summary>
        /// Both this list and _tables are the caller's list references stored by usrInitialize.
        /// They must be set before Generate is clicked, or the foreach over a null list throws and
        /// the error is shown through the catch block.
        /// </summary>
        private List<clsRelationship> _relationships;
        /// <summary>
        /// Designer container that owns toolTip1. It is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Button btnGenerateDiagram;
        private Button btnClose;
        private ToolTip toolTip1;
        private Label lblTitle;
        private TextBox txtTitle;
        private CheckBox chkIncludeKeyIndicators;
        private CheckBox chkIncludeDatatype;
        private CheckBox chkIncludeNullability;
        /// <summary>
        /// Read-only log box filled by usrLogAppendLine during generation and cleared at the start
        /// of each run.
        /// </summary>
        private RichTextBox rtbOutput;
        private Label lblExistingDocumentFileName;
        private TextBox txtExistingDocumentFileName;
        private Button btnExistingDocumentFileName;
        private OpenFileDialog openFileDialog;
        private Label lblExistingDocumentPageNames;
        private ComboBox cboExistingDocumentPageNames;
        private GroupBox grpVisioDocument;
        private RadioButton rdoVisioDocumentUpdateExisting;
        private RadioButton rdoVisioDocumentCreateNew;
        private GroupBox grpDocumentExisting;
        private GroupBox grpDocumentOptions;
        private Button btnExistingDocumentPageNames;
        private GroupBox grpDocumentNew;
        private TextBox txtNewDocumentPageName;
        private Label lblNewDocumentPageName;
        private Label lblStatus;

        // ===================================================================
        // construction
        // ===================================================================

        public frmGenerateVisioDiagramDialog()
        {
            InitializeComponent();
            // Clears the "<status>" placeholder text that the designer puts in the label.
            lblStatus.Text = string.Empty;
            // These saved settings override the designer's default of all three boxes checked.
            chkIncludeKeyIndicators.Checked = clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeKeyIndicators;
            chkIncludeDatatype.Checked = clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeColumnDataTypes;
            chkIncludeNullability.Checked = clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeColumnNullability;
            // The designer sets CreateNew as checked before it attaches CheckedChanged, so the
            // event never fired for it. Calling the handler directly makes the right group visible
            // at start. The handler ignores its arguments, so null is safe here.
            rdoVisioDocument_CheckedChanged(null, null);
        }

        // ===================================================================
        // mgmt
        // ===================================================================

        public void usrInitialize(string title, List<frmTable> tables, List<clsRelationship> relationships)
        {
            // Prefills the title box, which the user may still edit. An empty title at generation
            // time removes any existing title shape.
            txtTitle.Text = title;
            _tables = tables;
            _relationships = relationships;
        }

        // ===================================================================
        // events
        // ===================================================================

        private void frmGenerateVisioDiagramDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The three option writes are bracketed by IsImmediateExecute being set to false and
            // then back to true. Keep any new setting writes inside that bracket. This handler
            // runs on every close of the form, including the one from btnClose.
            clsAppSettings.IsImmediateExecute = false;
            clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeKeyIndicators = chkIncludeKeyIndicators.Checked;
            clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeColumnDataTypes = chkIncludeDatatype.Checked;
            clsAppSettings.dbView_Application_DataModelDiagram_IsIncludeColumnNullability = chkIncludeNullability.Checked;
            clsAppSettings.IsImmediateExecute = true;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it. The form has no control box, so this
            // button is the visible way out.
            DialogResult = DialogResult.OK;
        }

        private void usrLogAppendLine()
        {
            usrLogAppendLine(string.Empty);
        }

        /// <summary>
        /// Appends with "\n", the line break RichTextBox stores internally, then scrolls so the
        /// newest line stays in view.
        /// </summary>
        private void usrLogAppendLine(string text)
        {
            rtbOutput.AppendText(text + "\n");
            rtbOutput.ScrollToCaret();
        }

        public string usrBuildVisioColorFormula(Color color)
        {
            // Turns a colour into a Visio RGB formula string, for example Color.Red gives
            // "RGB(255,0,0)".
            return string.Format("RGB({0},{1},{2})", color.R, color.G, color.B);
        }

        /// <summary>
        /// Generates or updates the diagram in a fixed order: stencil, page, title, tables, stale
        /// tables, relationships, stale relationships, origin, optional layout. Tables come before
        /// relationships because new relationship lines are glued to the table shapes collected in
        /// visioTables.
        /// </summary>
        private void btnGenerateVisioDiagram_Click(object sender, EventArgs e)
        {
            // validate
            if (rdoVisioDocumentUpdateExisting.Checked && cboExistingDocumentPageNames.SelectedIndex < 0)
            {
                // Only update mode needs a page. Index -1 means the combo is empty or nothing has
                // been loaded yet.
                MessageBox.Show(this, "Please select an existing page to update", clsApp.AppName, MessageBoxButtons.OK);
                return;
            }

            // Tells the catch block whether the stencil document exists and has to be closed.
            bool isOpened = false;
            Microsoft.Office.Interop.Visio.Document visioStencil = null;

            try
            {
                // DoEvents lets the wait cursor and the cleared log repaint before the long,
                // blocking COM calls start.
                Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                rtbOutput.Clear();

                // options
                bool addKeys = chkIncludeKeyIndicators.Checked;
                bool addDatatypes = chkIncludeDatatype.Checked;
                bool addNullability = chkIncludeNullability.Checked;

                // paths
                var myFolderPath = new FileInfo(Application.ExecutablePath).DirectoryName;
                // The stencil and template files are expected next to the executable. A missing
                // file makes OpenEx or Add throw, and the error lands in the catch block.
                var myStencilPath = Path.Combine(myFolderPath, "visio_data_model_stencil.vssx");
                var myTemplatePath = Path.Combine(myFolderPath, "visio_data_model_template.vstx");

                // start visio
                usrLogAppendLine("- Starting Visio Application");
                usrLogAppendLine();
                var visioApp = new Microsoft.Office.Interop.Visio.Application();

                // open stencil
                usrLogAppendLine("- Opening Visio Stencil");
                usrLogAppendLine();
                // The two open flags are summed into one short flag value, so the stencil opens
                // read-only and hidden.
                visioStencil = visioApp.Documents.OpenEx(myStencilPath, (short)(Microsoft.Office.Interop.Visio.VisOpenSaveArgs.visOpenRO + Microsoft.Office.Interop.Visio.VisOpenSaveArgs.visOpenHidden));
                isOpened = true;

                // opening or creating visio visioPage? ...
                bool isCreateNew = rdoVisioDocumentCreateNew.Checked;

                Microsoft.Office.Interop.Visio.Page visioPage;
                Microsoft.Office.Interop.Visio.Shape visioShapeTitle;
                Microsoft.Office.Interop.Visio.Shape visioShapeOrigin;
                Dictionary<string, Microsoft.Office.Interop.Visio.Shape> visioShapesEntity;
                Dictionary<string, Microsoft.Office.Interop.Visio.Shape> visioShapesRelationship;

                if (isCreateNew)
                {
                    // new visio visioPage ...
                    usrLogAppendLine("- Opening New Visio Document From Template");
                    usrLogAppendLine();

                    var newPageName = txtNewDocumentPageName.Text.Trim();
                    if (newPageName.Length == 0)
                    {
                        // A blank page name falls back to the designer's default text.
                        newPageName = "Datamodel";
                    }

                    // Visio collections are 1-based, so Pages[1] is the template's first page.
                    visioPage = visioApp.Documents.Add(myTemplatePath).Pages[1];
                    visioPage.Name = newPageName;

                    // no need to gather shapes
                    visioShapeTitle = null;
                    visioShapeOrigin = null;
                    visioShapesEntity = new Dictionary<string, Microsoft.Office.Interop.Visio.Shape>();
                    visioShapesRelationship = new Dictionary<string, Microsoft.Office.Interop.Visio.Shape>();
                }
                else
                {
                    // open existing visio visioPage for editing ...
                    usrLogAppendLine("- Opening Existing Visio Document");
                    usrLogAppendLine();

                    var visioDocument = visioApp.Documents.Open(txtExistingDocumentFileName.Text);
                    // Pages can be indexed by name. The combo holds names read from this same file
                    // by btnExistingDocumentPageNames_Click.
                    visioPage = visioDocument.Pages[cboExistingDocumentPageNames.Text];
                    var visioPageOriginalPageName = visioPage.Name;

                    // rename existing visioPage as a 'backup'
                    visioPage.Name = string.Format("{0} (backup {1} utc)", visioPage.Name, DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));

                    // copy existing visioPage content
                    visioPage.CreateSelection(Microsoft.Office.Interop.Visio.VisSelectionTypes.visSelTypeAll, Microsoft.Office.Interop.Visio.VisSelectMode.visSelModeSkipSuper, Type.Missing).Copy(Type.Missing);

                    // create replacement visioPage with the original visioPage's name
                    visioPage = visioDocument.Pages.Add();
                    visioPage.Name = visioPageOriginalPageName;
                    visioPage.Paste(Type.Missing);

                    // so we can update/delete existing shapes
                    visioShapeTitle = null;
                    visioShapeOrigin = null;
                    visioShapesEntity = new Dictionary<string, Microsoft.Office.Interop.Visio.Shape>();
                    visioShapesRelationship = new Dictionary<string, Microsoft.Office.Interop.Visio.Shape>();

                    // find existing title shape (if any)
                    for (int iShapeIndex = 1; iShapeIndex <= visioPage.Shapes.Count; ++iShapeIndex)
                    {
                        if (visioPage.Shapes[iShapeIndex].get_CellExists("User.Name", (short)Microsoft.Office.Interop.Visio.VisExistsFlags.visExistsAnywhere) != 0)
                        {
                            if (visioPage.Shapes[iShapeIndex]["User.Name"][0] == "Title")
                            {
                                visioShapeTitle = visioPage.Shapes[iShapeIndex];
                                break;
                            }
                        }
                    }

                    // find existing origin shape (if any)
                    for (int iShapeIndex = 1; iShapeIndex <= visioPage.Shapes.Count; ++iShapeIndex)
                    {
                        if (visioPage.Shapes[iShapeIndex].get_CellExists("User.Name", (short)Microsoft.Office.Interop.Visio.VisExistsFlags.visExistsAnywhere) != 0)
                        {
                            // Same scan as for the title. The first shape whose User.Name is
                            // "Origin" is reused as the origin.
                            if (visioPage.Shapes[iShapeIndex]["User.Name"][0] == "Origin")
                            {
                                visioShapeOrigin = visioPage.Shapes[iShapeIndex];
                                break;
                            }
                        }
                    }

                    // build list existing table entity shapes
                    for (int iShapeIndex = 1; iShapeIndex <= visioPage.Shapes.Count; ++iShapeIndex)
                    {
                        if (visioPage.Shapes[iShapeIndex].get_CellExists("User.Name", (short)Microsoft.Office.Interop.Visio.VisExistsFlags.visExistsAnywhere) != 0)
                        {
                            if (visioPage.Shapes[iShapeIndex]["User.Name"][0] == "Entity")
                            {
                                // Entity shapes are keyed by their User.ID. If two shapes share an
                                // ID, only the first is kept, and the later copy is never updated
                                // or deleted by this run.
                                string key = visioPage.Shapes[iShapeIndex]["User.ID"][0];
                                if (!visioShapesEntity.ContainsKey(key))
                                {
                                    visioShapesEntity.Add(key, visioPage.Shapes[iShapeIndex]);
                                }
                            }
                        }
                    }

                    // build list existing table entity relationships
                    for (int iShapeIndex = 1; iShapeIndex <= visioPage.Shapes.Count; ++iShapeIndex)
                    {
                        if (visioPage.Shapes[iShapeIndex].get_CellExists("User.Name", (short)Microsoft.Office.Interop.Visio.VisExistsFlags.visExistsAnywhere) != 0)
                        {
                            if (visioPage.Shapes[iShapeIndex]["User.Name"][0] == "Relationship")
                            {
                                // Relationship shapes are indexed the same way, keyed by User.ID
                                // with the first occurrence kept.
                                string key = visioPage.Shapes[iShapeIndex]["User.ID"][0];
                                if (!visioShapesRelationship.ContainsKey(key))
                                {
                                    visioShapesRelationship.Add(key, visioPage.Shapes[iShapeIndex]);
                                }
                            }
                        }
                    }
                }

                // title
                var visioShapeTitleNew = visioShapeTitle;
                // A non-blank title updates the found shape or drops a new one at page point (17,
                // 21). A blank title deletes an existing shape and otherwise does nothing.
                if (txtTitle.Text.Trim().Length > 0)
                {
                    if (visioShapeTitleNew == null)
                    {
                        usrLogAppendLine("- Adding New Title");
                        usrLogAppendLine();
                        visioShapeTitleNew = visioPage.Drop(visioStencil.Masters["Title"], 17, 21);
                    }
                    else
                    {
                        usrLogAppendLine("- Updating Existing Title");
                        usrLogAppendLine();
                    }

                    visioShapeTitleNew.Text = txtTitle.Text.Trim();
                }
                else
                {
                    if (visioShapeTitleNew != null)
                    {
                        usrLogAppendLine("- Removing Existing Title");
                        usrLogAppendLine();
                        visioShapeTitleNew.Delete();
                    }
                }

                // add tables
                var visioOriginText = new StringBuilder();
                var visioTables = new Dictionary<frmTable, Microsoft.Office.Interop.Visio.Shape>();
                var currentTableKeys = new List<string>();

                foreach (frmTable table in _tables)
                {
                    // For example "- dbo.Customer\n  from Sales @ <timestamp>\n", and AppendLine
                    // adds one more line break after it.
                    visioOriginText.AppendLine(string.Format("- {0}\n  from {1} @ {2}\n", table.usrTableFullName, table.usrOriginalTableDatabase, table.usrOriginalTableTimestamp));

                    usrLogAppendLine();
                    usrLogAppendLine("- Adding Table: " + table.usrTableFullName);
                    usrLogAppendLine("  building table content");

                    rtbOutput.ScrollToCaret();

                    // table content
                    var hiddenColumnsCount = 0;

                    var tableData = new DataTable();
                    tableData.Columns.Add("key");
                    tableData.Columns.Add("name");
                    tableData.Columns.Add("datatype");
                    tableData.Columns.Add("nullable");

                    // BeginLoadData and EndLoadData suspend notifications and constraints while
                    // the rows are added.
                    tableData.BeginLoadData();

                    foreach (clsTableField columnRow in table.usrTableColumns)
                    {
                        if (!columnRow.IsSelected)
                        {
                            hiddenColumnsCount += 1;
                        }
                        else
                        {
                            // The values are given in the fixed column order key, name, datatype,
                            // nullable, which matches the Columns.Add calls above.
                            tableData.Rows.Add(
                                columnRow.IsPrimaryKey ? "PK" : string.Empty,
                                columnRow.Name,
                                columnRow.DataType,
                                columnRow.Nulls
                                );
                        }
                    }

                    tableData.EndLoadData();

                    // optionally exclude key markers
                    if (!addKeys)
                    {
                        tableData.Columns.Remove("key");
                    }

                    // optionally exclude datatypes
                    if (!addDatatypes)
                    {
                        tableData.Columns.Remove("datatype");
                    }

                    // optionally exclude nulls/no nulls markers
                    if (!addNullability)
                    {
                        tableData.Columns.Remove("nullable");
                    }

                    var tableContentText = clsAppUtility.DataTableToString(tableData, false, false);

                    // For example a table with 12 columns and 9 selected gets "... 3 column(s) not
                    // included".
                    if (hiddenColumnsCount > 0)
                    {
                        tableContentText += string.Format("\n... {0} column(s) not included", hiddenColumnsCount);
                    }

                    // add/update table shape
                    Microsoft.Office.Interop.Visio.Shape visioTableShape = null;

                    // Matches the table's usrKey against the User.ID values collected from the
                    // page. On a new page this is always false.
                    bool isTableShapeUpdate = visioShapesEntity.ContainsKey(table.usrKey);
                    if (isTableShapeUpdate)
                    {
                        usrLogAppendLine("  update existing table shape on diagram");
                        visioTableShape = visioShapesEntity[table.usrKey];
                    }
                    else
                    {
                        usrLogAppendLine("  add new table shape to diagram");
                        // New shapes are dropped at (1, 1). Only create-new mode runs Layout to
                        // spread them out.
                        visioTableShape = visioPage.Drop(visioStencil.Masters["Entity"], 1, 1);
                    }

                    // Dictionary.Add throws if the same frmTable appears twice in _tables.
                    visioTables.Add(table, visioTableShape);
                    currentTableKeys.Add(table.usrKey);

                    // Written as a quoted string formula on every pass, so a newly dropped shape
                    // can be found by its User.ID the next time this page is updated.
                    visioTableShape["User.ID"].Formula = string.Format("=\"{0}\"", table.usrKey);
                    // Sub-shape 1 gets the table name and sub-shape 2 the column text. This
                    // depends on the sub-shape order of the Entity master in the stencil.
                    visioTableShape.Shapes[1].Text = table.usrTableFullName;
                    visioTableShape.Shapes[2].Text = tableContentText;

                    // autosize to contents (new table shapes only
                    if (!isTableShapeUpdate)
                    {
                        usrLogAppendLine("  resize table shape to contents");
                        visioTableShape["Width"].Formula = Math.Min(10, visioTableShape["User.TextWidth"].ResultIU).ToString();
                        visioTableShape["Height"].Formula = Math.Min(15, visioTableShape["User.TextHeight"].ResultIU).ToString();
                    }
                }

                // delete non-previous table shapes (existing visioPage update only)
                if (!isCreateNew)
                {
                    usrLogAppendLine();

                    foreach (Microsoft.Office.Interop.Visio.Shape existingTableShape in visioShapesEntity.Values)
                    {
                        if (!currentTableKeys.Contains(existingTableShape["User.ID"][0]))
                        {
                            usrLogAppendLine("- Removing Table: " + existingTableShape.Shapes[1].Text);
                            existingTableShape.Delete();
                        }
                    }

                    usrLogAppendLine();
                }

                // add relationships
                usrLogAppendLine();

                var currentRelationshipKeys = new List<string>();

                foreach (var relationship in _relationships)
                {
                    Microsoft.Office.Interop.Visio.Shape visioRelationship = null;

                    // Relationships are matched by Key against the User.ID values of relationship
                    // shapes, just as tables are.
                    bool isRelationshipShapeUpdate = visioShapesRelationship.ContainsKey(relationship.Key);

                    // add/update line shape
                    if (isRelationshipShapeUpdate)
                    {
                        usrLogAppendLine("- Updating Existing Relationship: " + relationship.frmTable1.usrTableFullName + "/" + relationship.frmTable2.usrTableFullName);
                        visioRelationship = visioShapesRelationship[relationship.Key];
                    }
                    else
                    {
                        usrLogAppendLine("- Adding New Relationship: " + relationship.frmTable1.usrTableFullName + "/" + relationship.frmTable2.usrTableFullName);
                        visioRelationship = visioPage.Drop(visioStencil.Masters["Relationship"], 0, 0);
                    }

                    currentRelationshipKeys.Add(relationship.Key);

                    // The table names are stored in User cells so a later removal can log readable
                    // names.
                    visioRelationship["User.ID"].Formula = string.Format("=\"{0}\"", relationship.Key);
                    visioRelationship["User.Table1"].Formula = string.Format("=\"{0}\"", relationship.frmTable1.usrTableFullName);
                    visioRelationship["User.Table2"].Formula = string.Format("=\"{0}\"", relationship.frmTable2.usrTableFullName);
                    visioRelationship["LineWeight"].Formula = "0.75 pt";
                    visioRelationship["BeginArrowSize"].Formula = "5";
                    visioRelationship["EndArrowSize"].Formula = "5";

                    // Table1's cardinality sets the arrowhead at the line's begin end, and
                    // Table2's sets the end arrowhead. Any other type gets "0".
                    switch (relationship.Table1RelationshipType)
                    {
                        case RelationshipType.ZeroOrOne: visioRelationship["BeginArrow"].Formula = "30"; break;
                        case RelationshipType.OneAndOnlyOne: visioRelationship["BeginArrow"].Formula = "25"; break;
                        case RelationshipType.ZeroToMany: visioRelationship["BeginArrow"].Formula = "29"; break;
                        case RelationshipType.OneToMany: visioRelationship["BeginArrow"].Formula = "28"; break;
                        default: visioRelationship["BeginArrow"].Formula = "0"; break;
                    }

                    switch (relationship.Table2RelationshipType)
                    {
                        case RelationshipType.ZeroOrOne: visioRelationship["EndArrow"].Formula = "30"; break;
                        case RelationshipType.OneAndOnlyOne: visioRelationship["EndArrow"].Formula = "25"; break;
                        case RelationshipType.ZeroToMany: visioRelationship["EndArrow"].Formula = "29"; break;
                        case RelationshipType.OneToMany: visioRelationship["EndArrow"].Formula = "28"; break;
                        default: visioRelationship["EndArrow"].Formula = "0"; break;
                    }

                    // link tables
                    if (!isRelationshipShapeUpdate)
                    {
                        visioRelationship["BeginX"].GlueTo(visioTables[relationship.frmTable1]["AlignRight"]);
                        visioRelationship["EndX"].GlueTo(visioTables[relationship.frmTable2]["AlignLeft"]);
                    }

                    // relationship text
                    var table1ColumnNames = relationship.Table1ColumnNames;
                    var table2ColumnNames = relationship.Table2ColumnNames;

                    // The strings are compared by content. Equal names such as "CustomerID" are
                    // shown once, and different ones are shown on two lines, for example
                    // "CustomerID\nCustId".
                    if (table1ColumnNames == table2ColumnNames)
                    {
                        visioRelationship.Text = table1ColumnNames;
                    }
                    else
                    {
                        visioRelationship.Text = table1ColumnNames + "\n" + table2ColumnNames;
                    }
                }

                // delete non-previous relationship shapes (existing visioPage update only)
                if (!isCreateNew)
                {
                    // Stale relationship shapes are deleted. They are logged by their table names
                    // when both User.Table cells exist, and by User.ID otherwise.
                    foreach (Microsoft.Office.Interop.Visio.Shape existingRelationship in visioShapesRelationship.Values)
                    {
                        if (!currentRelationshipKeys.Contains(existingRelationship["User.ID"][0]))
                        {
                            if (existingRelationship.get_CellExists("User.Table1", (short)Microsoft.Office.Interop.Visio.VisExistsFlags.visExistsAnywhere) != 0
                            && existingRelationship.get_CellExists("User.Table2", (short)Microsoft.Office.Interop.Visio.VisExistsFlags.visExistsAnywhere) != 0)
                            {
                                usrLogAppendLine(string.Format("- Removing Relationship: {0}/{1}", existingRelationship["User.Table1"][0], existingRelationship["User.Table2"][0]));
                            }
                            else
                            {
                                usrLogAppendLine("- Removing Relationship: " + existingRelationship["User.ID"][0]);
                            }
                            existingRelationship.Delete();
                        }
                    }
                }

                usrLogAppendLine();

                // origin
                var visioShapeOriginNew = visioShapeOrigin;
                // There is always an Origin shape: it is reused if found, or dropped at (17, 21).
                // Its text is rebuilt and it is resized on every run, unlike table shapes.
                if (visioShapeOriginNew == null)
                {
                    usrLogAppendLine("- Adding Origin");
                    usrLogAppendLine();
                    visioShapeOriginNew = visioPage.Drop(visioStencil.Masters["Origin"], 17, 21);
                }
                else
                {
                    usrLogAppendLine("- Updating Origin");
                    usrLogAppendLine();
                }

                visioShapeOriginNew.Shapes[2].Text = visioOriginText.ToString();
                visioShapeOriginNew["Width"].Formula = Math.Min(10, visioShapeOriginNew["User.TextWidth"].ResultIU).ToString();
                visioShapeOriginNew["Height"].Formula = Math.Min(15, visioShapeOriginNew["User.TextHeight"].ResultIU).ToString();

                // layout diagram
                if (isCreateNew)
                {
                    usrLogAppendLine("- Layout Diagram");
                    usrLogAppendLine();
                    visioPage.CreateSelection(Microsoft.Office.Interop.Visio.VisSelectionTypes.visSelTypeAll, Microsoft.Office.Interop.Visio.VisSelectMode.visSelModeSkipSuper, Type.Missing).Layout();
                }

                usrLogAppendLine("- Close Visio Stencil");
                usrLogAppendLine();
                // Only the stencil is closed here. The generated document and the Visio
                // application stay open.
                visioStencil.Close();
                isOpened = false;

                usrLogAppendLine("DONE!");
                Cursor = Cursors.Default;
                Application.DoEvents();

                MessageBox.Show(this, "Visio diagram successfully created.", "Create Visio Diagram");
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                Application.DoEvents();

                // A failure while closing the stencil is swallowed so the original exception's
                // message is the one logged and shown.
                try
                {
                    if (isOpened)
                    {
                        visioStencil.Close();
                    }
                }
                catch
                {
                }

                usrLogAppendLine("\nERROR: " + ex.Message + "\n");

                MessageBox.Show(this, "Error: " + ex.Message, "Create Visio Diagram");
            }
        }

        // existing

        private void btnExistingDocumentFileName_Click(object sender, EventArgs e)
        {
            openFileDialog.Title = "Update Existing Visio Data Model Diagram";
            openFileDialog.DefaultExt = "vsdx";
            openFileDialog.Filter = "Visio Files (*.vsdx)|*.vsdx|All Files (*.*)|*.*";
            openFileDialog.Multiselect = false;
            openFileDialog.CheckFileExists = true;

            // The dialog starts in the saved output folder, or in the folder and file of the
            // current selection.
            if (string.IsNullOrEmpty(txtExistingDocumentFileName.Text))
            {
                openFileDialog.InitialDirectory = clsAppSettings.dbView_Application_DataModelDiagram_OutputFolder;
                openFileDialog.FileName = string.Empty;
            }
            else
            {
                var outputFile = new FileInfo(txtExistingDocumentFileName.Text);
                openFileDialog.InitialDirectory = outputFile.DirectoryName;
                openFileDialog.FileName = outputFile.Name;
            }

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtExistingDocumentFileName.Text = openFileDialog.FileName;
                toolTip1.SetToolTip(txtExistingDocumentFileName, new FileInfo(openFileDialog.FileName).Name);
                // The chosen file and its folder are saved in settings, and the page list is
                // reloaded right away.
                clsAppSettings.dbView_Application_DataModelDiagram_OutputFile = openFileDialog.FileName;
                clsAppSettings.dbView_Application_DataModelDiagram_OutputFolder = new FileInfo(openFileDialog.FileName).DirectoryName;
                btnExistingDocumentPageNames_Click(null, null); // auto refresh
            }
        }

        private void rdoVisioDocument_CheckedChanged(object sender, EventArgs e)
        {
            // The two groups sit on nearly the same area of the form, so exactly one is shown,
            // following the radio buttons.
            grpDocumentNew.Visible = rdoVisioDocumentCreateNew.Checked;
            grpDocumentExisting.Visible = rdoVisioDocumentUpdateExisting.Checked;
        }

        /// <summary>
        /// Fills the page combo by opening the file in a separate Visio instance, skipping backup
        /// pages, then quitting that instance.
        /// </summary>
        private void btnExistingDocumentPageNames_Click(object sender, EventArgs e)
        {
            if (txtExistingDocumentFileName.Text.Length == 0)
            {
                clsApp.AppMessageBoxInfo("No Visio File Selected");
                return;
            }

            if (!File.Exists(txtExistingDocumentFileName.Text))
            {
                clsApp.AppMessageBoxInfo(string.Format("Selected Visio document does not exist:\n\n{0}", txtExistingDocumentFileName.Text));
                return;
            }

            cboExistingDocumentPageNames.Items.Clear();

            try
            {
                lblStatus.Text = "Getting pages in existing Visio document ...";

                // open visio document
                var visioApp = new Microsoft.Office.Interop.Visio.Application();
                var visioDocument = visioApp.Documents.Open(txtExistingDocumentFileName.Text);
                foreach (Microsoft.Office.Interop.Visio.Page visioPage in visioDocument.Pages)
                {
                    // The lowercased name is checked for "(backup", the marker written by the
                    // generate step.
                    if (!visioPage.Name.ToLower().Contains("(backup")) // ignore (existing) backup pages
                    {
                        cboExistingDocumentPageNames.Items.Add(visioPage.Name);
                    }
                }

                // Marking the document as saved lets Quit close it without a save prompt.
                visioDocument.Saved = true;
                visioApp.Quit();

                lblStatus.Text = string.Empty;

                if (cboExistingDocumentPageNames.Items.Count > 0)
                {
                    // Selecting the first page means the Generate check passes without any further
                    // action.
                    cboExistingDocumentPageNames.SelectedIndex = 0;
                }
                else
                {
                    MessageBox.Show(this, "No non-backup pages exist in selected Visio document.", clsApp.AppName, MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                // Clears the "Getting pages" status text before the error is shown.
                lblStatus.Text = string.Empty;
                clsApp.AppMessageBoxError(ex.Message);
            }
        }

        // ===================================================================
        // initialization
        // ===================================================================

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer dispose that releases the component container and its tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the layout and wires the click, CheckedChanged and FormClosing handlers. The
        /// checkbox Checked values set here are overwritten by the constructor from settings.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            btnGenerateDiagram = new Button();
            btnClose = new Button();
            lblTitle = new Label();
            txtTitle = new TextBox();
            chkIncludeKeyIndicators = new CheckBox();
            chkIncludeDatatype = new CheckBox();
            chkIncludeNullability = new CheckBox();
            toolTip1 = new ToolTip(components);
            btnExistingDocumentPageNames = new Button();
            txtNewDocumentPageName = new TextBox();
            cboExistingDocumentPageNames = new ComboBox();
            rtbOutput = new RichTextBox();
            lblExistingDocumentFileName = new Label();
            txtExistingDocumentFileName = new TextBox();
            btnExistingDocumentFileName = new Button();
            openFileDialog = new OpenFileDialog();
            lblExistingDocumentPageNames = new Label();
            grpVisioDocument = new GroupBox();
            rdoVisioDocumentUpdateExisting = new RadioButton();
            rdoVisioDocumentCreateNew = new RadioButton();
            grpDocumentExisting = new GroupBox();
            lblStatus = new Label();
            grpDocumentNew = new GroupBox();
            lblNewDocumentPageName = new Label();
            grpDocumentOptions = new GroupBox();
            grpVisioDocument.SuspendLayout();
            grpDocumentExisting.SuspendLayout();
            grpDocumentNew.SuspendLayout();
            grpDocumentOptions.SuspendLayout();
            SuspendLayout();
            // 
            // btnGenerateDiagram
            // 
            btnGenerateDiagram.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnGenerateDiagram.Location = new System.Drawing.Point(263, 502);
            btnGenerateDiagram.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            btnGenerateDiagram.Name = "btnGenerateDiagram";
            btnGenerateDiagram.Size = new System.Drawing.Size(165, 25);
            btnGenerateDiagram.TabIndex = 5;
            btnGenerateDiagram.Text = "Generate Visio Diagram";
            toolTip1.SetToolTip(btnGenerateDiagram, "generates new Visio data model diagram");
            btnGenerateDiagram.UseVisualStyleBackColor = true;
            btnGenerateDiagram.Click += new EventHandler(btnGenerateVisioDiagram_Click);
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new System.Drawing.Point(438, 502);
            btnClose.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 25);
            btnClose.TabIndex = 6;
            btnClose.Text = "&Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.Location = new System.Drawing.Point(6, 28);
            lblTitle.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(33, 14);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "Title";
            // 
            // txtTitle
            // 
            txtTitle.Location = new System.Drawing.Point(47, 25);
            txtTitle.Name = "txtTitle";
            txtTitle.Size = new System.Drawing.Size(443, 22);
            txtTitle.TabIndex = 1;
            toolTip1.SetToolTip(txtTitle, "diagram title");
            // 
            // chkIncludeKeyIndicators
            // 
            chkIncludeKeyIndicators.AutoSize = true;
            chkIncludeKeyIndicators.Checked = true;
            chkIncludeKeyIndicators.CheckState = CheckState.Checked;
            chkIncludeKeyIndicators.Location = new System.Drawing.Point(9, 58);
            chkIncludeKeyIndicators.Name = "chkIncludeKeyIndicators";
            chkIncludeKeyIndicators.Size = new System.Drawing.Size(103, 18);
            chkIncludeKeyIndicators.TabIndex = 2;
            chkIncludeKeyIndicators.Text = "include keys";
            toolTip1.SetToolTip(chkIncludeKeyIndicators, "include column key indicators on diagram");
            chkIncludeKeyIndicators.UseVisualStyleBackColor = true;
            // 
            // chkIncludeDatatype
            // 
            chkIncludeDatatype.AutoSize = true;
            chkIncludeDatatype.Checked = true;
            chkIncludeDatatype.CheckState = CheckState.Checked;
            chkIncludeDatatype.Location = new System.Drawing.Point(9, 82);
            chkIncludeDatatype.Name = "chkIncludeDatatype";
            chkIncludeDatatype.Size = new System.Drawing.Size(138, 18);
            chkIncludeDatatype.TabIndex = 3;
            chkIncludeDatatype.Text = "include datatypes";
            toolTip1.SetToolTip(chkIncludeDatatype, "include column datatypes on diagram");
            chkIncludeDatatype.UseVisualStyleBackColor = true;
            // 
            // chkIncludeNullability
            // 
            chkIncludeNullability.AutoSize = true;
            chkIncludeNullability.Checked = true;
            chkIncludeNullability.CheckState = CheckState.Checked;
            chkIncludeNullability.Location = new System.Drawing.Point(9, 106);
            chkIncludeNullability.Name = "chkIncludeNullability";
            chkIncludeNullability.Size = new System.Drawing.Size(133, 18);
            chkIncludeNullability.TabIndex = 4;
            chkIncludeNullability.Text = "include nullability";
            toolTip1.SetToolTip(chkIncludeNullability, "include column nullability on diagram");
            chkIncludeNullability.UseVisualStyleBackColor = true;
            // 
            // btnExistingDocumentPageNames
            // 
            btnExistingDocumentPageNames.Font = new Font("Verdana", 9F);
            btnExistingDocumentPageNames.Image = Resources.app_reload;
            btnExistingDocumentPageNames.Location = new System.Drawing.Point(463, 62);
            btnExistingDocumentPageNames.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            btnExistingDocumentPageNames.Name = "btnExistingDocumentPageNames";
            btnExistingDocumentPageNames.Size = new System.Drawing.Size(27, 22);
            btnExistingDocumentPageNames.TabIndex = 5;
            toolTip1.SetToolTip(btnExistingDocumentPageNames, "refresh existing diagram pages list (ignores 'backups')");
            btnExistingDocumentPageNames.UseVisualStyleBackColor = true;
            btnExistingDocumentPageNames.Click += new EventHandler(btnExistingDocumentPageNames_Click);
            // 
            // txtNewDocumentPageName
            // 
            txtNewDocumentPageName.Location = new System.Drawing.Point(97, 27);
            txtNewDocumentPageName.Name = "txtNewDocumentPageName";
            txtNewDocumentPageName.Size = new System.Drawing.Size(191, 22);
            txtNewDocumentPageName.TabIndex = 3;
            txtNewDocumentPageName.Text = "Datamodel";
            toolTip1.SetToolTip(txtNewDocumentPageName, "name of page on new diagram");
            // 
            // cboExistingDocumentPageNames
            // 
            cboExistingDocumentPageNames.DropDownStyle = ComboBoxStyle.DropDownList;
            cboExistingDocumentPageNames.FormattingEnabled = true;
            cboExistingDocumentPageNames.Location = new System.Drawing.Point(62, 62);
            cboExistingDocumentPageNames.Name = "cboExistingDocumentPageNames";
            cboExistingDocumentPageNames.Size = new System.Drawing.Size(398, 22);
            cboExistingDocumentPageNames.TabIndex = 4;
            toolTip1.SetToolTip(cboExistingDocumentPageNames, "existing pages (excluding backups)");
            // 
            // rtbOutput
            // 
            rtbOutput.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            rtbOutput.Font = new System.Drawing.Font("Consolas", 9.75F);
            rtbOutput.Location = new System.Drawing.Point(12, 368);
            rtbOutput.Name = "rtbOutput";
            rtbOutput.ReadOnly = true;
            rtbOutput.Size = new System.Drawing.Size(501, 118);
            rtbOutput.TabIndex = 4;
            rtbOutput.Text = "";
            rtbOutput.WordWrap = false;
            // 
            // lblExistingDocumentFileName
            // 
            lblExistingDocumentFileName.AutoSize = true;
            lblExistingDocumentFileName.Location = new System.Drawing.Point(8, 29);
            lblExistingDocumentFileName.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            lblExistingDocumentFileName.Name = "lblExistingDocumentFileName";
            lblExistingDocumentFileName.Size = new System.Drawing.Size(28, 14);
            lblExistingDocumentFileName.TabIndex = 0;
            lblExistingDocumentFileName.Text = "File";
            // 
            // txtExistingDocumentFileName
            // 
            txtExistingDocumentFileName.Location = new System.Drawing.Point(62, 26);
            txtExistingDocumentFileName.Name = "txtExistingDocumentFileName";
            txtExistingDocumentFileName.ReadOnly = true;
            txtExistingDocumentFileName.Size = new System.Drawing.Size(398, 22);
            txtExistingDocumentFileName.TabIndex = 1;
            // 
            // btnExistingDocumentFileName
            // 
            btnExistingDocumentFileName.Font = new Font("Verdana", 9F);
            btnExistingDocumentFileName.Location = new System.Drawing.Point(463, 26);
            btnExistingDocumentFileName.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            btnExistingDocumentFileName.Name = "btnExistingDocumentFileName";
            btnExistingDocumentFileName.Size = new System.Drawing.Size(27, 22);
            btnExistingDocumentFileName.TabIndex = 2;
            btnExistingDocumentFileName.Text = "...";
            btnExistingDocumentFileName.UseVisualStyleBackColor = true;
            btnExistingDocumentFileName.Click += new EventHandler(btnExistingDocumentFileName_Click);
            // 
            // lblExistingDocumentPageNames
            // 
            lblExistingDocumentPageNames.AutoSize = true;
            lblExistingDocumentPageNames.Location = new System.Drawing.Point(9, 66);
            lblExistingDocumentPageNames.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            lblExistingDocumentPageNames.Name = "lblExistingDocumentPageNames";
            lblExistingDocumentPageNames.Size = new System.Drawing.Size(39, 14);
            lblExistingDocumentPageNames.TabIndex = 3;
            lblExistingDocumentPageNames.Text = "Page";
            // 
            // grpVisioDocument
            // 
            grpVisioDocument.Controls.Add(rdoVisioDocumentUpdateExisting);
            grpVisioDocument.Controls.Add(rdoVisioDocumentCreateNew);
            grpVisioDocument.Location = new System.Drawing.Point(12, 12);
            grpVisioDocument.Name = "grpVisioDocument";
            grpVisioDocument.Size = new System.Drawing.Size(500, 50);
            grpVisioDocument.TabIndex = 0;
            grpVisioDocument.TabStop = false;
            // 
            // rdoVisioDocumentUpdateExisting
            // 
            rdoVisioDocumentUpdateExisting.AutoSize = true;
            rdoVisioDocumentUpdateExisting.Location = new System.Drawing.Point(196, 18);
            rdoVisioDocumentUpdateExisting.Name = "rdoVisioDocumentUpdateExisting";
            rdoVisioDocumentUpdateExisting.Size = new System.Drawing.Size(180, 18);
            rdoVisioDocumentUpdateExisting.TabIndex = 1;
            rdoVisioDocumentUpdateExisting.Text = "Update Existing Diagram";
            rdoVisioDocumentUpdateExisting.UseVisualStyleBackColor = true;
            rdoVisioDocumentUpdateExisting.CheckedChanged += new EventHandler(rdoVisioDocument_CheckedChanged);
            // 
            // rdoVisioDocumentCreateNew
            // 
            rdoVisioDocumentCreateNew.AutoSize = true;
            rdoVisioDocumentCreateNew.Checked = true;
            rdoVisioDocumentCreateNew.Location = new System.Drawing.Point(12, 18);
            rdoVisioDocumentCreateNew.Name = "rdoVisioDocumentCreateNew";
            rdoVisioDocumentCreateNew.Size = new System.Drawing.Size(156, 18);
            rdoVisioDocumentCreateNew.TabIndex = 0;
            rdoVisioDocumentCreateNew.TabStop = true;
            rdoVisioDocumentCreateNew.Text = "Create New Diagram";
            rdoVisioDocumentCreateNew.UseVisualStyleBackColor = true;
            rdoVisioDocumentCreateNew.CheckedChanged += new EventHandler(rdoVisioDocument_CheckedChanged);
            // 
            // grpDocumentExisting
            // 
            grpDocumentExisting.Controls.Add(lblStatus);
            grpDocumentExisting.Controls.Add(btnExistingDocumentPageNames);
            grpDocumentExisting.Controls.Add(txtExistingDocumentFileName);
            grpDocumentExisting.Controls.Add(lblExistingDocumentFileName);
            grpDocumentExisting.Controls.Add(btnExistingDocumentFileName);
            grpDocumentExisting.Controls.Add(cboExistingDocumentPageNames);
            grpDocumentExisting.Controls.Add(lblExistingDocumentPageNames);
            grpDocumentExisting.Location = new System.Drawing.Point(12, 83);
            grpDocumentExisting.Name = "grpDocumentExisting";
            grpDocumentExisting.Size = new System.Drawing.Size(500, 108);
            grpDocumentExisting.TabIndex = 1;
            grpDocumentExisting.TabStop = false;
            grpDocumentExisting.Text = "Existing Visio Document";
            // 
            // lblStatus
            // 
            lblStatus.AutoSize = true;
            lblStatus.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            lblStatus.Location = new System.Drawing.Point(59, 87);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(65, 14);
            lblStatus.TabIndex = 6;
            lblStatus.Text = "<status>";
            // 
            // grpDocumentNew
            // 
            grpDocumentNew.Controls.Add(txtNewDocumentPageName);
            grpDocumentNew.Controls.Add(lblNewDocumentPageName);
            grpDocumentNew.Location = new System.Drawing.Point(12, 84);
            grpDocumentNew.Name = "grpDocumentNew";
            grpDocumentNew.Size = new System.Drawing.Size(500, 108);
            grpDocumentNew.TabIndex = 2;
            grpDocumentNew.TabStop = false;
            grpDocumentNew.Text = "New Visio Document";
            // 
            // lblNewDocumentPageName
            // 
            lblNewDocumentPageName.AutoSize = true;
            lblNewDocumentPageName.Location = new System.Drawing.Point(10, 30);
            lblNewDocumentPageName.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            lblNewDocumentPageName.Name = "lblNewDocumentPageName";
            lblNewDocumentPageName.Size = new System.Drawing.Size(79, 14);
            lblNewDocumentPageName.TabIndex = 2;
            lblNewDocumentPageName.Text = "Page Name";
            // 
            // grpDocumentOptions
            // 
            grpDocumentOptions.Controls.Add(chkIncludeNullability);
            grpDocumentOptions.Controls.Add(chkIncludeDatatype);
            grpDocumentOptions.Controls.Add(txtTitle);
            grpDocumentOptions.Controls.Add(lblTitle);
            grpDocumentOptions.Controls.Add(chkIncludeKeyIndicators);
            grpDocumentOptions.Location = new System.Drawing.Point(12, 210);
            grpDocumentOptions.Name = "grpDocumentOptions";
            grpDocumentOptions.Size = new System.Drawing.Size(500, 138);
            grpDocumentOptions.TabIndex = 3;
            grpDocumentOptions.TabStop = false;
            grpDocumentOptions.Text = "Diagram Options";
            // 
            // frmGenerateVisioDiagramDialog
            // 
            AutoScaleDimensions = new SizeF(8F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(525, 536);
            ControlBox = false;
            Controls.Add(grpDocumentOptions);
            Controls.Add(grpVisioDocument);
            Controls.Add(rtbOutput);
            Controls.Add(btnClose);
            Controls.Add(btnGenerateDiagram);
            Controls.Add(grpDocumentExisting);
            Controls.Add(grpDocumentNew);
            Font = new Font("Verdana", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            Name = "frmGenerateVisioDiagramDialog";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Create Visio Data Model Diagram";
            FormClosing += new FormClosingEventHandler(frmGenerateVisioDiagramDialog_FormClosing);
            grpVisioDocument.ResumeLayout(false);
            grpVisioDocument.PerformLayout();
            grpDocumentExisting.ResumeLayout(false);
            grpDocumentExisting.PerformLayout();
            grpDocumentNew.ResumeLayout(false);
            grpDocumentNew.PerformLayout();
            grpDocumentOptions.ResumeLayout(false);
            grpDocumentOptions.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
