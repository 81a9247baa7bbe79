// Stand-in for interface types of the command bars' type library (XtremeCommandBars) that the
// part's interop files name but do not hold. Nothing calls them; they only let those
// files compile.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("AxXtremeCommandBars")]

namespace XtremeCommandBars
{
    public interface CommandBarGallery { }
    public interface CommandBarGalleryItem { }
    public interface DataObject { }
    public interface FrameShadow { }
    public interface PropExchange { }
    public interface RecentFileList { }
    public interface IToolTipContext { }
    public interface ToolTipContext : IToolTipContext { }
    public interface ITabWorkspace { }
    public interface ITabWorkspaceEvents_Event { }
    public interface TabWorkspace : ITabWorkspace, ITabWorkspaceEvents_Event { }
    public interface ITabToolBarEvents_Event { }

    /// <summary>
    /// The command bars object as a type; AxCommandBars is one.
    /// </summary>
    public interface CommandBars { }
}
