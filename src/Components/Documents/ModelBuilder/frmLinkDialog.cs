/*
 * Shows the candidate links found for one source column as rows of schema, table, column, how it
 * was found and table type, and returns the chosen candidate through usrSelectedLink. The
 * constructor fills the list and selects the first row. The Link button, Enter, or a double-click
 * on a row closes the form with OK, so a caller reads usrSelectedLink after ShowDialog returns OK.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace dbView.Components.Documents.ModelBuilder
{
    /// <summary>Picks the table and column that a dropped field links to, from the candidates found for it.</summary>
    public class frmLinkDialog : Form
    {
        public frmLinkDialog(string sourceColumnFullName, bool isView, Dictionary<string, clsCandidateLink> candidateLinks)
        {
            InitializeComponent();

            // The label reads "Link view column X to:" or "Link column X to:", where X is the
            // source column's full name.
            this.lblSource.Text = string.Format("Link {0} {1} to:", isView ? "view column" : "column", sourceColumnFullName);
            foreach (clsCandidateLink link in candidateLinks.Values)
            {
                ListViewItem item = this.lvwCandidates.Items.Add(link.SchemaName);
                item.SubItems.Add(link.TableName);
                item.SubItems.Add(link.FieldName);
                item.SubItems.Add(link.SourceType);
                item.SubItems.Add(link.TableType);
                // The Tag keeps the candidate object so usrSelectedLink can return it directly
                // instead of mapping the displayed text back.
                item.Tag = link;
            }
            if (this.lvwCandidates.Items.Count > 0)
            {
                // Preselecting the first row lets Enter or Link accept it without a click.
                this.lvwCandidates.Items[0].Selected = true;
            }
            // With no candidates, Link stays disabled and a double-click finds no selection, so
            // the form cannot return OK with nothing chosen.
            this.btnOK.Enabled = this.lvwCandidates.Items.Count > 0;
        }

        public clsCandidateLink usrSelectedLink
        {
            // MultiSelect is off, so there is at most one selected row; with none selected this
            // returns null.
            get { return this.lvwCandidates.SelectedItems.Count == 0 ? null : (clsCandidateLink)this.lvwCandidates.SelectedItems[0].Tag; }
        }

        private void lvwCandidates_DoubleClick(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a modal form closes it.
            if (usrSelectedLink != null) { DialogResult = DialogResult.OK; }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblSource = new System.Windows.Forms.Label();
            this.lvwCandidates = new System.Windows.Forms.ListView();
            this.colSchema = new System.Windows.Forms.ColumnHeader();
            this.colTable = new System.Windows.Forms.ColumnHeader();
            this.colColumn = new System.Windows.Forms.ColumnHeader();
            this.colFoundBy = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            //
            // lblSource
            //
            this.lblSource.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSource.Height = 24;
            this.lblSource.Name = "lblSource";
            this.lblSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lvwCandidates
            //
            this.lvwCandidates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colSchema, this.colTable, this.colColumn, this.colFoundBy, this.colType });
            this.lvwCandidates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwCandidates.FullRowSelect = true;
            this.lvwCandidates.HideSelection = false;
            this.lvwCandidates.MultiSelect = false;
            this.lvwCandidates.Name = "lvwCandidates";
            this.lvwCandidates.View = System.Windows.Forms.View.Details;
            this.lvwCandidates.DoubleClick += new System.EventHandler(this.lvwCandidates_DoubleClick);
            //
            // colSchema
            //
            this.colSchema.Text = "schema";
            this.colSchema.Width = 90;
            //
            // colTable
            //
            this.colTable.Text = "table";
            this.colTable.Width = 150;
            //
            // colColumn
            //
            this.colColumn.Text = "column";
            this.colColumn.Width = 120;
            //
            // colFoundBy
            //
            this.colFoundBy.Text = "found by";
            this.colFoundBy.Width = 90;
            //
            // colType
            //
            this.colType.Text = "type";
            this.colType.Width = 60;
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
            this.btnOK.Text = "Link";
            //
            // frmLinkDialog
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(540, 300);
            this.Controls.Add(this.lvwCandidates);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "frmLinkDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Link Field";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.ListView lvwCandidates;
        private System.Windows.Forms.ColumnHeader colSchema;
        private System.Windows.Forms.ColumnHeader colTable;
        private System.Windows.Forms.ColumnHeader colColumn;
        private System.Windows.Forms.ColumnHeader colFoundBy;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
    }
}
