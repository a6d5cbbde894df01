/*
 * Modal dialog that collects a column search request: the search text, case sensitivity, regex
 * use, and whether tables and/or views are searched. The OK handler validates the input. When
 * every check passes, it records the text in the combo box history and sets DialogResult to OK. A
 * failed check shows a message and leaves the dialog open. The caller reads the choices afterwards
 * through the usr properties, which read the controls live.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DaldaTra;
using DaldaTra.Common;

namespace dbView.Database
{
    public partial class frmDatabaseColumnSearch : Form {

        #region Construction and Destruction

        public frmDatabaseColumnSearch() {
            InitializeComponent();
        }

        #endregion

        #region Form Event Handlers

        private void btnCancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e) {

            // The text is trimmed, so whitespace-only input counts as empty here.
            if (usrFindWhat.Length == 0) {
                clsApp.AppMessageBoxInfo("No search string defined");
                cboFindWhat.Focus();
                return;
            }

            if (usrIsIncludeTables == false && usrIsIncludeViews == false) {
                clsApp.AppMessageBoxInfo("Tables and/or Views must be selected");
                chkIncludeTables.Focus();
                return;
            }

            // The designer leaves this box checked and hidden, so the pattern is normally
            // validated here. The Regex is built only so that a bad pattern throws, and the
            // instance is then discarded.
            if (usrIsUseRegularExpressions == true) {

                //Validate the regular expression syntax
                try {
                    if (usrIsMatchCase == true) {
                        Regex regexp = new Regex(usrFindWhat, RegexOptions.None);
                    } else {
                        Regex regexp = new Regex(usrFindWhat, RegexOptions.IgnoreCase);
                    }
                } catch (Exception e1) {
                    clsApp.AppMessageBoxInfo("Invalid Regular Expression: " + e1.Message);
                    return;
                }

            }

            // Add the search criteria to the find history
            clsAppUtility.UpdateComboBoxHistory(cboFindWhat, usrFindWhat);

            // Close the form with an OK result
            this.DialogResult = DialogResult.OK;

        }

        #endregion

        

        #region Form Properties
        /// <summary>
        /// Trimmed so that leading or trailing spaces typed in the combo box do not become part of
        /// the pattern.
        /// </summary>
        public string usrFindWhat {
            get { return cboFindWhat.Text.Trim(); }
        }

        public bool usrIsMatchCase {
            get { return chkMatchCase.Checked; }
        }

        public bool usrIsUseRegularExpressions {
            get { return chkUseRegularExpressions.Checked; }
        }

        public bool usrIsIncludeTables {
            get { return chkIncludeTables.Checked; }
        }

        public bool usrIsIncludeViews {
            get { return chkIncludeViews.Checked; }
        }

        #endregion

        

    }
}
