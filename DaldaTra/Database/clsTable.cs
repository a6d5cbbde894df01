/*
 * Holds one table or view as loaded from a database, with keyed collections of its columns, keys,
 * indexes and checks, and turns them into text. The outputs are a create table or create view
 * script, a column snapshot, a DataTable and an HTML page of the definition, and a GraphViz node.
 * Names carry the schema only when the owning database uses schemas, and are delimited by that
 * database's rules through clsDb.DelimitStringSQL. Every output walks Columns.Values, so the order
 * the dictionary yields is the column order everywhere.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text;
using DaldaTra.Common;

namespace DaldaTra.Database
{
    /// <summary>A table or a view with its columns, keys, indexes and check constraints.</summary>
    public class clsTable
    {
        /// <summary>
        /// Read on every call for the database name, whether names carry a schema, and the database
        /// type used for delimiting.
        /// </summary>
        private clsDatabase _database;

        public clsTable(clsDatabase database, string schema, string name, string type, bool isView)
        {
            _database = database;
            Schema = schema;
            Name = name;
            Type = type;
            IsView = isView;
        }

        public string Name { get; set; }
        public string Schema { get; set; }
        public string Type { get; set; }
        public bool IsView { get; private set; }
        public bool IsExternal { get; set; }
        public bool IsAccessible { get; set; } = true;

        /// <summary>The statement that made the table or view, where the database keeps it.</summary>
        public string Declaration { get; set; } = string.Empty;

        /// <summary>
        /// Column names match without regard to case; the key, index and check dictionaries below
        /// use the default case-sensitive comparer.
        /// </summary>
        public Dictionary<string, clsColumn> Columns { get; } = new Dictionary<string, clsColumn>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, clsConstraint> PrimaryConstraints { get; } = new Dictionary<string, clsConstraint>();
        public Dictionary<string, clsConstraint> ForeignConstraints { get; } = new Dictionary<string, clsConstraint>();
        public Dictionary<string, clsIndex> Indexes { get; } = new Dictionary<string, clsIndex>();
        public Dictionary<string, clsCheckConstraint> CheckConstraints { get; } = new Dictionary<string, clsCheckConstraint>();

        public string DatabaseName
        {
            get { return _database.DatabaseName; }
        }

        public string FullName
        {
            // Undelimited, for example dbo.Order Items; this name is used for the DataTable, the
            // HTML page and the GraphViz node.
            get { return _database.IsSchemas ? Schema + "." + Name : Name; }
        }

        public string NameDelimitedIfNecessary
        {
            get { return clsDb.DelimitStringSQL(Name, _database.DatabaseType); }
        }

        public string SchemaDelimitedIfNecessary
        {
            get { return clsDb.DelimitStringSQL(Schema, _database.DatabaseType); }
        }

        public string FullNameDelimitedIfNecessary
        {
            // For example, schema dbo and name Order Items on SQL Server give dbo.[Order Items];
            // without schemas the result is just [Order Items].
            get { return _database.IsSchemas ? SchemaDelimitedIfNecessary + "." + NameDelimitedIfNecessary : NameDelimitedIfNecessary; }
        }

        public bool CanExecuteTableDeclaration
        {
            // For a table, TableDeclaration is never empty because the built form always holds a
            // create line. So this is true for every table and false for every view.
            get { return !IsView && TableDeclaration.Length > 0; }
        }

        public bool CanExecuteViewDeclaration
        {
            // True only for a view that has a stored declaration.
            get { return IsView && ViewDeclarationNoDrop.Length > 0; }
        }

        /// <summary>The table's columns, one "name datatype nulls" line each, to see whether a table changed.</summary>
        public string ColumnSnapshot
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (clsColumn column in Columns.Values)
                {
                    // Any change to a column's name, type or nulls, to the column order, or any
                    // added or dropped column changes this text.
                    sb.AppendLine(string.Format("{0} {1} {2}", column.Name, column.DataType, column.Nulls));
                }
                return sb.ToString();
            }
        }

        /// <summary>The create table statement: as the database keeps it, else built from the columns and keys.</summary>
        public string TableDeclaration
        {
            get
            {
                if (IsView) { return string.Empty; }
                // A stored declaration is used as it is, with its trailing blanks and semicolons
                // cut down to one: "create table t (a int);; " ends as "create table t (a int);"
                // plus a newline.
                if (Declaration.Length > 0) { return Declaration.TrimEnd().TrimEnd(';') + ";" + Environment.NewLine; }

                string indent = clsAppSettings.Editor_IndentString;
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("create table " + FullNameDelimitedIfNecessary + " (");
                List<string> keys = new List<string>();
                int pos = 0;
                foreach (clsColumn column in Columns.Values)
                {
                    // Each line after the editor's indent starts with a comma, except the first,
                    // which starts with a space: " id int not null", then ",name text default
                    // 'x'".
                    sb.Append(indent).Append(pos++ == 0 ? ' ' : ',');
                    sb.AppendLine(string.Format("{0} {1}{2}{3}", column.NameDelimitedIfNecessary, column.DataType,
                        column.IsNullable ? string.Empty : " not null",
                        string.IsNullOrEmpty(column.DefaultValue) ? string.Empty : " default " + column.DefaultValue));
                    // Primary key columns are gathered in column order so that a composite key
                    // becomes one clause, such as primary key (a, b).
                    if (column.IsPrimaryKey) { keys.Add(column.NameDelimitedIfNecessary); }
                }
                if (keys.Count > 0)
                {
                    sb.AppendLine(indent + ",primary key (" + string.Join(", ", keys.ToArray()) + ")");
                }
                foreach (clsCheckConstraint check in CheckConstraints.Values)
                {
                    // Check constraint names are written as stored, without delimiting.
                    sb.AppendLine(string.Format("{0},constraint {1} check ({2})", indent, check.Name, check.Definition));
                }
                sb.AppendLine(");");
                // Foreign keys come after the closing ");" as separate alter table statements, one
                // per constraint.
                foreach (clsConstraint constraint in ForeignConstraints.Values)
                {
                    List<string> from = new List<string>();
                    List<string> to = new List<string>();
                    // Each pair must hold '='. For example, "a=x;b=y" gives columns (a, b)
                    // referencing (x, y), with this table's column on the left of each pair.
                    foreach (string pair in constraint.Columns.Split(';'))
                    {
                        from.Add(pair.Split('=')[0].Trim());
                        to.Add(pair.Split('=')[1].Trim());
                    }
                    sb.AppendLine(string.Format("alter table {0} add constraint {1} foreign key ({2}) references {3} ({4});",
                        FullNameDelimitedIfNecessary, constraint.Name, string.Join(", ", from.ToArray()),
                        constraint.FullReferencedTableName, string.Join(", ", to.ToArray())));
                }
                return sb.ToString();
            }
        }

        /// <summary>The create view statement, as the database keeps it.</summary>
        public string ViewDeclarationNoDrop
        {
            get
            {
                if (!IsView || Declaration.Length == 0) { return string.Empty; }
                // The declaration is trimmed and stripped of trailing semicolons so that exactly
                // one is put back.
                string sql = Declaration.Trim().TrimEnd(';');
                // A stored body such as "select * from t" is wrapped as "create view name as", a
                // newline, then the body; text that already starts with create is kept as it is.
                if (!sql.StartsWith("create", StringComparison.OrdinalIgnoreCase))
                {
                    sql = "create view " + FullNameDelimitedIfNecessary + " as" + Environment.NewLine + sql;
                }
                return sql + ";" + Environment.NewLine;
            }
        }

        /// <summary>A drop of the view, then its create statement.</summary>
        public string ViewDeclaration
        {
            get
            {
                string create = ViewDeclarationNoDrop;
                if (create.Length == 0) { return string.Empty; }
                // The script is a drop, a blank line, then the create, so it can re-make an
                // existing view; it is empty when there is nothing to create.
                return "drop view if exists " + FullNameDelimitedIfNecessary + ";" + Environment.NewLine + Environment.NewLine + create;
            }
        }

        /// <summary>One row a column: #, database, schema, table, column, key, datatype, nullable, default.</summary>
        public DataTable TableDefinition
        {
            get
            {
                DataTable dt = new DataTable(FullName);
                dt.Columns.Add("#", typeof(int));
                foreach (string name in new string[] { "database", "schema", "table", "column", "key", "datatype", "nullable", "default" })
                {
                    dt.Columns.Add(name, typeof(string));
                }
                int pos = 0;
                foreach (clsColumn column in Columns.Values)
                {
                    // # counts from 1 in column order, nullable is the text "null" or "not null",
                    // and a missing default becomes an empty string.
                    dt.Rows.Add(++pos, DatabaseName, Schema, Name, column.Name, KeyOf(column), column.DataType, column.IsNullable ? "null" : "not null", column.DefaultValue ?? string.Empty);
                }
                return dt;
            }
        }

        /// <summary>PK for a primary key column, FKn for a column of the n-th foreign key.</summary>
        public string KeyOf(clsColumn column)
        {
            // Primary key membership takes precedence over foreign key membership.
            if (column.IsPrimaryKey) { return "PK"; }
            int n = 0;
            foreach (clsConstraint constraint in ForeignConstraints.Values)
            {
                // n counts every foreign key, matched or not, so the third constraint in
                // ForeignConstraints' order is FK3. A column in both the second and third
                // constraints gets FK2, from the first match.
                n++;
                foreach (string pair in constraint.Columns.Split(';'))
                {
                    // Only the left side of each pair, this table's column, is compared, using
                    // case-sensitive equality.
                    if (pair.Split('=')[0].Trim() == column.Name) { return "FK" + n; }
                }
            }
            return string.Empty;
        }

        /// <summary>An HTML page of the table's definition, keys, indexes and checks.</summary>
        public string TableDefinitionHTML
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<html><head><style>body{font-family:sans-serif;font-size:10pt} table{border-collapse:collapse} td,th{border:1px solid #ccc;padding:2px 6px} th{background:#eee}</style></head><body>");
                sb.AppendLine(string.Format("<h2>{0} {1}</h2>", IsView ? "View" : "Table", WebUtility.HtmlEncode(FullName)));
                sb.AppendLine("<table><tr><th>#</th><th>column</th><th>key</th><th>datatype</th><th>nullable</th><th>default</th></tr>");
                foreach (DataRow row in TableDefinition.Rows)
                {
                    // Column, datatype and default are HTML-encoded; #, key and nullable are text
                    // this class produces itself.
                    sb.AppendLine(string.Format("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td></tr>", row["#"],
                        WebUtility.HtmlEncode(row["column"].ToString()), row["key"], WebUtility.HtmlEncode(row["datatype"].ToString()), row["nullable"], WebUtility.HtmlEncode(row["default"].ToString())));
                }
                sb.AppendLine("</table>");
                usrAppendHtmlList(sb, "References", ForeignConstraints.Values, c => c.DisplayConstraintReferenced);
                usrAppendHtmlList(sb, "Referenced by", PrimaryConstraints.Values, c => c.DisplayConstraintConstrained);
                usrAppendHtmlList(sb, "Indexes", Indexes.Values, i => i.DisplayName + " " + i.Columns);
                usrAppendHtmlList(sb, "Check constraints", CheckConstraints.Values, c => c.Name + ": " + c.Definition);
                sb.AppendLine("</body></html>");
                return sb.ToString();
            }
        }

        private static void usrAppendHtmlList<T>(StringBuilder sb, string title, IEnumerable<T> items, Func<T, string> text)
        {
            bool isFirst = true;
            foreach (T item in items)
            {
                // The heading and the opening list tag are written with the first item, so an
                // empty list adds nothing, and the closing tag is written only if a list was
                // opened.
                if (isFirst) { sb.AppendLine(string.Format("<h3>{0}</h3><ul>", title)); isFirst = false; }
                sb.AppendLine("<li>" + WebUtility.HtmlEncode(text(item)) + "</li>");
            }
            if (!isFirst) { sb.AppendLine("</ul>"); }
        }

        /// <summary>The table as a GraphViz node with an HTML-like label of its columns.</summary>
        public string TableDefinitionGraphViz()
        {
            StringBuilder sb = new StringBuilder();
            // The node id is the undelimited full name; the label is GraphViz's HTML-like table,
            // which is closed by the final line below.
            sb.AppendLine(string.Format("\"{0}\" [shape=plaintext, label=<", FullName));
            sb.AppendLine("<table border=\"0\" cellborder=\"1\" cellspacing=\"0\">");
            sb.AppendLine(string.Format("<tr><td colspan=\"3\" bgcolor=\"lightgrey\"><b>{0}</b></td></tr>", WebUtility.HtmlEncode(FullName)));
            foreach (clsColumn column in Columns.Values)
            {
                // Each column's name cell is a port named after the column, so an edge can end at
                // a single row as "table":"column".
                sb.AppendLine(string.Format("<tr><td>{0}</td><td port=\"{1}\" align=\"left\">{1}</td><td align=\"left\">{2}</td></tr>",
                    KeyOf(column), WebUtility.HtmlEncode(column.Name), WebUtility.HtmlEncode(column.DataType)));
            }
            sb.AppendLine("</table>>];");
            return sb.ToString();
        }
    }
}
