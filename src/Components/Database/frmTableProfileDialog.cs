/*
 * Lists each column name of a table in a checked list, all checked at first, and after OK gives
 * back the names still checked, in list order.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DaldaTra.Database;

namespace dbView.Components.Database
{
    /// <summary>Picks the columns of a table to profile.</summary>
    public class frmTableProfileDialog : Form
    {
        public frmTableProfileDialog(clsTable table)
        {
            InitializeComponent();
            this.Text = "Profile " + table.FullName;
            foreach (clsColumn column in table.Columns.Values)
            {
                // The items are plain name strings, which usrSelectedFields casts back without
                // conversion.
                this.clbFields.Items.Add(column.Name, true);
            }
        }

        public List<string> usrSelectedFields
        {
            get
            {
                // A new list is built on each read; it is empty when nothing is checked, since OK
                // does not check for that.
                List<string> fields = new List<string>();
                foreach (object item in this.clbFields.CheckedItems)
                {
                    fields.Add((string)item);
                }
                return fields;
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.clbFields = new System.Windows.Forms.CheckedListBox();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            //
            // clbFields
            //
            this.clbFields.CheckOnClick = true;
            this.clbFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbFields.IntegralHeight = false;
            this.clbFields.Name = "clbFields";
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
            this.btnCancel.Text = "Cancel";
            //
            // btnOK
            //
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            //
            // frmTableProfileDialog
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 420);
            this.Controls.Add(this.clbFields);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmTableProfileDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.CheckedListBox clbFields;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
