/*
 * Shows one database connection as a docked document tab holding a tree of its schema objects. The
 * constructor builds a clsDatabase from the connection string, titles the tab and copies the
 * loading and font settings from clsAppSettings. When a table node that still holds only a blank
 * placeholder child is expanded, tvwDatabase_AfterExpand replaces that placeholder with folders
 * for constraints, referencing constraints, indexes and check constraints, followed by one node
 * per column. Column nodes get a colour from the column category, the name suffix and the table's
 * accessibility, and an icon from the category and the primary-key flag. A double-click opens the
 * table or traces the constraint, depending on the type stored in the node's Tag.
 */
using DaldaTra.Database.Snowflake;

namespace dbView.Components.Database {
	public partial class frmDatabase : WeifenLuo.WinFormsUI.Docking.DockContent {
		/// <summary>
		/// Positions of the images in imgDatabase, which the constructor assigns as the tree's
		/// ImageList, so each value must match the order of the images in that list; a tree node
		/// shows image N through ImageIndex = N.
		/// </summary>
		private const int _ICO_NOTHING = 0;
		private const int _ICO_FOLDER = 1;
		private const int _ICO_DATABASE = 2;
		private const int _ICO_DATABASE_FILTERED = 3;
		private const int _ICO_TABLE = 4;
		private const int _ICO_VIEW = 5;
		private const int _ICO_COLUMN_TEXT = 6;
		private const int _ICO_COLUMN_NUMERIC = 7;
		private const int _ICO_COLUMN_DATE = 8;
		private const int _ICO_COLUMN_OTHER = 9;
		private const int _ICO_INDEX_PRIMARY = 10;
		private const int _ICO_INDEX_UNIQUE = 11;
		private const int _ICO_INDEX_DUPLICATES = 12;
		private const int _ICO_CONSTRAINT_PRIMARY_KEY = 13;
		private const int _ICO_CONSTRAINT_FOREIGN_KEY = 14;
		/// <summary>
		/// Key variants of the four column icons; a column node takes one of these instead of its
		/// plain counterpart only when the column's IsPrimaryKey is true (for example
		/// _ICO_COLUMN_NUMERIC_KEY 16 instead of _ICO_COLUMN_NUMERIC 7).
		/// </summary>
		private const int _ICO_COLUMN_TEXT_KEY = 15;
		private const int _ICO_COLUMN_NUMERIC_KEY = 16;
		private const int _ICO_COLUMN_DATE_KEY = 17;
		private const int _ICO_COLUMN_OTHER_KEY = 18;
		private const int _ICO_STORED_PROCEDURE = 19;
		private const int _ICO_FUNCTION = 20;

		/// <summary>
		/// Kept for the life of the form and handed to clsDatabase in the constructor.
		/// </summary>
		private string _connectionString;
		/// <summary>
		/// Schema model for this form; its Name or DatabaseName becomes the tab title, and its
		/// flags are set from application settings.
		/// </summary>
		private DaldaTra.Database.clsDatabase _database;
		private DaldaTra.Common.clsDatabaseFilter _filter;
		private bool _isQuickFilter;

