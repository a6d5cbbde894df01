/*
 * Registers an SQLite scalar function that turns a COBOL signed zoned number into a signed
 * integer: the final character is replaced by its digit and gives the sign. Null, blank or
 * unparsable input yields NULL.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
namespace DaldaTra
{
    /// <summary>cobolsnumtoint(string): a COBOL signed zoned number, whose last character carries the sign ({ A-I positive, } J-R negative), as an integer; NULL if it is none.</summary>
    [SQLiteFunction(Name = "cobolsnumtoint", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class CobolSNumToInt : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (Array.Exists(args, a => a == null || a is DBNull)) { return DBNull.Value; }
            string text = Convert.ToString(args[0]).Trim();
            if (text.Length == 0) { return DBNull.Value; }
            char last = char.ToUpper(text[text.Length - 1]);
            string digits = text.Substring(0, text.Length - 1);
            int sign = 1;
            // For example, "12J" becomes digits "121" with sign -1, giving -121, and "12}" gives
            // -120.
            if (last == '{') { digits += "0"; }
            else if (last >= 'A' && last <= 'I') { digits += (char)('1' + (last - 'A')); }
            else if (last == '}') { digits += "0"; sign = -1; }
            else if (last >= 'J' && last <= 'R') { digits += (char)('1' + (last - 'J')); sign = -1; }
            else { digits += last; }
            long value;
            // NumberStyles.None accepts only plain digits, so stray signs, spaces or values too
            // large for a long return NULL.
            return long.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out value) ? sign * value : DBNull.Value;
        }
    }
}
