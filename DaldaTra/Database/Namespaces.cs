// Namespaces that the program's files import without using a type from them.
namespace DaldaTra.Database.Snowflake { }
namespace DaldaTra.Database.Analysis { }
namespace DaldaTra.Database.Compare { }
namespace DaldaTra.Database.Compare.Classes { }
