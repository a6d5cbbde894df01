namespace DaldaTra.Common
{
    /// <summary>Named by the explorer's "using static" lines; no member is read.</summary>
    public static class clsExceptions
    {
        public enum MessageTypeEnum
        {
        }
    }
}
