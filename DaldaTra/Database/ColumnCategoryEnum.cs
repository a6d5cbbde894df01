namespace DaldaTra.Database
{
    /// <summary>
    /// A column's kind of data. The program's versions named the same kinds differently; each
    /// later name stands beside the first as the same value.
    /// </summary>
    public enum ColumnCategoryEnum
    {
        Integer,
        NumericInteger = Integer,
        NonInteger,
        Numeric = NonInteger,
        NumericFloat = NonInteger,
        DateTime,
        Text,
        String = Text,
        Hash = Text,
        Other,
        Misc = Other
    }
}
