/*
 * Handles the context-menu events of the database tree form. The database menu's Opening handler
 * turns items on or off from the loaded database's type and its CanPerform flags, and the table
 * menu's Opening handler does the same for the selected table or view. Click handlers either run
 * SQLite maintenance directly, or wrap a report call in a busy status message with error display
 * and a status clear that runs on every path, or forward to script builders with a target of
 * clipboard, new file or immediate execution. Table items rely on tvwDatabase.SelectedNode
 * carrying a clsTable in its Tag. Comparison selections are kept in two form fields,
 * _leftSideTableSelectionName and _leftSideTableSelectionContent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DaldaTra.Common;
using DaldaTra.Controls.sbTreeView;
using DaldaTra.Database;
using DaldaTra.SQLEditor;
using WeifenLuo.WinFormsUI.Docking;

namespace dbView.Components.Database
{
    public partial class frmDatabase
    {
        #region POPUP STRIP CONTROL EVENTS

        // DATABASE POPUP STRIP
        private void cmsDatabase_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no database loaded, every database-dependent item is disabled and the handler
            // returns early, so none of the _database properties below are read on a null
            // reference.
            if (_database == null)
            {
                this.tsmiDatabaseReload.Enabled = false;
                this.tsmiDatabaseCompact.Enabled = false;
                this.tsmiDatabaseShowSQLiteLogTables.Enabled = false;
                this.tsmiDatabaseSQLiteCustomFunctionList.Enabled = false;
                this.tsmiDatabaseSQLiteBuildColumnsTable.Enabled = false;
                this.tsmiDatabaseColumnSearch.Enabled = false;
                this.tsmiServerConnectionsReport.Enabled = false;
                this.tsmiServerFileSpaceReport.Enabled = false;
                this.tsmiServerSecurityReport.Enabled = false;
                this.tsmiServerSecurityReportSummary.Enabled = false;
                this.tsmiServerTableReport.Enabled = false;
                this.tsmiDatabaseSpaceUsage.Enabled = false;
                this.tsmiDatabaseSecurityReport.Enabled = false;
                this.tsmiDatabaseSecurityReportSummary.Enabled = false;
                this.tsmiDatabaseTableReport.Enabled = false;
                this.tsmiDatabaseIndexReport.Enabled = false;
                this.tsmiDatabaseForeignKeyReport.Enabled = false;
                this.tsmiDatabaseOpenTextFileSchemaIni.Enabled = false;
                this.tsmiDatabaseOpenTextFileFolder.Enabled = false;

                return;
            }

            // Menu items keep their Enabled state between openings, so each item is set again here
            // from the current database's capability flags rather than left at a previous value.
            this.tsmiDatabaseColumnSearch.Enabled = _database.CanPerformColumnSearch;
            this.tsmiServerConnectionsReport.Enabled = _database.CanPerformServerConnectionsReport;
            this.tsmiServerFileSpaceReport.Enabled = _database.CanPerformServerFilesReport;
            this.tsmiServerSecurityReport.Enabled = _database.CanPerformServerSecurityReport;
            // The detailed and summary server security items share one capability flag, so they
            // are always enabled or disabled together.
            this.tsmiServerSecurityReportSummary.Enabled = _database.CanPerformServerSecurityReport;
            this.tsmiServerTableReport.Enabled = _database.CanPerformServerTableReport;
            // Space usage is offered if either the normal or the text variant of the report is
            // supported; the click handler then picks the normal variant first.
            this.tsmiDatabaseSpaceUsage.Enabled = _database.CanPerformDatabaseSpaceUsedReport || _database.CanPerformDatabaseSpaceUsedReportText;
            this.tsmiDatabaseSecurityReport.Enabled = _database.CanPerformDatabaseSecurityReport;
            this.tsmiDatabaseSecurityReportSummary.Enabled = _database.CanPerformDatabaseSecurityReport;
            this.tsmiDatabaseTableReport.Enabled = _database.CanPerformDatabaseTableReport;
            this.tsmiDatabaseIndexReport.Enabled = _database.CanPerformDatabaseIndexReport;
            this.tsmiDatabaseForeignKeyReport.Enabled = _database.CanPerformDatabaseForeignKeyReport;
            this.tsmiDatabaseReload.Enabled = true;
            // The SQLite-only and text-file-only items are reset to disabled before the type
            // checks, so that they don't stay enabled after a database of another type was loaded
            // earlier.
            this.tsmiDatabaseCompact.Enabled = false;
            this.tsmiDatabaseShowSQLiteLogTables.Enabled = false;
            this.tsmiDatabaseSQLiteCustomFunctionList.Enabled = false;
            this.tsmiDatabaseSQLiteBuildColumnsTable.Enabled = false;
            this.tsmiDatabaseOpenTextFileFolder.Enabled = false;
            this.tsmiDatabaseOpenTextFileSchemaIni.Enabled = false;

            // SQLite databases are backed by a single file, so the compact item shows its current
            // size and the SQLite helper items are turned on.
            if (_database.DatabaseType == DatabaseTypeEnum.SQLite)
            {
                // FileInfo.Length throws if the file at _database.FileName no longer exists, so a
                // missing database file surfaces as an exception while the menu opens.
                var mFileInfo = new System.IO.FileInfo(_database.FileName);

                // The "#,##0" format adds group separators with no decimals, e.g. a 1234567-byte
                // file shows as "Compact Database (1,234,567 bytes)" under an en-US culture.
                this.tsmiDatabaseCompact.Text = "Compact Database (" + mFileInfo.Length.ToString("#,##0") + " bytes)";
                this.tsmiDatabaseCompact.Enabled = true;
                this.tsmiDatabaseShowSQLiteLogTables.Enabled = true;
                this.tsmiDatabaseSQLiteCustomFunctionList.Enabled = true;
                this.tsmiDatabaseSQLiteBuildColumnsTable.Enabled = true;
            }

            // Fixed-width text databases get the folder and schema.ini items, which treat
            // DatabaseObjectName as a directory.
            if (_database.DatabaseType == DatabaseTypeEnum.FixedWidthText)
            {
                this.tsmiDatabaseOpenTextFileFolder.Enabled = true;
                this.tsmiDatabaseOpenTextFileSchemaIni.Enabled = true;
            }
        }
        /// <summary>
        /// Opens the directory that holds the database file, taken from FileInfo.DirectoryName; it
        /// does the same work as tsmiDatabaseOpenContainingFolder_Click.
        /// </summary>
        private void tsmiDatabaseOpenContainingFolderInExplorer_Click(object sender, EventArgs e)
        {
            // ======== get the file information =============
            var mFileInfo = new System.IO.FileInfo(_database.FileName);

            // ======= open the folder in windows explorer ====
            clsAppUtility.ShellExecute(mFileInfo.DirectoryName);

            return;
        }
        /// <summary>
        /// Runs SQLite's VACUUM through the application's dedicated query runner on this form's
        /// connection string; VACUUM rebuilds the file, which can shrink it after deletes. The last
        /// argument is null here, whereas the profile handler passes a Snowflake ODBC connection in
        /// that slot.
        /// </summary>
        private void tsmiDatabaseCompact_Click(object sender, EventArgs e)
        {
            // ======= vacuum tables of SQLite database =========
            clsApp.ExecuteDedicatedQuery(clsParser.ParseIntoSqlStatements("vacuum;"), _connectionString, false, "compact database", null);

            return;
        }
        /// <summary>
        /// Same call as the unfilter handler except that the first usrLoad argument is true and
        /// Filter is left as it is.
        /// </summary>
        private void tsmiDatabaseReload_Click(object sender, EventArgs e)
        {
            // ======== reload unfiltered =======
            this.usrLoad(true, false);

            return;
        }
        /// <summary>
        /// Filter is cleared before usrLoad is called with its second argument set to true, so the
        /// load starts without a previously set filter object.
        /// </summary>
        private void tsmiDatabaseFilter_Click(object sender, System.EventArgs e)
        {
            // ======== ensure filter object is reset ===========
            this.Filter = null;

            // ======== reload filtered =======
            this.usrLoad(false, true);

            return;
        }
        /// <summary>
        /// Clears Filter and calls usrLoad with both arguments false, the same call the log-table
        /// handler makes.
        /// </summary>
        private void tsmiDatabaseUnfilter_Click(object sender, System.EventArgs e)
        {
            // ======= ensure filter object is reset ===========
            this.Filter = null;

            // ======== reload unfiltered =======
            this.usrLoad(false, false);

            return;
        }
        /// <summary>
        /// Makes the same usrLoad(false, false) call as the unfilter handler but does not reset
        /// Filter first.
        /// </summary>
        private void tsmiDatabaseShowSQLiteLogTables_Click(object sender, System.EventArgs e)
        {
            // ========= 'unfilter' the tree ===============
            this.usrLoad(false, false);

            return;
        }
        /// <summary>
        /// Builds a fixed text list of function signatures with blank lines between groups and
        /// shows it in a message box owned by the main application form; nothing is read from the
        /// database.
        /// </summary>
        private void tsmiDatabaseSQLiteCustomFunctionList_Click(object sender, EventArgs e)
        {
            // =========== build msg object ==========
            var mSB = new StringBuilder();
            mSB.AppendLine("Replicate(string, count)");
            mSB.AppendLine();
            mSB.AppendLine("Regexp_Like(string, pattern)");
            mSB.AppendLine("Regexp_Substr(string, pattern)");
            mSB.AppendLine("Regexp_Instr(string, pattern)");
            mSB.AppendLine();
            mSB.AppendLine("RPad(string, count, character)");
            mSB.AppendLine("LPad(string, count, character)");
            mSB.AppendLine();
            mSB.AppendLine("PatternA9(string)");
            mSB.AppendLine("PatternX(string)");
            mSB.AppendLine();
            mSB.AppendLine("CDate(string)");
            mSB.AppendLine("CDateFmt(string, format)");
            mSB.AppendLine();
            mSB.AppendLine("Sqrt(number)");
            mSB.AppendLine();
            mSB.AppendLine("MD5(value)");

            // =========== show the list ==============
            MessageBox.Show(clsApp.AppForm, mSB.ToString(), "Custom SQLite Function List");

            return;
        }
        /// <summary>
        /// Stores column metadata for every user table of the SQLite database in a table named
        /// dbview_table_columns, then reloads the database tree so the table appears there.
        /// </summary>
        private void tsmiDatabaseSQLiteBuildColumnsTable_Click(object sender, EventArgs e)
        {
            try
            {
                // The busy status is set before any SQL runs; both the success path and the catch
                // block clear it before a message box is shown.
                clsApp.AppForm.usrStatusShowBusy("building dbview_table_columns");

                {
                    // ========== create table for storage ================
                    var withBlock = new System.Text.StringBuilder();
                    withBlock.AppendLine("create table if not exists dbview_table_columns (");
                    withBlock.AppendLine("  table_name           text");
                    withBlock.AppendLine(" ,column_id            int");
                    withBlock.AppendLine(" ,column_name          text");
                    withBlock.AppendLine(" ,column_type          text");
                    withBlock.AppendLine(" ,column_not_null      int");
                    withBlock.AppendLine(" ,column_default_value text");
                    withBlock.AppendLine(" ,column_primary_key   int");
                    withBlock.AppendLine(")");
                    // "if not exists" lets the command be rerun; the delete that follows empties
                    // any earlier contents so a refresh never leaves duplicate rows.
                    _database.ExecuteNonQuery(withBlock.ToString());

                    // ========= clear table ========
                    _database.ExecuteNonQuery("delete from dbview_table_columns");
                }

                // ========= reload info ======================
                foreach (DataRow mRow in clsDb.GetDataSet(_database.ConnectionString, "select name from sqlite_master where type = 'table' order by 1").Tables[0].Rows)
                {
                    // The table list comes from a DataSet that is fully loaded before the loop, so
                    // the inserts made inside the loop do not change the rows being enumerated.
                    var mTableName = mRow["name"].ToString();
                    // Names starting with "dbview_" (which includes the storage table itself) and
                    // names ending in " (log)" are skipped, compared in lower case. Other names
                    // from sqlite_master, such as sqlite_sequence if present, are not filtered out
                    // and are catalogued too.
                    if (!(mTableName.ToLower().StartsWith("dbview_")) && !(mTableName.ToLower().EndsWith(" (log)")))
                    {
                        _database.ExecuteNonQuery(string.Format("insert into dbview_table_columns select '{0}' as table_name, * from pragma_table_info('{0}')", mRow["name"].ToString().Replace("'", "''")));
                    }
                }

                // ========= turn off status busy ===========
                clsApp.AppForm.usrStatusClear();

                // ========= display msg ===================
                clsApp.AppMessageBoxInfo("[dbview tables].[dbview_table_columns] table has been created/refreshed");

                // ======= reload the database tree =========
                clsApp.AppForm.usrDatabases.usrDatabaseReload();
            }
            catch (Exception ex)
            {
                // ========= turn off status busy ===========
                clsApp.AppForm.usrStatusClear();

                // ========= display msg ===================
                clsApp.AppMessageBoxError(ex.Message);
            }

            return;
        }
        /// <summary>
        /// The search dialog is a shared instance held by clsApp; only a Cancel result stops here,
        /// and any other dialog result runs the search with the values left in the dialog.
        /// </summary>
        private void tsmiDatabaseColumnSearch_Click(object sender, EventArgs e)
        {
            // ========== show form =============
            if (clsApp.DataBaseColumnSearchForm.ShowDialog(clsApp.AppForm) == DialogResult.Cancel)
            {
                return;
            }

            // ===== use form values ============
            usrDatabaseColumnSearch(clsApp.DataBaseColumnSearchForm.usrFindWhat, clsApp.DataBaseColumnSearchForm.usrIsMatchCase, clsApp.DataBaseColumnSearchForm.usrIsUseRegularExpressions, clsApp.DataBaseColumnSearchForm.usrIsIncludeTables, clsApp.DataBaseColumnSearchForm.usrIsIncludeViews);

            return;
        }
        /// <summary>
        /// Report handlers follow one pattern: show a busy message, check the capability flag again
        /// so the call does nothing on an unsupported database, show any exception as an error box,
        /// and clear the status in finally.
        /// </summary>
        private void tsmiServerConnectionsReport_Click(object sender, EventArgs e)
        {
            try
            {
                // The busy message is shown before the capability check, so it is briefly
                // displayed and then cleared even when no report runs.
                clsApp.AppForm.usrStatusShowBusy("Retrieving Server Connections Information");

                if (_database.CanPerformServerConnectionsReport)
                {
                    usrServerConnectionsReport();
                }
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
            finally
            {
                clsApp.AppForm.usrStatusClear();
            }

            return;
        }
        /// <summary>
        /// Same pattern as the connections report, guarded by CanPerformServerFilesReport.
        /// </summary>
        private void tsmiServerFileSpaceReport_Click(object sender, EventArgs e)
        {
            try
            {
                clsApp.AppForm.usrStatusShowBusy("Retrieving Server Files Information");

                if (_database.CanPerformServerFilesReport)
                {
                    usrServerFilesReport();
                }
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
            finally
            {
                clsApp.AppForm.usrStatusClear();
            }

            return;
        }
        /// <summary>
        /// Detailed server security report; it shares its capability flag and busy text with the
        /// summary handler below.
        /// </summary>
        private void tsmiServerSecurityReport_Click(object sender, EventArgs e)
        {
            try
            {
                clsApp.AppForm.usrStatusShowBusy("Retrieving Server Security Information");

                if (_database.CanPerformServerSecurityReport)
                {
                    usrServerSecurityReport();
                }
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
            finally
            {
                clsApp.AppForm.usrStatusClear();
            }

            return;
        }
        /// <summary>
        /// Summary variant of the server security report, guarded by the same
        /// CanPerformServerSecurityReport flag.
        /// </summary>
        private void tsmiServerSecurityReportSummary_Click(object sender, EventArgs e)
        {
            try
            {
                clsApp.AppForm.usrStatusShowBusy("Retrieving Server Security Information");

                if (_database.CanPerformServerSecurityReport)
                {
                    usrServerSecurityReportSummary();
                }
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
            finally
            {
                clsApp.AppForm.usrStatusClear();
            }

            return;
        }
        /// <summary>
        /// Server table report, guarded by CanPerformServerTableReport, with errors shown and the
        /// status cleared in finally.
        /// </summary>
        private void tsmiServerTableReport_Click(object sender, EventArgs e)
        {
            try
            {
                clsApp.AppForm.usrStatusShowBusy("Retrieving Server Table Information");

                if (_database.CanPerformServerTableReport)
                {
                    usrServerTableReport();
                }
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
            finally
            {
                clsApp.AppForm.usrStatusClear();
            }

            return;
        }
        /// <summary>
        /// When both space reports are supported, the normal usrDatabaseSpaceUsage wins because of
        /// the if/else order; the text variant runs only when the first flag is false.
        /// </summary>
        private void tsmiDatabaseSpaceUsage_Click(object sender, EventArgs e)
        {
            try
            {
                clsApp.AppForm.usrStatusShowBusy("Retrieving Database Information");

                if (_database.CanPerformDatabaseSpaceUsedReport)
                {
                    usrDatabaseSpaceUsage();
                }
                else if (_database.CanPerformDatabaseSpaceUsedReportText)
                {
                    usrDatabaseSpaceUsageText();
                }
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
            finally
            {
                clsApp.AppForm.usrStatusClear();
            }

            return;
        }
        /// <summary>
        /// Database table report, guarded by CanPerformDatabaseTableReport.
        /// </summary>
        private void tsmiDatabaseTableReport_Click(object sender, EventArgs e)
        {
            try
            {
                clsApp.AppForm.usrStatusShowBusy("Retrieving Database Table Information");

                if (_database.CanPerformDatabaseTableReport)
                {
                    usrDatabaseTableReport();
                }
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
            finally
            {
                clsApp.AppForm.usrStatusClear();
            }

            return;
        }
        /// <summary>
        /// Database index report, guarded by CanPerformDatabaseIndexReport.
        /// </summary>
        private void tsmiDatabaseIndexReport_Click(object sender, EventArgs e)
        {
            try
            {
                clsApp.AppForm.usrStatusShowBusy("Retrieving Database Index Information");

                if (_database.CanPerformDatabaseIndexReport)
                {
                    usrDatabaseIndexReport();
                }
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
            finally
            {
                clsApp.AppForm.usrStatusClear();
            }

            return;
        }
        /// <summary>
        /// Database foreign key report, guarded by CanPerformDatabaseForeignKeyReport.
        /// </summary>
        private void tsmiDatabaseForeignKeyReport_Click(object sender, EventArgs e)
        {
            try
            {
                clsApp.AppForm.usrStatusShowBusy("Retrieving Database ForeignKey Information");

                if (_database.CanPerformDatabaseForeignKeyReport)
                {
                    usrDatabaseForeignKeyReport();
                }
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
            finally
            {
                clsApp.AppForm.usrStatusClear();
            }

            return;
        }
        /// <summary>
        /// Detailed database security report; it shares CanPerformDatabaseSecurityReport with the
        /// summary handler.
        /// </summary>
        private void tsmiDatabaseSecurityReport_Click(object sender, EventArgs e)
        {
            try
            {
                clsApp.AppForm.usrStatusShowBusy("Retrieving Database Security Information");

                if (_database.CanPerformDatabaseSecurityReport)
                {
                    usrDatabaseSecurityReport();
                }
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
            finally
            {
                clsApp.AppForm.usrStatusClear();
            }

            return;
        }
        /// <summary>
        /// Summary database security report, guarded by the same flag as the detailed report.
        /// </summary>
        private void tsmiDatabaseSecurityReportSummary_Click(object sender, System.EventArgs e)
        {
            try
            {
                clsApp.AppForm.usrStatusShowBusy("Retrieving Database Security Information");

                if (_database.CanPerformDatabaseSecurityReport)
                {
                    usrDatabaseSecurityReportSummary();
                }
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
            }
            finally
            {
                clsApp.AppForm.usrStatusClear();
            }

            return;
        }
        /// <summary>
        /// Opens the parent directory of _database.FileName in the shell.
        /// </summary>
        private void tsmiDatabaseOpenContainingFolder_Click(object sender, EventArgs e)
        {
            // ======== get the file information =============
            var mFileInfo = new System.IO.FileInfo(_database.FileName);

            // ======= open the folder in windows explorer ====
            clsAppUtility.ShellExecute(mFileInfo.DirectoryName);

            return;
        }

        /// <summary>
        /// For text-file databases, DatabaseObjectName is passed directly to the shell as the
        /// folder to open.
        /// </summary>
        private void tsmiDatabaseOpenTextFileFolder_Click(object sender, System.EventArgs e)
        {
            // ========= open the folder in windows explorer ====
            clsAppUtility.ShellExecute(_database.DatabaseObjectName);

            return;
        }

        /// <summary>
        /// Opens Schema.ini from the text database's folder in the text editor, first creating it
        /// with a template when it is absent. An empty folder name ends the handler with nothing
        /// done.
        /// </summary>
        private void tsmiDatabaseOpenTextFileSchemaIni_Click(object sender, System.EventArgs e)
        {
            var mSchemaIniName = _database.DatabaseObjectName;
            if (mSchemaIniName.Length == 0)
            {
                return;
            }

            // Path.Combine joins the folder and file name, adding a separator only when needed,
            // e.g. C:\data gives C:\data\Schema.ini.
            mSchemaIniName = Path.Combine(mSchemaIniName, "Schema.ini");

            // The template is written only when no Schema.ini exists, so an existing file is never
            // overwritten.
            if (!(File.Exists(mSchemaIniName)))
            {
                // Every template line begins with a semicolon, so the new file holds only
                // commented examples and no active sections until the user edits it.
                var sb = new System.Text.StringBuilder();
                sb.AppendLine(";-------------------------------------------------------------------------------");
                sb.AppendLine("; SCHEMA.INI File Information");
                sb.AppendLine(";-------------------------------------------------------------------------------");
                sb.AppendLine(";");
                sb.AppendLine("; 1. Note that lines beginning with semi-colons(;) are treated as comment lines.");
                sb.AppendLine(";");
                sb.AppendLine("; 2. See following Microsoft reference for detailed information regarding schema.ini files");
                sb.AppendLine(";");
                sb.AppendLine(";      https://docs.microsoft.com/en-us/sql/odbc/microsoft/schema-ini-file-text-file-driver?view=sql-server-2017");
                sb.AppendLine(";");
                sb.AppendLine(";-------------------------------------------------------------------------------");
                sb.AppendLine(";");
                sb.AppendLine("; Example for Fixed-Width File");
                sb.AppendLine(";");
                sb.AppendLine(";   [Sample1.txt]");
                sb.AppendLine(";   ColNameHeader=False");
                sb.AppendLine(";   Format=FixedLength");
                sb.AppendLine(";   Col1=CustomerNumber Char Width 10");
                sb.AppendLine(";   Col2=CustomerName   Char Width 30");
                sb.AppendLine(";");
                sb.AppendLine("; Example for Tab-Delimited File");
                sb.AppendLine(";");
                sb.AppendLine(";   [Sample2.txt]");
                sb.AppendLine(";   ColNameHeader=True");
                sb.AppendLine(";   MaxScanRows=0");
                sb.AppendLine(";   Format=TabDelimited");
                sb.AppendLine(";");
                sb.AppendLine("; Example for Comma-Separated-Value File");
                sb.AppendLine(";");
                sb.AppendLine(";   [Sample3.txt]");
                sb.AppendLine(";   ColNameHeader=True");
                sb.AppendLine(";   MaxScanRows=0");
                sb.AppendLine(";   Format=CSVDelimited");
                sb.AppendLine(";");
                sb.AppendLine("; Example for Custom-Delimited File");
                sb.AppendLine(";");
                sb.AppendLine(";   [Sample4.txt]");
                sb.AppendLine(";   ColNameHeader=True");
                sb.AppendLine(";   MaxScanRows=0");
                sb.AppendLine(";   Format=Delimited(|)");
                sb.AppendLine(";");
                sb.AppendLine(";-------------------------------------------------------------------------------");

                // The false argument opens the writer in overwrite mode, creating the file; the
                // using block releases the file handle before the editor opens it.
                using (var mStreamWriter = new System.IO.StreamWriter(mSchemaIniName, false))
                {
                    mStreamWriter.Write(sb.ToString());
                    mStreamWriter.Flush();
                    mStreamWriter.Close();
                }
            }

            // Runs whether the file already existed or was just created.
            clsApp.OpenFileInTextEditor(mSchemaIniName);

            return;
        }

        // TABLE POPUP STRIP
        private void cmsTable_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // =========== enable and show appropriate create options ========
            var mNode = tvwDatabase.SelectedNode;
            // Assumes a node is selected and that its Tag holds a clsTable; otherwise the property
            // access or the cast throws while the menu opens.
            var mTable = (clsTable)mNode.Tag;

            // Views and tables use separate rename capabilities and separate declaration flags;
            // the rename item's caption is relabelled to match.
            if (mTable.IsView)
            {
                tsmiTableRename.Enabled = this.usrDatabase.CanPerformRenameView;
                tsmiTableRename.Text = "Rename View";
                tsmiTableScriptAsCreateTo.Enabled = mTable.CanExecuteViewDeclaration;
                tsmiTableSelectLeftSideToCompare.Enabled = mTable.CanExecuteViewDeclaration;
                // Comparing needs both a declaration for this object and a stored left-side
                // selection, which is non-empty only after a successful select-left-side click.
                tsmiTableCompareToLeftSideSelection.Enabled = mTable.CanExecuteViewDeclaration ? (_leftSideTableSelectionContent != string.Empty) : false;
            }
            else
            {
                tsmiTableRename.Enabled = this.usrDatabase.CanPerformRenameTable;
                tsmiTableRename.Text = "Rename Table";
                tsmiTableScriptAsCreateTo.Enabled = mTable.CanExecuteTableDeclaration;
                tsmiTableSelectLeftSideToCompare.Enabled = mTable.CanExecuteTableDeclaration;
                tsmiTableCompareToLeftSideSelection.Enabled = mTable.CanExecuteTableDeclaration ? (_leftSideTableSelectionContent != string.Empty) : false;
            }

            // Both truncate script items are offered only for SQL Server connections.
            tsmiTableScriptAsTruncateTo.Enabled = (this.usrDatabase.DatabaseType == DatabaseTypeEnum.SQLServer);
            tsmiTableScriptAsSYVOLIATruncateTo.Enabled = (this.usrDatabase.DatabaseType == DatabaseTypeEnum.SQLServer);

            // Profile scripts are offered for five database types and stay disabled for every
            // other type.
            tsmiTableScriptAsProfileTo.Enabled = (this.usrDatabase.DatabaseType == DatabaseTypeEnum.SQLServer ||
                                                  this.usrDatabase.DatabaseType == DatabaseTypeEnum.Snowflake ||
                                                  this.usrDatabase.DatabaseType == DatabaseTypeEnum.ODBC ||
                                                  this.usrDatabase.DatabaseType == DatabaseTypeEnum.ADO ||
                                                  this.usrDatabase.DatabaseType == DatabaseTypeEnum.SQLite);
        }
        /// <summary>
        /// Each of the following table handlers forwards to a form method that works on the node
        /// selected in tvwDatabase.
        /// </summary>
        private void tsmiTableOpen_Click(object sender, EventArgs e)
        {
            usrOpenSelectedTable();
        }
        private void tsmiTableDefinition_Click(object sender, EventArgs e)
        {
            usrTableGetDefSelected();
        }
        private void tsmiTableSummaryReport_Click(object sender, EventArgs e)
        {
            usrTableSummaryReportSelected();
        }
        private void tsmiTableGraphVizDefinition_Click(object sender, EventArgs e)
        {
            usrTableGraphVizDefinitionSelected();
        }
        private void tsmiTableCopyAsVisioObject_Click(object sender, EventArgs e)
        {
            usrTableCopyAsVisioObject();
        }
        private void tsmiTableCount_Click(object sender, EventArgs e)
        {
            usrTableCountSelected();
        }
        /// <summary>
        /// The same rename path serves tables and views; cmsTable_Opening has already set the
        /// caption and Enabled state by object type.
        /// </summary>
        private void tsmiTableRename_Click(object sender, EventArgs e)
        {
            usrInitiateTableViewRename();
        }
        // TABLE POPUP STRIP - SELECT STATEMENT
        private void tsmiTableProfile_Click(object sender, System.EventArgs e)
        {
            // This older profile entry goes through the select scripter with the Profile target,
            // not through usrTableScriptAsProfile.
            usrTableScriptAsSelect(ScriptAsTargetTypeEnum.Profile, false);
        }
        private void tsmiTableScriptAsCreateToClipboard_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsCreate(ScriptAsTargetTypeEnum.Clipboard);
        }
        private void tsmiTableScriptAsCreateToNewFile_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsCreate(ScriptAsTargetTypeEnum.NewFile);
        }
        private void tsmiTableScriptAsSelectAsteriskToClipboard_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsSelect(ScriptAsTargetTypeEnum.Clipboard, true);
            // The status message uses the selected node's text as the object name, with 5 passed
            // as the message's second argument.
            clsApp.AppForm.usrStatusShowMsg("select statement for [" + tvwDatabase.SelectedNode.Text + "] created on clipboard", 5);
        }
        private void tsmiTableScriptAsSelectAsteriskToNewFile_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsSelect(ScriptAsTargetTypeEnum.NewFile, true);
            clsApp.AppForm.usrStatusShowMsg("select statement for [" + tvwDatabase.SelectedNode.Text + "] created on clipboard", 5);
        }
        private void tsmiTableScriptAsSelectToClipboard_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsSelectToClipboard();
        }

        /// <summary>
        /// Shared by the clipboard click handler; copies a select statement without the asterisk
        /// option and then reports it in the status bar.
        /// </summary>
        private void usrTableScriptAsSelectToClipboard()
        {
            usrTableScriptAsSelect(ScriptAsTargetTypeEnum.Clipboard, false);
            clsApp.AppForm.usrStatusShowMsg("select statement for [" + tvwDatabase.SelectedNode.Text + "] created on clipboard", 5);
        }

        private void tsmiTableScriptAsSelectToNewFile_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsSelect(ScriptAsTargetTypeEnum.NewFile, false);
        }

        /// <summary>
        /// Same call as the asterisk clipboard handler, but without the status message.
        /// </summary>
        private void tsmiTableScriptAsSelectStarToClipboard_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsSelect(ScriptAsTargetTypeEnum.Clipboard, true);
        }

        private void tsmiTableScriptAsSelectStarToNewFile_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsSelect(ScriptAsTargetTypeEnum.NewFile, true);
        }

        /// <summary>
        /// The Nulls-distinct handlers pass true as isProfileNullsDistinctOnly; the plain profile
        /// handlers below pass false, each with one of three targets.
        /// </summary>
        private void tsmiTableScriptAsProfileNullsDistinctToExecute_Click(object sender, EventArgs e)
        {
            usrTableScriptAsProfile(true, ScriptAsTargetTypeEnum.ImmediateExecute);
        }
        private void tsmiTableScriptAsProfileNullsDistinctToClipboard_Click(object sender, EventArgs e)
        {
            usrTableScriptAsProfile(true, ScriptAsTargetTypeEnum.Clipboard);
        }
        private void tsmiTableScriptAsProfileNullsDistinctToNewFile_Click(object sender, EventArgs e)
        {
            usrTableScriptAsProfile(true, ScriptAsTargetTypeEnum.NewFile);
        }
        private void tsmiTableScriptAsProfileToExecute_Click(object sender, EventArgs e)
        {
            usrTableScriptAsProfile(false, ScriptAsTargetTypeEnum.ImmediateExecute);
        }
        private void tsmiTableScriptAsProfileToClipboard_Click(object sender, EventArgs e)
        {
            usrTableScriptAsProfile(false, ScriptAsTargetTypeEnum.Clipboard);
        }
        private void tsmiTableScriptAsProfileToNewFile_Click(object sender, EventArgs e)
        {
            usrTableScriptAsProfile(false, ScriptAsTargetTypeEnum.NewFile);
        }

        /// <summary>
        /// Builds one union-all query that profiles the columns chosen in a dialog, then executes
        /// it, copies it, or opens it in a new editor tab according to target.
        /// </summary>
        private void usrTableScriptAsProfile(bool isProfileNullsDistinctOnly, ScriptAsTargetTypeEnum target)
        {
            // ========= get the node/table for the selection =======
            var mNode = tvwDatabase.SelectedNode;
            var mTable = (clsTable)mNode.Tag;

            // ======== build dialog object parameter =============
            List<string> mProfileFields = null;
            // The dialog is disposed by the using block, so the selected field list is read before
            // the block ends; cancelling or choosing no fields ends the method with nothing
            // produced.
            using (var form = new frmTableProfileDialog(mTable))
            {
                // ======== show dialog ============
                if (form.ShowDialog(clsApp.AppForm) != DialogResult.OK)
                {
                    return;
                }

                mProfileFields = form.usrSelectedFields;
                if (mProfileFields.Count == 0)
                {
                    return;
                }
            }

            // ===== build message ============
            System.Text.StringBuilder mSQL = new System.Text.StringBuilder();
            mSQL.AppendLine(new string('-', 80));
            mSQL.AppendLine("-- table profile: " + mTable.FullNameDelimitedIfNecessary);
            mSQL.AppendLine(new string('-', 80));

            // Columns are visited in the order mTable.Columns.Values yields them, not in selection
            // order. mCount numbers only the selected columns and is passed as a string to
            // usrProfileColumnQuery.
            int mCount = 0;
            foreach (clsColumn mColumn in mTable.Columns.Values)
            {
                if (mProfileFields.Contains(mColumn.Name))
                {
                    mCount += 1;
                    // "union all" goes before every selected column except the first. E.g.
                    // choosing A and C from A, B, C gives the header, the A block with "1", union
                    // all, the C block with "2", then a single closing semicolon.
                    if (mCount > 1)
                    {
                        mSQL.AppendLine();
                        mSQL.AppendLine("union all");
                    }
                    mSQL.AppendLine();
                    mSQL.AppendLine(new string('-', 80));
                    mSQL.AppendLine("-- " + mColumn.NameDelimitedIfNecessary);
                    mSQL.AppendLine(new string('-', 80));
                    mSQL.Append(usrProfileColumnQuery(mTable, mColumn, true, mCount.ToString(), isProfileNullsDistinctOnly));
                }
            }
            mSQL.AppendLine(";");

            switch (target)
            {
                case ScriptAsTargetTypeEnum.ImmediateExecute:

                    // The script is split into statements and run through the dedicated query
                    // runner, titled "PROFILE " plus the table name, with the database's Snowflake
                    // ODBC connection passed along.
                    clsApp.ExecuteDedicatedQuery(clsParser.ParseIntoSqlStatements(mSQL.ToString()), _connectionString, false, "PROFILE " + mTable.Name, this.usrDatabase.SnowflakeOdbcConnection);

                    break;

                case ScriptAsTargetTypeEnum.Clipboard:

                    // ==== copy to clipboard ========
                    System.Windows.Forms.Clipboard.SetText(mSQL.ToString());

                    break;

                case ScriptAsTargetTypeEnum.NewFile:

                    // ==== create table data tab ===
                    clsApp.FileNew(mSQL.ToString());

                    break;
            }
        }
        /// <summary>
        /// Insert, update, delete and truncate scripts are each offered to the clipboard or to a
        /// new file, with one handler per target.
        /// </summary>
        private void tsmiTableScriptAsInsertToClipboard_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsInsert(ScriptAsTargetTypeEnum.Clipboard);
        }

        private void tsmiTableScriptAsInsertToNewFile_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsInsert(ScriptAsTargetTypeEnum.NewFile);
        }

        private void tsmiTableScriptAsUpdateToClipboard_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsUpdate(ScriptAsTargetTypeEnum.Clipboard);
        }

        private void tsmiTableScriptAsUpdateToNewFile_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsUpdate(ScriptAsTargetTypeEnum.NewFile);
        }

        private void tsmiTableScriptAsDeleteToClipboard_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsDelete(ScriptAsTargetTypeEnum.Clipboard);
        }

        private void tsmiTableScriptAsDeleteToNewFile_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsDelete(ScriptAsTargetTypeEnum.NewFile);
        }

        private void tsmiTableScriptAsTruncateToClipboard_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsTruncate(ScriptAsTargetTypeEnum.Clipboard);
        }

        private void tsmiTableScriptAsTruncateToNewFile_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsTruncate(ScriptAsTargetTypeEnum.NewFile);
        }

        /// <summary>
        /// The SYVOLIA truncate variant is enabled only for SQL Server, under the same condition as
        /// the plain truncate item.
        /// </summary>
        private void tsmiTableScriptAsTruncateSYVOLIAToClipboard_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsSYVOLIATruncate(ScriptAsTargetTypeEnum.Clipboard);
        }

        private void tsmiTableScriptAsTruncateSYVOLIAToNewFile_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsSYVOLIATruncate(ScriptAsTargetTypeEnum.NewFile);
        }

        // TABLE POPUP STRIP - EXPORT STATEMENT
        private void tsmiTableScriptAsExportTextToClipboard_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsExportText(ScriptAsTargetTypeEnum.Clipboard);
        }
        private void tsmiTableScriptAsExportTextToNewFile_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsExportText(ScriptAsTargetTypeEnum.NewFile);
        }

        private void tsmiTableScriptAsExportSQLiteToClipboard_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsExportSQLite(ScriptAsTargetTypeEnum.Clipboard);
        }
        private void tsmiTableScriptAsExportSQLiteToNewFile_Click(object sender, System.EventArgs e)
        {
            usrTableScriptAsExportSQLite(ScriptAsTargetTypeEnum.NewFile);
        }

        // TABLE POPUP STRIP - COMPARISON TOOLS
        private void tsmiTableSelectLeftSideToCompare_Click(object sender, EventArgs e)
        {
            // Stores the selected object's view or table declaration as the left side for a later
            // comparison.
            var mNode = tvwDatabase.SelectedNode;
            var mTable = (clsTable)mNode.Tag;

            // Both fields are cleared first, so when the declaration is empty the earlier
            // selection is discarded and the compare item becomes disabled.
            _leftSideTableSelectionName = string.Empty;
            _leftSideTableSelectionContent = string.Empty;

            if (mTable.IsView)
            {
                _leftSideTableSelectionContent = mTable.ViewDeclaration;
            }
            else
            {
                _leftSideTableSelectionContent = mTable.TableDeclaration;
            }

            if (_leftSideTableSelectionContent == string.Empty)
            {
                return;
            }

            // The name field receives this form's connection string, and only once a non-empty
            // declaration has been stored.
            _leftSideTableSelectionName = _connectionString;

            return;
        }
        #endregion
    }
}
