/*
 * Dialog that confirms the drop of a table or view; only a click on Drop returns OK.
 */
using System.Windows.Forms;

namespace dbView.Components.Database
{
    /// <summary>Asks before a table or view is dropped.</summary>
    public class frmConfirmDropDialog : Form
    {
        public frmConfirmDropDialog(string databaseName, string objectType, string objectFullName)
        {
            InitializeComponent();
            // The type is trimmed and lowercased, so " TABLE " reads "table".
            this.lblMessage.Text = string.Format("Drop {0} {1}\n\nfrom database {2} ?\n\nThis can't be undone.", objectType.Trim().ToLower(), objectFullName, databaseName);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Enter and Esc both press Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnDrop = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblMessage
            //
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(360, 90);
            //
            // btnDrop
            //
            this.btnDrop.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnDrop.Location = new System.Drawing.Point(216, 110);
            this.btnDrop.Name = "btnDrop";
            this.btnDrop.Size = new System.Drawing.Size(75, 25);
            this.btnDrop.Text = "Drop";
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            //
            // frmConfirmDropDialog
            //
            this.AcceptButton = this.btnCancel;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 147);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnDrop);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfirmDropDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Confirm Drop";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnDrop;
        private System.Windows.Forms.Button btnCancel;
    }
}
