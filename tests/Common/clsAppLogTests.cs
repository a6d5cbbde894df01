/*
 * Logs one query carrying a unique marker, then finds it again through the query-log search form.
 * The test checks the stored SQL, checks that the password in the logged connection string is not
 * shown, and checks the wording of the result summary.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DaldaTra.Common;
using Xunit;

namespace dbView.Tests
{
    public class clsAppLogTests
    {
        [Fact]
        public void LoggedQueryIsFoundByTheQueryLogSearch()
        {
            // The window itself is not used; only the side effect of reading App.Main matters.
            frmMain main = App.Main; // registers regexp_like, which the search uses
            string marker = "marker_" + Guid.NewGuid().ToString("N");
            // The values 3 and 0.5 are what the last assertion expects back, formatted as '3 rows
            // in 0.500s'.
            clsAppLog.LogQuery("SQLITE:Data Source=\"x.db\";Password=secret", "select '" + marker + "'", 3, 0.5, false);

            using (frmSearchQueryLog search = new frmSearchQueryLog())
            {
                search.usrConnectionString = clsAppLog.ConnectionString;
                search.Show();
                // With the connection pattern empty and both timestamp bounds off, the marker is
                // the only filter, and since it holds a fresh GUID, Single finds exactly one row.
                Ui.Get<TextBox>(search, "txtRegexConnection").Text = string.Empty;
                Ui.Get<TextBox>(search, "txtRegexSQL").Text = marker;
                Ui.Get<CheckBox>(search, "chkTimestampFrom").Checked = false;
                Ui.Get<CheckBox>(search, "chkTimestampTo").Checked = false;
                Ui.Click(search, "btnOK_Click");

                DataRow row = search.usrSearchResult.Rows.Cast<DataRow>().Single();
                Assert.Contains(marker, row["sql"].ToString());
                Assert.DoesNotContain("secret", row["connection"].ToString());
                Assert.Equal("3 rows in 0.500s", row["result"]);
            }
        }
    }
}
