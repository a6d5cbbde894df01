namespace DaldaTra.Database
{
    /// <summary>An index's kind; Unique and UniqueIndex are the later names of UniqueKey.</summary>
    public enum IndexTypeEnum
    {
        PrimaryKey,
        UniqueKey,
        Unique = UniqueKey,
        UniqueIndex = UniqueKey,
        Duplicates
    }
}
