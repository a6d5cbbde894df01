/*
 * Asks for a file and a table name to save a result into, prefilling the table and a file named
 * "results" plus the default extension in the last save folder. Browse replaces the file with a
 * save-dialog pick, and Save accepts only a non-empty file in an existing folder and a non-empty
 * table, records that folder as the last save folder, and only then closes with OK. usrFile and
 * usrTable give the trimmed text; the extension and the filter are virtual, so a subclass can
 * change both.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DaldaTra.Common;

namespace dbView
{
    /// <summary>The file and the table name that a result is saved to.</summary>
    public class frmSQLiteTableSelectionDialog : Form
    {
        public frmSQLiteTableSelectionDialog(string tableName)
        {
            InitializeComponent();
            this.txtTable.Text = tableName;
            this.txtFile.Text = Path.Combine(clsAppSettings.dbView_Application_LastSaveFolder, "results" + usrDefaultExtension);
        }

        /// <summary>
        /// Read in the base constructor, so an override runs before the subclass's own constructor
        /// body.
        /// </summary>
        protected virtual string usrDefaultExtension
        {
            get { return ".sqlite"; }
        }

        protected virtual string usrFileFilter
        {
            get { return "SQLite databases (*.sqlite;*.db)|*.sqlite;*.db|All files (*.*)|*.*"; }
        }

        public string usrFile
        {
            get { return this.txtFile.Text.Trim(); }
        }

        public string usrTable
        {
            get { return this.txtTable.Text.Trim(); }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = usrFileFilter;
                // Picking an existing file raises no overwrite prompt.
                dlg.OverwritePrompt = false;
                dlg.FileName = Path.GetFileName(usrFile);
                // The dialog opens on the folder and name currently typed.
                dlg.InitialDirectory = Path.GetDirectoryName(usrFile);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtFile.Text = dlg.FileName;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // GetFullPath resolves a relative name against the current directory, so "out.sqlite"
            // is checked there.
            if (usrFile.Length == 0 || usrTable.Length == 0 || !Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(usrFile))))
            {
                clsApp.AppMessageBoxInfo("Please give a file in an existing folder, and a table name.");
                return;
            }
            clsAppSettings.dbView_Application_LastSaveFolder = Path.GetDirectoryName(Path.GetFullPath(usrFile));
            // Setting DialogResult closes the modal dialog; the early return above keeps it open.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblTable = new System.Windows.Forms.Label();
            this.txtTable = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblFile
            //
            this.lblFile.Location = new System.Drawing.Point(12, 15);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(60, 20);
            this.lblFile.Text = "File";
            //
            // txtFile
            //
            this.txtFile.Location = new System.Drawing.Point(80, 12);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(360, 20);
            //
            // btnBrowse
            //
            this.btnBrowse.Location = new System.Drawing.Point(446, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(30, 24);
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // lblTable
            //
            this.lblTable.Location = new System.Drawing.Point(12, 43);
            this.lblTable.Name = "lblTable";
            this.lblTable.Size = new System.Drawing.Size(60, 20);
            this.lblTable.Text = "Table";
            //
            // txtTable
            //
            this.txtTable.Location = new System.Drawing.Point(80, 40);
            this.txtTable.Name = "txtTable";
            this.txtTable.Size = new System.Drawing.Size(360, 20);
            //
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(320, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "Save";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(401, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            //
            // frmSQLiteTableSelectionDialog
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(488, 137);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblFile, this.txtFile, this.btnBrowse, this.lblTable, this.txtTable, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSQLiteTableSelectionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.TextBox txtTable;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
