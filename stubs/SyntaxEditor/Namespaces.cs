// Stand-in for Actipro's SyntaxEditor: the namespaces dbView's files import.
namespace ActiproSoftware.Text
{
    /// <summary>A text document: its text and whether it may be edited.</summary>
    public interface ITextDocument
    {
        bool IsReadOnly { get; set; }
        string Text { get; set; }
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
