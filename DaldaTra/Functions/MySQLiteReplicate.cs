/*
 * Registers replicate() for SQLite: a NULL argument gives NULL; otherwise ('ab', 3) returns
 * 'ababab'.
 */
using System;
using System.Data.SQLite;
using System.Text;

namespace DaldaTra
{
    /// <summary>replicate(string, count): the string repeated count times.</summary>
    [SQLiteFunction(Name = "replicate", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class MySQLiteReplicate : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (Array.Exists(args, a => a == null || a is DBNull)) { return DBNull.Value; }

            string text = Convert.ToString(args[0]);
            int count = Convert.ToInt32(args[1]);
            StringBuilder sb = new StringBuilder();

            // A count of zero or below skips the loop and returns an empty string.
            for (int i = 0; i < count; i++)
            {
                sb.Append(text);
            }

            return sb.ToString();
        }
    }
}
