// Stand-in for the DockPanel Suite's DockContent (see stubs/Docking/DockPanel.cs).
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>A form that a DockPanel shows as a tab: a document, or a tool window docked at a side.</summary>
    public class DockContent : Form, IDockContent
    {
        private string _toolTipText = string.Empty;

        public DockContent()
        {
            ShowHint = DockState.Unknown;
            DockAreas = DockAreas.Document | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Float;
            AllowDoubleClickClose = true;
        }

        internal DockPanel DockPanel { get; set; }
        public DockState ShowHint { get; set; }
        public DockAreas DockAreas { get; set; }
        public bool HideOnClose { get; set; }
        public bool IsHidden { get; internal set; }
        public bool IsLocked { get; set; }
        public bool IsError { get; set; }
        public bool AllowDoubleClickClose { get; set; }
        public ContextMenuStrip TabPageContextMenuStrip { get; set; }

        internal TabPage TabPage { get; set; }
        private DockState _dockState = DockState.Unknown;

        public DockState DockState
        {
            get { return _dockState; }
            set
            {
                // A side and its auto-hide state, such as DockLeft and DockLeftAutoHide, map to
                // the same area, so switching between them only stores the new value here; in the
                // DockPanel Suite the window collapses to a tab on that edge.
                if (DockPanel != null && value != _dockState && DockPanel.AreaOf(value) != DockPanel.AreaOf(_dockState))
                {
                    DockPanel.MoveContent(this, value);
                }
                _dockState = value;
            }
        }

        internal void SetDockState(DockState state)
        {
            _dockState = state;
        }

        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value ?? string.Empty;
                if (TabPage != null) { TabPage.ToolTipText = _toolTipText; }
            }
        }

        public void Show(DockPanel dockPanel)
        {
            Show(dockPanel, ShowHint == DockState.Unknown ? DockState.Document : ShowHint);
        }

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            if (DockPanel != null && DockPanel != dockPanel) { DockPanel.RemoveContent(this); }
            DockPanel = dockPanel;
            dockPanel.AddContent(this, dockState);
        }

        /// <summary>Shows a hidden content again in its panel.</summary>
        public new void Show()
        {
            if (DockPanel == null) { base.Show(); return; }
            DockPanel.AddContent(this, DockState);
        }

        public new void Hide()
        {
            if (DockPanel == null) { base.Hide(); return; }
            DockPanel.HideContent(this);
        }

        public new void Activate()
        {
            if (DockPanel == null) { base.Activate(); return; }
            DockPanel.ActivateContent(this);
        }

        /// <summary>Closes the content: FormClosing may cancel; HideOnClose hides it instead.</summary>
        public new void Close()
        {
            if (DockPanel == null) { base.Close(); return; }

            FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
            OnFormClosing(closing);
            if (closing.Cancel) { return; }
            if (HideOnClose) { Hide(); return; }

            OnFormClosed(new FormClosedEventArgs(CloseReason.UserClosing));
            DockPanel.RemoveContent(this);
            Dispose();
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            if (TabPage != null) { TabPage.Text = Text; }
        }
    }
}
