using System.Data.SqlClient;
using System.Reflection;

namespace DaldaTra.SQL
{
    public static class clsSqlBulkCopyExtensions
    {
        /// <summary>The rows the bulk copy has written so far (SqlBulkCopy keeps the count in a private field).</summary>
        public static int RowsCopiedCount(this SqlBulkCopy bulkCopy)
        {
            FieldInfo field = typeof(SqlBulkCopy).GetField("_rowsCopied", BindingFlags.NonPublic | BindingFlags.Instance)
                              ?? typeof(SqlBulkCopy).GetField("rowsCopied", BindingFlags.NonPublic | BindingFlags.Instance);
            return field == null ? 0 : (int)field.GetValue(bulkCopy);
        }
    }
}
