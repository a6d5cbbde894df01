using System;
using System.Data.Odbc;
using DaldaTra.SQL;
using DaldaTra.SQLEditor;

namespace dbView.Components.Result
{
    public partial class frmResults
    {
        /// <summary>Runs the statements in a tab of their own, then shows the quick profile of the result.</summary>
        public void usrExecuteQueryAsProfile(clsSQLStatementSet sqlStmtSet, string connectionString, OdbcConnection snowflakeConnection = null)
        {
            if (sqlStmtSet.Type == SQLStatementSetTypeEnum.SeperateByStatement)
            {
                foreach (clsSQLStatement sqlStmt in sqlStmtSet.SQLStatements)
                {
                    // Each statement is parsed again into a set of its own and passed back in, so
                    // every statement gets its own profile tab.
                    usrExecuteQueryAsProfile(clsParser.ParseIntoSqlStatements(sqlStmt.SQL), connectionString, snowflakeConnection);
                }
                return;
            }
            frmQuery qry = new frmQuery("profile query " + (++_queryCount).ToString(), sqlStmtSet, connectionString, false, snowflakeConnection);
            // the grids exist once the monitor's own post-execute handler has run: profile after it
            QueryPostExecuteDelegate showProfile = null;
            showProfile = q =>
            {
                // It unsubscribes itself first, so the profile is shown once even if post-execute
                // is raised again.
                q.QueryPostExecute -= showProfile;
                // BeginInvoke queues the profile behind the monitor's post-execute handler already
                // running on the UI thread, so the grids exist by the time it runs.
                q.BeginInvoke(new Action(q.usrShowProfile));
            };
            qry.QueryPostExecute += showProfile;
            qry.Show(this.dockPanel);
            this.usrStartMonitoring();
        }
    }
}
