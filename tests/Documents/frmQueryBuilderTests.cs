/*
 * Builds a join in the query builder by dropping two tables, linking a field of one onto a field
 * of the other and double-clicking fields into the select list, then checks the generated SQL,
 * runs it and removes a table. Field selects exactly one list item, because the drop and
 * double-click handlers act on the current selection.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using dbView.Components.Documents.QueryBuilder;
using dbView.Components.Result;
using Xunit;

namespace dbView.Tests
{
    public class frmQueryBuilderTests
    {
        /// <summary>A table dragged from the explorer's tree and dropped on the builder.</summary>
        private static frmTable DropTable(frmQueryBuilder builder, string name, Point at)
        {
            Ui.DropOnTables(builder, Ui.TreeTable(name), at);
            // The private _tables list grows at the end, so its last entry is the table just
            // dropped.
            return Ui.Get<List<frmTable>>(builder, "_tables").Last();
        }

        private static ListViewItem Field(frmTable table, string name)
        {
            ListView fields = Ui.Get<ListView>(table, "_lvwFields");
            // Clearing first keeps a single item selected; otherwise earlier selections would also
            // take part.
            fields.SelectedItems.Clear();
            ListViewItem item = fields.Items.Cast<ListViewItem>().First(i => i.SubItems[frmTable._ITM_COLUMN_NAME].Text == name);
            item.Selected = true;
            return item;
        }

        [Fact]
        public void TwoLinkedTablesWithAnAliasMakeAJoinThatRuns()
        {
            frmDatabaseTests.Open(clsDatabaseTests.NewSqliteDatabase());
            clsApp.FileNewQueryBuilder();
            frmQueryBuilder builder = (frmQueryBuilder)App.Main.appActiveFile;
            frmTable customer = DropTable(builder, "customer", new Point(10, 10));
            frmTable orders = DropTable(builder, "orders", new Point(300, 10));
            Ui.Get<TextBox>(orders, "txtAlias").Text = "o";

            List<clsLink> dragged = new List<clsLink> { (clsLink)Ui.Call(customer, "usrItemToLink", Field(customer, "id")) };
            // With nothing selected the drop falls on blank space and must create no relationship.
            Ui.Get<ListView>(orders, "_lvwFields").SelectedItems.Clear(); // dropped on the list's blank space
            Ui.Call(orders, "_lvwFields_DragDrop", null, new DragEventArgs(new DataObject(dragged), 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
            Assert.Empty(builder.usrRelationships);
            Field(orders, "customer_id");
            // The same drop, now with customer_id selected, joins customer.id to
            // orders.customer_id.
            Ui.Call(orders, "_lvwFields_DragDrop", null, new DragEventArgs(new DataObject(dragged), 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
            Field(customer, "name");
            Ui.Click(customer, "_lvwFields_DoubleClick");
            Field(orders, "amount");
            Ui.Click(orders, "_lvwFields_DoubleClick");

            // The orders alias o appears in both the column list and the join condition; the CRLF
            // literals are converted to the platform newline.
            Assert.Equal("select\r\n     customer.name\r\n    ,o.amount\r\nfrom customer\r\ninner join orders as o\r\n    on customer.id = o.customer_id\r\n;".Replace("\r\n", System.Environment.NewLine), builder.usrSqlText);

            int before = Ui.Results.Length;
            Ui.Click(builder, "tsbRun_Click");
            DataTable rows = Ui.Data(Ui.LastQuery(before));
            // Rows are compared as name-and-amount strings sorted ordinally, so the row order of
            // the run does not matter.
            Assert.Equal(new[] { "Ann 150", "Ann 50.5", "Bob 200" }, rows.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]).OrderBy(s => s).ToArray());

            // Answering Yes confirms the delete; removing orders also removes its join and its
            // amount column from the SQL.
            Ui.OnNextDialog(d => d.DialogResult = DialogResult.Yes);
            Ui.Click(orders, "tsbDelete_Click");
            Assert.Equal("select\r\n     customer.name\r\nfrom customer\r\n;".Replace("\r\n", System.Environment.NewLine), builder.usrSqlText);
            builder.usrIsModified = false;
            builder.Close();
        }
    }
}
