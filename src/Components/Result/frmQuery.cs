/*
 * Hosts one query result as a dockable document tab. It keeps the statement set, connection string
 * and optional ODBC connection it is given, writes the connection and query into a read-only log
 * shown in stxLog, and runs the work through usrSpinUp, which starts a background thread that
 * calls Execute. A second constructor wraps an existing DataTable and its log text instead, so
 * there is no SQL to rerun. The tab's context menu locks, renames and closes tabs and pairs result
 * grids for comparison; rename and comparison act only once usrState is Complete. Code on the
 * worker thread asks the UI for confirmations through usrInvokeConfirmActionQuery and
 * usrInvokeConfirmTransaction, which run the event handlers on the form's thread.
 */
using ActiproSoftware.Text;
using ActiproSoftware.UI.WinForms.Controls.SyntaxEditor;
using DaldaTra.Common;
using DaldaTra.Controls.sbDataGridView;
using DaldaTra.SQL;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Xsl;
using WeifenLuo.WinFormsUI.Docking;

// Ignore obsolete warning for Actipro controls
#pragma warning disable 0618

namespace dbView.Components.Result
{
    public partial class frmQuery : DockContent
    {
        #region PROPERTIES
        /// <summary>
        /// Text placed in the filter and sort status bar labels when neither is applied;
        /// usrInitialize resets both labels to it.
        /// </summary>
        private const string _NONE = "none";

        #endregion
        #region PUBLIC EVENTS -------------------------------------------------------------------------

        public event QueryPostExecuteDelegate QueryPostExecute;

        public event QueryUpdateStatusDelegate QueryUpdateStatus;

        /// <summary>
        /// Raised only through usrInvokeConfirmTransaction, which runs the handler on the UI thread
        /// and returns its boolean answer.
        /// </summary>
        public event QueryConfirmTransactionDelegate QueryConfirmTransaction;

        /// <summary>
        /// Raised only through usrInvokeConfirmActionQuery, which runs the handler on the UI
        /// thread; with no subscriber the answer is false.
        /// </summary>
        public event QueryConfirmActionQueryDelegate QueryConfirmActionQuery;
        
        #endregion
        #region PUBLIC METHODS ------------------------------------------------------------------------

        /// <summary>
        /// Holds the statement set given to the query constructor. For the DataTable constructor it
        /// is a new set whose SQL is the placeholder {{DATATABLE}}.
        /// </summary>
        public clsSQLStatementSet usrSet
        {
            get
            {
                return _set;
            }
        }

        public string usrName
        {
            get { return _name; }
        }

        public string usrConnectionString
        {
            get { return _connectionString; }
        }

        /// <summary>
        /// Assigned only by the query constructor, so it is null for a tab built from a DataTable.
        /// </summary>
        public OdbcConnection SnowflakeConnection
        {
            get { return _snowflakeConnection; }
        }

        /// <summary>
        /// Copy of sqlStmtSet.SQL taken at construction. For the DataTable constructor it stays
        /// empty, even though usrSet.SQL then holds {{DATATABLE}}.
        /// </summary>
        public string usrSQL
        {
            get { return _sql; }
        }

        public string usrFileName
        {
            get { return _fileName; }
        }

        #endregion
        #region PRIVATE VARIABLES, PROPERTIES, TYPES --------------------------------------------------

        private IDbCommand _cmdToCancel = null;

        private clsSQLStatementSet _set = null;

        private int currentStatementCount;

        private const int _DEFAULT_SS_RESULT_HEIGHT = 22;

        /// <summary>
        /// Taken from the query constructor's argument; the DataTable constructor always sets it to
        /// false.
        /// </summary>
        private bool _isLogResults = true;

        private DateTime _startTime;

        private bool _resultIsTruncated = false;

        private int _resultRowsLoaded;

        public int ResultRowsLoaded
        {
            get { return _resultRowsLoaded; }
            set { _resultRowsLoaded = value; }
        }

        private int _resultRowsPerSecond;

        public int ResultRowsPerSecond

