/*
 * Lets the user choose fixed-width text or an HTML table for DataGrid's contents and puts the
 * result on the clipboard. The Appl properties read and write the dialog's controls directly, so a
 * caller can preload settings before showing the form and read them back afterwards. The numeric
 * setters clamp each value into its NumericUpDown's Minimum–Maximum range. usrText builds the text
 * on demand from the current control values, and btnCopy_Click sends it to the HTML or plain-text
 * clipboard helper and closes the dialog with OK.
 */
using System;
using System.Windows.Forms;
using DaldaTra.Common;

namespace DaldaTra.Forms
{
    /// <summary>Copies a grid's selection to the clipboard as fixed-width text or as an HTML table.</summary>
    public partial class frmCopySpecial : Form
    {
        public frmCopySpecial()
        {
            // This call must run first, because every Appl property reads or writes controls that
            // it creates.
            InitializeComponent();
        }

        /// <summary>
        /// This must be set before Copy is pressed; while it is null, usrText returns an empty
        /// string.
        /// </summary>
        public DaldaTra.Controls.sbDataGridView.sbDataGridView DataGrid { get; set; }

        /// <summary>"Fixed" or "HTML".</summary>
        public string ApplFormat
        {
            get { return rdoHtml.Checked ? "HTML" : "Fixed"; }
            // Any value other than exactly "HTML" (case-sensitive) selects fixed-width text.
            set { rdoHtml.Checked = value == "HTML"; rdoFixed.Checked = !rdoHtml.Checked; }
        }

        public bool ApplWrapColumnText
        {
            get { return chkWrapColumnText.Checked; }
            set { chkWrapColumnText.Checked = value; }
        }

        public int ApplFixedWidthWrapLength
        {
            get { return (int)nudWrapLength.Value; }
            // NumericUpDown throws on a value outside its range, so the value is clamped first:
            // 2000 becomes 1000 and 1 becomes 5.
            set { nudWrapLength.Value = Math.Max(nudWrapLength.Minimum, Math.Min(nudWrapLength.Maximum, value)); }
        }

        public int ApplFixedWidthColumnSpacing
        {
            get { return (int)nudColumnSpacing.Value; }
            set { nudColumnSpacing.Value = Math.Max(nudColumnSpacing.Minimum, Math.Min(nudColumnSpacing.Maximum, value)); }
        }

        public bool ApplColumnDividers
        {
            get { return chkColumnDividers.Checked; }
            set { chkColumnDividers.Checked = value; }
        }

        public bool ApplRowDividers
        {
            get { return chkRowDividers.Checked; }
            set { chkRowDividers.Checked = value; }
        }

        public bool ApplIncludeRowNumbers
        {
            get { return chkIncludeRowNumbers.Checked; }
            set { chkIncludeRowNumbers.Checked = value; }
        }

        public int ApplHtmlFontSize
        {
            get { return (int)nudHtmlFontSize.Value; }
            set { nudHtmlFontSize.Value = Math.Max(nudHtmlFontSize.Minimum, Math.Min(nudHtmlFontSize.Maximum, value)); }
        }

