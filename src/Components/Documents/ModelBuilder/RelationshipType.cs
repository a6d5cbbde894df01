namespace dbView.Components.Documents.ModelBuilder
{
    /// <summary>
    /// Defines the allowed relationship types between tables. 
    /// 
    /// The types are schema-specific.  Not every database 
    /// will support the different actions.
    /// </summary>
    public enum RelationshipType
    {
        /// <summary>
        /// The fk (foreign key) relationship is undefined for this pk-fk (primary key - foreign key) pair.
        /// 
        /// Note: 
        /// This does not mean the foreign key is undefined.  It simply means the 
        /// cardinatlity between the querying table's primary key and fk (in the 
        /// join's ON FK1 = FK2 where FK is the foreign table) is undefined.
        /// 
        /// Why?
        /// We can have a foreign key in a table that is not a "real" foreign key.
        /// Or:
        /// Physically, the database does not define a foreign key relationship, or we
        /// don't have permission to get the relationship from the database schema.
        /// So we can assume this table has various foreign keys.  The user might want to
        /// store a "foreign key" logical relationship between [pk] and [fk] in the querying table.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Zero or one in the querying table for each foreign key in the targetted table.
        /// 
        /// For example:
        /// SELECT * FROM Table2 t2 JOIN [this table] t1 on t1.pk = t2.fk
        /// 
        /// Given this data:
        /// table2  .    t1   .    t1
        /// Fk      .    Pk   .    fk
        /// 1       .    1    .    1
        /// 2       .         .    2
        /// 3       .         .    3
        /// 
        /// Then this table should return
        /// t2fk    .    t1pk  .    t1fk
        /// 1       .    1     .    1
        /// </summary>
        ZeroOrOne = 1,

        /// <summary>
        /// One and only one in the querying table for each foreign key in the targetted table.
        /// 
        /// For example:
        /// SELECT * FROM Table2 t2 JOIN [this table] t1 on t1.pk = t2.fk
        /// 
        /// Given this data:
        /// table2  .    t1   .    t1
        /// Fk      .    Pk   .    fk
        /// 1       .    1    .    1
        /// 2       .    2    .    2
        /// 3       .    3    .    3
        /// 
        /// Then this table should return
        /// t2fk    .    t1pk  .    t1fk
        /// 1       .    1     .    1
        /// 2       .    2     .    2
        /// 3       .    3     .    3
        /// </summary>
        OneAndOnlyOne = 2,

        /// <summary>
        /// Zero or more in the querying table for each foreign key in the targetted table.
        /// </summary>
        ZeroToMany = 3,

        /// <summary>
        /// At least one in the querying table for each foreign key in the targetted table.
        /// 
        /// For example:
        /// SELECT * FROM Table2 t2 JOIN [this table] t1 on t1.pk = t2.fk
        /// 
        /// Given this data:
        /// table2  .    t1   .    t1
        /// Fk      .    Pk   .    fk
        /// 1       .    1    .    1
        /// 2       .    2    .    2
        /// 3       .    3    .    2
        /// 
        /// Then this table should return
        /// t2fk    .    t1pk  .    t1fk
        /// 1       .    1     .    1  
        /// 2       .    2     .    2
        /// 3       .    3     .    2
        /// </summary>
        OneToMany = 4
    }
}
