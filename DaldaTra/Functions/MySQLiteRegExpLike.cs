/*
 * Registers regexp_like() for SQLite: a NULL argument gives NULL, otherwise 1 or 0. The pattern
 * runs without options, so matching is case-sensitive and unanchored.
 */
using System;
using System.Data.SQLite;
using System.Text.RegularExpressions;
namespace DaldaTra
{
    /// <summary>regexp_like(string, pattern): 1 if the .NET regular expression matches, else 0.</summary>
    [SQLiteFunction(Name = "regexp_like", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class MySQLiteRegExpLike : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (Array.Exists(args, a => a == null || a is DBNull)) { return DBNull.Value; }
            return Regex.IsMatch(Convert.ToString(args[0]), Convert.ToString(args[1])) ? 1 : 0;
        }
    }
}
