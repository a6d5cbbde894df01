/*
 * Groups a script's statements and decides how the set runs. Setting SQL to the "{{DATATABLE}}"
 * marker makes the set AsIs immediately. Validate must be called after SQLStatements is filled,
 * because it derives Type from the statements' types and sets ValidationFailureMsg when they
 * cannot run together.
 */
using System.Collections.Generic;
using System.Linq;

namespace DaldaTra.SQL
{
    /// <summary>The statements of a script, run together in one result tab (or one tab each: SeperateByStatement).</summary>
    public class clsSQLStatementSet
    {
        public string Name { get; set; } = string.Empty;
        private string _sql = string.Empty;

        /// <summary>The script; "{{DATATABLE}}" marks a set whose result is a ready data table (AsIs).</summary>
        public string SQL
        {
            get { return _sql; }
            set
            {
                _sql = value;
                // Only the marker changes Type here; any other value leaves Type as it was until
                // Validate runs.
                if (value == "{{DATATABLE}}") { Type = SQLStatementSetTypeEnum.AsIs; }
            }
        }

        public SQLStatementSetTypeEnum Type { get; set; } = SQLStatementSetTypeEnum.Invalid;
        public string ValidationFailureMsg { get; set; } = string.Empty;
        public List<clsSQLStatement> SQLStatements { get; } = new List<clsSQLStatement>();

        /// <summary>Gives the set its type from its statements.</summary>
        public void Validate()
        {
            ValidationFailureMsg = string.Empty;

            if (SQL == "{{DATATABLE}}")
            {
                Type = SQLStatementSetTypeEnum.AsIs;
                return;
            }
            // An empty list means there is nothing to run, even if the script text is not empty.
            if (SQLStatements.Count == 0)
            {
                Type = SQLStatementSetTypeEnum.ScriptOnly;
                return;
            }

            int exports = SQLStatements.Count(s => s.Type == SqlStatementTypeEnum.Export);
            int loads = SQLStatements.Count(s => s.Type == SqlStatementTypeEnum.Load);
            int queries = SQLStatements.Count(s => s.Type == SqlStatementTypeEnum.Query);
            // True when the last statement is a query and every one before it starts with attach,
            // e.g. "attach 'b.db' as b; select …". A lone query also qualifies, because All is
            // true on an empty sequence.
            bool isAttachThenQuery = SQLStatements.Last().Type == SqlStatementTypeEnum.Query
                && SQLStatements.Take(SQLStatements.Count - 1).All(s => s.SQL.ToLower().StartsWith("attach"));

            // The checks run in order and the first that fits decides; for example, two exports
            // and one query give Invalid here, not DataExport.
            if (exports + loads > 0 && exports + loads < SQLStatements.Count)
            {
                Type = SQLStatementSetTypeEnum.Invalid;
                ValidationFailureMsg = "export and load statements can't be mixed with other statements";
            }
            else if (exports > 0 && loads > 0)
            {
                Type = SQLStatementSetTypeEnum.Invalid;
                ValidationFailureMsg = "export and load statements can't be mixed";
            }
            else if (exports > 0)
            {
                Type = SQLStatementSetTypeEnum.DataExport;
            }
            else if (loads > 0)
            {
                Type = SQLStatementSetTypeEnum.DataImport;
            }
            else if (isAttachThenQuery)
            {
                Type = SQLStatementSetTypeEnum.Query;
            }
            else if (queries == SQLStatements.Count)
            {
                // This branch is reached only with two or more queries, since a single query
                // matched the branch above; each query gets its own result tab.
                Type = SQLStatementSetTypeEnum.SeperateByStatement;
            }
            else
            {
                Type = SQLStatementSetTypeEnum.Action;
            }

            // A parse error in any export or load overrides the type chosen above, and the message
            // reports only the first failing statement's error.
            clsSQLStatement failed = SQLStatements.FirstOrDefault(s => s.SQLObject != null && s.SQLObject.IsParsingError);
            if (failed != null)
            {
                Type = SQLStatementSetTypeEnum.Invalid;
                ValidationFailureMsg = "SQL Parsing Error: " + failed.SQLObject.ParsingErrorMsg;
            }
        }
    }
}
