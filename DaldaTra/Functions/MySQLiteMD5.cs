/*
 * Registers md5() for SQLite: a NULL argument gives NULL; otherwise the value's text is encoded as
 * UTF-8 and hashed.
 */
using System;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Text;
namespace DaldaTra
{
    /// <summary>md5(value): the MD5 hash of the value's text (UTF-8) in lower-case hex.</summary>
    [SQLiteFunction(Name = "md5", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class MySQLiteMD5 : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (Array.Exists(args, a => a == null || a is DBNull)) { return DBNull.Value; }
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Convert.ToString(args[0])));
                // BitConverter gives "AB-CD-…"; removing the dashes and lowering the case leaves
                // 32 hex characters.
                return BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
            }
        }
    }
}
