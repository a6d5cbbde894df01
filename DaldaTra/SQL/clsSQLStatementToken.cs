namespace DaldaTra.SQL
{
    /// <summary>A word, quoted name, string or symbol of a statement.</summary>
    public class clsSQLStatementToken
    {
        public string Text { get; set; }
        public bool IsStatementStart { get; set; }
        public bool IsKeyword { get; set; }
        public bool IsIdentifier { get; set; }

        public bool IsStatementStartActionCreateOrAlter
        {
            get { return IsStatementStart && (Text.ToLower() == "create" || Text.ToLower() == "alter"); }
        }
    }
}
