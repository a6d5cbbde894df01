// Stand-in for the DockPanel Suite (WeifenLuo.WinFormsUI.Docking), which no registry serves here.
// A small working replacement with the members dbView uses: documents show as tabs in the middle,
// tool windows as tabs in panels docked at the sides (auto-hide states dock like their sides),
// with each content's tab menu, tool tip and double-click close.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class DockPanel : Panel
    {
        private Dictionary<DockState, TabControl> _areas = new Dictionary<DockState, TabControl>();
        private List<DockContent> _contents = new List<DockContent>();
        private TabControl _documentTabs;

        public event EventHandler ActiveDocumentChanged;

        public DockPanel()
        {
            _documentTabs = NewTabControl();
            _documentTabs.Dock = DockStyle.Fill;
            _areas.Add(DockState.Document, _documentTabs);
            Controls.Add(_documentTabs);
        }

        public Color DockBackColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public VS2005Theme Theme { get; set; }
        public DocumentStyle DocumentStyle { get; set; }

        public IDockContent ActiveDocument
        {
            get { return _documentTabs.SelectedTab == null ? null : ContentOf(_documentTabs.SelectedTab); }
        }

        public IEnumerable<IDockContent> Documents
        {
            get { return DocumentsToArray(); }
        }

        public int DocumentsCount
        {
            get { return DocumentsToArray().Length; }
        }

        /// <summary>The documents, in the order their tabs were opened (safe to call from any thread).</summary>
        public IDockContent[] DocumentsToArray()
        {
            lock (_contents)
            {
                return _contents.Where(c => c.DockState == DockState.Document && !c.IsDisposed).Cast<IDockContent>().ToArray();
            }
        }

        internal static DockState AreaOf(DockState state)
        {
            switch (state)
            {
                case DockState.DockLeft:
                case DockState.DockLeftAutoHide: return DockState.DockLeft;
                case DockState.DockRight:
                case DockState.DockRightAutoHide: return DockState.DockRight;
                case DockState.DockTop:
                case DockState.DockTopAutoHide: return DockState.DockTop;
                case DockState.DockBottom:
                case DockState.DockBottomAutoHide: return DockState.DockBottom;
                default: return DockState.Document;
            }
        }

        private TabControl NewTabControl()
        {
            TabControl tabs = new TabControl();
            tabs.ShowToolTips = true;
            tabs.SelectedIndexChanged += Tabs_SelectedIndexChanged;
            tabs.MouseUp += Tabs_MouseUp;
            tabs.MouseDoubleClick += Tabs_MouseDoubleClick;
            return tabs;
        }

        private TabControl AreaTabs(DockState area)
        {
            TabControl tabs;
            if (_areas.TryGetValue(area, out tabs)) { return tabs; }

            DockStyle side = area == DockState.DockLeft ? DockStyle.Left : area == DockState.DockRight ? DockStyle.Right : area == DockState.DockTop ? DockStyle.Top : DockStyle.Bottom;
            tabs = NewTabControl();
            tabs.Dock = side;
            if (side == DockStyle.Left || side == DockStyle.Right) { tabs.Width = Math.Max(200, Width / 4); } else { tabs.Height = Math.Max(150, Height / 3); }
            Splitter splitter = new Splitter { Dock = side };
            tabs.Tag = splitter;
            Controls.Add(splitter);
            Controls.Add(tabs);
            _documentTabs.BringToFront();
            _areas.Add(area, tabs);
            return tabs;
        }

        private static DockContent ContentOf(TabPage page)
        {
            return page.Controls.OfType<DockContent>().FirstOrDefault();
        }

        private void UpdateArea(TabControl tabs)
        {
            if (tabs == _documentTabs) { return; }
            tabs.Visible = tabs.TabPages.Count > 0;
            ((Control)tabs.Tag).Visible = tabs.Visible;
        }

        internal void AddContent(DockContent content, DockState state)
        {
            // DockAreas is never checked, so any state is placed; in the DockPanel Suite, showing
            // a content in a state its DockAreas does not allow throws InvalidOperationException.
            TabControl tabs = AreaTabs(AreaOf(state));
            lock (_contents)
            {
                if (!_contents.Contains(content)) { _contents.Add(content); }
            }
            content.SetDockState(AreaOf(state) == DockState.Document ? DockState.Document : state);
            content.IsHidden = false;

            if (content.TabPage == null)
            {
                content.TopLevel = false;
                content.FormBorderStyle = FormBorderStyle.None;
                content.Dock = DockStyle.Fill;
                content.TabPage = new TabPage(content.Text) { ToolTipText = content.ToolTipText };
                content.TabPage.Controls.Add(content);
                ((Form)content).Show();
            }
            if (!tabs.TabPages.Contains(content.TabPage))
            {
                tabs.TabPages.Add(content.TabPage);
            }
            UpdateArea(tabs);
            ActivateContent(content);
        }

        internal void HideContent(DockContent content)
        {
            if (content.TabPage != null && content.TabPage.Parent is TabControl)
            {
                TabControl tabs = (TabControl)content.TabPage.Parent;
                bool isVisible = tabs.Visible;
                tabs.Visible = false; // Mono's TabControl fails when focus moves into it while a page goes
                tabs.TabPages.Remove(content.TabPage);
                tabs.Visible = isVisible;
                if (tabs.SelectedTab != null)
                {
                    tabs.SelectedTab.Show(); // and Mono leaves the page that takes its place hidden
                }
                UpdateArea(tabs);
            }
            content.IsHidden = true;
        }

        internal void RemoveContent(DockContent content)
        {
            HideContent(content);
            lock (_contents)
            {
                _contents.Remove(content);
            }
            if (content.TabPage != null)
            {
                content.TabPage.Controls.Remove(content);
                content.TabPage.Dispose();
                content.TabPage = null;
            }
            content.DockPanel = null;
            Raise(ActiveDocumentChanged);
        }

        internal void MoveContent(DockContent content, DockState state)
        {
            HideContent(content);
            AddContent(content, state);
        }

        internal void ActivateContent(DockContent content)
        {
            if (content.TabPage != null && content.TabPage.Parent is TabControl)
            {
                TabControl tabs = (TabControl)content.TabPage.Parent;
                if (tabs.SelectedTab != content.TabPage)
                {
                    tabs.SelectedTab = content.TabPage;
                }
                SetActive(content);
            }
        }

        private void SetActive(DockContent content)
        {
            if (content != null && content.ContainsFocus == false && content.CanFocus) { content.Focus(); }
            // The event fires on every document activation, and with null when a tab control loses
            // its last page, even if ActiveDocument is unchanged; the DockPanel Suite raises it
            // only when ActiveDocument changes.
            if (content == null || content.DockState == DockState.Document) { Raise(ActiveDocumentChanged); }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null) { handler(this, EventArgs.Empty); }
        }

        private static TabPage PageAt(TabControl tabs, Point location)
        {
            for (int i = 0; i < tabs.TabCount; i++)
            {
                if (tabs.GetTabRect(i).Contains(location)) { return tabs.TabPages[i]; }
            }
            return null;
        }

        private void Tabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabControl tabs = (TabControl)sender;
            SetActive(tabs.SelectedTab == null ? null : ContentOf(tabs.SelectedTab));
        }

        private void Tabs_MouseUp(object sender, MouseEventArgs e)
        {
            TabControl tabs = (TabControl)sender;
            TabPage page = PageAt(tabs, e.Location);
            if (page == null) { return; }
            DockContent content = ContentOf(page);
            if (e.Button == MouseButtons.Right && content.TabPageContextMenuStrip != null)
            {
                tabs.SelectedTab = page;
                content.TabPageContextMenuStrip.Show(tabs, e.Location);
            }
            else if (e.Button == MouseButtons.Middle && content.AllowDoubleClickClose)
            {
                content.Close();
            }
        }

        private void Tabs_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TabPage page = PageAt((TabControl)sender, e.Location);
            DockContent content = page == null ? null : ContentOf(page);
            if (e.Button == MouseButtons.Left && content != null && content.AllowDoubleClickClose)
            {
                content.Close();
            }
        }
    }
}