        {
            get { return _resultRowsPerSecond; }
            set { _resultRowsPerSecond = value; }
        }


        private double _resultElapsedSeconds;

        /// <summary>
        /// Created here so the DataTable constructor has a log to append to. usrInitialize and
        /// usrInitializeQueryToExport each replace it with a fresh instance.
        /// </summary>
        private clsLog _log = new clsLog();

        private string _name = string.Empty;

        private string _connectionString = string.Empty;

        private string _sql = string.Empty;

        private string _fileName = string.Empty;

        private string _tableName = string.Empty;

        /// <summary>
        /// Main result grid. usrInitialize removes, disposes and nulls it, and the tab compare
        /// commands hand this instance to clsApp.
        /// </summary>
        private sbDataGridView _dgvData = null;

        private sbDataGridView _dgvDataPivoted = null;

        /// <summary>
        /// Receives the table passed to the DataTable constructor.
        /// </summary>
        private DataTable _dtData = null;

        public bool usrIsSqlLogQuery = false;

        private OdbcConnection _snowflakeConnection = null;

        private QueryStateEnum _state;

        /// <summary>
        /// Publicly settable. Rename and both compare commands do nothing unless it equals
        /// Complete.
        /// </summary>
        public QueryStateEnum usrState
        {
            get { return _state; }
            set { _state = value; }
        }

        private bool _resultIsFrozen;

        private bool _isDetailVisible;

        private const int _resultHighlightIndexYellow = 0;
        private const int _resultHighlightIndexGreen = 1;
        private const int _resultHighlightIndexCyan = 2;
        private const int _resultHighlightIndexMagenta = 3;

        /// <summary>
        /// Default highlight colour, LemonChiffon until something assigns another.
        /// </summary>
        private Color _colorHighlight = Color.LemonChiffon;

        #endregion
        #region CONTROLS ------------------------------------------------------------------------------

