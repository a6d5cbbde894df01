/*
 * Registers regexp_instr() for SQLite: a NULL argument gives NULL; otherwise the .NET match index
 * is shifted to 1-based, so a match at the start returns 1 and no match returns 0.
 */
using System;
using System.Data.SQLite;
using System.Text.RegularExpressions;
namespace DaldaTra
{
    /// <summary>regexp_instr(string, pattern): the 1-based position of the first match, 0 if none.</summary>
    [SQLiteFunction(Name = "regexp_instr", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class MySQLiteRegExpInStr : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (Array.Exists(args, a => a == null || a is DBNull)) { return DBNull.Value; }
            Match m = Regex.Match(Convert.ToString(args[0]), Convert.ToString(args[1]));
            return m.Success ? m.Index + 1 : 0;
        }
    }
}
