/*
 * Shows text read-only in a dockable document tab. The tab's context menu can lock or unlock the
 * tab, close it, or hand close-all and close-all-but-active requests to the application's result
 * area. Each time the menu opens, the Lock item's label is refreshed from IsLocked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace dbView.Components.Result
{
    public partial class frmText : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        public frmText(string name, string text)
        {
            InitializeComponent();

            // The form opens as a document tab and may also be floated; other dock areas are not
            // allowed.
            ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
            DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document | WeifenLuo.WinFormsUI.Docking.DockAreas.Float;
            Text = name;
            rtbText.Text = text;
            // Leaves the caret at the start with nothing selected after the text is loaded.
            rtbText.SelectionStart = 0;
            rtbText.SelectionLength = 0;
            this.TabPageContextMenuStrip = cmsResultTab;
        }

        private void cmsResultTab_Opening(object sender, CancelEventArgs e)
        {
            // The label names the action a click will perform, so a locked tab offers Unlock.
            if (IsLocked)
            {
                tsmiResultTabLock.Text = "Unlock";
            }
            else
            {
                tsmiResultTabLock.Text = "Lock";
            }

        }

        private void tsmiResultTabClose_Click(object sender, EventArgs e)
        {
            // The lock is cleared before Close is called, whatever its state.
            IsLocked = false;
            Close();
        }

        private void tsmiResultTabCloseAll_Click(object sender, EventArgs e)
        {
            // The application's result area handles this, not this form.
            clsApp.AppForm.usrResults.usrCloseAll();

        }

        private void tsmiResultTabCloseAllButActive_Click(object sender, EventArgs e)
        {
            clsApp.AppForm.usrResults.usrCloseAllButActive();
        }

        private void tsmiResultTabLock_Click(object sender, EventArgs e)
        {
            // The new state shows up as a changed label the next time the menu opens.
            IsLocked = !IsLocked;
        }

        private RichTextBox rtbText;
        private ContextMenuStrip cmsResultTab;
        private ToolStripMenuItem tsmiResultTabClose;
        private ToolStripMenuItem tsmiResultTabCloseAll;
        private ToolStripMenuItem tsmiResultTabCloseAllButActive;
        private ToolStripSeparator toolStripMenuItem10;
        private ToolStripMenuItem tsmiResultTabLock;
    }
}
