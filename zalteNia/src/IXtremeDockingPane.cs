/*
 * Two IDispatch-only COM contracts: a docking pane that saves its state to a string and loads it
 * back, and the pane's options with a HideClient flag.
 */
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid( "FEE2C534-1E75-467c-943D-9CDAFC03CD0E" )]
    [InterfaceType( ComInterfaceType.InterfaceIsIDispatch )]
    [ComVisible( true )]
    public interface IXtremeDockingPane
    {
        IXtremeDockingPaneOptions Options { get; }
        string SaveStateToString();
        bool LoadStateFromString( string strXml );
    }

    [Guid( "1C594029-6B25-471b-A86A-30CD3B0D93C1" )]
    [InterfaceType( ComInterfaceType.InterfaceIsIDispatch )]
    [ComVisible( true )]
    public interface IXtremeDockingPaneOptions
    {
        bool HideClient { get; set; }
    }
}
