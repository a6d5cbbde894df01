/*
 * An index's name, kind and column lists, with a display name that marks its kind.
 */
namespace DaldaTra.Database
{
    /// <summary>An index; Columns and IncludedColumns list "+column" (ascending) or "-column" (descending).</summary>
    public class clsIndex
    {
        public string Name { get; set; }
        public IndexTypeEnum IndexType { get; set; }
        public string Columns { get; set; }
        public string IncludedColumns { get; set; } = string.Empty;

        public bool HasIncludedColumns
        {
            get { return IncludedColumns.Length > 0; }
        }

        public string DisplayName
        {
            get
            {
                // Unique and UniqueIndex share UniqueKey's value, so both show (unique);
                // Duplicates shows the bare name.
                switch (IndexType)
                {
                    case IndexTypeEnum.PrimaryKey: return Name + " (primary key)";
                    case IndexTypeEnum.UniqueKey: return Name + " (unique)";
                    default: return Name;
                }
            }
        }
    }
}
