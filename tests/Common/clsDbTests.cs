/*
 * Checks how the type prefix of a connection string selects the row-limit style and its clause.
 * Also supplies the Postgres connection string that other tests use.
 */
using System;
using DaldaTra.Database;
using Xunit;

namespace dbView.Tests
{
    public class clsDbTests
    {
        public static string PostgresConnectionString
        {
            // When the DBVIEW_PG environment variable is set, its value replaces the built-in ODBC
            // connection string.
            get { return Environment.GetEnvironmentVariable("DBVIEW_PG") ?? "ODBC:Driver={PostgreSQL Unicode};Server=127.0.0.1;Port=54329;Database=postgres;Uid=postgres;Pwd=;"; }
        }

        [Theory]
        [InlineData("SQLITE:Data Source=\"a.db\"", RowLimitTypeEnum.Suffix, "limit {0}")]
        [InlineData("SQLSERVER:Data Source=s;Initial Catalog=d", RowLimitTypeEnum.SelectClause, "top {0}")]
        [InlineData("ODBC:Driver={Some Other};Server=h", RowLimitTypeEnum.Unsupported, null)]
        public void RowLimitClauseByDatabaseType(string cs, RowLimitTypeEnum type, string clause)
        {
            Assert.Equal(type, clsDb.RowLimitType(cs));
            // The unsupported case has no clause to compare, so it is checked only for its type.
            if (clause != null) { Assert.Equal(clause, clsDb.RowLimitClause(cs)); }
        }
    }
}
