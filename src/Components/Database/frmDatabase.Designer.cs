using DaldaTra.Controls.sbTreeView;

using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;


namespace dbView.Components.Database
{
	public partial class frmDatabase : DockContent
	{
 
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDatabase));
        this.imgDatabase = new System.Windows.Forms.ImageList(this.components);
        this.txtError = new System.Windows.Forms.TextBox();
        this.cmsStoredProcedure = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiStoredProcedureScriptAsCreate = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiStoredProcedureScriptAsCreateToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiStoredProcedureScriptAsCreateToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.cmsFunction = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiFunctionScriptAsCreate = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiFunctionScriptAsCreateToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiFunctionScriptAsCreateToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.cmsTableViewDefinitionDivider = new System.Windows.Forms.ToolStripSeparator();
        this.cmsTable = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiTableOpen = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableCount = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableDefinition = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableSummaryReport = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableGraphVizDefinition = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableCopyAsVisioObject = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiTableRename = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSelectAsteriskTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSelectAsteriskToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSelectAsteriskToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSelectTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSelectToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSelectToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsCreateTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsCreateToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsCreateToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsExportSQLiteTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsExportSQLiteToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsExportSQLiteToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsExportTextTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsExportTextToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsExportTextToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAs = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSelectStarTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSelectStarToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSelectStarToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiTableScriptAsInsertTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsInsertToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsInsertToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsUpdateTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsUpdateToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsUpdateToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsDeleteTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsDeleteToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsDeleteToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsTruncateTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsTruncateToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsTruncateToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSYVOLIATruncateTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSYVOLIATruncateToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsSYVOLIATruncateToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiTableScriptAsProfileNullsDistinctTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsProfileNullsDistinctToExecute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiTableScriptAsProfileNullsDistinctToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsProfileNullsDistinctToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsProfileTo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsProfileToExecute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiTableScriptAsProfileToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableScriptAsProfileToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiTableProfile = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiTableSelectLeftSideToCompare = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiTableCompareToLeftSideSelection = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseCompact = new System.Windows.Forms.ToolStripMenuItem();
        this.tssDatabaseFilterSQLiteLogTablesSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiDatabaseColumnSearch = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseSpaceUsage = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseSecurityReport = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseTableReport = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseIndexReport = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiServerConnectionsReport = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiServerFileSpaceReport = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiServerSecurityReport = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiServerTableReport = new System.Windows.Forms.ToolStripMenuItem();
        this.cmsDatabase = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiDatabaseReload = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiDatabaseFilter = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseUnfilter = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.tssDatabaseCompactSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiDatabaseShowSQLiteLogTables = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseSQLiteCustomFunctionList = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseSQLiteBuildColumnsTable = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseReports = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseSecurityReportSummary = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseForeignKeyReport = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiServerReports = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiServerSecurityReportSummary = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiDatabaseOpenTextFileFolder = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseOpenTextFileSchemaIni = new System.Windows.Forms.ToolStripMenuItem();
        this.cmsDatabaseTab = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiDatabaseTabReload = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiDatabaseTabClose = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseTabCloseAll = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseTabCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiDatabaseTabCopyFullPath = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiDatabaseTabOpenContainingFolder = new System.Windows.Forms.ToolStripMenuItem();
        this.xToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.xToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
        this.pnlSnowflakeContext = new System.Windows.Forms.Panel();
        this.lblDatabaseCaption = new System.Windows.Forms.Label();
        this.lblSnowflakeContextDatabase = new System.Windows.Forms.Label();
        this.btnSnowflakeContextChange = new System.Windows.Forms.Button();
        this.lblWarehouseCaption = new System.Windows.Forms.Label();
        this.lblRoleCaption = new System.Windows.Forms.Label();
        this.lblSnowflakeContextWarehouse = new System.Windows.Forms.Label();
        this.lblSnowflakeContextRole = new System.Windows.Forms.Label();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.tvwDatabase = new DaldaTra.Controls.sbTreeView.sbTreeview();
        this.tsmiColumnSelectQuery = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnSelectQueryExecute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnSelectQueryToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnSelectQueryToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnDistinctQueryBasic = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnDistinctQueryBasicExecute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnDistinctQueryBasicScriptToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnDistinctQueryBasicScriptToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnDistinctQueryAdvanced = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnDistinctQueryAdvancedExecute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnDistinctQueryAdvancedScriptToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnDistinctQueryAdvancedScriptToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnHistogramQuery = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnHistogramQueryExecute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnHistogramQueryScriptToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnHistogramQueryScriptAsNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnPatternA9Query = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnPatternA9QueryExecute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnPatternA9QueryClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnPatternA9QueryNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnPatternAa9Query = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnPatternAa9QueryExecute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnPatternAa9QueryClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnPatternAa9QueryNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnProfileNullsDistinctQuery = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnProfileNullsDistinctQueryExecute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnProfileNullsDistinctQueryClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnProfileNullsDistinctQueryNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnProfileQuery = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnProfileQueryExecute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnProfileQueryScriptToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnProfileQueryScriptToNewFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnProfile = new System.Windows.Forms.ToolStripMenuItem();
        this.tssColumnCreateIndex = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiColumnCreateIndex = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnCreateIndexUnique = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiColumnCreateIndexDuplicates = new System.Windows.Forms.ToolStripMenuItem();
        this.cmsColumn = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.toolStripMenuItem26 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripMenuItem27 = new System.Windows.Forms.ToolStripSeparator();
        this.cmsStoredProcedure.SuspendLayout();
        this.cmsFunction.SuspendLayout();
        this.cmsTable.SuspendLayout();
        this.cmsDatabase.SuspendLayout();
        this.cmsDatabaseTab.SuspendLayout();
        this.pnlSnowflakeContext.SuspendLayout();
        this.cmsColumn.SuspendLayout();
        this.SuspendLayout();
        // 
        // imgDatabase
        // 
        this.imgDatabase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgDatabase.ImageStream")));
        this.imgDatabase.TransparentColor = System.Drawing.Color.Transparent;
        this.imgDatabase.Images.SetKeyName(0, "nothing.ico");
        this.imgDatabase.Images.SetKeyName(1, "db_folder.png");
        this.imgDatabase.Images.SetKeyName(2, "db_database.png");
        this.imgDatabase.Images.SetKeyName(3, "db_database_filtered.png");
        this.imgDatabase.Images.SetKeyName(4, "db_table.png");
        this.imgDatabase.Images.SetKeyName(5, "db_view.png");
        this.imgDatabase.Images.SetKeyName(6, "db_column_text.png");
        this.imgDatabase.Images.SetKeyName(7, "db_column_numeric.png");
        this.imgDatabase.Images.SetKeyName(8, "db_column_date.png");
        this.imgDatabase.Images.SetKeyName(9, "db_column_other.png");
        this.imgDatabase.Images.SetKeyName(_ICO_INDEX_PRIMARY, "db_index_primary.png");
        this.imgDatabase.Images.SetKeyName(_ICO_INDEX_UNIQUE, "db_index_unique.png");
        this.imgDatabase.Images.SetKeyName(_ICO_INDEX_DUPLICATES, "db_index_duplicates.png");
        this.imgDatabase.Images.SetKeyName(_ICO_CONSTRAINT_PRIMARY_KEY, "db_constraint_primary_key.png");
        this.imgDatabase.Images.SetKeyName(_ICO_CONSTRAINT_FOREIGN_KEY, "db_constraint_foreign_key.png");
        this.imgDatabase.Images.SetKeyName(_ICO_COLUMN_TEXT_KEY, "db_column_text_key.ico");
        this.imgDatabase.Images.SetKeyName(_ICO_COLUMN_NUMERIC_KEY, "db_column_numeric_key.ico");
        this.imgDatabase.Images.SetKeyName(_ICO_COLUMN_DATE_KEY, "db_column_date_key.ico");
        this.imgDatabase.Images.SetKeyName(_ICO_COLUMN_OTHER_KEY, "db_column_other_key.ico");
        this.imgDatabase.Images.SetKeyName(_ICO_STORED_PROCEDURE, "db_stored_procedure.ico");
        this.imgDatabase.Images.SetKeyName(_ICO_FUNCTION, "db_function.ico");
        // 
        // txtError
        // 
        this.txtError.BackColor = System.Drawing.SystemColors.Window;
        this.txtError.Dock = System.Windows.Forms.DockStyle.Fill;
        this.txtError.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtError.Location = new System.Drawing.Point(0, 58);
        this.txtError.Multiline = true;
        this.txtError.Name = "txtError";
        this.txtError.ReadOnly = true;
        this.txtError.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.txtError.Size = new System.Drawing.Size(382, 230);
        this.txtError.TabIndex = 3;
        this.txtError.WordWrap = false;
        // 
        // cmsStoredProcedure
        // 
        this.cmsStoredProcedure.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiStoredProcedureScriptAsCreate});
        this.cmsStoredProcedure.Name = "cmsStoredProcedure";
        this.cmsStoredProcedure.Size = new System.Drawing.Size(176, 26);
        // 
        // tsmiStoredProcedureScriptAsCreate
        // 
        this.tsmiStoredProcedureScriptAsCreate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiStoredProcedureScriptAsCreateToClipboard,
            this.tsmiStoredProcedureScriptAsCreateToNewFile});
        this.tsmiStoredProcedureScriptAsCreate.Name = "tsmiStoredProcedureScriptAsCreate";
        this.tsmiStoredProcedureScriptAsCreate.Size = new System.Drawing.Size(175, 22);
        this.tsmiStoredProcedureScriptAsCreate.Text = "Script as CREATE to";
        // 
        // tsmiStoredProcedureScriptAsCreateToClipboard
        // 
        this.tsmiStoredProcedureScriptAsCreateToClipboard.Name = "tsmiStoredProcedureScriptAsCreateToClipboard";
        this.tsmiStoredProcedureScriptAsCreateToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiStoredProcedureScriptAsCreateToClipboard.Text = "Clipboard";
        this.tsmiStoredProcedureScriptAsCreateToClipboard.Click += new System.EventHandler(this.tsmiStoredProcedureScriptAsCreateToClipboard_Click);
        // 
        // tsmiStoredProcedureScriptAsCreateToNewFile
        // 
        this.tsmiStoredProcedureScriptAsCreateToNewFile.Name = "tsmiStoredProcedureScriptAsCreateToNewFile";
        this.tsmiStoredProcedureScriptAsCreateToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiStoredProcedureScriptAsCreateToNewFile.Text = "New File";
        this.tsmiStoredProcedureScriptAsCreateToNewFile.Click += new System.EventHandler(this.tsmiStoredProcedureScriptAsCreateToNewFile_Click);
        // 
        // cmsFunction
        // 
        this.cmsFunction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFunctionScriptAsCreate});
        this.cmsFunction.Name = "cmsFunction";
        this.cmsFunction.Size = new System.Drawing.Size(176, 26);
        // 
        // tsmiFunctionScriptAsCreate
        // 
        this.tsmiFunctionScriptAsCreate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFunctionScriptAsCreateToClipboard,
            this.tsmiFunctionScriptAsCreateToNewFile});
        this.tsmiFunctionScriptAsCreate.Name = "tsmiFunctionScriptAsCreate";
        this.tsmiFunctionScriptAsCreate.Size = new System.Drawing.Size(175, 22);
        this.tsmiFunctionScriptAsCreate.Text = "Script as CREATE to";
        // 
        // tsmiFunctionScriptAsCreateToClipboard
        // 
        this.tsmiFunctionScriptAsCreateToClipboard.Name = "tsmiFunctionScriptAsCreateToClipboard";
        this.tsmiFunctionScriptAsCreateToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiFunctionScriptAsCreateToClipboard.Text = "Clipboard";
        this.tsmiFunctionScriptAsCreateToClipboard.Click += new System.EventHandler(this.tsmiFunctionScriptAsCreateToClipboard_Click);
        // 
        // tsmiFunctionScriptAsCreateToNewFile
        // 
        this.tsmiFunctionScriptAsCreateToNewFile.Name = "tsmiFunctionScriptAsCreateToNewFile";
        this.tsmiFunctionScriptAsCreateToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiFunctionScriptAsCreateToNewFile.Text = "New File";
        this.tsmiFunctionScriptAsCreateToNewFile.Click += new System.EventHandler(this.tsmiFunctionScriptAsCreateToNewFile_Click);
        // 
        // cmsTableViewDefinitionDivider
        // 
        this.cmsTableViewDefinitionDivider.Name = "cmsTableViewDefinitionDivider";
        this.cmsTableViewDefinitionDivider.Size = new System.Drawing.Size(260, 6);
        // 
        // cmsTable
        // 
        this.cmsTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableOpen,
            this.tsmiTableCount,
            this.tsmiTableDefinition,
            this.tsmiTableSummaryReport,
            this.tsmiTableGraphVizDefinition,
            this.toolStripMenuItem27,
            this.tsmiTableCopyAsVisioObject,
            this.toolStripMenuItem5,
            this.tsmiTableRename,
            this.cmsTableViewDefinitionDivider,
            this.tsmiTableScriptAsSelectAsteriskTo,
            this.tsmiTableScriptAsSelectTo,
            this.tsmiTableScriptAsCreateTo,
            this.tsmiTableScriptAsExportSQLiteTo,
            this.tsmiTableScriptAsExportTextTo,
            this.tsmiTableScriptAs,
            this.toolStripMenuItem3,
            this.tsmiTableScriptAsProfileNullsDistinctTo,
            this.tsmiTableScriptAsProfileTo,
            this.toolStripMenuItem21,
            this.tsmiTableProfile,
            this.toolStripMenuItem19,
            this.tsmiTableSelectLeftSideToCompare,
            this.tsmiTableCompareToLeftSideSelection});
        this.cmsTable.Name = "cmsTable";
        this.cmsTable.Size = new System.Drawing.Size(264, 458);
        this.cmsTable.Opening += new System.ComponentModel.CancelEventHandler(this.cmsTable_Opening);
        // 
        // tsmiTableOpen
        // 
        this.tsmiTableOpen.Image = global::dbView.Properties.Resources.app_table_open;
        this.tsmiTableOpen.Name = "tsmiTableOpen";
        this.tsmiTableOpen.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableOpen.Text = "Open";
        this.tsmiTableOpen.ToolTipText = "run select * query against table/view";
        this.tsmiTableOpen.Click += new System.EventHandler(this.tsmiTableOpen_Click);
        // 
        // tsmiTableCount
        // 
        this.tsmiTableCount.Image = global::dbView.Properties.Resources.app_table_count;
        this.tsmiTableCount.Name = "tsmiTableCount";
        this.tsmiTableCount.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableCount.Text = "Record Count";
        this.tsmiTableCount.ToolTipText = "run select count(*) query against table/view";
        this.tsmiTableCount.Click += new System.EventHandler(this.tsmiTableCount_Click);
        // 
        // tsmiTableDefinition
        // 
        this.tsmiTableDefinition.ForeColor = System.Drawing.SystemColors.ControlText;
        this.tsmiTableDefinition.Image = global::dbView.Properties.Resources.app_table_info;
        this.tsmiTableDefinition.Name = "tsmiTableDefinition";
        this.tsmiTableDefinition.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableDefinition.Text = "Column Definition";
        this.tsmiTableDefinition.ToolTipText = "table/view column definition";
        this.tsmiTableDefinition.Click += new System.EventHandler(this.tsmiTableDefinition_Click);
        // 
        // tsmiTableSummaryReport
        // 
        this.tsmiTableSummaryReport.Name = "tsmiTableSummaryReport";
        this.tsmiTableSummaryReport.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableSummaryReport.Text = "Summary Report";
        this.tsmiTableSummaryReport.ToolTipText = "summary report of table/view columns, indexes, and constraints";
        this.tsmiTableSummaryReport.Click += new System.EventHandler(this.tsmiTableSummaryReport_Click);
        // 
        // tsmiTableGraphVizDefinition
        // 
        this.tsmiTableGraphVizDefinition.BackColor = System.Drawing.Color.Yellow;
        this.tsmiTableGraphVizDefinition.Name = "tsmiTableGraphVizDefinition";
        this.tsmiTableGraphVizDefinition.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableGraphVizDefinition.Text = "x GraphViz Definition";
        this.tsmiTableGraphVizDefinition.Visible = false;
        this.tsmiTableGraphVizDefinition.Click += new System.EventHandler(this.tsmiTableGraphVizDefinition_Click);
        // 
        // tsmiTableCopyAsVisioObject
        // 
        this.tsmiTableCopyAsVisioObject.AutoToolTip = true;
        this.tsmiTableCopyAsVisioObject.Name = "tsmiTableCopyAsVisioObject";
        this.tsmiTableCopyAsVisioObject.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableCopyAsVisioObject.Text = "Copy As Visio Shape Object ...";
        this.tsmiTableCopyAsVisioObject.Click += new System.EventHandler(this.tsmiTableCopyAsVisioObject_Click);
        // 
        // toolStripMenuItem5
        // 
        this.toolStripMenuItem5.Name = "toolStripMenuItem5";
        this.toolStripMenuItem5.Size = new System.Drawing.Size(260, 6);
        // 
        // tsmiTableRename
        // 
        this.tsmiTableRename.Name = "tsmiTableRename";
        this.tsmiTableRename.ShortcutKeys = System.Windows.Forms.Keys.F2;
        this.tsmiTableRename.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableRename.Text = "Rename";
        this.tsmiTableRename.Click += new System.EventHandler(this.tsmiTableRename_Click);
        // 
        // tsmiTableScriptAsSelectAsteriskTo
        // 
        this.tsmiTableScriptAsSelectAsteriskTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsSelectAsteriskToClipboard,
            this.tsmiTableScriptAsSelectAsteriskToNewFile});
        this.tsmiTableScriptAsSelectAsteriskTo.Name = "tsmiTableScriptAsSelectAsteriskTo";
        this.tsmiTableScriptAsSelectAsteriskTo.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableScriptAsSelectAsteriskTo.Text = "Script as SELECT * to";
        // 
        // tsmiTableScriptAsSelectAsteriskToClipboard
        // 
        this.tsmiTableScriptAsSelectAsteriskToClipboard.Name = "tsmiTableScriptAsSelectAsteriskToClipboard";
        this.tsmiTableScriptAsSelectAsteriskToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsSelectAsteriskToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsSelectAsteriskToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsSelectAsteriskToClipboard_Click);
        // 
        // tsmiTableScriptAsSelectAsteriskToNewFile
        // 
        this.tsmiTableScriptAsSelectAsteriskToNewFile.Name = "tsmiTableScriptAsSelectAsteriskToNewFile";
        this.tsmiTableScriptAsSelectAsteriskToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsSelectAsteriskToNewFile.Text = "New File";
        this.tsmiTableScriptAsSelectAsteriskToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsSelectAsteriskToNewFile_Click);
        // 
        // tsmiTableScriptAsSelectTo
        // 
        this.tsmiTableScriptAsSelectTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsSelectToClipboard,
            this.tsmiTableScriptAsSelectToNewFile});
        this.tsmiTableScriptAsSelectTo.Name = "tsmiTableScriptAsSelectTo";
        this.tsmiTableScriptAsSelectTo.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableScriptAsSelectTo.Text = "Script as SELECT (field list) to";
        // 
        // tsmiTableScriptAsSelectToClipboard
        // 
        this.tsmiTableScriptAsSelectToClipboard.Name = "tsmiTableScriptAsSelectToClipboard";
        this.tsmiTableScriptAsSelectToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsSelectToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsSelectToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsSelectToClipboard_Click);
        // 
        // tsmiTableScriptAsSelectToNewFile
        // 
        this.tsmiTableScriptAsSelectToNewFile.Name = "tsmiTableScriptAsSelectToNewFile";
        this.tsmiTableScriptAsSelectToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsSelectToNewFile.Text = "New File";
        this.tsmiTableScriptAsSelectToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsSelectToNewFile_Click);
        // 
        // tsmiTableScriptAsCreateTo
        // 
        this.tsmiTableScriptAsCreateTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsCreateToClipboard,
            this.tsmiTableScriptAsCreateToNewFile});
        this.tsmiTableScriptAsCreateTo.Name = "tsmiTableScriptAsCreateTo";
        this.tsmiTableScriptAsCreateTo.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableScriptAsCreateTo.Text = "Script as CREATE to";
        // 
        // tsmiTableScriptAsCreateToClipboard
        // 
        this.tsmiTableScriptAsCreateToClipboard.Name = "tsmiTableScriptAsCreateToClipboard";
        this.tsmiTableScriptAsCreateToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsCreateToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsCreateToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsCreateToClipboard_Click);
        // 
        // tsmiTableScriptAsCreateToNewFile
        // 
        this.tsmiTableScriptAsCreateToNewFile.Name = "tsmiTableScriptAsCreateToNewFile";
        this.tsmiTableScriptAsCreateToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsCreateToNewFile.Text = "New File";
        this.tsmiTableScriptAsCreateToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsCreateToNewFile_Click);
        // 
        // tsmiTableScriptAsExportSQLiteTo
        // 
        this.tsmiTableScriptAsExportSQLiteTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsExportSQLiteToClipboard,
            this.tsmiTableScriptAsExportSQLiteToNewFile});
        this.tsmiTableScriptAsExportSQLiteTo.Name = "tsmiTableScriptAsExportSQLiteTo";
        this.tsmiTableScriptAsExportSQLiteTo.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableScriptAsExportSQLiteTo.Text = "Script as EXPORT SQLITE to";
        // 
        // tsmiTableScriptAsExportSQLiteToClipboard
        // 
        this.tsmiTableScriptAsExportSQLiteToClipboard.Name = "tsmiTableScriptAsExportSQLiteToClipboard";
        this.tsmiTableScriptAsExportSQLiteToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsExportSQLiteToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsExportSQLiteToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsExportSQLiteToClipboard_Click);
        // 
        // tsmiTableScriptAsExportSQLiteToNewFile
        // 
        this.tsmiTableScriptAsExportSQLiteToNewFile.Name = "tsmiTableScriptAsExportSQLiteToNewFile";
        this.tsmiTableScriptAsExportSQLiteToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsExportSQLiteToNewFile.Text = "New File";
        this.tsmiTableScriptAsExportSQLiteToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsExportSQLiteToNewFile_Click);
        // 
        // tsmiTableScriptAsExportTextTo
        // 
        this.tsmiTableScriptAsExportTextTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsExportTextToClipboard,
            this.tsmiTableScriptAsExportTextToNewFile});
        this.tsmiTableScriptAsExportTextTo.Name = "tsmiTableScriptAsExportTextTo";
        this.tsmiTableScriptAsExportTextTo.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableScriptAsExportTextTo.Text = "Script as EXPORT TEXT to";
        // 
        // tsmiTableScriptAsExportTextToClipboard
        // 
        this.tsmiTableScriptAsExportTextToClipboard.Name = "tsmiTableScriptAsExportTextToClipboard";
        this.tsmiTableScriptAsExportTextToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsExportTextToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsExportTextToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsExportTextToClipboard_Click);
        // 
        // tsmiTableScriptAsExportTextToNewFile
        // 
        this.tsmiTableScriptAsExportTextToNewFile.Name = "tsmiTableScriptAsExportTextToNewFile";
        this.tsmiTableScriptAsExportTextToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsExportTextToNewFile.Text = "New FIle";
        this.tsmiTableScriptAsExportTextToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsExportTextToNewFile_Click);
        // 
        // tsmiTableScriptAs
        // 
        this.tsmiTableScriptAs.BackColor = System.Drawing.Color.Yellow;
        this.tsmiTableScriptAs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsSelectStarTo,
            this.toolStripMenuItem8,
            this.toolStripMenuItem2,
            this.tsmiTableScriptAsInsertTo,
            this.tsmiTableScriptAsUpdateTo,
            this.tsmiTableScriptAsDeleteTo,
            this.tsmiTableScriptAsTruncateTo,
            this.tsmiTableScriptAsSYVOLIATruncateTo,
            this.toolStripMenuItem6});
        this.tsmiTableScriptAs.Name = "tsmiTableScriptAs";
        this.tsmiTableScriptAs.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableScriptAs.Text = "x Script as";
        this.tsmiTableScriptAs.Visible = false;
        // 
        // tsmiTableScriptAsSelectStarTo
        // 
        this.tsmiTableScriptAsSelectStarTo.BackColor = System.Drawing.Color.Yellow;
        this.tsmiTableScriptAsSelectStarTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsSelectStarToClipboard,
            this.tsmiTableScriptAsSelectStarToNewFile});
        this.tsmiTableScriptAsSelectStarTo.Name = "tsmiTableScriptAsSelectStarTo";
        this.tsmiTableScriptAsSelectStarTo.Size = new System.Drawing.Size(175, 22);
        this.tsmiTableScriptAsSelectStarTo.Text = "SELECT * to";
        this.tsmiTableScriptAsSelectStarTo.Visible = false;
        // 
        // tsmiTableScriptAsSelectStarToClipboard
        // 
        this.tsmiTableScriptAsSelectStarToClipboard.Name = "tsmiTableScriptAsSelectStarToClipboard";
        this.tsmiTableScriptAsSelectStarToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsSelectStarToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsSelectStarToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsSelectStarToClipboard_Click);
        // 
        // tsmiTableScriptAsSelectStarToNewFile
        // 
        this.tsmiTableScriptAsSelectStarToNewFile.Name = "tsmiTableScriptAsSelectStarToNewFile";
        this.tsmiTableScriptAsSelectStarToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsSelectStarToNewFile.Text = "New File";
        this.tsmiTableScriptAsSelectStarToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsSelectStarToNewFile_Click);
        // 
        // toolStripMenuItem8
        // 
        this.toolStripMenuItem8.Name = "toolStripMenuItem8";
        this.toolStripMenuItem8.Size = new System.Drawing.Size(172, 6);
        // 
        // toolStripMenuItem2
        // 
        this.toolStripMenuItem2.Name = "toolStripMenuItem2";
        this.toolStripMenuItem2.Size = new System.Drawing.Size(172, 6);
        // 
        // tsmiTableScriptAsInsertTo
        // 
        this.tsmiTableScriptAsInsertTo.BackColor = System.Drawing.Color.Yellow;
        this.tsmiTableScriptAsInsertTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsInsertToClipboard,
            this.tsmiTableScriptAsInsertToNewFile});
        this.tsmiTableScriptAsInsertTo.Name = "tsmiTableScriptAsInsertTo";
        this.tsmiTableScriptAsInsertTo.Size = new System.Drawing.Size(175, 22);
        this.tsmiTableScriptAsInsertTo.Text = "INSERT to";
        this.tsmiTableScriptAsInsertTo.Visible = false;
        // 
        // tsmiTableScriptAsInsertToClipboard
        // 
        this.tsmiTableScriptAsInsertToClipboard.Name = "tsmiTableScriptAsInsertToClipboard";
        this.tsmiTableScriptAsInsertToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsInsertToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsInsertToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsInsertToClipboard_Click);
        // 
        // tsmiTableScriptAsInsertToNewFile
        // 
        this.tsmiTableScriptAsInsertToNewFile.Name = "tsmiTableScriptAsInsertToNewFile";
        this.tsmiTableScriptAsInsertToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsInsertToNewFile.Text = "New File";
        this.tsmiTableScriptAsInsertToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsInsertToNewFile_Click);
        // 
        // tsmiTableScriptAsUpdateTo
        // 
        this.tsmiTableScriptAsUpdateTo.BackColor = System.Drawing.Color.Yellow;
        this.tsmiTableScriptAsUpdateTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsUpdateToClipboard,
            this.tsmiTableScriptAsUpdateToNewFile});
        this.tsmiTableScriptAsUpdateTo.Name = "tsmiTableScriptAsUpdateTo";
        this.tsmiTableScriptAsUpdateTo.Size = new System.Drawing.Size(175, 22);
        this.tsmiTableScriptAsUpdateTo.Text = "UPDATE to";
        this.tsmiTableScriptAsUpdateTo.Visible = false;
        // 
        // tsmiTableScriptAsUpdateToClipboard
        // 
        this.tsmiTableScriptAsUpdateToClipboard.Name = "tsmiTableScriptAsUpdateToClipboard";
        this.tsmiTableScriptAsUpdateToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsUpdateToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsUpdateToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsUpdateToClipboard_Click);
        // 
        // tsmiTableScriptAsUpdateToNewFile
        // 
        this.tsmiTableScriptAsUpdateToNewFile.Name = "tsmiTableScriptAsUpdateToNewFile";
        this.tsmiTableScriptAsUpdateToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsUpdateToNewFile.Text = "New FIle";
        this.tsmiTableScriptAsUpdateToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsUpdateToNewFile_Click);
        // 
        // tsmiTableScriptAsDeleteTo
        // 
        this.tsmiTableScriptAsDeleteTo.BackColor = System.Drawing.Color.Yellow;
        this.tsmiTableScriptAsDeleteTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsDeleteToClipboard,
            this.tsmiTableScriptAsDeleteToNewFile});
        this.tsmiTableScriptAsDeleteTo.Name = "tsmiTableScriptAsDeleteTo";
        this.tsmiTableScriptAsDeleteTo.Size = new System.Drawing.Size(175, 22);
        this.tsmiTableScriptAsDeleteTo.Text = "DELETE to";
        this.tsmiTableScriptAsDeleteTo.Visible = false;
        // 
        // tsmiTableScriptAsDeleteToClipboard
        // 
        this.tsmiTableScriptAsDeleteToClipboard.Name = "tsmiTableScriptAsDeleteToClipboard";
        this.tsmiTableScriptAsDeleteToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsDeleteToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsDeleteToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsDeleteToClipboard_Click);
        // 
        // tsmiTableScriptAsDeleteToNewFile
        // 
        this.tsmiTableScriptAsDeleteToNewFile.Name = "tsmiTableScriptAsDeleteToNewFile";
        this.tsmiTableScriptAsDeleteToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsDeleteToNewFile.Text = "New File";
        this.tsmiTableScriptAsDeleteToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsDeleteToNewFile_Click);
        // 
        // tsmiTableScriptAsTruncateTo
        // 
        this.tsmiTableScriptAsTruncateTo.BackColor = System.Drawing.Color.Yellow;
        this.tsmiTableScriptAsTruncateTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsTruncateToClipboard,
            this.tsmiTableScriptAsTruncateToNewFile});
        this.tsmiTableScriptAsTruncateTo.Name = "tsmiTableScriptAsTruncateTo";
        this.tsmiTableScriptAsTruncateTo.Size = new System.Drawing.Size(175, 22);
        this.tsmiTableScriptAsTruncateTo.Text = "TRUNCATE to";
        this.tsmiTableScriptAsTruncateTo.Visible = false;
        // 
        // tsmiTableScriptAsTruncateToClipboard
        // 
        this.tsmiTableScriptAsTruncateToClipboard.Name = "tsmiTableScriptAsTruncateToClipboard";
        this.tsmiTableScriptAsTruncateToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsTruncateToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsTruncateToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsTruncateToClipboard_Click);
        // 
        // tsmiTableScriptAsTruncateToNewFile
        // 
        this.tsmiTableScriptAsTruncateToNewFile.Name = "tsmiTableScriptAsTruncateToNewFile";
        this.tsmiTableScriptAsTruncateToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsTruncateToNewFile.Text = "New File";
        this.tsmiTableScriptAsTruncateToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsTruncateToNewFile_Click);
        // 
        // tsmiTableScriptAsSYVOLIATruncateTo
        // 
        this.tsmiTableScriptAsSYVOLIATruncateTo.BackColor = System.Drawing.Color.Yellow;
        this.tsmiTableScriptAsSYVOLIATruncateTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsSYVOLIATruncateToClipboard,
            this.tsmiTableScriptAsSYVOLIATruncateToNewFile});
        this.tsmiTableScriptAsSYVOLIATruncateTo.Name = "tsmiTableScriptAsSYVOLIATruncateTo";
        this.tsmiTableScriptAsSYVOLIATruncateTo.Size = new System.Drawing.Size(175, 22);
        this.tsmiTableScriptAsSYVOLIATruncateTo.Text = "SYVOLIA TRUNCATE to";
        this.tsmiTableScriptAsSYVOLIATruncateTo.Visible = false;
        // 
        // tsmiTableScriptAsSYVOLIATruncateToClipboard
        // 
        this.tsmiTableScriptAsSYVOLIATruncateToClipboard.Name = "tsmiTableScriptAsSYVOLIATruncateToClipboard";
        this.tsmiTableScriptAsSYVOLIATruncateToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsSYVOLIATruncateToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsSYVOLIATruncateToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsTruncateSYVOLIAToClipboard_Click);
        // 
        // tsmiTableScriptAsSYVOLIATruncateToNewFile
        // 
        this.tsmiTableScriptAsSYVOLIATruncateToNewFile.Name = "tsmiTableScriptAsSYVOLIATruncateToNewFile";
        this.tsmiTableScriptAsSYVOLIATruncateToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsSYVOLIATruncateToNewFile.Text = "New File";
        this.tsmiTableScriptAsSYVOLIATruncateToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsTruncateSYVOLIAToNewFile_Click);
        // 
        // toolStripMenuItem6
        // 
        this.toolStripMenuItem6.Name = "toolStripMenuItem6";
        this.toolStripMenuItem6.Size = new System.Drawing.Size(172, 6);
        // 
        // toolStripMenuItem3
        // 
        this.toolStripMenuItem3.Name = "toolStripMenuItem3";
        this.toolStripMenuItem3.Size = new System.Drawing.Size(260, 6);
        // 
        // tsmiTableScriptAsProfileNullsDistinctTo
        // 
        this.tsmiTableScriptAsProfileNullsDistinctTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsProfileNullsDistinctToExecute,
            this.toolStripMenuItem25,
            this.tsmiTableScriptAsProfileNullsDistinctToClipboard,
            this.tsmiTableScriptAsProfileNullsDistinctToNewFile});
        this.tsmiTableScriptAsProfileNullsDistinctTo.Name = "tsmiTableScriptAsProfileNullsDistinctTo";
        this.tsmiTableScriptAsProfileNullsDistinctTo.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableScriptAsProfileNullsDistinctTo.Text = "Script as PROFILE (nulls/distinct) to";
        // 
        // tsmiTableScriptAsProfileNullsDistinctToExecute
        // 
        this.tsmiTableScriptAsProfileNullsDistinctToExecute.Name = "tsmiTableScriptAsProfileNullsDistinctToExecute";
        this.tsmiTableScriptAsProfileNullsDistinctToExecute.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsProfileNullsDistinctToExecute.Text = "Execute";
        this.tsmiTableScriptAsProfileNullsDistinctToExecute.Click += new System.EventHandler(this.tsmiTableScriptAsProfileNullsDistinctToExecute_Click);
        // 
        // toolStripMenuItem25
        // 
        this.toolStripMenuItem25.Name = "toolStripMenuItem25";
        this.toolStripMenuItem25.Size = new System.Drawing.Size(123, 6);
        // 
        // tsmiTableScriptAsProfileNullsDistinctToClipboard
        // 
        this.tsmiTableScriptAsProfileNullsDistinctToClipboard.Name = "tsmiTableScriptAsProfileNullsDistinctToClipboard";
        this.tsmiTableScriptAsProfileNullsDistinctToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsProfileNullsDistinctToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsProfileNullsDistinctToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsProfileNullsDistinctToClipboard_Click);
        // 
        // tsmiTableScriptAsProfileNullsDistinctToNewFile
        // 
        this.tsmiTableScriptAsProfileNullsDistinctToNewFile.Name = "tsmiTableScriptAsProfileNullsDistinctToNewFile";
        this.tsmiTableScriptAsProfileNullsDistinctToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsProfileNullsDistinctToNewFile.Text = "NewFile";
        this.tsmiTableScriptAsProfileNullsDistinctToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsProfileNullsDistinctToNewFile_Click);
        // 
        // tsmiTableScriptAsProfileTo
        // 
        this.tsmiTableScriptAsProfileTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiTableScriptAsProfileToExecute,
            this.toolStripMenuItem24,
            this.tsmiTableScriptAsProfileToClipboard,
            this.tsmiTableScriptAsProfileToNewFile});
        this.tsmiTableScriptAsProfileTo.Name = "tsmiTableScriptAsProfileTo";
        this.tsmiTableScriptAsProfileTo.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableScriptAsProfileTo.Text = "Script as PROFILE (full) to";
        // 
        // tsmiTableScriptAsProfileToExecute
        // 
        this.tsmiTableScriptAsProfileToExecute.Name = "tsmiTableScriptAsProfileToExecute";
        this.tsmiTableScriptAsProfileToExecute.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsProfileToExecute.Text = "Execute";
        this.tsmiTableScriptAsProfileToExecute.Click += new System.EventHandler(this.tsmiTableScriptAsProfileToExecute_Click);
        // 
        // toolStripMenuItem24
        // 
        this.toolStripMenuItem24.Name = "toolStripMenuItem24";
        this.toolStripMenuItem24.Size = new System.Drawing.Size(123, 6);
        // 
        // tsmiTableScriptAsProfileToClipboard
        // 
        this.tsmiTableScriptAsProfileToClipboard.Name = "tsmiTableScriptAsProfileToClipboard";
        this.tsmiTableScriptAsProfileToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsProfileToClipboard.Text = "Clipboard";
        this.tsmiTableScriptAsProfileToClipboard.Click += new System.EventHandler(this.tsmiTableScriptAsProfileToClipboard_Click);
        // 
        // tsmiTableScriptAsProfileToNewFile
        // 
        this.tsmiTableScriptAsProfileToNewFile.Name = "tsmiTableScriptAsProfileToNewFile";
        this.tsmiTableScriptAsProfileToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiTableScriptAsProfileToNewFile.Text = "New File";
        this.tsmiTableScriptAsProfileToNewFile.Click += new System.EventHandler(this.tsmiTableScriptAsProfileToNewFile_Click);
        // 
        // toolStripMenuItem21
        // 
        this.toolStripMenuItem21.Name = "toolStripMenuItem21";
        this.toolStripMenuItem21.Size = new System.Drawing.Size(260, 6);
        // 
        // tsmiTableProfile
        // 
        this.tsmiTableProfile.Name = "tsmiTableProfile";
        this.tsmiTableProfile.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableProfile.Text = "Open in dbProfile ...";
        this.tsmiTableProfile.Click += new System.EventHandler(this.tsmiTableProfile_Click);
        // 
        // toolStripMenuItem19
        // 
        this.toolStripMenuItem19.Name = "toolStripMenuItem19";
        this.toolStripMenuItem19.Size = new System.Drawing.Size(260, 6);
        // 
        // tsmiTableSelectLeftSideToCompare
        // 
        this.tsmiTableSelectLeftSideToCompare.Image = global::dbView.Properties.Resources.app_compare_select_left_side;
        this.tsmiTableSelectLeftSideToCompare.Name = "tsmiTableSelectLeftSideToCompare";
        this.tsmiTableSelectLeftSideToCompare.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableSelectLeftSideToCompare.Text = "Select Left-Side DDL to Compare";
        this.tsmiTableSelectLeftSideToCompare.ToolTipText = "set left-side ddl to comapre";
        this.tsmiTableSelectLeftSideToCompare.Click += new System.EventHandler(this.tsmiTableSelectLeftSideToCompare_Click);
        // 
        // tsmiTableCompareToLeftSideSelection
        // 
        this.tsmiTableCompareToLeftSideSelection.Image = global::dbView.Properties.Resources.app_compare_to_left_side;
        this.tsmiTableCompareToLeftSideSelection.Name = "tsmiTableCompareToLeftSideSelection";
        this.tsmiTableCompareToLeftSideSelection.Size = new System.Drawing.Size(263, 22);
        this.tsmiTableCompareToLeftSideSelection.Text = "Compare DDL to Left-Side Selection";
        this.tsmiTableCompareToLeftSideSelection.ToolTipText = "compare ddl to previously selected left-side ddl";
        this.tsmiTableCompareToLeftSideSelection.Click += new System.EventHandler(this.tsmiTableCompareToLeftSideSelection_Click);
        // 
        // tsmiDatabaseCompact
        // 
        this.tsmiDatabaseCompact.Name = "tsmiDatabaseCompact";
        this.tsmiDatabaseCompact.Size = new System.Drawing.Size(272, 22);
        this.tsmiDatabaseCompact.Text = "Compact Database";
        this.tsmiDatabaseCompact.ToolTipText = "Compact database and reclaim space";
        this.tsmiDatabaseCompact.Click += new System.EventHandler(this.tsmiDatabaseCompact_Click);
        // 
        // tssDatabaseFilterSQLiteLogTablesSeparator
        // 
        this.tssDatabaseFilterSQLiteLogTablesSeparator.Name = "tssDatabaseFilterSQLiteLogTablesSeparator";
        this.tssDatabaseFilterSQLiteLogTablesSeparator.Size = new System.Drawing.Size(269, 6);
        // 
        // tsmiDatabaseColumnSearch
        // 
        this.tsmiDatabaseColumnSearch.Name = "tsmiDatabaseColumnSearch";
        this.tsmiDatabaseColumnSearch.Size = new System.Drawing.Size(272, 22);
        this.tsmiDatabaseColumnSearch.Text = "Column Search ...      (Ctrl + F)";
        this.tsmiDatabaseColumnSearch.Click += new System.EventHandler(this.tsmiDatabaseColumnSearch_Click);
        // 
        // tsmiDatabaseSpaceUsage
        // 
        this.tsmiDatabaseSpaceUsage.Name = "tsmiDatabaseSpaceUsage";
        this.tsmiDatabaseSpaceUsage.Size = new System.Drawing.Size(266, 22);
        this.tsmiDatabaseSpaceUsage.Text = "Database Summary Report";
        this.tsmiDatabaseSpaceUsage.Click += new System.EventHandler(this.tsmiDatabaseSpaceUsage_Click);
        // 
        // tsmiDatabaseSecurityReport
        // 
        this.tsmiDatabaseSecurityReport.Name = "tsmiDatabaseSecurityReport";
        this.tsmiDatabaseSecurityReport.Size = new System.Drawing.Size(266, 22);
        this.tsmiDatabaseSecurityReport.Text = "Database Security Report (detailed)";
        this.tsmiDatabaseSecurityReport.Click += new System.EventHandler(this.tsmiDatabaseSecurityReport_Click);
        // 
        // tsmiDatabaseTableReport
        // 
        this.tsmiDatabaseTableReport.Name = "tsmiDatabaseTableReport";
        this.tsmiDatabaseTableReport.Size = new System.Drawing.Size(266, 22);
        this.tsmiDatabaseTableReport.Text = "Database Table Report";
        this.tsmiDatabaseTableReport.Click += new System.EventHandler(this.tsmiDatabaseTableReport_Click);
        // 
        // tsmiDatabaseIndexReport
        // 
        this.tsmiDatabaseIndexReport.Name = "tsmiDatabaseIndexReport";
        this.tsmiDatabaseIndexReport.Size = new System.Drawing.Size(266, 22);
        this.tsmiDatabaseIndexReport.Text = "Database Index Report";
        this.tsmiDatabaseIndexReport.Click += new System.EventHandler(this.tsmiDatabaseIndexReport_Click);
        // 
        // tsmiServerConnectionsReport
        // 
        this.tsmiServerConnectionsReport.Name = "tsmiServerConnectionsReport";
        this.tsmiServerConnectionsReport.Size = new System.Drawing.Size(253, 22);
        this.tsmiServerConnectionsReport.Text = "Server Connections Report";
        this.tsmiServerConnectionsReport.Click += new System.EventHandler(this.tsmiServerConnectionsReport_Click);
        // 
        // tsmiServerFileSpaceReport
        // 
        this.tsmiServerFileSpaceReport.Name = "tsmiServerFileSpaceReport";
        this.tsmiServerFileSpaceReport.Size = new System.Drawing.Size(253, 22);
        this.tsmiServerFileSpaceReport.Text = "Server File Space Report";
        this.tsmiServerFileSpaceReport.Click += new System.EventHandler(this.tsmiServerFileSpaceReport_Click);
        // 
        // tsmiServerSecurityReport
        // 
        this.tsmiServerSecurityReport.Name = "tsmiServerSecurityReport";
        this.tsmiServerSecurityReport.Size = new System.Drawing.Size(253, 22);
        this.tsmiServerSecurityReport.Text = "Server Security Report  (detailed)";
        this.tsmiServerSecurityReport.Click += new System.EventHandler(this.tsmiServerSecurityReport_Click);
        // 
        // tsmiServerTableReport
        // 
        this.tsmiServerTableReport.Name = "tsmiServerTableReport";
        this.tsmiServerTableReport.Size = new System.Drawing.Size(253, 22);
        this.tsmiServerTableReport.Text = "Server Table Report";
        this.tsmiServerTableReport.Click += new System.EventHandler(this.tsmiServerTableReport_Click);
        // 
        // cmsDatabase
        // 
        this.cmsDatabase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDatabaseReload,
            this.toolStripSeparator2,
			this.tsmiDatabaseFilter,
			this.tsmiDatabaseUnfilter,
			this.toolStripSeparator3,
            this.tsmiDatabaseColumnSearch,
            this.tssDatabaseCompactSeparator,
            this.tsmiDatabaseCompact,
            this.toolStripMenuItem7,
            this.tsmiDatabaseShowSQLiteLogTables,
            this.tsmiDatabaseSQLiteCustomFunctionList,
            this.tsmiDatabaseSQLiteBuildColumnsTable,
            this.tssDatabaseFilterSQLiteLogTablesSeparator,
            this.tsmiDatabaseReports,
            this.tsmiServerReports,
            this.toolStripMenuItem18,
            this.tsmiDatabaseOpenTextFileFolder,
            this.tsmiDatabaseOpenTextFileSchemaIni});
        this.cmsDatabase.Name = "cmsDatabase";
        this.cmsDatabase.Size = new System.Drawing.Size(273, 304);
        this.cmsDatabase.Opening += new System.ComponentModel.CancelEventHandler(this.cmsDatabase_Opening);
        // 
        // tsmiDatabaseReload
        // 
        this.tsmiDatabaseReload.BackColor = System.Drawing.Color.Yellow;
        this.tsmiDatabaseReload.Image = global::dbView.Properties.Resources.app_reload;
        this.tsmiDatabaseReload.Name = "tsmiDatabaseReload";
        this.tsmiDatabaseReload.Size = new System.Drawing.Size(272, 22);
        this.tsmiDatabaseReload.Text = "Reload";
        this.tsmiDatabaseReload.Visible = false;
        this.tsmiDatabaseReload.Click += new System.EventHandler(this.tsmiDatabaseReload_Click);
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.BackColor = System.Drawing.Color.Yellow;
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(269, 6);
        this.toolStripSeparator2.Visible = false;
        // 
        // tsmiDatabaseFilter
        // 
        this.tsmiDatabaseFilter.BackColor = System.Drawing.SystemColors.Control;
        this.tsmiDatabaseFilter.Image = global::dbView.Properties.Resources.app_database_filter;
        this.tsmiDatabaseFilter.Name = "tsmiDatabaseFilter";
        this.tsmiDatabaseFilter.Size = new System.Drawing.Size(272, 22);
        this.tsmiDatabaseFilter.Text = "Filter ...                         (Ctrl + Shift + F)";
        this.tsmiDatabaseFilter.Click += new System.EventHandler(this.tsmiDatabaseFilter_Click);
        // 
        // tsmiDatabaseUnfilter
        // 
        this.tsmiDatabaseUnfilter.BackColor = System.Drawing.SystemColors.Control;
        this.tsmiDatabaseUnfilter.Image = global::dbView.Properties.Resources.app_database_filter_remove;
        this.tsmiDatabaseUnfilter.Name = "tsmiDatabaseUnfilter";
        this.tsmiDatabaseUnfilter.Size = new System.Drawing.Size(272, 22);
        this.tsmiDatabaseUnfilter.Text = "Unfilter";
        this.tsmiDatabaseUnfilter.Click += new System.EventHandler(this.tsmiDatabaseUnfilter_Click);
        // 
        // toolStripSeparator3
        // 
        this.toolStripSeparator3.Name = "toolStripSeparator3";
        this.toolStripSeparator3.Size = new System.Drawing.Size(269, 6);
        // 
        // tssDatabaseCompactSeparator
        // 
        this.tssDatabaseCompactSeparator.Name = "tssDatabaseCompactSeparator";
        this.tssDatabaseCompactSeparator.Size = new System.Drawing.Size(269, 6);
        // 
        // toolStripMenuItem7
        // 
        this.toolStripMenuItem7.Name = "toolStripMenuItem7";
        this.toolStripMenuItem7.Size = new System.Drawing.Size(269, 6);
        // 
        // tsmiDatabaseShowSQLiteLogTables
        // 
        this.tsmiDatabaseShowSQLiteLogTables.CheckOnClick = true;
        this.tsmiDatabaseShowSQLiteLogTables.Name = "tsmiDatabaseShowSQLiteLogTables";
        this.tsmiDatabaseShowSQLiteLogTables.Size = new System.Drawing.Size(272, 22);
        this.tsmiDatabaseShowSQLiteLogTables.Text = "SQLite Show Log Tables";
        this.tsmiDatabaseShowSQLiteLogTables.Click += new System.EventHandler(this.tsmiDatabaseShowSQLiteLogTables_Click);
        // 
        // tsmiDatabaseSQLiteCustomFunctionList
        // 
        this.tsmiDatabaseSQLiteCustomFunctionList.Name = "tsmiDatabaseSQLiteCustomFunctionList";
        this.tsmiDatabaseSQLiteCustomFunctionList.Size = new System.Drawing.Size(272, 22);
        this.tsmiDatabaseSQLiteCustomFunctionList.Text = "SQLite Custom Function List";
        this.tsmiDatabaseSQLiteCustomFunctionList.Click += new System.EventHandler(this.tsmiDatabaseSQLiteCustomFunctionList_Click);
        // 
        // tsmiDatabaseSQLiteBuildColumnsTable
        // 
        this.tsmiDatabaseSQLiteBuildColumnsTable.Name = "tsmiDatabaseSQLiteBuildColumnsTable";
        this.tsmiDatabaseSQLiteBuildColumnsTable.Size = new System.Drawing.Size(272, 22);
        this.tsmiDatabaseSQLiteBuildColumnsTable.Text = "SQLite Build Columns Table";
        this.tsmiDatabaseSQLiteBuildColumnsTable.Click += new System.EventHandler(this.tsmiDatabaseSQLiteBuildColumnsTable_Click);
        // 
        // tsmiDatabaseReports
        // 
        this.tsmiDatabaseReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDatabaseSpaceUsage,
            this.tsmiDatabaseSecurityReport,
            this.tsmiDatabaseSecurityReportSummary,
            this.tsmiDatabaseTableReport,
            this.tsmiDatabaseForeignKeyReport,
            this.tsmiDatabaseIndexReport});
        this.tsmiDatabaseReports.Name = "tsmiDatabaseReports";
        this.tsmiDatabaseReports.Size = new System.Drawing.Size(272, 22);
        this.tsmiDatabaseReports.Text = "Database Reports";
        // 
        // tsmiDatabaseSecurityReportSummary
        // 
        this.tsmiDatabaseSecurityReportSummary.Name = "tsmiDatabaseSecurityReportSummary";
        this.tsmiDatabaseSecurityReportSummary.Size = new System.Drawing.Size(266, 22);
        this.tsmiDatabaseSecurityReportSummary.Text = "Database Security Report (summary)";
        this.tsmiDatabaseSecurityReportSummary.Click += new System.EventHandler(this.tsmiDatabaseSecurityReportSummary_Click);
        // 
        // tsmiDatabaseForeignKeyReport
        // 
        this.tsmiDatabaseForeignKeyReport.Name = "tsmiDatabaseForeignKeyReport";
        this.tsmiDatabaseForeignKeyReport.Size = new System.Drawing.Size(266, 22);
        this.tsmiDatabaseForeignKeyReport.Text = "Database Foreign Key Report";
        this.tsmiDatabaseForeignKeyReport.Click += new System.EventHandler(this.tsmiDatabaseForeignKeyReport_Click);
        // 
        // tsmiServerReports
        // 
        this.tsmiServerReports.BackColor = System.Drawing.Color.Yellow;
        this.tsmiServerReports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiServerConnectionsReport,
            this.tsmiServerFileSpaceReport,
            this.tsmiServerSecurityReport,
            this.tsmiServerSecurityReportSummary,
            this.tsmiServerTableReport});
        this.tsmiServerReports.Name = "tsmiServerReports";
        this.tsmiServerReports.Size = new System.Drawing.Size(272, 22);
        this.tsmiServerReports.Text = "Server Reports";
        this.tsmiServerReports.Visible = false;
        // 
        // tsmiServerSecurityReportSummary
        // 
        this.tsmiServerSecurityReportSummary.Name = "tsmiServerSecurityReportSummary";
        this.tsmiServerSecurityReportSummary.Size = new System.Drawing.Size(253, 22);
        this.tsmiServerSecurityReportSummary.Text = "Server Security Report  (summary)";
        this.tsmiServerSecurityReportSummary.Click += new System.EventHandler(this.tsmiServerSecurityReportSummary_Click);
        // 
        // toolStripMenuItem18
        // 
        this.toolStripMenuItem18.Name = "toolStripMenuItem18";
        this.toolStripMenuItem18.Size = new System.Drawing.Size(269, 6);
        // 
        // tsmiDatabaseOpenTextFileFolder
        // 
        this.tsmiDatabaseOpenTextFileFolder.Name = "tsmiDatabaseOpenTextFileFolder";
        this.tsmiDatabaseOpenTextFileFolder.Size = new System.Drawing.Size(272, 22);
        this.tsmiDatabaseOpenTextFileFolder.Text = "Open Text File Folder";
        this.tsmiDatabaseOpenTextFileFolder.Click += new System.EventHandler(this.tsmiDatabaseOpenTextFileFolder_Click);
        // 
        // tsmiDatabaseOpenTextFileSchemaIni
        // 
        this.tsmiDatabaseOpenTextFileSchemaIni.Name = "tsmiDatabaseOpenTextFileSchemaIni";
        this.tsmiDatabaseOpenTextFileSchemaIni.Size = new System.Drawing.Size(272, 22);
        this.tsmiDatabaseOpenTextFileSchemaIni.Text = "Open Text File Schema.ini";
        this.tsmiDatabaseOpenTextFileSchemaIni.Click += new System.EventHandler(this.tsmiDatabaseOpenTextFileSchemaIni_Click);
        // 
        // cmsDatabaseTab
        // 
        this.cmsDatabaseTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDatabaseTabReload,
            this.toolStripMenuItem11,
            this.tsmiDatabaseTabClose,
            this.tsmiDatabaseTabCloseAll,
            this.tsmiDatabaseTabCloseAllButThis,
            this.toolStripMenuItem12,
            this.tsmiDatabaseTabCopyFullPath,
            this.tsmiDatabaseTabOpenContainingFolder});
        this.cmsDatabaseTab.Name = "cmsDatabaseTab";
        this.cmsDatabaseTab.Size = new System.Drawing.Size(202, 148);
        this.cmsDatabaseTab.Opening += new System.ComponentModel.CancelEventHandler(this.cmsDatabaseTab_Opening);
        // 
        // tsmiDatabaseTabReload
        // 
        this.tsmiDatabaseTabReload.Image = global::dbView.Properties.Resources.app_reload;
        this.tsmiDatabaseTabReload.Name = "tsmiDatabaseTabReload";
        this.tsmiDatabaseTabReload.Size = new System.Drawing.Size(201, 22);
        this.tsmiDatabaseTabReload.Text = "Reload";
        this.tsmiDatabaseTabReload.Click += new System.EventHandler(this.tsmiDatabaseTabReload_Click);
        // 
        // toolStripMenuItem11
        // 
        this.toolStripMenuItem11.Name = "toolStripMenuItem11";
        this.toolStripMenuItem11.Size = new System.Drawing.Size(198, 6);
        // 
        // tsmiDatabaseTabClose
        // 
        this.tsmiDatabaseTabClose.Name = "tsmiDatabaseTabClose";
        this.tsmiDatabaseTabClose.Size = new System.Drawing.Size(201, 22);
        this.tsmiDatabaseTabClose.Text = "Close";
        this.tsmiDatabaseTabClose.Click += new System.EventHandler(this.tsmiDatabaseTabClose_Click);
        // 
        // tsmiDatabaseTabCloseAll
        // 
        this.tsmiDatabaseTabCloseAll.Name = "tsmiDatabaseTabCloseAll";
        this.tsmiDatabaseTabCloseAll.Size = new System.Drawing.Size(201, 22);
        this.tsmiDatabaseTabCloseAll.Text = "Close All";
        this.tsmiDatabaseTabCloseAll.Click += new System.EventHandler(this.tsmiDatabaseTabCloseAll_Click);
        // 
        // tsmiDatabaseTabCloseAllButThis
        // 
        this.tsmiDatabaseTabCloseAllButThis.Name = "tsmiDatabaseTabCloseAllButThis";
        this.tsmiDatabaseTabCloseAllButThis.Size = new System.Drawing.Size(201, 22);
        this.tsmiDatabaseTabCloseAllButThis.Text = "Close All But This";
        this.tsmiDatabaseTabCloseAllButThis.Click += new System.EventHandler(this.tsmiDatabaseTabCloseAllButThis_Click);
        // 
        // toolStripMenuItem12
        // 
        this.toolStripMenuItem12.Name = "toolStripMenuItem12";
        this.toolStripMenuItem12.Size = new System.Drawing.Size(198, 6);
        // 
        // tsmiDatabaseTabCopyFullPath
        // 
        this.tsmiDatabaseTabCopyFullPath.Name = "tsmiDatabaseTabCopyFullPath";
        this.tsmiDatabaseTabCopyFullPath.Size = new System.Drawing.Size(201, 22);
        this.tsmiDatabaseTabCopyFullPath.Text = "Copy Full Path";
        this.tsmiDatabaseTabCopyFullPath.Click += new System.EventHandler(this.tsmiDatabaseTabCopyFullPath_Click);
        // 
        // tsmiDatabaseTabOpenContainingFolder
        // 
        this.tsmiDatabaseTabOpenContainingFolder.Name = "tsmiDatabaseTabOpenContainingFolder";
        this.tsmiDatabaseTabOpenContainingFolder.Size = new System.Drawing.Size(201, 22);
        this.tsmiDatabaseTabOpenContainingFolder.Text = "Open Containing Folder";
        this.tsmiDatabaseTabOpenContainingFolder.Click += new System.EventHandler(this.tsmiDatabaseTabOpenContainingFolder_Click);
        // 
        // xToolStripMenuItem
        // 
        this.xToolStripMenuItem.Name = "xToolStripMenuItem";
        this.xToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
        // 
        // xToolStripMenuItem1
        // 
        this.xToolStripMenuItem1.Name = "xToolStripMenuItem1";
        this.xToolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
        // 
        // pnlSnowflakeContext
        // 
        this.pnlSnowflakeContext.Controls.Add(this.lblDatabaseCaption);
        this.pnlSnowflakeContext.Controls.Add(this.lblSnowflakeContextDatabase);
        this.pnlSnowflakeContext.Controls.Add(this.btnSnowflakeContextChange);
        this.pnlSnowflakeContext.Controls.Add(this.lblWarehouseCaption);
        this.pnlSnowflakeContext.Controls.Add(this.lblRoleCaption);
        this.pnlSnowflakeContext.Controls.Add(this.lblSnowflakeContextWarehouse);
        this.pnlSnowflakeContext.Controls.Add(this.lblSnowflakeContextRole);
        this.pnlSnowflakeContext.Dock = System.Windows.Forms.DockStyle.Top;
        this.pnlSnowflakeContext.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.pnlSnowflakeContext.Location = new System.Drawing.Point(0, 0);
        this.pnlSnowflakeContext.Name = "pnlSnowflakeContext";
        this.pnlSnowflakeContext.Size = new System.Drawing.Size(382, 58);
        this.pnlSnowflakeContext.TabIndex = 6;
        this.pnlSnowflakeContext.Visible = false;
        // 
        // lblDatabaseCaption
        // 
        this.lblDatabaseCaption.AutoSize = true;
        this.lblDatabaseCaption.Location = new System.Drawing.Point(12, 39);
        this.lblDatabaseCaption.Name = "lblDatabaseCaption";
        this.lblDatabaseCaption.Size = new System.Drawing.Size(26, 13);
        this.lblDatabaseCaption.TabIndex = 6;
        this.lblDatabaseCaption.Text = "db:";
        // 
        // lblSnowflakeContextDatabase
        // 
        this.lblSnowflakeContextDatabase.AutoSize = true;
        this.lblSnowflakeContextDatabase.Location = new System.Drawing.Point(37, 39);
        this.lblSnowflakeContextDatabase.Name = "lblSnowflakeContextDatabase";
        this.lblSnowflakeContextDatabase.Size = new System.Drawing.Size(86, 13);
        this.lblSnowflakeContextDatabase.TabIndex = 5;
        this.lblSnowflakeContextDatabase.Text = "<DATABASE>";
        // 
        // btnSnowflakeContextChange
        // 
        this.btnSnowflakeContextChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnSnowflakeContextChange.Location = new System.Drawing.Point(317, 15);
        this.btnSnowflakeContextChange.Name = "btnSnowflakeContextChange";
        this.btnSnowflakeContextChange.Size = new System.Drawing.Size(57, 27);
        this.btnSnowflakeContextChange.TabIndex = 4;
        this.btnSnowflakeContextChange.Text = "change";
        this.toolTip.SetToolTip(this.btnSnowflakeContextChange, "Change Context ...");
        this.btnSnowflakeContextChange.UseVisualStyleBackColor = true;
        this.btnSnowflakeContextChange.Click += new System.EventHandler(this.btnSnowflakeContextChange_Click);
        // 
        // lblWarehouseCaption
        // 
        this.lblWarehouseCaption.AutoSize = true;
        this.lblWarehouseCaption.Location = new System.Drawing.Point(9, 22);
        this.lblWarehouseCaption.Name = "lblWarehouseCaption";
        this.lblWarehouseCaption.Size = new System.Drawing.Size(28, 13);
        this.lblWarehouseCaption.TabIndex = 3;
        this.lblWarehouseCaption.Text = "wh:";
        // 
        // lblRoleCaption
        // 
        this.lblRoleCaption.AutoSize = true;
        this.lblRoleCaption.Location = new System.Drawing.Point(3, 5);
        this.lblRoleCaption.Name = "lblRoleCaption";
        this.lblRoleCaption.Size = new System.Drawing.Size(34, 13);
        this.lblRoleCaption.TabIndex = 0;
        this.lblRoleCaption.Text = "role:";
        // 
        // lblSnowflakeContextWarehouse
        // 
        this.lblSnowflakeContextWarehouse.AutoSize = true;
        this.lblSnowflakeContextWarehouse.Location = new System.Drawing.Point(37, 22);
        this.lblSnowflakeContextWarehouse.Name = "lblSnowflakeContextWarehouse";
        this.lblSnowflakeContextWarehouse.Size = new System.Drawing.Size(99, 13);
        this.lblSnowflakeContextWarehouse.TabIndex = 2;
        this.lblSnowflakeContextWarehouse.Text = "<WAREHOUSE>";
        // 
        // lblSnowflakeContextRole
        // 
        this.lblSnowflakeContextRole.AutoSize = true;
        this.lblSnowflakeContextRole.Location = new System.Drawing.Point(37, 5);
        this.lblSnowflakeContextRole.Name = "lblSnowflakeContextRole";
        this.lblSnowflakeContextRole.Size = new System.Drawing.Size(55, 13);
        this.lblSnowflakeContextRole.TabIndex = 1;
        this.lblSnowflakeContextRole.Text = "<ROLE>";
        // 
        // tvwDatabase
        // 
        this.tvwDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tvwDatabase.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tvwDatabase.HideSelection = false;
        this.tvwDatabase.Location = new System.Drawing.Point(0, 58);
        this.tvwDatabase.Name = "tvwDatabase";
        this.tvwDatabase.ShowNodeToolTips = true;
        this.tvwDatabase.Size = new System.Drawing.Size(382, 230);
        this.tvwDatabase.TabIndex = 4;
        this.tvwDatabase.CustomDoubleClick += new DaldaTra.Controls.sbTreeView.DoubleClickDelegate(this.tvwDatabase_CustomDoubleClick);
        this.tvwDatabase.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvwDatabase_AfterLabelEdit);
        this.tvwDatabase.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvwDatabase_AfterExpand);
        this.tvwDatabase.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvwDatabase_ItemDrag);
        this.tvwDatabase.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvwDatabase_KeyDown);
        this.tvwDatabase.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tvwDatabase_KeyPress);
        this.tvwDatabase.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwDatabase_MouseDown);
        this.tvwDatabase.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tvwDatabase_MouseUp);
        // 
        // tsmiColumnSelectQuery
        // 
        this.tsmiColumnSelectQuery.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiColumnSelectQueryExecute,
            this.toolStripMenuItem16,
            this.tsmiColumnSelectQueryToClipboard,
            this.tsmiColumnSelectQueryToNewFile});
        this.tsmiColumnSelectQuery.Name = "tsmiColumnSelectQuery";
        this.tsmiColumnSelectQuery.Size = new System.Drawing.Size(259, 22);
        this.tsmiColumnSelectQuery.Text = "Script as SELECT to";
        // 
        // tsmiColumnSelectQueryExecute
        // 
        this.tsmiColumnSelectQueryExecute.Name = "tsmiColumnSelectQueryExecute";
        this.tsmiColumnSelectQueryExecute.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnSelectQueryExecute.Text = "Execute";
        this.tsmiColumnSelectQueryExecute.Click += new System.EventHandler(this.tsmiColumnSelectQueryExecute_Click);
        // 
        // toolStripMenuItem16
        // 
        this.toolStripMenuItem16.Name = "toolStripMenuItem16";
        this.toolStripMenuItem16.Size = new System.Drawing.Size(123, 6);
        // 
        // tsmiColumnSelectQueryToClipboard
        // 
        this.tsmiColumnSelectQueryToClipboard.Name = "tsmiColumnSelectQueryToClipboard";
        this.tsmiColumnSelectQueryToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnSelectQueryToClipboard.Text = "Clipboard";
        this.tsmiColumnSelectQueryToClipboard.Click += new System.EventHandler(this.tsmiColumnSelectQueryToClipboard_Click);
        // 
        // tsmiColumnSelectQueryToNewFile
        // 
        this.tsmiColumnSelectQueryToNewFile.Name = "tsmiColumnSelectQueryToNewFile";
        this.tsmiColumnSelectQueryToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnSelectQueryToNewFile.Text = "New File";
        this.tsmiColumnSelectQueryToNewFile.Click += new System.EventHandler(this.tsmiColumnSelectQueryToNewFile_Click);
        // 
        // toolStripMenuItem4
        // 
        this.toolStripMenuItem4.Name = "toolStripMenuItem4";
        this.toolStripMenuItem4.Size = new System.Drawing.Size(256, 6);
        // 
        // tsmiColumnDistinctQueryBasic
        // 
        this.tsmiColumnDistinctQueryBasic.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiColumnDistinctQueryBasicExecute,
            this.toolStripMenuItem10,
            this.tsmiColumnDistinctQueryBasicScriptToNewFile,
            this.tsmiColumnDistinctQueryBasicScriptToClipboard});
        this.tsmiColumnDistinctQueryBasic.Name = "tsmiColumnDistinctQueryBasic";
        this.tsmiColumnDistinctQueryBasic.Size = new System.Drawing.Size(259, 22);
        this.tsmiColumnDistinctQueryBasic.Text = "Script as GROUP BY (Basic) to";
        // 
        // tsmiColumnDistinctQueryBasicExecute
        // 
        this.tsmiColumnDistinctQueryBasicExecute.Name = "tsmiColumnDistinctQueryBasicExecute";
        this.tsmiColumnDistinctQueryBasicExecute.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnDistinctQueryBasicExecute.Text = "Execute";
        this.tsmiColumnDistinctQueryBasicExecute.Click += new System.EventHandler(this.tsmiColumnDistinctQueryBasicExecute_Click);
        // 
        // toolStripMenuItem10
        // 
        this.toolStripMenuItem10.Name = "toolStripMenuItem10";
        this.toolStripMenuItem10.Size = new System.Drawing.Size(123, 6);
        // 
        // tsmiColumnDistinctQueryBasicScriptToNewFile
        // 
        this.tsmiColumnDistinctQueryBasicScriptToNewFile.Name = "tsmiColumnDistinctQueryBasicScriptToNewFile";
        this.tsmiColumnDistinctQueryBasicScriptToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnDistinctQueryBasicScriptToNewFile.Text = "New FIle";
        this.tsmiColumnDistinctQueryBasicScriptToNewFile.Click += new System.EventHandler(this.tsmiColumnDistinctQueryBasicScriptToNewFile_Click);
        // 
        // tsmiColumnDistinctQueryBasicScriptToClipboard
        // 
        this.tsmiColumnDistinctQueryBasicScriptToClipboard.Name = "tsmiColumnDistinctQueryBasicScriptToClipboard";
        this.tsmiColumnDistinctQueryBasicScriptToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnDistinctQueryBasicScriptToClipboard.Text = "Clipboard";
        this.tsmiColumnDistinctQueryBasicScriptToClipboard.Click += new System.EventHandler(this.tsmiColumnDistinctQueryBasicScriptToClipboard_Click);
        // 
        // tsmiColumnDistinctQueryAdvanced
        // 
        this.tsmiColumnDistinctQueryAdvanced.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiColumnDistinctQueryAdvancedExecute,
            this.toolStripMenuItem13,
            this.tsmiColumnDistinctQueryAdvancedScriptToClipboard,
            this.tsmiColumnDistinctQueryAdvancedScriptToNewFile});
        this.tsmiColumnDistinctQueryAdvanced.Name = "tsmiColumnDistinctQueryAdvanced";
        this.tsmiColumnDistinctQueryAdvanced.Size = new System.Drawing.Size(259, 22);
        this.tsmiColumnDistinctQueryAdvanced.Text = "Script as GROUP BY (Advanced) to";
        // 
        // tsmiColumnDistinctQueryAdvancedExecute
        // 
        this.tsmiColumnDistinctQueryAdvancedExecute.Name = "tsmiColumnDistinctQueryAdvancedExecute";
        this.tsmiColumnDistinctQueryAdvancedExecute.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnDistinctQueryAdvancedExecute.Text = "Execute";
        this.tsmiColumnDistinctQueryAdvancedExecute.Click += new System.EventHandler(this.tsmiColumnDistinctQueryAdvancedExecute_Click);
        // 
        // toolStripMenuItem13
        // 
        this.toolStripMenuItem13.Name = "toolStripMenuItem13";
        this.toolStripMenuItem13.Size = new System.Drawing.Size(123, 6);
        // 
        // tsmiColumnDistinctQueryAdvancedScriptToClipboard
        // 
        this.tsmiColumnDistinctQueryAdvancedScriptToClipboard.Name = "tsmiColumnDistinctQueryAdvancedScriptToClipboard";
        this.tsmiColumnDistinctQueryAdvancedScriptToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnDistinctQueryAdvancedScriptToClipboard.Text = "Clipboard";
        this.tsmiColumnDistinctQueryAdvancedScriptToClipboard.Click += new System.EventHandler(this.tsmiColumnDistinctQueryAdvancedScriptToClipboard_Click);
        // 
        // tsmiColumnDistinctQueryAdvancedScriptToNewFile
        // 
        this.tsmiColumnDistinctQueryAdvancedScriptToNewFile.Name = "tsmiColumnDistinctQueryAdvancedScriptToNewFile";
        this.tsmiColumnDistinctQueryAdvancedScriptToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnDistinctQueryAdvancedScriptToNewFile.Text = "New File";
        this.tsmiColumnDistinctQueryAdvancedScriptToNewFile.Click += new System.EventHandler(this.tsmiColumnDistinctQueryAdvancedScriptToNewFile_Click);
        // 
        // toolStripMenuItem20
        // 
        this.toolStripMenuItem20.Name = "toolStripMenuItem20";
        this.toolStripMenuItem20.Size = new System.Drawing.Size(256, 6);
        // 
        // tsmiColumnHistogramQuery
        // 
        this.tsmiColumnHistogramQuery.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiColumnHistogramQueryExecute,
            this.toolStripMenuItem15,
            this.tsmiColumnHistogramQueryScriptToClipboard,
            this.tsmiColumnHistogramQueryScriptAsNewFile});
        this.tsmiColumnHistogramQuery.Name = "tsmiColumnHistogramQuery";
        this.tsmiColumnHistogramQuery.Size = new System.Drawing.Size(259, 22);
        this.tsmiColumnHistogramQuery.Text = "Script as HISTOGRAM to";
        // 
        // tsmiColumnHistogramQueryExecute
        // 
        this.tsmiColumnHistogramQueryExecute.Name = "tsmiColumnHistogramQueryExecute";
        this.tsmiColumnHistogramQueryExecute.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnHistogramQueryExecute.Text = "Execute";
        this.tsmiColumnHistogramQueryExecute.Click += new System.EventHandler(this.tsmiColumnHistogramQueryExecute_Click);
        // 
        // toolStripMenuItem15
        // 
        this.toolStripMenuItem15.Name = "toolStripMenuItem15";
        this.toolStripMenuItem15.Size = new System.Drawing.Size(123, 6);
        // 
        // tsmiColumnHistogramQueryScriptToClipboard
        // 
        this.tsmiColumnHistogramQueryScriptToClipboard.Name = "tsmiColumnHistogramQueryScriptToClipboard";
        this.tsmiColumnHistogramQueryScriptToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnHistogramQueryScriptToClipboard.Text = "Clipboard";
        this.tsmiColumnHistogramQueryScriptToClipboard.Click += new System.EventHandler(this.tsmiColumnHistogramQueryScriptToClipboard_Click);
        // 
        // tsmiColumnHistogramQueryScriptAsNewFile
        // 
        this.tsmiColumnHistogramQueryScriptAsNewFile.Name = "tsmiColumnHistogramQueryScriptAsNewFile";
        this.tsmiColumnHistogramQueryScriptAsNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnHistogramQueryScriptAsNewFile.Text = "New File";
        this.tsmiColumnHistogramQueryScriptAsNewFile.Click += new System.EventHandler(this.tsmiColumnHistogramQueryScriptAsNewFile_Click);
        // 
        // toolStripMenuItem1
        // 
        this.toolStripMenuItem1.Name = "toolStripMenuItem1";
        this.toolStripMenuItem1.Size = new System.Drawing.Size(256, 6);
        // 
        // tsmiColumnPatternA9Query
        // 
        this.tsmiColumnPatternA9Query.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiColumnPatternA9QueryExecute,
            this.toolStripMenuItem9,
            this.tsmiColumnPatternA9QueryClipboard,
            this.tsmiColumnPatternA9QueryNewFile});
        this.tsmiColumnPatternA9Query.Name = "tsmiColumnPatternA9Query";
        this.tsmiColumnPatternA9Query.Size = new System.Drawing.Size(259, 22);
        this.tsmiColumnPatternA9Query.Text = "Script as PATTERN A9 to";
        // 
        // tsmiColumnPatternA9QueryExecute
        // 
        this.tsmiColumnPatternA9QueryExecute.Name = "tsmiColumnPatternA9QueryExecute";
        this.tsmiColumnPatternA9QueryExecute.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnPatternA9QueryExecute.Text = "Execute";
        this.tsmiColumnPatternA9QueryExecute.Click += new System.EventHandler(this.tsmiColumnPatternA9QueryExecute_Click);
        // 
        // toolStripMenuItem9
        // 
        this.toolStripMenuItem9.Name = "toolStripMenuItem9";
        this.toolStripMenuItem9.Size = new System.Drawing.Size(123, 6);
        // 
        // tsmiColumnPatternA9QueryClipboard
        // 
        this.tsmiColumnPatternA9QueryClipboard.Name = "tsmiColumnPatternA9QueryClipboard";
        this.tsmiColumnPatternA9QueryClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnPatternA9QueryClipboard.Text = "Clipboard";
        this.tsmiColumnPatternA9QueryClipboard.Click += new System.EventHandler(this.tsmiColumnPatternA9QueryClipboard_Click);
        // 
        // tsmiColumnPatternA9QueryNewFile
        // 
        this.tsmiColumnPatternA9QueryNewFile.Name = "tsmiColumnPatternA9QueryNewFile";
        this.tsmiColumnPatternA9QueryNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnPatternA9QueryNewFile.Text = "New File";
        this.tsmiColumnPatternA9QueryNewFile.Click += new System.EventHandler(this.tsmiColumnPatternA9QueryNewFile_Click);
        // 
        // tsmiColumnPatternAa9Query
        // 
        this.tsmiColumnPatternAa9Query.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiColumnPatternAa9QueryExecute,
            this.toolStripMenuItem17,
            this.tsmiColumnPatternAa9QueryClipboard,
            this.tsmiColumnPatternAa9QueryNewFile});
        this.tsmiColumnPatternAa9Query.Name = "tsmiColumnPatternAa9Query";
        this.tsmiColumnPatternAa9Query.Size = new System.Drawing.Size(259, 22);
        this.tsmiColumnPatternAa9Query.Text = "Script as PATTERN Aa9 to";
        // 
        // tsmiColumnPatternAa9QueryExecute
        // 
        this.tsmiColumnPatternAa9QueryExecute.Name = "tsmiColumnPatternAa9QueryExecute";
        this.tsmiColumnPatternAa9QueryExecute.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnPatternAa9QueryExecute.Text = "Execute";
        this.tsmiColumnPatternAa9QueryExecute.Click += new System.EventHandler(this.tsmiColumnPatternAa9QueryExecute_Click);
        // 
        // toolStripMenuItem17
        // 
        this.toolStripMenuItem17.Name = "toolStripMenuItem17";
        this.toolStripMenuItem17.Size = new System.Drawing.Size(123, 6);
        // 
        // tsmiColumnPatternAa9QueryClipboard
        // 
        this.tsmiColumnPatternAa9QueryClipboard.Name = "tsmiColumnPatternAa9QueryClipboard";
        this.tsmiColumnPatternAa9QueryClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnPatternAa9QueryClipboard.Text = "Clipboard";
        this.tsmiColumnPatternAa9QueryClipboard.Click += new System.EventHandler(this.tsmiColumnPatternAa9QueryClipboard_Click);
        // 
        // tsmiColumnPatternAa9QueryNewFile
        // 
        this.tsmiColumnPatternAa9QueryNewFile.Name = "tsmiColumnPatternAa9QueryNewFile";
        this.tsmiColumnPatternAa9QueryNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnPatternAa9QueryNewFile.Text = "New File";
        this.tsmiColumnPatternAa9QueryNewFile.Click += new System.EventHandler(this.tsmiColumnPatternAa9QueryNewFile_Click);
        // 
        // toolStripMenuItem22
        // 
        this.toolStripMenuItem22.Name = "toolStripMenuItem22";
        this.toolStripMenuItem22.Size = new System.Drawing.Size(256, 6);
        // 
        // tsmiColumnProfileNullsDistinctQuery
        // 
        this.tsmiColumnProfileNullsDistinctQuery.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiColumnProfileNullsDistinctQueryExecute,
            this.toolStripMenuItem23,
            this.tsmiColumnProfileNullsDistinctQueryClipboard,
            this.tsmiColumnProfileNullsDistinctQueryNewFile});
        this.tsmiColumnProfileNullsDistinctQuery.Name = "tsmiColumnProfileNullsDistinctQuery";
        this.tsmiColumnProfileNullsDistinctQuery.Size = new System.Drawing.Size(259, 22);
        this.tsmiColumnProfileNullsDistinctQuery.Text = "Script as PROFILE (nulls/distinct) to";
        // 
        // tsmiColumnProfileNullsDistinctQueryExecute
        // 
        this.tsmiColumnProfileNullsDistinctQueryExecute.Name = "tsmiColumnProfileNullsDistinctQueryExecute";
        this.tsmiColumnProfileNullsDistinctQueryExecute.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnProfileNullsDistinctQueryExecute.Text = "Execute";
        this.tsmiColumnProfileNullsDistinctQueryExecute.Click += new System.EventHandler(this.tsmiColumnProfileNullsDistinctQueryExecute_Click);
        // 
        // toolStripMenuItem23
        // 
        this.toolStripMenuItem23.Name = "toolStripMenuItem23";
        this.toolStripMenuItem23.Size = new System.Drawing.Size(123, 6);
        // 
        // tsmiColumnProfileNullsDistinctQueryClipboard
        // 
        this.tsmiColumnProfileNullsDistinctQueryClipboard.Name = "tsmiColumnProfileNullsDistinctQueryClipboard";
        this.tsmiColumnProfileNullsDistinctQueryClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnProfileNullsDistinctQueryClipboard.Text = "Clipboard";
        this.tsmiColumnProfileNullsDistinctQueryClipboard.Click += new System.EventHandler(this.tsmiColumnProfileNullsDistinctQueryClipboard_Click);
        // 
        // tsmiColumnProfileNullsDistinctQueryNewFile
        // 
        this.tsmiColumnProfileNullsDistinctQueryNewFile.Name = "tsmiColumnProfileNullsDistinctQueryNewFile";
        this.tsmiColumnProfileNullsDistinctQueryNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnProfileNullsDistinctQueryNewFile.Text = "New File";
        this.tsmiColumnProfileNullsDistinctQueryNewFile.Click += new System.EventHandler(this.tsmiColumnProfileNullsDistinctQueryNewFile_Click);
        // 
        // tsmiColumnProfileQuery
        // 
        this.tsmiColumnProfileQuery.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiColumnProfileQueryExecute,
            this.toolStripMenuItem14,
            this.tsmiColumnProfileQueryScriptToClipboard,
            this.tsmiColumnProfileQueryScriptToNewFile});
        this.tsmiColumnProfileQuery.Name = "tsmiColumnProfileQuery";
        this.tsmiColumnProfileQuery.Size = new System.Drawing.Size(259, 22);
        this.tsmiColumnProfileQuery.Text = "Script as PROFILE (full) to";
        // 
        // tsmiColumnProfileQueryExecute
        // 
        this.tsmiColumnProfileQueryExecute.Name = "tsmiColumnProfileQueryExecute";
        this.tsmiColumnProfileQueryExecute.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnProfileQueryExecute.Text = "Execute";
        this.tsmiColumnProfileQueryExecute.Click += new System.EventHandler(this.tsmiColumnProfileQueryExecute_Click);
        // 
        // toolStripMenuItem14
        // 
        this.toolStripMenuItem14.Name = "toolStripMenuItem14";
        this.toolStripMenuItem14.Size = new System.Drawing.Size(123, 6);
        // 
        // tsmiColumnProfileQueryScriptToClipboard
        // 
        this.tsmiColumnProfileQueryScriptToClipboard.Name = "tsmiColumnProfileQueryScriptToClipboard";
        this.tsmiColumnProfileQueryScriptToClipboard.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnProfileQueryScriptToClipboard.Text = "Clipboard";
        this.tsmiColumnProfileQueryScriptToClipboard.Click += new System.EventHandler(this.tsmiColumnProfileQueryScriptToClipboard_Click);
        // 
        // tsmiColumnProfileQueryScriptToNewFile
        // 
        this.tsmiColumnProfileQueryScriptToNewFile.Name = "tsmiColumnProfileQueryScriptToNewFile";
        this.tsmiColumnProfileQueryScriptToNewFile.Size = new System.Drawing.Size(126, 22);
        this.tsmiColumnProfileQueryScriptToNewFile.Text = "New File";
        this.tsmiColumnProfileQueryScriptToNewFile.Click += new System.EventHandler(this.tsmiColumnProfileQueryScriptToNewFile_Click);
        // 
        // tsmiColumnProfile
        // 
        this.tsmiColumnProfile.Name = "tsmiColumnProfile";
        this.tsmiColumnProfile.Size = new System.Drawing.Size(259, 22);
        this.tsmiColumnProfile.Text = "Open in dbProfile ...";
        this.tsmiColumnProfile.Click += new System.EventHandler(this.tsmiColumnProfile_Click);
        // 
        // tssColumnCreateIndex
        // 
        this.tssColumnCreateIndex.Name = "tssColumnCreateIndex";
        this.tssColumnCreateIndex.Size = new System.Drawing.Size(256, 6);
        // 
        // tsmiColumnCreateIndex
        // 
        this.tsmiColumnCreateIndex.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiColumnCreateIndexUnique,
            this.tsmiColumnCreateIndexDuplicates});
        this.tsmiColumnCreateIndex.Name = "tsmiColumnCreateIndex";
        this.tsmiColumnCreateIndex.Size = new System.Drawing.Size(259, 22);
        this.tsmiColumnCreateIndex.Text = "Create Column Index";
        // 
        // tsmiColumnCreateIndexUnique
        // 
        this.tsmiColumnCreateIndexUnique.Name = "tsmiColumnCreateIndexUnique";
        this.tsmiColumnCreateIndexUnique.Size = new System.Drawing.Size(135, 22);
        this.tsmiColumnCreateIndexUnique.Text = "Unique";
        this.tsmiColumnCreateIndexUnique.Click += new System.EventHandler(this.tsmiColumnCreateIndexUnique_Click);
        // 
        // tsmiColumnCreateIndexDuplicates
        // 
        this.tsmiColumnCreateIndexDuplicates.Name = "tsmiColumnCreateIndexDuplicates";
        this.tsmiColumnCreateIndexDuplicates.Size = new System.Drawing.Size(135, 22);
        this.tsmiColumnCreateIndexDuplicates.Text = "Not Unique";
        this.tsmiColumnCreateIndexDuplicates.Click += new System.EventHandler(this.tsmiColumnCreateIndexDuplicates_Click);
        // 
        // cmsColumn
        // 
        this.cmsColumn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiColumnSelectQuery,
            this.toolStripMenuItem4,
            this.tsmiColumnDistinctQueryBasic,
            this.tsmiColumnDistinctQueryAdvanced,
            this.toolStripMenuItem20,
            this.tsmiColumnHistogramQuery,
            this.toolStripMenuItem1,
            this.tsmiColumnPatternA9Query,
            this.tsmiColumnPatternAa9Query,
            this.toolStripMenuItem22,
            this.tsmiColumnProfileNullsDistinctQuery,
            this.tsmiColumnProfileQuery,
            this.toolStripMenuItem26,
            this.tsmiColumnProfile,
            this.tssColumnCreateIndex,
            this.tsmiColumnCreateIndex});
        this.cmsColumn.Name = "cmsColumn";
        this.cmsColumn.Size = new System.Drawing.Size(260, 260);
        this.cmsColumn.Opening += new System.ComponentModel.CancelEventHandler(this.cmsColumn_Opening);
        // 
        // toolStripMenuItem26
        // 
        this.toolStripMenuItem26.Name = "toolStripMenuItem26";
        this.toolStripMenuItem26.Size = new System.Drawing.Size(256, 6);
        // 
        // toolStripMenuItem27
        // 
        this.toolStripMenuItem27.Name = "toolStripMenuItem27";
        this.toolStripMenuItem27.Size = new System.Drawing.Size(260, 6);
        // 
        // frmDatabase
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(382, 288);
        this.Controls.Add(this.tvwDatabase);
        this.Controls.Add(this.txtError);
        this.Controls.Add(this.pnlSnowflakeContext);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Name = "frmDatabase";
        this.Text = "frmDatabase";
        this.cmsStoredProcedure.ResumeLayout(false);
        this.cmsFunction.ResumeLayout(false);
        this.cmsTable.ResumeLayout(false);
        this.cmsDatabase.ResumeLayout(false);
        this.cmsDatabaseTab.ResumeLayout(false);
        this.pnlSnowflakeContext.ResumeLayout(false);
        this.pnlSnowflakeContext.PerformLayout();
        this.cmsColumn.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
	}
}
