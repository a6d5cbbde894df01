/*
 * Lets the user search a SQLite query log with regular expressions on the connection text and the
 * SQL text, optionally limited to a date range, and returns the matching rows. Load restores the
 * previous inputs from clsAppSettings, and Shown rebuilds the inline regex option prefix from the
 * option checkboxes. OK checks each non-blank pattern, turns the patterns and dates into a where
 * clause on log_tb, and runs the query against usrConnectionString. It stores the SQL in
 * usrSearchSQL and the first result table in usrSearchResult. The caller must set
 * usrConnectionString before OK is pressed, and the inputs are written back to clsAppSettings only
 * after the query succeeds.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DaldaTra.Common;

namespace dbView
{
    public partial class frmSearchQueryLog : Form
    {
        /// <summary>
        /// Filled only by a successful OK, so it stays null after Cancel or after a query that
        /// throws.
        /// </summary>
        public DataTable        usrSearchResult;
        /// <summary>
        /// Must be set by the caller before OK, because it is passed unchanged to
        /// SQLiteDataAdapter.
        /// </summary>
        public string           usrConnectionString = string.Empty;
        /// <summary>
        /// Assigned before the query runs, so it holds the generated select even when execution
        /// then throws.
        /// </summary>
        public string           usrSearchSQL = string.Empty;

        public frmSearchQueryLog()
        {
            InitializeComponent();

            tipForm.SetToolTip(this.txtRegexConnection, "Enter a valid regular expression to search for.");
            tipForm.SetToolTip(this.txtRegexSQL, "Enter a valid regular expression to search for.");
        }

        //-------------------------------------------------------------------------------------

        private void frmSearchQueryLog_Load(object sender, EventArgs e)
        {
            // Assigning these values raises CheckedChanged only where a value differs from the
            // designer default. The timestamp handlers then enable the matching date picker, and a
            // stored false leaves the picker disabled as the designer set it.
            this.txtRegexConnection.Text = clsAppSettings.dbView_SearchLog_Regex_Connection;
            this.txtRegexSQL.Text = clsAppSettings.dbView_SearchLog_Regex_SQL;

            this.chkOptionIgnoreCase.Checked = clsAppSettings.dbView_SearchLog_Option_IsIgnoreCase;
            this.chkOptionMultiLine.Checked = clsAppSettings.dbView_SearchLog_Option_IsMultiLine;
            this.chkOptionSingleLine.Checked = clsAppSettings.dbView_SearchLog_Option_IsSingleLine;
            this.chkOptionIgnorePatternWhitespace.Checked = clsAppSettings.dbView_SearchLog_Option_IsIgnorePatternWhitespace;

            this.chkTimestampFrom.Checked = clsAppSettings.dbView_SearchLog_IsSearchFrom;
            this.chkTimestampTo.Checked = clsAppSettings.dbView_SearchLog_IsSearchTo;
            // DateTimePicker throws ArgumentOutOfRangeException if a stored date falls outside the
            // MinDate..MaxDate range set in the designer.
            this.dtpSearchFromDate.Value = clsAppSettings.dbView_SearchLog_SearchFromDate.Date;
            this.dtpSearchToDate.Value = clsAppSettings.dbView_SearchLog_SearchToDate.Date;

            // NumericUpDown likewise throws if the stored limit is outside its 100..500 range.
            this.nudRowLimit.Value = clsAppSettings.dbView_SearchLog_RowLimit;
        }

        private void frmSearchQueryLog_Shown(object sender, EventArgs e)
        {
            // The designer starts both prefix boxes at "(?imsx)" although only ignore case and
            // single-line are checked. If Load leaves every option checkbox at its default, no
            // CheckedChanged fires, so this call makes the prefix match the boxes. The handler
            // never reads the null arguments.
            this.chkOption_CheckedChanged(null, null);

            this.txtRegexSQL.Focus();
        }

        //-------------------------------------------------------------------------------------

        #region FILE MENU

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The button also carries DialogResult.Cancel in the designer and is the form's
            // CancelButton, so Escape closes the dialog the same way.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// OK has no designer DialogResult, so the dialog closes only when this method reaches the
        /// end and sets DialogResult.OK. An early return or an exception keeps the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Regex           objConnectionRegex = null;
            Regex           objSQLRegex = null;
            
            string          strTimestampWhere;
            string          strXRegexConnection;
            string          strXRegexQuery;
            string          strWhereCondition;
            StringBuilder   objSQL;
            DataSet         objSearchResult;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // DoEvents lets the wait cursor paint before the regex and query work blocks the
                // UI thread.
                Application.DoEvents();

                #region DO VALIDATION

                //-------------------------------------------------------------------------
                // Check Regular Expressions
                //-------------------------------------------------------------------------
                try
                {
                    if (this.txtRegexConnection.Text.Trim().Length > 0)
                    {
                        // The pattern is the option prefix plus the trimmed text; for example,
                        // "(?is)" and "select.*from" give "(?is)select.*from". Building the Regex
                        // only checks the pattern, and its ToString text is what goes into the
                        // SQL. A blank box leaves the regex null and adds no condition.
                        objConnectionRegex = new Regex(this.txtFindConnectionOptions.Text + this.txtRegexConnection.Text.Trim());
                    }
                }
                catch (Exception exAll)
                {
                    // The return passes through finally, so the cursor is restored and the form
                    // stays open for correction.
                    MessageBox.Show(this, "Invalid Regular Expression\n\n" + exAll.Message, "dbTools Log Search", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.txtRegexConnection.Focus();
                    return;
                }

                try
                {
                    if (this.txtRegexSQL.Text.Trim().Length > 0)
                    {
                        objSQLRegex = new Regex(this.txtFindSQLOptions.Text + this.txtRegexSQL.Text.Trim());
                    }
                }
                catch (Exception exAll)
                {
                    MessageBox.Show(this, "Invalid Regular Expression\n\n" + exAll.Message, "dbTools Log Search", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.txtRegexSQL.Focus();
                    return;
                }

                #endregion

                #region GENERATE THE [WHERE] CONDITIONS

                //-------------------------------------------------------------------------
                // Get the Date Time [Where] Condition
                // Date/Time Value are stored in Julian format in SQLite
                //-------------------------------------------------------------------------
                strTimestampWhere = string.Empty;
                // With both bounds set, each bound is widened to the whole day, from 00:00:00 to
                // 23:59:59, and converted with julianday for comparison with datetime_vl. When
                // from is later than to, the third branch swaps the two, so the same pair of days
                // in either order gives the same clause.
                if ((chkTimestampFrom.Checked) && (chkTimestampTo.Checked))
                {
                    if (this.dtpSearchFromDate.Value == this.dtpSearchToDate.Value)
                        strTimestampWhere = string.Format("datetime_vl between julianday('{0} 00:00:00') and julianday('{1} 23:59:59')", this.dtpSearchFromDate.Value.ToString("yyyy-MM-dd"), this.dtpSearchToDate.Value.ToString("yyyy-MM-dd"));
                    else if (this.dtpSearchFromDate.Value < this.dtpSearchToDate.Value)
                        strTimestampWhere = string.Format("datetime_vl between julianday('{0} 00:00:00') and julianday('{1} 23:59:59')", this.dtpSearchFromDate.Value.ToString("yyyy-MM-dd"), this.dtpSearchToDate.Value.ToString("yyyy-MM-dd"));
                    else
                        strTimestampWhere = string.Format("datetime_vl between julianday('{0} 00:00:00') and julianday('{1} 23:59:59')", this.dtpSearchToDate.Value.ToString("yyyy-MM-dd"), this.dtpSearchFromDate.Value.ToString("yyyy-MM-dd"));
                }
                else if (chkTimestampFrom.Checked)
                {
                    // With only a lower bound, rows from the start of the chosen day onward match.
                    strTimestampWhere = string.Format("datetime_vl >= julianday('{0} 00:00:00')", this.dtpSearchFromDate.Value.ToString("yyyy-MM-dd"));
                }
                else if (chkTimestampTo.Checked)
                {
                    // With only an upper bound, rows up to the last second of the chosen day
                    // match.
                    strTimestampWhere = string.Format("datetime_vl <= julianday('{0} 23:59:59')", this.dtpSearchToDate.Value.ToString("yyyy-MM-dd"));
                }

                //-------------------------------------------------------------------------
                // Get the Regular Expression [Where] Conditions
                //-------------------------------------------------------------------------
                strXRegexConnection = string.Empty;
                if (objConnectionRegex != null)
                {
                    // Single quotes are doubled so the pattern stays inside the SQL string
                    // literal; for example, it's becomes 'it''s'.
                    strXRegexConnection = "regexp_like(connection1_tx, '" + objConnectionRegex.ToString().Replace("'", "''") + "')";                                                                  
                }

                strXRegexQuery = string.Empty;
                if (objSQLRegex != null)
                {
                    strXRegexQuery = "regexp_like(query1_tx, '" + objSQLRegex.ToString().Replace("'", "''") + "')";
                }

                //-------------------------------------------------------------------------
                // Combine the [Where]  conditions 
                //-------------------------------------------------------------------------
                strWhereCondition = string.Empty;
                // Each condition present is prefixed with the "{AND}" marker, in the fixed order
                // connection, query, date.
                if (strXRegexConnection.Length > 0)
                {
                    strWhereCondition = strWhereCondition + "{AND}" + strXRegexConnection;
                }

                if (strXRegexQuery.Length > 0)
                {
                    strWhereCondition = strWhereCondition + "{AND}" + strXRegexQuery;
                }

                if (strTimestampWhere.Length > 0)
                {
                    strWhereCondition = strWhereCondition + "{AND}" + strTimestampWhere;
                }

                if (strWhereCondition.Length > 0)
                {
                    // The first marker is dropped and the rest are replaced; for example,
                    // "{AND}A{AND}B" becomes "where A", a newline, then "  and B". With no
                    // conditions the string stays empty, and the select gets a blank line in place
                    // of a where clause.
                    strWhereCondition = "where " + strWhereCondition.Substring("{AND}".Length);
                    strWhereCondition = strWhereCondition.Replace("{AND}", Environment.NewLine + "  and ");
                }

                #endregion

                #region EXECUTE THE GENERATED SQL

                //-------------------------------------------------------------------------
                // ReBuild the SQL
                //-------------------------------------------------------------------------
                objSQL = new StringBuilder();
                objSQL.AppendLine("select");
                objSQL.AppendLine("     datetime_tx      as date");
                objSQL.AppendLine("    ,connection1_tx   as connection");
                objSQL.AppendLine("    ,query1_tx        as sql");
                objSQL.AppendLine("    ,results_tx       as result");
                objSQL.AppendLine("from log_tb");
                objSQL.AppendLine(strWhereCondition);
                // Results come newest first by the text timestamp, and the limit is the
                // nudRowLimit value, which runs from 100 to 500 in steps of 100.
                objSQL.AppendLine("order by datetime_tx desc");
                objSQL.AppendLine("limit " + this.nudRowLimit.Value.ToString());
                this.usrSearchSQL = objSQL.ToString();

                //-------------------------------------------------------------------------
                // Execute the SQL - may throw an error on unexpected RegExp Parameters
                //-------------------------------------------------------------------------
                objSearchResult = new DataSet();
                // A condition the database rejects, such as a pattern its regexp function cannot
                // handle, throws here. The exception propagates after the cursor is reset, and no
                // settings are saved in that case.
                using (SQLiteDataAdapter objDataAdapter = new SQLiteDataAdapter(this.usrSearchSQL, this.usrConnectionString))
                {
                    objDataAdapter.Fill(objSearchResult);
                }
                // The single select yields one table, which is taken as index 0.
                this.usrSearchResult = objSearchResult.Tables[0];

                #endregion

                #region EXIT THE FORM

                //-------------------------------------------------------------------------
                // SAVE SEARCH VALUES
                //-------------------------------------------------------------------------
                clsAppSettings.IsImmediateExecute = false;

                // The raw, untrimmed text is stored, so the next Load shows exactly what was
                // typed.
                clsAppSettings.dbView_SearchLog_Regex_Connection = this.txtRegexConnection.Text;
                clsAppSettings.dbView_SearchLog_Regex_SQL = this.txtRegexSQL.Text;

                clsAppSettings.dbView_SearchLog_Option_IsIgnoreCase = this.chkOptionIgnoreCase.Checked;
                clsAppSettings.dbView_SearchLog_Option_IsMultiLine = this.chkOptionMultiLine.Checked;
                clsAppSettings.dbView_SearchLog_Option_IsSingleLine = this.chkOptionSingleLine.Checked;
                clsAppSettings.dbView_SearchLog_Option_IsIgnorePatternWhitespace = this.chkOptionIgnorePatternWhitespace.Checked;

                clsAppSettings.dbView_SearchLog_IsSearchFrom = this.chkTimestampFrom.Checked;
                clsAppSettings.dbView_SearchLog_IsSearchTo = this.chkTimestampTo.Checked;
                // Only the date part is kept, which drops the time of day that the preset buttons
                // pick up from DateTime.Now.
                clsAppSettings.dbView_SearchLog_SearchFromDate = this.dtpSearchFromDate.Value.Date;
                clsAppSettings.dbView_SearchLog_SearchToDate = this.dtpSearchToDate.Value.Date;

                clsAppSettings.dbView_SearchLog_RowLimit = this.nudRowLimit.Value;

                clsAppSettings.IsImmediateExecute = true;

                //-------------------------------------------------------------------------
                // EXIT THE FORM
                //-------------------------------------------------------------------------
                this.DialogResult = DialogResult.OK;

                #endregion
            }
            catch
            {
                throw;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #endregion

        //-------------------------------------------------------------------------------------

        private void chkTimestampFrom_CheckedChanged(object sender, EventArgs e)
        {
            // A picker is usable only while its bound is active. Load, Reset and the presets all
            // reach this handler by setting Checked.
            dtpSearchFromDate.Enabled = this.chkTimestampFrom.Checked;
        }

        private void chkTimestampTo_CheckedChanged(object sender, EventArgs e)
        {
            dtpSearchToDate.Enabled = this.chkTimestampTo.Checked;
        }

        /// <summary>
        /// All five preset buttons share this handler and are told apart by the sender reference.
        /// Every preset except ignore turns both bounds on, which enables the pickers, before it
        /// sets the dates. Ignore only turns both bounds off and leaves the dates as they are.
        /// </summary>
        private void btnTimestamp_Click(object sender, EventArgs e)
        {
            Button  btnSender = (Button)sender;

            // The value includes the time of day, but the query uses only the date part, so the
            // time does not narrow the range.
            DateTime                dtmToday = DateTime.Now;

            if (btnSender == this.btnTimestampIgnore)
            {
                this.chkTimestampFrom.Checked = false;
                this.chkTimestampTo.Checked = false;
                return;
            }

            this.chkTimestampFrom.Checked = true;
            this.chkTimestampTo.Checked = true;
            if (btnSender == this.btnTimestampToday)
            {
                this.dtpSearchFromDate.Value = dtmToday;
                this.dtpSearchToDate.Value = dtmToday;
                return;
            }

            if (btnSender == this.btnTimestampYesterday)
            {
                this.dtpSearchFromDate.Value = dtmToday.AddDays(-1);
                this.dtpSearchToDate.Value = dtmToday.AddDays(-1);
                return;
            }

            if (btnSender == this.btnTimestampLastWeek)
            {
                // The range runs from the start of the day seven days back to the end of today,
                // which is eight days inclusive.
                this.dtpSearchFromDate.Value = dtmToday.AddDays(-7);
                this.dtpSearchToDate.Value = dtmToday;
                return;
            }

            if (btnSender == this.btnTimestampLastMonth)
            {
                // "last month" is a fixed 30 days back, not a calendar month.
                this.dtpSearchFromDate.Value = dtmToday.AddDays(-30);
                this.dtpSearchToDate.Value = dtmToday;
                return;
            }
        }

        //-------------------------------------------------------------------------------------
        #region OPTION CHECKBOXES

        private void chkOption_CheckedChanged(object sender, EventArgs e)
        {
            // Letters are added in the fixed order i, m, s, x whatever order the boxes were
            // clicked in; for example, ignore case plus single-line gives "(?is)". With none
            // checked the prefix stays empty, and patterns get no inline options.
            string      strOptions = string.Empty;

            if (this.chkOptionIgnoreCase.Checked)
            {
                strOptions = strOptions + "i";
            }

            if (this.chkOptionMultiLine.Checked)
            {
                strOptions = strOptions + "m";
            }

            if (this.chkOptionSingleLine.Checked)
            {
                strOptions = strOptions + "s";
            }

            if (this.chkOptionIgnorePatternWhitespace.Checked)
            {
                strOptions = strOptions + "x";
            }

            if (strOptions.Length > 0)
            {
                strOptions = "(?" + strOptions + ")";
            }

            // Both boxes show the same prefix. btnOK_Click reads them as the first part of each
            // pattern, so they must stay in step with the checkboxes.
            this.txtFindConnectionOptions.Text = strOptions;
            this.txtFindSQLOptions.Text = strOptions;
        }

        #endregion

        //-------------------------------------------------------------------------------------
        #region GENERAL MENU

        private void linkRegularExpression_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the regex reference address to clsAppUtility.ShellExecute.
            clsAppUtility.ShellExecute("https://docs.microsoft.com/en-us/dotnet/standard/base-types/regular-expression-language-quick-reference");
        }

        /// <summary>
        /// Restores the designer defaults. Each checkbox assignment that changes a value raises
        /// CheckedChanged, which disables the pickers and rebuilds the option prefix. Nothing is
        /// saved until OK succeeds.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            this.txtRegexConnection.Text = string.Empty;
            this.txtRegexSQL.Text = string.Empty;

            this.dtpSearchFromDate.Value = DateTime.Now.Date;
            this.dtpSearchToDate.Value = DateTime.Now.Date;

            this.chkTimestampFrom.Checked = false;
            this.chkTimestampTo.Checked = false;

            this.chkOptionIgnoreCase.Checked = true;
            this.chkOptionSingleLine.Checked = true;
            this.chkOptionMultiLine.Checked = false;
            this.chkOptionIgnorePatternWhitespace.Checked = false;

            // 100 is the control's minimum as well as its designer default.
            this.nudRowLimit.Value = 100;
        }

        #endregion
    }
}
