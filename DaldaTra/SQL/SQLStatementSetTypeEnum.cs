namespace DaldaTra.SQL
{
    /// <summary>What a statement set does when it runs: a query, action statements, exports, imports, one tab per query, a ready result (AsIs), or nothing to run.</summary>
    public enum SQLStatementSetTypeEnum
    {
        Invalid,
        Query,
        Action,
        DataExport,
        DataImport,
        ScriptOnly,
        Execution,
        Schema,
        SeperateByStatement,
        AsIs
    }
}
