/*
 * Collects a bin count and an optional inclusive value range for a histogram, and keeps the dialog
 * open until both range boxes parse and the minimum is below the maximum. After DialogResult.OK
 * the caller reads the three usr properties; an empty box reads as the widest double bound, so
 * that end of the range stays open.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace dbView.Components.Database
{
    /// <summary>The number of bins of a histogram and, if given, the smallest and largest values it counts.</summary>
    public class frmHistogramDialog : Form
    {
        public frmHistogramDialog()
        {
            InitializeComponent();
        }

        public int usrNumberOfBins
        {
            // The control is limited to 1 through 1000 in InitializeComponent and starts at 10, so
            // the cast always gives at least 1.
            get { return (int)nudBins.Value; }
        }

        /// <summary>double.MinValue when no minimum is given.</summary>
        public double usrMinIncludedValue
        {
            get { return usrValueOf(txtMin.Text, double.MinValue); }
        }

        /// <summary>double.MaxValue when no maximum is given.</summary>
        public double usrMaxIncludedValue
        {
            get { return usrValueOf(txtMax.Text, double.MaxValue); }
        }

        private static double usrValueOf(string text, double notSet)
        {
            double value;
            // Parsing follows the current culture, so where the comma is the decimal sign "1,5"
            // reads as 1.5; empty or unparsable text gives notSet.
            return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : notSet;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both boxes are checked first because usrValueOf would turn bad text into an open
            // bound, so "abc" as the minimum would quietly become double.MinValue.
            foreach (TextBox txt in new TextBox[] { txtMin, txtMax })
            {
                double value;
                if (txt.Text.Trim().Length > 0 && !double.TryParse(txt.Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                {
                    clsApp.AppMessageBoxInfo("Not a number: " + txt.Text);
                    txt.Focus();
                    return;
                }
            }
            // Equal values are refused too, so 5 and 5 fail; with both boxes empty,
            // double.MinValue is below double.MaxValue and the check passes.
            if (usrMinIncludedValue >= usrMaxIncludedValue)
            {
                clsApp.AppMessageBoxInfo("The minimum must be below the maximum.");
                return;
            }
            // btnOK has no DialogResult of its own, so the dialog closes only here and each failed
            // check above keeps it open.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblBins = new System.Windows.Forms.Label();
            this.nudBins = new System.Windows.Forms.NumericUpDown();
            this.lblMin = new System.Windows.Forms.Label();
            this.txtMin = new System.Windows.Forms.TextBox();
            this.lblMax = new System.Windows.Forms.Label();
            this.txtMax = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudBins)).BeginInit();
            this.SuspendLayout();
            //
            // lblBins
            //
            this.lblBins.Location = new System.Drawing.Point(12, 15);
            this.lblBins.Name = "lblBins";
            this.lblBins.Size = new System.Drawing.Size(140, 20);
            this.lblBins.Text = "Number of bins";
            //
            // nudBins
            //
            this.nudBins.Location = new System.Drawing.Point(160, 12);
            this.nudBins.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudBins.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudBins.Name = "nudBins";
            this.nudBins.Size = new System.Drawing.Size(80, 20);
            this.nudBins.Value = new decimal(new int[] { 10, 0, 0, 0 });
            //
            // lblMin
            //
            this.lblMin.Location = new System.Drawing.Point(12, 43);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(140, 20);
            this.lblMin.Text = "Smallest value (optional)";
            //
            // txtMin
            //
            this.txtMin.Location = new System.Drawing.Point(160, 40);
            this.txtMin.Name = "txtMin";
            this.txtMin.Size = new System.Drawing.Size(120, 20);
            //
            // lblMax
            //
            this.lblMax.Location = new System.Drawing.Point(12, 71);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(140, 20);
            this.lblMax.Text = "Largest value (optional)";
            //
            // txtMax
            //
            this.txtMax.Location = new System.Drawing.Point(160, 68);
            this.txtMax.Name = "txtMax";
            this.txtMax.Size = new System.Drawing.Size(120, 20);
            //
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(124, 104);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            //
            // frmHistogramDialog
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 141);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblBins, this.nudBins, this.lblMin, this.txtMin, this.lblMax, this.txtMax, this.btnOK, this.btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHistogramDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Histogram";
            ((System.ComponentModel.ISupportInitialize)(this.nudBins)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblBins;
        private System.Windows.Forms.NumericUpDown nudBins;
        private System.Windows.Forms.Label lblMin;
        private System.Windows.Forms.TextBox txtMin;
        private System.Windows.Forms.Label lblMax;
        private System.Windows.Forms.TextBox txtMax;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
