/*
 * Forwards toolbar queries and changes to a command-bar toolbar object supplied through
 * SetToolbar. Before it is set, the ID query gives -1, the bar lookup gives null and the other
 * calls report false. A few members return fixed values or do nothing, and IsAcquisitionRunning
 * only stores the value it is given.
 */
using System;
using System.Windows.Forms;
using alroTia;
using XtremeCommandBars;
using zalteNia;

namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// The main window's toolbars for the manager: hands each call to the toolbars built on the
    /// command bars (alroTia.ClsToolbars), once they are set.
    /// </summary>
    public class CNetMainframeToolbars : INetMainframeToolbars
    {
        /// <summary>
        /// Null until SetToolbar runs; the forwarding members check for null before each call.
        /// </summary>
        private ClsToolbars _toolbars = null;

        public void SetToolbar(ClsToolbars toolbars)
        {
            _toolbars = toolbars;
        }

        public long GetToolbarID(string strToolbarName)
        {
            // -1 stands for "no toolbars yet" and should not be taken for a toolbar ID.
            return _toolbars != null ? _toolbars.GetToolbarID(strToolbarName) : -1;
        }

        public bool SetToolbarVisible(string strName, bool bVisible)
        {
            // False has two causes: the toolbars are not set yet, or the toolbar object itself
            // returned false.
            return _toolbars != null && _toolbars.SetToolbarVisible(strName, bVisible);
        }

        public bool IsToolbarVisible(string strName)
        {
            return _toolbars != null && _toolbars.IsToolbarVisible(strName);
        }

        public bool SetToolbarButtonByKeyCheck(long lToolbarID, string strButtonKey, bool bCheck)
        {
            return _toolbars != null && _toolbars.SetToolbarButtonByKeyCheck(lToolbarID, strButtonKey, bCheck);
        }

        public bool EnableToolbarButtonByKey(long lToolbarID, string strButtonKey, bool bEnable)
        {
            return _toolbars != null && _toolbars.EnableToolbarButtonByKey(lToolbarID, strButtonKey, bEnable);
        }

        public bool GetToolbarButtonByKeyCheck(long lToolbarID, string strButtonKey)
        {
            return _toolbars != null && _toolbars.GetToolbarButtonByKeyCheck(lToolbarID, strButtonKey);
        }

        public bool IsEnableToolbarButtonByKey(long lToolbarID, string strButtonKey)
        {
            return _toolbars != null && _toolbars.IsEnableToolbarButtonByKey(lToolbarID, strButtonKey);
        }

        public bool ShowToolbarButtonByKey(long lToolbarID, string strButtonKey, bool bVisible)
        {
            return _toolbars != null && _toolbars.ShowToolbarButtonByKey(lToolbarID, strButtonKey, bVisible);
        }

        public bool ShowToolbarButtonByKey(long lToolbarID, string strButtonKey, bool bVisible, ref ImageList mainImageList, string iconAppendice)
        {
            // The image list and icon suffix are ignored; visibility is set exactly as in the
            // shorter overload.
            return ShowToolbarButtonByKey(lToolbarID, strButtonKey, bVisible);
        }

        /// <summary>The viewer's toolbars hold no combo boxes.</summary>
        public object GetComboBoxCtrl(string strToolbarName, string strComboBoxName)
        {
            return null;
        }

        public object ChartPickerBarControl
        {
            get { return null; }
        }

        public object ChartPickerControl
        {
            get { return null; }
        }

        /// <summary>
        /// Stored here only and never passed on to the toolbar object.
        /// </summary>
        public bool IsAcquisitionRunning { get; set; }

        public CommandBar GetToolBarByBarID(long toolbarID)
        {
            // Null until SetToolbar runs, or when the toolbar object finds no bar with that ID.
            return _toolbars != null ? _toolbars.GetToolBarByBarID(toolbarID) : null;
        }

        /// <summary>The viewer has no recorder buttons.</summary>
        public void ClearRecorderToolbarButtons()
        {
        }

        public void FlushRecorderToolbarButtons()
        {
        }
    }
}
