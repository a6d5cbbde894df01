namespace DaldaTra.SQL
{
    /// <summary>Where an export or import reads or writes: the query's database, a SQL Server or SQLite database, Snowflake, a delimited or fixed-width text file, or a script of insert statements.</summary>
    public enum DatastoreTypeEnum
    {
        Database,
        SQLServer,
        SQLite,
        Snowflake,
        TextDelimited,
        TextFixed,
        TextSqlInsert
    }
}
