/*
 * Loads the saved filters from one settings string into a list where the user can pick one, add
 * one, or filter by a typed pattern. usrFillList rebuilds the list rows in _filters order, so a
 * list row's index is its filter's index. Every lookup by SelectedIndex depends on that. Add
 * writes to settings at once, and a double-click on the list runs the same handler as the Filter
 * button. The caller reads SelectedFilter after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DaldaTra.Common;

namespace dbView.Components.Database
{
    /// <summary>
    /// Picks or adds the explorer's saved filters. A filter's pattern lists terms
    /// separated by commas or blanks: * and ? are wildcards over a whole name, other terms are found
    /// anywhere in it, and a term behind "-" excludes.
    /// </summary>
    public class frmDatabaseFilter : Form
    {
        /// <summary>
        /// Kept in the same order as the list box rows.
        /// </summary>
        private List<clsDatabaseFilter> _filters = new List<clsDatabaseFilter>();

        public frmDatabaseFilter(int filterId)
        {
            InitializeComponent();

            // Each line holds id|name|pattern. Empty lines are dropped, lines without three parts
            // are ignored, and an id that is not a number makes int.Parse throw.
            foreach (string line in clsAppSettings.dbView_DatabaseFilters.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Splitting into at most three parts lets a pattern hold "|"; names cannot hold it
                // because saving replaces it with "/".
                string[] parts = line.Split(new char[] { '|' }, 3);
                if (parts.Length == 3) { _filters.Add(new clsDatabaseFilter(int.Parse(parts[0]), parts[1], parts[2])); }
            }
            usrFillList();
            // FindIndex returns -1 for an unknown id, which leaves nothing selected.
            this.lstFilters.SelectedIndex = _filters.FindIndex(f => f.FilterID == filterId);
        }

        public clsDatabaseFilter SelectedFilter { get; private set; }

        private void usrFillList()
        {
            this.lstFilters.Items.Clear();
            foreach (clsDatabaseFilter filter in _filters)
            {
                this.lstFilters.Items.Add(filter.FilterName + "  (" + filter.Pattern + ")");
            }
        }

        private void usrSaveFilters()
        {
            clsAppSettings.dbView_DatabaseFilters = string.Join("\n", _filters.Select(f => f.FilterID + "|" + f.FilterName.Replace("|", "/") + "|" + f.Pattern).ToArray());
        }

        private void lstFilters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lstFilters.SelectedIndex < 0) { return; }
            // Fills both boxes, so OK right after a pick matches that saved filter.
            this.txtName.Text = _filters[this.lstFilters.SelectedIndex].FilterName;
            this.txtPattern.Text = _filters[this.lstFilters.SelectedIndex].Pattern;
        }

        private bool usrIsInputValid()
        {
            if (this.txtName.Text.Trim().Length == 0 || this.txtPattern.Text.Trim().Length == 0)
            {
                clsApp.AppMessageBoxInfo("A filter needs a name and a pattern.");
                return false;
            }
            return true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!usrIsInputValid()) { return; }
            // New ids are one past the highest, so ids 1 and 4 give 5 even though 2 and 3 are
            // free. Names are not checked for duplicates.
            int id = _filters.Count == 0 ? 1 : _filters.Max(f => f.FilterID) + 1;
            _filters.Add(new clsDatabaseFilter(id, this.txtName.Text.Trim(), this.txtPattern.Text.Trim()));
            // Saved immediately, so an added filter stays even if the dialog is then cancelled.
            usrSaveFilters();
            usrFillList();
            this.lstFilters.SelectedIndex = _filters.Count - 1;
        }

        /// <summary>OK filters by the selected filter, or by the pattern typed without saving it.</summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int index = this.lstFilters.SelectedIndex;
            // A pattern edited after a pick no longer matches, so it falls through to an unsaved
            // filter.
            if (index >= 0 && _filters[index].Pattern == this.txtPattern.Text.Trim())
            {
                SelectedFilter = _filters[index];
            }
            else if (this.txtPattern.Text.Trim().Length > 0)
            {
                // The unsaved filter gets id -1 and takes the pattern as its name when the name
                // box is empty.
                SelectedFilter = new clsDatabaseFilter(-1, this.txtName.Text.Trim().Length > 0 ? this.txtName.Text.Trim() : this.txtPattern.Text.Trim(), this.txtPattern.Text.Trim());
            }
            else
            {
                clsApp.AppMessageBoxInfo("Pick a filter or type a pattern.");
                return;
            }
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lstFilters = new System.Windows.Forms.ListBox();
            this.pnlEdit = new System.Windows.Forms.Panel();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblPattern = new System.Windows.Forms.Label();
            this.txtPattern = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlEdit.SuspendLayout();
            this.SuspendLayout();
            //
            // lstFilters
            //
            this.lstFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstFilters.IntegralHeight = false;
            this.lstFilters.Name = "lstFilters";
            this.lstFilters.SelectedIndexChanged += new System.EventHandler(this.lstFilters_SelectedIndexChanged);
            this.lstFilters.DoubleClick += new System.EventHandler(this.btnOK_Click);
            //
            // pnlEdit
            //
            this.pnlEdit.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblName, this.txtName, this.lblPattern, this.txtPattern, this.btnAdd, this.btnOK, this.btnCancel });
            this.pnlEdit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlEdit.Height = 104;
            this.pnlEdit.Name = "pnlEdit";
            //
            // lblName
            //
            this.lblName.Location = new System.Drawing.Point(8, 10);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(60, 20);
            this.lblName.Text = "Name";
            //
            // txtName
            //
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(72, 8);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(404, 20);
            //
            // lblPattern
            //
            this.lblPattern.Location = new System.Drawing.Point(8, 36);
            this.lblPattern.Name = "lblPattern";
            this.lblPattern.Size = new System.Drawing.Size(60, 20);
            this.lblPattern.Text = "Pattern";
            //
            // txtPattern
            //
            this.txtPattern.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPattern.Location = new System.Drawing.Point(72, 34);
            this.txtPattern.Name = "txtPattern";
            this.txtPattern.Size = new System.Drawing.Size(404, 20);
            //
            // btnAdd
            //
            this.btnAdd.Location = new System.Drawing.Point(8, 68);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(70, 25);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            //
            // btnOK
            //
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(326, 68);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 25);
            this.btnOK.Text = "Filter";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(404, 68);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 25);
            this.btnCancel.Text = "Cancel";
            //
            // frmDatabaseFilter
            //
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.lstFilters);
            this.Controls.Add(this.pnlEdit);
            this.MinimizeBox = false;
            this.Name = "frmDatabaseFilter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database Filter";
            this.pnlEdit.ResumeLayout(false);
            this.pnlEdit.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox lstFilters;
        private System.Windows.Forms.Panel pnlEdit;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblPattern;
        private System.Windows.Forms.TextBox txtPattern;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
