namespace DaldaTra.SQL
{
    /// <summary>A field of an imported text file: its name, its width (fixed-width files) and whether it is loaded.</summary>
    public class clsSourceFileFieldDefinition
    {
        public string Name { get; set; }
        public int Width { get; set; }
        public bool IsLoad { get; set; } = true;
    }
}
