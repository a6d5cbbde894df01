namespace dbView
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileNewQueryBuilder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileNewModelBuilder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileOpenRecent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileSaveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiQueryExecute = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiQueryExecuteAsProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiViewDatabases = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiViewResults = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDatabaseOpenSQLite = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDatabaseOpenConnectionString = new System.Windows.Forms.ToolStripMenuItem();
            this.ssMain = new System.Windows.Forms.StatusStrip();
            this.tsslStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.vS2005Theme1 = new WeifenLuo.WinFormsUI.Docking.VS2005Theme();
            this.tmrStatus = new System.Windows.Forms.Timer(this.components);
            this.msMain.SuspendLayout();
            this.ssMain.SuspendLayout();
            this.SuspendLayout();
            //
            // msMain
            //
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiQuery,
            this.tsmiView,
            this.tsmiDatabase});
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.Size = new System.Drawing.Size(1024, 24);
            this.msMain.TabIndex = 0;
            //
            // tsmiFile
            //
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFileNew,
            this.tsmiFileNewQueryBuilder,
            this.tsmiFileNewModelBuilder,
            this.toolStripSeparator1,
            this.tsmiFileOpen,
            this.tsmiFileOpenRecent,
            this.toolStripSeparator2,
            this.tsmiFileSave,
            this.tsmiFileSaveAs,
            this.tsmiFileSaveAll,
            this.toolStripSeparator3,
            this.tsmiFileClose,
            this.tsmiFileCloseAll});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Text = "&File";
            //
            // tsmiFileNew
            //
            this.tsmiFileNew.Name = "tsmiFileNew";
            this.tsmiFileNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.tsmiFileNew.Text = "&New";
            this.tsmiFileNew.Click += new System.EventHandler(this.tsmiFileNew_Click);
            //
            // tsmiFileNewQueryBuilder
            //
            this.tsmiFileNewQueryBuilder.Name = "tsmiFileNewQueryBuilder";
            this.tsmiFileNewQueryBuilder.Text = "New &Query Builder";
            this.tsmiFileNewQueryBuilder.Click += new System.EventHandler(this.tsmiFileNewQueryBuilder_Click);
            //
            // tsmiFileNewModelBuilder
            //
            this.tsmiFileNewModelBuilder.Name = "tsmiFileNewModelBuilder";
            this.tsmiFileNewModelBuilder.Text = "New &Model Builder";
            this.tsmiFileNewModelBuilder.Click += new System.EventHandler(this.tsmiFileNewModelBuilder_Click);
            //
            // tsmiFileOpen
            //
            this.tsmiFileOpen.Name = "tsmiFileOpen";
            this.tsmiFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.tsmiFileOpen.Text = "&Open ...";
            this.tsmiFileOpen.Click += new System.EventHandler(this.tsmiFileOpen_Click);
            //
            // tsmiFileOpenRecent
            //
            this.tsmiFileOpenRecent.Name = "tsmiFileOpenRecent";
            this.tsmiFileOpenRecent.Text = "Open &Recent ...";
            this.tsmiFileOpenRecent.Click += new System.EventHandler(this.tsmiFileOpenRecent_Click);
            //
            // tsmiFileSave
            //
            this.tsmiFileSave.Name = "tsmiFileSave";
            this.tsmiFileSave.Text = "&Save";
            this.tsmiFileSave.Click += new System.EventHandler(this.tsmiFileSave_Click);
            //
            // tsmiFileSaveAs
            //
            this.tsmiFileSaveAs.Name = "tsmiFileSaveAs";
            this.tsmiFileSaveAs.Text = "Save &As ...";
            this.tsmiFileSaveAs.Click += new System.EventHandler(this.tsmiFileSaveAs_Click);
            //
            // tsmiFileSaveAll
            //
            this.tsmiFileSaveAll.Name = "tsmiFileSaveAll";
            this.tsmiFileSaveAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.S)));
            this.tsmiFileSaveAll.Text = "Save A&ll";
            this.tsmiFileSaveAll.Click += new System.EventHandler(this.tsmiFileSaveAll_Click);
            //
            // tsmiFileClose
            //
            this.tsmiFileClose.Name = "tsmiFileClose";
            this.tsmiFileClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
            this.tsmiFileClose.Text = "&Close";
            this.tsmiFileClose.Click += new System.EventHandler(this.tsmiFileClose_Click);
            //
            // tsmiFileCloseAll
            //
            this.tsmiFileCloseAll.Name = "tsmiFileCloseAll";
            this.tsmiFileCloseAll.Text = "Close All";
            this.tsmiFileCloseAll.Click += new System.EventHandler(this.tsmiFileCloseAll_Click);
            //
            // tsmiQuery
            //
            this.tsmiQuery.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiQueryExecute,
            this.tsmiQueryExecuteAsProfile});
            this.tsmiQuery.Name = "tsmiQuery";
            this.tsmiQuery.Text = "&Query";
            //
            // tsmiQueryExecute
            //
            this.tsmiQueryExecute.Name = "tsmiQueryExecute";
            this.tsmiQueryExecute.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F5)));
            this.tsmiQueryExecute.Text = "&Execute";
            this.tsmiQueryExecute.Click += new System.EventHandler(this.tsmiQueryExecute_Click);
            //
            // tsmiQueryExecuteAsProfile
            //
            this.tsmiQueryExecuteAsProfile.Name = "tsmiQueryExecuteAsProfile";
            this.tsmiQueryExecuteAsProfile.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.tsmiQueryExecuteAsProfile.Text = "Execute As &Profile";
            this.tsmiQueryExecuteAsProfile.Click += new System.EventHandler(this.tsmiQueryExecuteAsProfile_Click);
            //
            // tsmiView
            //
            this.tsmiView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiViewDatabases,
            this.tsmiViewResults});
            this.tsmiView.Name = "tsmiView";
            this.tsmiView.Text = "&View";
            //
            // tsmiViewDatabases
            //
            this.tsmiViewDatabases.Name = "tsmiViewDatabases";
            this.tsmiViewDatabases.Text = "&Databases";
            this.tsmiViewDatabases.Click += new System.EventHandler(this.tsmiViewDatabases_Click);
            //
            // tsmiViewResults
            //
            this.tsmiViewResults.Name = "tsmiViewResults";
            this.tsmiViewResults.Text = "&Results";
            this.tsmiViewResults.Click += new System.EventHandler(this.tsmiViewResults_Click);
            //
            // tsmiDatabase
            //
            this.tsmiDatabase.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDatabaseOpenSQLite,
            this.tsmiDatabaseOpenConnectionString});
            this.tsmiDatabase.Name = "tsmiDatabase";
            this.tsmiDatabase.Text = "&Database";
            //
            // tsmiDatabaseOpenSQLite
            //
            this.tsmiDatabaseOpenSQLite.Name = "tsmiDatabaseOpenSQLite";
            this.tsmiDatabaseOpenSQLite.Text = "Open &SQLite File ...";
            this.tsmiDatabaseOpenSQLite.Click += new System.EventHandler(this.tsmiDatabaseOpenSQLite_Click);
            //
            // tsmiDatabaseOpenConnectionString
            //
            this.tsmiDatabaseOpenConnectionString.Name = "tsmiDatabaseOpenConnectionString";
            this.tsmiDatabaseOpenConnectionString.Text = "Open &Connection String ...";
            this.tsmiDatabaseOpenConnectionString.Click += new System.EventHandler(this.tsmiDatabaseOpenConnectionString_Click);
            //
            // ssMain
            //
            this.ssMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslStatus});
            this.ssMain.Location = new System.Drawing.Point(0, 746);
            this.ssMain.Name = "ssMain";
            this.ssMain.Size = new System.Drawing.Size(1024, 22);
            this.ssMain.TabIndex = 2;
            //
            // tsslStatus
            //
            this.tsslStatus.Name = "tsslStatus";
            this.tsslStatus.Spring = true;
            this.tsslStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // dockPanel
            //
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.Color.FromArgb(239, 239, 242);
            this.dockPanel.Location = new System.Drawing.Point(0, 24);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(1024, 722);
            this.dockPanel.TabIndex = 1;
            this.dockPanel.Theme = this.vS2005Theme1;
            //
            // tmrStatus
            //
            this.tmrStatus.Tick += new System.EventHandler(this.tmrStatus_Tick);
            //
            // frmMain
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.ssMain);
            this.Controls.Add(this.msMain);
            this.MainMenuStrip = this.msMain;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "dbView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.ssMain.ResumeLayout(false);
            this.ssMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip msMain;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileNew;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileNewQueryBuilder;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileNewModelBuilder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileOpenRecent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileSave;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileSaveAs;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileSaveAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileClose;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileCloseAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiQuery;
        private System.Windows.Forms.ToolStripMenuItem tsmiQueryExecute;
        private System.Windows.Forms.ToolStripMenuItem tsmiQueryExecuteAsProfile;
        private System.Windows.Forms.ToolStripMenuItem tsmiView;
        private System.Windows.Forms.ToolStripMenuItem tsmiViewDatabases;
        private System.Windows.Forms.ToolStripMenuItem tsmiViewResults;
        private System.Windows.Forms.ToolStripMenuItem tsmiDatabase;
        private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseOpenSQLite;
        private System.Windows.Forms.ToolStripMenuItem tsmiDatabaseOpenConnectionString;
        private System.Windows.Forms.StatusStrip ssMain;
        private System.Windows.Forms.ToolStripStatusLabel tsslStatus;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private WeifenLuo.WinFormsUI.Docking.VS2005Theme vS2005Theme1;
        private System.Windows.Forms.Timer tmrStatus;
    }
}
