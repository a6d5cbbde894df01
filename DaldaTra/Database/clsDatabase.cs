/*
 * Describes one database reached through a connection string and holds the structure read from it.
 * Load clears Schemas and Tables and refills them. Both loading paths register tables through
 * usrAddTable, which keeps the two dictionaries in step, and foreign keys through
 * usrAddForeignKey, which records each key on both of its tables. Capability properties tell
 * callers which reports and actions apply to this kind of database. The report methods either
 * query the database live through clsDb or summarise the structure already loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DaldaTra.Common;

namespace DaldaTra.Database
{
    /// <summary>
    /// A database and its structure: schemas, tables, views, columns, keys, indexes, checks, functions
    /// and procedures. SQLite files are read from sqlite_master and the pragma functions, other databases
    /// from information_schema (and pg_indexes / sys.indexes for indexes).
    /// </summary>
    public class clsDatabase
    {
        /// <summary>
        /// Created and opened on the first read of SnowflakeOdbcConnection, then reused for the
        /// life of this object.
        /// </summary>
        private OdbcConnection _snowflakeOdbcConnection;

        public clsDatabase(string connectionString)
        {
            // Identity values come from the connection string's name-value pairs, trying the keys
            // in the order given. With Data Source=srv;Initial Catalog=db, ServerName is srv,
            // DatabaseName is db and Name is "db (srv)". For SQLite, a Data Source ending in
            // shop.db gives DatabaseName shop and Name shop.db.
            ConnectionString = connectionString;
            DatabaseType = clsDb.DatabaseType(connectionString);
            FileName = DatabaseType == DatabaseTypeEnum.SQLite ? clsDb.GetNvpValue(connectionString, "Data Source") : string.Empty;
            ServerName = usrFirstValue("Server", "Data Source", "Host");
            DatabaseName = DatabaseType == DatabaseTypeEnum.SQLite ? Path.GetFileNameWithoutExtension(FileName) : usrFirstValue("Database", "Initial Catalog", "Dbq", "DefaultDir");
            Name = DatabaseType == DatabaseTypeEnum.SQLite ? Path.GetFileName(FileName) : string.Format("{0} ({1})", DatabaseName, ServerName);
            DatabaseObjectName = usrFirstValue("DefaultDir", "Dbq");
            // Holds the connection string in the form clsDb.ObscureConnectionString gives, for
            // showing to the user.
            ExtendedInfo = clsDb.ObscureConnectionString(connectionString);
            // Without schemas, Tables is keyed by bare table name and GetTable ignores its schema
            // argument.
            IsSchemas = DatabaseType != DatabaseTypeEnum.SQLite && DatabaseType != DatabaseTypeEnum.FixedWidthText && DatabaseType != DatabaseTypeEnum.Excel;
        }

        /// <summary>
        /// Returns the first non-empty value among the keys, or an empty string when none has one.
        /// </summary>
        private string usrFirstValue(params string[] keys)
        {
            foreach (string key in keys)
            {
                string value = clsDb.GetNvpValue(ConnectionString, key);
                if (value.Length > 0) { return value; }
            }
            return string.Empty;
        }

        #region identity

        public string Name { get; set; }
        public string DatabaseName { get; set; }
        public DatabaseTypeEnum DatabaseType { get; private set; }
        public string ConnectionString { get; private set; }
        public string FileName { get; private set; }
        public string DatabaseObjectName { get; private set; }
        public string ServerName { get; private set; }
        public string ExtendedInfo { get; private set; }
        public string ExternalConstraintFile { get; set; } = string.Empty;

        public string IdentifierDelimiterOpen
        {
            // Delimits a one-space name and takes the first character of the result;
            // IdentifierDelimiterClose takes the last character.
            get { return clsDb.DelimitStringSQL(" ", DatabaseType).Substring(0, 1); }
        }

        public string IdentifierDelimiterClose
        {
            get { string d = clsDb.DelimitStringSQL(" ", DatabaseType); return d.Substring(d.Length - 1); }
        }

        /// <summary>The open ODBC connection of a Snowflake database, null for any other.</summary>
        public OdbcConnection SnowflakeOdbcConnection
        {
            get
            {
                // Applies to DatabaseTypeEnum.Snowflake only; SnowflakeUsingOdbc also gets null.
                if (DatabaseType != DatabaseTypeEnum.Snowflake) { return null; }
                if (_snowflakeOdbcConnection == null)
                {
                    // Uses the provider form of the connection string. The connection stays open
                    // for later callers.
                    _snowflakeOdbcConnection = new OdbcConnection(clsDb.ProviderConnectionString(ConnectionString));
                    _snowflakeOdbcConnection.Open();
                }
                return _snowflakeOdbcConnection;
            }
        }

        #endregion

        #region structure

        public bool IsSchemas { get; private set; }
        /// <summary>
        /// Schema names are matched ignoring case, like the table keys.
        /// </summary>
        public Dictionary<string, clsSchema> Schemas { get; } = new Dictionary<string, clsSchema>(StringComparer.OrdinalIgnoreCase);

        /// <summary>All tables and views by name (with schemas: by schema.name).</summary>
        public Dictionary<string, clsTable> Tables { get; } = new Dictionary<string, clsTable>(StringComparer.OrdinalIgnoreCase);

        public bool HasExternalTables
        {
            get { return Schemas.Values.Any(s => s.HasExternalTables); }
        }

        /// <summary>
        /// With schemas, both the schema and the name must be found. Without schemas, only the bare
        /// name is looked up. Either way the result is null when nothing is found.
        /// </summary>
        public clsTable GetTable(string schema, string name)
        {
            clsSchema sch;
            if (IsSchemas)
            {
                clsTable tbl;
                return Schemas.TryGetValue(schema, out sch) && sch.Tables.TryGetValue(name, out tbl) ? tbl : null;
            }
            return Tables.ContainsKey(name) ? Tables[name] : null;
        }

        #endregion

        #region load options

        /// <summary>
        /// When false, usrLoadInformationSchema skips functions and procedures.
        /// </summary>
        public bool IsLoadAncillaryObjects { get; set; } = true;
        public bool IsLoadSnowflakeConstraints { get; set; }
        public bool IsLoadInaccessibleObjects { get; set; } = true;

        #endregion

        #region what this kind of database can do

        private bool usrIsType(params DatabaseTypeEnum[] types)
        {
            return types.Contains(DatabaseType);
        }

        public bool CanPerformColumnSearch { get { return true; } }
        public bool CanPerformDropTable { get { return usrIsType(DatabaseTypeEnum.SQLite, DatabaseTypeEnum.PostgreSQL, DatabaseTypeEnum.SQLServer, DatabaseTypeEnum.Snowflake, DatabaseTypeEnum.ODBC); } }
        /// <summary>
        /// Renaming tables and views is offered for exactly the database kinds that can drop
        /// tables.
        /// </summary>
        public bool CanPerformRenameTable { get { return CanPerformDropTable; } }
        public bool CanPerformRenameView { get { return CanPerformDropTable; } }
        public bool CanCreateIndex { get { return usrIsType(DatabaseTypeEnum.SQLite, DatabaseTypeEnum.SQLServer); } }
        public bool CanPerformServerConnectionsReport { get { return usrIsType(DatabaseTypeEnum.SQLServer); } }
        public bool CanPerformServerFilesReport { get { return usrIsType(DatabaseTypeEnum.SQLServer); } }
        public bool CanPerformServerSecurityReport { get { return usrIsType(DatabaseTypeEnum.SQLServer); } }
        public bool CanPerformServerTableReport { get { return usrIsType(DatabaseTypeEnum.SQLServer); } }
        public bool CanPerformDatabaseSpaceUsedReport { get { return usrIsType(DatabaseTypeEnum.SQLite, DatabaseTypeEnum.PostgreSQL, DatabaseTypeEnum.SQLServer); } }
        /// <summary>
        /// The text report is offered exactly where the tabular one is not, except for an Unknown
        /// database.
        /// </summary>
        public bool CanPerformDatabaseSpaceUsedReportText { get { return !CanPerformDatabaseSpaceUsedReport && DatabaseType != DatabaseTypeEnum.Unknown; } }
        public bool CanPerformDatabaseSecurityReport { get { return usrIsType(DatabaseTypeEnum.PostgreSQL, DatabaseTypeEnum.SQLServer); } }
        public bool CanPerformDatabaseTableReport { get { return true; } }
        public bool CanPerformDatabaseIndexReport { get { return true; } }
        public bool CanPerformDatabaseForeignKeyReport { get { return true; } }

        #endregion

        #region running SQL

        public DataSet SnowflakeGetDataSet(string sql)
        {
            // Runs on this object's connection string through clsDb and returns every result set.
            return clsDb.GetDataSet(ConnectionString, sql);
        }

        private DataTable usrGetDataTable(string sql)
        {
            // Only the first result set is returned.
            return clsDb.GetDataSet(ConnectionString, sql).Tables[0];
        }

        public void ExecuteNonQuery(string sql)
        {
            // A single statement still runs inside a transaction.
            ExecuteNonQueries(new List<string> { sql });
        }

        /// <summary>Runs the statements in one transaction.</summary>
        public void ExecuteNonQueries(List<string> statements)
        {
            // Each call opens its own connection. Commit is reached only after every statement has
            // run, so an exception leaves the transaction uncommitted when it is disposed.
            using (IDbConnection conn = clsDb.GetDbConnection(ConnectionString))
            {
                conn.Open();
                using (IDbTransaction trans = conn.BeginTransaction())
                {
                    foreach (string sql in statements)
                    {
                        using (IDbCommand cmd = conn.CreateCommand())
                        {
                            cmd.Transaction = trans;
                            cmd.CommandText = sql;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    trans.Commit();
                }
            }
        }

        #endregion

        #region loading

        /// <summary>Reads the database's structure; progress shows in the node's text.</summary>
        public void Load(TreeNode root, string caption)
        {
            // Clearing first keeps a reload from mixing old and new objects.
            Schemas.Clear();
            Tables.Clear();

            usrProgress(root, caption, "tables");
            if (DatabaseType == DatabaseTypeEnum.SQLite)
            {
                usrLoadSQLite(root, caption);
            }
            else
            {
                usrLoadInformationSchema(root, caption);
            }
        }

        /// <summary>
        /// A null node shows no progress. DoEvents lets the tree repaint the new text during the
        /// long synchronous load, and other queued UI events run then too.
        /// </summary>
        private static void usrProgress(TreeNode root, string caption, string what)
        {
            if (root == null) { return; }
            root.Text = string.Format("{0} {1} ...", caption, what);
            Application.DoEvents();
        }

        /// <summary>
        /// Gets the schema, or creates and registers it on first use.
        /// </summary>
        private clsSchema usrSchemaOf(string name)
        {
            clsSchema sch;
            if (!Schemas.TryGetValue(name, out sch))
            {
                sch = new clsSchema(name, DatabaseType);
                Schemas.Add(name, sch);
            }
            return sch;
        }

        /// <summary>
        /// Registers the table in its schema and in Tables. With schemas, the Tables key is
        /// schema.name, such as "sales.orders". A later table with the same key replaces the
        /// earlier one.
        /// </summary>
        private void usrAddTable(clsTable tbl)
        {
            usrSchemaOf(tbl.Schema).Tables[tbl.Name] = tbl;
            Tables[IsSchemas ? tbl.Schema + "." + tbl.Name : tbl.Name] = tbl;
        }

        /// <summary>
        /// Records one key twice, once on each table. For orders(customer_id) referencing
        /// customers(id), orders gets Columns "customer_id=id" and customers gets "id=customer_id".
        /// Columns are paired by position. The parent's entry is keyed by child.FullName plus the
        /// key name, so keys with the same name from different children do not collide.
        /// </summary>
        private void usrAddForeignKey(string name, clsTable child, clsTable parent, List<string> childColumns, List<string> parentColumns)
        {
            clsConstraint fk = new clsConstraint { Name = name, ConstrainedSchema = IsSchemas ? child.Schema : string.Empty, ConstrainedTable = child.Name, ReferencedSchema = IsSchemas ? parent.Schema : string.Empty, ReferencedTable = parent.Name };
            fk.Columns = string.Join(";", childColumns.Select((c, i) => c + "=" + parentColumns[i]).ToArray());
            child.ForeignConstraints[name] = fk;

            clsConstraint pk = new clsConstraint { Name = name, ConstrainedSchema = fk.ConstrainedSchema, ConstrainedTable = fk.ConstrainedTable, ReferencedSchema = fk.ReferencedSchema, ReferencedTable = fk.ReferencedTable };
            pk.Columns = string.Join(";", parentColumns.Select((c, i) => c + "=" + childColumns[i]).ToArray());
            parent.PrimaryConstraints[child.FullName + "." + name] = pk;
        }

        /// <summary>
        /// Every SQLite object goes into the single schema "".
        /// </summary>
        private void usrLoadSQLite(TreeNode root, string caption)
        {
            const string schema = "";
            usrSchemaOf(schema);

            // A null sql column is turned into '' by coalesce, so Declaration is never null here.
            foreach (DataRow row in usrGetDataTable("select type, name, coalesce(sql, '') as sql from sqlite_master where type in ('table', 'view') order by name").Rows)
            {
                string name = row["name"].ToString();
                bool isView = row["type"].ToString() == "view";
                // Names starting with sqlite_ are labelled as system tables.
                string type = isView ? "view" : (name.StartsWith("sqlite_") ? "system table" : "table");
                usrAddTable(new clsTable(this, schema, name, type, isView) { Declaration = row["sql"].ToString() });
            }

            usrProgress(root, caption, "columns");
            foreach (clsTable tbl in Tables.Values)
            {
                string quoted = clsAppUtility.DelimitString(tbl.Name);
                foreach (DataRow row in usrGetDataTable("select name, type, \"notnull\", dflt_value, pk from pragma_table_info(" + quoted + ")").Rows)
                {
                    // A notnull of 0 means nullable. A pk above 0 (the column's place in the key)
                    // marks a primary-key column.
                    clsColumn column = new clsColumn(row["name"].ToString(), row["type"].ToString(), Convert.ToInt64(row["notnull"]) == 0, Convert.ToInt64(row["pk"]) > 0, row["dflt_value"].ToString(), DatabaseType);
                    tbl.Columns[column.Name] = column;
                }
                // Views get columns only, with no checks, indexes or foreign keys.
                if (tbl.IsView) { continue; }

                // Finds each CHECK keyword, optionally preceded by "constraint name" with the name
                // quoted by ", [ or `. The match ends on the opening parenthesis, so m.Index +
                // m.Length - 1 points at it. Unnamed checks are numbered in order: "price real
                // check (price > 0)" becomes check1 with definition "price > 0".
                foreach (Match m in Regex.Matches(tbl.Declaration, @"(?:constraint\s+(?<name>[""\[`]?\w+[""\]`]?)\s+)?check\s*\(", RegexOptions.IgnoreCase))
                {
                    string definition = usrBalanced(tbl.Declaration, m.Index + m.Length - 1);
                    string name = m.Groups["name"].Success ? m.Groups["name"].Value.Trim('"', '[', ']', '`') : "check" + (tbl.CheckConstraints.Count + 1);
                    tbl.CheckConstraints[name] = new clsCheckConstraint(name, definition);
                }

                foreach (DataRow row in usrGetDataTable("select name, \"unique\", origin from pragma_index_list(" + quoted + ")").Rows)
                {
                    string origin = row["origin"].ToString();
                    // An origin of "pk" is the primary-key index, unique = 1 is a unique index,
                    // and anything else allows duplicates.
                    clsIndex index = new clsIndex { Name = row["name"].ToString(), IndexType = origin == "pk" ? IndexTypeEnum.PrimaryKey : (Convert.ToInt64(row["unique"]) == 1 ? IndexTypeEnum.UniqueKey : IndexTypeEnum.Duplicates) };
                    StringBuilder columns = new StringBuilder();
                    // Rows with key = 1 are the index's own columns, read in seqno order and coded
                    // "+name" or "-name" for descending. An index on a and b desc gives "+a-b".
                    foreach (DataRow col in usrGetDataTable("select name, \"desc\" from pragma_index_xinfo(" + clsAppUtility.DelimitString(index.Name) + ") where key = 1 order by seqno").Rows)
                    {
                        columns.Append(Convert.ToInt64(col["desc"]) == 1 ? "-" : "+").Append(col["name"]);
                    }
                    index.Columns = columns.ToString();
                    tbl.Indexes[index.Name] = index;
                }
            }

            usrProgress(root, caption, "foreign keys");
            foreach (clsTable tbl in Tables.Values.Where(t => !t.IsView).ToList())
            {
                DataTable fks = usrGetDataTable("select id, seq, \"table\", \"from\", \"to\" from pragma_foreign_key_list(" + clsAppUtility.DelimitString(tbl.Name) + ") order by id, seq");
                // A composite key has one row per column, all with the same id. Grouping by id
                // gathers them, and seq keeps their order.
                foreach (IGrouping<long, DataRow> fk in fks.Rows.Cast<DataRow>().GroupBy(r => Convert.ToInt64(r["id"])))
                {
                    clsTable parent = GetTable(schema, fk.First()["table"].ToString());
                    // A key that references a table not loaded is skipped.
                    if (parent == null) { continue; }
                    List<string> from = fk.Select(r => r["from"].ToString()).ToList();
                    // A null "to" means the key references the parent's primary key implicitly.
                    // The seq-th column marked as primary key, counted in the parent's Columns
                    // order, is used instead.
                    List<string> to = fk.Select(r => r["to"] is DBNull ? parent.Columns.Values.Where(c => c.IsPrimaryKey).ElementAt(Convert.ToInt32(r["seq"])).Name : r["to"].ToString()).ToList();
                    // SQLite gives no key name here, so one is made from the table and id, such as
                    // fk_orders_0.
                    usrAddForeignKey(string.Format("fk_{0}_{1}", tbl.Name, fk.Key), tbl, parent, from, to);
                }
            }
        }

        /// <summary>The text inside the parenthesis that opens at position open.</summary>
        private static string usrBalanced(string text, int open)
        {
            // Counts nesting from the opening parenthesis and returns what lies inside its match.
            // For "(a in (1,2)) x", it returns "a in (1,2)". Without a closing match, it returns
            // everything after the opening parenthesis.
            int depth = 0;
            for (int i = open; i < text.Length; i++)
            {
                if (text[i] == '(') { depth++; }
                else if (text[i] == ')' && --depth == 0) { return text.Substring(open + 1, i - open - 1).Trim(); }
            }
            return text.Substring(open + 1).Trim();
        }

        /// <summary>
        /// Every information_schema query excludes these catalog schemas. Both spellings of
        /// information_schema are listed because whether the comparison ignores case depends on the
        /// database.
        /// </summary>
        private const string SYSTEM_SCHEMAS = "('information_schema', 'pg_catalog', 'sys', 'INFORMATION_SCHEMA')";

        private void usrLoadInformationSchema(TreeNode root, string caption)
        {
            foreach (DataRow row in usrGetDataTable("select table_schema, table_name, table_type from information_schema.tables where table_schema not in " + SYSTEM_SCHEMAS + " order by table_schema, table_name").Rows)
            {
                string type = row["table_type"].ToString().ToLower();
                bool isView = type.Contains("view");
                // "base table" becomes "table" and any view type becomes "view". Other types keep
                // their own lower-cased text.
                clsTable tbl = new clsTable(this, row["table_schema"].ToString(), row["table_name"].ToString(), isView ? "view" : (type == "base table" ? "table" : type), isView);
                tbl.IsExternal = type.Contains("foreign") || type.Contains("external");
                usrAddTable(tbl);
            }

            // A second pass fills in view definitions on tables already registered.
            foreach (DataRow row in usrGetDataTable("select table_schema, table_name, view_definition from information_schema.views where table_schema not in " + SYSTEM_SCHEMAS).Rows)
            {
                clsTable tbl = GetTable(row["table_schema"].ToString(), row["table_name"].ToString());
                if (tbl != null) { tbl.Declaration = row["view_definition"].ToString(); }
            }

            usrProgress(root, caption, "columns");
            // Ordered by ordinal_position, so each table's columns are added in declared order.
            // Rows for tables not loaded are skipped.
            foreach (DataRow row in usrGetDataTable("select table_schema, table_name, column_name, data_type, is_nullable, column_default, character_maximum_length, numeric_precision, numeric_scale from information_schema.columns where table_schema not in " + SYSTEM_SCHEMAS + " order by table_schema, table_name, ordinal_position").Rows)
            {
                clsTable tbl = GetTable(row["table_schema"].ToString(), row["table_name"].ToString());
                if (tbl == null) { continue; }
                string dataType = row["data_type"].ToString();
                // Adds a length or a precision and scale to the type. varchar with length 50
                // becomes "character varying(50)" where the database reports that type name.
                // numeric with precision 10 and scale 2 becomes "numeric(10,2)".
                if (!(row["character_maximum_length"] is DBNull)) { dataType += "(" + row["character_maximum_length"] + ")"; }
                else if (Regex.IsMatch(dataType, "^(numeric|decimal)$", RegexOptions.IgnoreCase) && !(row["numeric_precision"] is DBNull)) { dataType += "(" + row["numeric_precision"] + "," + row["numeric_scale"] + ")"; }
                // Primary-key flags are set later from the key constraints, so every column starts
                // as false.
                clsColumn column = new clsColumn(row["column_name"].ToString(), dataType, row["is_nullable"].ToString().ToUpper() == "YES", false, row["column_default"].ToString(), DatabaseType);
                tbl.Columns[column.Name] = column;
            }

            usrProgress(root, caption, "constraints");
            // Returns one row per key column. The left joins find the referenced column by
            // position_in_unique_constraint, so primary-key rows carry null reference columns.
            DataTable keys = usrGetDataTable(
                "select tc.constraint_name, tc.constraint_type, kcu.table_schema, kcu.table_name, kcu.column_name, rkcu.table_schema as ref_schema, rkcu.table_name as ref_table, rkcu.column_name as ref_column " +
                "from information_schema.table_constraints tc " +
                "join information_schema.key_column_usage kcu on kcu.constraint_schema = tc.constraint_schema and kcu.constraint_name = tc.constraint_name and kcu.table_name = tc.table_name " +
                "left join information_schema.referential_constraints rc on rc.constraint_schema = tc.constraint_schema and rc.constraint_name = tc.constraint_name " +
                "left join information_schema.key_column_usage rkcu on rkcu.constraint_schema = rc.unique_constraint_schema and rkcu.constraint_name = rc.unique_constraint_name and rkcu.ordinal_position = kcu.position_in_unique_constraint " +
                "where tc.constraint_type in ('PRIMARY KEY', 'FOREIGN KEY') and tc.table_schema not in " + SYSTEM_SCHEMAS + " " +
                "order by kcu.table_schema, kcu.table_name, tc.constraint_name, kcu.ordinal_position");
            // Grouping on schema, table and constraint name brings a composite key's rows
            // together, still in ordinal_position order.
            foreach (IGrouping<string, DataRow> key in keys.Rows.Cast<DataRow>().GroupBy(r => r["table_schema"] + "." + r["table_name"] + "." + r["constraint_name"]))
            {
                DataRow first = key.First();
                clsTable tbl = GetTable(first["table_schema"].ToString(), first["table_name"].ToString());
                if (tbl == null) { continue; }
                if (first["constraint_type"].ToString() == "PRIMARY KEY")
                {
                    foreach (DataRow r in key)
                    {
                        if (tbl.Columns.ContainsKey(r["column_name"].ToString())) { tbl.Columns[r["column_name"].ToString()].IsPrimaryKey = true; }
                    }
                    continue;
                }
                // A foreign key whose referenced table is not loaded is skipped.
                clsTable parent = GetTable(first["ref_schema"].ToString(), first["ref_table"].ToString());
                if (parent == null) { continue; }
                usrAddForeignKey(first["constraint_name"].ToString(), tbl, parent, key.Select(r => r["column_name"].ToString()).ToList(), key.Select(r => r["ref_column"].ToString()).ToList());
            }

            // Leaves out clauses ending in " IS NOT NULL", the form in which information_schema
            // can report a column's not-null rule, so nullability does not also appear as a check.
            foreach (DataRow row in usrGetDataTable(
                "select tc.table_schema, tc.table_name, cc.constraint_name, cc.check_clause from information_schema.check_constraints cc " +
                "join information_schema.table_constraints tc on tc.constraint_schema = cc.constraint_schema and tc.constraint_name = cc.constraint_name " +
                "where tc.constraint_type = 'CHECK' and tc.table_schema not in " + SYSTEM_SCHEMAS + " and cc.check_clause not like '% IS NOT NULL'").Rows)
            {
                clsTable tbl = GetTable(row["table_schema"].ToString(), row["table_name"].ToString());
                if (tbl != null) { tbl.CheckConstraints[row["constraint_name"].ToString()] = new clsCheckConstraint(row["constraint_name"].ToString(), row["check_clause"].ToString()); }
            }

            usrProgress(root, caption, "indexes");
            // Indexes are read only for PostgreSQL; other databases on this path get none.
            if (DatabaseType == DatabaseTypeEnum.PostgreSQL)
            {
                usrLoadPostgreSQLIndexes();
            }

            if (IsLoadAncillaryObjects)
            {
                usrProgress(root, caption, "functions");
                usrLoadRoutines();
            }
        }

        /// <summary>
        /// Reads every index with its table and flags, with the booleans cast to int. Key columns
        /// and INCLUDE columns are taken from the text pg_get_indexdef gives. For "... USING btree
        /// (a, b DESC) INCLUDE (c)", Columns is "+a-b" and IncludedColumns is "+c".
        /// </summary>
        private void usrLoadPostgreSQLIndexes()
        {
            DataTable indexes = usrGetDataTable(
                "select n.nspname as schema_name, t.relname as table_name, i.relname as index_name, x.indisprimary::int as indisprimary, x.indisunique::int as indisunique, pg_get_indexdef(x.indexrelid) as definition " +
                "from pg_index x join pg_class i on i.oid = x.indexrelid join pg_class t on t.oid = x.indrelid join pg_namespace n on n.oid = t.relnamespace " +
                "where n.nspname not in " + SYSTEM_SCHEMAS + " and n.nspname not like 'pg_toast%' order by 1, 2, 3");
            foreach (DataRow row in indexes.Rows)
            {
                clsTable tbl = GetTable(row["schema_name"].ToString(), row["table_name"].ToString());
                if (tbl == null) { continue; }
                string definition = row["definition"].ToString();
                Match m = Regex.Match(definition, @"\((?<cols>[^)]*)\)(\s+INCLUDE\s+\((?<incl>[^)]*)\))?");
                clsIndex index = new clsIndex
                {
                    Name = row["index_name"].ToString(),
                    IndexType = Convert.ToInt32(row["indisprimary"]) == 1 ? IndexTypeEnum.PrimaryKey : (Convert.ToInt32(row["indisunique"]) == 1 ? IndexTypeEnum.UniqueKey : IndexTypeEnum.Duplicates),
                    Columns = usrSignedColumns(m.Groups["cols"].Value),
                    IncludedColumns = usrSignedColumns(m.Groups["incl"].Value)
                };
                tbl.Indexes[index.Name] = index;
            }
        }

        /// <summary>"a, b DESC" as "+a-b".</summary>
        private static string usrSignedColumns(string list)
        {
            // Double quotes around names are removed, and an empty list gives an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (string part in list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string col = part.Trim();
                bool isDesc = col.EndsWith(" DESC", StringComparison.OrdinalIgnoreCase);
                sb.Append(isDesc ? "-" : "+").Append(Regex.Replace(col, @"\s+(ASC|DESC)$", string.Empty, RegexOptions.IgnoreCase).Trim('"'));
            }
            return sb.ToString();
        }

        private void usrLoadRoutines()
        {
            DataTable routines;
            DataTable parameters;
            try
            {
                // For PostgreSQL, the trailing digits of specific_name are used as the function's
                // oid for pg_get_functiondef. Other databases get null, and the declaration is
                // then assembled below.
                string declaration = DatabaseType == DatabaseTypeEnum.PostgreSQL ? "case when routine_type is not null then pg_get_functiondef(substring(specific_name from '[0-9]+$')::oid) end" : "null";
                routines = usrGetDataTable("select specific_name, routine_schema, routine_name, routine_type, routine_definition, " + declaration + " as routine_declaration from information_schema.routines where routine_schema not in " + SYSTEM_SCHEMAS + " order by routine_schema, routine_name");
                // Ordered by position, so each argument list keeps its declared order.
                parameters = usrGetDataTable("select specific_name, parameter_name, data_type from information_schema.parameters where specific_schema not in " + SYSTEM_SCHEMAS + " order by specific_name, ordinal_position");
            }
            catch
            {
                return; // this database keeps no routines where information_schema shows them
            }

            foreach (DataRow row in routines.Rows)
            {
                bool isProcedure = row["routine_type"].ToString().ToUpper() == "PROCEDURE";
                clsFunction fn = isProcedure ? new clsStoredProcedure() : new clsFunction();
                fn.Schema = row["routine_schema"].ToString();
                fn.Name = row["routine_name"].ToString();
                fn.FullName = fn.Schema + "." + fn.Name;
                fn.NameDelimitedIfNecessary = clsDb.DelimitStringSQL(fn.Name, DatabaseType);
                fn.FullNameDelimitedIfNecessary = clsDb.DelimitStringSQL(fn.Schema, DatabaseType) + "." + fn.NameDelimitedIfNecessary;
                // Matching on specific_name keeps the parameters of overloaded routines apart.
                foreach (DataRow p in parameters.Rows.Cast<DataRow>().Where(p => p["specific_name"].ToString() == row["specific_name"].ToString()))
                {
                    // A parameter without a name leaves only its type once trimmed.
                    fn.Arguments.Add((p["parameter_name"].ToString() + " " + p["data_type"]).Trim());
                }
                // Without a stored declaration, one is assembled from the kind, the delimited
                // name, the arguments and routine_definition.
                fn.Declaration = !(row["routine_declaration"] is DBNull) ? row["routine_declaration"].ToString() : string.Format("create {0} {1}({2})\n{3}", isProcedure ? "procedure" : "function", fn.FullNameDelimitedIfNecessary, string.Join(", ", fn.Arguments.ToArray()), row["routine_definition"]);
                // Including the arguments keeps overloads apart, as in "area(r double precision)".
                // A routine without arguments is keyed by its bare name, and an equal key
                // overwrites the earlier entry.
                string key = fn.Name + (fn.Arguments.Count == 0 ? string.Empty : "(" + string.Join(", ", fn.Arguments.ToArray()) + ")");
                if (isProcedure)
                {
                    usrSchemaOf(fn.Schema).StoredProcedures[key] = (clsStoredProcedure)fn;
                }
                else
                {
                    usrSchemaOf(fn.Schema).Functions[key] = fn;
                }
            }
        }

        #endregion

        #region searches

        private static DataTable usrSearchTable()
        {
            DataTable dt = new DataTable("search");
            foreach (string name in new string[] { "type", "schema", "name", "column", "datatype" })
            {
                dt.Columns.Add(name, typeof(string));
            }
            return dt;
        }

        /// <summary>Columns whose names match: a regular expression, or else text found in the name.</summary>
        public DataTable ColumnSearch(string findWhat, bool matchCase, bool useRegex, bool includeTables, bool includeViews)
        {
            // Without useRegex the text is escaped, so "id" matches "customer_id". Matching
            // ignores case unless matchCase is set. An invalid pattern makes the Regex constructor
            // throw.
            Regex regex = new Regex(useRegex ? findWhat : Regex.Escape(findWhat), matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            DataTable dt = usrSearchTable();
            foreach (clsTable tbl in Tables.Values)
            {
                // Views and tables are each dropped unless their flag is set.
                if ((tbl.IsView && !includeViews) || (!tbl.IsView && !includeTables)) { continue; }
                foreach (clsColumn column in tbl.Columns.Values.Where(c => regex.IsMatch(c.Name)))
                {
                    dt.Rows.Add(tbl.IsView ? "view" : "table", tbl.Schema, tbl.Name, column.Name, column.DataType);
                }
            }
            return dt;
        }

        /// <summary>The tables and views that have a column of this name (case ignored).</summary>
        public DataTable ColumnSearchExact(string columnName)
        {
            // Escaping and anchoring make "id" match only columns named exactly id, in any case.
            return ColumnSearch("^" + Regex.Escape(columnName) + "$", false, true, true, true);
        }

        #endregion

        #region database reports

        public DataTable DatabaseSpaceUsedReport()
        {
            // PostgreSQL and SQL Server are measured from their catalogs. Every other kind gets a
            // row count per table, one query per table.
            switch (DatabaseType)
            {
                case DatabaseTypeEnum.PostgreSQL:
                    // Covers ordinary tables, partitioned tables and materialized views. reltuples
                    // is the planner's estimate, not a count. The rows are sorted by total bytes,
                    // largest first.
                    return usrGetDataTable("select n.nspname as schema, c.relname as table, c.reltuples::bigint as rows_estimate, pg_total_relation_size(c.oid) as total_bytes, pg_relation_size(c.oid) as data_bytes, pg_indexes_size(c.oid) as index_bytes " +
                        "from pg_class c join pg_namespace n on n.oid = c.relnamespace where c.relkind in ('r', 'p', 'm') and n.nspname not in " + SYSTEM_SCHEMAS + " and n.nspname not like 'pg_toast%' order by 4 desc");
                case DatabaseTypeEnum.SQLServer:
                    // Pages are 8 KB, so pages times 8 gives KB. Rows are counted only from the
                    // heap or clustered index (index_id below 2), so nonclustered indexes do not
                    // multiply them.
                    return usrGetDataTable("select s.name as [schema], t.name as [table], sum(case when p.index_id < 2 then p.rows else 0 end) as [rows], sum(a.total_pages) * 8 as total_kb, sum(a.used_pages) * 8 as used_kb " +
                        "from sys.tables t join sys.schemas s on s.schema_id = t.schema_id join sys.partitions p on p.object_id = t.object_id join sys.allocation_units a on a.container_id = p.partition_id group by s.name, t.name order by total_kb desc");
                default:
                    DataTable dt = new DataTable("space");
                    dt.Columns.Add("table", typeof(string));
                    dt.Columns.Add("rows", typeof(long));
                    foreach (clsTable tbl in Tables.Values.Where(t => !t.IsView))
                    {
                        // Each table is counted with count(*), which reads the whole table.
                        dt.Rows.Add(tbl.FullName, Convert.ToInt64(usrGetDataTable("select count(*) from " + tbl.FullNameDelimitedIfNecessary).Rows[0][0]));
                    }
                    if (DatabaseType == DatabaseTypeEnum.SQLite)
                    {
                        // File size is pages times page size: 1000 pages of 4096 bytes give
                        // 4,096,000, added as a row labelled "(file bytes)".
                        DataTable pages = usrGetDataTable("select page_count * page_size as bytes from pragma_page_count(), pragma_page_size()");
                        dt.Rows.Add("(file bytes)", Convert.ToInt64(pages.Rows[0][0]));
                    }
                    return dt;
            }
        }

        /// <summary>
        /// Counted from the loaded structure, without querying the database.
        /// </summary>
        public string DatabaseSpaceUsedReportText()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Database: " + Name);
            sb.AppendLine();
            foreach (clsSchema sch in Schemas.Values)
            {
                sb.AppendLine(string.Format("{0}: {1} tables, {2} views, {3} functions, {4} procedures", sch.Name,
                    sch.Tables.Values.Count(t => !t.IsView), sch.Tables.Values.Count(t => t.IsView), sch.Functions.Count, sch.StoredProcedures.Count));
            }
            return sb.ToString();
        }

        public DataTable DatabaseSecurityReport()
        {
            // SQL Server permissions come from its sys catalog views; every other kind comes from
            // information_schema.table_privileges.
            if (DatabaseType == DatabaseTypeEnum.SQLServer)
            {
                return usrGetDataTable("select pr.name as grantee, pr.type_desc as grantee_type, pe.state_desc as state, pe.permission_name as privilege, s.name as [schema], o.name as object " +
                    "from sys.database_permissions pe join sys.database_principals pr on pr.principal_id = pe.grantee_principal_id left join sys.objects o on o.object_id = pe.major_id left join sys.schemas s on s.schema_id = o.schema_id order by 1, 5, 6, 4");
            }
            return usrGetDataTable("select grantee, table_schema as schema, table_name as object, privilege_type as privilege, is_grantable from information_schema.table_privileges where table_schema not in " + SYSTEM_SCHEMAS + " order by 1, 2, 3, 4");
        }

        public DataTable DatabaseSecurityReport_Summary()
        {
            // Both detail queries name their columns grantee and privilege, which the grouping
            // relies on.
            DataTable detail = DatabaseSecurityReport();
            DataTable dt = new DataTable("security");
            dt.Columns.Add("grantee", typeof(string));
            dt.Columns.Add("privilege", typeof(string));
            dt.Columns.Add("objects", typeof(int));
            // Gives one row per grantee and privilege pair, with the number of detail rows for
            // that pair.
            foreach (var g in detail.Rows.Cast<DataRow>().GroupBy(r => new { grantee = r["grantee"].ToString(), privilege = r["privilege"].ToString() }))
            {
                dt.Rows.Add(g.Key.grantee, g.Key.privilege, g.Count());
            }
            return dt;
        }

        public DataTable DatabaseTableReport()
        {
            DataTable dt = new DataTable("tables");
            foreach (string name in new string[] { "schema", "table", "type", "columns", "primary_key", "foreign_keys", "referenced_by", "indexes", "checks" })
            {
                dt.Columns.Add(name, name == "schema" || name == "table" || name == "type" || name == "primary_key" ? typeof(string) : typeof(int));
            }
            foreach (clsTable tbl in Tables.Values)
            {
                // primary_key joins the names of the key columns. referenced_by counts the foreign
                // keys in other tables that point at this table.
                dt.Rows.Add(tbl.Schema, tbl.Name, tbl.Type, tbl.Columns.Count, string.Join(", ", tbl.Columns.Values.Where(c => c.IsPrimaryKey).Select(c => c.Name).ToArray()),
                    tbl.ForeignConstraints.Count, tbl.PrimaryConstraints.Count, tbl.Indexes.Count, tbl.CheckConstraints.Count);
            }
            return dt;
        }

        public DataTable DatabaseIndexReport()
        {
            DataTable dt = new DataTable("indexes");
            foreach (string name in new string[] { "schema", "table", "index", "type", "columns", "included_columns" })
            {
                dt.Columns.Add(name, typeof(string));
            }
            foreach (clsTable tbl in Tables.Values)
            {
                foreach (clsIndex index in tbl.Indexes.Values)
                {
                    dt.Rows.Add(tbl.Schema, tbl.Name, index.Name, index.IndexType.ToString(), index.Columns, index.IncludedColumns);
                }
            }
            return dt;
        }

        public DataTable DatabaseForeignKeyReport()
        {
            DataTable dt = new DataTable("foreign keys");
            foreach (string name in new string[] { "constraint", "table", "references", "columns" })
            {
                dt.Columns.Add(name, typeof(string));
            }
            foreach (clsTable tbl in Tables.Values)
            {
                // Only the constrained side is listed, so each foreign key appears once.
                foreach (clsConstraint fk in tbl.ForeignConstraints.Values)
                {
                    dt.Rows.Add(fk.Name, fk.FullConstrainedTableName, fk.FullReferencedTableName, fk.Columns);
                }
            }
            return dt;
        }

        #endregion

        #region server reports (SQL Server)

        public string ServerConnectionsReportSQL()
        {
            // Returns SQL text for the caller to run. It covers user sessions only, joined to
            // their connection for the client address.
            return "select s.session_id, s.login_name, s.host_name, s.program_name, db_name(s.database_id) as database_name, s.status, s.login_time, s.last_request_end_time, c.client_net_address\n" +
                "from sys.dm_exec_sessions s left join sys.dm_exec_connections c on c.session_id = s.session_id\nwhere s.is_user_process = 1\norder by s.login_name, s.session_id;";
        }

        public DataTable ServerFilesReport()
        {
            // Sizes are in 8 KB pages, so size * 8 / 1024 gives whole megabytes: 1280 pages give
            // 10.
            return usrGetDataTable("select db_name(database_id) as database_name, name as logical_name, type_desc, physical_name, size * 8 / 1024 as size_mb, max_size, growth from sys.master_files order by 1, 2");
        }

        public DataTable ServerSecurityReport()
        {
            // Covers SQL logins, Windows logins and Windows groups (types S, U and G). The left
            // joins give one row per role membership, with a null role for a login with none.
            return usrGetDataTable("select sp.name as login_name, sp.type_desc, sp.is_disabled, r.name as server_role, sp.create_date, sp.default_database_name " +
                "from sys.server_principals sp left join sys.server_role_members m on m.member_principal_id = sp.principal_id left join sys.server_principals r on r.principal_id = m.role_principal_id where sp.type in ('S', 'U', 'G') order by 1, 4");
        }

        public DataTable ServerSecurityReportSummary()
        {
            // Counts the members of each server role, including roles with none.
            return usrGetDataTable("select r.name as server_role, count(m.member_principal_id) as members from sys.server_principals r left join sys.server_role_members m on m.role_principal_id = r.principal_id where r.type = 'R' group by r.name order by 1");
        }

        public DataTable ServerTableReport()
        {
            // sp_MSforeachdb runs the select once per database, putting that database's name in
            // place of ?.
            DataSet ds = clsDb.GetDataSet(ConnectionString, "exec sp_MSforeachdb 'select ''?'' as database_name, s.name as schema_name, t.name as table_name, t.create_date, t.modify_date from [?].sys.tables t join [?].sys.schemas s on s.schema_id = t.schema_id'");
            // The remaining result sets are merged into the first, so the caller gets a single
            // table.
            for (int i = 1; i < ds.Tables.Count; i++)
            {
                ds.Tables[0].Merge(ds.Tables[i]); // one result set a database
            }
            return ds.Tables[0];
        }

        #endregion
    }
}
