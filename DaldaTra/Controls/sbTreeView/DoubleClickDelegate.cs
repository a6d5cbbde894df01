/*
 * Takes no arguments; sbTreeview selects the clicked node before raising CustomDoubleClick.
 */
namespace DaldaTra.Controls.sbTreeView
{
    public delegate void DoubleClickDelegate();
}
