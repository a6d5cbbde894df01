namespace DaldaTra.Common
{
    /// <summary>A named filter of the explorer's objects; FilterID -1 is a quick filter.</summary>
    public class clsDatabaseFilter
    {
        public clsDatabaseFilter(int filterId, string name, string pattern)
        {
            FilterID = filterId;
            FilterName = name;
            Pattern = pattern;
            ObjectFilter = new clsObjectFilter(pattern);
        }

        public int FilterID { get; private set; }
        public string FilterName { get; private set; }
        public string Pattern { get; private set; }
        public clsObjectFilter ObjectFilter { get; private set; }
    }
}
