using System;
using System.Data.SQLite;
using System.Globalization;
namespace DaldaTra
{
    /// <summary>cdatefmt(string, format): the date in the string read with the .NET format, as SQLite date-time text; NULL if it does not fit.</summary>
    [SQLiteFunction(Name = "cdatefmt", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class MySQLiteCDateFmt : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (Array.Exists(args, a => a == null || a is DBNull)) { return DBNull.Value; }
            DateTime value;
            // Only the date text is trimmed; it must then fit the format exactly, so with
            // "yyyyMMdd" any separator in the date gives NULL.
            return DateTime.TryParseExact(Convert.ToString(args[0]).Trim(), Convert.ToString(args[1]), CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value.ToString("yyyy-MM-dd HH:mm:ss") : DBNull.Value;
        }
    }
}
