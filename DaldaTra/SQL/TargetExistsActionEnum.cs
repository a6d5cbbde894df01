namespace DaldaTra.SQL
{
    /// <summary>What an export or import does when its target table exists.</summary>
    public enum TargetExistsActionEnum
    {
        Fail,
        Replace,
        Append,
        Truncate
    }
}
