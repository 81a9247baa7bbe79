using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;
using System.Collections.Generic;

namespace zalteNia
{
    /// <summary>
    /// All Panes componenet components of Ice Breaker derived from this component
    /// Generally containing the link to AxControl OCX
    /// </summary>
    [Guid("00595D52-F9B2-4150-9EC7-1AF98402D223")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetPaneComponent: IComponentInterface
    {
        /// <summary>
        /// Create the containing component 
        /// </summary>
        /// <returns>true if successful</returns>
        bool Create();

        /// <summary>
        /// Dispose the containing pane control  interface 
        /// </summary>
        new void Dispose();
        
        /// <summary>
        /// Return the number of Rows specified when the Pane were created
        /// </summary>
        int Rows { get; }

        /// <summary>
        /// Return the number of Columns specified when the Pane were created
        /// </summary>
        int Columns { get; }

        /// <summary>
        /// Return the title of the pane
        /// </summary>
        string Title { get; set; }
        /// <summary>
        /// Renders again the specified Geometry
        /// </summary>
        /// <param name="geometryId">ShortId of the Geometry to refresh</param>
        /// <param name="projectId">Database id from the project</param>
        bool RedrawGeometries(string geometryId, string projectId);

        /// <summary>
        /// Renders again the specified modes
        /// </summary>
        /// <param name="modeIds">ShortId of the Modes to refresh, null to refresh all</param>
        /// <param name="workspaceId">Database id from the workspaces</param>
        /// <param name="database">Database id from the project</param>
        bool RedrawModes(List<string> modeIds, string workspaceId, string database);
        
        /// <summary>
        /// Intialize the component the desired controller type
        /// </summary>
        /// <param name="controlType">The controller Type, Auto or Manual</param>
        /// <returns></returns>
        bool Init3D(eControlType controlType);

        /// <summary>
        /// Redeclares the AttachToPanel signature from INetPane, so a pane can forward the call to
        /// its component unchanged.
        /// </summary>
        bool AttachToPanel(int paneId);
        
        /// <summary>
        /// Intialize the component the desired controller type
        /// </summary>
        /// <param name="controlType">The controller Type, Auto or Manual</param>
        /// <returns></returns>
        bool InitGPSViewer(eControlType controlType);
    }
}
