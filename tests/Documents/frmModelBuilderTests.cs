/*
 * Drives the model builder document against a fresh SQLite database: each test opens the database,
 * creates a builder, drops tables or single fields onto its panel and then checks the
 * relationships text, a save and reopen, a generated diagram, the link dialog or validation.
 * DropTable and DropField imitate drags from the explorer tree and from a table window, while
 * Relate builds a relationship straight into usrRelationships without any UI. RelationshipsAsText
 * registers its dialog handler before clicking, so the text is captured while the dialog is open.
 * Tests that leave changes unsaved clear usrIsModified before Close, so closing raises no prompt.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dbView.Components.Documents.ModelBuilder;
using Xunit;

namespace dbView.Tests
{
    public class frmModelBuilderTests
    {
        /// <summary>
        /// Opens a new database first so its tree has tables to drag, then takes whatever became
        /// the active file; the cast throws if the new builder is not active.
        /// </summary>
        private static frmModelBuilder NewModel()
        {
            frmDatabaseTests.Open(clsDatabaseTests.NewSqliteDatabase());
            clsApp.FileNewModelBuilder();
            return (frmModelBuilder)App.Main.appActiveFile;
        }

        /// <summary>A table dragged from the explorer's tree.</summary>
        private static frmTable DropTable(frmModelBuilder model, string name)
        {
            // Single throws if no window or more than one window carries that full name, so
            // dropping the same table twice would make this helper fail.
            Ui.DropOnTables(model, Ui.TreeTable(name), new Point(10, 10));
            return Tables(model).Single(t => t.usrTableFullName == name);
        }

        /// <summary>A field of a table window dragged onto the model's empty space.</summary>
        private static void DropField(frmModelBuilder model, frmTable table, string field)
        {
            // Matches on the column-name sub-item; First throws if the table has no such field.
            ListViewItem item = Ui.Get<ListView>(table, "_lvwFields").Items.Cast<ListViewItem>().First(i => i.SubItems[frmTable._ITM_COLUMN_NAME].Text == field);
            // The link is made by the table's own usrItemToLink, so the drop carries the same
            // payload a real drag would.
            Ui.DropOnTables(model, new List<clsLink> { (clsLink)Ui.Call(table, "usrItemToLink", item) }, new Point(400, 200));
        }

        private static frmTable[] Tables(frmModelBuilder model)
        {
            // Only direct children of pnlTables that are table windows are counted, in control
            // order, which is why callers sort names before comparing.
            return Ui.Get<Panel>(model, "pnlTables").Controls.OfType<frmTable>().ToArray();
        }

        private static string RelationshipsAsText(frmModelBuilder model)
        {
            string text = null;
            // The handler copies the text box and then sets DialogResult to OK, which closes the
            // dialog; text stays null if no dialog opens.
            Ui.OnNextDialog(d => { text = Ui.Get<Control>(d, "txeRelationships").Text; d.DialogResult = DialogResult.OK; });
            Ui.Click(model, "tsbShowRelationshipsAsText_Click");
            return text;
        }

        private static void Relate(frmModelBuilder model, frmTable table1, frmTable table2, string column1, string column2)
        {
            // Both ends start as Undefined; the column and the relationship are each stored under
            // their own Key.
            clsRelationship relationship = new clsRelationship(table1, table2, RelationshipType.Undefined, RelationshipType.Undefined);
            clsRelationshipColumn column = new clsRelationshipColumn(column1, column2);
            relationship.Columns.Add(column.Key, column);
            model.usrRelationships.Add(relationship.Key, relationship);
        }

        [Fact]
        public void AForeignKeyFieldBringsItsTableAndTheModelSurvivesSaveAndOpen()
        {
            frmModelBuilder model = NewModel();
            // Called before any table exists, so the next check sees the margin of an empty panel.
            Ui.Call(model, "pnlTables_Resize", null, System.EventArgs.Empty);
            Assert.Equal(Size.Empty, Ui.Get<Panel>(model, "pnlTables").AutoScrollMargin); // no tables, no margin
            frmTable orders = DropTable(model, "orders");
            // Only orders was dropped by hand; customer appears because customer_id is a foreign
            // key field.
            DropField(model, orders, "customer_id");
            Assert.Equal(new[] { "customer", "orders" }, Tables(model).Select(t => t.usrTableFullName).OrderBy(n => n).ToArray());
            string text = RelationshipsAsText(model);
            Assert.Contains("customer relates to orders", text);
            Assert.Contains("on id == customer_id", text);
            // Table 1 of this relationship is customer, so the script alters customer and numbers
            // its first constraint 001.
            Assert.Contains("alter table customer add constraint FK_customer_001 foreign key(id) references orders(customer_id);", text);

            string path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".mdl");
            // The first save must succeed and return true, leaving a file on disk.
            Assert.True(model.usrSave(path));
            Tables(model)[0].usrOriginalTableSnapshot = null; // the script can't be built: the saved model stays
            // ThrowsAny accepts any exception type, so this checks only that the save fails.
            Assert.ThrowsAny<System.Exception>(() => model.usrSave(path));
            model.Close();
            // Opening the saved path creates a new window, so the comparisons below hold only if
            // tables and relationships come back from the file.
            clsApp.FileOpen(path);
            frmModelBuilder reopened = (frmModelBuilder)App.Main.appActiveFile;
            Assert.NotSame(model, reopened);
            Assert.Equal(new[] { "customer", "orders" }, Tables(reopened).Select(t => t.usrTableFullName).OrderBy(n => n).ToArray());
            Assert.Equal(text, RelationshipsAsText(reopened));
            // A freshly loaded model must not count as modified.
            Assert.False(reopened.usrIsModified);
            reopened.Close();
        }

        /// <summary>
        /// Customer is referenced by two relationships, yet its primary key constraint must be
        /// written only once.
        /// </summary>
        [Fact]
        public void RelationshipsAsTextNameEachConstraintOnce()
        {
            frmModelBuilder model = NewModel();
            frmTable customer = DropTable(model, "customer");
            frmTable orders = DropTable(model, "orders");
            frmTable bigOrders = DropTable(model, "big_orders");
            Relate(model, orders, customer, "customer_id", "id");
            Relate(model, bigOrders, customer, "customer_id", "id");
            Relate(model, orders, bigOrders, "order_id", "order_id");
            string text = RelationshipsAsText(model);
            // Regex.Matches counts each occurrence; Assert.Single fails on zero or on two.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, "add constraint PK_customer "));
            // Foreign key numbers count per table: orders takes 001 here and 002 for its second
            // relationship, while big_orders starts again at 001.
            Assert.Contains("alter table orders add constraint FK_orders_001 foreign key(customer_id) references customer(id);", text);
            Assert.Contains("alter table big_orders add constraint FK_big_orders_001 foreign key(customer_id) references customer(id);", text);
            Assert.Contains("alter table orders add constraint FK_orders_002 foreign key(order_id) references big_orders(order_id);", text);
            model.usrIsModified = false;
            model.Close();
        }

        [Fact]
        public void DiagramDotFileQuotesNamesAndTheLayoutToolRuns()
        {
            // A table name with a space tests the quoting of names in the DOT text; the tree is
            // reloaded so the new table can be dragged.
            frmDatabaseTests.Open(clsDatabaseTests.NewSqliteDatabase()).usrDatabase.ExecuteNonQuery("create table \"order items\" (id integer, customer_id int references customer(id))");
            App.Main.appActiveDatabase.usrLoad(true, false);
            clsApp.FileNewModelBuilder();
            frmModelBuilder model = (frmModelBuilder)App.Main.appActiveFile;
            DropField(model, DropTable(model, "order items"), "customer_id");
            string tools = Path.Combine(new FileInfo(Application.ExecutablePath).DirectoryName, "GraphViz");
            Directory.CreateDirectory(tools);
            // The script copies its fourth argument onto its third, so the diagram file ends up
            // holding the DOT text; if its 200000 bytes of stderr are not read, timeout ends it
            // after 15 seconds and it exits 1.
            File.WriteAllText(Path.Combine(tools, "Dot.exe"), "#!/bin/sh\ntimeout 15 sh -c 'yes warning | head -c 200000 >&2' || exit 1\ncp \"$4\" \"$3\"\n"); // warns past the pipe buffer
            // The mark must be executable for the script to run; WaitForExit makes sure chmod is
            // done first.
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(tools, "Dot.exe") + "\"").WaitForExit();
            string diagram = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".svg");
            try
            {
                using (frmGenerateDiagramDialog dialog = new frmGenerateDiagramDialog())
                {
                    dialog.usrInitialize("shop", Tables(model).ToList(), model.usrRelationships.Values.ToList());
                    Ui.Get<RadioButton>(dialog, "rdoLayoutEngineDot").Checked = true;
                    Ui.Get<RadioButton>(dialog, "rdoOutputSVG").Checked = true;
                    Ui.Click(dialog, "btnGenerateFile_Click");
                    string dot = Ui.Get<Control>(dialog, "txeFile").Text;
                    // Both names are quoted, which the space in order items requires.
                    Assert.Contains("\"customer\" -> \"order items\"", dot);
                    Ui.Get<TextBox>(dialog, "txtOutputFile").Text = diagram;
                    Ui.Click(dialog, "btnGenerateDiagram_Click");
                    string output = Ui.Get<RichTextBox>(dialog, "rtbOutput").Text;
                    Assert.Contains("DOT language file     : " + Path.GetTempPath(), output);
                    Assert.Contains("Successfully generated data model diagram!", output);
                    // Equality with the DOT text shows that the tool ran and that its output
                    // landed in the chosen file.
                    Assert.Equal(dot, File.ReadAllText(diagram));
                }
            }
            finally
            {
                // The fake tool folder is removed even when an assertion fails.
                Directory.Delete(tools, true);
            }
            model.usrIsModified = false;
            model.Close();
        }

        [Fact]
        public void LinkDialogPicksTheTableAndTheRelationshipCanBeEditedAndDeleted()
        {
            frmModelBuilder model = NewModel();
            frmTable customer = DropTable(model, "customer");
            // Find in database must select the matching node in the explorer tree, checked through
            // the tree node's Tag.
            Ui.Click(customer, "tsbFindInDatabase_Click");
            Assert.Equal("customer", ((DaldaTra.Database.clsTable)Ui.Get<TreeView>(App.Main.appActiveDatabase, "tvwDatabase").SelectedNode.Tag).Name);
            string[] candidates = null;
            // The handler gathers table.column from sub-items 1 and 2 of each candidate, then
            // accepts with OK.
            Ui.OnNextDialog(d => { candidates = Ui.Get<ListView>(d, "lvwCandidates").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "." + i.SubItems[2].Text).ToArray(); d.DialogResult = DialogResult.OK; });
            DropField(model, customer, "id");
            // Dropping customer.id offers only the column that refers to it, and the relationship
            // that results has orders as table 1.
            Assert.Equal(new[] { "orders.customer_id" }, candidates);
            clsRelationship relationship = model.usrRelationships.Values.Single();
            Assert.Equal("orders", relationship.frmTable1.usrTableFullName);

            // Refresh forces a paint before the column's end points are read; DoEvents lets the
            // queued messages run.
            model.Refresh();
            Application.DoEvents();
            clsRelationshipColumn column = relationship.Columns.Values.Single();
            // Integer middle of the drawn line, for example (100,50) and (300,150) give (200,100);
            // a mouse down there must select the column.
            Point middle = new Point((column.Point1.X + column.Point2.X) / 2, (column.Point1.Y + column.Point2.Y) / 2);
            Ui.Call(model, "pnlTables_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, middle.X, middle.Y, 0));
            Assert.True(column.IsSelected, column.Point1 + " " + column.Point2);
            Ui.OnNextDialog(d =>
            {
                // The combo items are the RelationshipType names as strings.
                Ui.Get<ComboBox>(d, "cboTable1").SelectedItem = "OneAndOnlyOne";
                Ui.Get<ComboBox>(d, "cboTable2").SelectedItem = "ZeroToMany";
                Ui.Get<Button>(d, "btnOK").PerformClick();
            });
            Ui.Click(model, "tsmiRelationshipEdit_Click");
            Assert.Equal(RelationshipType.OneAndOnlyOne, relationship.Table1RelationshipType);
            Assert.Equal(RelationshipType.ZeroToMany, relationship.Table2RelationshipType);

            // Delete acts on the selected relationship, so the dictionary ends up empty.
            Ui.Click(model, "tsmiRelationshipDelete_Click");
            Assert.Empty(model.usrRelationships);
            model.usrIsModified = false;
            model.Close();
        }

        [Fact]
        public void ValidationFindsTheModelLikeTheDatabase()
        {
            frmModelBuilder model = NewModel();
            DropField(model, DropTable(model, "orders"), "customer_id");

            string message = null;
            // The message box is answered OK, and its text is kept for the check.
            Ui.OnNextMessageBox(DialogResult.OK, text => message = text);
            Ui.Click(model, "tsbCheck_Click");
            Assert.Equal("model validation complete", message);
            // Neither flag may be set on any table, because the model was built from this same
            // database.
            Assert.All(Tables(model), t => Assert.False(t.usrIsMissingFromActiveDatabase || t.usrIsDifferentFromActiveDatabase));

            model.usrIsModified = false;
            model.Close();
        }
    }
}
