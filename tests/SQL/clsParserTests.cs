/*
 * Checks that clsParser.ParseIntoSqlStatements splits a script into statements, gives each
 * statement a type and derives one type for the whole set from them.
 */
using DaldaTra.SQL;
using DaldaTra.SQLEditor;
using Xunit;

namespace dbView.Tests
{
    public class clsParserTests
    {
        [Fact]
        public void TwoStatementScriptSplitsIntoTwoStatementsOfTheirTypes()
        {
            // Neither the semicolon inside the quoted literal nor the one inside the line comment
            // may start a new statement, or the count would exceed two.
            clsSQLStatementSet set = clsParser.ParseIntoSqlStatements("update t set a = 'x;y'; -- a comment; here\nselect * from t;");

            Assert.Equal(2, set.SQLStatements.Count);
            Assert.Equal(SqlStatementTypeEnum.Action, set.SQLStatements[0].Type);
            // The statement text keeps its own semicolon and leaves out the comment that follows
            // it.
            Assert.Equal("update t set a = 'x;y';", set.SQLStatements[0].SQL);
            Assert.Equal(SqlStatementTypeEnum.Query, set.SQLStatements[1].Type);
            // A single action statement makes the set Action even though the last statement is a
            // query.
            Assert.Equal(SQLStatementSetTypeEnum.Action, set.Type);
        }

        /// <summary>
        /// The trigger case expects the semicolon inside begin…end not to end the statement, and
        /// the export case expects a second statement after an export to make the set Invalid.
        /// </summary>
        [Theory]
        [InlineData("attach 'x.db' as x; select * from x.t;", SQLStatementSetTypeEnum.Query)]
        [InlineData("select 1; select 2;", SQLStatementSetTypeEnum.SeperateByStatement)]
        [InlineData("create trigger tr after insert on t begin update t set a = 1; end; insert into t values (1);", SQLStatementSetTypeEnum.Action)]
        [InlineData("-- nothing to run", SQLStatementSetTypeEnum.ScriptOnly)]
        [InlineData("load src_type = 'text_delimited' src_file = 'a.txt' tgt_table = 't';", SQLStatementSetTypeEnum.DataImport)]
        [InlineData("export tgt_type = 'text_delimited' tgt_file = 'a.txt' select 1; select 2;", SQLStatementSetTypeEnum.Invalid)]
        public void SetTypeFollowsItsStatements(string sql, SQLStatementSetTypeEnum type)
        {
            clsSQLStatementSet set = clsParser.ParseIntoSqlStatements(sql);
            Assert.Equal(type, set.Type);
            // An Invalid set must also explain itself in ValidationFailureMsg.
            if (type == SQLStatementSetTypeEnum.Invalid) { Assert.NotEmpty(set.ValidationFailureMsg); }
        }

    }
}
