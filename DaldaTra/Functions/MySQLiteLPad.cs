using System;
using System.Data.SQLite;

namespace DaldaTra
{
    /// <summary>lpad(string, count, character): the string cut or padded on the left to count characters.</summary>
    [SQLiteFunction(Name = "lpad", Arguments = 3, FuncType = FunctionType.Scalar)]
    public class MySQLiteLPad : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (Array.Exists(args, a => a == null || a is DBNull)) { return DBNull.Value; }
            string text = Convert.ToString(args[0]);
            int count = Convert.ToInt32(args[1]);
            string pad = Convert.ToString(args[2]);
            return text.Length >= count ? text.Substring(0, Math.Max(0, count)) : text.PadLeft(count, pad.Length > 0 ? pad[0] : ' ');
        }
    }
}
