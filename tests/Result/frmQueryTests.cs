/*
 * Runs queries through the main window against a fresh SQLite database, or a Postgres one where
 * noted, and checks the result tabs: row limits, confirmation of action statements, errors, grid
 * filter, sort, pivot, find, highlight and profile, copying, tab menu actions, saving to SQLite,
 * Excel and text, rerun, cancel on close, and the compare utility. Run records how many result
 * tabs exist, registers an optional confirmation handler, executes the parsed statements and
 * returns the newest tab. Log and Grid read the log editor and the data grid of a tab by field
 * name.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DaldaTra.Common;
using DaldaTra.Controls.sbDataGridView;
using DaldaTra.Database;
using DaldaTra.SQLEditor;
using dbView.Components.Result;
using Xunit;

namespace dbView.Tests
{
    public class frmQueryTests
    {
        private static frmQuery Run(string cs, string sql, Action<Form> confirm = null)
        {
            int before = Ui.Results.Length;
            // The handler must be in place before execution, because action statements ask for
            // confirmation while they run.
            if (confirm != null) { Ui.OnNextDialog(confirm); }
            App.Main.appExecuteQuery(clsParser.ParseIntoSqlStatements(sql), cs, false, null);
            return Ui.LastQuery(before);
        }

        private static string Log(frmQuery qry)
        {
            return Ui.Get<ActiproSoftware.UI.WinForms.Controls.SyntaxEditor.SyntaxEditor>(qry, "stxLog").Text;
        }

        private static sbDataGridView Grid(frmQuery qry)
        {
            return Ui.Get<sbDataGridView>(qry, "_dgvData");
        }

        [Fact]
        public void QueriesRunOneTabEachAndKeepToTheRowLimit()
        {
            string cs = clsDatabaseTests.NewSqliteDatabase();
            int before = Ui.Results.Length;
            App.Main.appExecuteQuery(clsParser.ParseIntoSqlStatements("select * from customer; select * from orders;"), cs, false, null);
            // Two statements open two tabs; the wait lasts until both have completed.
            App.WaitFor(() => Ui.Results.Length == before + 2 && Ui.Results.Skip(before).All(r => ((frmQuery)r).usrState == QueryStateEnum.Complete));

            int maxRows = clsApp.MaxRowsToLoad;
            try
            {
                // MaxRowsToLoad is a static setting shared by all tests, so the finally block puts
                // it back.
                clsApp.MaxRowsToLoad = 2;
                frmQuery qry = Run(cs, "select * from orders");
                Assert.Equal(2, Ui.Data(qry).Rows.Count);
                // With a limit of 2 the log shows an added limit clause and marks the result
                // truncated.
                Assert.Contains("limit 2", Log(qry));
                Assert.Contains("(truncated)", Log(qry));
            }
            finally
            {
                clsApp.MaxRowsToLoad = maxRows;
            }
        }

        [Fact]
        public void ActionStatementsAskFirstAndErrorsShowInTheTab()
        {
            string cs = clsDatabaseTests.NewSqliteDatabase();

            frmQuery canceled = Run(cs, "delete from orders;", d => d.DialogResult = DialogResult.Cancel);
            Assert.Equal(QueryStateEnum.Canceled, canceled.usrState);
            // The SQLite count comes back as a long, hence 3L; all three orders are still there
            // after the cancel.
            Assert.Equal(3L, clsDb.GetDataSet(cs, "select count(*) from orders").Tables[0].Rows[0][0]);

            // Of the amounts 50.5, 150 and 200, the delete removes two rows, so the log reports 2
            // affected and one row remains.
            frmQuery done = Run(cs, "delete from orders where amount > 100; update orders set amount = 1;", d => d.DialogResult = DialogResult.OK);
            Assert.Equal(QueryStateEnum.Complete, done.usrState);
            Assert.Contains("> 2 RECORDS AFFECTED", Log(done));
            Assert.Equal(1L, clsDb.GetDataSet(cs, "select count(*) from orders").Tables[0].Rows[0][0]);

            frmQuery wrong = Run(cs, "select * from no_such_table");
            Assert.Equal(QueryStateEnum.Error, wrong.usrState);
            Assert.Contains("no_such_table", Log(wrong));
            // A failed query ends its tab title with (error).
            Assert.EndsWith("(error)", wrong.Text);
        }

        [Fact]
        public void GridToolsPivotFilterSortFindAndProfile()
        {
            string cs = clsDatabaseTests.NewSqliteDatabase();
            frmQuery qry = Run(cs, "select * from orders order by order_id");
            sbDataGridView grid = Grid(qry);

            // Column 1 is customer_id; filtering on row 0's value 1 keeps that customer's two
            // orders.
            grid.CurrentCell = grid[1, 0];
            Ui.Click(qry, "tsmiResultFilter_Click");
            Assert.Equal("[customer_id] = 1", grid.usrRowFilter);
            Assert.Equal(2, grid.RowCount);
            Ui.Click(qry, "btnClearFilterSort_Click");
            Assert.Equal(3, grid.RowCount);

            grid.CurrentCell = grid[2, 0];
            Ui.Click(qry, "tsmiResultSortDescending_Click");
            // After a descending sort on amount, the largest, 200, comes first.
            Assert.Equal(200.0, grid[2, 0].Value);

            grid.ClearSelection();
            grid[0, 0].Selected = true;
            grid[0, 1].Selected = true;
            // Two rows selected give a pivot with a name column and one column per selected row.
            Ui.Click(qry, "tsbResultPivot_Click");
            DataTable pivot = (DataTable)Ui.Get<sbDataGridView>(qry, "_dgvDataPivoted").DataSource;
            Assert.Equal(new[] { "column", "row 1", "row 2" }, pivot.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            sbDataGridView pivoted = Ui.Get<sbDataGridView>(qry, "_dgvDataPivoted");
            Application.DoEvents();
            pivoted.CurrentCell = pivoted[1, 1]; // threw while the grid was squeezed under its status strip
            Assert.True(pivoted.Height > Ui.Get<StatusStrip>(qry, "ssResultPivot").Height);
            Ui.Click(qry, "tsbResultPivot_Click");

            // On success the find moves the current cell to the match.
            Assert.True(grid.usrFindRegex(new Regex("^150$"), false, false, false));
            Assert.Equal(150.0, grid.CurrentCell.Value);
            // The return value counts the cells whose whole text is 1.
            Assert.Equal(2, grid.usrHighlight(new Regex("^1$"), System.Drawing.Color.Yellow));

            int before = Ui.Results.Length;
            grid.CurrentCell = grid[1, 0];
            Ui.Click(qry, "tsmiResultDistinctValuesToNewDataset_Click");
            // Distinct customer_id values go to a new result tab with two rows.
            Assert.Equal(2, Ui.Data(Ui.LastQuery(before)).Rows.Count);

            before = Ui.Results.Length;
            Ui.Click(qry, "tsmiResultProfile_Click");
            DataTable profile = Ui.Data(Ui.LastQuery(before));
            // The profile has one row per column of orders.
            Assert.Equal(3, profile.Rows.Count);

            new clsDatabase(cs).ExecuteNonQueries(new System.Collections.Generic.List<string> { "create table events (at datetime, x real)", "insert into events values ('2024-01-02 03:04:05.123', 0.00001), ('2024-01-02 03:04:06', 2e30)" });
            qry = Run(cs, "select at, x from events order by at");
            grid = Grid(qry);
            grid.CurrentCell = grid[0, 0];
            Ui.Click(qry, "tsmiResultFilter_Click");
            // The two datetimes differ only in their seconds, so the filter must keep .123 to
            // match exactly one row; dropping it would match none.
            Assert.Equal(1, grid.RowCount); // fractional seconds kept
            Ui.Click(qry, "btnClearFilterSort_Click");
            before = Ui.Results.Length;
            Ui.Click(qry, "tsmiResultProfile_Click"); // exponent forms and a value past decimal's range
            // Row 1 profiles x, the second selected column.
            Assert.Equal(0.00001m, Ui.Data(Ui.LastQuery(before)).Rows[1]["numeric_min"]);

            qry = Run(clsDbTests.PostgresConnectionString, "select u, t from (values ('a0eebc99-9c0b-4ef8-bb6d-6bb9bd380a11'::uuid, '01:02:03'::time), ('b0eebc99-9c0b-4ef8-bb6d-6bb9bd380a11'::uuid, '04:05:06'::time)) v(u, t)");
            grid = Grid(qry);
            grid.CurrentCell = grid[0, 0];
            Ui.Click(qry, "tsmiResultFilter_Click");
            grid.CurrentCell = grid[1, 0];
            // The filters on the uuid and the time columns combine, leaving a single row.
            Ui.Click(qry, "tsmiResultFilter_Click");
            Assert.Equal(1, grid.RowCount);
        }

        [Fact]
        public void CopySpecialAsFixedWidthText()
        {
            string cs = clsDatabaseTests.NewSqliteDatabase();
            frmQuery qry = Run(cs, "select id, name from customer order by id");
            sbDataGridView grid = Grid(qry);
            grid.SelectAll();
            // The Replace calls left-align the numbers, so each data line reads like 1, three
            // spaces, Ann.
            Assert.Equal("id  name\n--  ----\n 1  Ann\n 2  Bob\n".Replace("\n", Environment.NewLine).Replace(" 1", "1 ").Replace(" 2", "2 "), grid.usrDataTableToString(0, false, false, false, 2));
            // The HTML copy puts an inline border style on each cell.
            Assert.Contains("<td style=\"border:1px solid #999;padding:2px 4px\">Bob</td>", grid.usrDataTableToHTML(10));
        }

        [Fact]
        public void TabMenuLocksRenamesAndClosesOthers()
        {
            string cs = clsDatabaseTests.NewSqliteDatabase();
            frmQuery first = Run(cs, "select 1 as a");
            frmQuery second = Run(cs, "select 2 as b");

            Ui.Click(second, "tsmiResultTabLock_Click");
            Assert.True(second.IsLocked);
            // The rename dialog's name box is filled before it is accepted.
            Ui.OnNextDialog(d => { Ui.Get<TextBox>(d, "txtName").Text = "renamed"; d.DialogResult = DialogResult.OK; });
            Ui.Click(second, "tsmiResultTabRename_Click");
            Assert.Equal("renamed", second.Text);

            second.Activate();
            // Only the active tab survives Close All But Active.
            App.Main.usrResults.usrCloseAllButActive();
            Assert.True(first.IsDisposed);
            Assert.Contains(second, Ui.Results);
        }

        [Fact]
        public void SavesAResultAsSqliteTableAndExcelWorkbook()
        {
            string cs = clsDatabaseTests.NewSqliteDatabase();
            frmQuery qry = Run(cs, "select * from customer");
            string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
            string workbook = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");

            Ui.OnNextDialog(d =>
            {
                Ui.Get<TextBox>(d, "txtFile").Text = target;
                Ui.Get<TextBox>(d, "txtTable").Text = "saved";
                // This inner handler is registered inside the save dialog's handler so that it
                // answers, with No, the message box that follows the OK click.
                Ui.OnNextDialog(box => box.DialogResult = DialogResult.No);
                Ui.Get<Button>(d, "btnOK").PerformClick();
            });
            Ui.Click(qry, "tsbResultSaveDatabase_Click");
            // The two customers must be saved as table saved in the new SQLite file.
            Assert.Equal(2L, clsDb.GetDataSet(clsDb.BuildConnectionStringSQLite(target, false), "select count(*) from saved").Tables[0].Rows[0][0]);

            Grid(qry).Columns["id"].Visible = false;
            Grid(qry)["name", 1].Style.BackColor = System.Drawing.Color.Yellow;
            Ui.OnNextDialog(d =>
            {
                Ui.Get<TextBox>(d, "txtFile").Text = workbook;
                Ui.Get<TextBox>(d, "txtTable").Text = "customers";
                Ui.Get<CheckBox>(d, "chkSaveFormatting").Checked = true;
                Ui.OnNextDialog(box => box.DialogResult = DialogResult.No);
                Ui.Get<Button>(d, "btnOK").PerformClick();
            });
            Ui.Click(qry, "tsbResultSaveExcel_Click");
            using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(new FileInfo(workbook)))
            {
                // The hidden id column is not written, so name is column 1, and row 3 is the
                // second data row under the header.
                Assert.Equal("Bob", package.Workbook.Worksheets["customers"].Cells[3, 1].Value);
                Assert.Equal("FFFFFF00", package.Workbook.Worksheets["customers"].Cells[3, 1].Style.Fill.BackgroundColor.Rgb); // the hidden id column shifts no colour
            }
        }

        [Fact]
        public void RerunShowsNewRowsTheLogTogglesAndClosingARunningTabCancelsIt()
        {
            string cs = clsDatabaseTests.NewSqliteDatabase();
            frmQuery qry = Run(cs, "select * from orders");
            qry.Activate();
            Ui.Click(qry, "tsbResultToggleDataText_Click");
            // The toggle button shows the view it switches to, data or log.
            Assert.Equal("data", Ui.Get<ToolStripButton>(qry, "tsbResultToggleDataText").Text);
            Ui.Click(qry, "tsbResultToggleDataText_Click");
            Assert.Equal("log", Ui.Get<ToolStripButton>(qry, "tsbResultToggleDataText").Text);

            clsDb.GetDataSet(cs, "insert into orders values (13, 2, 5)");
            Ui.Click(qry, "tsbResultRerun_Click");
            // The wait requires the completed state, the QueryPostExecute handler cleared and the
            // fourth row from the insert.
            App.WaitFor(() => qry.usrState == QueryStateEnum.Complete && Ui.Get<Delegate>(qry, "QueryPostExecute") == null && Ui.Data(qry).Rows.Count == 4);

            int before = Ui.Results.Length;
            // A recursive count to a billion keeps the query running long enough to close its tab
            // mid-run.
            App.Main.appExecuteQuery(clsParser.ParseIntoSqlStatements("with recursive c(x) as (select 1 union all select x + 1 from c where x < 1000000000) select count(*) from c;"), cs, false, null);
            App.WaitFor(() => Ui.Results.Length > before && ((frmQuery)Ui.Results.Last()).usrState == QueryStateEnum.Running);
            frmQuery running = (frmQuery)Ui.Results.Last();
            Ui.Click(running, "tsmiResultTabClose_Click");
            Assert.True(running.IsDisposed);
            // Closing a running tab disposes it and marks its query canceled.
            Assert.Equal(QueryStateEnum.Canceled, running.usrState);
        }

        [Fact]
        public void ComparesTwoResultsAndTwoRowsThroughTheCompareUtility()
        {
            string cs = clsDatabaseTests.NewSqliteDatabase();
            Ui.WithCompareUtility(compared =>
            {
                frmQuery left = Run(cs, "select name from customer order by id");
                frmQuery right = Run(cs, "select name from customer order by id desc");
                Ui.Click(left, "tsmiResultTabSelectLeftSideToCompare_Click");
                Ui.Click(right, "tsmiResultTabCompareToLeftSideSelection_Click");
                App.WaitFor(() => File.Exists(compared) && File.ReadAllText(compared).Length > 0);
                // Whitespace is collapsed to commas so the two compared results can be matched as
                // a single line.
                Assert.Equal("\"name\",\"Ann\",\"Bob\",\"name\",\"Bob\",\"Ann\",", Regex.Replace(File.ReadAllText(compared), "\\s+", ","));

                File.Delete(compared);
                sbDataGridView grid = Grid(left);
                grid.Rows[0].Selected = true;
                grid.Rows[1].Selected = true;
                // Comparing two selected rows writes both rows' values; either order is accepted.
                Ui.Click(left, "tsmiResultCompareSelectedRows_Click");
                App.WaitFor(() => File.Exists(compared) && File.ReadAllText(compared).Length > 0);
                Assert.Matches(@"\[name\] == (Bob|Ann)[\s\S]*\[name\] == (Ann|Bob)", File.ReadAllText(compared));
            });
        }

        [Fact]
        public void ExecuteAsProfileShowsTheResultsProfile()
        {
            frmDatabaseTests.Open(clsDatabaseTests.NewSqliteDatabase());
            int before = Ui.Results.Length;
            App.Main.appExecuteQueryAsProfile("select * from orders; select name from customer");
            // Two statements produce four new tabs; those titled profile profile hold the
            // profiles.
            App.WaitFor(() => Ui.Results.Length == before + 4);
            frmQuery[] profiles = Ui.Results.Skip(before).Cast<frmQuery>().Where(q => q.Text.StartsWith("profile profile")).ToArray();
            App.WaitFor(() => profiles.All(q => q.usrState == QueryStateEnum.Complete));
            System.Threading.Thread.Sleep(500);
            Application.DoEvents();
            // After the sleep and DoEvents, no further tab may have appeared.
            Assert.Equal(before + 4, Ui.Results.Length);
            // Column 1 of each profile lists the names of the profiled columns.
            Assert.Equal(new[] { "name", "order_id,customer_id,amount" }, profiles.Select(q => string.Join(",", Ui.Data(q).Rows.Cast<DataRow>().Select(r => r[1]))).OrderBy(t => t).ToArray());
        }

        [Fact]
        public void DetailPaneFormatsAndTabDelimitedSave()
        {
            string cs = clsDatabaseTests.NewSqliteDatabase();
            frmQuery qry = Run(cs, "select order_id, amount from orders order by order_id");
            qry.Activate();
            sbDataGridView grid = Grid(qry);
            grid.CurrentCell = grid[1, 1];
            Ui.Click(qry, "tsmiResultSelectedCellDetail_Click");
            // Cell [1,1] is the amount of the second order, 150.
            Assert.Equal("150", Ui.Get<Control>(qry, "stxDetail").Text);
            Ui.Click(qry, "tsmiResultFormatNumber_9990_00_Click");
            // The number format turns 150 into 150.00.
            Assert.Equal("150.00", grid[1, 1].FormattedValue);

            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string previous = clsAppSettings.dbView_Application_LastSaveFolder;
            // Pointing the last save folder at an empty temp folder lets the test find the one
            // saved file; finally restores the setting.
            clsAppSettings.dbView_Application_LastSaveFolder = folder;
            try
            {
                Ui.OnNextDialog(d =>
                {
                    Ui.OnNextDialog(box => box.DialogResult = DialogResult.No); // open the folder?
                    // The Save button is found by walking all controls, with the & mnemonic
                    // removed from its text.
                    Controls(d).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                });
                Ui.Click(qry, "tsbResultSaveText_Click");
                string saved = File.ReadAllText(Directory.GetFiles(folder, "*.txt").Single());
                // The text file holds a header line and tab-separated values.
                Assert.StartsWith("order_id\tamount" + Environment.NewLine + "10\t50.5", saved);
            }
            finally
            {
                clsAppSettings.dbView_Application_LastSaveFolder = previous;
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            // Depth first: each control is listed before all of its descendants.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }
    }
}
