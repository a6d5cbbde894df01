/*
 * Sets the relationship type at each end of a relationship. The constructor labels each end with
 * its table's full name, fills both drop-downs with every RelationshipType name and selects the
 * current values. OK writes both choices back into the same clsRelationship object and closes, so
 * the caller sees the change in place; Cancel leaves the object untouched.
 */
using System;
using System.Windows.Forms;

namespace dbView.Components.Documents.ModelBuilder
{
    /// <summary>Edits a relationship's cardinality at each end.</summary>
    public class frmRelationshipDialog : Form
    {
        /// <summary>
        /// The relationship being edited; only btnOK_Click changes it.
        /// </summary>
        private clsRelationship _relationship;

        public frmRelationshipDialog(clsRelationship relationship)
        {
            InitializeComponent();

            _relationship = relationship;
            this.lblTable1.Text = relationship.frmTable1.usrTableFullName;
            this.lblTable2.Text = relationship.frmTable2.usrTableFullName;
            foreach (ComboBox cbo in new ComboBox[] { this.cboTable1, this.cboTable2 })
            {
                cbo.Items.AddRange(Enum.GetNames(typeof(RelationshipType)));
            }
            // Items are enum names from Enum.GetNames, so the current value's ToString matches one
            // of them and selects it.
            this.cboTable1.SelectedItem = relationship.Table1RelationshipType.ToString();
            this.cboTable2.SelectedItem = relationship.Table2RelationshipType.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Enum.Parse turns the selected name back into the enum value.
            _relationship.Table1RelationshipType = (RelationshipType)Enum.Parse(typeof(RelationshipType), (string)this.cboTable1.SelectedItem);
            _relationship.Table2RelationshipType = (RelationshipType)Enum.Parse(typeof(RelationshipType), (string)this.cboTable2.SelectedItem);
            // btnOK has no DialogResult of its own, so setting it here closes the form, and only
            // after both ends are written.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblTable1 = new System.Windows.Forms.Label();
            this.cboTable1 = new System.Windows.Forms.ComboBox();
            this.lblTable2 = new System.Windows.Forms.Label();
            this.cboTable2 = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblTable1
            //
            this.lblTable1.Location = new System.Drawing.Point(12, 15);
            this.lblTable1.Name = "lblTable1";
            this.lblTable1.Size = new System.Drawing.Size(200, 20);
            //
            // cboTable1
            //
            this.cboTable1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTable1.Location = new System.Drawing.Point(220, 12);
            this.cboTable1.Name = "cboTable1";
            this.cboTable1.Size = new System.Drawing.Size(150, 21);
            //
            // lblTable2
            //
            this.lblTable2.Location = new System.Drawing.Point(12, 43);
            this.lblTable2.Name = "lblTable2";
            this.lblTable2.Size = new System.Drawing.Size(200, 20);
            //
            // cboTable2
            //
            this.cboTable2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTable2.Location = new System.Drawing.Point(220, 40);
            this.cboTable2.Name = "cboTable2";
            this.cboTable2.Size = new System.Drawing.Size(150, 21);
            //
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(214, 76);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(295, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            //
            // frmRelationshipDialog
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(382, 113);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblTable1, this.cboTable1, this.lblTable2, this.cboTable2, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRelationshipDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Relationship Cardinality";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblTable1;
        private System.Windows.Forms.ComboBox cboTable1;
        private System.Windows.Forms.Label lblTable2;
        private System.Windows.Forms.ComboBox cboTable2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
