namespace DaldaTra.Controls.sbDataGridView
{
    /// <summary>A grid's keyboard command (find, copy special, sum selection) handed to its owner.</summary>
    public delegate void GridCommandDelegate();
}
