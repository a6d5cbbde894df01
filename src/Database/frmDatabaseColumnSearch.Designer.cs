namespace dbView.Database
{
    partial class frmDatabaseColumnSearch
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblFindWhat = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.chkIncludeTables = new System.Windows.Forms.CheckBox();
            this.chkIncludeViews = new System.Windows.Forms.CheckBox();
            this.chkMatchCase = new System.Windows.Forms.CheckBox();
            this.chkUseRegularExpressions = new System.Windows.Forms.CheckBox();
            this.cboFindWhat = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblFindWhat
            // 
            this.lblFindWhat.AutoSize = true;
            this.lblFindWhat.Location = new System.Drawing.Point(5, 31);
            this.lblFindWhat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFindWhat.Name = "lblFindWhat";
            this.lblFindWhat.Size = new System.Drawing.Size(35, 16);
            this.lblFindWhat.TabIndex = 0;
            this.lblFindWhat.Text = "&Find";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(311, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(311, 93);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // chkIncludeTables
            // 
            this.chkIncludeTables.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkIncludeTables.AutoSize = true;
            this.chkIncludeTables.Checked = true;
            this.chkIncludeTables.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeTables.Location = new System.Drawing.Point(12, 99);
            this.chkIncludeTables.Name = "chkIncludeTables";
            this.chkIncludeTables.Size = new System.Drawing.Size(123, 20);
            this.chkIncludeTables.TabIndex = 4;
            this.chkIncludeTables.Text = "Include Tables";
            this.chkIncludeTables.UseVisualStyleBackColor = true;
            // 
            // chkIncludeViews
            // 
            this.chkIncludeViews.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkIncludeViews.AutoSize = true;
            this.chkIncludeViews.Location = new System.Drawing.Point(12, 125);
            this.chkIncludeViews.Name = "chkIncludeViews";
            this.chkIncludeViews.Size = new System.Drawing.Size(118, 20);
            this.chkIncludeViews.TabIndex = 5;
            this.chkIncludeViews.Text = "Include Views";
            this.chkIncludeViews.UseVisualStyleBackColor = true;
            // 
            // chkMatchCase
            // 
            this.chkMatchCase.AutoSize = true;
            this.chkMatchCase.Location = new System.Drawing.Point(47, 58);
            this.chkMatchCase.Name = "chkMatchCase";
            this.chkMatchCase.Size = new System.Drawing.Size(105, 20);
            this.chkMatchCase.TabIndex = 2;
            this.chkMatchCase.Text = "&Match Case";
            this.chkMatchCase.UseVisualStyleBackColor = true;
            // 
            // chkUseRegularExpressions
            // 
            this.chkUseRegularExpressions.AutoSize = true;
            this.chkUseRegularExpressions.Checked = true;
            this.chkUseRegularExpressions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseRegularExpressions.Enabled = false;
            this.chkUseRegularExpressions.ForeColor = System.Drawing.Color.Red;
            this.chkUseRegularExpressions.Location = new System.Drawing.Point(158, 58);
            this.chkUseRegularExpressions.Name = "chkUseRegularExpressions";
            this.chkUseRegularExpressions.Size = new System.Drawing.Size(95, 20);
            this.chkUseRegularExpressions.TabIndex = 3;
            this.chkUseRegularExpressions.Text = "Use Regex";
            this.chkUseRegularExpressions.UseVisualStyleBackColor = true;
            this.chkUseRegularExpressions.Visible = false;
            // 
            // cboFindWhat
            // 
            this.cboFindWhat.FormattingEnabled = true;
            this.cboFindWhat.Location = new System.Drawing.Point(47, 28);
            this.cboFindWhat.Name = "cboFindWhat";
            this.cboFindWhat.Size = new System.Drawing.Size(267, 24);
            this.cboFindWhat.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label1.Location = new System.Drawing.Point(44, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 16);
            this.label1.TabIndex = 8;
            this.label1.Text = "( regular expression search string )";
            // 
            // frmDatabaseColumnSearch
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(389, 153);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboFindWhat);
            this.Controls.Add(this.chkUseRegularExpressions);
            this.Controls.Add(this.chkMatchCase);
            this.Controls.Add(this.chkIncludeViews);
            this.Controls.Add(this.chkIncludeTables);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblFindWhat);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmDatabaseColumnSearch";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Column Search";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFindWhat;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckBox chkIncludeTables;
        private System.Windows.Forms.CheckBox chkIncludeViews;
        private System.Windows.Forms.CheckBox chkMatchCase;
        private System.Windows.Forms.CheckBox chkUseRegularExpressions;
        private System.Windows.Forms.ComboBox cboFindWhat;
        private System.Windows.Forms.Label label1;
    }
}