        private IContainer components;
        private ContextMenuStrip cmsResult;
        private ToolStripMenuItem tsmiResultSumSelection;
        private ToolStripMenuItem tsmiResultSortAscending;
        private ToolStripMenuItem tsmiResultFilter;
        private ToolStripMenuItem tsmiResultSortDescending;
        private StatusStrip ssResult;
        private ToolStripStatusLabel tsslResult;
        private ToolStripStatusLabel tsslResultFilterLabel;
        private ToolStripStatusLabel tsslResultFilter;
        private ToolStripStatusLabel tsslResultSortLabel;
        private ToolStripStatusLabel tsslResultSort;
        private ToolStripStatusLabel tsslResultSizeLabel;
        private ToolStripStatusLabel tsslResultSize;
        private ToolStripStatusLabel tsslResultPosition;
        private ToolStripMenuItem tsmiCopySpecial;
        private ToolStripSeparator toolStripMenuItem4;
        private ContextMenuStrip cmsResultPivoted;
        private ToolStripMenuItem tsmiResultPivotedCopySpecial;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmiResultPivotedSumSelected;
        private ToolStripMenuItem tsmiResultPivot;
        private ToolStripMenuItem tsmiResultPivotedPivot;
        private ToolStripMenuItem tsmiResultFontFixedColumn;
        private Panel pnlResultFilterSort;
        private TextBox txtFilter;
        private Button btnApplyFilterSort;
        private TextBox txtSort;
        private ToolTip tipQuery;
        private Panel pnlData;
        private Panel pnlDataPivot;
        private Panel pnlDataNormal;
        private ToolStripMenuItem tsmiCopyColumnNameToClipboard;
        private LinkLabel lnkMSDNRowFilter;
        private LinkLabel lnkMSDNRowSort;
        private ContextMenuStrip cmsResultTab;
        private ToolStripMenuItem tsmiResultTabClose;
        private ToolStripMenuItem tsmiResultTabCloseAll;
        private ToolStripMenuItem tsmiResultTabCloseAllButActive;
        private ToolStripSeparator toolStripMenuItem10;
        private ToolStripMenuItem tsmiResultTabLock;
        private ToolStripMenuItem tsmiResultTabRename;
        private ToolStripButton tsbResultToggleDataText;
        private ToolStripButton tsbResultRerun;
        private ToolStripButton tsbResultPivot;
        private ToolStripButton tsbResultAdvancedSortingAndFiltering;
        private ToolStripButton tsbResultFilterSort;
        private ToolStripButton tsbResultReset;
        private ToolStripButton tsbResultColumnSizeFull;
        private ToolStripButton tsbResultColumnSizeDataOnly;
        private ToolStripButton tsbResultShowWhitespace;
        private ToolStripSeparator tssResultReset;
        private ToolStripButton tsbResultSaveText;
        private ToolStripButton tsbResultSaveDatabase;
        private ToolStripButton tsbResultHideNullColumns;
        private ToolStrip tsResult;
        private ToolStripButton tsbResultFind;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripMenuItem15;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem tsmiResultTabSelectLeftSideToCompare;
        private ToolStripMenuItem tsmiResultTabCompareToLeftSideSelection;
        private ToolStripSeparator toolStripMenuItem9;
        private Button btnClearFilterSort;
        private ToolStripSeparator toolStripSeparator2;
        private Panel pnlResultFind;
        private TextBox txtResultFind;
        private Button btnResultFindNext;
        private CheckBox chkResultFindSearchByColumn;
        private CheckBox chkResultFindIgnoreCase;
        private CheckBox chkResultFindActiveColumnOnly;
        private ToolStripSeparator toolStripSeparator5;
        private Button btnResultFindPrevious;
        private LinkLabel lnkMSDNRegularExpression;
        private Label lblResultFind;
        private Label lblResultFindMessage;
        private Label lblColor;
        private Button btnColor6;
        private Button btnColor5;
        private Button btnColor1;
        private Button btnColor4;
        private Button btnColor9;
        private Button btnColor7;
        private Button btnColor3;
        private Button btnColor2;
        private Button btnColor8;
        private TextBox txtSampleColor;
        private Button btnResultFormat;
        private CheckBox chkIsColorEntireRow;
        private CheckBox chkIsResetUnmatchedValues;
        private Button button11;
        private Button button10;
        private Button button9;
        private Button button8;
        private Button button7;
        private Button button6;
        private Button button5;
        private Button button4;
        private Button button3;
        private Button button2;
        private Button button1;
        private ToolStripMenuItem tsmiResultDistinctValuesToNewDataset;
        private Panel pnlResultFindFormat;
        private ToolStripMenuItem tsmiResultHighlightYellow;
        private ToolStripMenuItem tsmiResultHighlightMagenta;
        private ToolStripMenuItem tsmiResultHighlightCyan;
        private ToolStripMenuItem tsmiResultHighlightGreen;
        private ToolStripMenuItem tsmiResultHighlightNone;
        private Button btnResultHighlight;
        private Button btnResultHighlightMagenta;
        private Button btnResultHighlightGreen;
        private Button btnResultHighlightCyan;
        private Button btnResultHighlightYellow;
        private ImageList imgResultHighlight;
        private Label label1;
        private ToolStripMenuItem tsmiResultPivotedHighlightNone;
        private ToolStripMenuItem tsmiResultPivotedHighlightYellow;
        private ToolStripMenuItem tsmiResultPivotedHighlightGreen;
        private ToolStripMenuItem tsmiResultPivotedHighlightCyan;
        private ToolStripMenuItem tsmiResultPivotedHighlightMagenta;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripButton tsbResultShowHideDetail;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton tsbResultSaveExcel;
        private Splitter splDetail;
        private Panel pnlDataNormalDetail;
        private ToolStrip tsDataNormalDetail;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripButton tsbResultCopySpecialFixedWidth;
        private ToolStripButton tsbResultCopySpecialHTML;
        private StatusStrip ssResultPivot;
        private ToolStripStatusLabel tsslResultSumLabel;
        private ToolStripStatusLabel tsslResultSum;
        private ToolStripMenuItem tsmiResultProfile;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripStatusLabel tsslResultCountLabel;
        private ToolStripStatusLabel tsslResultCount;
        private ToolStripMenuItem tsmiResultCompareSelectedRows;
        private ToolStripStatusLabel tsslResultPivot;
        private ToolStripStatusLabel tsslResultPivotCountLabel;
        private ToolStripStatusLabel tsslResultPivotCount;
        private ToolStripStatusLabel tsslResultPivotSumLabel;
        private ToolStripStatusLabel tsslResultPivotSum;
        private ToolStripStatusLabel tsslResultPivotPosition;
        private ToolStripStatusLabel tsslResultPivotSizeLabel;
        private ToolStripStatusLabel tsslResultPivotSize;
        private ToolStripMenuItem tsmiResultFreeze;
        private ToolStripMenuItem tsmiResultFormatNumber_9990;
        private ToolStripMenuItem tsmiResultFormatNumber_9_990;
        private ToolStripMenuItem tsmiResultFormatNumber_9990_00;
        private ToolStripMenuItem tsmiResultFormatDate_yyyymmdd;
        private ToolStripMenuItem tsmiResultFormatDate_yyyymmdd_hhmmss;
        private ToolStripMenuItem tsmiResultFormatDate_yyyymmdd_hhmmss_fff;
        private ToolStripMenuItem tsmiResultFormatDate_mmddyyyy;
        private ToolStripMenuItem tsmiResultFormatDate_mmddyyyy_hhmmss;
        private ToolStripMenuItem tsmiResultFormatDate_mmddyyyy_hhmmss_fff;
        private ToolStripSeparator tsmiResultFormatDate_yyyymmdd_separator;
        private Splitter splPivotDetail;
        private Panel pnlDataPivotDetail;
        private ToolStrip tsDataPivotDetail;
        private ToolStripMenuItem tsmiResultCompareColorizeRows;
        private ToolStripSeparator tsmiResultFormatDate_mmddyyyy_separator;
        private ToolStripSeparator toolStripMenuItem11;
        private ToolStripSeparator tsmiResultFormatNumber_separator;
        private ToolStripSeparator toolStripMenuItem8;
        private SyntaxEditor stxLog;
        private SyntaxEditor stxDetail;
        private SyntaxEditor stxDetailPivot;
        private ToolStripButton tsbDataNormalDetailWrap;
        private ToolStripButton tsbDataPivotDetailWrap;
        private ToolStripButton tsbDataPivotDetailClose;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton tsbDataNormalDetailClose;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem tsmiResultSelectedCellDetail;
        private ToolStripMenuItem tsmiResultPivotedSelectedCellDetail;

