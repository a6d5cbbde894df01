namespace dbView.Components.Documents
{
    partial class frmSqlFile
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSqlFile));
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.cmsEditorTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiEditorTabSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiEditorTabCopyFullPath = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiEditorTabClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditorTabCloseAllDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditorTabCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiEditorTabOpenContainingFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditorTabOpenCommandPrompt = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiEditorTabInvokeGitDiffTool = new System.Windows.Forms.ToolStripMenuItem();
            this.sqlEditor = new DaldaTra.SQLEditor.sbSQLEditor();
            this.cmsEditorTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "sql";
            this.saveFileDialog.Filter = "SQL Files (*.sql)|*.sql|All Files (*.*)|*.*";
            // 
            // cmsEditorTab
            // 
            this.cmsEditorTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEditorTabSave,
            this.toolStripMenuItem2,
            this.tsmiEditorTabCopyFullPath,
            this.toolStripMenuItem1,
            this.tsmiEditorTabClose,
            this.tsmiEditorTabCloseAllDocuments,
            this.tsmiEditorTabCloseAllButThis,
            this.toolStripMenuItem5,
            this.tsmiEditorTabOpenContainingFolder,
            this.tsmiEditorTabOpenCommandPrompt,
            this.toolStripMenuItem6,
            this.tsmiEditorTabInvokeGitDiffTool});
            this.cmsEditorTab.Name = "cmsEditorTab";
            this.cmsEditorTab.Size = new System.Drawing.Size(211, 204);
            this.cmsEditorTab.Opening += new System.ComponentModel.CancelEventHandler(this.cmsEditorTab_Opening);
            // 
            // tsmiEditorTabSave
            // 
            this.tsmiEditorTabSave.Image = global::dbView.Properties.Resources.app_file_save;
            this.tsmiEditorTabSave.Name = "tsmiEditorTabSave";
            this.tsmiEditorTabSave.Size = new System.Drawing.Size(210, 22);
            this.tsmiEditorTabSave.Text = "Save";
            this.tsmiEditorTabSave.ToolTipText = "save SQL file";
            this.tsmiEditorTabSave.Click += new System.EventHandler(this.tsmiEditorTabSave_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(207, 6);
            // 
            // tsmiEditorTabCopyFullPath
            // 
            this.tsmiEditorTabCopyFullPath.Name = "tsmiEditorTabCopyFullPath";
            this.tsmiEditorTabCopyFullPath.Size = new System.Drawing.Size(210, 22);
            this.tsmiEditorTabCopyFullPath.Text = "Copy Full Path";
            this.tsmiEditorTabCopyFullPath.ToolTipText = "Copy full file path to clipboard";
            this.tsmiEditorTabCopyFullPath.Click += new System.EventHandler(this.tsmiEditorTabCopyFullPath_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(207, 6);
            // 
            // tsmiEditorTabClose
            // 
            this.tsmiEditorTabClose.Image = global::dbView.Properties.Resources.app_file_close;
            this.tsmiEditorTabClose.Name = "tsmiEditorTabClose";
            this.tsmiEditorTabClose.Size = new System.Drawing.Size(210, 22);
            this.tsmiEditorTabClose.Text = "Close";
            this.tsmiEditorTabClose.Click += new System.EventHandler(this.tsmiEditorTabClose_Click);
            // 
            // tsmiEditorTabCloseAllDocuments
            // 
            this.tsmiEditorTabCloseAllDocuments.Name = "tsmiEditorTabCloseAllDocuments";
            this.tsmiEditorTabCloseAllDocuments.Size = new System.Drawing.Size(210, 22);
            this.tsmiEditorTabCloseAllDocuments.Text = "Close All";
            this.tsmiEditorTabCloseAllDocuments.Click += new System.EventHandler(this.tsmiEditorTabCloseAllDocuments_Click);
            // 
            // tsmiEditorTabCloseAllButThis
            // 
            this.tsmiEditorTabCloseAllButThis.Name = "tsmiEditorTabCloseAllButThis";
            this.tsmiEditorTabCloseAllButThis.Size = new System.Drawing.Size(210, 22);
            this.tsmiEditorTabCloseAllButThis.Text = "Close All But This";
            this.tsmiEditorTabCloseAllButThis.Click += new System.EventHandler(this.tsmiEditorTabCloseAllButThis_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(207, 6);
            // 
            // tsmiEditorTabOpenContainingFolder
            // 
            this.tsmiEditorTabOpenContainingFolder.Name = "tsmiEditorTabOpenContainingFolder";
            this.tsmiEditorTabOpenContainingFolder.Size = new System.Drawing.Size(210, 22);
            this.tsmiEditorTabOpenContainingFolder.Text = "Open File Explorer";
            this.tsmiEditorTabOpenContainingFolder.ToolTipText = "Opens containing folder in file explorer";
            this.tsmiEditorTabOpenContainingFolder.Click += new System.EventHandler(this.tsmiEditorTabOpenContainingFolder_Click);
            // 
            // tsmiEditorTabOpenCommandPrompt
            // 
            this.tsmiEditorTabOpenCommandPrompt.Name = "tsmiEditorTabOpenCommandPrompt";
            this.tsmiEditorTabOpenCommandPrompt.Size = new System.Drawing.Size(210, 22);
            this.tsmiEditorTabOpenCommandPrompt.Text = "Open Command Window";
            this.tsmiEditorTabOpenCommandPrompt.ToolTipText = "Opens containing folder in command window";
            this.tsmiEditorTabOpenCommandPrompt.Click += new System.EventHandler(this.tsmiEditorTabOpenCommandPrompt_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(207, 6);
            // 
            // tsmiEditorTabInvokeGitDiffTool
            // 
            this.tsmiEditorTabInvokeGitDiffTool.Name = "tsmiEditorTabInvokeGitDiffTool";
            this.tsmiEditorTabInvokeGitDiffTool.Size = new System.Drawing.Size(210, 22);
            this.tsmiEditorTabInvokeGitDiffTool.Text = "Invoke GIT DIFFTOOL ...";
            this.tsmiEditorTabInvokeGitDiffTool.ToolTipText = resources.GetString("tsmiEditorTabInvokeGitDiffTool.ToolTipText");
            this.tsmiEditorTabInvokeGitDiffTool.Click += new System.EventHandler(this.tsmiEditorTabInvokeGitDiffTool_Click);
            // 
            // sqlEditor
            // 
            this.sqlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlEditor.Location = new System.Drawing.Point(0, 0);
            this.sqlEditor.Name = "sqlEditor";
            this.sqlEditor.Size = new System.Drawing.Size(604, 421);
            this.sqlEditor.TabIndex = 0;
            this.sqlEditor.usrAreIndentationLinesVisible = false;
            this.sqlEditor.usrAreLineModificationMarksVisible = true;
            this.sqlEditor.usrCanBackspaceOverSpacesToTabStop = false;
            this.sqlEditor.usrDatabase = null;
            this.sqlEditor.usrFileLastWriteTimeUtcAtLoad = new System.DateTime(((long)(0)));
            this.sqlEditor.usrIsAutoConvertTabsToSpaces = true;
            this.sqlEditor.usrIsConfigureForDbView = false;
            this.sqlEditor.usrIsCurrentLineHighlightingEnabled = false;
            this.sqlEditor.usrIsIndicatorMarginVisible = true;
            this.sqlEditor.usrIsLineNumberMarginVisible = true;
            this.sqlEditor.usrIsModified = false;
            this.sqlEditor.usrIsOutlining = true;
            this.sqlEditor.usrIsReadOnly = false;
            this.sqlEditor.usrIsRulerMarginVisible = false;
            this.sqlEditor.usrIsSelectionMarginVisible = true;
            this.sqlEditor.usrIsStatusStripVisible = true;
            this.sqlEditor.usrIsToolStripVisible = true;
            this.sqlEditor.usrIsVirtualSpaceAtLineEndEnabled = false;
            this.sqlEditor.usrIsWhitespaceVisible = false;
            this.sqlEditor.usrSelectedText = "";
            this.sqlEditor.usrTabSize = 4;
            this.sqlEditor.usrText = "";
            this.sqlEditor.Enter += new System.EventHandler(this.sqlEditor_Enter);
            // 
            // frmSqlFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 421);
            this.Controls.Add(this.sqlEditor);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "frmSqlFile";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
            this.Text = "frmDocSQL";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSqlFile_FormClosing);
            this.cmsEditorTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ContextMenuStrip cmsEditorTab;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabSave;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabClose;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabCloseAllDocuments;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabCloseAllButThis;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabCopyFullPath;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabOpenContainingFolder;
        private DaldaTra.SQLEditor.sbSQLEditor sqlEditor;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabInvokeGitDiffTool;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabOpenCommandPrompt;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    }
}
