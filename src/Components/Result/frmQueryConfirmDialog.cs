/*
 * Asks the user to confirm SQL before it runs or commits, showing it read-only in a monospace,
 * non-wrapping box. The answer comes back as DialogResult: OK for Run or Commit, Cancel for Cancel
 * or Roll Back. Enter and Escape map to these through AcceptButton and CancelButton.
 */
using System.Windows.Forms;

namespace dbView.Components.Result
{
    /// <summary>Shows the SQL about to run (or to commit) and asks to go on: OK is yes.</summary>
    public class frmQueryConfirmDialog : Form
    {
        public frmQueryConfirmDialog(string title, bool isActionConfirmation)
        {
            InitializeComponent();
            this.Text = title;
            // Only the captions change with the flag. Both modes still return OK or Cancel.
            this.btnOK.Text = isActionConfirmation ? "Run" : "Commit";
            this.btnCancel.Text = isActionConfirmation ? "Cancel" : "Roll Back";
        }

        /// <summary>
        /// The box is read-only, so this setter is the only way to fill it. Set it before showing
        /// the dialog.
        /// </summary>
        public string SQL
        {
            get { return this.txtSQL.Text; }
            set { this.txtSQL.Text = value; }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.txtSQL = new System.Windows.Forms.TextBox();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            //
            // txtSQL
            //
            this.txtSQL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSQL.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9.75F);
            this.txtSQL.Multiline = true;
            this.txtSQL.Name = "txtSQL";
            this.txtSQL.ReadOnly = true;
            this.txtSQL.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSQL.WordWrap = false;
            //
            // pnlButtons
            //
            this.pnlButtons.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnCancel, this.btnOK });
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnlButtons.Height = 34;
            this.pnlButtons.Name = "pnlButtons";
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 25);
            //
            // frmQueryConfirmDialog
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(640, 400);
            this.Controls.Add(this.txtSQL);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmQueryConfirmDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtSQL;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
