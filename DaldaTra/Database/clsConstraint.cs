namespace DaldaTra.Database
{
    /// <summary>
    /// A foreign key seen from one of its two tables. Columns holds "column=column" pairs joined by
    /// ";", this table's column first: on the constrained table the referenced column follows, on the
    /// referenced table the constrained one.
    /// </summary>
    public class clsConstraint
    {
        public string Name { get; set; }
        public string Columns { get; set; }
        public string ConstrainedSchema { get; set; }
        public string ConstrainedTable { get; set; }
        public string ReferencedSchema { get; set; }
        public string ReferencedTable { get; set; }

        public string FullConstrainedTableName
        {
            get { return ConstrainedSchema.Length == 0 ? ConstrainedTable : ConstrainedSchema + "." + ConstrainedTable; }
        }

        public string FullReferencedTableName
        {
            get { return ReferencedSchema.Length == 0 ? ReferencedTable : ReferencedSchema + "." + ReferencedTable; }
        }

        /// <summary>On the referenced table: the table it constrains and the column pairs.</summary>
        public string DisplayConstraintConstrained
        {
            get { return string.Format("{0} ({1})", FullConstrainedTableName, Columns.Replace(";", ", ")); }
        }

        /// <summary>On the constrained table: the table it references and the column pairs.</summary>
        public string DisplayConstraintReferenced
        {
            get { return string.Format("{0} ({1})", FullReferencedTableName, Columns.Replace(";", ", ")); }
        }
    }
}
