/*
 * Stores and restores the docking pane state of the pages manager as a string inside the layout
 * XML. Serialize takes the state string from the manager's DockingPane and wraps it as
 * DockingPanes/DockingPane. Deserialize searches ElementRoot, which CNetLayout.Open sets, for a
 * DockingPane element and loads its text back into the manager. Both do nothing until
 * DockingPanesManager has been set, and Deserialize also needs ElementRoot.
 */
#region ************************************************************
#region CNetLayoutDockingPanes Class
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.InteropServices;

using System.Xml.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;


using System.Windows.Forms;

using XtremeCommandBars;
using ELSAVIO.Common.Logging;

namespace syraRio
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("2721B915-646F-471a-84EE-8B1581953CEC")]
	[ComVisible(true)]
    public class CNetLayoutDockingPanes : zalteNia.INetLayoutDockingPanes
	{
		#region ************************************************************
        private const string _cDockingPaneSettingsRoot = "DockingPanes";
        private const string _cDockingPaneSettings = "DockingPane";
        /// <summary>
        /// Holds the root of the whole loaded document, so the lookup in Deserialize searches every
        /// section's elements.
        /// </summary>
        private XElement _ElementRoot;
        private zalteNia.INetMainframePagesManager _DockingPanesManager;
        public object DockingPanesManager
        {
            get { return _DockingPanesManager; }
            // An object that is not a pages manager is stored as null, which turns Serialize and
            // Deserialize into no-ops.
            set { _DockingPanesManager = value as zalteNia.INetMainframePagesManager; }
        }
        public XElement ElementRoot
        {
            get { return _ElementRoot; }
            set { _ElementRoot = value; }
        }
		#endregion ************************************************************
		
		
        #region ************************************************************
        /// <summary>
        /// Returns null when there is no manager or the saved state string is empty;
        /// CNetLayout.Save then adds nothing for the docking panes.
        /// </summary>
        public XElement Serialize()
        {
            XElement xDockingPaneSettingsRoot = null;
            XElement xDockingPaneSettings = null;
            String bListFiguresContentInfo = String.Empty;

            if (_DockingPanesManager != null)
            {
                bListFiguresContentInfo = _DockingPanesManager.DockingPane.SaveStateToString();
                if (!string.IsNullOrEmpty(bListFiguresContentInfo))
                {
                    xDockingPaneSettings = new XElement(_cDockingPaneSettings);
                    if (xDockingPaneSettings != null)
                    {
                        // Setting Value stores the state string as escaped text content, so any
                        // markup characters it holds survive the round trip.
                        xDockingPaneSettings.Value = bListFiguresContentInfo;

                        xDockingPaneSettingsRoot = new XElement(_cDockingPaneSettingsRoot);
                        if (xDockingPaneSettingsRoot != null)
                        {///------------------------------------------------------------
                            xDockingPaneSettingsRoot.Add(xDockingPaneSettings);
                        }///------------------------------------------------------------
                    }
                }
            }
            return xDockingPaneSettingsRoot;
        }
        #endregion ************************************************************


        #region ************************************************************
        /// <summary>
        /// Returns false when the manager, the root or any DockingPane element is missing, or when
        /// the first match has empty text. It returns true once the first match's state has been
        /// loaded.
        /// </summary>
        public bool Deserialize()
        {
            bool bFound = false;
            string bListFiguresContentInfo = string.Empty;

            if (_DockingPanesManager != null)
            {
                if (_ElementRoot != null)
                {
                    // Descendants finds matching elements at any depth, in document order; only
                    // the first one is used.
                    IEnumerable<XElement> xListFiguresContentInfo = (from iResults in _ElementRoot.Descendants(_cDockingPaneSettings)
                                                                     select iResults);

                    if (xListFiguresContentInfo != null)
                    {
                        if (xListFiguresContentInfo.Count() > 0)
                        {
                            foreach (XElement xResults in xListFiguresContentInfo)
                            {
                                // This check always passes, because Descendants has already
                                // filtered by this name.
                                if (xResults.Name == _cDockingPaneSettings)
                                {
                                    bListFiguresContentInfo = xResults.Value;
                                    if (string.IsNullOrEmpty(bListFiguresContentInfo)) return bFound;
                                    _DockingPanesManager.DockingPane.LoadStateFromString(bListFiguresContentInfo);
                                    break;
                                }
                            }

                            bFound = true;
                        }
                    }
                }
            }
            return bFound;
        }
        #endregion ************************************************************
    }
}
#endregion CNetLayoutDockingPanes Class
#endregion ************************************************************
