/*
 * Turns the program's prefixed connection strings into a database kind and an ADO.NET connection,
 * and runs SQL into a DataSet. The kind comes from the word before the colon, and ODBC strings are
 * refined by their Driver. The rest of the string goes to a SQLite, SQL Server, OLE DB or ODBC
 * provider picked from that kind. Helpers hide passwords, delimit identifiers per database, and
 * give the row-limit clause and a pattern that spots one.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Text.RegularExpressions;
using DaldaTra.Common;

namespace DaldaTra.Database
{
    /// <summary>
    /// Connections by connection string. The program's connection strings name their kind before a
    /// colon: SQLITE:Data Source="file", SQLSERVER:Data Source=…;Initial Catalog=…, ODBC:Driver=…,
    /// POSTGRESQL:Driver=… (over ODBC), SNOWFLAKE:…, REDSHIFT:…, NETEZZA:… (over ODBC), ADO:Provider=… (OLE DB).
    /// </summary>
    public static class clsDb
    {
        /// <summary>
        /// Matches letters followed by a colon at the start, with leading blanks allowed, but not a
        /// colon followed by \ or /. So "SQLITE:Data Source=a.db" yields SQLITE, while
        /// "C:\data\a.db" yields no prefix.
        /// </summary>
        private static Regex _typePrefix = new Regex(@"^\s*([A-Za-z]+):(?![\\/])");

        private static string usrPrefix(string connectionString)
        {
            Match m = _typePrefix.Match(connectionString);
            // The prefix is upper-cased so "sqlite:" and "SQLite:" match alike; it is empty when
            // there is no prefix, which DatabaseType maps to Unknown.
            return m.Success ? m.Groups[1].Value.ToUpper() : string.Empty;
        }

        /// <summary>The connection string without the kind before its colon.</summary>
        public static string ProviderConnectionString(string connectionString)
        {
            Match m = _typePrefix.Match(connectionString);
            // The match length covers the leading blanks, the word and the colon: " ODBC:
            // Driver=x" gives "Driver=x".
            return m.Success ? connectionString.Substring(m.Length).Trim() : connectionString.Trim();
        }

        public static DatabaseTypeEnum DatabaseType(string connectionString)
        {
            switch (usrPrefix(connectionString))
            {
                case "SQLITE": return DatabaseTypeEnum.SQLite;
                case "SQLSERVER": return DatabaseTypeEnum.SQLServer;
                case "AZURESYNAPSE": return DatabaseTypeEnum.AzureSynapseDataWarehouse;
                case "POSTGRESQL": return DatabaseTypeEnum.PostgreSQL;
                case "SNOWFLAKE": return DatabaseTypeEnum.Snowflake;
                case "SNOWFLAKEODBC": return DatabaseTypeEnum.SnowflakeUsingOdbc;
                case "REDSHIFT": return DatabaseTypeEnum.Redshift;
                case "NETEZZA": return DatabaseTypeEnum.Netezza;
                case "BIGQUERY": return DatabaseTypeEnum.BigQuery;
                case "EXCEL": return DatabaseTypeEnum.Excel;
                case "FIXEDWIDTHTEXT": return DatabaseTypeEnum.FixedWidthText;
                case "POLYHEDRA": return DatabaseTypeEnum.Polyhedra;
                // ADO and OLEDB are two prefixes for the same OLE DB kind.
                case "ADO":
                case "OLEDB": return DatabaseTypeEnum.ADO;
                case "ODBC":
                    // Plain ODBC strings are classed by driver name, checked in this order, so a
                    // driver naming both postgres and redshift counts as PostgreSQL. For example,
                    // Driver={PostgreSQL Unicode} gives PostgreSQL, and a driver that matches none
                    // of these stays ODBC.
                    string driver = GetNvpValue(connectionString, "Driver").ToLower();
                    if (driver.Contains("postgres")) { return DatabaseTypeEnum.PostgreSQL; }
                    if (driver.Contains("snowflake")) { return DatabaseTypeEnum.SnowflakeUsingOdbc; }
                    if (driver.Contains("redshift")) { return DatabaseTypeEnum.Redshift; }
                    if (driver.Contains("netezza")) { return DatabaseTypeEnum.Netezza; }
                    return DatabaseTypeEnum.ODBC;
                default: return DatabaseTypeEnum.Unknown;
            }
        }

        public static IDbConnection GetDbConnection(string connectionString)
        {
            string providerConnectionString = ProviderConnectionString(connectionString);

            // Only SQLite, SQL Server or Synapse, and OLE DB have their own providers. Every other
            // known kind is opened through ODBC with the prefix stripped.
            switch (DatabaseType(connectionString))
            {
                case DatabaseTypeEnum.SQLite:
                    return new SQLiteConnection(providerConnectionString);
                case DatabaseTypeEnum.SQLServer:
                case DatabaseTypeEnum.AzureSynapseDataWarehouse:
                    return new SqlConnection(providerConnectionString);
                case DatabaseTypeEnum.ADO:
                    return new OleDbConnection(providerConnectionString);
                case DatabaseTypeEnum.Unknown:
                    throw new Exception("Unknown kind of connection string: " + ObscureConnectionString(connectionString));
                default:
                    return new OdbcConnection(providerConnectionString);
            }
        }

        public static DataSet GetDataSet(string connectionString, string sql)
        {
            DataSet ds = new DataSet();

            using (IDbConnection conn = GetDbConnection(connectionString))
            {
                conn.Open();
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        // The do/while reads the first result set before NextResult moves on. Each
                        // set becomes one table, even a set with no rows, or with no columns for a
                        // statement that returns none.
                        do
                        {
                            // Tables are named Table, Table1, Table2 for the first, second and
                            // third result sets.
                            DataTable dt = new DataTable("Table" + (ds.Tables.Count == 0 ? string.Empty : ds.Tables.Count.ToString()));
                            ds.Tables.Add(dt);
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                string name = reader.GetName(i);
                                // A repeated column name gets underscores until it is unique, so
                                // two "id" columns become id and id_.
                                while (dt.Columns.Contains(name)) { name += "_"; }
                                dt.Columns.Add(name, reader.GetFieldType(i) ?? typeof(object));
                            }
                            // One buffer serves each result set; it is sized to that set's column
                            // count and refilled for every row.
                            object[] values = new object[reader.FieldCount];
                            while (reader.Read())
                            {
                                reader.GetValues(values);
                                dt.Rows.Add(values);
                            }
                        }
                        while (reader.NextResult());
                    }
                }
            }

            return ds;
        }

        public static string BuildConnectionStringSQLite(string file, bool isReadOnly)
        {
            // For example, file c:\a.db read-only gives SQLITE:Data Source="c:\a.db";Read
            // Only=True.
            return string.Format("SQLITE:Data Source=\"{0}\"{1}", file, isReadOnly ? ";Read Only=True" : string.Empty);
        }

        /// <summary>The connection string with its passwords hidden.</summary>
        public static string ObscureConnectionString(string connectionString)
        {
            // Replaces the value of each pwd= or password= key, whether at the start, after the
            // prefix's colon or after a semicolon, up to the next semicolon. So
            // "ODBC:UID=u;PWD=abc" becomes "ODBC:UID=u;PWD=****".
            return Regex.Replace(connectionString, @"((?:^|;|:)\s*(?:pwd|password)\s*=)[^;]*", "$1****", RegexOptions.IgnoreCase);
        }

        public static string GetNvpValue(string connectionString, string key)
        {
            return clsAppUtility.GetKvpValue(ProviderConnectionString(connectionString), key);
        }

        /// <summary>The identifier as it is if it needs no delimiters, else delimited as the database takes it.</summary>
        public static string DelimitStringSQL(string identifier, DatabaseTypeEnum databaseType)
        {
            // An identifier of letters, digits and underscores that does not start with a digit
            // needs no delimiters and comes back unchanged.
            if (Regex.IsMatch(identifier, @"^[A-Za-z_][A-Za-z0-9_]*$")) { return identifier; }

            switch (databaseType)
            {
                case DatabaseTypeEnum.SQLServer:
                case DatabaseTypeEnum.AzureSynapseDataWarehouse:
                case DatabaseTypeEnum.SQLite:
                case DatabaseTypeEnum.ADO:
                case DatabaseTypeEnum.Excel:
                    // Brackets, with ] doubled: "order items" becomes [order items], and
                    // Order]Items becomes [Order]]Items].
                    return "[" + identifier.Replace("]", "]]") + "]";
                case DatabaseTypeEnum.BigQuery:
                    // BigQuery takes backticks, with an inner backtick escaped by a backslash.
                    return "`" + identifier.Replace("`", "\\`") + "`";
                default:
                    // All other kinds take double quotes, with an inner double quote doubled.
                    return "\"" + identifier.Replace("\"", "\"\"") + "\"";
            }
        }

        public static RowLimitTypeEnum RowLimitType(string connectionString)
        {
            // SQL Server, Synapse and OLE DB put top N after select. SQLite, PostgreSQL,
            // Snowflake, Redshift, Netezza and BigQuery put limit N at the end. ODBC, Excel,
            // fixed-width text, Polyhedra and Unknown have no row-limit clause.
            switch (DatabaseType(connectionString))
            {
                case DatabaseTypeEnum.SQLServer:
                case DatabaseTypeEnum.AzureSynapseDataWarehouse:
                case DatabaseTypeEnum.ADO:
                    return RowLimitTypeEnum.SelectClause;
                case DatabaseTypeEnum.SQLite:
                case DatabaseTypeEnum.PostgreSQL:
                case DatabaseTypeEnum.Snowflake:
                case DatabaseTypeEnum.SnowflakeUsingOdbc:
                case DatabaseTypeEnum.Redshift:
                case DatabaseTypeEnum.Netezza:
                case DatabaseTypeEnum.BigQuery:
                    return RowLimitTypeEnum.Suffix;
                default:
                    return RowLimitTypeEnum.Unsupported;
            }
        }

        /// <summary>The row-limit clause with {0} for the number of rows.</summary>
        public static string RowLimitClause(string connectionString)
        {
            // Only SelectClause gets top; every other type, Unsupported included, gets limit.
            // Formatting with 100 gives "top 100" or "limit 100".
            return RowLimitType(connectionString) == RowLimitTypeEnum.SelectClause ? "top {0}" : "limit {0}";
        }

        /// <summary>A pattern that finds a row-limit clause the query already has.</summary>
        public static string RowLimitClausePattern(string connectionString)
        {
            // The top pattern matches only a query that starts with select, or select distinct,
            // followed by top. The limit pattern matches limit and a number anywhere after a
            // blank, as in "select * from t limit 10".
            return RowLimitType(connectionString) == RowLimitTypeEnum.SelectClause ? @"^\s*select\s+(distinct\s+)?top\s" : @"\slimit\s+\d+";
        }
    }
}
