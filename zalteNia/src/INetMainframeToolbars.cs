/*
 * Dispatch contract over the main window's command-bar toolbars. Looking up a toolbar by name
 * gives a long id, and that id then addresses buttons by key to check, enable, show or query them.
 * Toolbars can also be shown or hidden by name, combo boxes fetched as objects, the command bar
 * fetched by id, and recorder buttons cleared and flushed.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using XtremeCommandBars;

namespace zalteNia
{
    [ComVisible(true)]
    [Guid("28A9869F-784C-4075-95BC-43C322D3DCD3"),
        InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetMainframeToolbars
    {
        /// <summary>
        /// The returned id is what the button methods expect as lToolbarID, and GetToolBarByBarID
        /// turns it back into the command bar.
        /// </summary>
        long GetToolbarID(string strToolbarName);

        bool SetToolbarVisible(string strName, bool bVisible);

        bool IsToolbarVisible(string strName);

        bool SetToolbarButtonByKeyCheck(long lToolbarID, string strButtonKey, bool bCheck);

        bool EnableToolbarButtonByKey(long lToolbarID, string strButtonKey, bool bEnable);
        bool GetToolbarButtonByKeyCheck(long lToolbarID, string strButtonKey);
        bool IsEnableToolbarButtonByKey(long lToolbarID, string strButtonKey);
        bool ShowToolbarButtonByKey(long lToolbarID, string strButtonKey, bool bVisible);
		/// <summary>
		/// This overload also takes the main image list by ref and an icon suffix string, on top of
		/// the plain three-argument form.
		/// </summary>
		bool ShowToolbarButtonByKey(long lToolbarID, string strButtonKey, bool bVisible, ref System.Windows.Forms.ImageList mainImageList, string iconAppendice);
        Object GetComboBoxCtrl(string strToolbarName, string strComboBoxName);
        Object ChartPickerBarControl { get; }
        Object ChartPickerControl { get; }
        bool IsAcquisitionRunning { get; set; }
        CommandBar GetToolBarByBarID(long toolbarID);
        void ClearRecorderToolbarButtons();
        void FlushRecorderToolbarButtons();
    }
}
