namespace DaldaTra.SQL
{
    /// <summary>A statement's kind: a query, an action, an export (export … select …;) or an import (load …;).</summary>
    public enum SqlStatementTypeEnum
    {
        Query,
        Action,
        Export,
        Load
    }
}
