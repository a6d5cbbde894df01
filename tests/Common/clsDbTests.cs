using System;
using System.Data;
using System.IO;
using DaldaTra.Database;
using Xunit;

namespace dbView.Tests
{
    public class clsDbTests
    {
        public static string PostgresConnectionString
        {
            get { return Environment.GetEnvironmentVariable("DBVIEW_PG") ?? "ODBC:Driver={PostgreSQL Unicode};Server=127.0.0.1;Port=54329;Database=postgres;Uid=postgres;Pwd=;"; }
        }

        [Fact]
        public void OpensSqliteFileAndReportsItsType()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
            string cs = clsDb.BuildConnectionStringSQLite(file, false);

            Assert.Equal(DatabaseTypeEnum.SQLite, clsDb.DatabaseType(cs));
            using (IDbConnection conn = clsDb.GetDbConnection(cs))
            {
                conn.Open();
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "create table t (a int); insert into t values (1), (2);";
                    cmd.ExecuteNonQuery();
                }
            }
            DataSet ds = clsDb.GetDataSet(cs, "select count(*) as n from t; select 'x' as y");
            Assert.Equal(2L, ds.Tables[0].Rows[0]["n"]);
            Assert.Equal("x", ds.Tables[1].Rows[0]["y"]);
        }

        [Fact]
        public void OpensPostgresOverOdbcAndReportsItsType()
        {
            Assert.Equal(DatabaseTypeEnum.PostgreSQL, clsDb.DatabaseType(PostgresConnectionString));
            DataSet ds = clsDb.GetDataSet(PostgresConnectionString, "select version() as v");
            Assert.StartsWith("PostgreSQL", ds.Tables[0].Rows[0]["v"].ToString());
        }

        [Theory]
        [InlineData("SQLITE:Data Source=\"a.db\"", RowLimitTypeEnum.Suffix, "limit {0}")]
        [InlineData("SQLSERVER:Data Source=s;Initial Catalog=d", RowLimitTypeEnum.SelectClause, "top {0}")]
        [InlineData("ODBC:Driver={PostgreSQL Unicode};Server=h", RowLimitTypeEnum.Suffix, "limit {0}")]
        [InlineData("ODBC:Driver={Some Other};Server=h", RowLimitTypeEnum.Unsupported, null)]
        public void RowLimitClauseByDatabaseType(string cs, RowLimitTypeEnum type, string clause)
        {
            Assert.Equal(type, clsDb.RowLimitType(cs));
            if (clause != null) { Assert.Equal(clause, clsDb.RowLimitClause(cs)); }
        }

        [Fact]
        public void ObscuresPasswordsAndReadsValues()
        {
            string cs = "ODBC:Driver={PostgreSQL Unicode};Server=h;Uid=u;Pwd=secret;";
            Assert.DoesNotContain("secret", clsDb.ObscureConnectionString(cs));
            Assert.Equal("h", clsDb.GetNvpValue(cs, "server"));
        }
    }
}
