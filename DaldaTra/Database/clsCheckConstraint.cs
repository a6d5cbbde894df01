/*
 * A check constraint's name and condition, fixed at construction; clsTable writes them as
 * "constraint name check (condition)".
 */
namespace DaldaTra.Database
{
    public class clsCheckConstraint
    {
        public clsCheckConstraint(string name, string definition)
        {
            Name = name;
            Definition = definition;
        }

        public string Name { get; private set; }
        public string Definition { get; private set; }
    }
}
