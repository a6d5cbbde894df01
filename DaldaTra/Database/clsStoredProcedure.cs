namespace DaldaTra.Database
{
    /// <summary>A stored procedure: the same parts as a function.</summary>
    public class clsStoredProcedure : clsFunction
    {
    }
}