		/// <summary>
		/// The constructor uses tvwDatabase, imgDatabase and cmsDatabaseTab right after
		/// InitializeComponent, so that call must come before any use of these fields.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox txtError;
		private System.Windows.Forms.ImageList imgDatabase;
		private DaldaTra.Controls.sbTreeView.sbTreeview tvwDatabase;
		private System.Windows.Forms.ContextMenuStrip cmsStoredProcedure;
		private System.Windows.Forms.ToolStripMenuItem tsmiStoredProcedureScriptAsCreate;
		private System.Windows.Forms.ContextMenuStrip cmsFunction;
		private System.Windows.Forms.ToolStripMenuItem tsmiFunctionScriptAsCreate;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableOpen;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableDefinition;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableCount;
		private System.Windows.Forms.ToolStripSeparator cmsTableViewDefinitionDivider;
		private System.Windows.Forms.ContextMenuStrip cmsTable;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseReload;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseFilter;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseUnfilter;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseCompact;
		private System.Windows.Forms.ToolStripSeparator tssDatabaseFilterSQLiteLogTablesSeparator;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseColumnSearch;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseSpaceUsage;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseSecurityReport;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseTableReport;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseIndexReport;
		private System.Windows.Forms.ToolStripMenuItem tsmiServerConnectionsReport;
		private System.Windows.Forms.ToolStripMenuItem tsmiServerFileSpaceReport;
		private System.Windows.Forms.ToolStripMenuItem tsmiServerSecurityReport;
		private System.Windows.Forms.ToolStripMenuItem tsmiServerTableReport;
		private System.Windows.Forms.ContextMenuStrip cmsDatabase;
		private System.Windows.Forms.ToolStripSeparator tssDatabaseCompactSeparator;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseSecurityReportSummary;
		private System.Windows.Forms.ToolStripMenuItem tsmiServerSecurityReportSummary;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableSummaryReport;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseForeignKeyReport;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseShowSQLiteLogTables;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableRename;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsCreateTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsCreateToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsCreateToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSelectTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSelectToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSelectToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsInsertTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsInsertToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsInsertToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsUpdateTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsUpdateToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsUpdateToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsDeleteTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsDeleteToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsDeleteToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsTruncateTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsTruncateToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsTruncateToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSYVOLIATruncateTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSYVOLIATruncateToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSYVOLIATruncateToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsExportTextTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsExportTextToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsExportTextToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsExportSQLiteTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsExportSQLiteToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsExportSQLiteToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSelectStarTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSelectStarToClipboard;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
		private System.Windows.Forms.ContextMenuStrip cmsDatabaseTab;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseTabReload;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseTabClose;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseTabCloseAll;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseTabCloseAllButThis;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem12;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseTabCopyFullPath;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseTabOpenContainingFolder;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseReports;
		private System.Windows.Forms.ToolStripMenuItem xToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tsmiServerReports;
		private System.Windows.Forms.ToolStripMenuItem xToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableProfile;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem tsmiStoredProcedureScriptAsCreateToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiStoredProcedureScriptAsCreateToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiFunctionScriptAsCreateToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiFunctionScriptAsCreateToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSelectStarToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAs;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseSQLiteCustomFunctionList;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsProfileTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsProfileToExecute;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsProfileToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsProfileToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseSQLiteBuildColumnsTable;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem18;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseOpenTextFileSchemaIni;
		private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseOpenTextFileFolder;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableSelectLeftSideToCompare;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem19;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableCompareToLeftSideSelection;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
		private System.Windows.Forms.Panel pnlSnowflakeContext;
		private System.Windows.Forms.Label lblWarehouseCaption;
		private System.Windows.Forms.Label lblRoleCaption;
		private System.Windows.Forms.Label lblSnowflakeContextWarehouse;
		private System.Windows.Forms.Label lblSnowflakeContextRole;
		private System.Windows.Forms.Button btnSnowflakeContextChange;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label lblDatabaseCaption;
		private System.Windows.Forms.Label lblSnowflakeContextDatabase;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableGraphVizDefinition;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableCopyAsVisioObject;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSelectAsteriskTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSelectAsteriskToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsSelectAsteriskToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsProfileNullsDistinctTo;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsProfileNullsDistinctToExecute;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem25;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsProfileNullsDistinctToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiTableScriptAsProfileNullsDistinctToNewFile;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem24;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnSelectQuery;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnSelectQueryExecute;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem16;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnSelectQueryToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnSelectQueryToNewFile;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnDistinctQueryBasic;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnDistinctQueryBasicExecute;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnDistinctQueryBasicScriptToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnDistinctQueryBasicScriptToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnDistinctQueryAdvanced;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnDistinctQueryAdvancedExecute;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem13;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnDistinctQueryAdvancedScriptToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnDistinctQueryAdvancedScriptToNewFile;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem20;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnHistogramQuery;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnHistogramQueryExecute;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem15;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnHistogramQueryScriptToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnHistogramQueryScriptAsNewFile;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnPatternA9Query;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnPatternA9QueryExecute;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnPatternA9QueryClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnPatternA9QueryNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnPatternAa9Query;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnPatternAa9QueryExecute;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem17;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnPatternAa9QueryClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnPatternAa9QueryNewFile;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem22;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnProfileNullsDistinctQuery;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnProfileNullsDistinctQueryExecute;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem23;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnProfileNullsDistinctQueryClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnProfileNullsDistinctQueryNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnProfileQuery;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnProfileQueryExecute;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem14;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnProfileQueryScriptToClipboard;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnProfileQueryScriptToNewFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnProfile;
		private System.Windows.Forms.ToolStripSeparator tssColumnCreateIndex;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnCreateIndex;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnCreateIndexUnique;
		private System.Windows.Forms.ToolStripMenuItem tsmiColumnCreateIndexDuplicates;
		private System.Windows.Forms.ContextMenuStrip cmsColumn;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem21;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem26;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem27;

