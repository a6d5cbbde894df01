namespace DaldaTra.SQL
{
    /// <summary>How a SQL Server target is emptied first: not at all, by the DBA's stored procedure, by truncate, or by delete.</summary>
    public enum TargetTruncateEnum
    {
        None,
        StoredProc,
        Truncate,
        Delete
    }
}
