/*
 * Registers regexp_substr as a one-row SQLite function: the first .NET regular-expression match in
 * its text, NULL on NULL input or no match.
 */
using System;
using System.Data.SQLite;
using System.Text.RegularExpressions;
namespace DaldaTra
{
    /// <summary>regexp_substr(string, pattern): the text of the first match, NULL if none.</summary>
    [SQLiteFunction(Name = "regexp_substr", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class MySQLiteRegExpSubStr : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (Array.Exists(args, a => a == null || a is DBNull)) { return DBNull.Value; }
            Match m = Regex.Match(Convert.ToString(args[0]), Convert.ToString(args[1]));
            // An empty match still succeeds, so a pattern such as x* returns empty text rather
            // than NULL.
            return m.Success ? m.Value : DBNull.Value;
        }
    }
}