		/// <summary>
		/// Snowflake session values start as empty strings rather than null, so they can be
		/// compared or concatenated before anything assigns them.
		/// </summary>
		private string _snowflakeUser = string.Empty;
		private string _snowflakeRole = string.Empty;
		private string _snowflakeWarehouse = string.Empty;
		private string _snowflakeDatabase = string.Empty;
		private string _snowflakeSchema = string.Empty;

		/// <summary>
		/// The left and right table selections each pair a name with content, and both start empty.
		/// </summary>
		private string _leftSideTableSelectionName = string.Empty;
		private string _leftSideTableSelectionContent = string.Empty;

		private string _rightSideTableSelectionName = string.Empty;
		private string _rightSideTableSelectionContent = string.Empty;

		/// <summary>
		/// Creates the document for one connection: it builds the schema object, picks the tab
		/// title and applies display and loading settings, and it keeps nothing else from the
		/// caller.
		/// </summary>
		public frmDatabase(string connectionString) {
			/* This line is required to support the designer. */
			InitializeComponent();

			// Setting both ShowHint and DockAreas to Document makes the form open as a tabbed
			// document and confines it to the document area.
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
			_connectionString = connectionString;

			/* This puts the name identified in the connection string on the form. */
			_database = new DaldaTra.Database.clsDatabase(_connectionString);

			// Falls back to the database object's Name when DatabaseName is null or empty; for
			// example an empty DatabaseName and a Name of "Sales" give the title "Sales".
			if (_database.DatabaseName != null && _database.DatabaseName != string.Empty) {
				this.Text = _database.DatabaseName;

			} else {
				this.Text = _database.Name;
			}

			// The three load flags are copied from clsAppSettings onto this form's database object
			// and govern which objects it includes.
			_database.IsLoadAncillaryObjects = DaldaTra.Common.clsAppSettings.dbView_DatabaseIsLoadAncillaryObjects;
			_database.IsLoadSnowflakeConstraints = DaldaTra.Common.clsAppSettings.dbView_DatabaseIsLoadSnowflakeConstraints;
			_database.IsLoadInaccessibleObjects = DaldaTra.Common.clsAppSettings.dbView_DatabaseIsLoadInaccessibleObjects;
			this.tvwDatabase.ImageList = this.imgDatabase;
			// A new Verdana font is built for each form, with its size taken from the settings
			// value and cast to float.
			this.tvwDatabase.Font = new System.Drawing.Font("Verdana", (float)DaldaTra.Common.clsAppSettings.dbView_DatabaseExplorerFontSize);
			// Right-clicking this form's document tab shows cmsDatabaseTab rather than a tree
			// menu.
			this.TabPageContextMenuStrip = this.cmsDatabaseTab;
		}

		/// <summary>
		/// Fills a table node the first time it is expanded. In order it adds the "constrains",
		/// "constrained by", "indexes" and "check constraints" folders, each only when its
		/// collection is non-empty, and then the column nodes, so the folders always sit above the
		/// columns.
		/// </summary>
		private void tvwDatabase_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			System.Windows.Forms.TreeNode tn, tnSecondLevel;
			System.Windows.Forms.TreeNode tnIndex, tnIndexField, tnIncludedFields;
			DaldaTra.Database.clsTable objTable;
			int i, j;
			string strNodeLabelNew;

