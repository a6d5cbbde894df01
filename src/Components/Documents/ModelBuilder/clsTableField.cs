/*
 * Plain data for one table column: number, key marker, name, type, nullability, colour and
 * selection flag.
 */
namespace dbView.Components.Documents.ModelBuilder
{
    using System.Drawing;

    public class clsTableField
    {
        public int Column_Nr { get; set; }
        public string Keys { get; set; }
        public string Name { get; set; }
        public string DataType { get; set; }
        public string Nulls { get; set; }
        public Color ForeColor { get; set; }

        /// <summary>
        /// Case-insensitive match on "PK"; Keys must be non-null.
        /// </summary>
        public bool IsPrimaryKey { get { return Keys.ToUpper() == "PK"; } }
        public bool IsSelected { get; set; }
    }
}
