/*
 * Builds and dispatches SQL for the database explorer tree's selected node: column profiling,
 * index creation, scripting of function and stored procedure declarations, and copying object
 * names to the clipboard. Most actions cast the selected node's Tag, and for columns the parent
 * node's Tag as the owning table, so each assumes the selection is of the matching kind.
 * usrProfileColumnQuery builds a dialect-specific aggregate select with {INDENT}, {FIELD} and
 * {LENGTH} placeholders and substitutes them at the end. usrColumnScriptAsProfile wraps that query
 * with a banner and sends it to a new file, the clipboard or execution. The Snowflake context
 * handlers show a dialog and call usrLoad when it returns OK.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DaldaTra.Common;
using DaldaTra.Database;
using DaldaTra.SQLEditor;

namespace dbView.Components.Database
{
    public partial class frmDatabase : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region Custom Member Functions

        /// <summary>
        /// Requires the selected node to carry a clsColumn and its parent node a clsTable; a
        /// different Tag type makes the casts throw. Passes isIncludeAllColumns false and a null
        /// fieldNumber, so only the metrics for the column's own category are emitted and no "#"
        /// column appears.
        /// </summary>
        private void usrColumnScriptAsProfile(bool isProfileNullsDistinctOnly, ScriptAsTargetTypeEnum target)
        {
            clsColumn column = (clsColumn)this.tvwDatabase.SelectedNode.Tag;
            clsTable table = (clsTable)this.tvwDatabase.SelectedNode.Parent.Tag;

            StringBuilder profileQueryText = new StringBuilder();
            profileQueryText.AppendLine(new string('-', 80));
            profileQueryText.AppendLine("-- profile: " + table.NameDelimitedIfNecessary + "." + column.NameDelimitedIfNecessary);
            profileQueryText.AppendLine(new string('-', 80));
            // The returned query has no terminator, so the semicolon is appended here after it.
            profileQueryText.Append(usrProfileColumnQuery(table, column, false, null, isProfileNullsDistinctOnly));
            profileQueryText.AppendLine(";");

            if (target == ScriptAsTargetTypeEnum.NewFile)
            {
                clsApp.FileNew(profileQueryText.ToString());
            }
            else if (target == ScriptAsTargetTypeEnum.Clipboard)
            {
                Clipboard.SetText(profileQueryText.ToString());
            }
            else
            {
                // Any target other than NewFile or Clipboard executes the script: it is first
                // split into statements by clsParser, and the result is titled "PROFILE " plus the
                // raw column name.
                clsApp.ExecuteDedicatedQuery(clsParser.ParseIntoSqlStatements(profileQueryText.ToString()), _connectionString, false, "PROFILE " + column.Name, usrDatabase.SnowflakeOdbcConnection);
            }
        }

        /// <summary>
        /// Returns one aggregate select over the whole table, one result row per call. With
        /// isIncludeAllColumns true, each category branch that does not apply emits null columns
        /// under the same aliases, and the datetime branch uses the coarse buckets that match its
        /// null list, so for a given database type every column yields the same alias list.
        /// isProfileNullsDistinctOnly stops after the distinct percentages. fieldNumber, when not
        /// null, becomes an extra column aliased as a delimited "#".
        /// </summary>
        public StringBuilder usrProfileColumnQuery(clsTable table, clsColumn column, bool isIncludeAllColumns, string fieldNumber, bool isProfileNullsDistinctOnly)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("select");
            sb.AppendLine();

            // The header columns depend on the dialect: SQL Server adds the server name and
            // Synapse does not, while Snowflake uses the aliases run_ts and db_nm instead of
            // profile_ts and database_nm. An unsupported type throws here, before any metric is
            // built.
            if ((usrDatabase.DatabaseType == DatabaseTypeEnum.SQLServer) || (usrDatabase.DatabaseType == DatabaseTypeEnum.AzureSynapseDataWarehouse))
            {
                sb.AppendLine("{INDENT} getdate() as profile_ts");

                if (usrDatabase.DatabaseType == DatabaseTypeEnum.SQLServer)
                {
                    sb.AppendLine("{INDENT},@@servername as server_nm");
                }

                sb.AppendLine("{INDENT},db_name() as database_nm");
            }
            else if (usrDatabase.DatabaseType == DatabaseTypeEnum.SQLite)
            {
                sb.AppendLine("{INDENT} datetime(CURRENT_TIMESTAMP, 'localtime') as profile_ts");
                // SQLite has no database name function here, so the file name is embedded as a
                // literal with single quotes doubled, and a null name gives ''.
                sb.AppendLine("{INDENT},'" + (usrDatabase.FileName ?? string.Empty).Replace("'", "''") + "' as database_nm");
            }
            else if ((usrDatabase.DatabaseType == DatabaseTypeEnum.Snowflake) || (usrDatabase.DatabaseType == DatabaseTypeEnum.SnowflakeUsingOdbc))
            {
                sb.AppendLine("{INDENT} CURRENT_TIMESTAMP() as run_ts");
                sb.AppendLine("{INDENT},CURRENT_DATABASE()  as db_nm");
            }
            else
            {
                throw (new Exception("frmDatabase.usrProfileColumnQuery: Unanticipated Database Type"));
            }

            // Single quotes are doubled so the name stays one SQL literal; for example O'Hare
            // becomes 'O''Hare'.
            sb.AppendLine("{INDENT},'" + (table.FullName ?? string.Empty).Replace("'", "''") + "' as table_nm");

            if (fieldNumber != null)
            {
                // fieldNumber is inserted verbatim as an SQL expression, with no quoting or
                // escaping.
                sb.AppendLine("{INDENT}," + fieldNumber + " as " + usrDatabase.IdentifierDelimiterOpen + "#" + usrDatabase.IdentifierDelimiterClose);
            }

            sb.AppendLine("{INDENT},'" + (column.NameDelimitedIfNecessary ?? string.Empty).Replace("'", "''") + "' as field_nm");
            // DataType is embedded without quote doubling, unlike the name literals around it.
            sb.AppendLine("{INDENT},'" + column.DataType + "' as datatype");
            sb.AppendLine("{INDENT},'" + (column.IsNullable ? "null" : "not null") + "' as nulls");
            sb.AppendLine();

            // count(*) counts every row, nulls included, and is the denominator for the all-rows
            // percentages below.
            sb.AppendLine("{INDENT},count(*) as row_cnt");

            // null cnt, not_null_cnt, distinct_not_null_cnt
            sb.AppendLine();
            // count({FIELD}) skips nulls, so null_cnt plus not_null_cnt always equals row_cnt, and
            // the distinct count also excludes null.
            sb.AppendLine("{INDENT},sum(case when {FIELD} is null then 1 else 0 end) as null_cnt");
            sb.AppendLine("{INDENT},count({FIELD}) as not_null_cnt");
            sb.AppendLine("{INDENT},count(distinct {FIELD}) as distinct_not_null_cnt");

            // null_pct, not_null_pct
            sb.AppendLine();
            // Multiplying by 1.0 forces non-integer division, and the case returns null for an
            // empty table instead of dividing by zero. For example, 3 nulls in 8 rows gives 3 /
            // 8.0 * 100 = 37.5, shown as 37.5000 in decimal(11,4).
            sb.AppendLine("{INDENT},case when count(*) = 0 then null else cast( round( (sum( (case when {FIELD} is null then 1 else 0 end)) / (1.0 * count(*) ) * 100), 4) as decimal(11,4)) end as null_pct");
            sb.AppendLine("{INDENT},case when count(*) = 0 then null else cast( round( ( count({FIELD}) ) / ( 1.0 * count(*) ) * 100, 4) as decimal(11,4)) end as not_null_pct");

            // distinct_pct_all, distinct_pct_not_null
            sb.AppendLine();
            // Here the zero guard sits inside the denominator: a zero count becomes null, which
            // makes the whole expression null rather than an error. For example, 5 distinct values
            // in 20 rows gives 25.0000.
            sb.AppendLine("{INDENT},cast(round( ( count(distinct {FIELD}) / (1.0 * case when count(*)       = 0 then null else count(*)       end) ) * 100, 4) as decimal(11,4)) as distinct_pct_all");
            // Same calculation, but over non-null values only: 5 distinct among 10 non-null rows
            // gives 50.0000 even if the table has 20 rows.
            sb.AppendLine("{INDENT},cast(round( ( count(distinct {FIELD}) / (1.0 * case when count({FIELD}) = 0 then null else count({FIELD}) end) ) * 100, 4) as decimal(11,4)) as distinct_pct_not_null");
            sb.AppendLine();

            if (!isProfileNullsDistinctOnly)
            {
                // string
                if (column.Category == ColumnCategoryEnum.String)
                {
                    // A null value has a null length, so it lands in none of these string counts;
                    // only a non-null empty string counts as empty.
                    sb.AppendLine("{INDENT},sum(case when {LENGTH}({FIELD}) = 0 then 1 else 0 end) as str_empty_cnt");
                    // Blank means non-empty but zero length after trimming both sides; for
                    // example, three spaces count here and not as empty.
                    sb.AppendLine("{INDENT},sum(case when {LENGTH}({FIELD}) > 0 and {LENGTH}(rtrim(ltrim({FIELD}))) = 0 then 1 else 0 end) as str_blank_cnt");
                    // Only values with content after trimming are checked, so blank values are not
                    // counted twice; for example, '  ab' has length 4 and ltrim gives length 2, so
                    // it counts as leading whitespace.
                    sb.AppendLine("{INDENT},sum(case when {LENGTH}(rtrim(ltrim({FIELD}))) > 0 and {LENGTH}({FIELD}) != {LENGTH}(ltrim({FIELD})) then 1 else 0 end) as str_lead_ws_cnt");
                    sb.AppendLine("{INDENT},sum(case when {LENGTH}(rtrim(ltrim({FIELD}))) > 0 and {LENGTH}({FIELD}) != {LENGTH}(rtrim({FIELD})) then 1 else 0 end) as str_trail_ws_cnt");

                    // The regex-based string checks are emitted only for the two Snowflake types;
                    // this test reads _database, while the header and length substitution read
                    // usrDatabase.
                    if (_database.DatabaseType == DatabaseTypeEnum.Snowflake || _database.DatabaseType == DatabaseTypeEnum.SnowflakeUsingOdbc)
                    {
                        sb.AppendLine();
                        // These lines go into the generated SQL as comments, documenting the
                        // numeric pattern for whoever reads the script.
                        sb.AppendLine("-- numbers of form <sign><digits> or <sign><digits>.<optional digits> or <sign>.<digits>");
                        sb.AppendLine("--                 --------------    --------------------------------    ---------------");
                        sb.AppendLine("-- e.g             -99999            -99999. or -99999.99                -.99999");
                        sb.AppendLine("--                 --------------    --------------------------------    ---------------");
                        // The C# literal puts two backslashes into the SQL text, and the SQL
                        // string literal reduces them to one, so the regex sees an escaped dot.
                        // After trim, '-12.5', '7.' and '.5' match, while '.', '1e5' and '' do
                        // not.
                        sb.AppendLine("{INDENT},sum(case when REGEXP_LIKE(trim({FIELD}), '^[+-]?([0-9]+|[0-9]+\\\\.[0-9]*|\\\\.[0-9]+)$') then 1 else 0 end) as str_is_numeric");
                        // The percentage is over non-null values, and it is null when there are
                        // none.
                        sb.AppendLine("{INDENT},case when count({FIELD}) = 0 then null else cast( round( sum( case when REGEXP_LIKE(trim({FIELD}), '^[+-]?([0-9]+|[0-9]+\\\\.[0-9]*|\\\\.[0-9]+)$') then 1 else 0 end) / (1.0 * count({FIELD})) * 100, 4) as decimal(11,4)) end as str_pct_numeric");
                        // These REGEXP_COUNT checks count rows that contain at least one matching
                        // character, not the number of characters. Here the match is any character
                        // outside code points 0 to 127.
                        sb.AppendLine("{INDENT},sum(case when REGEXP_COUNT({FIELD}, '[^\\u0000-\\u007f]'      ) > 0 then 1 else 0 end) as str_non_ascii_char_cnt");
                        // Matches control characters 0 to 31 and 127; tab, CR and LF fall in this
                        // range and are also counted separately below.
                        sb.AppendLine("{INDENT},sum(case when REGEXP_COUNT({FIELD}, '[\\u0000-\\u001F\\u007f]') > 0 then 1 else 0 end) as str_ascii_control_char_cnt");
                        sb.AppendLine("{INDENT},sum(case when REGEXP_COUNT({FIELD}, '\\ufffd'                 ) > 0 then 1 else 0 end) as str_unicode_replacement_char_cnt");
                        sb.AppendLine("{INDENT},sum(case when REGEXP_COUNT({FIELD}, '\\t') > 0 then 1 else 0 end) as str_tab_char_cnt");
                        sb.AppendLine("{INDENT},sum(case when REGEXP_COUNT({FIELD}, '\\r') > 0 then 1 else 0 end) as str_cr_char_cnt");
                        sb.AppendLine("{INDENT},sum(case when REGEXP_COUNT({FIELD}, '\\n') > 0 then 1 else 0 end) as str_lf_char_cnt");
                    }

                    // Comparing str_max_len with str_trim_max_len shows whether the longest values
                    // are padded.
                    sb.AppendLine("{INDENT},max({LENGTH}({FIELD})) as str_max_len");
                    sb.AppendLine("{INDENT},max({LENGTH}(rtrim(ltrim({FIELD})))) as str_trim_max_len");
                }
                else if (isIncludeAllColumns)
                {
                    // Null placeholders keep the string aliases present for non-string columns, so
                    // every column produces the same output shape.
                    sb.AppendLine("{INDENT},null as str_empty_cnt");
                    sb.AppendLine("{INDENT},null as str_blank_cnt");
                    sb.AppendLine("{INDENT},null as str_lead_ws_cnt");
                    sb.AppendLine("{INDENT},null as str_trail_ws_cnt");

                    if (_database.DatabaseType == DatabaseTypeEnum.Snowflake || _database.DatabaseType == DatabaseTypeEnum.SnowflakeUsingOdbc)
                    {
                        sb.AppendLine("{INDENT},null as str_is_numeric");
                        sb.AppendLine("{INDENT},null as str_pct_numeric");
                        sb.AppendLine("{INDENT},null as str_non_ascii_char_cnt");
                        sb.AppendLine("{INDENT},null as str_ascii_control_char_cnt");
                        sb.AppendLine("{INDENT},null as str_unicode_replacement_char_cnt");
                        sb.AppendLine("{INDENT},null as str_tab_char_cnt");
                        sb.AppendLine("{INDENT},null as str_cr_char_cnt");
                        sb.AppendLine("{INDENT},null as str_lf_char_cnt");
                    }

                    sb.AppendLine("{INDENT},null as str_max_len");
                    sb.AppendLine("{INDENT},null as str_trim_max_len");
                }

                // datetime
                sb.AppendLine();
                // The datetime buckets compare against string literals and rely on the database
                // converting them implicitly; between includes both ends.
                if (column.Category == ColumnCategoryEnum.DateTime)
                {
                    sb.AppendLine("{INDENT},min({FIELD}) as dt_min_val");
                    sb.AppendLine("{INDENT},max({FIELD}) as dt_max_val");

                    // The coarse century buckets are used when all columns are included, because
                    // they must match the null placeholder list emitted for non-datetime columns.
                    if (isIncludeAllColumns)
                    {
                        sb.AppendLine("{INDENT},sum(case when {FIELD}       < '1900-01-01'                  then 1 else 0 end) as dt_lt_1900");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1900-01-01' and '1999-12-31' then 1 else 0 end) as dt_1900_1999");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '2000-01-01' and '2099-12-31' then 1 else 0 end) as dt_2000_2099");
                        // 9999-12-31 is excluded here and gets its own count in dt_99991231.
                        sb.AppendLine("{INDENT},sum(case when {FIELD}      >= '2100-01-01' and {FIELD} <> '9999-12-31' then 1 else 0 end) as dt_gte_2100");
                        sb.AppendLine("{INDENT},sum(case when {FIELD}       = '9999-12-31'                  then 1 else 0 end) as dt_99991231");
                    }
                    else
                    {
                        // The detailed layout is before 1800, two half-century buckets, decades
                        // from 1900 to 2049, one bucket for 2050 to 2099, then 2100 and later, and
                        // finally 9999-12-31 on its own.
                        sb.AppendLine("{INDENT},sum(case when {FIELD}       < '1800-01-01'                  then 1 else 0 end) as dt_lt_1800");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1800-01-01' and '1849-12-31' then 1 else 0 end) as dt_1800_1849");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1850-01-01' and '1899-12-31' then 1 else 0 end) as dt_1850_1899");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1900-01-01' and '1909-12-31' then 1 else 0 end) as dt_1900_1909");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1910-01-01' and '1919-12-31' then 1 else 0 end) as dt_1910_1919");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1920-01-01' and '1929-12-31' then 1 else 0 end) as dt_1920_1929");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1930-01-01' and '1939-12-31' then 1 else 0 end) as dt_1930_1939");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1940-01-01' and '1949-12-31' then 1 else 0 end) as dt_1940_1949");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1950-01-01' and '1959-12-31' then 1 else 0 end) as dt_1950_1959");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1960-01-01' and '1969-12-31' then 1 else 0 end) as dt_1960_1969");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1970-01-01' and '1979-12-31' then 1 else 0 end) as dt_1970_1979");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1980-01-01' and '1989-12-31' then 1 else 0 end) as dt_1980_1989");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '1990-01-01' and '1999-12-31' then 1 else 0 end) as dt_1990_1999");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '2000-01-01' and '2009-12-31' then 1 else 0 end) as dt_2000_2009");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '2010-01-01' and '2019-12-31' then 1 else 0 end) as dt_2010_2019");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '2020-01-01' and '2029-12-31' then 1 else 0 end) as dt_2020_2029");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '2030-01-01' and '2039-12-31' then 1 else 0 end) as dt_2030_2039");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '2040-01-01' and '2049-12-31' then 1 else 0 end) as dt_2040_2049");
                        sb.AppendLine("{INDENT},sum(case when {FIELD} between '2050-01-01' and '2099-12-31' then 1 else 0 end) as dt_2050_2099");
                        sb.AppendLine("{INDENT},sum(case when {FIELD}      >= '2100-01-01' and {FIELD} <> '9999-12-31' then 1 else 0 end) as dt_gte_2100");
                        sb.AppendLine("{INDENT},sum(case when {FIELD}       = '9999-12-31'                  then 1 else 0 end) as dt_99991231");
                    }
                }
                else if (isIncludeAllColumns)
                {
                    sb.AppendLine("{INDENT},null as dt_min_val");
                    sb.AppendLine("{INDENT},null as dt_max_val");

                    sb.AppendLine("{INDENT},null as dt_lt_1900");
                    sb.AppendLine("{INDENT},null as dt_1900_1999");
                    sb.AppendLine("{INDENT},null as dt_2000_2099");
                    sb.AppendLine("{INDENT},null as dt_gte_2100");
                    sb.AppendLine("{INDENT},null as dt_99991231");
                }

                // numeric
                sb.AppendLine();
                // Integer and float columns share this branch; min and max are cast to varchar(50)
                // so both produce the same result type.
                if ((column.Category == ColumnCategoryEnum.NumericInteger) || (column.Category == ColumnCategoryEnum.NumericFloat))
                {
                    sb.AppendLine("{INDENT},cast(min({FIELD})    as varchar(50)) as nr_min_val");
                    sb.AppendLine("{INDENT},cast(max({FIELD})    as varchar(50)) as nr_max_val");

                    sb.AppendLine();
                    // Nulls fall into none of these three counts, so their sum equals
                    // not_null_cnt.
                    sb.AppendLine("{INDENT},sum(case when {FIELD} < 0 then 1 else 0 end) as nr_neg_val_cnt");
                    sb.AppendLine("{INDENT},sum(case when {FIELD} = 0 then 1 else 0 end) as nr_zero_val_cnt");
                    sb.AppendLine("{INDENT},sum(case when {FIELD} > 0 then 1 else 0 end) as nr_pos_val_cnt");
                }
                else if (isIncludeAllColumns)
                {
                    sb.AppendLine("{INDENT},null as nr_min_val");
                    sb.AppendLine("{INDENT},null as nr_max_val");

                    sb.AppendLine();
                    sb.AppendLine("{INDENT},null as nr_neg_val_cnt");
                    sb.AppendLine("{INDENT},null as nr_zero_val_cnt");
                    sb.AppendLine("{INDENT},null as nr_pos_val_cnt");
                }
            }

            sb.AppendLine();
            // FROM uses the delimited full name, while the table_nm literal above holds the
            // undelimited FullName.
            sb.AppendLine("from " + table.FullNameDelimitedIfNecessary);

            // {FIELD} must be replaced before {LENGTH}, because the SQL Server branch below
            // searches for the text {LENGTH}( followed by the already-substituted column name.
            sb = sb.Replace("{FIELD}", column.NameDelimitedIfNecessary);
            sb = sb.Replace("{INDENT}", clsAppSettings.Editor_IndentString);

            switch (usrDatabase.DatabaseType)
            {
                case DatabaseTypeEnum.Snowflake:
                case DatabaseTypeEnum.SnowflakeUsingOdbc:
                case DatabaseTypeEnum.SQLite:
                    sb = sb.Replace("{LENGTH}", "length"); //Snowflake should only ever have a string type that doesn't do trailing spaces so "length" should work
                    break;
                case DatabaseTypeEnum.SQLServer:
                case DatabaseTypeEnum.AzureSynapseDataWarehouse:
                    // Example: 'ab  ' + '.' gives 'ab  .', whose len is 5, and 5 - 1 = 4, which
                    // counts both trailing spaces.
                    sb = sb.Replace("{LENGTH}(" + column.NameDelimitedIfNecessary + ")", "(len(" + column.NameDelimitedIfNecessary + " + '.') - 1)"); // len() in SQL Server ignores trailing spaces: they are counted before a '.'
                    sb = sb.Replace("{LENGTH}(ltrim(" + column.NameDelimitedIfNecessary + "))", "(len(ltrim(" + column.NameDelimitedIfNecessary + ") + '.') - 1)");
                    // Remaining forms such as {LENGTH}(rtrim(...)) become plain len, which is
                    // unaffected because rtrim has already removed the trailing spaces len would
                    // ignore.
                    sb = sb.Replace("{LENGTH}", "len");
                    break;
                default:
                    // This covers the same five database types as the header branch, so that
                    // branch has already thrown for any other type.
                    throw (new Exception("frmDatabase.usrProfileColumnQuery: Unanticipated Database Type"));
            }

            return sb;
        }

        /// <summary>
        /// The index name is "ix_", the table's short name, and a 14-digit local timestamp accurate
        /// to the second, so two indexes created on the same table within one second get the same
        /// name. The name is bracket-quoted with ] doubled, and the statement is executed
        /// immediately.
        /// </summary>
        private void usrColumnCreateIndex(bool isUnique)
        {
            clsColumn column = (clsColumn)this.tvwDatabase.SelectedNode.Tag;
            clsTable table = (clsTable)this.tvwDatabase.SelectedNode.Parent.Tag;

            string indexName = "ix_" + table.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");

            string profileQueryText = "create" + (isUnique ? " unique" : "") + " index [" + indexName.Replace("]", "]]") + "] on " + table.FullNameDelimitedIfNecessary + " (" + column.NameDelimitedIfNecessary + ");";

            clsApp.ExecuteDedicatedQuery(clsParser.ParseIntoSqlStatements(profileQueryText), _connectionString, false, "create index", null);
        }

        /// <summary>
        /// Shows the function's declaration in the results pane under its full name; an empty
        /// declaration makes this return without doing anything.
        /// </summary>
        private void usrFunctionScriptAsCreate()
        {
            clsFunction function = (clsFunction)this.tvwDatabase.SelectedNode.Tag;
            string declaration = function.Declaration;

            if (declaration == string.Empty)
            {
                return;
            }

            clsApp.ResultsShowText(function.FullName, declaration);
        }

        /// <summary>
        /// Only the Clipboard and NewFile targets are handled; for any other target, or an empty
        /// declaration, this returns without doing anything.
        /// </summary>
        private void usrFunctionScriptAsCreate(ScriptAsTargetTypeEnum target)
        {
            clsFunction function = (clsFunction)this.tvwDatabase.SelectedNode.Tag;
            string declaration = function.Declaration;

            if (declaration == string.Empty)
            {
                return;
            }

            if (target == ScriptAsTargetTypeEnum.Clipboard)
            {
                Clipboard.SetText(declaration);
            }
            else if (target == ScriptAsTargetTypeEnum.NewFile)
            {
                clsApp.FileNew(declaration);
            }
        }

        /// <summary>
        /// Same flow as the function overload, applied to a stored procedure's declaration.
        /// </summary>
        private void usrStoredProcedureScriptAsCreate(ScriptAsTargetTypeEnum target)
        {
            clsStoredProcedure storedProcedure = (clsStoredProcedure)this.tvwDatabase.SelectedNode.Tag;
            string declaration = storedProcedure.Declaration;

            if (declaration == string.Empty)
            {
                return;
            }

            if (target == ScriptAsTargetTypeEnum.Clipboard)
            {
                Clipboard.SetText(declaration);
            }
            else if (target == ScriptAsTargetTypeEnum.NewFile)
            {
                clsApp.FileNew(declaration);
            }
        }

        /// <summary>
        /// Holding Shift, or enabling the setting, copies schema-qualified names for tables, stored
        /// procedures and functions. Schemas and columns always copy their own delimited name, and
        /// any other node copies its trimmed display text.
        /// </summary>
        private void usrCopyToClipboard(bool isShiftDown)
        {
            if (this.tvwDatabase.SelectedNode == null)
            {
                return;
            }

            bool isFullObjectName = (isShiftDown || clsAppSettings.dbView_DatabaseExplorerCopyFullObjectName);

            TreeNode selectedNode = this.tvwDatabase.SelectedNode;

            if (selectedNode.Tag is clsDatabase)
            {
                // A database with a file name copies that path. Otherwise the node text is cut at
                // its first '(' and trimmed, so "abc (x)" copies "abc".
                if (_database.FileName.Length > 0)
                {
                    Clipboard.SetText(_database.FileName);
                }
                else
                {
                    int indexOfParenthesis = selectedNode.Text.IndexOf('(');
                    if (indexOfParenthesis < 0)
                    {
                        Clipboard.SetText(selectedNode.Text);
                    }
                    else
                    {
                        Clipboard.SetText(selectedNode.Text.Substring(0, indexOfParenthesis).Trim());
                    }
                }
            }
            else if (selectedNode.Tag is clsSchema)
            {
                Clipboard.SetText(((clsSchema)selectedNode.Tag).NameDelimitedIfNecessary);
            }
            else if (selectedNode.Tag is clsTable)
            {
                if (isFullObjectName)
                {
                    Clipboard.SetText(((clsTable)selectedNode.Tag).FullNameDelimitedIfNecessary);
                }
                else
                {
                    Clipboard.SetText(((clsTable)selectedNode.Tag).NameDelimitedIfNecessary);
                }
            }
            else if (selectedNode.Tag is clsStoredProcedure)
            {
                if (isFullObjectName)
                {
                    Clipboard.SetText(((clsStoredProcedure)selectedNode.Tag).FullNameDelimitedIfNecessary);
                }
                else
                {
                    Clipboard.SetText(((clsStoredProcedure)selectedNode.Tag).NameDelimitedIfNecessary);
                }
            }
            else if (selectedNode.Tag is clsFunction)
            {
                if (isFullObjectName)
                {
                    Clipboard.SetText(((clsFunction)selectedNode.Tag).FullNameDelimitedIfNecessary);
                }
                else
                {
                    Clipboard.SetText(((clsFunction)selectedNode.Tag).NameDelimitedIfNecessary);
                }
            }
            else if (selectedNode.Tag is clsColumn)
            {
                Clipboard.SetText(((clsColumn)selectedNode.Tag).NameDelimitedIfNecessary);
            }
            else
            {
                Clipboard.SetText(this.tvwDatabase.SelectedNode.Text.Trim());
            }
        }

        /// <summary>
        /// Opens the Snowflake context dialog on the ODBC connection, owned by the main form, and
        /// calls usrLoad(true, false) only when the user confirms with OK; the using block disposes
        /// the dialog either way.
        /// </summary>
        private void tsmiDatabaseChangeSnowflakeContext_Click(object sender, EventArgs e)
        {
            using (frmContextSnowflake form = new frmContextSnowflake(_database.SnowflakeOdbcConnection))
            {
                if (form.ShowDialog(clsApp.AppForm) == DialogResult.OK)
                {
                    this.usrLoad(true, false);
                }
            }
        }

        /// <summary>
        /// Performs the same steps as the menu handler above, triggered from the button.
        /// </summary>
        private void btnSnowflakeContextChange_Click(object sender, EventArgs e)
        {
            using (frmContextSnowflake form = new frmContextSnowflake(_database.SnowflakeOdbcConnection))
            {
                if (form.ShowDialog(clsApp.AppForm) == DialogResult.OK)
                {
                    this.usrLoad(true, false);
                }
            }
        }

        #endregion

        #region Form Stuff

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components are disposed only when disposing is true, while base.Dispose is always
            // called.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
