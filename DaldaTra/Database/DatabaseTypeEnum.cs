namespace DaldaTra.Database
{
    /// <summary>The kind of database a connection string reaches (the word before its colon).</summary>
    public enum DatabaseTypeEnum
    {
        Unknown,
        SQLite,
        SQLServer,
        AzureSynapseDataWarehouse,
        PostgreSQL,
        ODBC,
        ADO,
        Snowflake,
        SnowflakeUsingOdbc,
        SnowflakeQueryBuilder,
        Redshift,
        Netezza,
        BigQuery,
        Excel,
        FixedWidthText,
        Polyhedra
    }
}
