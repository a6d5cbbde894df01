/*
 * Three parameterless void callback types, one per editor notification.
 */
namespace DaldaTra.SQLEditor
{
    public delegate void DocumentModifiedChangedDelegate();
    public delegate void QueryRunDelegate();
    public delegate void FileSaveDelegate();
}
