/*
 * Builds a small database on SQLite, or on Postgres over ODBC. It holds two related tables, a
 * unique descending index, named and unnamed check constraints, and a view. The test checks that
 * clsDatabase.Load reads the same object model from either engine. The two creators are public,
 * and the form tests open the connection strings they return. AssertModel holds the checks common
 * to both engines and is told which schema the tables sit in.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using DaldaTra.Database;
using Xunit;

namespace dbView.Tests
{
    public class clsDatabaseTests
    {
        /// <summary>
        /// The statements are joined by semicolons and split on them before running, so no literal
        /// in the script may contain one. Two customers and three orders, two of them above 100,
        /// give the counts that the form tests expect.
        /// </summary>
        public const string SCHEMA_SQL =
            "create table customer (id integer primary key, name text not null, born date, check (length(name) > 0));" +
            "create table orders (order_id integer primary key, customer_id int references customer(id), amount real, constraint positive_amount check (amount >= 0));" +
            "create unique index ux_customer_name on customer (name desc);" +
            "create view big_orders as select * from orders where amount > 100;" +
            "insert into customer values (1, 'Ann', '1990-01-02'), (2, 'Bob', null);" +
            "insert into orders values (10, 1, 50.5), (11, 1, 150), (12, 2, 200);";

        public static string NewSqliteDatabase()
        {
            // A new file name per call keeps tests from sharing a database.
            string file = Path.Combine(Path.GetTempPath(), "dbview_" + Guid.NewGuid().ToString("N") + ".sqlite");
            string cs = clsDb.BuildConnectionStringSQLite(file, false);
            // RemoveEmptyEntries drops the empty piece after the final semicolon.
            new clsDatabase(cs).ExecuteNonQueries(SCHEMA_SQL.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList());
            return cs;
        }

        public static string NewPostgresDatabase()
        {
            // The "N" format gives lowercase hex digits, so the database name needs no quoting.
            string name = "dbview_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            using (IDbConnection conn = clsDb.GetDbConnection(clsDbTests.PostgresConnectionString))
            {
                conn.Open();
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    // CREATE DATABASE is run on a connection to the base database, and that
                    // connection is closed before the new database is used.
                    cmd.CommandText = "create database " + name;
                    cmd.ExecuteNonQuery();
                }
            }
            // The new database is reached by replacing the Database= part of the base string, so
            // that string must contain "Database=postgres" exactly.
            string cs = clsDbTests.PostgresConnectionString.Replace("Database=postgres", "Database=" + name);
            // The only change for Postgres is that the primary key columns are declared int.
            new clsDatabase(cs).ExecuteNonQueries(SCHEMA_SQL.Replace("integer primary key", "int primary key").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList());
            return cs;
        }

        private static void AssertModel(clsDatabase db, string schema)
        {
            clsTable customer = db.GetTable(schema, "customer");
            clsTable orders = db.GetTable(schema, "orders");
            clsTable view = db.GetTable(schema, "big_orders");

            Assert.True(view.IsView);
            // The pattern allows any text between its keywords, so the quoting and layout of the
            // stored view text do not matter.
            Assert.Matches("(?is)create view .*big_orders.* as.*amount.*100", view.ViewDeclarationNoDrop);
            Assert.Equal(new[] { "id", "name", "born" }, customer.Columns.Keys.ToArray());
            Assert.True(customer.Columns["id"].IsPrimaryKey);
            Assert.False(customer.Columns["name"].IsNullable);
            Assert.Equal(ColumnCategoryEnum.Integer, customer.Columns["id"].Category);
            Assert.Equal(ColumnCategoryEnum.Text, customer.Columns["name"].Category);
            Assert.Equal(ColumnCategoryEnum.DateTime, customer.Columns["born"].Category);

            clsConstraint fk = orders.ForeignConstraints.Values.Single();
            // Constraint columns read as local=referenced pairs: orders.customer_id points to
            // customer.id, and the primary key, seen from the customer side, reads id=customer_id.
            Assert.Equal("customer_id=id", fk.Columns);
            Assert.Equal("customer", fk.ReferencedTable);
            Assert.Equal("id=customer_id", customer.PrimaryConstraints.Values.Single().Columns);

            clsIndex ux = customer.Indexes["ux_customer_name"];
            Assert.Equal(IndexTypeEnum.UniqueKey, ux.IndexType);
            // A leading minus marks a descending index column, from 'name desc'.
            Assert.Equal("-name", ux.Columns);
            // The optional parenthesis lets the definition match whether it is stored as amount >=
            // 0 or amount >= (0).
            Assert.Contains(orders.CheckConstraints.Values, c => c.Name == "positive_amount" && System.Text.RegularExpressions.Regex.IsMatch(c.Definition, @"amount >= \(?0"));

            DataTable definition = orders.TableDefinition;
            Assert.Equal(new[] { "#", "database", "schema", "table", "column", "key", "datatype", "nullable", "default" }, definition.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            // Rows follow column order: row 0 is order_id, the primary key, and row 1 is
            // customer_id, the first foreign key.
            Assert.Equal("FK1", definition.Rows[1]["key"]);
            Assert.Equal("PK", definition.Rows[0]["key"]);
        }

        [Fact]
        public void LoadsSqliteObjectModel()
        {
            clsDatabase db = new clsDatabase(NewSqliteDatabase());
            // Load fills the model before any of the lookups below read it.
            db.Load(null, "Loading");

            // In this model SQLite has no schemas, so the tables are looked up under main.
            Assert.False(db.IsSchemas);
            AssertModel(db, "main");
            Assert.Contains("create table orders", db.GetTable("main", "orders").TableDeclaration, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void LoadsPostgresObjectModelOverOdbc()
        {
            clsDatabase db = new clsDatabase(NewPostgresDatabase());
            db.Load(null, "Loading");

            // Postgres reports schemas, so lookups use public and FullName carries the schema
            // prefix.
            Assert.True(db.IsSchemas);
            Assert.Equal(DatabaseTypeEnum.PostgreSQL, db.DatabaseType);
            AssertModel(db, "public");
            Assert.Equal("public.orders", db.GetTable("public", "orders").FullName);
        }

    }
}
