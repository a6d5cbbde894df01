namespace dbView.Components.Documents.ModelBuilder
{
    partial class frmTable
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTable));
            this.tipTable = new System.Windows.Forms.ToolTip(this.components);
            this.tsTable = new System.Windows.Forms.ToolStrip();
            this.tsddbFieldsSelect = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSelectRelationshipsOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbValidate = new System.Windows.Forms.ToolStripButton();
            this.tsbCompare = new System.Windows.Forms.ToolStripButton();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbFindInDatabase = new System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.cmsFields = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiFieldsSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFieldsUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFieldsSelectRelationshipsOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTable.SuspendLayout();
            this.cmsFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsTable
            // 
            this.tsTable.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsddbFieldsSelect,
            this.toolStripSeparator2,
            this.tsbValidate,
            this.tsbCompare,
            this.tsbRefresh,
            this.toolStripSeparator4,
            this.tsbFindInDatabase,
            this.tsbDelete});
            this.tsTable.Location = new System.Drawing.Point(0, 0);
            this.tsTable.Name = "tsTable";
            this.tsTable.Size = new System.Drawing.Size(308, 25);
            this.tsTable.TabIndex = 1;
            this.tsTable.Text = "toolStrip1";
            this.tsTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // tsddbFieldsSelect
            // 
            this.tsddbFieldsSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddbFieldsSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSelectAll,
            this.tsmiUnselectAll,
            this.toolStripMenuItem2,
            this.tsmiSelectRelationshipsOnly});
            this.tsddbFieldsSelect.Image = ((System.Drawing.Image)(resources.GetObject("tsddbFieldsSelect.Image")));
            this.tsddbFieldsSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbFieldsSelect.Name = "tsddbFieldsSelect";
            this.tsddbFieldsSelect.Size = new System.Drawing.Size(50, 22);
            this.tsddbFieldsSelect.Text = "select";
            this.tsddbFieldsSelect.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // tsmiSelectAll
            // 
            this.tsmiSelectAll.Image = global::dbView.Properties.Resources.app_query_builder_table_check_all;
            this.tsmiSelectAll.Name = "tsmiSelectAll";
            this.tsmiSelectAll.Size = new System.Drawing.Size(234, 22);
            this.tsmiSelectAll.Text = "Select All Fields";
            this.tsmiSelectAll.Click += new System.EventHandler(this.tsmiFieldsSelectAll_Click);
            // 
            // tsmiUnselectAll
            // 
            this.tsmiUnselectAll.Image = global::dbView.Properties.Resources.app_query_builder_table_check_none;
            this.tsmiUnselectAll.Name = "tsmiUnselectAll";
            this.tsmiUnselectAll.Size = new System.Drawing.Size(234, 22);
            this.tsmiUnselectAll.Text = "Unselect All Fields";
            this.tsmiUnselectAll.Click += new System.EventHandler(this.tsmiFieldsUnselectAll_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(231, 6);
            // 
            // tsmiSelectRelationshipsOnly
            // 
            this.tsmiSelectRelationshipsOnly.Image = global::dbView.Properties.Resources.app_query_builder_table_check_relationships_only;
            this.tsmiSelectRelationshipsOnly.Name = "tsmiSelectRelationshipsOnly";
            this.tsmiSelectRelationshipsOnly.Size = new System.Drawing.Size(234, 22);
            this.tsmiSelectRelationshipsOnly.Text = "Select Only Relationship Fields";
            this.tsmiSelectRelationshipsOnly.Click += new System.EventHandler(this.tsmiFieldsSelectRelationshipsOnly_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbValidate
            // 
            this.tsbValidate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbValidate.Image = global::dbView.Properties.Resources.app_validate;
            this.tsbValidate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbValidate.Name = "tsbValidate";
            this.tsbValidate.Size = new System.Drawing.Size(23, 22);
            this.tsbValidate.Text = "validate table against current database";
            this.tsbValidate.Click += new System.EventHandler(this.tsbValidate_Click);
            this.tsbValidate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // tsbCompare
            // 
            this.tsbCompare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCompare.Image = global::dbView.Properties.Resources.app_compare;
            this.tsbCompare.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCompare.Name = "tsbCompare";
            this.tsbCompare.Size = new System.Drawing.Size(23, 22);
            this.tsbCompare.Text = "toolStripButton1";
            this.tsbCompare.ToolTipText = "compare table to current database";
            this.tsbCompare.Click += new System.EventHandler(this.tsbCompare_Click);
            this.tsbCompare.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefresh.Image = global::dbView.Properties.Resources.app_refresh;
            this.tsbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(23, 22);
            this.tsbRefresh.Text = "refresh";
            this.tsbRefresh.ToolTipText = "refresh from current database";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            this.tsbRefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbFindInDatabase
            // 
            this.tsbFindInDatabase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFindInDatabase.Image = global::dbView.Properties.Resources.app_query_builder_table_find_source;
            this.tsbFindInDatabase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFindInDatabase.Name = "tsbFindInDatabase";
            this.tsbFindInDatabase.Size = new System.Drawing.Size(23, 22);
            this.tsbFindInDatabase.Text = "find";
            this.tsbFindInDatabase.ToolTipText = "find in current database";
            this.tsbFindInDatabase.Click += new System.EventHandler(this.tsbFindInDatabase_Click);
            this.tsbFindInDatabase.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelete.Image = global::dbView.Properties.Resources.app_delete;
            this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new System.Drawing.Size(23, 22);
            this.tsbDelete.Text = "remove";
            this.tsbDelete.ToolTipText = "remove from model";
            this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            this.tsbDelete.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anyControl_MouseDown);
            // 
            // cmsFields
            // 
            this.cmsFields.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFieldsSelectAll,
            this.tsmiFieldsUnselectAll,
            this.toolStripMenuItem1,
            this.tsmiFieldsSelectRelationshipsOnly});
            this.cmsFields.Name = "cmsFields";
            this.cmsFields.Size = new System.Drawing.Size(235, 76);
            // 
            // tsmiFieldsSelectAll
            // 
            this.tsmiFieldsSelectAll.Image = global::dbView.Properties.Resources.app_query_builder_table_check_all;
            this.tsmiFieldsSelectAll.Name = "tsmiFieldsSelectAll";
            this.tsmiFieldsSelectAll.Size = new System.Drawing.Size(234, 22);
            this.tsmiFieldsSelectAll.Text = "Select All Fields";
            this.tsmiFieldsSelectAll.Click += new System.EventHandler(this.tsmiFieldsSelectAll_Click);
            // 
            // tsmiFieldsUnselectAll
            // 
            this.tsmiFieldsUnselectAll.Image = global::dbView.Properties.Resources.app_query_builder_table_check_none;
            this.tsmiFieldsUnselectAll.Name = "tsmiFieldsUnselectAll";
            this.tsmiFieldsUnselectAll.Size = new System.Drawing.Size(234, 22);
            this.tsmiFieldsUnselectAll.Text = "Unselect All Fields";
            this.tsmiFieldsUnselectAll.Click += new System.EventHandler(this.tsmiFieldsUnselectAll_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(231, 6);
            // 
            // tsmiFieldsSelectRelationshipsOnly
            // 
            this.tsmiFieldsSelectRelationshipsOnly.Image = global::dbView.Properties.Resources.app_query_builder_table_check_relationships_only;
            this.tsmiFieldsSelectRelationshipsOnly.Name = "tsmiFieldsSelectRelationshipsOnly";
            this.tsmiFieldsSelectRelationshipsOnly.Size = new System.Drawing.Size(234, 22);
            this.tsmiFieldsSelectRelationshipsOnly.Text = "Select Only Relationship Fields";
            this.tsmiFieldsSelectRelationshipsOnly.Click += new System.EventHandler(this.tsmiFieldsSelectRelationshipsOnly_Click);
            // 
            // frmTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(308, 216);
            this.ControlBox = false;
            this.Controls.Add(this.tsTable);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTable";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmTable";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTable_FormClosing);
            this.Shown += new System.EventHandler(this.frmTable_Shown);
            this.Enter += new System.EventHandler(this.frmTable_Enter);
            this.Move += new System.EventHandler(this.frmTable_Move);
            this.Resize += new System.EventHandler(this.frmTable_Resize);
            this.tsTable.ResumeLayout(false);
            this.tsTable.PerformLayout();
            this.cmsFields.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolTip tipTable;
        private System.Windows.Forms.ToolStrip tsTable;
        private System.Windows.Forms.ToolStripButton tsbFindInDatabase;
        private System.Windows.Forms.ToolStripButton tsbDelete;
        private System.Windows.Forms.ContextMenuStrip cmsFields;
        private System.Windows.Forms.ToolStripButton tsbValidate;
        private System.Windows.Forms.ToolStripButton tsbRefresh;
        private System.Windows.Forms.ToolStripButton tsbCompare;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem tsmiFieldsSelectAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiFieldsUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsmiFieldsSelectRelationshipsOnly;
        private System.Windows.Forms.ToolStripDropDownButton tsddbFieldsSelect;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelectAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelectRelationshipsOnly;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
