/*
 * Drives the database explorer window through its own menu and key handlers, against a fresh
 * SQLite or Postgres database. The tests check the tree it shows, the result tabs its actions
 * open, the SQL files its scripts create and the changes its statements make to the database. Open
 * waits until the main window reports the new database as active. Node walks the tree by visible
 * text and selects the last node it reaches, which the handler clicked next acts on. Dialogs are
 * answered by Ui.OnNextDialog, which has to be set up before the click that opens them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dbView.Components.Database;
using dbView.Components.Documents;
using dbView.Components.Result;
using Xunit;

namespace dbView.Tests
{
    public class frmDatabaseTests
    {
        internal static frmDatabase Open(string cs)
        {
            // The test waits until the active database has exactly this connection string, then
            // returns that window.
            App.Main.usrDatabases.usrDatabaseOpen(cs);
            App.WaitFor(() => App.Main.appActiveDatabase != null && App.Main.appActiveDatabase.usrConnection == cs);
            return App.Main.appActiveDatabase;
        }

        private static TreeNode Node(frmDatabase db, params string[] path)
        {
            TreeView tree = Ui.Get<TreeView>(db, "tvwDatabase");
            TreeNode node = tree.Nodes[0];
            foreach (string text in path)
            {
                // Each level is expanded and messages are pumped before its children are searched.
                node.Expand();
                Application.DoEvents();
                // A child matches on its exact text or on the text followed by " (", so
                // "customer_id" finds "customer_id (int, null)" and "customer" never matches
                // "customer_id". First throws when nothing matches.
                node = node.Nodes.Cast<TreeNode>().First(n => n.Text == text || n.Text.StartsWith(text + " ("));
            }
            // Each test clicks a handler right after this, with the found node selected.
            tree.SelectedNode = node;
            return node;
        }

        [Fact]
        public void OpensSqliteAndShowsItsTree()
        {
            frmDatabase db = Open(clsDatabaseTests.NewSqliteDatabase());
            TreeNode customer = Node(db, "tables", "customer");
            customer.Expand();
            // Under a table come the three constraint groups first, then the columns with their
            // declared type and nullability; born keeps its declared type written in lowercase,
            // date.
            Assert.Equal(new[] { "constrains", "indexes", "check constraints", "id (INTEGER, null)", "name (TEXT, not null)", "born (date, null)" }, customer.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            Assert.Equal("big_orders", Node(db, "views", "big_orders").Text);
        }

        [Fact]
        public void TableActionsShowTheirResults()
        {
            frmDatabase db = Open(clsDatabaseTests.NewSqliteDatabase());
            Node(db, "tables", "orders");

            // Every action opens a new result tab; counting the tabs before the click lets
            // LastQuery wait for that new tab rather than an older one.
            int before = Ui.Results.Length;
            Ui.Click(db, "tsmiTableOpen_Click");
            Assert.Equal(3, Ui.Data(Ui.LastQuery(before)).Rows.Count);

            before = Ui.Results.Length;
            Ui.Click(db, "tsmiTableCount_Click");
            // The expected count is written as 3L because the boxed value is a long, and
            // Assert.Equal compares types too.
            Assert.Equal(3L, Ui.Data(Ui.LastQuery(before)).Rows[0]["row_count"]);

            before = Ui.Results.Length;
            Ui.Click(db, "tsmiTableDefinition_Click");
            Assert.Equal("customer_id", Ui.Data(Ui.LastQuery(before)).Rows[1]["column"]);

            before = Ui.Results.Length;
            // The dialog's first field, order_id, is unchecked, so the profile covers only
            // customer_id and amount.
            Ui.OnNextDialog(d => { Ui.Get<CheckedListBox>(d, "clbFields").SetItemChecked(0, false); d.DialogResult = DialogResult.OK; });
            Ui.Click(db, "tsmiTableScriptAsProfileToExecute_Click");
            Assert.Equal(new[] { "customer_id", "amount" }, Ui.Data(Ui.LastQuery(before)).Rows.Cast<DataRow>().Select(r => r["field_nm"].ToString()).ToArray());

            // The summary report opens as an HTML tab rather than a query, so it is checked
            // through its text box instead of LastQuery.
            Ui.Click(db, "tsmiTableSummaryReport_Click");
            Assert.IsType<frmHtml>(Ui.Results.Last());
            Assert.Contains("customer_id", Ui.Get<RichTextBox>(Ui.Results.Last(), "rtbText").Text);
        }

        [Fact]
        public void ScriptsLandInNewFiles()
        {
            frmDatabase db = Open(clsDatabaseTests.NewSqliteDatabase());
            Node(db, "tables", "orders");

            Ui.Click(db, "tsmiTableScriptAsSelectToNewFile_Click");
            // Each script action opens a new SQL file, so the text is read from whichever file
            // became active.
            Assert.Matches(@"select\s+ order_id\s+,customer_id\s+,amount\s+from orders", ((frmSqlFile)App.Main.appActiveFile).usrSQLEditor.usrText);
            Ui.Click(db, "tsmiTableScriptAsExportSQLiteToNewFile_Click");
            Assert.Contains("tgt_type            = 'sqlite'", ((frmSqlFile)App.Main.appActiveFile).usrSQLEditor.usrText);
            Ui.Click(db, "tsmiTableScriptAsCreateToNewFile_Click");
            Assert.Contains("CREATE TABLE orders", ((frmSqlFile)App.Main.appActiveFile).usrSQLEditor.usrText);
        }
    
        [Fact]
        public void ColumnActionsRunOnTheColumn()
        {
            frmDatabase db = Open(clsDatabaseTests.NewSqliteDatabase());
            Node(db, "tables", "orders", "customer_id");

            int before = Ui.Results.Length;
            // customer_id holds 1, 1 and 2, so the distinct query gives 2 rows.
            Ui.Click(db, "tsmiColumnDistinctQueryBasicExecute_Click");
            DataTable distinct = Ui.Data(Ui.LastQuery(before));
            Assert.Equal(2, distinct.Rows.Count);

            before = Ui.Results.Length;
            Ui.Click(db, "tsmiColumnDistinctQueryAdvancedExecute_Click");
            // Value 1 covers 2 of the 3 rows, which is 66.667 percent at three decimals.
            Assert.Equal(66.667m, Convert.ToDecimal(Ui.Data(Ui.LastQuery(before)).Rows[0]["_pct_"]));

            before = Ui.Results.Length;
            Ui.Click(db, "tsmiColumnProfileQueryExecute_Click");
            Assert.Equal(2L, Convert.ToInt64(Ui.Data(Ui.LastQuery(before)).Rows[0]["distinct_not_null_cnt"]));

            Node(db, "tables", "orders", "amount");
            before = Ui.Results.Length;
            // The create-index action asks before running; answering OK runs it, and reloading the
            // model afterwards brings the new index into the index report.
            Ui.OnNextDialog(d => d.DialogResult = DialogResult.OK); // run the action statement
            Ui.Click(db, "tsmiColumnCreateIndexDuplicates_Click");
            Assert.Equal(QueryStateEnum.Complete, Ui.LastQuery(before).usrState);
            db.usrLoad(true, false);
            Assert.Contains(db.usrDatabase.DatabaseIndexReport().Rows.Cast<DataRow>(), r => r["index"].ToString().StartsWith("ix_orders_"));
        }

        [Fact]
        public void DatabaseMenuReportsFiltersAndSearches()
        {
            frmDatabase db = Open(clsDatabaseTests.NewSqliteDatabase());
            TreeView tree = Ui.Get<TreeView>(db, "tvwDatabase");

            int before = Ui.Results.Length;
            Ui.Click(db, "tsmiDatabaseForeignKeyReport_Click");
            Assert.Equal("orders", Ui.Data(Ui.LastQuery(before)).Rows[0]["table"]);
            before = Ui.Results.Length;
            Ui.Click(db, "tsmiDatabaseSpaceUsage_Click");
            // The space-usage row is picked out by table name; orders has 3 rows.
            Assert.Equal(3L, Ui.Data(Ui.LastQuery(before)).Select("table = 'orders'")[0]["rows"]);

            // The quick filter "cust" leaves only customer under tables and is shown in the root
            // node's text; Unfilter brings both tables back.
            db.usrLoad(false, "cust");
            Assert.Equal("customer", string.Join(",", Node(db, "tables").Nodes.Cast<TreeNode>().Select(n => n.Text)));
            Assert.Contains("(quick filter: cust)", tree.Nodes[0].Text);
            Ui.Click(db, "tsmiDatabaseUnfilter_Click");
            Assert.Equal(2, Node(db, "tables").Nodes.Count);

            // The search takes a regular expression, and ^amount$ matches only the amount column,
            // which the result lists under orders.
            Ui.OnNextDialog(d => { Ui.Get<ComboBox>(d, "cboFindWhat").Text = "^amount$"; Ui.Get<Button>(d, "btnOK").PerformClick(); });
            Ui.Click(db, "tsmiDatabaseColumnSearch_Click");
            Assert.Equal(new[] { "orders" }, Ui.Data((frmQuery)Ui.Results.Last()).Rows.Cast<DataRow>().Select(r => r["name"].ToString()));
        }

        [Fact]
        public void DeleteKeyDropsTheTableAfterConfirming()
        {
            frmDatabase db = Open(clsDatabaseTests.NewSqliteDatabase());
            Node(db, "views", "big_orders");
            // Delete on the selected view first asks for confirmation; after OK the view must be
            // gone from both the loaded model and sqlite_master.
            Ui.OnNextDialog(d => d.DialogResult = DialogResult.OK);
            Ui.Call(db, "tvwDatabase_KeyDown", null, new KeyEventArgs(Keys.Delete));
            Assert.Null(db.usrDatabase.GetTable("main", "big_orders"));
            Assert.Equal(0L, DaldaTra.Database.clsDb.GetDataSet(db.usrConnection, "select count(*) from sqlite_master where name = 'big_orders'").Tables[0].Rows[0][0]);
        }

        [Fact]
        public void RenamesATableAndFiltersByASavedFilter()
        {
            frmDatabase db = Open(clsDatabaseTests.NewSqliteDatabase());
            TreeNode orders = Node(db, "tables", "orders");
            // Rename only puts the node into edit mode; the rename itself happens when
            // AfterLabelEdit is called with the new label, as the tree does once editing ends.
            Ui.Click(db, "tsmiTableRename_Click");
            Assert.True(orders.IsEditing);
            Ui.Call(db, "tvwDatabase_AfterLabelEdit", null, new NodeLabelEditEventArgs(orders, "purchases"));
            Assert.Equal(1L, DaldaTra.Database.clsDb.GetDataSet(db.usrConnection, "select count(*) from sqlite_master where name = 'purchases'").Tables[0].Rows[0][0]);
            // A view is renamed through the same handler.
            Ui.Call(db, "tvwDatabase_AfterLabelEdit", null, new NodeLabelEditEventArgs(Node(db, "views", "big_orders"), "large_orders"));
            Assert.Equal(1L, DaldaTra.Database.clsDb.GetDataSet(db.usrConnection, "select count(*) from sqlite_master where name = 'large_orders'").Tables[0].Rows[0][0]);

            // The saved filters are kept here and put back in finally, so the filter added by this
            // test does not stay for later tests.
            string saved = DaldaTra.Common.clsAppSettings.dbView_DatabaseFilters;
            try
            {
                Ui.OnNextDialog(d =>
                {
                    Ui.Get<TextBox>(d, "txtName").Text = "customers only";
                    Ui.Get<TextBox>(d, "txtPattern").Text = "cust* -*view*";
                    Ui.Click(d, "btnAdd_Click");
                    Ui.Click(d, "btnOK_Click");
                });
                Ui.Click(db, "tsmiDatabaseFilter_Click");
                Assert.EndsWith("(filter: customers only)", Node(db).Text);
                Assert.Equal(new[] { "customer" }, Node(db, "tables").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                // The setting stores the new filter as |name|pattern; after the rename, customer
                // is the only table the filter shows.
                Assert.Contains("|customers only|cust* -*view*", DaldaTra.Common.clsAppSettings.dbView_DatabaseFilters);
            }
            finally
            {
                DaldaTra.Common.clsAppSettings.dbView_DatabaseFilters = saved;
            }
        }

        [Fact]
        public void DdlCompareHandsBothDeclarationsToTheCompareUtility()
        {
            frmDatabase db = Open(clsDatabaseTests.NewSqliteDatabase());
            // The compare utility is replaced by a script that joins both files it gets into
            // compared, left side first.
            Ui.WithCompareUtility(compared =>
            {
                Node(db, "tables", "customer");
                Ui.Click(db, "tsmiTableSelectLeftSideToCompare_Click");
                Node(db, "tables", "orders");
                Ui.Click(db, "tsmiTableCompareToLeftSideSelection_Click");
                // The utility runs as its own process, so the test waits until the output file
                // holds the second declaration before reading it.
                App.WaitFor(() => File.Exists(compared) && File.ReadAllText(compared).Contains("CREATE TABLE orders"));
                Assert.Matches(@"CREATE TABLE customer[\s\S]*CREATE TABLE orders", File.ReadAllText(compared));
            });
        }

        [Fact]
        public void CtrlCCopiesTheNameAndCtrlShiftCTheFullName()
        {
            // Postgres is used so that the full name carries a schema prefix, public.orders,
            // unlike the plain name.
            frmDatabase db = Open(clsDatabaseTests.NewPostgresDatabase());
            Node(db, "public", "tables", "orders");
            Ui.Call(db, "tvwDatabase_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.C));
            Assert.Equal("orders", Clipboard.GetText());
            Ui.Call(db, "tvwDatabase_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.Shift | Keys.C));
            Assert.Equal("public.orders", Clipboard.GetText());
        }

        [Fact]
        public void OpensPostgresByConnectionString()
        {
            frmDatabase db = Open(clsDatabaseTests.NewPostgresDatabase());
            Assert.Equal(new[] { "customer", "orders" }, Node(db, "public", "tables").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            Node(db, "public", "tables", "orders");
            int before = Ui.Results.Length;
            Ui.Click(db, "tsmiTableOpen_Click");
            Assert.Equal(3, Ui.Data(Ui.LastQuery(before)).Rows.Count);

            // A function, a procedure and a new column are added outside the explorer;
            // usrLoad(true, false) then reloads the model so the tree and the scripts see them.
            db.usrDatabase.ExecuteNonQueries(new System.Collections.Generic.List<string> { "create function add_one(n int) returns int language sql as $$ select n + 1; $$", "create procedure noop() language sql as 'select 1'", "alter table orders add total numeric(10,2)" });
            db.usrLoad(true, false);
            Node(db, "public", "tables", "orders");
            Ui.Click(db, "tsmiTableScriptAsCreateToNewFile_Click");
            Assert.Contains("total numeric(10,2)", ((frmSqlFile)App.Main.appActiveFile).usrSQLEditor.usrText);

            Node(db, "public", "tables", "customer", "name");
            before = Ui.Results.Length;
            Ui.Click(db, "tsmiColumnPatternA9QueryExecute_Click");
            // Ann and Bob both have three letters, so the pattern query gives a single row: AAA
            // with a count of 2.
            Assert.Equal(new object[] { "AAA", 2L }, Ui.Data(Ui.LastQuery(before)).Rows.Cast<DataRow>().Single().ItemArray);

            Node(db, "public", "functions", "add_one");
            Ui.Click(db, "tsmiFunctionScriptAsCreateToNewFile_Click");
            // The expected header shows the declaration as the database reports it back, with int
            // written as integer.
            Assert.StartsWith("CREATE OR REPLACE FUNCTION public.add_one(n integer)\n RETURNS integer", ((frmSqlFile)App.Main.appActiveFile).usrSQLEditor.usrText);
            // The function is dropped, and the script still in the active file is run to create it
            // again; select add_one(1) returning 2 proves that it did.
            db.usrDatabase.ExecuteNonQuery("drop function add_one");
            before = Ui.Results.Length;
            Ui.OnNextDialog(d => d.DialogResult = DialogResult.OK); // run the action statement
            App.Main.appExecuteCurrentQuery();
            Ui.LastQuery(before);
            Assert.Equal(2, Convert.ToInt32(DaldaTra.Database.clsDb.GetDataSet(db.usrConnection, "select add_one(1)").Tables[0].Rows[0][0]));
            Node(db, "public", "stored procedures", "noop");
            Ui.Click(db, "tsmiStoredProcedureScriptAsCreateToNewFile_Click");
            Assert.StartsWith("CREATE OR REPLACE PROCEDURE public.noop()", ((frmSqlFile)App.Main.appActiveFile).usrSQLEditor.usrText);
        }
    }
}
