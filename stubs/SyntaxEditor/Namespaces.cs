// Stand-in for Actipro's SyntaxEditor: the namespaces dbView's files import.
namespace ActiproSoftware.Text
{
    /// <summary>A text document: whether it may be edited.</summary>
    public interface ITextDocument
    {
        bool IsReadOnly { get; set; }
    }
}

namespace ActiproSoftware.Text.WinForms
{
    // imported by dbView's files; no type of it is used
    internal static class NamespaceMarker
    {
    }
}

namespace ActiproSoftware.SyntaxEditor
{
    // the older SyntaxEditor's namespace, imported by dbView's files; no type of it is used
    internal static class NamespaceMarker
    {
    }
}
