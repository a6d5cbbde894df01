// Stand-in for the DockPanel Suite (WeifenLuo.WinFormsUI.Docking), which no registry serves here:
// the members dbView uses, written from its callers. See stubs/Docking/DockPanel.cs.
using System;

namespace WeifenLuo.WinFormsUI.Docking
{
    public enum DockState
    {
        Unknown,
        DockTopAutoHide,
        DockLeftAutoHide,
        DockBottomAutoHide,
        DockRightAutoHide,
        Document,
        DockTop,
        DockLeft,
        DockBottom,
        DockRight
    }

    [Flags]
    public enum DockAreas
    {
        Float = 1,
        DockLeft = 2,
        DockRight = 4,
        DockTop = 8,
        DockBottom = 16,
        Document = 32
    }

    public enum DocumentStyle
    {
        DockingWindow
    }

    /// <summary>A docking content: a form shown in a DockPanel.</summary>
    public interface IDockContent
    {
        bool IsLocked { get; }
    }

    /// <summary>The panel's look; the stand-in draws plain tabs whatever the theme.</summary>
    public class VS2005Theme
    {
    }
}
