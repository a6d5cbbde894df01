/*
 * Wraps an sbSQLEditor as a docked document tab for a SQL file, which may be new and unsaved or
 * loaded from disk. Both constructors wire the editor's events and apply the app's editor settings
 * before any file loads. The tab text tracks the editor's modified flag through a "* " prefix.
 * Saving runs usrSave, then usrSaveAs when there is no path, then usrSave(path), which judges
 * success by the modified flag clearing. Closing prompts to save, and the tab's context menu
 * enables its path-based items only when a path is known.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace dbView.Components.Documents
{
    public partial class frmSqlFile : WeifenLuo.WinFormsUI.Docking.DockContent, IDocument
    {
        /// <summary>
        /// Null for a document never saved; usrSaveAs fills it in.
        /// </summary>
        private string _filePath;

        public frmSqlFile()
        {
            InitializeComponent();

            usrInitialize();

            TabPageContextMenuStrip = cmsEditorTab;
        }

        /// <summary>
        /// For "C:\q\a.sql" the tab reads "a.sql", or "(r) a.sql" when the editor reports the file
        /// read-only after loading. The read-only check has to follow usrLoadFile, because loading
        /// sets that flag.
        /// </summary>
        public frmSqlFile(string filePath)
        {
            InitializeComponent();

            usrInitialize();

            Text = System.IO.Path.GetFileName(filePath);
            ToolTipText = filePath;
            ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
            DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            _filePath = filePath;

            usrSQLEditor.usrLoadFile(_filePath);

            if (DaldaTra.Common.clsAppSettings.dbView_CollapseOutliningOnDocumentLoad)
            {
                usrSQLEditor.usrOutliningCollapseAll();
            }

            if (usrSQLEditor.usrIsReadOnly)
            {
                Text = "(r) " + Text;
                ToolTipText = "(read-only) " + ToolTipText;
            }

            TabPageContextMenuStrip = cmsEditorTab;
        }

        /// <summary>
        /// Overrides several designer defaults, for example turning indentation lines and
        /// current-line highlighting on. It runs before usrLoadFile, so DocumentModifiedChanged is
        /// already hooked when the file loads.
        /// </summary>
        private void usrInitialize()
        {
            sqlEditor.DocumentModifiedChanged += new DaldaTra.SQLEditor.DocumentModifiedChangedDelegate(sqlEditor_DocumentModifiedChanged);
            sqlEditor.QueryRun += new DaldaTra.SQLEditor.QueryRunDelegate(SqlEditor_QueryRun);
            sqlEditor.FileSave += new DaldaTra.SQLEditor.FileSaveDelegate(SqlEditor_FileSave);

            sqlEditor.usrIsLineNumberMarginVisible = DaldaTra.Common.clsAppSettings.Editor_IsShowLineNumbers;
            sqlEditor.usrTabSize = DaldaTra.Common.clsAppSettings.Editor_TabSize;
            sqlEditor.usrIsAutoConvertTabsToSpaces = DaldaTra.Common.clsAppSettings.Editor_IsAutoConvertTabsToSpaces;
            sqlEditor.usrAreIndentationLinesVisible = true;
            sqlEditor.usrIsCurrentLineHighlightingEnabled = true;
            sqlEditor.usrIsConfigureForDbView = true;
            sqlEditor.usrIsVirtualSpaceAtLineEndEnabled = DaldaTra.Common.clsAppSettings.Editor_IsVirtualSpaceAtLineEndEnabled;
        }

        private void SqlEditor_QueryRun()
        {
            clsApp.ExecuteCurrentQuery();
        }

        private void SqlEditor_FileSave()
        {
            clsApp.FileSave();
        }

        public DaldaTra.SQLEditor.sbSQLEditor usrSQLEditor
        {
            get { return this.sqlEditor; }
        }

        public string usrFilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// Strips a leading "*" and the following space, so "* a.sql" gives "a.sql". A "(r) "
        /// prefix is kept.
        /// </summary>
        public string usrName
        {
            get
            {
                string filename = this.Text;

                if (filename.StartsWith("*"))
                {
                    filename = filename.Substring(1).Trim();
                }

                return filename;
            }
        }

        public bool usrIsModified
        {
            get { return usrSQLEditor.usrIsModified; }
            set { usrSQLEditor.usrIsModified = value; }
        }

        public DaldaTra.Database.clsDatabase usrDatabase
        {
            get { return usrSQLEditor.usrDatabase; }
            set { usrSQLEditor.usrDatabase = value; }
        }

        /// <summary>
        /// When true, FormClosing returns at once, with no save prompt and no unhooking of the
        /// editor event.
        /// </summary>
        public bool usrIsFormClosingAlreadyHandled { get; set; }

        private void frmSqlFile_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (usrIsFormClosingAlreadyHandled)
            {
                return;
            }

            // A modified file with a path always prompts. A modified new document prompts only
            // when the user closes it, so other close reasons drop its text without asking.
            if ((usrIsModified && usrFilePath != null) ||
                (usrIsModified && e.CloseReason == CloseReason.UserClosing))
            {
                string promptText = string.Empty;

                if (usrFilePath == null)
                {
                    promptText = "Save file '" + Text.Trim(new char[] { '*', ' ' }) + "' ?";
                }
                else
                {
                    promptText = "Save file '" + usrFilePath + "' ?";
                }

                // The default button is Cancel, so pressing Enter keeps the document open.
                DialogResult dlgRes = MessageBox.Show(this,
                       promptText,
                       clsApp.AppName,
                       MessageBoxButtons.YesNoCancel,
                       MessageBoxIcon.Question,
                       MessageBoxDefaultButton.Button3);

                if (dlgRes == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }

                if (dlgRes == DialogResult.Yes)
                {
                    // If Save As is dismissed or the editor is still modified, the close is
                    // cancelled.
                    e.Cancel = !usrSave();

                    if (e.Cancel)
                    {
                        return;
                    }
                }
            }

            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Removing a freshly built delegate works because delegates compare equal when
                // they share a target and method.
                usrSQLEditor.DocumentModifiedChanged -= new DaldaTra.SQLEditor.DocumentModifiedChangedDelegate(sqlEditor_DocumentModifiedChanged);
            }
        }

        public void usrUnwireEditorEvents()
        {
            usrSQLEditor.DocumentModifiedChanged -= new DaldaTra.SQLEditor.DocumentModifiedChangedDelegate(sqlEditor_DocumentModifiedChanged);
        }
        private void sqlEditor_DocumentModifiedChanged()
        {
            usrAddOrRemoveAsterisk();
        }

        public bool usrSave()
        {
            if (string.IsNullOrEmpty(_filePath))
            {
                return usrSaveAs();
            }
            else
            {
                return usrSave(_filePath);
            }
        }

        /// <summary>
        /// usrSaveFile returns nothing, so a cleared modified flag is the only sign of success. On
        /// success the title is rebuilt from the file name, which drops both "* " and "(r) ", and
        /// read-only is read again from the file's attributes.
        /// </summary>
        public bool usrSave(string filePath)
        {
            usrSQLEditor.usrSaveFile(filePath);
            bool isSaveSuccessful = (!usrSQLEditor.usrIsModified);

            if (isSaveSuccessful)
            {
                this.Text = System.IO.Path.GetFileName(filePath);
                ToolTipText = filePath;
                usrSQLEditor.usrIsReadOnly = new System.IO.FileInfo(filePath).IsReadOnly;
            }

            return isSaveSuccessful;
        }

        /// <summary>
        /// _filePath takes the chosen name before the save runs, so it keeps that path even when
        /// usrSave returns false.
        /// </summary>
        public bool usrSaveAs()
        {
            if (string.IsNullOrEmpty(_filePath))
            {
                saveFileDialog.FileName = usrName;
            }
            else
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(_filePath);

                saveFileDialog.InitialDirectory = fileInfo.DirectoryName;
                saveFileDialog.FileName = fileInfo.Name;
            }

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                _filePath = saveFileDialog.FileName;

                return usrSave(_filePath);
            }

            return false;
        }

        /// <summary>
        /// The prefix is two characters, so Substring(2) removes exactly it. Both branches check
        /// first, so repeated calls never stack or over-trim.
        /// </summary>
        private void usrAddOrRemoveAsterisk()
        {
            if (usrSQLEditor.usrIsModified)
            {
                if (!Text.StartsWith("* "))
                {
                    Text = "* " + Text;
                }
            }
            else
            {
                if (Text.StartsWith("* "))
                {
                    Text = Text.Substring(2);
                }
            }
        }

        public string usrSelectedText
        {
            get
            {
                return usrSQLEditor.usrSelectedText.Trim();
            }
        }

        public string usrCurrentStatement
        {
            get
            {
                return usrSQLEditor.usrCurrentStatement.Trim();
            }
        }

        /// <summary>
        /// Uses the selection if it has text after trimming, and otherwise the statement at the
        /// cursor.
        /// </summary>
        public string usrSqlText
        {
            get
            {
                string sqlText = usrSelectedText.Trim();

                if (sqlText.Length == 0)
                {
                    sqlText = usrCurrentStatement;
                }

                return sqlText;
            }
        }

        /// <summary>
        /// Runs just before the tab menu shows, so labels and enabled states reflect the current
        /// path. Every path-based item needs a non-empty path.
        /// </summary>
        private void cmsEditorTab_Opening(object sender, CancelEventArgs e)
        {
            if (usrFilePath != null && usrFilePath.Length > 0)
            {
                tsmiEditorTabSave.Text = "Save " + usrFilePath;
            }
            else
            {
                tsmiEditorTabSave.Text = "Save ...";
            }

            tsmiEditorTabCopyFullPath.Enabled = (usrFilePath != null && usrFilePath.Length > 0);

            tsmiEditorTabOpenContainingFolder.Enabled = (usrFilePath != null && usrFilePath.Length > 0);

            tsmiEditorTabOpenCommandPrompt.Enabled = (usrFilePath != null && usrFilePath.Length > 0);

            tsmiEditorTabInvokeGitDiffTool.Enabled = (usrFilePath != null && usrFilePath.Length > 0);
        }

        private void tsmiEditorTabSave_Click(object sender, EventArgs e)
        {
            clsApp.FileSave();
        }

        private void tsmiEditorTabInvokeGitDiffTool_Click(object sender, EventArgs e)
        {
            if (usrFilePath == null || usrFilePath.Length == 0)
            {
                return;
            }
            // The diff tool compares the file on disk, so unsaved edits would not appear.
            if (usrIsModified)
            {
                clsApp.AppMessageBoxInfo("Please save file before invoking GIT DIFFTOOL command.");
                return;
            }

            try
            {
                // The same batch file is overwritten on each call.
                string tempFilePath = Path.Combine(DaldaTra.Common.clsAppSettings.Application_TempFileFolder_DbView, @"GitDiffTool.bat");

                using (StreamWriter streamWriter = new StreamWriter(tempFilePath))
                {
                    // "%" is doubled because cmd expands %...% in batch files; "50%.sql" is
                    // written as "50%%.sql". /d lets cd also switch drives.
                    streamWriter.WriteLine(string.Format("cd /d \"{0}\"", new FileInfo(usrFilePath).DirectoryName.Replace("%", "%%")));
                    streamWriter.WriteLine(string.Format("git difftool --no-prompt \"{0}\"", usrFilePath.Replace("%", "%%")));
                    streamWriter.Flush();
                }

                DaldaTra.Common.clsAppUtility.ShellExecute(tempFilePath);
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
                return;
            }
        }

        private void tsmiEditorTabOpenCommandPrompt_Click(object sender, EventArgs e)
        {
            if (usrFilePath == null || usrFilePath.Length == 0)
            {
                return;
            }

            try
            {
                using Process startinfo = new Process()
                {
                    StartInfo = {
                        FileName = "cmd.exe",
                        Arguments = $@"/K cd /d ""{new FileInfo(this.usrFilePath).DirectoryName}"""
                    }
                };
                startinfo.Start();
            }
            catch (Exception ex)
            {
                clsApp.AppMessageBoxError(ex.Message);
                return;
            }
        }

        private void tsmiEditorTabClose_Click(object sender, EventArgs e)
        {
            clsApp.FileClose();
        }

        private void tsmiEditorTabCloseAllDocuments_Click(object sender, EventArgs e)
        {
            clsApp.FileCloseAll(false);
        }

        private void tsmiEditorTabCloseAllButThis_Click(object sender, EventArgs e)
        {
            clsApp.FileCloseAll(true);
        }

        private void tsmiEditorTabCopyFullPath_Click(object sender, EventArgs e)
        {
            if (usrFilePath == null)
            {
                return;
            }
            if (usrFilePath.Length == 0)
            {
                return;
            }

            Clipboard.SetText(usrFilePath);
        }

        private void tsmiEditorTabOpenContainingFolder_Click(object sender, EventArgs e)
        {
            if (usrFilePath == null)
            {
                return;
            }
            if (usrFilePath.Length == 0)
            {
                return;
            }

            // Passing a folder path to the shell opens it in File Explorer.
            DaldaTra.Common.clsAppUtility.ShellExecute(new System.IO.FileInfo(usrFilePath).DirectoryName);
        }

        private void tsmiEditorOutliningCollapseAll_Click(object sender, EventArgs e)
        {
            usrSQLEditor.usrOutliningCollapseAll();
        }

        private void tsmiEditorOutliningExpandAll_Click(object sender, EventArgs e)
        {
            usrSQLEditor.usrOutliningExpandAll();
        }

        private void tsmiEditorOutliningToggle_Click(object sender, EventArgs e)
        {
            usrSQLEditor.usrOutliningToggleCurrent();
        }

        private void tsmiEditorAdvancedTabifySelectedLines_Click(object sender, EventArgs e)
        {
            usrSQLEditor.usrTextConvertSpacesToTabs();
        }

        private void tsmiEditorAdvancedUntabifySelectedLines_Click(object sender, EventArgs e)
        {
            usrSQLEditor.usrTextConvertTabsToSpaces();
        }

        private void tsmiEditorAdvancedCommentSelection_Click(object sender, EventArgs e)
        {
            usrSQLEditor.usrCommentSelectedLines();
        }

        private void tsmiEditorAdvancedUncommentSelection_Click(object sender, EventArgs e)
        {
            usrSQLEditor.usrUncommentSelectedLines();
        }

        private void tsmiEditorAdvancedMakeUpperCase_Click(object sender, EventArgs e)
        {
            usrSQLEditor.usrTextMakeUpperCase();
        }

        private void tsmiEditorAdvancedMakeLowerCase_Click(object sender, EventArgs e)
        {
            usrSQLEditor.usrTextMakeLowerCase();
        }

        private void tsmiEditorAdvancedViewWhitespace_Click(object sender, EventArgs e)
        {
        }

        private void viewWhitespaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles between showing and hiding whitespace.
            usrSQLEditor.usrIsWhitespaceVisible = !usrSQLEditor.usrIsWhitespaceVisible;
        }

        private void sqlEditor_Enter(object sender, EventArgs e)
        {
            usrCheckFileCurrency();
        }

        public void usrCheckFileCurrency()
        {
            //
            // Do not prompt to reload, as the user often changes open files directly in 
            // 3rd party editors - would be way too pesty
            //
        }

        /// <summary>
        /// Explicit interface member; Close raises FormClosing, so callers through IDocument still
        /// get the save prompt.
        /// </summary>
        void IDocument.Close()
        {
            base.Close();
        }
    }
}
