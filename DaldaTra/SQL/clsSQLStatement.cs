/*
 * Holds one script statement: its text and type, its tokens, a record count, an elapsed time and
 * error text. clsSQLStatementSet.Validate reads its Type, SQL and SQLObject to classify the set.
 */
using System;
using System.Collections.Generic;

namespace DaldaTra.SQL
{
    public class clsSQLStatement
    {
        public string Name { get; set; } = string.Empty;
        public string SQL { get; set; } = string.Empty;
        public int Records { get; set; }
        public TimeSpan Time { get; set; }
        public string Exception { get; set; } = string.Empty;
        public SqlStatementTypeEnum Type { get; set; }
        public List<clsSQLStatementToken> Tokens { get; } = new List<clsSQLStatementToken>();

        /// <summary>The parsed export or import statement; null for other statements.</summary>
        public clsSQLObject SQLObject { get; set; }
    }
}