        #endregion
        #region PRIVATE METHODS -----------------------------------------------------------------------


        private string _updateStatusMessage = string.Empty;

        /// <summary>
        /// Runs every time the tab menu opens, so its items match the current state. The lock item
        /// names the action a click would take, and comparing is enabled only after some tab has
        /// been picked as the left side.
        /// </summary>
        private void cmsResultTab_Opening(object sender, CancelEventArgs e)
        {
            if (IsLocked)
            {
                tsmiResultTabLock.Text = "Unlock";
            }
            else
            {
                tsmiResultTabLock.Text = "Lock";
            }

            if (clsApp.DataGridComparisonLeftSide == null)
            {
                tsmiResultTabSelectLeftSideToCompare.Enabled = true;
                tsmiResultTabCompareToLeftSideSelection.Enabled = false;
            }
            else
            {
                // Choosing a left side stays enabled once one exists, so an earlier choice can be
                // replaced by this tab.
                tsmiResultTabSelectLeftSideToCompare.Enabled = true;
                tsmiResultTabCompareToLeftSideSelection.Enabled = true;
            }

            // Rename is offered only for a finished query, matching the guard inside the rename
            // handler.
            tsmiResultTabRename.Enabled = (usrState == QueryStateEnum.Complete);

        }

        /// <summary>
        /// Clears the lock first, then cancels any command still running, then closes this window.
        /// </summary>
        private void tsmiResultTabClose_Click(object sender, EventArgs e)
        {
            this.IsLocked = false;
            CancelIfExecuting();
            Close();
        }

