// Stand-in for interface types of the docking pane's type library (XtremeDockingPane) that the
// part's interop files name but do not hold: the coclass interfaces of its coclasses and
// PaneContainer. The image and colour types and the enums it shares with the command bars come
// from XtremeCommandBars.
global using XtremeCommandBars;

namespace XtremeDockingPane
{
    public interface ColorManager : IColorManager { }
    public interface DockingPaneLayout : IDockingPaneLayout { }
    public interface DockingPaneOptions : IDockingPaneOptions { }
    public interface DockingPanePaintManager : IDockingPanePaintManager { }
    public interface DockingPaneTrackSize : IDockingPaneTrackSize { }
    public interface PaneContainer : IPaneContainer { }
}
