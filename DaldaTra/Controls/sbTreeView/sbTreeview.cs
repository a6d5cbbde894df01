using System.Windows.Forms;

namespace DaldaTra.Controls.sbTreeView
{
    /// <summary>
    /// The explorer's tree. A double-click raises CustomDoubleClick instead of expanding or collapsing
    /// the node, so the owner decides what a double-click does.
    /// </summary>
    public class sbTreeview : TreeView
    {
        public event DoubleClickDelegate CustomDoubleClick;

        protected override void WndProc(ref Message m)
        {
            const int WM_LBUTTONDBLCLK = 0x0203;
            if (m.Msg == WM_LBUTTONDBLCLK && CustomDoubleClick != null)
            {
                TreeNode node = GetNodeAt(PointToClient(Cursor.Position));
                if (node != null)
                {
                    SelectedNode = node;
                    CustomDoubleClick();
                    return;
                }
            }
            base.WndProc(ref m);
        }
    }
}
