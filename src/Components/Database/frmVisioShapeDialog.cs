/*
 * Asks which extras, namely key indicators, data types and nullability, to show with a table
 * copied as a Visio shape. The caller sets the table name and the starting check states, shows the
 * form and reads the three flags back after OK.
 */
using System.Windows.Forms;

namespace dbView.Components.Database
{
    /// <summary>What a table's Visio shape shows beside its column names.</summary>
    public class frmVisioShapeDialog : Form
    {
        public frmVisioShapeDialog()
        {
            InitializeComponent();
        }

        public string usrTableName
        {
            // Write-only: the name is used just in the label text, for example "Copy dbo.Orders as
            // a Visio shape".
            set { this.lblTable.Text = "Copy " + value + " as a Visio shape"; }
        }

        public bool usrIncludeKeys
        {
            // These properties read and write the check boxes directly, so values set before
            // showing become the starting states; OK and Cancel close with no checks.
            get { return this.chkKeys.Checked; }
            set { this.chkKeys.Checked = value; }
        }

        public bool usrIncludeDatatypes
        {
            get { return this.chkDatatypes.Checked; }
            set { this.chkDatatypes.Checked = value; }
        }

        public bool usrIncludeNulls
        {
            get { return this.chkNulls.Checked; }
            set { this.chkNulls.Checked = value; }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblTable = new System.Windows.Forms.Label();
            this.chkKeys = new System.Windows.Forms.CheckBox();
            this.chkDatatypes = new System.Windows.Forms.CheckBox();
            this.chkNulls = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblTable
            //
            this.lblTable.Location = new System.Drawing.Point(12, 12);
            this.lblTable.Name = "lblTable";
            this.lblTable.Size = new System.Drawing.Size(300, 20);
            //
            // chkKeys
            //
            this.chkKeys.Location = new System.Drawing.Point(24, 40);
            this.chkKeys.Name = "chkKeys";
            this.chkKeys.Size = new System.Drawing.Size(200, 20);
            this.chkKeys.Text = "Key indicators";
            //
            // chkDatatypes
            //
            this.chkDatatypes.Location = new System.Drawing.Point(24, 64);
            this.chkDatatypes.Name = "chkDatatypes";
            this.chkDatatypes.Size = new System.Drawing.Size(200, 20);
            this.chkDatatypes.Text = "Data types";
            //
            // chkNulls
            //
            this.chkNulls.Location = new System.Drawing.Point(24, 88);
            this.chkNulls.Name = "chkNulls";
            this.chkNulls.Size = new System.Drawing.Size(200, 20);
            this.chkNulls.Text = "Nullability";
            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(156, 120);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 120);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            //
            // frmVisioShapeDialog
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 157);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblTable, this.chkKeys, this.chkDatatypes, this.chkNulls, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVisioShapeDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Visio Shape";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.CheckBox chkKeys;
        private System.Windows.Forms.CheckBox chkDatatypes;
        private System.Windows.Forms.CheckBox chkNulls;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
