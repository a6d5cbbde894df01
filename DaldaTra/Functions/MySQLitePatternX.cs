using System;
using System.Data.SQLite;
using System.Text.RegularExpressions;
namespace DaldaTra
{
    /// <summary>patternx(string): the value's coarser shape, every letter or digit as X.</summary>
    [SQLiteFunction(Name = "patternx", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class MySQLitePatternX : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (Array.Exists(args, a => a == null || a is DBNull)) { return DBNull.Value; }
            return Regex.Replace(Convert.ToString(args[0]), "[A-Za-z0-9]", "X");
        }
    }
}
