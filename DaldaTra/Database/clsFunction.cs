/*
 * A function's schema, names and declaration as loaded from a database. It starts accessible with
 * an empty declaration, and its Arguments list exists from construction and is filled in place.
 */
using System.Collections.Generic;

namespace DaldaTra.Database
{
    public class clsFunction
    {
        public string Schema { get; set; }
        public string Name { get; set; }
        public bool IsAccessible { get; set; } = true;
        public List<string> Arguments { get; } = new List<string>();
        public string Declaration { get; set; } = string.Empty;
        public string FullName { get; set; }
        public string FullNameDelimitedIfNecessary { get; set; }
        public string NameDelimitedIfNecessary { get; set; }
    }
}
