/*
 * Runs scripts end to end through App.Main.appExecuteQuery against a fresh SQLite database and
 * checks the query tab each run opens. Run notes how many result tabs exist before the call so
 * Ui.LastQuery can find the new one, then requires the Complete state. One test exports customers
 * to a tab-delimited file, copies orders into a second SQLite file, and loads the text file back
 * into a new table. The other expects an option with a value it does not accept to leave its tab
 * in the Error state.
 */
using System;
using System.Data;
using System.IO;
using DaldaTra.Database;
using DaldaTra.SQLEditor;
using dbView.Components.Result;
using Xunit;

namespace dbView.Tests
{
    public class clsQueryTests
    {
        private static frmQuery Run(string cs, string sql)
        {
            // The count taken before the call is what lets LastQuery tell the tab opened by this
            // run apart from earlier ones.
            int before = Ui.Results.Length;
            App.Main.appExecuteQuery(clsParser.ParseIntoSqlStatements(sql), cs, false, null);
            frmQuery qry = Ui.LastQuery(before);
            // The log editor's text is the assertion message, so a run that did not complete
            // reports what it logged.
            Assert.True(qry.usrState == QueryStateEnum.Complete, Ui.Get<ActiproSoftware.UI.WinForms.Controls.SyntaxEditor.SyntaxEditor>(qry, "stxLog").Text);
            return qry;
        }

        [Fact]
        public void ExportsToTextAndSqliteAndImportsTheTextBack()
        {
            string cs = clsDatabaseTests.NewSqliteDatabase();
            string text = Path.GetTempFileName();
            string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");

            Run(cs, "export\n    tgt_type                 = 'text_delimited'\n    tgt_file_field_separator = 'tab'\n    tgt_file                 = '" + text + "'\n    tgt_datetime_format      = 'yyyy-MM-dd HH:mm:ss.fff'\nselect id, name from customer order by id\n;\n");
            // Expects a header row, then one tab-separated row per customer in id order.
            Assert.Equal(new[] { "id\tname", "1\tAnn", "2\tBob" }, File.ReadAllLines(text));

            Run(cs, "export\n    tgt_type            = 'sqlite'\n    tgt_file            = '" + copy + "'\n    tgt_table           = 'orders_copy'\n    tgt_exists_action   = 'fail'\n    tgt_commit_interval =  10000\nselect * from orders\n;\n");
            // SQLite returns count(*) as a 64-bit integer, hence the 3L.
            Assert.Equal(3L, clsDb.GetDataSet(clsDb.BuildConnectionStringSQLite(copy, false), "select count(*) from orders_copy").Tables[0].Rows[0][0]);

            // The load reads the file the first export wrote, and replace lets the target table be
            // created anew.
            Run(cs, "load\n    src_type = 'text_delimited'\n    src_file = '" + text + "'\n    tgt_table = 'customer_copy'\n    tgt_exists_action = 'replace'\n;\n");
            DataTable back = clsDb.GetDataSet(cs, "select id, name from customer_copy order by id").Tables[0];
            Assert.Equal("Bob", back.Rows[1]["name"]);
            // The name is quoted because of its space and parentheses; the load is expected to
            // leave exactly one row in this log table.
            Assert.Equal(1L, clsDb.GetDataSet(cs, "select count(*) from \"customer_copy (log)\"").Tables[0].Rows[0][0]);
        }

        [Fact]
        public void ExportStatementWithAParseErrorFailsInItsTab()
        {
            string cs = clsDatabaseTests.NewSqliteDatabase();
            int before = Ui.Results.Length;
            // 'maybe' is not a value tgt_exists_action accepts, so the log is expected to name
            // that option.
            App.Main.appExecuteQuery(clsParser.ParseIntoSqlStatements("export tgt_type = 'sqlite' tgt_file = 'x' tgt_exists_action = 'maybe' select 1;"), cs, false, null);
            frmQuery qry = Ui.LastQuery(before);
            Assert.Equal(QueryStateEnum.Error, qry.usrState);
            Assert.Contains("tgt_exists_action", Ui.Get<ActiproSoftware.UI.WinForms.Controls.SyntaxEditor.SyntaxEditor>(qry, "stxLog").Text);
        }
    }
}
