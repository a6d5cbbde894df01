/*
 * A schema and the tables, functions and stored procedures found in it, each kept in a dictionary
 * keyed by name without regard to case. The Has flags are computed from the dictionaries' current
 * contents each time they are read, so they reflect anything added later.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaTra.Database
{
    public class clsSchema
    {
        public clsSchema(string name, DatabaseTypeEnum databaseType)
        {
            Name = name;
            // The name is delimited once, for the database type given here.
            NameDelimitedIfNecessary = clsDb.DelimitStringSQL(name, databaseType);
        }

        public string Name { get; private set; }
        public string NameDelimitedIfNecessary { get; private set; }
        /// <summary>
        /// Keys that differ only in case, such as Orders and ORDERS, are the same key.
        /// </summary>
        public Dictionary<string, clsTable> Tables { get; } = new Dictionary<string, clsTable>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, clsFunction> Functions { get; } = new Dictionary<string, clsFunction>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, clsStoredProcedure> StoredProcedures { get; } = new Dictionary<string, clsStoredProcedure>(StringComparer.OrdinalIgnoreCase);

        public bool HasExternalTables { get { return Tables.Values.Any(t => t.IsExternal); } }
        /// <summary>
        /// Here "tables" excludes both views and external tables. The accessible and inaccessible
        /// flags below exclude only views, so an external table counts in them.
        /// </summary>
        public bool HasTables { get { return Tables.Values.Any(t => !t.IsView && !t.IsExternal); } }
        /// <summary>
        /// True only when the plain tables carry at least two distinct Type values; if every table
        /// has the same type, or there are no tables, it is false.
        /// </summary>
        public bool HasTableTypes { get { return Tables.Values.Where(t => !t.IsView && !t.IsExternal).Select(t => t.Type).Distinct().Count() > 1; } }
        public bool HasViews { get { return Tables.Values.Any(t => t.IsView); } }
        public bool HasFunctions { get { return Functions.Count > 0; } }
        public bool HasStoredProcedures { get { return StoredProcedures.Count > 0; } }
        public bool HasAccessibleTables { get { return Tables.Values.Any(t => !t.IsView && t.IsAccessible); } }
        public bool HasInaccessibleTables { get { return Tables.Values.Any(t => !t.IsView && !t.IsAccessible); } }
        public bool HasAccessibleViews { get { return Tables.Values.Any(t => t.IsView && t.IsAccessible); } }
        public bool HasInaccessibleViews { get { return Tables.Values.Any(t => t.IsView && !t.IsAccessible); } }
        public bool HasAccessibleFunctions { get { return Functions.Values.Any(f => f.IsAccessible); } }
        public bool HasInaccessibleFunctions { get { return Functions.Values.Any(f => !f.IsAccessible); } }
        public bool HasAccessibleStoredProcedures { get { return StoredProcedures.Values.Any(p => p.IsAccessible); } }
        public bool HasInaccessibleStoredProcedures { get { return StoredProcedures.Values.Any(p => !p.IsAccessible); } }
    }
}
