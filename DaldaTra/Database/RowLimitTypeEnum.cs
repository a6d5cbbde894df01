namespace DaldaTra.Database
{
    /// <summary>Where a database takes its row-limit clause: after "select" (top N) or at the end (limit N).</summary>
    public enum RowLimitTypeEnum
    {
        Unsupported,
        SelectClause,
        Suffix
    }
}
