namespace dbView.Components.Documents.QueryBuilder
{
    /// <summary>
    /// Defines the allowed join relationship types.
    /// </summary>
    public enum RelationshipType
    {
        // These names are human readable but are very close to the type
        // of join.  They also prevent a conflict with a table's "join" property.

        /// <summary>
        /// We return the rows that match b/w this table and the joined table.
        /// </summary>
        InnerJoin = 0,

        /// <summary>
        /// We return all rows from the table in the FROM clause and 
        /// the matching rows from the table in the JOIN clause.
        /// </summary>
        LeftOuterJoin = 1
    }
}
