/*
 * Adds an Excel workbook choice to the SQLite table selection dialog. It passes the table name to
 * the base, swaps the default extension and file filter for .xlsx ones, and adds one checkbox for
 * keeping cell formatting.
 */
using System.Windows.Forms;

namespace dbView
{
    /// <summary>The workbook and the sheet name that a result is saved to, and whether its cell colours go too.</summary>
    public class frmExcelTableSelectionDialog : frmSQLiteTableSelectionDialog
    {
        private CheckBox chkSaveFormatting;

        public frmExcelTableSelectionDialog(string tableName)
            : base(tableName)
        {
            // The base constructor has already run, so this box is added alongside the base's
            // controls and placed by hand at a fixed position.
            this.chkSaveFormatting = new System.Windows.Forms.CheckBox();
            this.chkSaveFormatting.Location = new System.Drawing.Point(80, 68);
            this.chkSaveFormatting.Name = "chkSaveFormatting";
            this.chkSaveFormatting.Size = new System.Drawing.Size(300, 20);
            this.chkSaveFormatting.Text = "Save cell borders and colours";
            this.Controls.Add(this.chkSaveFormatting);
        }

        protected override string usrDefaultExtension
        {
            get { return ".xlsx"; }
        }

        protected override string usrFileFilter
        {
            // The filter has two description|pattern pairs, so "All files" stays selectable.
            get { return "Excel workbooks (*.xlsx)|*.xlsx|All files (*.*)|*.*"; }
        }

        public bool usrIsSaveFormatting
        {
            // The box starts unchecked, so this is false unless the user ticks it.
            get { return this.chkSaveFormatting.Checked; }
        }
    }
}
