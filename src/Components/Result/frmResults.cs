/*
 * Hosts query, table, HTML and text tabs in a docked tool window with its own dock panel. The
 * execute and show methods add frmQuery tabs and call usrStartMonitoring. That call starts a
 * background thread running usrStart, which polls the tabs every 500 ms while work remains. On
 * each pass it wires events into new queries and spins them up, refreshes running ones, and runs
 * post-execute for finished ones. _monitorLock guards the running and restart flags, so a start
 * asked for during a pass gives one more pass instead of a second thread.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Threading;
using System.Windows.Forms;
using DaldaTra.SQL;
using WeifenLuo.WinFormsUI.Docking;

namespace dbView.Components.Result
{
    /// <summary>
    /// A window for showing results of a query or statement execution.
    /// </summary>
    public partial class frmResults : DockContent
    {
        // ------------------------------------------------------------------------ //
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x80;  // Turn on WS_EX_TOOLWINDOW.  This will exclude windows from displaying in the ALT+TAB window.
                return cp;
            }
        }

        // ------------------------------------------------------------------------ //
        private const Int32 MONITOR_INTERVAL = 500; // in ms

        /// <summary>
        /// Counts only unnamed statements or sets, so default titles run "query 1", "query 2" and
        /// so on across the window's lifetime.
        /// </summary>
        private Int32 _queryCount = 0;
        /// <summary>
        /// Holds the newest monitor thread. usrStart compares against it before clearing the
        /// running flag, so an older thread cannot clear the flag for a newer one.
        /// </summary>
        private Thread _thread;
        private Boolean _isThreadRunning = false;
        private Boolean _isStopFlag = false;
        /// <summary>
        /// Set when a start is asked for while the monitor runs. usrIsMonitorToGoOn then keeps the
        /// loop alive for another pass, even if the last pass found nothing active.
        /// </summary>
        private Boolean _isRestartRequested = false;
        private object _monitorLock = new object();

        // ------------------------------------------------------------------------ //
        public frmResults()
        {
            this.InitializeComponent();

            // Closing only hides this window and keeps its tabs; usrReveal brings it back.
            this.HideOnClose = true;
            this.ShowHint = DockState.DockBottom;
            this.DockAreas = DockAreas.DockBottom;

            // Query tabs dock inside this window's own panel, not in the main form's document
            // area.
            this.dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
        }

        // ------------------------------------------------------------------------ //
        public void usrExecuteQuery(clsSQLStatementSet sqlStmtSet, String connectionString, Boolean isLogResults, OdbcConnection snowflakeConnection = null)
        {
            // Each statement becomes its own set and tab. For example, three unnamed statements
            // with the counter at 0 give tabs "query 1", "query 2" and "query 3".
            if (sqlStmtSet.Type == SQLStatementSetTypeEnum.SeperateByStatement)
            {
                foreach (clsSQLStatement sqlStmt in sqlStmtSet.SQLStatements)
                {
                    String queryTitle = sqlStmt.Name;
                    if (queryTitle.Length == 0)
                    {
                        queryTitle = "query " + (++_queryCount).ToString();
                    }
                    // The one-statement set takes that statement's SQL and is validated before
                    // frmQuery receives it.
                    clsSQLStatementSet newSqlStmtSet = new clsSQLStatementSet();
                    newSqlStmtSet.SQL = sqlStmt.SQL;
                    newSqlStmtSet.SQLStatements.Add(sqlStmt);
                    newSqlStmtSet.Validate();

                    frmQuery qry = new frmQuery(queryTitle, newSqlStmtSet, connectionString, isLogResults, snowflakeConnection);
                    qry.Show(this.dockPanel);

                    Application.DoEvents();

                    // When multiple queries are executed from a set, we need to introduce a delay to allow
                    // "usrStartMonitoring" to initiate them so the next ones don't kick off before their turn.
                    this.usrStartMonitoring();

                    Application.DoEvents();

                    System.Threading.Thread.Sleep(250);

                    Application.DoEvents();
                }
            }
            else
            {
                // Any other set type runs whole in a single tab, titled from the set's name or the
                // counter.
                String queryTitle = sqlStmtSet.Name;
                if (queryTitle.Length == 0)
                {
                    queryTitle = "query " + (++_queryCount).ToString();
                }

                frmQuery qry = new frmQuery(queryTitle, sqlStmtSet, connectionString, isLogResults, snowflakeConnection);
                qry.Show(this.dockPanel);

                Application.DoEvents();
            }

            Application.DoEvents();

            // If the monitor is already running from the loop above, this only marks a restart.
            this.usrStartMonitoring();
        }

        // ------------------------------------------------------------------------ //
        public void usrExecuteDedicatedQuery(clsSQLStatementSet sqlStmtSet, String connectionString, Boolean isLogResults, String name, OdbcConnection snowflakeConnection = null)
        {
            // The caller supplies the title, so the query counter is not used.
            frmQuery qry = new frmQuery(name, sqlStmtSet, connectionString, isLogResults, snowflakeConnection);
            qry.Show(this.dockPanel);

            this.usrStartMonitoring();
        }

        // ------------------------------------------------------------------------ //
        public void usrShowDataTable(String name, DataTable datatable, String log)
        {
            // Shows an existing DataTable with its log instead of running SQL. Monitoring still
            // starts so the tab is handled like any other frmQuery.
            frmQuery qry = new frmQuery(name, datatable, log);
            qry.Show(this.dockPanel);

            this.usrStartMonitoring();
        }

        // ------------------------------------------------------------------------ //
        public void usrShowHtml(String name, String html)
        {
            // HTML and text tabs are not frmQuery, so the monitor skips them and no monitoring is
            // started.
            frmHtml htmlForm = new frmHtml(name, html);
            htmlForm.Show(this.dockPanel);
        }

        // ------------------------------------------------------------------------ //
        public void usrShowText(String name, String text)
        {
            frmText textForm = new frmText(name, text);
            textForm.Show(this.dockPanel);
        }

        // ------------------------------------------------------------------------ //
        public void usrReveal()
        {
            // Brings the window back if hidden, pins an auto-hidden state back to being docked on
            // the same side, then activates it. The confirm handlers call this before opening a
            // dialog.
            if (this.IsHidden)
            {
                this.Show();
            }

            switch (this.DockState)
            {
                case DockState.DockBottomAutoHide:
                    this.DockState = DockState.DockBottom;
                    break;
                case DockState.DockLeftAutoHide:
                    this.DockState = DockState.DockLeft;
                    break;
                case DockState.DockRightAutoHide:
                    this.DockState = DockState.DockRight;
                    break;
                case DockState.DockTopAutoHide:
                    this.DockState = DockState.DockTop;
                    break;
                default:
                    break;
            }

            this.Activate();
        }

        // ------------------------------------------------------------------------ //
        public void usrHide()
        {
            this.Hide();
        }

        // ------------------------------------------------------------------------ //
        public void usrStartMonitoring()
        {
            // The check and the flag changes share one lock with usrIsMonitorToGoOn, so a request
            // either lands before the loop decides to stop or finds the flag cleared and starts a
            // new thread.
            lock (_monitorLock)
            {
                if (this._isThreadRunning)
                {
                    _isRestartRequested = true;
                    return;
                }

                ThreadStart methodStart = new ThreadStart(usrStart);

                _thread = new Thread(methodStart);
                // Flags are set before Start, so a call arriving right after this one sees the
                // monitor as running.
                _isThreadRunning = true;
                _isStopFlag = false;
                _thread.Start();
            }
        }

        /// <summary>Whether the monitor goes on; when it stops, it is no longer running for a start asked at the same time.</summary>
        private bool usrIsMonitorToGoOn(bool keepGoing)
        {
            lock (_monitorLock)
            {
                // The loop goes on when the last pass found unfinished work or a restart was asked
                // for, unless the stop flag is set. On stopping, the running flag is cleared
                // inside the same lock.
                if ((keepGoing || _isRestartRequested) && !_isStopFlag) { return true; }
                _isThreadRunning = false;
                return false;
            }
        }

        // ------------------------------------------------------------------------ //
        private void usrStart()
        {
            try
            {
                // Starts true so the first pass always runs.
                Boolean keepGoing = true;

                while (usrIsMonitorToGoOn(keepGoing))
                {
                    // Cleared each pass; any New, Paused or Running query sets it again.
                    keepGoing = false;
                    _isRestartRequested = false;

                    // A snapshot is walked from the end, so tabs added during the pass wait for
                    // the next one.
                    IDockContent[] docList = dockPanel.DocumentsToArray();

                    for (Int32 index = (docList.Length - 1); index >= 0; index--)
                    {
                        if (index < docList.Length)
                        {
                            if (docList[index] is frmQuery)
                            {
                                frmQuery qry = (frmQuery)(docList[index]);

                                switch (qry.usrState)
                                {
                                    // Subscribes the four handlers while the query is still New.
                                    // AsIs sets are marked Complete without being spun up, so the
                                    // next pass runs their post-execute.
                                    case QueryStateEnum.New:
                                        qry.AllowDoubleClickClose = false;
                                        qry.QueryUpdateStatus += HandleQueryUpdateStatus;
                                        qry.QueryPostExecute += HandleQueryPostExecute;
                                        qry.QueryConfirmTransaction += HandleQueryConfirmTransaction;
                                        qry.QueryConfirmActionQuery += HandleQueryConfirmActionQuery;
                                        keepGoing = true;
                                        if (qry.usrSet.Type == SQLStatementSetTypeEnum.AsIs)
                                        {
                                            qry.usrState = QueryStateEnum.Complete;
                                        }
                                        else
                                        {
                                            qry.usrSpinUp();
                                        }
                                        break;
                                    case QueryStateEnum.Paused:
                                        keepGoing = true;
                                        break;
                                    // A running query gets a status refresh every pass, about
                                    // every MONITOR_INTERVAL.
                                    case QueryStateEnum.Running:
                                        keepGoing = true;
                                        qry.usrInvokeUpdateStatus();
                                        break;
                                    // Finished states do not set keepGoing, so once every query
                                    // has finished and no restart was asked for, the thread ends.
                                    case QueryStateEnum.Complete:
                                    case QueryStateEnum.Canceled:
                                    case QueryStateEnum.Error:
                                        qry.AllowDoubleClickClose = true;
                                        qry.usrInvokeUpdateStatus();
                                        qry.usrInvokePostExecute();
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }

                    Application.DoEvents();

                    // The thread sleeps only when work remains; otherwise the loop test runs at
                    // once and usually stops the thread.
                    if (keepGoing)
                    {
                        Thread.Sleep(MONITOR_INTERVAL);
                    }
                }

                // Only the thread still recorded in _thread clears the flag, so a newer monitor is
                // not marked stopped.
                lock (_monitorLock)
                {
                    if (_thread == Thread.CurrentThread)
                    {
                        _isThreadRunning = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception except ThreadAbortException is shown in a message box. The
                // running flag is then cleared so a later start can create a thread.
                if (ex.GetType() != typeof(ThreadAbortException))
                {
                    MessageBox.Show(ex.Message, "dbView3.frmResults.usrStart", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                _isThreadRunning = false;
            }
        }

        // ------------------------------------------------------------------------ //
        private void HandleQueryPostExecute(frmQuery qry)
        {
            // Detaches all four handlers that the New case attached before running the query's own
            // post-execute.
            qry.QueryUpdateStatus -= HandleQueryUpdateStatus;
            qry.QueryPostExecute -= HandleQueryPostExecute;
            qry.QueryConfirmTransaction -= HandleQueryConfirmTransaction;
            qry.QueryConfirmActionQuery -= HandleQueryConfirmActionQuery;

            qry.usrPostExecute();
        }

        // ------------------------------------------------------------------------ //
        private void HandleQueryUpdateStatus(frmQuery qry, String msg1, String msg2)
        {
            qry.usrUpdateStatus(msg1, msg2);
        }

        // ------------------------------------------------------------------------ //
        private Boolean HandleQueryConfirmTransaction(frmQuery qry, String message)
        {
            // The transaction message is shown as the dialog's SQL text. The window and tab are
            // brought forward first, and only OK counts as commit.
            using (frmQueryConfirmDialog confDialog = new frmQueryConfirmDialog(qry.usrName + " - Commit Changes ?", false))
            {
                confDialog.SQL = message;

                this.usrReveal();
                qry.Activate();

                return (confDialog.ShowDialog(clsApp.AppForm) == DialogResult.OK) ? true : false;
            }
        }

        // ------------------------------------------------------------------------ //
        private Boolean HandleQueryConfirmActionQuery(frmQuery qry)
        {
            using (frmQueryConfirmDialog confDialog = new frmQueryConfirmDialog(qry.usrName + " - Run Action Statement(s) ?", true))
            {
                // The dialog text reads: a header, an 80-dash rule, the connection string, a blank
                // line, another rule, the SQL, and a final rule.
                confDialog.SQL += "CONFIRM ACTION STATEMENT EXECUTION";
                confDialog.SQL += Environment.NewLine;
                confDialog.SQL += new String('-', 80);
                confDialog.SQL += Environment.NewLine;
                confDialog.SQL += qry.usrConnectionString;
                confDialog.SQL += Environment.NewLine;
                confDialog.SQL += Environment.NewLine;
                confDialog.SQL += new String('-', 80);
                confDialog.SQL += Environment.NewLine;
                confDialog.SQL += qry.usrSQL;
                confDialog.SQL += Environment.NewLine;
                confDialog.SQL += new String('-', 80);
                confDialog.SQL += Environment.NewLine;

                this.usrReveal();
                qry.Activate();

                // The dialog is modal to clsApp.AppForm; any result other than OK refuses the
                // action statements.
                return (confDialog.ShowDialog(clsApp.AppForm) == DialogResult.OK) ? true : false;
            }
        }

        // ------------------------------------------------------------------------ //
        public void usrCloseAll()
        {
            // Walks a snapshot from the end. Running queries stay open and every other tab closes;
            // the window hides only when no tab is left.
            IDockContent[] docList = dockPanel.DocumentsToArray();
            for (Int32 index = (docList.Length - 1); index >= 0; index--)
            {
                if (docList[index] is frmQuery)
                {
                    frmQuery qry = (frmQuery)(docList[index]);
                    if (qry.usrState != QueryStateEnum.Running)
                    {
                        qry.Close();
                    }
                }
                else
                {
                    ((DockContent)(docList[index])).Close();
                }
            }

            if (dockPanel.DocumentsCount == 0)
            {
                this.usrHide();
            }
        }

        // ------------------------------------------------------------------------ //
        public void usrCloseAllButActive()
        {
            // Keeps the active tab and any running query, and closes everything else.
            IDockContent[] docList = dockPanel.DocumentsToArray();
            for (Int32 index = (docList.Length - 1); index >= 0; index--)
            {
                if (docList[index] != dockPanel.ActiveDocument)
                {
                    if (docList[index] is frmQuery)
                    {
                        frmQuery qry = (frmQuery)(docList[index]);
                        if (qry.usrState != QueryStateEnum.Running)
                        {
                            qry.Close();
                        }
                    }
                    else
                    {
                        ((DockContent)(docList[index])).Close();
                    }
                }
            }
        }

        // ------------------------------------------------------------------------ //
        public void usrCancelAndCloseAll()
        {
            // Each query is cancelled if executing and then closed whatever its state, so running
            // queries are closed too.
            IDockContent[] docList = dockPanel.DocumentsToArray();
            for (Int32 index = (docList.Length - 1); index >= 0; index--)
            {
                if (docList[index] is frmQuery)
                {
                    frmQuery qry = (frmQuery)(docList[index]);
                    qry.CancelIfExecuting();
                    qry.Close();
                }
                else
                {
                    ((DockContent)(docList[index])).Close();
                }
            }
        }

        // ------------------------------------------------------------------------ //
        public Boolean usrIsAnythingLocked
        {
            get
            {
                IDockContent[] docList = dockPanel.DocumentsToArray();
                for (Int32 index = 0; index < docList.Length; index++)
                {
                    // True as soon as any tab, of any kind, reports IsLocked.
                    if (docList[index].IsLocked) return true;
                }
                return false;
            }
        }

        // ------------------------------------------------------------------------ //
        public Boolean usrIsAnythingRunning
        {
            get
            {
                IDockContent[] docList = dockPanel.DocumentsToArray();
                for (Int32 index = 0; index < docList.Length; index++)
                {
                    // Only the Running state counts; New or Paused queries do not make this true.
                    if (docList[index] is frmQuery && ((frmQuery)(docList[index])).usrState == QueryStateEnum.Running)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
