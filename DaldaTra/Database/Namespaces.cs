// Namespaces that the program's files import without using a type from them; a namespace of a
// referenced library exists for its users only when it holds a type.
namespace DaldaTra.Database.Snowflake
{
    internal static class NamespaceMarker
    {
    }
}

namespace DaldaTra.Database.Analysis
{
    internal static class NamespaceMarker
    {
    }
}

namespace DaldaTra.Database.Compare
{
    internal static class NamespaceMarker
    {
    }
}

namespace DaldaTra.Database.Compare.Classes
{
    internal static class NamespaceMarker
    {
    }
}
