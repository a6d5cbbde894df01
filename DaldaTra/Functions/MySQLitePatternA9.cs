using System;
using System.Data.SQLite;
using System.Text.RegularExpressions;
namespace DaldaTra
{
    /// <summary>patterna9(string): the value's shape, every letter as A and every digit as 9.</summary>
    [SQLiteFunction(Name = "patterna9", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class MySQLitePatternA9 : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (Array.Exists(args, a => a == null || a is DBNull)) { return DBNull.Value; }
            return Regex.Replace(Regex.Replace(Convert.ToString(args[0]), "[A-Za-z]", "A"), "[0-9]", "9");
        }
    }
}
