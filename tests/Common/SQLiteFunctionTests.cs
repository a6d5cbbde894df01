/*
 * Checks the program's custom SQL functions directly in SQLite, outside the main window. The
 * static constructor registers them once for the class. Each case runs one select on a fresh
 * in-memory connection and compares the single value returned. Expected values are compared as
 * text through Convert.ToString, so integer and string results are checked the same way. A second
 * set of cases checks that a null argument, an unmatched pattern or an unparsable date yields
 * DBNull.
 */
using System;
using System.Data.SQLite;
using DaldaTra;
using Xunit;

namespace dbView.Tests
{
    public class SQLiteFunctionTests
    {
        /// <summary>
        /// Runs once before this class's first test, so every connection opened afterwards can call
        /// the functions.
        /// </summary>
        static SQLiteFunctionTests()
        {
            // as Program.Main registers them
            SQLiteFunction.RegisterFunction(typeof(MySQLiteReplicate));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRegExpLike));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRegExpInStr));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRegExpSubStr));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteRPad));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteLPad));
            SQLiteFunction.RegisterFunction(typeof(MySQLitePatternA9));
            SQLiteFunction.RegisterFunction(typeof(MySQLitePatternX));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteCDate));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteCDateFmt));
            SQLiteFunction.RegisterFunction(typeof(MySQLiteMD5));
            SQLiteFunction.RegisterFunction(typeof(CobolSNumToInt));
        }

        /// <summary>
        /// Each call opens its own :memory: database, so nothing carries from one case to the next.
        /// The command and connection are disposed after ExecuteScalar has returned its value.
        /// </summary>
        private static object Scalar(string sql)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:"))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// The cases cover edge behaviour. lpad cuts 'abcdef' down to its first 3 characters.
        /// regexp_instr gives a 1-based position, with '1' at place 4 of 'abc123', and gives 0 when
        /// there is no match. cobolsnumtoint reads the last character as both the final digit and
        /// the sign: '12C' gives 123, '12L' gives -123 and '10}' gives -100.
        /// </summary>
        [Theory]
        [InlineData("select replicate('ab', 3)", "ababab")]
        [InlineData("select regexp_like('Order 42', '\\d+')", "1")]
        [InlineData("select regexp_like('Order', '^\\d+$')", "0")]
        [InlineData("select regexp_instr('abc123', '[0-9]')", "4")]
        [InlineData("select regexp_instr('abc', '[0-9]')", "0")]
        [InlineData("select regexp_substr('abc123def', '[0-9]+')", "123")]
        [InlineData("select rpad('ab', 5, '.')", "ab...")]
        [InlineData("select lpad('7', 3, '0')", "007")]
        [InlineData("select lpad('abcdef', 3, '0')", "abc")]
        [InlineData("select patterna9('AB-12c')", "AA-99A")]
        [InlineData("select patternx('AB-12c')", "XX-XXX")]
        [InlineData("select cdate('2024-03-05 7:08')", "2024-03-05 07:08:00")]
        [InlineData("select cdatefmt('05/03/2024', 'dd/MM/yyyy')", "2024-03-05 00:00:00")]
        [InlineData("select md5('abc')", "900150983cd24fb0d6963f7d28e17f72")]
        [InlineData("select cobolsnumtoint('12C')", "123")]
        [InlineData("select cobolsnumtoint('12L')", "-123")]
        [InlineData("select cobolsnumtoint('10}')", "-100")]
        public void FunctionsAnswerAsDocumented(string sql, string expected)
        {
            Assert.Equal(expected, Convert.ToString(Scalar(sql)));
        }

        /// <summary>
        /// A null input, a pattern with no match, or a date string that does not fit the given
        /// format must give SQL NULL, which ExecuteScalar returns as DBNull.Value rather than null.
        /// </summary>
        [Theory]
        [InlineData("select replicate(null, 3)")]
        [InlineData("select regexp_substr('abc', '[0-9]')")]
        [InlineData("select cdate('not a date')")]
        [InlineData("select cdatefmt('2024-03-05', 'dd/MM/yyyy')")]
        public void NullAndUnmatchedGiveNull(string sql)
        {
            Assert.Equal(DBNull.Value, Scalar(sql));
        }
    }
}
