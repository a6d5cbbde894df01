/*
 * Runs the main window as a dock panel, with a databases pane docked left, a results pane docked
 * bottom, and SQL, query-builder and model-builder documents in the document area. The menu
 * handlers forward to clsApp. The public app* methods run SQL by parsing text into a statement set
 * and passing it, with the active database's connection string and Snowflake ODBC connection, to
 * the results pane, which they then reveal. Each change of active document re-syncs the window
 * title and the SQL document's database with clsApp.ActiveDatabase. Opening a path that is already
 * open reuses that document, and closing the window stops as soon as any document refuses to
 * close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DaldaTra.Common;
using DaldaTra.Database;
using DaldaTra.SQL;
using DaldaTra.SQLEditor;
using WeifenLuo.WinFormsUI.Docking;
using dbView.Components.Database;
using dbView.Components.Documents;
using dbView.Components.Documents.ModelBuilder;
using dbView.Components.Documents.QueryBuilder;
using dbView.Components.Result;
using dbView.Database;

namespace dbView
{
    /// <summary>
    /// The main window: the databases pane on the left, the results pane at the bottom and the
    /// documents (SQL files, query and model builders) in the middle; the menus and the status bar.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Both panes are created with the window and live as long as it does; the constructor
        /// docks them, and usrDatabases and usrResults hand them out.
        /// </summary>
        private frmDatabases _databases = new frmDatabases();
        private frmResults _results = new frmResults();
        /// <summary>
        /// One counter serves all three kinds of new document, so numbers rise across kinds: after
        /// "Query 1", a new SQL file is numbered 2; this class only ever increments it.
        /// </summary>
        private int _newDocumentCount;

        public frmMain()
        {
            InitializeComponent();

            // Docking needs dockPanel, so these calls must follow InitializeComponent.
            _databases.Show(this.dockPanel, DockState.DockLeft);
            _results.Show(this.dockPanel, DockState.DockBottom);
            clsApp.DataBaseColumnSearchForm = new frmDatabaseColumnSearch();
            // After this, every switch of active document refreshes the title and the active SQL
            // file's database through appSetSelectedDatabase.
            this.dockPanel.ActiveDocumentChanged += new EventHandler(this.dockPanel_ActiveDocumentChanged);
        }

        private void dockPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            appSetSelectedDatabase();
        }

        public frmDatabases usrDatabases
        {
            get { return _databases; }
        }

        public frmResults usrResults
        {
            get { return _results; }
        }

        #region status bar

        public void usrStatusShowBusy(string message)
        {
            // DoEvents lets the label and the wait cursor repaint before the caller starts its
            // blocking work; usrStatusClear undoes both.
            tsslStatus.Text = message;
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
        }

        /// <summary>
        /// The status timer is left running, so a message shown earlier by usrStatusShowMsg can
        /// still be cleared when it ticks.
        /// </summary>
        public void usrStatusClear()
        {
            tsslStatus.Text = string.Empty;
            Cursor = Cursors.Default;
        }

        /// <summary>Shows the message for the given number of seconds.</summary>
        public void usrStatusShowMsg(string message, int seconds)
        {
            tsslStatus.Text = message;
            // Stopping first restarts the countdown, so a newer message gets its full time;
            // Math.Max raises zero or negative seconds to one, e.g. 0 gives 1000 ms and 5 gives
            // 5000 ms.
            tmrStatus.Stop();
            tmrStatus.Interval = Math.Max(1, seconds) * 1000;
            tmrStatus.Start();
        }

        private void tmrStatus_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot: it stops on its first tick, so the message is cleared once.
            tmrStatus.Stop();
            tsslStatus.Text = string.Empty;
        }

        #endregion

        #region what is active

        public frmDatabase appActiveDatabase
        {
            get { return _databases.usrActiveDatabase; }
        }

        public IDocument appActiveFile
        {
            // Null when no document is active or the active one is not an IDocument.
            get { return dockPanel.ActiveDocument as IDocument; }
        }

        public IEnumerable<IDockContent> appDocuments
        {
            get { return dockPanel.Documents; }
        }

        /// <summary>The active database goes with the active SQL document and shows in the title.</summary>
        public void appSetSelectedDatabase()
        {
            clsDatabase database = clsApp.ActiveDatabase;
            // With no active database the title is just the application name; otherwise it reads
            // "name - database".
            Text = database == null ? clsApp.AppName : string.Format("{0} - {1}", clsApp.AppName, database.Name);
            frmSqlFile sqlFile = dockPanel.ActiveDocument as frmSqlFile;
            // The database is assigned only when there is one, so a SQL document keeps its
            // previous database while none is active.
            if (sqlFile != null && database != null)
            {
                sqlFile.usrDatabase = database;
            }
        }

        #endregion

        #region running queries

        /// <summary>
        /// Callers stop when this returns false; the message tells the user why nothing ran.
        /// </summary>
        private bool usrCheckActiveDatabase()
        {
            if (clsApp.ActiveDatabase != null) { return true; }
            clsApp.AppMessageBoxInfo("Please open a database first (Database > Open).");
            return false;
        }

        /// <summary>Runs the active document's selection, or the statement at its caret, on the active database.</summary>
        public void appExecuteCurrentQuery()
        {
            IDocument document = appActiveFile;
            // The document is checked first, so with no document nothing is shown at all; the
            // database message appears only when a document is open.
            if (document == null || !usrCheckActiveDatabase()) { return; }
            string sql = document.usrSqlText;
            // Whitespace-only text runs nothing and shows no message.
            if (sql.Trim().Length == 0) { return; }
            // Statements from the editor are run with logging on.
            appExecuteQuery(clsParser.ParseIntoSqlStatements(sql), true);
        }

        /// <summary>Runs the query, then shows the quick profile of its result.</summary>
        public void appExecuteQueryAsProfile(string sql)
        {
            if (!usrCheckActiveDatabase()) { return; }
            clsDatabase database = clsApp.ActiveDatabase;
            // The profile path passes the active database's connection string and Snowflake ODBC
            // connection explicitly rather than going through appExecuteQuery.
            _results.usrExecuteQueryAsProfile(clsParser.ParseIntoSqlStatements(sql), database.ConnectionString, database.SnowflakeOdbcConnection);
            appRevealResults();
        }

        public void appExecuteCurrentQueryAsProfile()
        {
            IDocument document = appActiveFile;
            // Empty text or no document returns before the database check;
            // appExecuteQueryAsProfile then does that check.
            if (document == null || document.usrSqlText.Trim().Length == 0) { return; }
            appExecuteQueryAsProfile(document.usrSqlText);
        }

        /// <summary>
        /// This overload does no active-database check, so callers can run statements on any
        /// connection they name.
        /// </summary>
        public void appExecuteQuery(clsSQLStatementSet sqlStmtSet, string connectionString, bool isLogResults, OdbcConnection snowflakeConnection)
        {
            _results.usrExecuteQuery(sqlStmtSet, connectionString, isLogResults, snowflakeConnection);
            appRevealResults();
        }

        /// <summary>Runs the statements on the active database.</summary>
        public void appExecuteQuery(clsSQLStatementSet sqlStmtSet, bool isLogResults)
        {
            if (!usrCheckActiveDatabase()) { return; }
            // Both connection values come from the same active database, which the check above
            // guarantees is set.
            appExecuteQuery(sqlStmtSet, clsApp.ActiveDatabase.ConnectionString, isLogResults, clsApp.ActiveDatabase.SnowflakeOdbcConnection);
        }

        /// <summary>
        /// A named, dedicated run on the given connection; like the other run methods it reveals
        /// the results pane afterwards.
        /// </summary>
        public void appExecuteDedicatedQuery(clsSQLStatementSet sqlStmtSet, string connectionString, bool isLogResults, string name, OdbcConnection snowflakeConnection)
        {
            _results.usrExecuteDedicatedQuery(sqlStmtSet, connectionString, isLogResults, name, snowflakeConnection);
            appRevealResults();
        }

        /// <summary>
        /// Each appResultsShow* method hands ready-made content to the results pane and then brings
        /// it into view.
        /// </summary>
        public void appResultsShowDataTable(string name, DataTable datatable, string log)
        {
            _results.usrShowDataTable(name, datatable, log);
            appRevealResults();
        }

        public void appResultsShowHtml(string name, string html)
        {
            _results.usrShowHtml(name, html);
            appRevealResults();
        }

        public void appResultsShowText(string name, string text)
        {
            _results.usrShowText(name, text);
            appRevealResults();
        }

        public void appStartResultManager()
        {
            _results.usrStartMonitoring();
        }

        public void appRevealDatabases()
        {
            // Show brings a hidden pane back, and Activate then gives it focus.
            _databases.Show();
            _databases.Activate();
        }

        public void appRevealResults()
        {
            _results.usrReveal();
        }

        #endregion

        #region documents

        private void usrShowDocument(DockContent document)
        {
            document.Show(dockPanel, DockState.Document);
        }

        public void appFileNewQueryBuilder()
        {
            // Pre-increment makes the first document number 1.
            usrShowDocument(new frmQueryBuilder { Text = "Query " + (++_newDocumentCount) });
        }

        public void appFileNewModelBuilder()
        {
            usrShowDocument(new frmModelBuilder { Text = "Model " + (++_newDocumentCount) });
        }

        /// <summary>A new SQL document with the given text, set to the active database.</summary>
        public void appFileNew(string content)
        {
            frmSqlFile document = new frmSqlFile();
            document.Text = clsApp.NewDocumentName + " " + (++_newDocumentCount);
            // The flag is cleared after the text is set, so a new document always starts
            // unmodified whatever its content.
            document.usrSQLEditor.usrText = content;
            document.usrIsModified = false;
            // May be null when no database is open; the document then has no database until one is
            // selected.
            document.usrDatabase = clsApp.ActiveDatabase;
            usrShowDocument(document);
        }

        public void appFileNew()
        {
            appFileNew(string.Empty);
        }

        public void appFileOpen()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "SQL files (*.sql)|*.sql|Models (*.mdl)|*.mdl|All files (*.*)|*.*";
                // The dialog starts in the folder that appFileOpen and the save dialog last
                // recorded.
                dlg.InitialDirectory = clsAppSettings.dbView_Application_LastSaveFolder;
                if (dlg.ShowDialog(this) != DialogResult.OK) { return; }
                appFileOpen(dlg.FileName);
            }
        }

        /// <summary>Picks a file from the recent-file list and opens it.</summary>
        public void appFileOpenRecent()
        {
            // The recent list is shown in a throwaway modal form; an empty list gets a message
            // instead.
            List<string> files = clsAppSettings.dbView_RecentFiles;
            if (files.Count == 0)
            {
                clsApp.AppMessageBoxInfo("No recent files");
                return;
            }
            using (Form frm = new Form())
            {
                ListBox lst = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
                lst.Items.AddRange(files.ToArray());
                // The first entry is preselected, so pressing Enter opens it.
                lst.SelectedIndex = 0;
                // Setting DialogResult on a modal form closes it, so a double-click acts like the
                // Open button.
                lst.DoubleClick += (s, e) => frm.DialogResult = DialogResult.OK;
                Button ok = new Button { Text = "Open", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                frm.Controls.Add(lst);
                frm.Controls.Add(ok);
                frm.AcceptButton = ok;
                frm.Text = "Open Recent";
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.Size = new System.Drawing.Size(600, 350);
                if (frm.ShowDialog(this) != DialogResult.OK || lst.SelectedItem == null) { return; }
                appFileOpen((string)lst.SelectedItem);
            }
        }

        /// <summary>Opens a .mdl file in the model builder and any other file in the SQL editor; it joins the recent files.</summary>
        public void appFileOpen(string filePath)
        {
            // A missing file shows an error and leaves the recent-file list as it is.
            if (!File.Exists(filePath))
            {
                clsApp.AppMessageBoxError("File not found: " + filePath);
                return;
            }
            // Paths are compared as case-insensitive strings, so an open file is activated instead
            // of being opened twice; differently spelled paths to one file, such as relative and
            // full, are not matched.
            foreach (IDocument open in dockPanel.Documents.OfType<IDocument>())
            {
                if (string.Equals(open.usrFilePath, filePath, StringComparison.OrdinalIgnoreCase))
                {
                    ((DockContent)open).Activate();
                    return;
                }
            }

            // The extension is lower-cased, so "A.MDL" also opens in the model builder.
            if (Path.GetExtension(filePath).ToLower() == ".mdl")
            {
                frmModelBuilder model = new frmModelBuilder();
                // The model builder is shown before it loads the file.
                usrShowDocument(model);
                model.usrOpen(filePath);
            }
            else
            {
                frmSqlFile document = new frmSqlFile(filePath);
                document.usrDatabase = clsApp.ActiveDatabase;
                usrShowDocument(document);
            }
            // Both branches record the folder and the recent-file entry, and only after the file
            // was found.
            clsAppSettings.dbView_Application_LastSaveFolder = Path.GetDirectoryName(filePath);
            clsAppSettings.dbView_RecentFileInsertUpdate(DateTime.Now, filePath);
        }

        public void appFileClose()
        {
            IDocument document = appActiveFile;
            if (document != null) { document.Close(); }
        }

        /// <summary>Closes every document (but the active one, when asked); a document whose closing is canceled stays.</summary>
        public void appFileCloseAll(bool isKeepActiveDocumentOpen)
        {
            // The active document is captured before any closing changes it, and the array
            // snapshot keeps the loop valid while closed documents leave the panel; a document
            // whose close is canceled stays, and the loop goes on.
            IDockContent active = dockPanel.ActiveDocument;
            foreach (IDockContent content in dockPanel.DocumentsToArray().Reverse())
            {
                if (isKeepActiveDocumentOpen && content == active) { continue; }
                ((DockContent)content).Close();
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Documents are closed in reverse order; if one is still not disposed afterwards, its
            // close was refused, so the whole window close is canceled and the remaining documents
            // stay open.
            foreach (DockContent content in dockPanel.DocumentsToArray().Reverse().Cast<DockContent>())
            {
                content.Close();
                if (!content.IsDisposed)
                {
                    e.Cancel = true;
                    return;
                }
            }
            // Running results are canceled only once every document has closed.
            _results.usrCancelAndCloseAll();
        }

        #endregion

        #region menus

        private void tsmiFileNew_Click(object sender, EventArgs e)
        {
            clsApp.FileNew();
        }

        private void tsmiFileNewQueryBuilder_Click(object sender, EventArgs e)
        {
            clsApp.FileNewQueryBuilder();
        }

        private void tsmiFileNewModelBuilder_Click(object sender, EventArgs e)
        {
            clsApp.FileNewModelBuilder();
        }

        private void tsmiFileOpen_Click(object sender, EventArgs e)
        {
            clsApp.FileOpen();
        }

        private void tsmiFileOpenRecent_Click(object sender, EventArgs e)
        {
            clsApp.FileOpenRecent();
        }

        private void tsmiFileSave_Click(object sender, EventArgs e)
        {
            clsApp.FileSave();
        }

        private void tsmiFileSaveAs_Click(object sender, EventArgs e)
        {
            clsApp.FileSaveAs();
        }

        private void tsmiFileSaveAll_Click(object sender, EventArgs e)
        {
            clsApp.FileSaveAll();
        }

        private void tsmiFileClose_Click(object sender, EventArgs e)
        {
            clsApp.FileClose();
        }

        private void tsmiFileCloseAll_Click(object sender, EventArgs e)
        {
            // False closes every document, the active one included.
            clsApp.FileCloseAll(false);
        }

        private void tsmiQueryExecute_Click(object sender, EventArgs e)
        {
            clsApp.ExecuteCurrentQuery();
        }

        private void tsmiQueryExecuteAsProfile_Click(object sender, EventArgs e)
        {
            clsApp.ExecuteCurrentQueryAsProfile();
        }

        private void tsmiViewDatabases_Click(object sender, EventArgs e)
        {
            clsApp.RevealDatabases();
        }

        private void tsmiViewResults_Click(object sender, EventArgs e)
        {
            clsApp.RevealResults();
        }

        private void tsmiDatabaseOpenSQLite_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "SQLite databases (*.sqlite;*.db;*.sqlite3)|*.sqlite;*.db;*.sqlite3|All files (*.*)|*.*";
                if (dlg.ShowDialog(this) != DialogResult.OK) { return; }
                // The chosen file becomes a SQLite connection string and opens in the databases
                // pane.
                _databases.usrDatabaseOpen(clsDb.BuildConnectionStringSQLite(dlg.FileName, false));
            }
        }

        private void tsmiDatabaseOpenConnectionString_Click(object sender, EventArgs e)
        {
            using (Form frm = new Form())
            {
                TextBox txt = new TextBox { Dock = DockStyle.Top };
                Label lbl = new Label { Dock = DockStyle.Top, Height = 36, Text = "Connection string, its kind before the colon (SQLITE:, ODBC:, POSTGRESQL:, SQLSERVER:, ADO:)" };
                Button ok = new Button { Text = "Open", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                frm.Controls.Add(txt);
                frm.Controls.Add(lbl);
                frm.Controls.Add(ok);
                frm.AcceptButton = ok;
                frm.Text = "Open Database";
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.Size = new System.Drawing.Size(640, 140);
                // Text is trimmed, and an empty entry opens nothing; the kind prefix named in the
                // label stays part of the string passed on.
                if (frm.ShowDialog(this) != DialogResult.OK || txt.Text.Trim().Length == 0) { return; }
                _databases.usrDatabaseOpen(txt.Text.Trim());
            }
        }

        #endregion
    }
}