			// Guards against an event that carries no node, before any node property is read.
			if (e.Node == null) {
				return;
			}
			// A node counts as unfilled only while it has exactly one child whose text is empty.
			// After the first fill that blank child is gone, so later expansions skip the whole
			// block, including for a table with nothing to show, whose node is left with no
			// children.
			if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text == string.Empty) {
				// The label is saved before the suffix below is appended, so the finally block can
				// restore it even if filling fails.
				strNodeLabelNew = e.Node.Text;  //  This is retained for the finally clause.
				try {
					// The temporary suffix and the wait cursor, which is set on clsApp.AppForm and
					// not on this form, are shown to the user. DoEvents lets them repaint before
					// the slow work starts, because BeginUpdate would otherwise hold back the
					// redraw.
					e.Node.Text += " (expanding ...)";
					clsApp.AppForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					System.Windows.Forms.Application.DoEvents();
					this.tvwDatabase.BeginUpdate();
					// The placeholder is removed before the type check. A node whose Tag is not a
					// clsTable therefore ends up with no children at all.
					e.Node.Nodes.Clear();
					if (e.Node.Tag != null && e.Node.Tag is DaldaTra.Database.clsTable) {
						objTable = (DaldaTra.Database.clsTable)e.Node.Tag;
						// Primary constraints are shown by DisplayConstraintConstrained. Each
						// node's Tag holds the constraint, which tvwDatabase_CustomDoubleClick
						// needs to trace it.
						if (objTable.PrimaryConstraints.Count > 0) {
							tn = new System.Windows.Forms.TreeNode("constrains");
							tn.ImageIndex = _ICO_FOLDER;
							tn.SelectedImageIndex = tn.ImageIndex;
							e.Node.Nodes.Add(tn);
							foreach (DaldaTra.Database.clsConstraint childConstraint in objTable.PrimaryConstraints.Values) {
								tnSecondLevel = tn.Nodes.Add(childConstraint.DisplayConstraintConstrained);
								tnSecondLevel.ImageIndex = _ICO_CONSTRAINT_PRIMARY_KEY;
								tnSecondLevel.SelectedImageIndex = tnSecondLevel.ImageIndex;
								tnSecondLevel.Tag = childConstraint;
							}
						}
						// Foreign constraints use the referenced-side label
						// DisplayConstraintReferenced and keep the constraint in Tag as well, so
						// double-clicking them also traces.
						if (objTable.ForeignConstraints.Count > 0) {
							tn = new System.Windows.Forms.TreeNode("constrained by");
							tn.ImageIndex = _ICO_FOLDER;
							tn.SelectedImageIndex = tn.ImageIndex;
							e.Node.Nodes.Add(tn);
							foreach (DaldaTra.Database.clsConstraint parentConstraint in objTable.ForeignConstraints.Values) {
								tnSecondLevel = tn.Nodes.Add(parentConstraint.DisplayConstraintReferenced);
								tnSecondLevel.ImageIndex = _ICO_CONSTRAINT_FOREIGN_KEY;
								tnSecondLevel.SelectedImageIndex = tnSecondLevel.ImageIndex;
								tnSecondLevel.Tag = parentConstraint;
							}
						}
						if (objTable.Indexes.Count > 0) {
							tn = new System.Windows.Forms.TreeNode("indexes");
							tn.ImageIndex = _ICO_FOLDER;
							tn.SelectedImageIndex = tn.ImageIndex;
							e.Node.Nodes.Add(tn);
							foreach (DaldaTra.Database.clsIndex childIndex in objTable.Indexes.Values) {
								tnIndex = tn.Nodes.Add(childIndex.DisplayName);
								// An index type other than the three listed leaves the node's
								// ImageIndex unchanged, and SelectedImageIndex then copies that
								// same value.
								switch (childIndex.IndexType) {
									case DaldaTra.Database.IndexTypeEnum.PrimaryKey:
										tnIndex.ImageIndex = _ICO_INDEX_PRIMARY;
										break;
									case DaldaTra.Database.IndexTypeEnum.UniqueKey:
										tnIndex.ImageIndex = _ICO_INDEX_UNIQUE;
										break;
									case DaldaTra.Database.IndexTypeEnum.Duplicates:
										tnIndex.ImageIndex = _ICO_INDEX_DUPLICATES;
										break;
								}
								tnIndex.SelectedImageIndex = tnIndex.ImageIndex;
								// Splits the Columns string into one child per field, where each
								// field starts at a '+' or '-'. The search begins at i + 1 so that
								// the sign at i stays with its own field. For "+A-B+C": i=0 finds
								// j=2 and adds "+A"; i=2 finds j=4 and adds "-B"; i=4 finds
								// nothing and adds "+C", and only that last node has its icon set
								// to _ICO_NOTHING.
								i = 0;
								while (true) {
									j = childIndex.Columns.IndexOfAny(new char[2] { '+', '-' }, i + 1);
									if (j == -1) {
										tnIndexField = tnIndex.Nodes.Add(childIndex.Columns.Substring(i));
										tnIndexField.ImageIndex = _ICO_NOTHING;
										tnIndexField.SelectedImageIndex = tnIndexField.ImageIndex;
										break;
									} else {
										tnIndex.Nodes.Add(childIndex.Columns.Substring(i, j - i));
									}
									i = j;
								}
								// Included columns are split by the same sign rule under their own
								// folder, whose label repeats the whole unsplit IncludedColumns
								// string.
								if (childIndex.HasIncludedColumns) {
									tnIncludedFields = tnIndex.Nodes.Add("includes (" + childIndex.IncludedColumns + ")");
									tnIncludedFields.ImageIndex = _ICO_FOLDER;
									tnIncludedFields.SelectedImageIndex = tnIncludedFields.ImageIndex;
									i = 0;
									while (true) {
										j = childIndex.IncludedColumns.IndexOfAny(new char[2] { '+', '-' }, i + 1);
										if (j == -1) {
											tnIndexField = tnIncludedFields.Nodes.Add(childIndex.IncludedColumns.Substring(i));
											tnIndexField.ImageIndex = _ICO_NOTHING;
											tnIndexField.SelectedImageIndex = tnIndexField.ImageIndex;
											break;
										} else {
											tnIncludedFields.Nodes.Add(childIndex.IncludedColumns.Substring(i, j - i));
										}
										i = j;
									}
								}
							}
						}
						// A check constraint node shows only its name and keeps its definition in
						// the tooltip. It gets no Tag and no icon, so double-clicking it does
						// nothing.
						if (objTable.CheckConstraints.Count > 0) {
							tn = new System.Windows.Forms.TreeNode("check constraints");
							tn.ImageIndex = _ICO_FOLDER;
							tn.SelectedImageIndex = tn.ImageIndex;
							e.Node.Nodes.Add(tn);
							foreach (DaldaTra.Database.clsCheckConstraint childCheckConstraint in objTable.CheckConstraints.Values) {
								tnSecondLevel = new System.Windows.Forms.TreeNode(childCheckConstraint.Name);
								tnSecondLevel.ToolTipText = childCheckConstraint.Definition;
								tn.Nodes.Add(tnSecondLevel);
							}
						}
						// Column nodes go directly under the table node in the order the Columns
						// collection enumerates, and each keeps its clsColumn in Tag.
						foreach (DaldaTra.Database.clsColumn childColumn in objTable.Columns.Values) {
							tnSecondLevel = e.Node.Nodes.Add(childColumn.DisplayLabel);
							tnSecondLevel.Tag = childColumn;
							// Integer and Numeric columns share one branch, which picks the colour
							// first and then the icon. Every colour choice has an _Inaccessible
							// variant, chosen when objTable.IsAccessible is false.
							switch (childColumn.Category) {
								case DaldaTra.Database.ColumnCategoryEnum.Integer:
								case DaldaTra.Database.ColumnCategoryEnum.Numeric:
									// The name is lower-cased before the suffix test, so
									// "CUSTOMER_SKEY" matches "_skey". Any of the three suffixes
									// gives the SKey colour and takes precedence over the Integer
									// or non-Integer colour.
									if (childColumn.Name.ToLower().EndsWith("_skey") || childColumn.Name.ToLower().EndsWith("_dim_id") || childColumn.Name.ToLower().EndsWith("_fact_id")) {
										if (objTable.IsAccessible) {
											tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorNumberSKey;
										} else {
											tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorNumberSKey_Inaccessible;
										}
									} else if (childColumn.Category == DaldaTra.Database.ColumnCategoryEnum.Integer) {
										if (objTable.IsAccessible) {
											tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorNumberInteger;
										} else {
											tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorNumberInteger_Inaccessible;
										}
									} else {
										if (objTable.IsAccessible) {
											tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorNumberNonInteger;
										} else {
											tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorNumberNonInteger_Inaccessible;
										}
									}
									// The icon depends only on the category and IsPrimaryKey,
									// independent of any colour chosen from a name suffix.
									if (childColumn.IsPrimaryKey) {
										tnSecondLevel.ImageIndex = _ICO_COLUMN_NUMERIC_KEY;
									} else {
										tnSecondLevel.ImageIndex = _ICO_COLUMN_NUMERIC;
									}
									tnSecondLevel.SelectedImageIndex = tnSecondLevel.ImageIndex;
									break;
								// Date and time columns have no suffix rule, so their colour
								// depends only on accessibility.
								case DaldaTra.Database.ColumnCategoryEnum.DateTime:
									if (objTable.IsAccessible) {
										tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorDateTime;
									} else {
										tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorDateTime_Inaccessible;
									}
									if (childColumn.IsPrimaryKey) {
										tnSecondLevel.ImageIndex = _ICO_COLUMN_DATE_KEY;
									} else {
										tnSecondLevel.ImageIndex = _ICO_COLUMN_DATE;
									}
									tnSecondLevel.SelectedImageIndex = tnSecondLevel.ImageIndex;
									break;
								case DaldaTra.Database.ColumnCategoryEnum.Text:
									// Text columns ending in "_hkey" (any letter case) take the
									// same SKey colour as numeric key columns; all other text
									// columns use the string colour.
									if (childColumn.Name.ToLower().EndsWith("_hkey")) {
										if (objTable.IsAccessible) {
											tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorNumberSKey;
										} else {
											tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorNumberSKey_Inaccessible;
										}
									} else {
										if (objTable.IsAccessible) {
											tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorString;
										} else {
											tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorString_Inaccessible;
										}
									}
									if (childColumn.IsPrimaryKey) {
										tnSecondLevel.ImageIndex = _ICO_COLUMN_TEXT_KEY;
									} else {
										tnSecondLevel.ImageIndex = _ICO_COLUMN_TEXT;
									}
									tnSecondLevel.SelectedImageIndex = tnSecondLevel.ImageIndex;
									break;
								// A category not covered by any case keeps the node's default
								// colour and image.
								case DaldaTra.Database.ColumnCategoryEnum.Other:
									if (objTable.IsAccessible) {
										tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorOther;
									} else {
										tnSecondLevel.ForeColor = DaldaTra.Common.clsAppSettings.Application_FieldColorOther_Inaccessible;
									}
									if (childColumn.IsPrimaryKey) {
										tnSecondLevel.ImageIndex = _ICO_COLUMN_OTHER_KEY;
									} else {
										tnSecondLevel.ImageIndex = _ICO_COLUMN_OTHER;
									}
									tnSecondLevel.SelectedImageIndex = tnSecondLevel.ImageIndex;
									break;
							}
						}
					}
				} catch {
					// The exception is rethrown unchanged. The catch exists only so that the
					// finally block runs before the exception propagates.
					throw;
				} finally {
					// Runs on success and on failure alike: it removes the " (expanding ...)"
					// suffix, balances the BeginUpdate above and resets the application cursor.
					e.Node.Text = strNodeLabelNew;
					this.tvwDatabase.EndUpdate();
					clsApp.AppForm.Cursor = System.Windows.Forms.Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Acts on the selected node rather than on a clicked node argument. A clsTable Tag calls
		/// usrOpenSelectedTable and a clsConstraint Tag calls usrTraceSelectedConstraint. Column
		/// nodes hold a clsColumn, which matches neither branch, and folder and field nodes have no
		/// Tag, so double-clicking them does nothing.
		/// </summary>
		private void tvwDatabase_CustomDoubleClick() {
			if (this.tvwDatabase.SelectedNode == null) {
				return;
			}
			// Folder, index-field and check-constraint nodes are created without a Tag and stop
			// here.
			if (this.tvwDatabase.SelectedNode.Tag == null) {
				return;
			}

			if (this.tvwDatabase.SelectedNode.Tag is DaldaTra.Database.clsTable) {
				usrOpenSelectedTable();

			} else if (this.tvwDatabase.SelectedNode.Tag is DaldaTra.Database.clsConstraint) {
				usrTraceSelectedConstraint();

			}
		}

		/// <summary>
		/// Marks every character key as handled, so the tree skips its own processing of typed
		/// characters. Navigation keys such as the arrows raise no KeyPress and still move the
		/// selection.
		/// </summary>
		private void tvwDatabase_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			e.Handled = true;
		}
	}
}
