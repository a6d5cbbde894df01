/*
 * Breaks script text into statements with one tokenizing regex, dropping comments and counting
 * case and non-transaction begin against end, so a semicolon inside a block does not split it.
 * usrSplit lazily yields each statement as its start offset, its end offset just past the
 * semicolon, and its tokens. ParseIntoSqlStatements turns those spans into export, load, query or
 * action statements collected in a set, and StatementAt returns the span around a caret offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DaldaTra.SQL;

namespace DaldaTra.SQLEditor
{
    /// <summary>Splits a script into its statements at the semicolons outside strings, quoted names, comments and begin … end blocks.</summary>
    public static class clsParser
    {
        private static Regex _token = new Regex(
            @"(?<comment>--[^\n]*|/\*.*?(\*/|$))|(?<string>'(?:[^']|'')*'?|\$(?<tag>[A-Za-z_]*)\$.*?\$\k<tag>\$)|(?<quoted>""(?:[^""]|"""")*""?|\[[^\]]*\]?|`[^`]*`?)|(?<word>[A-Za-z_@#$][\w@#$.]*)|(?<number>\d+(\.\d+)?)|(?<symbol>\S)",
            RegexOptions.Singleline);

        /// <summary>
        /// Matched without regard to case; a word not listed here becomes an identifier.
        /// </summary>
        private static HashSet<string> _keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "from", "where", "group", "by", "order", "having", "insert", "into", "values", "update", "set", "delete", "create", "alter", "drop",
            "table", "view", "index", "unique", "trigger", "procedure", "function", "schema", "database", "sequence", "as", "on", "join", "inner", "left",
            "right", "outer", "full", "cross", "union", "all", "distinct", "and", "or", "not", "null", "is", "in", "exists", "between", "like", "case",
            "when", "then", "else", "end", "begin", "with", "truncate", "merge", "replace", "if", "primary", "key", "foreign", "references", "constraint",
            "default", "check", "limit", "top", "exec", "execute", "call", "pragma", "attach", "detach", "vacuum", "export", "load", "grant", "revoke",
            "temporary", "temp", "materialized", "transaction", "commit", "rollback", "explain", "show", "describe", "use"
        };

        /// <summary>
        /// First words of statements classed as queries.
        /// </summary>
        private static HashSet<string> _queryStarts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "with", "pragma", "values", "explain", "show", "describe", "desc", "list", "data_exec", "data_execute"
        };

        public static clsSQLStatementSet ParseIntoSqlStatements(string sql)
        {
            clsSQLStatementSet set = new clsSQLStatementSet();
            set.SQL = sql;

            foreach (Tuple<int, int, List<clsSQLStatementToken>> statement in usrSplit(sql))
            {
                usrAddStatement(set, sql.Substring(statement.Item1, statement.Item2 - statement.Item1), statement.Item3);
            }

            set.Validate();
            return set;
        }

        /// <summary>The statement at the offset (with its semicolon), or an empty string between statements.</summary>
        public static string StatementAt(string sql, int offset)
        {
            foreach (Tuple<int, int, List<clsSQLStatementToken>> statement in usrSplit(sql))
            {
                // The end is inclusive, so in "select 1; select 2" offset 9, just past the first
                // semicolon, still returns "select 1;". An offset inside a leading comment returns
                // empty.
                if (offset >= statement.Item1 && offset <= statement.Item2)
                {
                    return sql.Substring(statement.Item1, statement.Item2 - statement.Item1).Trim();
                }
            }
            return string.Empty;
        }

        /// <summary>Each statement's start, end and tokens; comments before a statement are left out.</summary>
        private static IEnumerable<Tuple<int, int, List<clsSQLStatementToken>>> usrSplit(string sql)
        {
            List<clsSQLStatementToken> tokens = new List<clsSQLStatementToken>();
            // -1 means no token of the current statement has been seen yet.
            int start = -1;
            int blockDepth = 0;

            foreach (Match m in _token.Matches(sql))
            {
                // Skipped comments never start a span, so a statement's text begins at its first
                // real token, and a trailing comment alone yields nothing.
                if (m.Groups["comment"].Success) { continue; }
                if (start < 0) { start = m.Index; }

                string text = m.Value;
                clsSQLStatementToken token = new clsSQLStatementToken { Text = text, IsStatementStart = tokens.Count == 0 };
                token.IsKeyword = m.Groups["word"].Success && _keywords.Contains(text);
                // Quoted names always count as identifiers; strings, numbers and symbols are
                // neither keywords nor identifiers.
                token.IsIdentifier = m.Groups["quoted"].Success || (m.Groups["word"].Success && !token.IsKeyword);
                tokens.Add(token);

                string word = text.ToLower();
                // In "create trigger t ... begin update x; end;" the begin raises the depth to 1,
                // so the inner semicolon does not split; end lowers it to 0 and the last semicolon
                // closes the statement.
                if (m.Groups["word"].Success && (word == "case" || (word == "begin" && !usrIsTransactionBegin(sql, m))))
                {
                    blockDepth++;
                }
                else if (m.Groups["word"].Success && word == "end" && blockDepth > 0)
                {
                    // The guard keeps a stray end from driving the depth below zero.
                    blockDepth--;
                }
                else if (text == ";" && blockDepth == 0)
                {
                    // The end offset includes the semicolon, and the semicolon token stays in the
                    // list.
                    yield return Tuple.Create(start, m.Index + 1, tokens);
                    tokens = new List<clsSQLStatementToken>();
                    start = -1;
                }
            }
            // A last statement without a semicolon runs to the end of the text, including trailing
            // blanks.
            if (start >= 0)
            {
                yield return Tuple.Create(start, sql.Length, tokens);
            }
        }

        /// <summary>"begin;" or "begin transaction" opens a transaction, not a block.</summary>
        private static bool usrIsTransactionBegin(string sql, Match begin)
        {
            // Only the text right after begin is tested: a semicolon, the end of the text or a
            // transaction word there means the depth is not raised.
            return Regex.IsMatch(sql.Substring(begin.Index + begin.Length), @"^\s*(;|$|tran\b|transaction\b|work\b|deferred\b|immediate\b|exclusive\b)", RegexOptions.IgnoreCase);
        }

        private static void usrAddStatement(clsSQLStatementSet set, string text, List<clsSQLStatementToken> tokens)
        {
            text = text.Trim();
            // Skips the lone ";" that a doubled semicolon leaves.
            if (tokens.Count == 0 || text == ";") { return; }

            clsSQLStatement statement = new clsSQLStatement();
            statement.SQL = text;
            statement.Tokens.AddRange(tokens);

            string first = tokens[0].Text.ToLower();
            if (first == "export" || first == "load")
            {
                statement.Type = first == "export" ? SqlStatementTypeEnum.Export : SqlStatementTypeEnum.Load;
                statement.SQLObject = new clsSQLObject(text, statement.Type);
            }
            else if (_queryStarts.Contains(first) && !(first == "with" && tokens.Any(t => Regex.IsMatch(t.Text, "^(insert|update|delete|merge)$", RegexOptions.IgnoreCase))))
            {
                statement.Type = SqlStatementTypeEnum.Query;
            }
            else
            {
                // Everything else is an action, including statements that start with a symbol.
                statement.Type = SqlStatementTypeEnum.Action;
            }

            set.SQLStatements.Add(statement);
        }
    }
}
