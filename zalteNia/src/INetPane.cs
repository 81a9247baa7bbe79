using ELSAVIO.Common.Enums;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Definition of a NetPane, a NetPane may contain more then one NetComponent. A NetPane can be attached
    /// to main window docking pane
    /// </summary>
    [Guid("B61B98B3-7AC5-4fb2-8F57-1CA736171F3B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetPane
    {
        /// <summary>
        /// Create the pane based on the parameters passed
        /// </summary>
        /// <param name="Manager">Reference of the main interface <see cref="INetManager"/></param>
        /// <param name="lPageNumber">number of the pane</param>
        /// <param name="iRows">rows of the component to be created </param>
        /// <param name="iColumns"> number of columns of the component to be created</param>
        /// <param name="ControlType">Controller manual or automatic</param>
        /// <param name="Name">name of the netcomponent</param>
        /// <param name="ProgId">internal prog id of components supported actually by Ice-Breaker</param>
        /// <param name="strTitle">title of the pane</param>
        /// <returns></returns>
        bool Create(ref INetManager Manager, long lPageNumber, int iRows, int iColumns, eControlType ControlType, string Name, string ProgId, string strTitle);

        /// <summary>
        /// Gets or sets if Alert Page Invoked has been activated and Show Application Screen.
        /// </summary>
        bool AlertPageInvoked { get; set; }

        /// <summary>
        /// Returns the underlying window handler
        /// </summary>
        int hWnd { get; }

        /// <summary>
        /// Returns the component Object.
        /// </summary>
        INetPaneComponent Component { get; }

        /// <summary>
        /// Returns the Pane's page number
        /// </summary>
        long Number { get; }

        /// <summary>
        /// Closes the current pane and the containing component
        /// </summary>
        /// <returns>true if closed successfully</returns>
        bool Close();

        /// <summary>
        /// Pass the title to the pane. Used when we create give from "named=True" in a .amd
        /// </summary>
        string Title { set; }

        /// <summary>
        /// Attaches this pane to the given docking panel.
        /// </summary>
        /// <param name="paneId"></param>
        bool AttachToPanel(int paneId);

        /// <summary>
        /// Get the storage containing Component Position, sizes and dockingOption
        /// </summary>
        /// <returns>INetStorage containg the information</returns>
        INetStorage GetComponentLayout();
        
        /// <summary>
        /// Returns the eControlType (Auto Or Manual)
        /// </summary>
        eControlType ControlType { get; }

    }
}
