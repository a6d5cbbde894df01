using System;
using System.Data.SQLite;
using System.Globalization;
namespace DaldaTra
{
    /// <summary>cdate(string): the date in the string as SQLite date-time text (yyyy-MM-dd HH:mm:ss), NULL if it is none.</summary>
    [SQLiteFunction(Name = "cdate", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class MySQLiteCDate : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (Array.Exists(args, a => a == null || a is DBNull)) { return DBNull.Value; }
            DateTime value;
            // Invariant culture reads alike on every machine; the output sorts as SQLite date
            // text, and a date without a time gets 00:00:00.
            return DateTime.TryParse(Convert.ToString(args[0]), CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out value) ? value.ToString("yyyy-MM-dd HH:mm:ss") : DBNull.Value;
        }
    }
}
