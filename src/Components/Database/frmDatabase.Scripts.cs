/*
 * Builds SQL and command scripts for the node selected in tvwDatabase and sends each script to the
 * clipboard, a new editor file, or straight to execution, and also moves the tree selection
 * between related tables. Each script method reads its object from the selected node's Tag (column
 * scripts also read the parent node's Tag), fills a text template, then swaps placeholder tokens
 * for delimited names and the editor indent setting. The casts are unchecked, so callers must
 * invoke each method only while a node of the matching kind is selected. Executed scripts are
 * first split by clsParser.ParseIntoSqlStatements and then handed to clsApp along with the form's
 * connection string and usrDatabase's Snowflake ODBC connection.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using static System.Windows.Forms.LinkLabel;

using DaldaTra.Common;
using DaldaTra.Database;
using static DaldaTra.Database.clsDatabase;
using static DaldaTra.Database.clsTable;
using static DaldaTra.Database.clsView;
using static DaldaTra.Database.clsMaterializedView;
using static DaldaTra.Database.clsTableFunction;
using static DaldaTra.Database.clsColumn;
using static DaldaTra.Database.clsIndex;
using static DaldaTra.Database.clsPrimary;
using static DaldaTra.Database.clsConstraint;
using static DaldaTra.Database.clsProcedure;

using static DaldaTra.Common.clsExceptions;
using static DaldaTra.Common.clsExceptions.MessageTypeEnum;

using static DaldaTra.Common.clsString;

using static DaldaTra.Common.clsIcon;
using DriverODBC = System.Data.Odbc;
using DriverOleDB = System.Data.OleDb;
using DriverSQL = System.Data.SqlClient;
using static DaldaTra.SQLEditor.clsParser;
using static DaldaTra.Common.clsAppSettings;



namespace dbView.Components.Database
{
    public partial class frmDatabase : WeifenLuo.WinFormsUI.Docking.DockContent
    {


        /// <summary>
        /// Writes a delete template whose where clause lists every column of the selected table as
        /// a "&lt; name, type &gt;" placeholder for the user to fill in. A table with no loaded
        /// columns produces nothing at all.
        /// </summary>
        private void usrTableScriptAsDelete(ScriptAsTargetTypeEnum target)
        {
            DaldaTra.Database.clsTable tbl = (DaldaTra.Database.clsTable)tvwDatabase.SelectedNode.Tag;
            if (tbl.Columns.Count == 0) return;
            StringBuilder sb = new StringBuilder();

            // The table name is written in its delimited-if-necessary form, so it can be pasted
            // and run as is.
            sb.AppendLine($"delete from {tbl.FullNameDelimitedIfNecessary}");
            sb.Append("where");

            // find max col name length
            int cntMax = 0;
            // The widest delimited column name sets the pad width. Each condition then lines its
            // "=" up under the others.
            foreach (DaldaTra.Database.clsColumn col in tbl.Columns.Values)
                cntMax = Math.Max(cntMax, col.NameDelimitedIfNecessary.Length);
            
            int cnt = 0;
            foreach (DaldaTra.Database.clsColumn col in tbl.Columns.Values)
            {
                // "where" followed by " " and the later "  and " prefixes are both six characters
                // wide, so the padded names start in the same column. With columns id and
                // customer_name the pad width is 13, and the output reads "where id            = <
                // id, int >" followed by "  and customer_name = < customer_name, varchar >".
                sb.Append(((cnt++ == 0) ? " " : "  and "));
                sb.AppendLine($"{(col.NameDelimitedIfNecessary.PadRight(cntMax))} = < {col.Name}, {col.DataType} >");
            }

            // The semicolon goes on its own line after the final condition, which closes the
            // statement.
            sb.AppendLine(";");

            // Only Clipboard and NewFile are handled here. Any other target falls through and the
            // built text is discarded.
            switch (target)
            {
                case ScriptAsTargetTypeEnum.Clipboard: Clipboard.SetText(sb.ToString()); break;
                case ScriptAsTargetTypeEnum.NewFile: clsApp.FileNew(sb.ToString());  break;
            }
        }

        /// <summary>
        /// Writes a single truncate statement for the selected table. Like the delete script, it
        /// returns without output when the table has no loaded columns, even though the statement
        /// itself names no columns.
        /// </summary>
        private void usrTableScriptAsTruncate(ScriptAsTargetTypeEnum target)
        {

            DaldaTra.Database.clsTable tbl = (DaldaTra.Database.clsTable)tvwDatabase.SelectedNode.Tag;

            if (tbl.Columns.Count == 0) return;
            StringBuilder sb = new StringBuilder();

            sb.AppendLine($"truncate table {tbl.FullNameDelimitedIfNecessary};");

            switch (target)
            {
                case ScriptAsTargetTypeEnum.Clipboard: Clipboard.SetText(sb.ToString()); break;
                case ScriptAsTargetTypeEnum.NewFile:   clsApp.FileNew(sb.ToString());    break;
            }
        }

        /// <summary>
        /// Writes a call to the stored procedure master.dbo.usp_DBS_TableTruncate for the selected
        /// table, rather than a plain truncate statement.
        /// </summary>
        private void usrTableScriptAsSYVOLIATruncate(ScriptAsTargetTypeEnum target)
        {

            DaldaTra.Database.clsTable tbl = (DaldaTra.Database.clsTable)tvwDatabase.SelectedNode.Tag;

            if (tbl.Columns.Count == 0) return;
            StringBuilder sb = new StringBuilder();

            // The database name comes from usrDatabase, while schema and table come from the tree
            // object in their delimited-if-necessary forms, each inside single quotes. DEBUG is
            // always passed as 'Y', so a user who wants a different value must edit the generated
            // text.
            sb.AppendLine($"execute master.dbo.usp_DBS_TableTruncate " +
                          $" @DBName='{usrDatabase.DatabaseName}', " +
                          $"@SCHEMAName='{tbl.SchemaDelimitedIfNecessary}', " +
                          $" @TBLName='{tbl.NameDelimitedIfNecessary}', " +
                          "@DEBUG='Y';");

            switch (target)
            {
                case ScriptAsTargetTypeEnum.Clipboard: Clipboard.SetText(sb.ToString()); break;
                case ScriptAsTargetTypeEnum.NewFile:   clsApp.FileNew(sb.ToString());    break;
            }
        }

        /// <summary>
        /// Writes an "export" command that sends the whole table to a tab-delimited text file.
        /// Unlike the truncate and delete scripts, it has no column check, so a table with no
        /// loaded columns still gets a script.
        /// </summary>
        private void usrTableScriptAsExportText(ScriptAsTargetTypeEnum target)
        {
            DaldaTra.Database.clsTable tbl = (DaldaTra.Database.clsTable)tvwDatabase.SelectedNode.Tag;
            // The indent string from the editor settings prefixes each option line, so the output
            // matches the user's editor indentation.
            string t = clsAppSettings.Editor_IndentString;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("export");
            sb.AppendLine($"{t}tgt_type                 = 'text_delimited'");
            sb.AppendLine($"{t}tgt_file_field_separator = 'tab'");
            // REPLACE_ME_target_text_file is a placeholder the user must overwrite with a real
            // path before running the script.
            sb.AppendLine($"{t}tgt_file                 = 'REPLACE_ME_target_text_file'");
            sb.AppendLine($"{t}tgt_datetime_format      = 'yyyy-MM-dd HH:mm:ss.fff'");
            sb.AppendLine($"select * from {tbl.FullNameDelimitedIfNecessary}");
            sb.AppendLine($";");

            switch (target)
            {
                case ScriptAsTargetTypeEnum.Clipboard: Clipboard.SetText(sb.ToString()); break;
                case ScriptAsTargetTypeEnum.NewFile: clsApp.FileNew(sb.ToString()); break;
            }
        }

        /// <summary>
        /// Writes an "export" command that copies the whole table into a SQLite database file. The
        /// file name and target table are left as REPLACE_ME placeholders, tgt_exists_action is set
        /// to 'fail', and the commit interval is 10000.
        /// </summary>
        private void usrTableScriptAsExportSQLite(ScriptAsTargetTypeEnum target)
        {
            DaldaTra.Database.clsTable tbl = (DaldaTra.Database.clsTable)tvwDatabase.SelectedNode.Tag;
            string t = clsAppSettings.Editor_IndentString;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("export");
            sb.AppendLine($"{t}tgt_type            = 'sqlite'");
            sb.AppendLine($"{t}tgt_file            = 'REPLACE_ME_target_sqlite_database_file'");
            sb.AppendLine($"{t}tgt_table           = 'REPLACE_ME_target_table_name'");
            sb.AppendLine($"{t}tgt_exists_action   = 'fail'");
            sb.AppendLine($"{t}tgt_commit_interval =  10000");
            sb.AppendLine($"select * from {tbl.FullNameDelimitedIfNecessary}");
            sb.AppendLine($";");

            switch (target)
            {
                case ScriptAsTargetTypeEnum.Clipboard: Clipboard.SetText(sb.ToString()); break;
                case ScriptAsTargetTypeEnum.NewFile: clsApp.FileNew(sb.ToString()); break;
            }
        }

        /// <summary>
        /// handles back and forth browsing via database constraints
        /// </summary>
        private void usrTraceSelectedConstraint()
        {
            // Constraint tracing works only for databases organised by schema. For any other
            // database the selection stays where it is.
            if (!_database.IsSchemas) return;

            DaldaTra.Database.clsConstraint cst = (DaldaTra.Database.clsConstraint)tvwDatabase.SelectedNode.Tag;
            // The table is taken from the constraint node's grandparent, so a constraint node must
            // sit exactly two levels below its table node in the tree.
            DaldaTra.Database.clsTable tbl = (DaldaTra.Database.clsTable)tvwDatabase.SelectedNode.Parent.Parent.Tag;

            string schemaTarget = string.Empty;
            string tableTarget = string.Empty;
            // The direction is chosen by comparing full names. If the constraint is being viewed
            // from its constrained table, the jump goes to the referenced table; otherwise it goes
            // back to the constrained table. For a self-referencing constraint both names match,
            // so the same table is reselected.
            if (cst.FullConstrainedTableName == tbl.FullName)
            {   // selected context is constrained table fields of this constraint, pull out referenced table
                schemaTarget = cst.ReferencedSchema;
                tableTarget = cst.ReferencedTable;
            }
            else
            {   // selected context is referenced table fields of this constraint, pull out constrained table
                schemaTarget = cst.ConstrainedSchema;
                tableTarget = cst.ConstrainedTable;
            }

            // search for the node of the relevant table
            TreeNode nde = null;
            // The search covers only the subtree under the first root node. If no table matches,
            // the method returns without any message.
            usrFindTableNode(schemaTarget, tableTarget, tvwDatabase.Nodes[0], ref nde);
            if (nde != null)
            {
                tvwDatabase.SelectedNode = nde;
                nde.EnsureVisible();
            }
        }

        /// <summary>
        /// Externally call find node table
        /// </summary> 
        /// <param name="schemaName">pass this string.empty if oracle</param>
        /// <param name="tableName"></param>
        public void usrFindTable(string schemaName, string tableName, bool isShowMessageBoxOnFail)
        {
            TreeNode nde = null;
            // Returns at once when both names are empty. If only the schema is empty, the search
            // looks for tables whose Schema is the empty string.
            if (schemaName == string.Empty && tableName == string.Empty) return; // better be searching for something!
            // The name match is exact, ordinal string equality. A table hidden by an active filter
            // has no node, which is why the not-found message mentions filters.
            usrFindTableNode(schemaName, tableName, tvwDatabase.Nodes[0], ref nde);
            if (nde == null)
            {
                // The message shows "table" alone when no schema was given, and "schema.table"
                // otherwise.
                if (isShowMessageBoxOnFail)
                    if (schemaName.Length == 0) clsApp.AppMessageBoxInfo($"{tableName} was not found in current database.\n\n( note - active filters can prevent matches )");
                    else clsApp.AppMessageBoxInfo($"{schemaName}.{tableName} was not found in current database.\n\n( note - active filters can prevent matches )");
            }
            else
            {
                tvwDatabase.SelectedNode = nde;
                nde.EnsureVisible();
                // Focus is moved to the tree so the newly selected table node is visible and
                // keyboard navigation continues from it.
                tvwDatabase.Focus();
            }
        }

        /// <summary>
        /// recursively searches for a matching node and returns that node
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="tableName"></param>
        /// <param name="tnd"></param>
        /// <param name="tndTable"></param>
        private void usrFindTableNode(string schemaName, string tableName, TreeNode tnd, ref TreeNode tndTable)
        {
            // The "is clsTable" test already rejects a null Tag. A node matches only when both its
            // Schema and its Name are equal to the requested values.
            if ((tnd.Tag != null) && (tnd.Tag is clsTable) && (((clsTable)tnd.Tag).Schema == schemaName && ((clsTable)tnd.Tag).Name == tableName))
            {
                tndTable = tnd;
                return;
            }
            // This is a depth-first, pre-order walk that stops at the first match. The check after
            // each child depends on tndTable being null on entry, which is why both callers start
            // it from a null variable.
            foreach (TreeNode n in tnd.Nodes)
            {
                usrFindTableNode(schemaName, tableName, n, ref tndTable);
                if (tndTable != null) return;
            }
        }
        /// <summary>
        /// ad-hoc querying contexts
        /// </summary> 
        private void usrColumnSelect(ScriptAsTargetTypeEnum target)
        {
            // A column node's parent must be its table node, because both casts below assume that
            // layout.
            DaldaTra.Database.clsColumn                clm = (DaldaTra.Database.clsColumn)                tvwDatabase.SelectedNode.Tag;
            DaldaTra.Database.clsTable                 tbl = (DaldaTra.Database.clsTable)                 tvwDatabase.SelectedNode.Parent.Tag;
            string                                             t   = clsAppSettings.Editor_IndentString;


            StringBuilder sb = new StringBuilder();

            sb.AppendLine("select");
            sb.AppendLine("{INDENT} {FIELD}");
            sb.AppendLine("from {TABLE};");

            // Tokens in braces are swapped after the template is built. The indent token is
            // replaced last, so it fills both the leading indent and any indent inside lines.
            sb = sb.Replace("{TABLE}", tbl.FullNameDelimitedIfNecessary);
            sb = sb.Replace("{FIELD}", clm.NameDelimitedIfNecessary);
            sb = sb.Replace("{INDENT}", clsAppSettings.Editor_IndentString);

            // This is the only column script that handles the Profile target. Any target not
            // listed, including Execute, runs the query directly.
            if (target == ScriptAsTargetTypeEnum.NewFile)
            {
                clsApp.FileNew(sb.ToString());
            }
            else if (target == ScriptAsTargetTypeEnum.Clipboard)
            {
                Clipboard.SetText(sb.ToString());
            }
            else if (target == ScriptAsTargetTypeEnum.Profile)
            {
                clsApp.ExecuteQueryAsProfile(sb.ToString());
            }
            else // execute
            {
                // The script is split into statements before execution. Results are not logged,
                // and the Snowflake ODBC connection is passed through for databases that use it.
                var stmts = DaldaTra.SQLEditor.clsParser.ParseIntoSqlStatements(sb.ToString());
                clsApp.ExecuteQuery(stmts, _connectionString, isLogResults: false, usrDatabase.SnowflakeOdbcConnection);
            }

        }
        
        /// <summary>
        /// Counts rows for each distinct value of the selected column, listing the most frequent
        /// values first.
        /// </summary>
        private void usrColumnSelectDistinctBasic(ScriptAsTargetTypeEnum target)
        {
            DaldaTra.Database.clsColumn clm = (DaldaTra.Database.clsColumn)tvwDatabase.SelectedNode.Tag;
            DaldaTra.Database.clsTable  tbl = (DaldaTra.Database.clsTable)tvwDatabase.SelectedNode.Parent.Tag;
            string                              t   = clsAppSettings.Editor_IndentString;


            StringBuilder sb = new StringBuilder();
            sb.AppendLine("select");
            sb.AppendLine("{INDENT} {FIELD}");
            sb.AppendLine("{INDENT},count(*) as row_count");
            sb.AppendLine("from {TABLE}");
            sb.AppendLine("group by");
            sb.AppendLine("{INDENT}{FIELD}");
            // "order by 2 desc" sorts on the second select item, row_count. Nulls form a single
            // group of their own.
            sb.AppendLine("order by 2 desc;");

            sb = sb.Replace("{TABLE}", tbl.FullNameDelimitedIfNecessary);
            sb = sb.Replace("{FIELD}", clm.NameDelimitedIfNecessary);
            sb = sb.Replace("{INDENT}", clsAppSettings.Editor_IndentString);

            if (target == ScriptAsTargetTypeEnum.NewFile)
            {
                clsApp.FileNew(sb.ToString());
                return;
            }
            else if (target == ScriptAsTargetTypeEnum.Clipboard)
            {
                Clipboard.SetText(sb.ToString());
                return;
            }
            else
            {
                var stmts = DaldaTra.SQLEditor.clsParser.ParseIntoSqlStatements(sb.ToString());
                // Every target other than NewFile and Clipboard, including Profile, runs through
                // ExecuteDedicatedQuery. The text passed to it is built from the raw, undelimited
                // column name.
                clsApp.ExecuteDedicatedQuery(stmts, _connectionString, isLogResults: false, $"GROUP BY {clm.Name}", usrDatabase.SnowflakeOdbcConnection);
            }
        }

        /// <summary>
        /// Asks the user for a value range and a bin count, then builds a query of six common table
        /// expressions. The query reports null, under-range, per-bin and over-range counts for the
        /// selected column, each with percentages and a bar of asterisks.
        /// </summary>
        private void usrColumnSelectHistogram(ScriptAsTargetTypeEnum target)
        {
            DaldaTra.Database.clsColumn clm = (DaldaTra.Database.clsColumn)tvwDatabase.SelectedNode.Tag;
            DaldaTra.Database.clsTable tbl = (DaldaTra.Database.clsTable)tvwDatabase.SelectedNode.Parent.Tag;

            double userMinValue;
            double userMaxValue;
            int numberOfBins;
            int binNumDigits;
            bool includeMinBin;
            bool includeMaxBin;
            using (frmHistogramDialog frm = new frmHistogramDialog())
            {
                // Cancelling the dialog ends the method before any SQL is built.
                if (frm.ShowDialog(clsApp.AppForm) != DialogResult.OK) return;
                userMinValue = frm.usrMinIncludedValue;
                userMaxValue = frm.usrMaxIncludedValue;
                numberOfBins = frm.usrNumberOfBins;
            }

            // binNumDigits is the width used to zero-pad bin numbers. For example, 4 bins gives
            // width 1 (bin_1 to bin_4), while 10 bins gives width 2 (bin_01 to bin_10), so labels
            // sort in numeric order as text.
            binNumDigits = (numberOfBins.ToString()).Length;
            // A bound left at double.MinValue or double.MaxValue counts as unset. In that case the
            // query uses the column's actual minimum or maximum in place of the user's value.
            includeMinBin = (userMinValue != double.MinValue);
            includeMaxBin = (userMaxValue != double.MaxValue);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("with");
            sb.AppendLine();

            sb.AppendLine("|INDENT|data0 as (");
            sb.AppendLine("|INDENT||INDENT|select");
            sb.AppendLine("|INDENT||INDENT||INDENT| min(|FIELD|) as actual_min_value");
            sb.AppendLine("|INDENT||INDENT||INDENT|,max(|FIELD|) as actual_max_value");
            sb.AppendLine("|INDENT||INDENT|from |TABLE|");
            sb.AppendLine("|INDENT|)");
            sb.AppendLine();

            sb.AppendLine("|INDENT|,data1 as (");
            sb.AppendLine("|INDENT||INDENT|select");
            sb.AppendLine("|INDENT||INDENT||INDENT| count(*) as full_row_count");
            sb.AppendLine("|INDENT||INDENT||INDENT|,count(|FIELD|) as populated_row_count");
            sb.AppendLine("|INDENT||INDENT||INDENT|,actual_min_value");
            sb.AppendLine("|INDENT||INDENT||INDENT|,actual_max_value");

            // bin_row_count counts the rows whose value falls inside the chosen range, bounds
            // included. Its four branches cover each combination of set and unset bounds. Numbers
            // are written with the invariant culture so that a decimal separator is always a dot
            // in the SQL.
            if (includeMinBin && includeMaxBin)
                sb.AppendLine("|INDENT||INDENT||INDENT|,sum(case when |FIELD| between " + userMinValue.ToString(CultureInfo.InvariantCulture) + " and " + userMaxValue.ToString(CultureInfo.InvariantCulture) + " then 1 else 0 end) as bin_row_count");
            else if (includeMinBin && !includeMaxBin)
                sb.AppendLine("|INDENT||INDENT||INDENT|,sum(case when |FIELD| between " + userMinValue.ToString(CultureInfo.InvariantCulture) + " and actual_max_value then 1 else 0 end) as bin_row_count");
            else if (!includeMinBin && includeMaxBin)
                sb.AppendLine("|INDENT||INDENT||INDENT|,sum(case when |FIELD| between actual_min_value and " + userMaxValue.ToString(CultureInfo.InvariantCulture) + " then 1 else 0 end) as bin_row_count");
            else
                sb.AppendLine("|INDENT||INDENT||INDENT|,sum(case when |FIELD| between actual_min_value and actual_max_value then 1 else 0 end) as bin_row_count");

            // bin_min_value and bin_max_value follow the same rule: the user's value when set, the
            // actual extreme when not.
            if (includeMinBin)
                sb.AppendLine("|INDENT||INDENT||INDENT|," + userMinValue.ToString(CultureInfo.InvariantCulture) + " as bin_min_value");
            else
                sb.AppendLine("|INDENT||INDENT||INDENT|,actual_min_value as bin_min_value");

            if (includeMaxBin)
                sb.AppendLine("|INDENT||INDENT||INDENT|," + userMaxValue.ToString(CultureInfo.InvariantCulture) + " as bin_max_value");
            else
                sb.AppendLine("|INDENT||INDENT||INDENT|,actual_max_value as bin_max_value");

            // data0 returns one row, so this cross join adds its min and max to every table row.
            // The group by then collapses the result back to a single row.
            sb.AppendLine("|INDENT||INDENT|from data0, |TABLE|");

            sb.AppendLine("|INDENT||INDENT|group by");
            sb.AppendLine("|INDENT||INDENT||INDENT| actual_min_value");
            sb.AppendLine("|INDENT||INDENT||INDENT|,actual_max_value");
            sb.AppendLine("|INDENT|)");
            sb.AppendLine();

            sb.AppendLine("|INDENT|,data2 as (");
            sb.AppendLine("|INDENT||INDENT|select");
            sb.AppendLine("|INDENT||INDENT||INDENT| full_row_count");
            sb.AppendLine("|INDENT||INDENT||INDENT|,populated_row_count");
            sb.AppendLine("|INDENT||INDENT||INDENT|,full_row_count - populated_row_count as null_row_count");
            sb.AppendLine("|INDENT||INDENT||INDENT|,actual_min_value");
            sb.AppendLine("|INDENT||INDENT||INDENT|,actual_max_value");
            sb.AppendLine("|INDENT||INDENT||INDENT|,bin_row_count");
            sb.AppendLine("|INDENT||INDENT||INDENT|,bin_min_value");
            sb.AppendLine("|INDENT||INDENT||INDENT|,bin_max_value");
            // Multiplying by 1.0 keeps the width from being truncated by integer division. For
            // example, a range of 0 to 100 with 4 bins gives a bin_size of 25.
            sb.AppendLine($"|INDENT||INDENT||INDENT|,(bin_max_value - bin_min_value) / ({numberOfBins} * 1.0) as bin_size");
            sb.AppendLine("|INDENT||INDENT|from data1");
            sb.AppendLine("|INDENT|)");
            sb.AppendLine();

            sb.AppendLine("|INDENT|,data3 as (");
            sb.AppendLine("|INDENT|select");
            sb.AppendLine("|INDENT||INDENT| full_row_count");
            sb.AppendLine("|INDENT||INDENT|,populated_row_count");
            sb.AppendLine("|INDENT||INDENT|,null_row_count");
            sb.AppendLine("|INDENT||INDENT|,actual_min_value");
            sb.AppendLine("|INDENT||INDENT|,actual_max_value");
            sb.AppendLine("|INDENT||INDENT|,bin_min_value");
            sb.AppendLine("|INDENT||INDENT|,bin_max_value");
            sb.AppendLine("|INDENT||INDENT|,bin_size");
            sb.AppendLine("|INDENT||INDENT|,bin_row_count");
            sb.AppendLine();

            // Each bucket is a conditional sum over the table cross-joined with the single data2
            // row. Nulls are counted separately because none of the comparisons match a null.
            sb.AppendLine("|INDENT||INDENT|,sum(case when |FIELD| is null         then 1 else 0 end) as bin_null_count");
            sb.AppendLine("|INDENT||INDENT|,sum(case when |FIELD| < bin_min_value then 1 else 0 end) as bin_under_count");

            // Bin i covers bin_min_value + i*bin_size up to, but not including, the next start.
            // With 0 to 100 and 4 bins, the buckets are [0,25), [25,50), [50,75) and [75,100], so
            // a value of exactly 100 lands in bin 4 and not in the over count.
            for (int i = 0; i < numberOfBins; i++)
                sb.AppendLine($"|INDENT||INDENT|,sum(case when |FIELD| >= bin_min_value + ({i} * bin_size) and |FIELD| {(i + 1 == numberOfBins ? "<= bin_max_value" : $"< bin_min_value + ({i + 1} * bin_size)")} then 1 else 0 end) as bin_{(i + 1).ToString().PadLeft(binNumDigits, '0')}_count"); // the last bin holds its maximum

            sb.AppendLine("|INDENT||INDENT|,sum(case when |FIELD| > bin_max_value then 1 else 0 end) as bin_over_count");
            sb.AppendLine();

            // The grouping keys are the data2 columns, which hold a single value each, so data3
            // also ends up as one row.
            sb.AppendLine("|INDENT|from |TABLE|, data2");
            sb.AppendLine("|INDENT|group by");
            sb.AppendLine("|INDENT||INDENT| full_row_count");
            sb.AppendLine("|INDENT||INDENT|,populated_row_count");
            sb.AppendLine("|INDENT||INDENT|,null_row_count");
            sb.AppendLine("|INDENT||INDENT|,actual_min_value");
            sb.AppendLine("|INDENT||INDENT|,actual_max_value");
            sb.AppendLine("|INDENT||INDENT|,bin_min_value");
            sb.AppendLine("|INDENT||INDENT|,bin_max_value");
            sb.AppendLine("|INDENT||INDENT|,bin_size");
            sb.AppendLine("|INDENT||INDENT|,bin_row_count");
            sb.AppendLine("|INDENT|)");
            sb.AppendLine();

            sb.AppendLine("|INDENT|,data4 as (");
            // data4 turns data3's single wide row into one row per bucket using union. Each row's
            // label is distinct, so no rows are merged. The null and under rows carry no
            // bin_row_count, which later makes their bin_percent null.
            sb.AppendLine("|INDENT||INDENT|select 'bin 00 null' as bin, full_row_count, null as bin_size, null as bin_row_count, null as bin_start, null as bin_end, bin_null_count as bin_count from data3");
            sb.AppendLine("|INDENT||INDENT|union");
            // bin_start and bin_end for the under row are filled only when the actual minimum lies
            // below the bin range; otherwise they stay null.
            sb.AppendLine("|INDENT||INDENT|select 'bin 00 under' as bin, full_row_count, null as bin_size, null as bin_row_count, case when actual_min_value < bin_min_value then actual_min_value else null end as bin_start, case when actual_min_value < bin_min_value then bin_min_value else null end as bin_end, bin_under_count as bin_count from data3");

            for (int i = 0; i < numberOfBins; i++)
            {
                sb.AppendLine("|INDENT||INDENT|union");
                // Each bin row repeats that bin's start and end. Its label uses the same zero
                // padding as the column it reads from data3.
                sb.AppendLine($"|INDENT||INDENT|select 'bin {(i + 1).ToString().PadLeft(binNumDigits, '0')}' as bin, full_row_count, bin_size, bin_row_count, bin_min_value + ({i} * bin_size) as bin_start, bin_min_value + ({i + 1} * bin_size) as bin_end, bin_{(i + 1).ToString().PadLeft(binNumDigits, '0')}_count as bin_count from data3");
            }

            sb.AppendLine("|INDENT||INDENT|union");
            // The over row always starts at bin_max_value. Its end is the actual maximum only when
            // values exceed the range.
            sb.AppendLine("|INDENT||INDENT|select 'bin over' as bin, full_row_count, null as bin_size, null as bin_row_count, bin_max_value as bin_start, case when actual_max_value > bin_max_value then actual_max_value else null end as bin_end, bin_over_count as bin_count from data3");
            sb.AppendLine("|INDENT|)");
            sb.AppendLine();

            sb.AppendLine("|INDENT|,data5 as (");
            sb.AppendLine("|INDENT||INDENT|select");
            sb.AppendLine("|INDENT||INDENT||INDENT| bin");
            sb.AppendLine("|INDENT||INDENT||INDENT|,bin_size");
            sb.AppendLine("|INDENT||INDENT||INDENT|,bin_start");
            sb.AppendLine("|INDENT||INDENT||INDENT|,bin_end");
            sb.AppendLine("|INDENT||INDENT||INDENT|,bin_count");
            // bin_percent is a share of the rows inside the chosen range, for example 30 of 120
            // gives 25.00. A zero denominator yields null instead of a division error.
            sb.AppendLine("|INDENT||INDENT||INDENT|,case when bin_row_count  = 0  then null else cast(round(((1.0 * bin_count) / bin_row_count ) * 100, 2) as decimal(11,2)) end as bin_percent");
            sb.AppendLine("|INDENT||INDENT||INDENT|,full_row_count");
            // full_percent is a share of all rows, including nulls and out-of-range values, so it
            // is never larger than bin_percent for the same bin.
            sb.AppendLine("|INDENT||INDENT||INDENT|,case when full_row_count = 0  then null else cast(round(((1.0 * bin_count) / full_row_count) * 100, 2) as decimal(11,2)) end as full_percent");
            sb.AppendLine("|INDENT||INDENT| from data4");
            sb.AppendLine("|INDENT|)");
            sb.AppendLine("|INDENT|");

            sb.AppendLine("select");

            // The first output column is the table's delimited name as a text literal. It is
            // labelled view_nm or table_nm according to IsView.
            if (tbl.IsView)
                sb.AppendLine("|INDENT| '|TABLE|' as view_nm");
            else
                sb.AppendLine("|INDENT| '|TABLE|' as table_nm");

            sb.AppendLine("|INDENT|,'|FIELD|' as field_nm");
            sb.AppendLine("|INDENT|,bin");
            sb.AppendLine("|INDENT|,bin_size");
            sb.AppendLine("|INDENT|,bin_start");
            sb.AppendLine("|INDENT|,bin_end");
            sb.AppendLine("|INDENT|,bin_count");
            sb.AppendLine("|INDENT|,bin_percent");
            // The bar shows nothing for a null or zero percent and "-" for a share under 1
            // percent. Otherwise it shows a run of asterisks whose length comes from the percent.
            sb.AppendLine("|INDENT|,case when bin_percent is null then ''");
            sb.AppendLine("|INDENT|      when bin_percent = 0 then ''");
            sb.AppendLine("|INDENT|      when bin_percent > 0 and bin_percent < 1 then '-'");

            // The bar function depends on the database: repeat for Netezza and Redshift, replicate
            // for Snowflake and SQL Server. Any other database type throws, so no histogram can be
            // built for it.
            switch (_database.DatabaseType)
            {
                case DatabaseTypeEnum.Netezza:
                case DatabaseTypeEnum.Redshift:     sb.AppendLine("|INDENT|      else repeat('*', bin_percent)"); break;
                case DatabaseTypeEnum.Snowflake:
                case DatabaseTypeEnum.SQLServer:    sb.AppendLine("|INDENT|      else replicate('*', bin_percent)"); break;
                default: throw new Exception("frmDatabase.usrColumnSelectHistogram -- unanticipated database type");
            }

            sb.AppendLine("|INDENT| end as bin_distribution");
            sb.AppendLine("|INDENT|,full_percent");
            sb.AppendLine("|INDENT|,case when full_percent is null then ''");
            sb.AppendLine("|INDENT|      when full_percent = 0 then ''");
            sb.AppendLine("|INDENT|      when full_percent > 0 and full_percent < 1 then '-'");

            switch (_database.DatabaseType)
            {
                case DatabaseTypeEnum.Netezza:
                case DatabaseTypeEnum.Redshift:     sb.AppendLine("|INDENT|      else repeat('*', full_percent)"); break;
                case DatabaseTypeEnum.Snowflake:
                case DatabaseTypeEnum.SQLServer:    sb.AppendLine("|INDENT|      else replicate('*', full_percent)"); break;
                default: throw new Exception("frmDatabase.usrColumnSelectHistogram -- unanticipated database type");
            }

            sb.AppendLine("|INDENT| end as full_distribution");

            sb.AppendLine("from data5");
            // Columns 1 and 2 are constants, so the real ordering comes from the bin label. "bin
            // 00 null" sorts before "bin 00 under", then the zero-padded numbered bins, then "bin
            // over" last, because letters sort after digits.
            sb.AppendLine("order by 1, 2, 3;");

            // This template uses pipe-delimited tokens instead of braces. Field and table are
            // replaced before indentation.
            sb = sb.Replace("|FIELD|", clm.NameDelimitedIfNecessary);
            sb = sb.Replace("|TABLE|", tbl.FullNameDelimitedIfNecessary);
            sb = sb.Replace("|INDENT|", clsAppSettings.Editor_IndentString);

            // Every target other than NewFile and Clipboard, including Profile, runs through
            // ExecuteDedicatedQuery, labelled with the undelimited column name.
            if (target == ScriptAsTargetTypeEnum.NewFile)
                clsApp.FileNew(sb.ToString());
            else if (target == ScriptAsTargetTypeEnum.Clipboard)
            {
                Clipboard.SetText(sb.ToString());
            }
            else
            {
                var stmts = DaldaTra.SQLEditor.clsParser.ParseIntoSqlStatements(sb.ToString());
                clsApp.ExecuteDedicatedQuery(stmts, _connectionString, isLogResults: false, $"HISTOGRAM {clm.Name}", usrDatabase.SnowflakeOdbcConnection);
            }
        }


        /// <summary>
        /// Lists each distinct value of the selected column with its row count, its percentage of
        /// all rows and a text bar, most frequent first.
        /// </summary>
        private void usrColumnSelectDistinctAdvanced(ScriptAsTargetTypeEnum target)
        {
            DaldaTra.Database.clsColumn clm = (DaldaTra.Database.clsColumn)tvwDatabase.SelectedNode.Tag;
            DaldaTra.Database.clsTable tbl = (DaldaTra.Database.clsTable)tvwDatabase.SelectedNode.Parent.Tag;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("with");
            sb.AppendLine();
            sb.AppendLine("{INDENT}data1 as (");
            // The 1.0 factor makes full_row_count non-integer, so the later division keeps its
            // fraction. For example, 25 of 200 rows gives 12.5 rather than 0.
            sb.AppendLine("{INDENT}{INDENT}select 1.0 * count(*) as full_row_count");
            sb.AppendLine("{INDENT}{INDENT}from {TABLE}");
            sb.AppendLine("{INDENT})");
            sb.AppendLine();
            sb.AppendLine("{INDENT},data2 as (");
            sb.AppendLine("{INDENT}{INDENT}select");
            sb.AppendLine("{INDENT}{INDENT}{INDENT} {FIELD}");
            sb.AppendLine("{INDENT}{INDENT}{INDENT},count(*) as row_count");
            sb.AppendLine("{INDENT}{INDENT}from {TABLE}");
            sb.AppendLine("{INDENT}{INDENT}group by");
            sb.AppendLine("{INDENT}{INDENT}{INDENT}{FIELD}");
            sb.AppendLine("{INDENT})");
            sb.AppendLine();
            sb.AppendLine("{INDENT},data3 as (");
            sb.AppendLine("{INDENT}{INDENT}select");
            sb.AppendLine("{INDENT}{INDENT}{INDENT} data2.{FIELD}");
            sb.AppendLine("{INDENT}{INDENT}{INDENT},data2.row_count");
            // data1 has one row, so this cross join attaches the total row count to every distinct
            // value.
            sb.AppendLine("{INDENT}{INDENT}{INDENT},(data2.row_count / data1.full_row_count) * 100 as pct");
            sb.AppendLine("{INDENT}{INDENT}from data1, data2");
            sb.AppendLine("{INDENT})");
            sb.AppendLine();
            sb.AppendLine("select");
            sb.AppendLine("{INDENT} {FIELD}");
            sb.AppendLine("{INDENT},row_count");
            sb.AppendLine("{INDENT},cast(round((pct), 3) as decimal(11,3)) as _pct_");

            // No default case exists here. For database types other than the four listed, the
            // query is produced without a _graph_ column instead of throwing.
            switch (_database.DatabaseType)
            {
                case DatabaseTypeEnum.Netezza:
                case DatabaseTypeEnum.Redshift: sb.AppendLine("{INDENT},case when pct < 1 then '-' else repeat('*', pct) end as _graph_");                break;
                case DatabaseTypeEnum.Snowflake:
                case DatabaseTypeEnum.SQLServer: sb.AppendLine("{INDENT},case when pct < 1 then '-' else replicate('*', pct) end as _graph_"); break;
            }

            sb.AppendLine("from data3");
            sb.AppendLine();
            // The result is sorted by row_count, highest first.
            sb.AppendLine("order by 2 desc;");

            sb = sb.Replace("{TABLE}", tbl.FullNameDelimitedIfNecessary);
            sb = sb.Replace("{FIELD}", clm.NameDelimitedIfNecessary);
            sb = sb.Replace("{INDENT}", clsAppSettings.Editor_IndentString);

            if (target == ScriptAsTargetTypeEnum.NewFile)
            {
                clsApp.FileNew(sb.ToString());
                return;
            }
            else if (target == ScriptAsTargetTypeEnum.Clipboard)
            {
                Clipboard.SetText(sb.ToString());
                return;
            }
            else
            {
                var stmts = DaldaTra.SQLEditor.clsParser.ParseIntoSqlStatements(sb.ToString());
                clsApp.ExecuteDedicatedQuery(stmts, _connectionString, isLogResults: false, $"GROUP BY {clm.Name}", usrDatabase.SnowflakeOdbcConnection);
            }
        }

        /// <summary>
        /// Reduces each value of the column to a shape by mapping letters and digits to fixed
        /// characters, then counts how often each shape occurs. The REGEXP_REPLACE calls with the
        /// 'g' flag and the ::varchar cast are written in PostgreSQL-style syntax.
        /// </summary>
        private void usrColumnSelectPattern(ScriptAsTargetTypeEnum target, bool isMixedCase)
        {
            DaldaTra.Database.clsColumn clm = (DaldaTra.Database.clsColumn)tvwDatabase.SelectedNode.Tag;
            DaldaTra.Database.clsTable tbl = (DaldaTra.Database.clsTable)tvwDatabase.SelectedNode.Parent.Tag;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("select");
            // With isMixedCase set, upper and lower case stay distinct, so 'Ab-12' becomes
            // 'Aa-99'. Without it, every letter becomes 'A', giving 'AA-99'. Characters that are
            // neither letters nor digits pass through unchanged.
            if (isMixedCase)
            {
                sb.AppendLine("{INDENT} REGEXP_REPLACE (REGEXP_REPLACE( REGEXP_REPLACE(");
                sb.AppendLine("{INDENT}{INDENT}{FIELD}::varchar");
                sb.AppendLine("{INDENT}{INDENT}, '[A-Z]', 'A', 'g'), '[a-z]', 'a', 'g'), '[0-9]', '9', 'g')");
            }
            else
            {
                sb.AppendLine("{INDENT} REGEXP_REPLACE( REGEXP_REPLACE(");
                sb.AppendLine("{INDENT}{INDENT}{FIELD}::varchar");
                sb.AppendLine("{INDENT}{INDENT}, '[A-Za-z]', 'A', 'g'), '[0-9]', '9', 'g')");
            }
            // The shape column takes the column's own delimited name as its alias.
            sb.AppendLine("{INDENT}as {FIELD}");
            sb.AppendLine("{INDENT},count(*) as pattern_count");
            sb.AppendLine("from {TABLE}");
            // Grouping and ordering use positions: rows are grouped by the shape and ordered by
            // pattern_count, most common first.
            sb.AppendLine("group by 1");
            sb.AppendLine("order by 2 desc;");

            sb = sb.Replace("{TABLE}", tbl.FullNameDelimitedIfNecessary);
            sb = sb.Replace("{FIELD}", clm.NameDelimitedIfNecessary);
            sb = sb.Replace("{INDENT}", clsAppSettings.Editor_IndentString);

            if (target == ScriptAsTargetTypeEnum.NewFile)
            {
                clsApp.FileNew(sb.ToString());
                return;
            }
            else if (target == ScriptAsTargetTypeEnum.Clipboard)
            {
                Clipboard.SetText(sb.ToString());
                return;
            }
            else
            {
                var stmts = DaldaTra.SQLEditor.clsParser.ParseIntoSqlStatements(sb.ToString());
                // Every target other than NewFile and Clipboard runs the query, labelled "PATTERN"
                // with the undelimited column name.
                clsApp.ExecuteDedicatedQuery(stmts, _connectionString, isLogResults: false, $"PATTERN {clm.Name}", usrDatabase.SnowflakeOdbcConnection);
            }
        }
    }
}
