/*
 * Runs the form's current SQL statement set and logs every step under LOG, RESULTS, ERROR and END
 * headers. Execute checks the set, reads the session context from a held Snowflake connection if
 * there is one, and then branches on the set type. Action sets run each statement on one command,
 * with optional confirmation and transaction. Export and import sets pass each statement to
 * clsQuery, and a query set loads the last statement's rows into _dtData under a row limit. _name,
 * _resultRowsLoaded, _startTime and currentStatementCount are shared with the status helpers,
 * which push text through QueryUpdateStatus on the form's thread.
 */
using DaldaTra.Common;
using DaldaTra.Database;
using DaldaTra.SQL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Text;
using System.Text.RegularExpressions;
using WeifenLuo.WinFormsUI.Docking;

namespace dbView.Components.Result {

    /// <summary>
    /// Runs a set of SQL statements as actions, exports, imports or a query,
    /// logs each step and loads the query result into a data table.
    /// </summary>
    public partial class frmQuery : DockContent {

        #region Public Methods

        /// <summary>
        /// Executes the current statement set and writes the progress and
        /// the results to the log.
        /// </summary>
        private void Execute() {

            // The original name is kept so _name can carry "[n of m]" progress labels during the
            // run and be restored in the finally block.
            string queryName = _name;
            usrState = QueryStateEnum.Running;
            // The start time feeds the elapsed seconds in the summary and in
            // usrInvokeUpdateStatus, so it must be set before any status update.
            _startTime = DateTime.Now;

            // Becomes true only after the END block of a successful run is written; the finally
            // block uses it to choose Complete or Error unless the state is already Canceled.
            bool resultIsComplete = false;
            // Set only when the user declines the commit, and shown in the action summary line.
            bool transactionCanceled = false;

            try {

                _log.AppendHeaderBlock("LOG");

                // Holds affected records for action sets and rows read for a query, and status
                // updates read it while the run is in progress.
                _resultRowsLoaded = 0;

                // An invalid set fails before any connection opens, and the catch below logs its
                // validation message under ERROR.
                if (_set.Type == SQLStatementSetTypeEnum.Invalid) { throw new Exception(_set.ValidationFailureMsg); }

                // Stays empty unless a Snowflake connection is held; export and import queries
                // receive this text.
                string snowflakeLog = string.Empty;

                // A held Snowflake connection is opened when needed and reused by every branch.
                // The finally blocks close only connections created from _connectionString, so
                // this one stays open after the run.
                if (_snowflakeConnection != null) {
                    if (_snowflakeConnection.State != System.Data.ConnectionState.Open) {
                        _log.AppendLineTS("Opening snowflake connection (" + clsDb.ObscureConnectionString(_snowflakeConnection.ConnectionString) + ")");
                        _snowflakeConnection.Open();
                    }
                    _log.AppendLineTS("snowflake connection open");
                    DataSet ds = new DataSet();
                    // The session query returns one row, and row 0 of the first table is read
                    // below. An empty result would throw and end in the ERROR block.
                    using (OdbcDataAdapter odbcAdapter = new OdbcDataAdapter(@"select current_role() as _role, current_warehouse() as _warehouse, current_database() as _database, current_schema() as _schema", _snowflakeConnection)) {
                        odbcAdapter.Fill(ds);
                    }
                    snowflakeLog = "*** SNOWFLAKE Current Role     : " + ds.Tables[0].Rows[0]["_ROLE"].ToString() + Environment.NewLine +
                                   "*** SNOWFLAKE Current Warehouse: " + ds.Tables[0].Rows[0]["_WAREHOUSE"].ToString() + Environment.NewLine +
                                   "*** SNOWFLAKE Current Database : " + ds.Tables[0].Rows[0]["_DATABASE"].ToString() + Environment.NewLine +
                                   "*** SNOWFLAKE Current Schema   : " + ds.Tables[0].Rows[0]["_SCHEMA"].ToString();
                    // The session context is logged between double dividers, before any statement
                    // runs.
                    _log.AppendDoubleDividerLine();
                    _log.AppendLine(snowflakeLog);
                    _log.AppendDoubleDividerLine();
                    _log.AppendLine();
                }

                #region  ACTION

                if (_set.Type == SQLStatementSetTypeEnum.Action) {

                    // Either the held Snowflake connection or a new one built from
                    // _connectionString; only the latter is closed in the finally block.
                    IDbConnection dbConnectionForAction = null;

                    if (_snowflakeConnection != null) {
                        if (_snowflakeConnection.State != System.Data.ConnectionState.Open) {
                            _log.AppendLineTS("Opening primary connection (" + clsDb.ObscureConnectionString(_snowflakeConnection.ConnectionString) + ")");
                            _snowflakeConnection.Open();
                        }
                        dbConnectionForAction = _snowflakeConnection;
                        _log.AppendLineTS("Primary connection open");
                    } else {
                        dbConnectionForAction = clsDb.GetDbConnection(_connectionString);
                        _log.AppendLine();
                        _log.AppendLineTS("Opening primary connection (" + clsDb.ObscureConnectionString(dbConnectionForAction.ConnectionString) + ")");
                        dbConnectionForAction.Open();
                        _log.AppendLineTS("Primary connection open");
                    }

                    try {

                        using (IDbCommand dbCommandForAction = dbConnectionForAction.CreateCommand()) {

                            _cmdToCancel = dbCommandForAction;
                            // Query_Timeout applies to every statement run on this command,
                            // including the create-log statements.
                            dbCommandForAction.CommandTimeout = clsAppSettings.Query_Timeout;

                            // The state is Paused while the confirmation dialog waits, so the run
                            // does not appear to be executing.
                            usrState = QueryStateEnum.Paused;

                            // Matches only a set of exactly one statement whose text is exactly
                            // "vacuum;". Such a statement skips both the confirmation and the
                            // transaction.
                            bool isVacuumStatement = _set.SQLStatements.Count == 1 && _set.SQLStatements[0].SQL == "vacuum;";

                            // The dialog appears only when the setting is on. Declining returns
                            // early: the inner finally still closes the connection, and the outer
                            // finally keeps the Canceled state instead of marking Error.
                            if (!isVacuumStatement && clsAppSettings.dbView_ConfirmActionQueries && !usrInvokeConfirmActionQuery()) {
                                _log.AppendLine();
                                _log.AppendLine("*** Not Executed - Canceled by User");
                                usrState = QueryStateEnum.Canceled;
                                return;
                            }

                            usrState = QueryStateEnum.Running;

                            // Assigning the transaction to the command makes every statement in
                            // the loop run inside it until the commit or rollback after the loop.
                            if (!isVacuumStatement && clsAppSettings.dbView_WrapActionQueriesInTransaction) {
                                _log.AppendLineTS("Opening Transaction");
                                dbCommandForAction.Transaction = dbConnectionForAction.BeginTransaction();
                            }

                            // Collects the obscured connection string plus each statement and its
                            // result line, and is shown in the commit confirmation.
                            clsLog logForTransaction = new clsLog();

                            logForTransaction.AppendDividerLine();
                            logForTransaction.AppendLine(clsDb.ObscureConnectionString(_connectionString));
                            logForTransaction.AppendLine();

                            // Matches text starting with "exec" or "execute", whitespace, then
                            // "with " (case-insensitive). For example, "EXEC WITH x AS (...)
                            // SELECT ..." runs as "WITH x AS (...) SELECT ...".
                            Regex regexForWithPattern = new Regex(@"^(exec|execute)\s+?with\s", RegexOptions.IgnoreCase);

                            currentStatementCount = 0;
                            foreach (clsSQLStatement statement in _set.SQLStatements) {
                                currentStatementCount++;
                                // For sets of more than one statement, the tab reads like "[2 of
                                // 5] name", using the statement's own name or the original query
                                // name when that is empty.
                                if (_set.SQLStatements.Count > 1) {
                                    _name = string.Format("[{0} of {1}] {2}", currentStatementCount, _set.SQLStatements.Count, statement.Name == string.Empty ? queryName : statement.Name);
                                    Invoke(QueryUpdateStatus, this, _name, null);
                                }
                                dbCommandForAction.CommandText = statement.SQL;
                                if (regexForWithPattern.Match(dbCommandForAction.CommandText).Success) {
                                    // "execute" is tested first because "exec" is its prefix; the
                                    // other order would leave "ute ..." in the command.
                                    if (dbCommandForAction.CommandText.ToLower().StartsWith("execute")) {
                                        dbCommandForAction.CommandText = dbCommandForAction.CommandText.Substring("execute".Length).TrimStart();
                                    } else if (dbCommandForAction.CommandText.ToLower().StartsWith("exec")) {
                                        dbCommandForAction.CommandText = dbCommandForAction.CommandText.Substring("exec".Length).TrimStart();
                                    }
                                }
                                try {
                                    DateTime start = DateTime.Now;
                                    _log.AppendDividerLine();
                                    _log.AppendLineTS("Executing command " + currentStatementCount.ToString() + "");
                                    _log.AppendLine();
                                    _log.AppendLine(dbCommandForAction.CommandText.TrimEnd());
                                    _log.AppendLine();
                                    bool isReaderCommand = false;
                                    // The database type comes from _connectionString. On
                                    // Snowflake, text starting with call, copy, get, put or remove
                                    // runs through a reader so its returned rows can be logged,
                                    // and its record count is set to -1.
                                    if (clsDb.DatabaseType(_connectionString) == DatabaseTypeEnum.Snowflake) {
                                        if (dbCommandForAction.CommandText.ToLower().StartsWith("call")    ||
                                            dbCommandForAction.CommandText.ToLower().StartsWith("copy")    ||
                                            dbCommandForAction.CommandText.ToLower().StartsWith("get")     ||
                                            dbCommandForAction.CommandText.ToLower().StartsWith("put")     ||
                                            dbCommandForAction.CommandText.ToLower().StartsWith("remove") ) {
                                            isReaderCommand = true;
                                            DataTable dataTable = new DataTable();
                                            dataTable.Load(dbCommandForAction.ExecuteReader());
                                            statement.Records = -1;
                                            // For a call that returns rows, a first cell under 100
                                            // characters is logged as a table. A longer first cell
                                            // is logged as raw text between dividers.
                                            if (dbCommandForAction.CommandText.ToLower().StartsWith("call") && dataTable != null && dataTable.Columns.Count > 0 && dataTable.Rows.Count > 0) {
                                                if (dataTable.Rows[0][0].ToString().Length < 100) {
                                                    _log.AppendLine(clsAppUtility.DataTableToString(dataTable, true));
                                                    _log.AppendLine();
                                                } else {
                                                    _log.AppendDividerLine();
                                                    _log.AppendLine("-- stored procedure result");
                                                    _log.AppendDividerLine();
                                                    _log.AppendLine(dataTable.Rows[0][0].ToString().Trim());
                                                    _log.AppendLine();
                                                    _log.AppendDividerLine();
                                                    _log.AppendLine();
                                                }
                                                // A procedure whose trimmed, upper-cased first cell
                                                // starts with FAIL or ERR is turned into an
                                                // exception. For example, "error: bad key" throws
                                                // "ERROR: BAD KEY", which skips the remaining
                                                // statements and the commit.
                                                string callResultString = dataTable.Rows[0][0].ToString().Trim().ToUpper();
                                                if (callResultString.StartsWith("FAIL") || callResultString.StartsWith("ERR")) {
                                                    throw new Exception(callResultString);
                                                }
                                            } else if (dataTable != null && dataTable.Columns.Count > 0 && dataTable.Rows.Count > 0) {
                                                _log.AppendLine(clsAppUtility.DataTableToString(dataTable, true));
                                                _log.AppendLine();
                                            }
                                        }
                                    }
                                    // Every other statement uses ExecuteNonQuery, and its affected
                                    // count (which providers may report as -1 for non-DML
                                    // statements) is added to the total.
                                    if (!isReaderCommand) {
                                        statement.Records = dbCommandForAction.ExecuteNonQuery();
                                    }
                                    DateTime stop = DateTime.Now;
                                    // The duration comes from the tick difference of two
                                    // local-clock reads around the execution.
                                    statement.Time = new TimeSpan(stop.Ticks - start.Ticks);
                                    _resultRowsLoaded += statement.Records;
                                    // For example, 12 records in 1.234 seconds gives "> 12 RECORDS
                                    // AFFECTED: 1.23 sec.".
                                    string durationString = string.Format("> {0} RECORDS AFFECTED: {1} sec.", statement.Records, statement.Time.TotalSeconds.ToString("0.00"));
                                    _log.AppendLine();
                                    _log.AppendDividerLine();
                                    _log.AppendLine(durationString);
                                    _log.AppendDividerLine();
                                    _log.AppendLine();
                                    logForTransaction.AppendDividerLine();
                                    logForTransaction.AppendLine(dbCommandForAction.CommandText.TrimEnd());
                                    logForTransaction.AppendLine();
                                    logForTransaction.AppendLine(durationString);
                                    // log create/alter statements
                                    if (clsDb.DatabaseType(_connectionString) == DatabaseTypeEnum.SnowflakeQueryBuilder && statement.Tokens[0].IsStatementStartActionCreateOrAlter) {
                                        try {
                                            StringBuilder sqlStringBuilder = new StringBuilder();
                                            sqlStringBuilder.AppendLine("create table if not exists dbview_create_log (");
                                            sqlStringBuilder.AppendLine("   ts_             datetime");
                                            sqlStringBuilder.AppendLine("  ,action_type_tx  text");
                                            sqlStringBuilder.AppendLine("  ,object_type_tx  text");
                                            sqlStringBuilder.AppendLine("  ,object_name_tx  text");
                                            sqlStringBuilder.AppendLine("  ,sql_tx          text");
                                            sqlStringBuilder.AppendLine(")");
                                            dbCommandForAction.CommandText = sqlStringBuilder.ToString();
                                            dbCommandForAction.ExecuteNonQuery();
                                            string actionType = string.Empty;
                                            string objectType = string.Empty;
                                            string objectName = string.Empty;
                                            // The first statement-start token gives the action,
                                            // the first keyword the object type and the first
                                            // identifier the name. The scan stops once all three
                                            // are found. "unique" is skipped so it is never taken
                                            // as the object type.
                                            foreach (clsSQLStatementToken token in statement.Tokens) {
                                                if (token.Text.ToLower() == "unique") {
                                                    continue;
                                                }
                                                if (token.IsStatementStart && actionType == string.Empty) {
                                                    actionType = token.Text.ToLower();
                                                } else if (token.IsKeyword && objectType == string.Empty) {
                                                    objectType = token.Text.ToLower();
                                                } else if (token.IsIdentifier && objectName == string.Empty) {
                                                    // Double quotes and square brackets are trimmed from
                                                    // both ends of the name only.
                                                    objectName = token.Text.Trim(new char[] { '"', '[', ']' });
                                                }
                                                if (actionType != string.Empty && objectType != string.Empty && objectName != string.Empty) {
                                                    break;
                                                }
                                            }
                                            sqlStringBuilder = new StringBuilder();
                                            // Each value goes through DelimitString, and the
                                            // timestamp is the local time as yyyy-MM-dd HH:mm:ss.
                                            sqlStringBuilder.AppendLine(string.Format("insert into dbview_create_log values ({0}, {1}, {2}, {3}, {4})",
                                                clsAppUtility.DelimitString(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                                                clsAppUtility.DelimitString(actionType),
                                                clsAppUtility.DelimitString(objectType),
                                                clsAppUtility.DelimitString(objectName),
                                                clsAppUtility.DelimitString(statement.SQL)));
                                            dbCommandForAction.CommandText = sqlStringBuilder.ToString();
                                            dbCommandForAction.ExecuteNonQuery();
                                        } catch {
                                            // we don't want logging to ever cause a problem, so eat this if it fails
                                        }
                                    }
                                } catch (Exception ex) {
                                    // The full exception text is kept on the statement before
                                    // rethrowing, which abandons the remaining statements.
                                    statement.Exception = ex.ToString();
                                    throw;
                                }
                            }

                            _log.AppendDividerLine();

                            // The transaction is non-null only when one was opened above. The user
                            // sees the row total and the transaction log, with the state Paused
                            // while the dialog is open.
                            if (dbCommandForAction.Transaction != null) {
                                StringBuilder confirmationMessage = new StringBuilder();
                                confirmationMessage.AppendLine("CONFIRM ACTION STATEMENT TRANSACTION RESULTS");
                                confirmationMessage.AppendLine();
                                confirmationMessage.AppendLine(string.Format("{0} total rows affected.", _resultRowsLoaded));
                                confirmationMessage.AppendLine();
                                logForTransaction.AppendDividerLine();
                                confirmationMessage.AppendLine(logForTransaction.ToString());
                                usrState = QueryStateEnum.Paused;
                                // Accepting commits the transaction. Declining rolls it back and
                                // resets the total to 0, so the summary reads "0 row(s) affected (
                                // *** TRANSACTION CANCELED *** )".
                                if (usrInvokeConfirmTransaction(confirmationMessage.ToString())) {
                                    transactionCanceled = false;
                                    usrState = QueryStateEnum.Running;
                                    _log.AppendLineTS("Committing Transaction");
                                    dbCommandForAction.Transaction.Commit();
                                    _log.AppendLineTS("Transaction Committed");
                                } else {
                                    transactionCanceled = true;
                                    usrState = QueryStateEnum.Running;
                                    _log.AppendLineTS("Canceling Transaction");
                                    dbCommandForAction.Transaction.Rollback();
                                    _resultRowsLoaded = 0;
                                    _log.AppendLineTS("Transaction Canceled");
                                }
                            }
                        }
                    } catch {
                        throw;
                    } finally {
                        // Only a connection created in this branch is closed; the held Snowflake
                        // connection stays open for later runs.
                        if (_snowflakeConnection == null) {
                            _log.AppendLine();
                            _log.AppendLineTS("Closing primary connection");
                            dbConnectionForAction.Close();
                            _log.AppendLineTS("Primary connection closed");
                        }
                    }
                }

                #endregion

                #region   EXPORT

                // Each export statement becomes a clsQuery sharing this log, connection string,
                // Snowflake connection and session text, and is validated before it runs. An
                // exception from any one stops the rest, so the completion line appears only after
                // all succeed.
                if (_set.Type == SQLStatementSetTypeEnum.DataExport) {
                    currentStatementCount = 0;
                    foreach (var statement in _set.SQLStatements) {
                        _log.AppendLine();
                        _log.AppendDividerLine();
                        // The prefix increment numbers the first statement as 1, as in "Processing
                        // export command 1 of 3".
                        _log.AppendLineTS(string.Format("Processing export command {0} of {1}", ++currentStatementCount, _set.SQLStatements.Count));
                        if (_set.SQLStatements.Count > 1) {
                            _name = string.Format("[{0} of {1}] {2}", currentStatementCount, _set.SQLStatements.Count, statement.Name == string.Empty ? queryName : statement.Name);
                            Invoke(QueryUpdateStatus, this, _name, null);
                        }
                        clsQuery query = new clsQuery(statement, _connectionString, _log, _snowflakeConnection, snowflakeLog);
                        query.frmQuery = this;
                        query.Validate();
                        query.Execute(this);
                    }
                    _log.AppendLine();
                    _log.AppendDividerLine();
                    _log.AppendLineTS("All export commands were successfully completed");
                }

                #endregion

                #region   IMPORT

                // Imports follow the same per-statement clsQuery path as exports.
                if (_set.Type == SQLStatementSetTypeEnum.DataImport) {
                    currentStatementCount = 0;
                    foreach (var statement in _set.SQLStatements) {
                        _log.AppendLine();
                        _log.AppendDividerLine();
                        _log.AppendLineTS(string.Format("Processing import command {0} of {1}", ++currentStatementCount, _set.SQLStatements.Count));
                        if (_set.SQLStatements.Count > 1) {
                            _name = string.Format("[{0} of {1}] {2}", currentStatementCount, _set.SQLStatements.Count, statement.Name == string.Empty ? queryName : statement.Name);
                            Invoke(QueryUpdateStatus, this, _name, null);
                        }
                        clsQuery query = new clsQuery(statement, _connectionString, _log, _snowflakeConnection, snowflakeLog);
                        query.frmQuery = this;
                        query.Validate();
                        query.Execute(this);
                    }
                    _log.AppendLine();
                    _log.AppendDividerLine();
                    _log.AppendLineTS("All import commands were successfully completed");
                }

                #endregion

                #region   QUERY

                if (_set.Type == SQLStatementSetTypeEnum.Query) {

                    // The connection is chosen as in the action branch and closed in the finally
                    // block only when it was created here.
                    IDbConnection dbConnectionForQuery = null;

                    if (_snowflakeConnection != null) {
                        if (_snowflakeConnection.State != System.Data.ConnectionState.Open) {
                            _log.AppendLineTS("Opening connection (" + clsDb.ObscureConnectionString(_snowflakeConnection.ConnectionString) + ")");
                            _snowflakeConnection.Open();
                        }
                        dbConnectionForQuery = _snowflakeConnection;
                        _log.AppendLineTS("Connection open");
                    } else {
                        dbConnectionForQuery = clsDb.GetDbConnection(_connectionString);
                        _log.AppendLine();
                        _log.AppendLineTS("Opening connection (" + clsDb.ObscureConnectionString(dbConnectionForQuery.ConnectionString) + ")");
                        dbConnectionForQuery.Open();
                        _log.AppendLineTS("Connection open");
                    }
                    try {
                        using (IDbCommand dbCommandForQuery = dbConnectionForQuery.CreateCommand()) {
                            _cmdToCancel = dbCommandForQuery;

                            dbCommandForQuery.CommandTimeout = clsAppSettings.Query_Timeout;

                            // Execute any attach statements that precede the query.
                            for (int i = 0; i < _set.SQLStatements.Count - 1; i++) {
                                if (_set.SQLStatements[i].SQL.ToLower().StartsWith("attach")) {
                                    try {
                                        dbCommandForQuery.CommandText = _set.SQLStatements[i].SQL;
                                        dbCommandForQuery.ExecuteNonQuery();
                                    } catch (Exception) {
                                        throw;
                                    }
                                }
                            }

                            // Trailing semicolons are removed from the last statement.
                            string sqlOfLastStatement = _set.SQLStatements[_set.SQLStatements.Count - 1].SQL.TrimEnd(new char[] { ';' });
                            // A "data_execute" or "data_exec" prefix becomes "execute" or "exec";
                            // for example, "data_exec proc 1" becomes "exec proc 1". After the
                            // first rewrite, the text no longer starts with "data_exec", so the
                            // second test does not also apply.
                            if (sqlOfLastStatement.ToLower().StartsWith("data_execute")) {
                                sqlOfLastStatement = "execute" + sqlOfLastStatement.Substring("data_execute".Length);
                            }
                            if (sqlOfLastStatement.ToLower().StartsWith("data_exec")) {
                                sqlOfLastStatement = "exec" + sqlOfLastStatement.Substring("data_exec".Length);
                            }
                            if (!(sqlOfLastStatement.ToLower().StartsWith("pragma")   || 
                                  sqlOfLastStatement.ToLower().StartsWith("exec")     || 
                                  sqlOfLastStatement.ToLower().StartsWith("call")     || 
                                  sqlOfLastStatement.ToLower().StartsWith("list"))) {
                                sqlOfLastStatement = usrAddRowLimitClause(sqlOfLastStatement, _connectionString);
                            }

                            // The rewritten SQL is written back to the set, so the stored
                            // statement matches what actually runs.
                            _set.SQLStatements[_set.SQLStatements.Count - 1].SQL = sqlOfLastStatement;
                            dbCommandForQuery.CommandText = sqlOfLastStatement;


                            _log.AppendLineTS("Running query");
                            _log.AppendDoubleDividerLine();
                            _log.AppendLine(dbCommandForQuery.CommandText.TrimEnd());
                            _log.AppendDoubleDividerLine();

                            using (IDataReader dataReader = dbCommandForQuery.ExecuteReader()) {

                                // Create data table for schema acquired from query.

                                _log.AppendLineTS("Preparing result data table");

                                // Columns are built from the reader's schema. Names that repeat
                                // without regard to case get a numeric suffix, so id, ID, id
                                // becomes id, ID(2), id(3). Each retry rebuilds from the original
                                // name, so suffixes never stack.
                                DataTable schemaTable = dataReader.GetSchemaTable();
                                _dtData = new DataTable();
                                List<string> dataColumnNames = new List<string>();
                                for (int i = 0; i < schemaTable.Rows.Count; i++) {
                                    string columnName = schemaTable.Rows[i]["ColumnName"].ToString();
                                    int dupColumnCounter = 1;
                                    while (dataColumnNames.Contains(columnName.ToLower())) {
                                        columnName = schemaTable.Rows[i]["ColumnName"].ToString() + $"({++dupColumnCounter})";
                                    }
                                    dataColumnNames.Add(columnName.ToLower());
                                    DataColumn dc = new DataColumn();
                                    dc.ColumnName = columnName;
                                    dc.DataType = (Type)schemaTable.Rows[i]["DataType"];
                                    _dtData.Columns.Add(dc);
                                }

                                // Now load data.
                                _log.AppendLineTS("Beginning load of result data table");
                                // -1 means unlimited and becomes int.MaxValue, so the limit test
                                // never stops the loop.
                                int maxRowsToLoad = clsApp.MaxRowsToLoad;
                                if (maxRowsToLoad == -1) { maxRowsToLoad = int.MaxValue; }
                                _resultIsTruncated = false;
                                // One buffer is reused for every row; BeginLoadData suspends
                                // notifications and constraint checks until EndLoadData.
                                object[] values = new object[schemaTable.Rows.Count];
                                _dtData.BeginLoadData();
                                while (dataReader.Read()) {
                                    // With a limit of 1000, the 1001st successful Read breaks out
                                    // before that row is added.
                                    if ((_resultRowsLoaded + 1) > maxRowsToLoad) {
                                        break;
                                    }
                                    _resultRowsLoaded++;
                                    dataReader.GetValues(values);
                                    _dtData.Rows.Add(values);
                                }
                                _dtData.EndLoadData();
                                // The flag is true when the count reached the limit; for example,
                                // a limit of 1000 with 1000 rows loaded gives true.
                                _resultIsTruncated = _resultRowsLoaded == maxRowsToLoad;
                                _log.AppendLineTS("Completed load of result data table");
                            }

                            // Done. Nothing is left to cancel.
                            _cmdToCancel = null;
                        }
                    } catch {
                        throw;
                    } finally {
                        if (_snowflakeConnection == null) {
                            _log.AppendLine();
                            _log.AppendLineTS("Closing connection");
                            dbConnectionForQuery.Close();
                            _log.AppendLineTS("Connection closed");
                        }
                    }
                }

                #endregion

                // Elapsed time runs from _startTime and includes any time spent in the
                // confirmation dialogs.
                _resultElapsedSeconds = DateTime.Now.Subtract(_startTime).TotalSeconds;

                _log.AppendLine();
                _log.AppendLineTS("Completed");

                _log.AppendLine();
                _log.AppendHeaderBlock("RESULTS");

                // Write the result summary
                _log.AppendText(_resultRowsLoaded.ToString("#,##0"));
                if (_set.Type == SQLStatementSetTypeEnum.Action) {
                    _log.AppendText(" row(s) affected");
                    if (transactionCanceled) {
                        _log.AppendLine(" ( *** TRANSACTION CANCELED *** )");
                    } else {
                        _log.AppendLine();
                    }
                } else {
                    _log.AppendLine(" row(s) read");
                    if (_resultIsTruncated) {
                        _log.AppendLine(" (truncated)");
                    }
                }

                // Two decimals with grouping; for example, 3.214 becomes "3.21 elapsed seconds".
                _log.AppendText(_resultElapsedSeconds.ToString("#,##0.00"));
                _log.AppendLine(" elapsed seconds");

                _log.AppendLine();
                _log.AppendHeaderBlock("END");

                resultIsComplete = true;

            } catch (Exception err) {
                // Only the exception message is logged here; action statements also keep the full
                // text on the statement itself.
                resultIsComplete = false;
                _log.AppendLine();
                _log.AppendHeaderBlock("ERROR");
                _log.AppendLine();
                _log.AppendLine(err.Message);
                _log.AppendLine();
                _log.AppendHeaderBlock("END");
            } finally {
                // The tab name is restored and pushed to the UI even after an error. A Canceled
                // state is kept; otherwise the state becomes Complete or Error.
                _name = queryName;
                Invoke(QueryUpdateStatus, this, _name, null);
                if (usrState != QueryStateEnum.Canceled) {
                    if (resultIsComplete) {
                        usrState = QueryStateEnum.Complete;
                    } else {
                        usrState = QueryStateEnum.Error;
                    }
                }
            }
        }


        /// <summary>
        /// Turns a value into SQL literal text chosen by the database type name. DBNull gives
        /// "null"; date types and text types are wrapped in textQualifier; "datetime2" and "time"
        /// throw; any other type returns ToString() unquoted.
        /// </summary>
        private string usrFormatValue(object value, string dbDatatype, string textQualifier) {
            if (value == DBNull.Value) { return "null"; }
            string output = value.ToString();
            switch (dbDatatype.ToLower()) {
                case "datetime":
                    // The value is cast to DateTime, so a value of another type throws here.
                    return string.Format("{0}{1}{0}", textQualifier, ((DateTime)value).ToString(@"yyyy-MM-dd HH:mm:ss.fff"));
                case "datetime2":
                    throw new Exception("datetime2 not yet handled - See Dana Whitfield");
                case "smalldatetime":
                    return string.Format("{0}{1}{0}", textQualifier, ((DateTime)value).ToString(@"yyyy-MM-dd HH:mm:ss"));
                case "date":
                    return string.Format("{0}{1}{0}", textQualifier, ((DateTime)value).ToString(@"yyyy-MM-dd"));
                case "time":
                    throw new Exception("time not yet handled - See Dana Whitfield");
                case "nchar":
                case "nvarchar":
                case "ntext":
                case "char":
                case "varchar":
                case "text":
                    // With qualifier "'", the value it's becomes 'it''s'. The qualifier is doubled
                    // only when the text contains an apostrophe.
                    if (output.IndexOf("'") == -1) {
                        return string.Format("{0}{1}{0}", textQualifier, output);
                    } else {
                        return string.Format("{0}{1}{0}", textQualifier, output.Replace(textQualifier, textQualifier + textQualifier));
                    }
                default:
                    return output;
            }
        }

        /// <summary>
        /// Adds the database's row-limit clause, formatted with MaxRowsToLoad as {0}. The SQL comes
        /// back unchanged when the database has no limit type, the limit is -1, the text starts
        /// with describe or show, or the clause pattern already matches.
        /// </summary>
        private string usrAddRowLimitClause(string sql, string connectionString) {
            RowLimitTypeEnum rowLimitTypeForDb = clsDb.RowLimitType(connectionString);
            if (rowLimitTypeForDb == RowLimitTypeEnum.Unsupported) { return sql; }
            if (clsApp.MaxRowsToLoad.Equals(-1)) { return sql; } // unlimited
            if (sql.TrimStart().ToLower().StartsWith("describe")) { return sql; }
            if (sql.TrimStart().ToLower().StartsWith("show")) { return sql; }

            string rowsLimitClause = clsDb.RowLimitClause(connectionString);
            Regex regexOfRowsLimitClause = new Regex(clsDb.RowLimitClausePattern(connectionString), RegexOptions.IgnoreCase);

            if (!regexOfRowsLimitClause.Match(sql).Success) {
                if (rowLimitTypeForDb == RowLimitTypeEnum.SelectClause) {
                    // "select distinct" is tried first so the clause lands after DISTINCT. If the
                    // clause were "top {0}" with a limit of 1000, "select distinct a from t" would
                    // become "select distinct top 1000 a from t".
                    Regex regexAfterSelectDistinct = new Regex(@"^\s*select\s+distinct\s+", RegexOptions.IgnoreCase);
                    Match match = regexAfterSelectDistinct.Match(sql);
                    if (match.Success) {
                        sql = sql.Substring(0, match.Length) + string.Format(rowsLimitClause, clsApp.MaxRowsToLoad) + " " + sql.Substring(match.Length);
                    } else {
                        Regex regexAfterSelect = new Regex(@"^\s*select\s+", RegexOptions.IgnoreCase);
                        match = regexAfterSelect.Match(sql);
                        // SQL matching neither pattern, such as text starting with "with", is
                        // returned unchanged for SelectClause databases.
                        if (match.Success) {
                            sql = sql.Substring(0, match.Length) + string.Format(rowsLimitClause, clsApp.MaxRowsToLoad) + " " + sql.Substring(match.Length);
                        }
                    }
                } else if (rowLimitTypeForDb == RowLimitTypeEnum.Suffix) {
                    // Suffix databases get the formatted clause appended after one space.
                    sql = sql + " " + string.Format(rowsLimitClause, clsApp.MaxRowsToLoad);
                }

            }
            return sql;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// A null message clears the text. Otherwise it is trimmed and prefixed with a space so it
        /// reads cleanly inside the status, as in "(12s loading) name".
        /// </summary>
        public void usrSetUpdateStatusMessage(string msg) {
            if (msg == null) {
                _updateStatusMessage = string.Empty;
            } else {
                _updateStatusMessage = " " + msg.Trim();
            }
        }

        /// <summary>
        /// Builds the status only when a handler is attached. With no rows it gives "(12s msg)
        /// name". With rows but no rate it gives "(12s : 1,500r) name". With a rate it adds the
        /// detail "set 2 of 3\r\n1,500 rows loaded (300 rps)". Seconds are rounded to whole
        /// numbers.
        /// </summary>
        public void usrInvokeUpdateStatus() {
            string statusText = null;
            string statusDetail = null;
            if (this.QueryUpdateStatus != null) {
                if (_resultRowsLoaded == 0) {
                    statusText = string.Format("({0}s{1}) {2}", DateTime.Now.Subtract(_startTime).TotalSeconds.ToString("0"), _updateStatusMessage, _name);
                } else if (_resultRowsPerSecond == 0) {
                    statusText = string.Format("({0}s : {1}r) {2}", DateTime.Now.Subtract(_startTime).TotalSeconds.ToString("0"), _resultRowsLoaded.ToString("#,##0"), _name);
                } else {
                    statusText = string.Format("({0}s : {1}r) {2}", DateTime.Now.Subtract(_startTime).TotalSeconds.ToString("0"), _resultRowsLoaded.ToString("#,##0"), _name);
                    statusDetail = string.Format("set {0} of {1}\r\n{2} rows loaded ({3} rps)", currentStatementCount, this._set.SQLStatements.Count, _resultRowsLoaded.ToString("#,##0"), _resultRowsPerSecond.ToString("#,##0"));
                }
                Invoke(this.QueryUpdateStatus, this, statusText, statusDetail);
            }
        }

        /// <summary>
        /// Sets both the tab text and its tooltip. A null logText leaves the log box unchanged.
        /// </summary>
        public void usrUpdateStatus(string tabText, string logText) {

            this.Text = tabText;
            this.ToolTipText = tabText;
            if (logText != null) {
                stxLog.Text = logText;
            }
        }

        /// <summary>
        /// QueryPostExecute is raised through Invoke, which runs the handler on the form's thread,
        /// and only when a handler is attached.
        /// </summary>
        public void usrInvokePostExecute() {
            if (this.QueryPostExecute != null) {
                Invoke(this.QueryPostExecute, this);
            }
        }

        #endregion

    }
}