        /// <summary>The selection in the chosen format.</summary>
        public string usrText
        {
            get
            {
                if (DataGrid == null) { return string.Empty; }
                if (rdoHtml.Checked) { return DataGrid.usrDataTableToHTML(ApplHtmlFontSize); }
                // When the wrap box is unchecked, 0 is passed instead of the wrap length; with it
                // checked at the default, 40 is passed.
                return DataGrid.usrDataTableToString(ApplWrapColumnText ? ApplFixedWidthWrapLength : 0, ApplColumnDividers, ApplRowDividers, ApplIncludeRowNumbers, ApplFixedWidthColumnSpacing);
            }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // The text is built once, inside the chosen branch, so it reflects the control values
            // at the moment of the click.
            if (rdoHtml.Checked)
            {
                clsAppUtility.SetClipboardHTML(usrText);
            }
            else
            {
                clsAppUtility.SetClipboardText(usrText);
            }
            // Setting DialogResult closes a modal dialog and reports OK to ShowDialog's caller;
            // the Close button returns Cancel through its own DialogResult.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.rdoFixed = new System.Windows.Forms.RadioButton();
            this.rdoHtml = new System.Windows.Forms.RadioButton();
            this.chkWrapColumnText = new System.Windows.Forms.CheckBox();
            this.nudWrapLength = new System.Windows.Forms.NumericUpDown();
            this.lblColumnSpacing = new System.Windows.Forms.Label();
            this.nudColumnSpacing = new System.Windows.Forms.NumericUpDown();
            this.chkColumnDividers = new System.Windows.Forms.CheckBox();
            this.chkRowDividers = new System.Windows.Forms.CheckBox();
            this.chkIncludeRowNumbers = new System.Windows.Forms.CheckBox();
            this.lblHtmlFontSize = new System.Windows.Forms.Label();
            this.nudHtmlFontSize = new System.Windows.Forms.NumericUpDown();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudWrapLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudColumnSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHtmlFontSize)).BeginInit();
            this.SuspendLayout();
            //
            // rdoFixed
            //
            this.rdoFixed.Location = new System.Drawing.Point(12, 12);
            this.rdoFixed.Name = "rdoFixed";
            this.rdoFixed.Size = new System.Drawing.Size(120, 20);
            this.rdoFixed.Text = "Fixed-width text";
            this.rdoFixed.Checked = true;
            //
            // rdoHtml
            //
            this.rdoHtml.Location = new System.Drawing.Point(12, 160);
            this.rdoHtml.Name = "rdoHtml";
            this.rdoHtml.Size = new System.Drawing.Size(120, 20);
            this.rdoHtml.Text = "HTML table";
            //
            // chkWrapColumnText
            //
            this.chkWrapColumnText.Location = new System.Drawing.Point(30, 36);
            this.chkWrapColumnText.Name = "chkWrapColumnText";
            this.chkWrapColumnText.Size = new System.Drawing.Size(110, 20);
            this.chkWrapColumnText.Text = "Wrap text at";
            //
            // nudWrapLength
            //
            this.nudWrapLength.Location = new System.Drawing.Point(145, 36);
            this.nudWrapLength.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudWrapLength.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudWrapLength.Name = "nudWrapLength";
            this.nudWrapLength.Size = new System.Drawing.Size(60, 20);
            this.nudWrapLength.Value = new decimal(new int[] { 40, 0, 0, 0 });
            //
            // lblColumnSpacing
            //
            this.lblColumnSpacing.Location = new System.Drawing.Point(30, 62);
            this.lblColumnSpacing.Name = "lblColumnSpacing";
            this.lblColumnSpacing.Size = new System.Drawing.Size(110, 20);
            this.lblColumnSpacing.Text = "Column spacing";
            //
            // nudColumnSpacing
            //
            this.nudColumnSpacing.Location = new System.Drawing.Point(145, 60);
            this.nudColumnSpacing.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudColumnSpacing.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nudColumnSpacing.Name = "nudColumnSpacing";
            this.nudColumnSpacing.Size = new System.Drawing.Size(60, 20);
            this.nudColumnSpacing.Value = new decimal(new int[] { 2, 0, 0, 0 });
            //
            // chkColumnDividers
            //
            this.chkColumnDividers.Location = new System.Drawing.Point(30, 86);
            this.chkColumnDividers.Name = "chkColumnDividers";
            this.chkColumnDividers.Size = new System.Drawing.Size(160, 20);
            this.chkColumnDividers.Text = "Column dividers";
            //
            // chkRowDividers
            //
            this.chkRowDividers.Location = new System.Drawing.Point(30, 110);
            this.chkRowDividers.Name = "chkRowDividers";
            this.chkRowDividers.Size = new System.Drawing.Size(160, 20);
            this.chkRowDividers.Text = "Row dividers";
            //
            // chkIncludeRowNumbers
            //
            this.chkIncludeRowNumbers.Location = new System.Drawing.Point(30, 134);
            this.chkIncludeRowNumbers.Name = "chkIncludeRowNumbers";
            this.chkIncludeRowNumbers.Size = new System.Drawing.Size(160, 20);
            this.chkIncludeRowNumbers.Text = "Row numbers";
            //
            // lblHtmlFontSize
            //
            this.lblHtmlFontSize.Location = new System.Drawing.Point(30, 186);
            this.lblHtmlFontSize.Name = "lblHtmlFontSize";
            this.lblHtmlFontSize.Size = new System.Drawing.Size(110, 20);
            this.lblHtmlFontSize.Text = "Font size (pt)";
            //
            // nudHtmlFontSize
            //
            this.nudHtmlFontSize.Location = new System.Drawing.Point(145, 184);
            this.nudHtmlFontSize.Minimum = new decimal(new int[] { 6, 0, 0, 0 });
            this.nudHtmlFontSize.Maximum = new decimal(new int[] { 36, 0, 0, 0 });
            this.nudHtmlFontSize.Name = "nudHtmlFontSize";
            this.nudHtmlFontSize.Size = new System.Drawing.Size(60, 20);
            this.nudHtmlFontSize.Value = new decimal(new int[] { 10, 0, 0, 0 });
            //
            // btnCopy
            //
            this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopy.Location = new System.Drawing.Point(54, 222);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(75, 25);
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            //
            // btnClose
            //
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(135, 222);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "Close";
            //
            // frmCopySpecial
            //
            this.AcceptButton = this.btnCopy;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(222, 257);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.rdoFixed, this.chkWrapColumnText, this.nudWrapLength, this.lblColumnSpacing, this.nudColumnSpacing, this.chkColumnDividers, this.chkRowDividers, this.chkIncludeRowNumbers, this.rdoHtml, this.lblHtmlFontSize, this.nudHtmlFontSize, this.btnCopy, this.btnClose });
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "frmCopySpecial";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy Special";
            ((System.ComponentModel.ISupportInitialize)(this.nudWrapLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudColumnSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHtmlFontSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rdoFixed;
        private System.Windows.Forms.RadioButton rdoHtml;
        private System.Windows.Forms.CheckBox chkWrapColumnText;
        private System.Windows.Forms.NumericUpDown nudWrapLength;
        private System.Windows.Forms.Label lblColumnSpacing;
        private System.Windows.Forms.NumericUpDown nudColumnSpacing;
        private System.Windows.Forms.CheckBox chkColumnDividers;
        private System.Windows.Forms.CheckBox chkRowDividers;
        private System.Windows.Forms.CheckBox chkIncludeRowNumbers;
        private System.Windows.Forms.Label lblHtmlFontSize;
        private System.Windows.Forms.NumericUpDown nudHtmlFontSize;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnClose;

        #endregion
    }
}
