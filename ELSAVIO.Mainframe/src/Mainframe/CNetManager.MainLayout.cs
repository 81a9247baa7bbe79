using System.Collections.Generic;
using syraRio;
using ELSAVIO.Common.Enums;
using zalteNia;

namespace ELSAVIO.Mainframe
{
    public partial class CNetManager
    {
        /// <summary>The main window's docking layout, set when the layout is given its manager.</summary>
        internal CNetMainLayout NetMainLayout
        {
            set { _NetMainLayout = value; }
        }

        /// <summary>
        /// The tools' tab windows under the interface's tuple names (same entries as TabWindows).
        /// </summary>
        Dictionary<string, (string toolbarGUID, string contextTabGUID, int contextId, int tabIndex)> INetManager.TabWindows
        {
            get { return TabWindows; }
        }

        /// <summary>
        /// The layout of the main window (command bars, docking panes, window) and its components,
        /// stored in and read from syraRio's layout file.
        /// </summary>
        private CNetLayout CreateLayout()
        {
            CNetLayout layout = new CNetLayout();
            CNetMainframe mainframe = netMainframe as CNetMainframe;
            layout.Initialize(netMainframe?.MainDockingPaneManager, mainframe?.CommandBars, netMainframe?.ViewersManager, netMainframe?.Window);
            return layout;
        }
    }
}
