namespace dbView.Components.Documents.QueryBuilder
{
    partial class frmQueryBuilder
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tsQueryBuilder = new System.Windows.Forms.ToolStrip();
            this.tsbRun = new System.Windows.Forms.ToolStripButton();
            this.splQueryBuilder = new System.Windows.Forms.SplitContainer();
            this.pnlTables = new System.Windows.Forms.Panel();
            this.splGrid = new System.Windows.Forms.SplitContainer();
            this.dgvColumns = new System.Windows.Forms.DataGridView();
            this.colKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTable = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAlias = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtSql = new System.Windows.Forms.TextBox();
            this.cmsRelationship = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiJoinInner = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiJoinLeftOuter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiJoinDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsEditorTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiEditorTabSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditorTabClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditorTabCloseAllDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditorTabCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.splQueryBuilder)).BeginInit();
            this.splQueryBuilder.Panel1.SuspendLayout();
            this.splQueryBuilder.Panel2.SuspendLayout();
            this.splQueryBuilder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splGrid)).BeginInit();
            this.splGrid.Panel1.SuspendLayout();
            this.splGrid.Panel2.SuspendLayout();
            this.splGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumns)).BeginInit();
            this.SuspendLayout();
            //
            // tsQueryBuilder
            //
            this.tsQueryBuilder.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsQueryBuilder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRun});
            this.tsQueryBuilder.Name = "tsQueryBuilder";
            //
            // tsbRun
            //
            this.tsbRun.Name = "tsbRun";
            this.tsbRun.Text = "Run (F5)";
            this.tsbRun.Click += new System.EventHandler(this.tsbRun_Click);
            //
            // splQueryBuilder
            //
            this.splQueryBuilder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splQueryBuilder.Name = "splQueryBuilder";
            this.splQueryBuilder.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splQueryBuilder.Panel1.Controls.Add(this.pnlTables);
            this.splQueryBuilder.Panel2.Controls.Add(this.splGrid);
            this.splQueryBuilder.Size = new System.Drawing.Size(800, 560);
            this.splQueryBuilder.SplitterDistance = 330;
            //
            // pnlTables
            //
            this.pnlTables.AllowDrop = true;
            this.pnlTables.AutoScroll = true;
            this.pnlTables.BackColor = System.Drawing.Color.White;
            this.pnlTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTables.Name = "pnlTables";
            this.pnlTables.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlTables_DragDrop);
            this.pnlTables.DragEnter += new System.Windows.Forms.DragEventHandler(this.pnlTables_DragEnter);
            this.pnlTables.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTables_Paint);
            this.pnlTables.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlTables_MouseDown);
            //
            // splGrid
            //
            this.splGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splGrid.Name = "splGrid";
            this.splGrid.Panel1.Controls.Add(this.dgvColumns);
            this.splGrid.Panel2.Controls.Add(this.txtSql);
            this.splGrid.SplitterDistance = 400;
            //
            // dgvColumns
            //
            this.dgvColumns.AllowUserToAddRows = false;
            this.dgvColumns.AllowUserToOrderColumns = true;
            this.dgvColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colKey,
            this.colTable,
            this.colField,
            this.colAlias});
            this.dgvColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvColumns.Name = "dgvColumns";
            this.dgvColumns.RowHeadersWidth = 24;
            this.dgvColumns.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvColumns_Changed);
            this.dgvColumns.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvColumns_Changed);
            //
            // colKey
            //
            this.colKey.HeaderText = "key";
            this.colKey.Name = "colKey";
            this.colKey.Visible = false;
            //
            // colTable
            //
            this.colTable.HeaderText = "table";
            this.colTable.Name = "colTable";
            this.colTable.ReadOnly = true;
            this.colTable.Width = 140;
            //
            // colField
            //
            this.colField.HeaderText = "column";
            this.colField.Name = "colField";
            this.colField.ReadOnly = true;
            this.colField.Width = 120;
            //
            // colAlias
            //
            this.colAlias.HeaderText = "alias";
            this.colAlias.Name = "colAlias";
            this.colAlias.Width = 100;
            //
            // txtSql
            //
            this.txtSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSql.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9.75F);
            this.txtSql.Multiline = true;
            this.txtSql.Name = "txtSql";
            this.txtSql.ReadOnly = true;
            this.txtSql.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSql.WordWrap = false;
            //
            // cmsRelationship
            //
            this.cmsRelationship.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiJoinInner,
            this.tsmiJoinLeftOuter,
            this.tsmiJoinDelete});
            this.cmsRelationship.Name = "cmsRelationship";
            //
            // tsmiJoinInner
            //
            this.tsmiJoinInner.Name = "tsmiJoinInner";
            this.tsmiJoinInner.Text = "Inner Join";
            this.tsmiJoinInner.Click += new System.EventHandler(this.tsmiJoinInner_Click);
            //
            // tsmiJoinLeftOuter
            //
            this.tsmiJoinLeftOuter.Name = "tsmiJoinLeftOuter";
            this.tsmiJoinLeftOuter.Text = "Left Outer Join";
            this.tsmiJoinLeftOuter.Click += new System.EventHandler(this.tsmiJoinLeftOuter_Click);
            //
            // tsmiJoinDelete
            //
            this.tsmiJoinDelete.Name = "tsmiJoinDelete";
            this.tsmiJoinDelete.Text = "Delete Join";
            this.tsmiJoinDelete.Click += new System.EventHandler(this.tsmiJoinDelete_Click);
            //
            // cmsEditorTab
            //
            this.cmsEditorTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEditorTabSave,
            this.tsmiEditorTabClose,
            this.tsmiEditorTabCloseAllDocuments,
            this.tsmiEditorTabCloseAllButThis});
            this.cmsEditorTab.Name = "cmsEditorTab";
            //
            // tsmiEditorTabSave
            //
            this.tsmiEditorTabSave.Name = "tsmiEditorTabSave";
            this.tsmiEditorTabSave.Text = "Save";
            this.tsmiEditorTabSave.Click += new System.EventHandler(this.tsmiEditorTabSave_Click);
            //
            // tsmiEditorTabClose
            //
            this.tsmiEditorTabClose.Name = "tsmiEditorTabClose";
            this.tsmiEditorTabClose.Text = "Close";
            this.tsmiEditorTabClose.Click += new System.EventHandler(this.tsmiEditorTabClose_Click);
            //
            // tsmiEditorTabCloseAllDocuments
            //
            this.tsmiEditorTabCloseAllDocuments.Name = "tsmiEditorTabCloseAllDocuments";
            this.tsmiEditorTabCloseAllDocuments.Text = "Close All Documents";
            this.tsmiEditorTabCloseAllDocuments.Click += new System.EventHandler(this.tsmiEditorTabCloseAllDocuments_Click);
            //
            // tsmiEditorTabCloseAllButThis
            //
            this.tsmiEditorTabCloseAllButThis.Name = "tsmiEditorTabCloseAllButThis";
            this.tsmiEditorTabCloseAllButThis.Text = "Close All But This";
            this.tsmiEditorTabCloseAllButThis.Click += new System.EventHandler(this.tsmiEditorTabCloseAllButThis_Click);
            //
            // saveFileDialog
            //
            this.saveFileDialog.DefaultExt = "sql";
            this.saveFileDialog.Filter = "SQL files (*.sql)|*.sql|All files (*.*)|*.*";
            //
            // frmQueryBuilder
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 585);
            this.Controls.Add(this.splQueryBuilder);
            this.Controls.Add(this.tsQueryBuilder);
            this.Name = "frmQueryBuilder";
            this.Text = "Query";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmQueryBuilder_FormClosing);
            this.splQueryBuilder.Panel1.ResumeLayout(false);
            this.splQueryBuilder.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splQueryBuilder)).EndInit();
            this.splQueryBuilder.ResumeLayout(false);
            this.splGrid.Panel1.ResumeLayout(false);
            this.splGrid.Panel2.ResumeLayout(false);
            this.splGrid.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splGrid)).EndInit();
            this.splGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvColumns)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip tsQueryBuilder;
        private System.Windows.Forms.ToolStripButton tsbRun;
        private System.Windows.Forms.SplitContainer splQueryBuilder;
        private System.Windows.Forms.Panel pnlTables;
        private System.Windows.Forms.SplitContainer splGrid;
        private System.Windows.Forms.DataGridView dgvColumns;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKey;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTable;
        private System.Windows.Forms.DataGridViewTextBoxColumn colField;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAlias;
        private System.Windows.Forms.TextBox txtSql;
        private System.Windows.Forms.ContextMenuStrip cmsRelationship;
        private System.Windows.Forms.ToolStripMenuItem tsmiJoinInner;
        private System.Windows.Forms.ToolStripMenuItem tsmiJoinLeftOuter;
        private System.Windows.Forms.ToolStripMenuItem tsmiJoinDelete;
        private System.Windows.Forms.ContextMenuStrip cmsEditorTab;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabSave;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabClose;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabCloseAllDocuments;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditorTabCloseAllButThis;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}