        /// <summary>
        /// Hands the work to the application's results container, which acts across all result tabs
        /// rather than just this one.
        /// </summary>
        private void tsmiResultTabCloseAll_Click(object sender, EventArgs e)
        {
            clsApp.AppForm.usrResults.usrCloseAll();
        }

        private void tsmiResultTabCloseAllButActive_Click(object sender, EventArgs e)
        {
            clsApp.AppForm.usrResults.usrCloseAllButActive();
        }

        private void tsmiResultTabLock_Click(object sender, EventArgs e)
        {
            // Flips the lock; the menu text is refreshed from this value the next time the menu
            // opens.
            this.IsLocked = !IsLocked;
        }

        private void tsmiResultTabRename_Click(object sender, EventArgs e)
        {
            // rename result tab 

            if (usrState != QueryStateEnum.Complete)
                return;

            // The dialog is seeded with the current tab text, and the using block disposes it
            // after the modal ShowDialog returns.
            using (frmRename frm = new frmRename(this.Text))
            {

                if (frm.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                    return;

                // Cancelling leaves the title alone, and a name equal to the current title skips
                // the assignment.
                if (frm.usrName != this.Text)
                {
                    this.Text = frm.usrName;
                }
            }
        }

        /// <summary>
        /// Stores this tab's grid and title in shared clsApp state, where a later compare from any
        /// tab reads them as the left side.
        /// </summary>
        private void tsmiResultTabSelectLeftSideToCompare_Click(object sender, EventArgs e)
        {
            if (usrState != QueryStateEnum.Complete)
                return;

            clsApp.DataGridComparisonLeftSide = this._dgvData;
            clsApp.DataGridComparisonLeftSideName = this.Text;
        }

        private void tsmiResultTabCompareToLeftSideSelection_Click(object sender, EventArgs e)
        {
            if (usrState != QueryStateEnum.Complete)
                return;

            // This tab becomes the right side, and RunDataGridComparison then works on both stored
            // grids.
            clsApp.DataGridComparisonRightSide = this._dgvData;
            clsApp.DataGridComparisonRightSideName = this.Text;
            clsApp.RunDataGridComparison();
        }

        #region INITIALIZE

        /// <summary>
        /// Builds a tab for a query that has not run yet. It hides the toolbar, filter/sort panel
        /// and find panel, stores the inputs, and writes the initial log. Running the query is a
        /// separate step started by usrSpinUp.
        /// </summary>
        public frmQuery(string name,
                        clsSQLStatementSet sqlStmtSet,
                        string connectionString,
                        bool isLogResults,
                        OdbcConnection snowflakeConnection)
        {
            InitializeComponent();

            ShowHint = DockState.Document;

            DockAreas = (DockAreas.Float | DockAreas.Document);

            Text = name;

            this.tsResult.Visible = false;

            _name = name;

            this.pnlResultFilterSort.Visible = false;

            this.pnlResultFind.Visible = false;

            this.lblResultFindMessage.Text = string.Empty;

            this.tsbResultFilterSort.Checked = false;

            this.tsbResultFind.Checked = false;

            // _sql keeps the SQL text written into the log header, while _set keeps the statement
            // set object itself.
            _sql = sqlStmtSet.SQL;
            _set = sqlStmtSet;

            _connectionString = connectionString;

            _snowflakeConnection = snowflakeConnection;

            _isLogResults = isLogResults;

            // Must come after _connectionString and _sql are assigned, because usrInitialize
            // writes both into the fresh log.
            usrInitialize();

            // Right-clicking this document's tab opens cmsResultTab, whose handlers are defined
            // above.
            TabPageContextMenuStrip = this.cmsResultTab;

            this.pnlData.Dock = DockStyle.Fill;
            this.pnlDataNormal.Dock = DockStyle.Fill;
            this.pnlDataPivot.Dock = DockStyle.Fill;
            // The log editor fills the window and is brought to the front, so the log is what
            // shows before any result grid exists.
            this.stxLog.Dock = DockStyle.Fill;
            this.stxLog.CanSplitHorizontally = false;
            this.stxLog.IsSelectionMarginVisible = false;
            // The log and both detail editors are made read-only; users can view and select their
            // text but not edit it.
            stxLog.Document.IsReadOnly = true;
            this.stxLog.BringToFront();
            this.stxDetail.CanSplitHorizontally = false;
            this.stxDetail.IsSelectionMarginVisible = false;
            this.stxDetail.Document.IsReadOnly = true;
            this.stxDetailPivot.CanSplitHorizontally = false;
            this.stxDetailPivot.IsSelectionMarginVisible = false;
            this.stxDetailPivot.Document.IsReadOnly = true;
        }

        /// <summary>
        /// Builds a tab around a DataTable that already exists, with log text supplied by the
        /// caller. Logging of results is turned off, and the statement set gets only a placeholder
        /// SQL.
        /// </summary>
        public frmQuery(string name,
                        DataTable datatable,
                        string log)
        {
            InitializeComponent();

            ShowHint = DockState.Document;

            DockAreas = (DockAreas.Float | DockAreas.Document);

            Text = name;

            this.tsResult.Visible = false;

            _name = name;

            this.pnlResultFilterSort.Visible = false;

            this.pnlResultFind.Visible = false;

            this.lblResultFindMessage.Text = string.Empty;

            this.tsbResultFilterSort.Checked = false;

            this.tsbResultFind.Checked = false;

            _isLogResults = false;

            _dtData = datatable;

            // Appends to the log created by the field initializer. usrInitialize is not called
            // here, so no CONNECTION or QUERY header blocks are written.
            _log.AppendText(log);

            _set = new clsSQLStatementSet();
            // Placeholder statement text, so usrSet.SQL is not empty for a tab that never ran a
            // query.
            _set.SQL = "{{DATATABLE}}";

            // Rerun is hidden because a tab built from a DataTable has no query to run again.
            this.tsbResultRerun.Visible = false;

            TabPageContextMenuStrip = this.cmsResultTab;

            this.pnlData.Dock = DockStyle.Fill;
            this.pnlDataNormal.Dock = DockStyle.Fill;
            this.pnlDataPivot.Dock = DockStyle.Fill;
            this.stxLog.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Resets the tab to the New state. It rebuilds the log, drops any result grids, clears the
        /// status labels and hides the status strip, so results from an earlier run do not remain.
        /// </summary>
        private void usrInitialize()
        {
            tsbResultToggleDataText.Text = "log";
            // The data/log toggle starts labelled "log" and disabled; there is no data view to
            // switch to before results exist.
            this.tsbResultToggleDataText.Enabled = false;

            _state = QueryStateEnum.New;

            _log = new clsLog();
            // The log always begins with a CONNECTION block and then a QUERY block, each followed
            // by a blank line.
            _log.AppendHeaderBlock("CONNECTION");
            _log.AppendLine(_connectionString);
            _log.AppendLine();
            _log.AppendHeaderBlock("QUERY");
            _log.AppendLine(_sql);
            _log.AppendLine();

            this.stxLog.Text = _log.ToString();
            // Setting both selection offsets to 0 collapses the selection and puts the caret at
            // the start of the log text.
            this.stxLog.ActiveView.Selection.StartOffset = 0;
            this.stxLog.ActiveView.Selection.EndOffset = 0;
            
            stxLog.Visible = true;

            // The main grid is removed from the form, disposed, detached from its four event
            // handlers and nulled, so a later load creates a new one.
            if (_dgvData != null)
            {
                Controls.Remove(_dgvData);
                _dgvData.Dispose();
                _dgvData.KeyDown -= _dgvData_KeyDown;
                _dgvData.MouseDown -= _dgvData_MouseDown;
                _dgvData.MouseUp -= _dgvData_MouseUp;
                _dgvData.SelectionChanged -= new EventHandler(_dgvData_SelectionChanged);
                _dgvData = null;
            }
            // The pivoted grid is removed, disposed and nulled in the same way; no handlers are
            // detached from it here.
            if (_dgvDataPivoted != null)
            {
                Controls.Remove(_dgvDataPivoted);
                _dgvDataPivoted.Dispose();
                _dgvDataPivoted = null;
            }


            tsslResult.Text = string.Empty;

            // Filter and sort labels show "none" until a filter or sort is applied.
            usrStatusbarFilterText = _NONE;
            usrStatusbarSortText = _NONE;

            tsslResultSize.Text = string.Empty;
            tsslResultPosition.Text = string.Empty;

            tsslResultPivotSize.Text = string.Empty;
            tsslResultPivotPosition.Text = string.Empty;

            // The status strip stays hidden until results exist to describe.
            ssResult.Visible = false;
        }

        /// <summary>
        /// Resets the state and rebuilds the log in the same way as usrInitialize. It leaves the
        /// grids, status labels and the toggle button's text as they are.
        /// </summary>
        private void usrInitializeQueryToExport()
        {
            this.tsbResultToggleDataText.Enabled = false;

            _state = QueryStateEnum.New;

            _log = new clsLog();
            _log.AppendHeaderBlock("CONNECTION");
            _log.AppendLine(_connectionString);
            _log.AppendLine();
            _log.AppendHeaderBlock("QUERY");
            _log.AppendLine(_sql);
            _log.AppendLine();

            this.stxLog.Text = _log.ToString();
            this.stxLog.ActiveView.Selection.StartOffset = 0;
            this.stxLog.ActiveView.Selection.EndOffset = 0;
            stxLog.Visible = true;

            ssResult.Visible = false;
        }

        #endregion


        /// <summary>
        /// Runs on a worker thread. Control.Invoke runs the handler on the form's UI thread and
        /// blocks until it returns, so the caller waits for the user's answer. With no subscriber
        /// the answer is false.
        /// </summary>
        public bool usrInvokeConfirmActionQuery()
        {
            if (QueryConfirmActionQuery == null)
                return false;

            // Invoke returns object; the handler's result must be a boxed bool for this cast to
            // succeed.
            return (bool)this.Invoke(QueryConfirmActionQuery, this);
        }

        /// <summary>
        /// Same pattern as usrInvokeConfirmActionQuery, but it also passes a message to the handler
        /// and raises QueryConfirmTransaction.
        /// </summary>
        public bool usrInvokeConfirmTransaction(string message)
        {
            if (QueryConfirmTransaction == null)
                return false;

            return (bool)this.Invoke(QueryConfirmTransaction, this, message);
        }

        #region THREADING

        private Thread _thread;

        /// <summary>
        /// Each call creates and starts a new thread running Start and replaces the reference held
        /// in _thread.
        /// </summary>
        public void usrSpinUp()
        {
            // Create the thread object. This does not start the thread.
            ThreadStart job = new ThreadStart(Start);
            _thread = new Thread(job);

            // Start the thread.
            _thread.Start();
        }

        /// <summary>
        /// Entry point of the worker thread; Execute does the actual work.
        /// </summary>
        private void Start()
        {
            try
            {
                Execute();
                // _thread is cleared only when Execute finishes without throwing.
                _thread = null;
            }
            catch (Exception ex)
            {
                // A ThreadAbortException ends the thread with no message and no close; any other
                // exception shows an error box and then closes the tab.
                if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    clsApp.AppMessageBoxError(ex.Message);
                    // Close must run on the UI thread, so it is invoked through the main
                    // application form instead of being called directly from this worker thread.
                    clsApp.AppForm.Invoke(new MethodInvoker(Close)); // closed on the UI thread
                }
            }
        }

        #endregion

        #endregion
    }
}
