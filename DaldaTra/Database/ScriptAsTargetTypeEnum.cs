namespace DaldaTra.Database
{
    /// <summary>Where a "script as" lands: the clipboard, a new editor tab, a result tab, or a profile of the result.</summary>
    public enum ScriptAsTargetTypeEnum
    {
        Clipboard,
        NewFile,
        ImmediateExecute,
        Profile
    }
}
