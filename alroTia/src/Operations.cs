/*
 * Drives the menu bar, standard toolbars, tabbed setup toolbar and status bar of a host form's
 * command bars control, and turns control clicks into calls on callback fields that the host
 * assigns. Menu and toolbar work is handed to a ClsMenus, a ClsToolbars and a SetupToolbar held in
 * fields, so CreateMenus must run before any menu lookup, and CreateToolbarsInit must run before
 * CreateToolbarsCreate and the other toolbar methods. ClicEvent_Execute sorts each click into a
 * tab step, a menu item, a combo box or a toolbar button, and forwards it through the matching
 * delegate. CreateStatusBar adds panes with fixed IDs 0 to 8, and the Update and Show methods
 * later write to those same IDs, so the meaning of each ID is shared by all of them.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using zalteNia;
using renveNia;
using lorbeVio;
using ELSAVIO.Common.Hardware;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common;
using AxXtremeCommandBars;
using XtremeCommandBars;
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Runtime.CompilerServices;


using StatusBar = XtremeCommandBars.StatusBar;

namespace alroTia
{
	/// <summary>
	/// The fixed GUID keeps the class identity stable for COM clients, and AutoDual exposes every
	/// public member through a dual interface, so both late-bound and early-bound callers can reach
	/// the methods and delegate fields below.
	/// </summary>
	[Guid("7161798D-0612-4ddd-9EC2-F84FC5EC3A5F")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	public class Operations
	{
		#region "Constructor"
		/// <summary>
		/// Clears the five callback fields. Every dispatcher method tests its field for null, so no
		/// host callback fires until the host assigns one after construction.
		/// </summary>
		public Operations()
		{
            ToolbarItemClickEvent = null;
            ComboBoxItemClickEvent = null;
            MenuItemClickEvent = null;
            TabToolbarItemClickEvent = null;
            ToolbarItemChartSelectorEvent = null;
        }
		#endregion

		#region "Dll Events"
		/// <summary>
		/// Public delegate field rather than an event, so the host assigns or replaces it directly.
		/// ToolbarItemClick invokes it with the ProgId and the quote-stripped Action of the clicked
		/// toolbar button.
		/// </summary>
		public ToolbarItemClickDelegate ToolbarItemClickEvent;

        /// <summary>
        /// ClicEvent_Execute always passes bVisible as true and leaves bDetachedWindow at its
        /// default of false.
        /// </summary>
        public delegate void ToolbarItemClickDelegate(string strProgId,
                                    bool bVisible,
                                    string strArguments,
                                    bool bDetachedWindow);

        /// <summary>
        /// Receives the bar ID and control index of a combo-box or drop-down control, taken from
        /// the clicked control by ClicEvent_Execute.
        /// </summary>
        public ComboBoxItemClickDelegate ComboBoxItemClickEvent;

        /// <summary>
        /// Both values arrive as long and are narrowed inside a checked block, so any value outside
        /// the int range throws before this delegate is called.
        /// </summary>
        public delegate void ComboBoxItemClickDelegate(int tbID,
                                                       int toolID);

        /// <summary>
        /// Raised for menu-rooted items, with either the control's Category and Parameter or the
        /// Name, ProgId and Action of the menu item found by GetMenuItemInfo.
        /// </summary>
        public MenuItemClickDelegate MenuItemClickEvent;

        public delegate void MenuItemClickDelegate(string strName,
                                    string strProgId,
                                    string strArguments);

        /// <summary>
        /// Receives the tab category and the step name, which is the clicked control's
        /// DescriptionText.
        /// </summary>
        public TabToolbarItemClickDelegate TabToolbarItemClickEvent;

        public delegate void TabToolbarItemClickDelegate(string strTab,
                                            string strItem);


        /// <summary>
        /// The table-size picker cancel handler and selection handler both forward to this one
        /// field, so the receiver tells them apart only by bCancelled.
        /// </summary>
        public ToolbarItemChartSelectorDelegate ToolbarItemChartSelectorEvent;

        public delegate void ToolbarItemChartSelectorDelegate(int iRow, int iColumn, bool bCancelled);
        #endregion

        #region "Class Members"
        private readonly bool m_bToolbars;
		private readonly bool m_bMenus;
		private readonly bool m_bStatusBar;

		/// <summary>
		/// Created by CreateMenus. SetMenuItemCheck, SetMenuItemEnabled, GetMenuItemInfo and
		/// AddCheckBoxIcon use it without a null test, so CreateMenus must succeed first.
		/// </summary>
		private ClsMenus m_Menus;
		/// <summary>
		/// Created only by CreateToolbarsInit. CreateToolbarsCreate returns false while this is
		/// null, and LockToolbars, ClicEvent_Execute and the positioning and initialisation methods
		/// require it to be set.
		/// </summary>
		private ClsToolbars m_Toolbars;
		/// <summary>
		/// Created lazily, either by CreateTabbedToolbars or by the SetupToolbar property. Both
		/// share this one instance.
		/// </summary>
		private SetupToolbar m_SetupToolbar;

	    private AxCommandBars _MainCommandBars;

        /// <summary>
        /// These style codes go through ClsToolbars.GetNewToolbarItemStyle, and the result is
        /// compared with a control's Type to detect combo-box and drop-down controls, both in
        /// ClicEvent_Execute and in UpdateUIAnalyzerGeometryPoints.
        /// </summary>
        internal const long TCOMBOBOX = 16;
        internal const long TDROPDOWNLIST = 9;

		#endregion

		#region "Menus"
        /// <summary>
        /// Returns true only when both the form and the command bars are non-null. Each call builds
        /// a fresh ClsMenus that replaces the previous one, then attaches the form's MDI client
        /// area to the command bars.
        /// </summary>
        public bool CreateMenus(Form EoForm,
                                AxXtremeCommandBars.AxCommandBars MainCommandBars,
                                INetMenus Menus,
                                ref ImageList MainImageList)
        {
			bool bCreateMenusRet = false;
			if (EoForm != null)
            {
				if (MainCommandBars != null)
                {
					m_Menus = new ClsMenus();
					if (m_Menus != null)
                    {
						// The interface argument is cast to the concrete CNetMenus, so passing any
						// other INetMenus implementation throws InvalidCastException.
						m_Menus.Init((CNetMenus) Menus);
                        // The handler methods are wrapped in delegate locals because CreateMenuBar
                        // takes them by ref, and a ref argument must be a variable.
                        renveNia.TableSizePickerViewer.TableSizePickerCancelHandler cancelHandler = ChartTablePickerCancelHandler;
                        renveNia.TableSizePickerViewer.TableSizePickerSelectionHandler selectionHandler = ChartTablePickerSelectionHandler;
						m_Menus.CreateMenuBar(MainCommandBars,
                                             ref MainImageList,
                                             ref cancelHandler,
                                             ref selectionHandler);
                        //register MDIClient for Xtreme UI
                        foreach (Control ctrl in EoForm.Controls) {
                            // An exact type match is used, so a control derived from MdiClient
                            // would not be registered. ToInt32 narrows the window handle to the
                            // int form the command bars API takes.
                            if (ctrl.GetType() == typeof(MdiClient)) {
                                MainCommandBars.SetMDIClient(ctrl.Handle.ToInt32());
                            }
                        }
                        // Success does not depend on an MdiClient being found among the form's
                        // controls.
                        bCreateMenusRet = true;
                    }
                }
            }

            return bCreateMenusRet;
		}

        /// <summary>
        /// Updates two things: the check state stored for the category in ClsMenus, and the checked
        /// state of the command bar controls in that category. Both must change together so they
        /// stay in step.
        /// </summary>
        public void SetMenuItemCheck(AxXtremeCommandBars.AxCommandBars MainCommandBars,
							  string strItemCategory,
							  bool bCheck)
		{
			m_Menus.SetMenuItemChecked(strItemCategory, bCheck);
			m_Menus.SetMenuItemCheckByCategory(MainCommandBars, strItemCategory, bCheck);
		}

		/// <summary>
		/// Enables or disables every menu control in the given category. Requires CreateMenus to
		/// have run.
		/// </summary>
		public void SetMenuItemEnabled(ref AxCommandBars MainCommandBars,
							    string strItemCategory,
							    bool bEnable)
		{
			m_Menus.SetMenuItemEnableByCategory(ref MainCommandBars, strItemCategory, bEnable);
		}

		/// <summary>
		/// Returns false, doing nothing, unless the command bars, the menus definition and the
		/// existing ClsMenus are all present. The same picker handlers are passed again, so rebuilt
		/// recent-file items keep the chart picker wiring.
		/// </summary>
		public bool RefreshMostRecentFilesSection(AxXtremeCommandBars.AxCommandBars MainCommandBars,
												  INetMenus Menus,
                                                  ref ImageList MainImageList,
                                                  string mruMenuItemName,
                                                  int IdRange)
		{
			bool functionReturnValue = false;
			if (MainCommandBars != null && Menus != null && m_Menus != null) 
			{
				renveNia.TableSizePickerViewer.TableSizePickerCancelHandler cancelHandler = ChartTablePickerCancelHandler;
				renveNia.TableSizePickerViewer.TableSizePickerSelectionHandler selectionHandler = ChartTablePickerSelectionHandler;
				functionReturnValue = m_Menus.RefreshMostRecentFilesSection(MainCommandBars, (CNetMenus)Menus, ref MainImageList, mruMenuItemName, IdRange, ref cancelHandler, ref selectionHandler);
			}
			return functionReturnValue;
		}
		#endregion

		#region "Toolbars"
		/// <summary>
		/// This is the second phase of toolbar setup and returns false until CreateToolbarsInit has
		/// created m_Toolbars. It remembers the command bars, shows the created toolbars, makes the
		/// seven named bars visible, resets the start button and then docks the bars in their
		/// default row.
		/// </summary>
		public bool CreateToolbarsCreate(Form EoForm, ref AxCommandBars MainCommandBars,
		                                 ref AxXtremeCommandBars.AxImageManager MainSetupImageManager,
		                                 ref ImageList MainImageList)
        {
            bool bCreateToolbarsCreateRet = false;
            
			if (m_Toolbars != null) 
			{
				_MainCommandBars = MainCommandBars;

                renveNia.TableSizePickerViewer.TableSizePickerCancelHandler cancelHandler = ChartTablePickerCancelHandler;
                renveNia.TableSizePickerViewer.TableSizePickerSelectionHandler selectionHandler = ChartTablePickerSelectionHandler;
                m_Toolbars.ShowCreate(ref MainSetupImageManager, ref MainImageList, ref cancelHandler, ref selectionHandler);

				// The names must match toolbar names registered in ClsToolbars. "Logo" is made
				// visible here but is not locked by LockToolbars.
				m_Toolbars.SetToolbarVisible("Analyzer", true);
				m_Toolbars.SetToolbarVisible("Layout", true);
				m_Toolbars.SetToolbarVisible("View", true);
				m_Toolbars.SetToolbarVisible("Tool", true);
				m_Toolbars.SetToolbarVisible("File", true);
				m_Toolbars.SetToolbarVisible("Logo", true);

				m_Toolbars.SetToolbarVisible("Help", true);
				
				//for {Start Acq" to be initialized in "{Ready to Start}" mode by default
				InitReadyToStartMode();
				// Positioning runs after the visibility calls because SetDefaultToolbarsPosition
				// skips most of its chain when the Analyzer bar is not visible. Its result is
				// ignored, so this method still returns true when a bar is missing.
				SetDefaultToolbarsPosition(EoForm, MainCommandBars);

                bCreateToolbarsCreateRet = true;
            }
            return bCreateToolbarsCreateRet;
		}

		/// <summary>
		/// Locks or unlocks six named toolbars. "Logo" is not in this list, so it keeps its current
		/// lock state.
		/// </summary>
		public void LockToolbars(bool bLock)
		{
			m_Toolbars.SetLockToolbars("Analyzer", bLock);
			m_Toolbars.SetLockToolbars("Layout", bLock);
			m_Toolbars.SetLockToolbars("View", bLock);
			m_Toolbars.SetLockToolbars("Tool", bLock);
			m_Toolbars.SetLockToolbars("File", bLock);

			m_Toolbars.SetLockToolbars("Help", bLock);
		}

        /// <summary>
        /// This is the first phase of toolbar setup. It replaces any earlier ClsToolbars, binds it
        /// to the command bars with the bShow flag, and shows the initial toolbars. It always
        /// returns true.
        /// </summary>
        public bool CreateToolbarsInit(ref AxCommandBars MainCommandBars,
                                       ref AxXtremeCommandBars.AxImageManager MainSetupImageManager,
                                       ref ImageList MainImageList,
                                       bool bShow)
        {
            bool bCreateToolbarsInitRet = false;
            m_Toolbars = new ClsToolbars();
			m_Toolbars.Init(MainCommandBars, bShow);
            renveNia.TableSizePickerViewer.TableSizePickerCancelHandler cancelHandler = ChartTablePickerCancelHandler;
            renveNia.TableSizePickerViewer.TableSizePickerSelectionHandler selectionHandler = ChartTablePickerSelectionHandler;
			m_Toolbars.ShowInit(ref MainSetupImageManager, ref MainImageList, ref cancelHandler, ref selectionHandler);

            bCreateToolbarsInitRet = true;
            return bCreateToolbarsInitRet;
		}
		
		#endregion

		#region "StatusBar"
        /// <summary>
        /// Adds the status panes in a fixed ID layout that the other status methods rely on: 0
        /// averages, 1 triggering, 2 sequencing, 3 throughput, 4 hardware label, 5 mode and status,
        /// 6 overload, 7 progress bar and 8 battery. Panes 0 to 3 and 5 start hidden, and
        /// ActivateStatusInformationInStatusBar shows them. The method always returns true.
        /// </summary>
        public bool CreateStatusBar(AxCommandBars MainCommandBars,
                                    System.Windows.Forms.ProgressBar progressBar,
                                    bool batteryStatusVisible,
                                    IntPtr batteryStatusHandle,
                                    long batteryStatusWidth)
        {
            bool bCreateStatusBarRet = false;

            // MainCommandBars must be non-null, because its StatusBar is read without a test.
            StatusBar statusBar = MainCommandBars.StatusBar;
            statusBar.Visible = true;
            StatusBarPane statusBarPane;

            // Averages
            statusBarPane = statusBar.AddPane(0);
            if (statusBarPane != null)
            {
                statusBarPane.Style = XTPStatusPaneStyle.xtpStatusPaneNormal;
                statusBarPane.Text = "";
                statusBarPane.ToolTip = "Averages Info";
                statusBarPane.Visible = false;
            }

            // Record State
            statusBarPane = statusBar.AddPane(1);
            if (statusBarPane != null)
            {
                statusBarPane.Style = XTPStatusPaneStyle.xtpStatusPaneNormal;
                statusBarPane.Text = "";
                statusBarPane.ToolTip = "Triggering";
                statusBarPane.Visible = false;
            }

            // Sequencing
            statusBarPane = statusBar.AddPane(2);
            if (statusBarPane != null)
            {
                statusBarPane.Style = XTPStatusPaneStyle.xtpStatusPaneNormal;
                statusBarPane.Text = "";
                statusBarPane.ToolTip = "Sequencing";
                statusBarPane.Visible = false;
            }

            // Disk Information
            statusBarPane = statusBar.AddPane(3);
            if (statusBarPane != null)
            {
                statusBarPane.Style = XTPStatusPaneStyle.xtpStatusPaneNormal;
                statusBarPane.Text = "";
                statusBarPane.ToolTip = "Throughput Info";
                statusBarPane.Visible = false;
            }

            // Hardware
            string driverPath = ELSAVIO.Common.XMLUse.Current.E1432FileFromRegistry.ToLower();
            string hardware = string.Empty;

            if (driverPath.Contains("dummy_acq")) {
                // When SimulatedHardware is 0, the simulated hardware type comes from the frontend
                // configuration file. Any other value keeps only the plain simulated-mode text.
                short hardwareType = (short)ELSAVIO.Common.XMLUse.Current.SimulatedHardware;
                hardware = "Simulated hardware mode";

                if (hardwareType == 0) {
                    // With the special manual flag set, the simulated prefix is dropped so that
                    // only the type name remains. Otherwise " - " separates the prefix from the
                    // type name. A type matching neither branch leaves just the prefix and
                    // separator, or an empty string.
                    if (ELSAVIO.Common.XMLUse.Current.GUISpecialManualVersion) {
                        hardware = "";
                    } else {
                        hardware += " - ";
                    }
                    hardwareType = (short)FrontendConfiguration.GetHardwareType(FrontendConfiguration.ReadFrontendArrayFromFile(FrontendConfiguration.strCurrentFrontendConfigFilePath));

                    if (hardwareType == (short)Hardware.HardwareType.VibPilot) {
                        hardware += "obnero VibPilot/VibRunner/VibMobile";
                    } else if (hardwareType == (short)Hardware.HardwareType.Spectrum) {
                        hardware += "Spectrum";
                    }
                }
            } else if (driverPath.Contains("\\vibpilot_acq\\")) {
                hardware = "obnero VibPilot/VibPilot-E (USB)";
            } else if (driverPath.Contains("\\vibrunner_acq\\")) {
                hardware = "obnero VibPilot/VibRunner/VibMobile (Ethernet)";
            } else if (driverPath.Contains("ni_acq")) {
                hardware = "National Instruments hardware";
            } else if (driverPath.Contains("agilent_acq") | (driverPath.Contains("hpe1432_32") | driverPath.Contains("vt1432_32"))) {
                hardware = "Agilent hardware";
            } else if (driverPath.Contains("spectrum_acq")) {
                hardware = "Spectrum Instrumentation hardware";
            } else if (driverPath.Contains("audio_acq")) {
                hardware = "Audio device";
            }

            // The hardware pane is the only pane made visible immediately, and it has no tooltip.
            statusBarPane = statusBar.AddPane(4);
            if (statusBarPane != null) {
                statusBarPane.Style = XTPStatusPaneStyle.xtpStatusPaneNormal;
                statusBarPane.Text = hardware;
                statusBarPane.ToolTip = "";
                statusBarPane.Visible = true;
            }

            // ScModeStr
            statusBarPane = statusBar.AddPane(5);
            if (statusBarPane != null) {
                statusBarPane.Style = XTPStatusPaneStyle.xtpStatusPaneNormal;
                statusBarPane.Text = "";
                statusBarPane.ToolTip = "Status";
                statusBarPane.Visible = false;
            }

            // Overload
            statusBarPane = statusBar.AddPane(6);
            // Only width, visibility and tooltip are set on the overload pane. Its style and text
            // are left at the control's defaults.
            if (statusBarPane != null) {
                statusBarPane.Width = 100;
                statusBarPane.Visible = false;
                statusBarPane.ToolTip = "Overload";
            }

            //progressbar and battery status are the last 2 panel of the statusbar:
            // Progress Bar
            statusBarPane = MainCommandBars.StatusBar.AddPane(7); 
            statusBarPane.Handle = progressBar.Handle.ToInt32();
            statusBarPane.Width = 100;

            // The battery pane is added only when the caller asks for it. Its width arrives as
            // long and is cast to int.
            if (batteryStatusVisible)
            {
                // Battery (Visible only if AC power is not plugged in)
                statusBarPane = MainCommandBars.StatusBar.AddPane(8);
                statusBarPane.Handle = batteryStatusHandle.ToInt32();
                statusBarPane.Width = (int)batteryStatusWidth;
            }

            // Called once, after every pane has been added.
            Win32Api.AllocateBarID(MainCommandBars);

            bCreateStatusBarRet = true;
            return bCreateStatusBarRet;
        }

        /// <summary>
        /// Adds pane 14, which lies outside the 0 to 8 layout and so is never touched by the other
        /// status methods. It is styled as a clickable button on a light cyan background, converted
        /// to a Win32 colour value by ColorTranslator.ToWin32. It always returns true.
        /// </summary>
        public bool AddUpdateAvailableToStatusBar(AxCommandBars MainCommandBars) {
            // used by messaging system to notify user an update is available with more info

            bool AddScStatusBarTimeActualRet = false;

            StatusBarPane statusBarPane;

            statusBarPane = MainCommandBars.StatusBar.AddPane(14);

            if (statusBarPane != null) {
                statusBarPane.Text = "Update available";
                statusBarPane.ToolTip = "";
                statusBarPane.BackgroundColor = (uint)ColorTranslator.ToWin32(mpColors.mpCyanLight);
                statusBarPane.Button = true;
                statusBarPane.Visible = true;
            }

            AddScStatusBarTimeActualRet = true;
            return AddScStatusBarTimeActualRet;
        }

        /// <summary>
        /// Shows or hides panes 0, 1, 2, 3, 5 and 7 together. It leaves the hardware pane 4, the
        /// overload pane 6, the battery pane 8 and the update pane 14 unchanged. The status bar
        /// itself is made visible either way, and the method always returns true.
        /// </summary>
        public bool ActivateStatusInformationInStatusBar(AxCommandBars MainCommandBars, bool bVisible)
		{
			bool functionReturnValue = false;
			bool bRetval = false;
			
			StatusBar statusBar = MainCommandBars.StatusBar;
			statusBar.Visible = true;

			StatusBarPane statusBarPane;

			// Averages
			statusBarPane = statusBar.get_Pane(0); 
			if (statusBarPane != null)
            {
				statusBarPane.Visible = bVisible;
            }

			// Record State
			statusBarPane = statusBar.get_Pane(1); 
			if (statusBarPane != null)
            {
				statusBarPane.Visible = bVisible;
            }

			// Sequencing
			statusBarPane = statusBar.get_Pane(2); 
			if (statusBarPane != null)
            {
				statusBarPane.Visible = bVisible;
            }

			// Disk Information
			statusBarPane = statusBar.get_Pane(3);
			if (statusBarPane != null) {
				statusBarPane.Visible = bVisible;
			}

			// ScModeStr
			statusBarPane = statusBar.get_Pane(5);
			if (statusBarPane != null) {
				statusBarPane.Visible = bVisible;
			}

            // Progress Bar
			statusBarPane = statusBar.get_Pane(7);
			if (statusBarPane != null)
            {
				statusBarPane.Visible = bVisible;
            }

			bRetval = true;
			functionReturnValue = bRetval;
			return functionReturnValue;
		}

		/// <summary>
		/// Writes mode and status into pane 5, so "Acquisition" and "Running" give "Acquisition -
		/// Running". It does not change the pane's visibility, and ShowAnalyserModeStatusBar writes
		/// to the same pane.
		/// </summary>
		public bool UpdateActionStatusBar(AxCommandBars MainCommandBars, string strMode, string strStatus)
		{
			bool functionReturnValue = false;
			bool bRetval = false;
			
			StatusBar statusBar = MainCommandBars.StatusBar;
			statusBar.Visible = true;

			StatusBarPane statusBarPane;

			statusBarPane = statusBar.get_Pane(5); 
			if (statusBarPane != null)
            {
				statusBarPane.Text = strMode + " - " + strStatus; 
            }

			bRetval = true;
			functionReturnValue = bRetval;
			return functionReturnValue;
		}
		
		/// <summary>
		/// Clears the text of overload pane 6. The pane's visibility is left as it is.
		/// </summary>
		public bool UpdateOverloadStatusBar(AxCommandBars MainCommandBars)
		{
			bool functionReturnValue = false;
			bool bRetval = false;
			
			StatusBar statusBar = MainCommandBars.StatusBar;
			statusBar.Visible = true;
			StatusBarPane statusBarPane;

			statusBarPane = statusBar.get_Pane(6); 
			if (statusBarPane != null)
            {
				statusBarPane.Text = String.Empty; 
            }

			bRetval = true;
			functionReturnValue = bRetval;
			return functionReturnValue;
		}
		
		/// <summary>
		/// Writes pane 0 as the blocks text followed by the averages text, joined by " - " only
		/// when both are present. For example, "Blocks: 3/10" and "Avg: 2/5" give "Blocks: 3/10 -
		/// Avg: 2/5", averages alone give "Avg: 2/5", and both empty leave the pane blank.
		/// </summary>
		public bool UpdateAveragesStatusBar(AxCommandBars MainCommandBars, string strAverages, string strBlocks)
		{
			bool functionReturnValue = false;
			bool bRetval = false;
			
			StatusBar statusBar = MainCommandBars.StatusBar;
			statusBar.Visible = true;
			
			StatusBarPane statusBarPane;

			statusBarPane = statusBar.get_Pane(0);
            statusBarPane.Text = "";
			if (statusBarPane != null)
			{
				if (!String.IsNullOrEmpty(strBlocks))
					statusBarPane.Text = strBlocks;

                if (!String.IsNullOrEmpty(strAverages)) {
                    if ( statusBarPane.Text.Length > 0) {statusBarPane.Text = (statusBarPane.Text + " - ") ;}
                    statusBarPane.Text = (statusBarPane.Text + strAverages);
                }
            }

			bRetval = true;
			functionReturnValue = bRetval;
			return functionReturnValue;
		}
		
		/// <summary>
		/// Replaces the text of pane 1. ShowTriggeringStatusBar and ShowWorkspaceStatusBar write to
		/// the same pane, so the last call wins.
		/// </summary>
		public bool UpdateTriggeringStatusBar(AxCommandBars MainCommandBars, string strStatus)
		{
			bool functionReturnValue = false;
			bool bRetval = false;
			
			StatusBar statusBar = MainCommandBars.StatusBar;
			statusBar.Visible = true;
			StatusBarPane statusBarPane;

			statusBarPane = statusBar.get_Pane(1); 
			if (statusBarPane != null)
            {
				statusBarPane.Text = strStatus;
            }

			bRetval = true;
			functionReturnValue = bRetval;
			return functionReturnValue;
		}
		
		/// <summary>
		/// Writes pane 2 from the sequencing event data, and info must be non-null. IIf returns
		/// object, so the text is built with the late-bound Operators.AddObject.
		/// </summary>
		public bool UpdateSequencingStatusBar(AxCommandBars MainCommandBars,ThroughputSequencingEventArgs info)
		{
			bool functionReturnValue = false;
			bool bRetval = false;
			
			StatusBar statusBar = MainCommandBars.StatusBar;
			statusBar.Visible = true;
			StatusBarPane statusBarPane;

            statusBarPane = statusBar.get_Pane(2);
            if (statusBarPane != null) {
                // For example, SequenceMessage "Step 2" and PausingMessage "Paused" give
                // "Sequencing: Step 2 - Paused   (ESC to cancel)". With an empty SequenceMessage
                // the text starts at " - Paused". The cancel hint is appended even when both
                // messages are empty.
                var sText = Interaction.IIf(string.IsNullOrEmpty(info.SequenceMessage), "", "Sequencing: " + info.SequenceMessage);
                
                if (!string.IsNullOrEmpty(info.PausingMessage)) {
                    sText = Operators.AddObject(sText, " - " + info.PausingMessage);
                }

                statusBarPane.Text = Conversions.ToString(Operators.AddObject(sText, "   (ESC to cancel)"));
            }

			bRetval = true;
			functionReturnValue = bRetval;
			return functionReturnValue;
		}
		
		/// <summary>
		/// Writes pane 3. Timing details are appended only when both times are non-empty and the
		/// percentage is zero or more. For example, "Recording", "00:10", "01:00" and 16 give
		/// "Recording: 00:10/01:00 (16%)". A negative percentage leaves just the recording text.
		/// </summary>
		public bool UpdateThroughputStatusBar(AxCommandBars MainCommandBars,
											  string strRecordingInfo,
											  string strTime,
											  string strEndTime,
											  int lPercentage)
		{
			bool functionReturnValue = false;
			bool bRetval = false;
			
			StatusBar statusBar = MainCommandBars.StatusBar;
			statusBar.Visible = true;
			StatusBarPane statusBarPane;

			statusBarPane = statusBar.get_Pane(3);
			if (statusBarPane != null)
			{
				statusBarPane.Text = strRecordingInfo;

				if (!String.IsNullOrEmpty(strTime) & !String.IsNullOrEmpty(strEndTime) & lPercentage >= 0)
                {
					statusBarPane.Text = statusBarPane.Text + ": " + strTime + "/" + strEndTime + " (" + lPercentage + "%)";
                }
			}

			bRetval = true;
			functionReturnValue = bRetval;
			return functionReturnValue;
		}
		#endregion

		#region "Tab Toobar"
        /// <summary>
        /// Returns false without creating anything when no SetupToolbar exists yet. Otherwise it
        /// returns whatever the SetupToolbar's reset reports.
        /// </summary>
        public bool ResetSetupTabButtonsConfiguration(ref TabToolBar TabSetupToolBars)
        {
            bool bRetval = false;
            if (m_SetupToolbar == null)
            {
                return false;
            }
            bRetval = m_SetupToolbar.ResetSetupTabButtonsConfiguration(ref TabSetupToolBars);
            return bRetval;
        }

        /// <summary>
        /// Creates the shared SetupToolbar on first use, so the SetupToolbar property returns the
        /// same instance, and then builds the tabbed toolbars. The work is bracketed by begin and
        /// end log lines, and bReset is passed through unchanged.
        /// </summary>
        public bool CreateTabbedToolbars(Form EoForm,
                                         INetManager Manager,
                                         AxXtremeCommandBars.AxCommandBars MainCommandBars,
                                         ref TabToolBar TabSetupToolBars,
                                         AxXtremeCommandBars.AxImageManager MainSetupImageManager,
                                         INetSetup DefaultSetup,
                                         bool bReset = false)
        {

            bool bRetval = false;
            if (m_SetupToolbar == null)
			{
				m_SetupToolbar = new SetupToolbar();
			}
			
			if (m_SetupToolbar == null)
            {
				return false;
            }

            Logger.Info("Begin CreateTabbedToolbars");

			bRetval = m_SetupToolbar.CreateTabbedToolbars(EoForm, Manager, MainCommandBars, ref TabSetupToolBars, MainSetupImageManager, DefaultSetup, bReset);

            Logger.Info("End CreateTabbedToolbars");

			return bRetval;
		}

        /// <summary>
        /// Docks the toolbars into a row by chaining DockRightOf: File right of Logo, Analyzer
        /// right of File, Tool right of Analyzer, Layout right of Tool, Help right of Layout, and
        /// View at the same point right of Layout. Any missing bar, or a hidden Analyzer bar, stops
        /// the chain and leaves the later bars in place. The method returns true only when the
        /// whole chain ran.
        /// </summary>
        public bool SetDefaultToolbarsPosition(Form EoForm, AxCommandBars MainCommandBars)
		{
			bool functionReturnValue = false;
			bool bRetval = false;
			
			// Retrieve the position of the Logo toolbar
			CommandBar LogoControlBar = (CommandBar) m_Toolbars.GetToolbarCtrl("Logo");
			if (LogoControlBar != null)
			{
				CommandBar BarToMoveUp = (CommandBar) m_Toolbars.GetToolbarCtrl("File");
				if (BarToMoveUp != null)
				{
					DockRightOf(EoForm, MainCommandBars, BarToMoveUp, LogoControlBar, false);

					CommandBar BarOnLeft = (CommandBar) m_Toolbars.GetToolbarCtrl("Analyzer");
					if (BarOnLeft != null && BarOnLeft.Visible == false)
                    {
						BarOnLeft = null;
                    }

					if (BarOnLeft != null && BarOnLeft.Visible == false)
                    {
						BarOnLeft = null;
                    }

					if (BarOnLeft != null)
                    {
						DockRightOf(EoForm, MainCommandBars, BarOnLeft, BarToMoveUp, false);

						CommandBar BarToMoveUp_Temp = (CommandBar) m_Toolbars.GetToolbarCtrl("Tool");
						if (BarToMoveUp_Temp != null)
						{
							DockRightOf(EoForm, MainCommandBars, BarToMoveUp_Temp, BarOnLeft, false);

							CommandBar BarToMoveUp_Temp2 = (CommandBar) m_Toolbars.GetToolbarCtrl("Layout");
							if (BarToMoveUp_Temp2 != null)
							{
								DockRightOf(EoForm, MainCommandBars, BarToMoveUp_Temp2, BarToMoveUp_Temp, false);

								CommandBar BarToMoveUp_Temp3 = (CommandBar) m_Toolbars.GetToolbarCtrl("Help");

								if (BarToMoveUp_Temp3 != null)
								{
									DockRightOf(EoForm, MainCommandBars, BarToMoveUp_Temp3, BarToMoveUp_Temp2, false);

									// -- Now move by attaching to "layout" position
									CommandBar BarToMoveUp_Temp4 = (CommandBar) m_Toolbars.GetToolbarCtrl("View");
									if (BarToMoveUp_Temp4 != null)
									{
										DockRightOf(EoForm, MainCommandBars, BarToMoveUp_Temp4, BarToMoveUp_Temp2, false);

										bRetval = true;
									}
								}
							}
						}
					}
				}
			}

			functionReturnValue = bRetval;
			return functionReturnValue;
		}

        /// <summary>
        /// Docks a bar just past the right edge of a reference bar, or just below it when
        /// VerticalBar is true. The drop point is built from the reference bar's window rectangle,
        /// and the bar keeps the reference bar's dock side.
        /// </summary>
        private void DockRightOf(Form EoForm,
                                 AxXtremeCommandBars.AxCommandBars MainCommandBars,
                                 CommandBar BarToDock,
                                 CommandBar BarOnLeft,
                                 bool VerticalBar)
        {
            int left = default(int);
            int top = default(int);
            int right = default(int);
            int bottom = default(int);

            CommandBar ControlBar = BarOnLeft;

            // Layout is recalculated first so that the window rectangle reflects earlier docking
            // in the same chain. Without it, a bar could be placed against a stale position.
            MainCommandBars.RecalcLayout();

            BarOnLeft.GetWindowRect(ref left, ref top, ref right, ref bottom);

            ControlBar.GetWindowRect(ref left, ref top, ref right, ref bottom);

            if (!(VerticalBar))
            {
                // The drop point uses the vertical midpoint. For a rectangle with top 20 and
                // bottom 46 it is y 33. For top 20 and bottom 45 it is 32, because Math.Round
                // rounds the 32.5 midpoint to the even value.
                MainCommandBars.DockToolBar(BarToDock, right, (int)Math.Round((double)(bottom + top) / 2d), ControlBar.Position);
            }
            else
            {
                MainCommandBars.DockToolBar(BarToDock, (int)Math.Round((double)(left + right) / 2d), bottom, ControlBar.Position);
            }
        }

        /// <summary>
        /// Routes a clicked control and returns early when both the trimmed Parameter and the
        /// trimmed Category are empty. A Parameter equal to the tab toolbar's Title means a setup
        /// tab step. Otherwise a non-empty Category means a menu item, and an empty Category means
        /// a toolbar button or combo box looked up in ClsToolbars.
        /// </summary>
        public void ClicEvent_Execute(AxXtremeCommandBars.AxCommandBars MainCommandBars,
						              TabToolBar TabSetupToolBars,
						              CommandBarControl Control)
		{
			clsButton oButton;
			string arguments;

			long barID;
			long ctrlIndex;

			string strParam = Strings.Trim(Control.Parameter);
			string strCategory = Strings.Trim(Control.Category);

			if (Strings.Len(strParam) <= 0 & Strings.Len(strCategory) <= 0)
				return;
			
			bool bValidClick = false;

			// Click is: - SetupTab Item (from SetupToolbar.CreateTabbedToolbars)
			//           - Item from a toolbar (from "ClsButton" definition)
			//           - Item from a toolbar (from the toolbars definition itself)
			// 2 cases are handled here:
			if (TabSetupToolBars != null)
			{
				// Both strings are lowercased before an ordinal compare, so the Title match
				// ignores case.
				if (String.Compare(Strings.LCase(strParam), Strings.LCase(TabSetupToolBars.Title), false) == 0)
				{
					bValidClick = true;
				}
			}

			if (bValidClick)
            {
                
                string strCurStepName = Strings.Trim(Control.DescriptionText);
                TabToolbarItemClick(strCategory, strCurStepName);
            }

			else
			{
				// For menu rooted items
				if (Strings.Len(strCategory) > 0)
				{
					if (Strings.Len(strParam) > 0)
					{
						// The control's checked state reaches the host as the argument string
						// "checked" or "".
						if (Control.Checked)
                        {
							arguments = "checked";
                        }
						else
                        {
							arguments = "";
                        }

						MenuItemClick(strCategory, strParam, arguments);
					}
					else
					{
						// With no Parameter, the Category holds a menu item name. That name is
						// resolved through GetMenuItemInfo, and nothing is raised when no item
						// matches.
						INetMenuItem Menu = GetMenuItemInfo(strCategory);
						if (Menu != null)
						{
							MenuItemClick(Menu.Name, Menu.ProgId, Menu.Action);
						}
					}
				}

				// For toolbar buttons / combos
				else
				{
					barID = Control.Parent.BarID;
					ctrlIndex = Control.Index;
					
					// Looks up the button by bar ID and control index first, then falls back to
					// the control's own Id when that lookup finds nothing.
					oButton = m_Toolbars.GetToolbarButtonInfo(barID, ctrlIndex);
					if (oButton == null)
                    {
						oButton = m_Toolbars.GetToolbarButtonInfoByButtonId(Control.Id);
                    }

					// The combo check comes before the button null check, so combo-box and
					// drop-down controls raise their event even when no button information was
					// found.
					if ((int)Control.Type ==  m_Toolbars.GetNewToolbarItemStyle(TDROPDOWNLIST) | (int)Control.Type ==  m_Toolbars.GetNewToolbarItemStyle(TCOMBOBOX))
                    {
                        // The checked context makes the long-to-int casts throw OverflowException
                        // for out-of-range IDs rather than wrapping around silently.
                        checked {
                            this.ComboBoxItemClick((int)barID, (int)ctrlIndex);
                        }                            
                        return;
                    }
					else
					{
						if (oButton != null)
						{
							arguments = "";
							// The first and last characters of the Action are dropped whatever
							// they are. For example, an Action of "-open" wrapped in double quotes
							// becomes -open.
							if (Strings.Len((oButton.Action)) > 0)
							{
								arguments = (oButton.Action);

								arguments = Strings.Mid(arguments, Strings.Len("\"") + 1);
								arguments = Strings.Left(arguments, Strings.Len(arguments) - Strings.Len("\""));
							}

							ToolbarItemClick(oButton.AssProgId, true, arguments);
						}
					}
				}
			}
		}


		/// <summary>
		/// Searches the menu definitions case-insensitively for the first item whose Name matches,
		/// and returns null when none does. Top-level items whose name marks a container (SUB_MENU,
		/// an ADDINFOLDER- prefix, USERPROG, VIEW or MOSTRECENTFILES) are never matched themselves.
		/// For those, only the first menu of the container is searched, and SubMenu-type items
		/// inside it are searched one level deeper. An empty name returns null, and m_Menus must
		/// exist.
		/// </summary>
		public INetMenuItem GetMenuItemInfo(string strMenuItemName)
		{
			INetMenuItem aMenu = null;

			INetMenus setupMenus;
            INetMenu setupMenu;
            INetMenuItem setupMenuItem;
            INetMenu setupSubMenu;
            INetMenuItem subMenuItem;
            INetMenuItem subMenuItemItem;

			int lCtr;
			int lCtr2;
			int lCtr3;
			int lCtr4;

			string currentName;

			if (Strings.Len(strMenuItemName) <= 0)
				return aMenu;

			// # of Reg Menus
			long lMenuCount = m_Menus.Menus.Count();

			// Browse menus
			for (lCtr = 0; lCtr <= lMenuCount - 1; lCtr++)
			{
				// {Setup Menu} for example
				setupMenus = m_Menus.Menus;
				// The counters are int because Item takes its index by ref, while the counts are
				// long.
				setupMenu = setupMenus.Item(ref lCtr);
				if (setupMenu == null)
                {
					// A missing top-level menu ends the search. Any null item at a deeper level
					// also ends the whole search immediately and returns null, so later menus are
					// not examined.
					break;
                }

				long lMenuItemCount = setupMenu.MenuItems.Count();

				// {Appearance}, {Audio Setup}, {Presets}, {InfoFolder}, {FileInfo}, {Video Setup}, etc. for example
				for (lCtr2 = 0; lCtr2 <= lMenuItemCount - 1; lCtr2++)
				{
					setupMenuItem = setupMenu.MenuItems.Item(ref lCtr2);
					if (setupMenuItem == null)
                    {
						return aMenu;
                    }

					// Users can possibly put {Submenus} in {Submenus} so comparing by strings is to be prefered
					currentName = setupMenuItem.Name.ToUpper();

					// For Submenus
					if (currentName == "SUB_MENU" | currentName.StartsWith("ADDINFOLDER-") | currentName == "USERPROG" | currentName == "VIEW" | currentName == "MOSTRECENTFILES")
					{
						long lSubMenuItemCount = setupMenuItem.Menus.Count();

						if (lSubMenuItemCount > 0)
						{
							INetMenus thisMenus = setupMenuItem.Menus;
							int firstMenuIndex = 0;
							setupSubMenu = thisMenus.Item(ref firstMenuIndex);
							if (setupSubMenu == null)
                            {
								return aMenu;
                            }
							
							lSubMenuItemCount = setupSubMenu.MenuItems.Count();

							// {Manage Columns}, {Rename Column}, for example
							for (lCtr3 = 0; lCtr3 <= lSubMenuItemCount - 1; lCtr3++)
							{
								subMenuItem = setupSubMenu.MenuItems.Item(ref lCtr3);
								if (subMenuItem == null)
                                {
									return aMenu;
                                }
								if (subMenuItem.Type == netMenuItemType.SubMenu)
								{
									long lCtr4_Total = subMenuItem.MenuItems.Count();

									for (lCtr4 = 0; lCtr4 <= lCtr4_Total - 1; lCtr4++)
									{
										subMenuItemItem = subMenuItem.MenuItems.Item(ref lCtr4);
										if (subMenuItemItem == null)
                                        {
											return aMenu;
                                        }

										// Lowercasing both sides and then comparing ordinally
										// gives a case-insensitive match.
										if (String.Compare(Strings.LCase(subMenuItemItem.Name), Strings.LCase(strMenuItemName), false) == 0)
										{
											aMenu = subMenuItemItem;
											return aMenu;
										}
									}
								}
								else if (String.Compare(subMenuItem.Name, "SEPARATOR", false) != 0)
								{
									if (String.Compare(Strings.LCase(subMenuItem.Name), Strings.LCase(strMenuItemName), false) == 0)
									{
										aMenu = subMenuItem;
										return aMenu;
									}
								}
							}
						}
					}
					else
					{
						// Items named exactly "SEPARATOR" are skipped. This test is
						// case-sensitive, unlike the name match itself.
						if (String.Compare(setupMenuItem.Name, "SEPARATOR", false) != 0)
						{
							if (String.Compare(Strings.LCase(setupMenuItem.Name), Strings.LCase(strMenuItemName), false) == 0)
							{
								aMenu = setupMenuItem;
								return aMenu;
							}
						}
					}
				}
			}

			return aMenu;
		}

		/// <summary>
		/// Forwards the click to MenuItemClickEvent when the host has assigned it, and does nothing
		/// otherwise. The three dispatchers below follow the same rule.
		/// </summary>
		public void MenuItemClick(string strName,
                                   string strProgId,
                                   string strArguments)
		{
			if (MenuItemClickEvent != null)
            {
			    MenuItemClickEvent (strName, strProgId, strArguments);
            }

		}

		public void ComboBoxItemClick(int tbID, int toolID) 
		{
			if (ComboBoxItemClickEvent != null) 
			{
				ComboBoxItemClickEvent(tbID, toolID);
			}
		}
		
		public void ToolbarItemClick(string strProgId,
                                     bool bVisible,
                                     string strArguments = "",
                                     bool bDetachedWindow = false)
		{
			if (ToolbarItemClickEvent != null)
            {
			    ToolbarItemClickEvent (strProgId, bVisible, strArguments, bDetachedWindow);
            }
		}
		
		public void TabToolbarItemClick(string strTab, string strItem)
		{
			if (TabToolbarItemClickEvent != null)
            {
			    TabToolbarItemClickEvent (strTab, strItem);
            }
		}
		
		
		/// <summary>
		/// Returns "" when no SetupToolbar exists yet, and otherwise the name the SetupToolbar
		/// reports.
		/// </summary>
		public string GetCurrentSetupTabName()
		{
			string functionReturnValue = null;
			string strRetVal = "";
			if (m_SetupToolbar != null)
			{
				strRetVal = m_SetupToolbar.GetCurrentSetupTabName();
			}
			functionReturnValue = strRetVal;
			return functionReturnValue;
		}

		/// <summary>
		/// Returns the step name after or before strCurStep within the tab strCurTab, wrapping
		/// around the 1-based Controls collection. Only controls whose HideFlags are NoHide or
		/// Generic and whose Category matches count as visible steps. The tab is found by caption
		/// ignoring case, but controls are matched case-sensitively. It returns "" when the tab or
		/// the current step is not found, and returns the current step when it is the tab's only
		/// visible step.
		/// </summary>
		public string GetStepName(TabToolBar TabSetupToolBars,
								  bool bNextStep,
								  string strCurTab,
								  string strCurStep)
		{
			string functionReturnValue = null;
            CommandBarControl pctl;
            CommandBarControl thisctl;
            string strRetVal = "";

			if (TabSetupToolBars != null && Strings.Len(strCurTab) > 0 && Strings.Len(strCurStep) > 0)
			{
				long i;
				long iPosInToolBar = -1;
		
				for (i = 0; i <= TabSetupToolBars.CategoryCount - 1; i++)
				{
					if (String.Compare(Strings.LCase(TabSetupToolBars.get_Category((int)(i)).Caption), Strings.LCase(strCurTab), false) == 0)
                    {
						iPosInToolBar = i;
                        break;
                    }
				}
				
				if (iPosInToolBar != -1)
				{
					long iControlCount = TabSetupToolBars.Controls.Count;
                    for (i = 1; i <= iControlCount; i++)
                    {
                        pctl = TabSetupToolBars.Controls[(int)i];
                        if (pctl != null && (pctl.HideFlags == XTPControlHideFlags.xtpHideNoHide | pctl.HideFlags == XTPControlHideFlags.xtpHideGeneric) & String.Compare(pctl.Category, strCurTab, false) == 0 & String.Compare(pctl.DescriptionText, strCurStep, false) == 0)
                        {
                            // The current control is itself a visible step of the tab, so the
                            // count is at least 1. When it is more than 1, another visible step
                            // exists, which guarantees that the wrap-around loop below ends.
                            if (GetVisibleSetupTabItemsCount(TabSetupToolBars, strCurTab) == 1)
                            {
                                strRetVal = strCurStep;
                                break;
                            }
                            else
                            {
                                long k = i;
                                bool bValidPosFound = false;

                                // For example, with controls 1 to 5 in categories A, A, B, A, B
                                // and the current step at 4 in tab A, "next" tries 5 (tab B,
                                // skipped) and then wraps to 1, returning control 1's
                                // DescriptionText. "Previous" from 1 wraps to 5, skips it and
                                // returns control 4's DescriptionText.
                                while (!(bValidPosFound))
                                {
                                    if (bNextStep)
                                    {
                                        k = k + 1;
                                        if (k > TabSetupToolBars.Controls.Count)
                                        {
                                            k = 1;
                                        }
                                    }
                                    else
                                    {
                                        k = k - 1;
                                        if (k <= 0)
                                        {
                                            k = TabSetupToolBars.Controls.Count;
                                        }
                                    }

                                    thisctl = TabSetupToolBars.Controls[(int)k];
                                    if (thisctl != null && (thisctl.HideFlags == XTPControlHideFlags.xtpHideNoHide | thisctl.HideFlags == XTPControlHideFlags.xtpHideGeneric) & String.Compare(thisctl.Category, strCurTab, false) == 0)
                                    {
                                        strRetVal = thisctl.DescriptionText;
                                        bValidPosFound = true;
                                    }
                                }
                                break;
                            }
                        }
                    }
				}
			}
			functionReturnValue = strRetVal;
			return functionReturnValue;
		}
		
		/// <summary>
		/// Counts the controls that GetStepName treats as visible steps of the tab: NoHide or
		/// Generic HideFlags and an exact, case-sensitive Category match. It returns 0 for an empty
		/// tab name or a null toolbar.
		/// </summary>
		public long GetVisibleSetupTabItemsCount(TabToolBar TabSetupToolBars, string strCurTab)
        {
            CommandBarControl ctll;
            long i;
            long iRetVal = 0;
			
			if (Strings.Len(strCurTab) > 0 && TabSetupToolBars != null)
            {
                long ctlCount = TabSetupToolBars.Controls.Count;
                for (i = 1; i <= ctlCount; i++)
                {
                    ctll = TabSetupToolBars.Controls[(int)i];
                    if (ctll != null && (ctll.HideFlags == XTPControlHideFlags.xtpHideNoHide | ctll.HideFlags == XTPControlHideFlags.xtpHideGeneric) & String.Compare(ctll.Category, strCurTab, false) == 0)
                        iRetVal = (iRetVal + 1);
                }
            }

			return iRetVal;
		}

		/// <summary>
		/// Applies only when the Analyzer bar's ID is positive. The respiratory-channels button is
		/// hidden and disabled whatever bVisible is. Only the visibility of every combo-box and
		/// drop-down control on that bar follows bVisible.
		/// </summary>
		public void UpdateUIAnalyzerGeometryPoints(bool bVisible)
		{
			long lAnalyzerID = m_Toolbars.GetToolbarID("Analyzer");

			if (lAnalyzerID > 0)
			{
				m_Toolbars.ShowToolbarButtonByKey((lAnalyzerID), "BtnRespChannels", false);
				m_Toolbars.EnableToolbarButtonByKey((lAnalyzerID), "BtnRespChannels", false);
				
				long i;

				CommandBar aCommandBar = m_Toolbars.GetToolBarByBarID(lAnalyzerID);
				if (aCommandBar != null)
				{
					CommandBarControl aControl;
					// Combos -- (Ch) selectors for The Analyzer only
					long ctrlCount = aCommandBar.Controls.Count;
                    // Command bar controls are indexed from 1 to Count, inclusive.
                    for (i = 1; i <= ctrlCount; i++)
                    {
                        aControl = aCommandBar.Controls[(int)i];

                        if (aControl != null && ((int)aControl.Type == m_Toolbars.GetNewToolbarItemStyle(TDROPDOWNLIST) | (int)aControl.Type == m_Toolbars.GetNewToolbarItemStyle(TCOMBOBOX)))
                        {
                            aControl.Visible = (bVisible);
                        }
                    }
				}
			}
		}
        #endregion

        #region "Properties"
        /// <summary>
        /// Returns null until CreateToolbarsInit has run.
        /// </summary>
        public ClsToolbars Toolbars
		{
			get
			{
				ClsToolbars functionReturnValue = m_Toolbars;
				return functionReturnValue;
			}
		}

		/// <summary>
		/// Returns null until CreateMenus has run.
		/// </summary>
		public ClsMenus Menus
		{
			get
			{
				ClsMenus functionReturnValue = m_Menus;
				return functionReturnValue;
			}
		}

		/// <summary>
		/// Creates the SetupToolbar on first access, so callers never receive null. It returns the
		/// same instance that CreateTabbedToolbars uses.
		/// </summary>
		public SetupToolbar SetupToolbar
		{
			get
			{
				if (m_SetupToolbar == null)
				{
					m_SetupToolbar = new SetupToolbar();
				}
				SetupToolbar functionReturnValue = m_SetupToolbar;
				return functionReturnValue;
			}
		}
		#endregion

		#region "Functions"

		/* ---------------------------------------------- functions to Toggle toolbar buttons checkbox ----------------- */

		public void InitializeToolbarCheckFlags(AxXtremeCommandBars.AxCommandBars MainCommandBars)
		{
			// Sets each toolbar's menu check mark to match the toolbar's current visibility,
			// pairing toolbar and menu item by the toolbar's Name. Toolbars with no matching menu
			// item are skipped. Requires both m_Toolbars and m_Menus.
			INetMenuItem menuItem;

			clsToolbar oToolbar;
			bool bVisible;

			//# of toolbars
			long tbarCount = m_Toolbars.Toolbars.Count;

			// from {CLsToolbars.clsToolbar}, {clsToolbar(.ToolbarID/.Name/.Visible/.IndexInApp/.ProgId/.AssociatedButtons}
			for (long cCtr = 1; cCtr <= tbarCount; cCtr++)
			{
                // The Toolbars collection is indexed from 1 to Count, and each entry is cast to
                // clsToolbar.
                oToolbar= (clsToolbar)(m_Toolbars.Toolbars[cCtr]);
				
				if (oToolbar != null)
				{
                    menuItem = GetMenuItemInfo(oToolbar.Name);
					if (menuItem != null)
					{
						bVisible = m_Toolbars.IsToolbarVisible(oToolbar.Name);
						AddCheckBoxIcon(MainCommandBars, menuItem.Name, bVisible);
					}
				}
			}
		}

		/// <summary>
		/// Puts a check mark on or off the named menu item through ClsMenus, using the command bars
		/// that hold the menu controls.
		/// </summary>
		private void AddCheckBoxIcon(AxXtremeCommandBars.AxCommandBars MainCommandBars,
                                     string strMenuItem,
                                     bool bCheck)
		{
			m_Menus.SetMenuItemCheck(MainCommandBars, strMenuItem, bCheck);
		}

		/* -------------------------------------------------------------------------------------------------------------- */

		
		public bool InitReadyToStartMode()
		{
			bool functionReturnValue = false;
			bool bRetval = false;
			
			// The key without a suffix is shown and the same key with an "S" suffix is hidden on
			// the Analyzer bar. This is skipped when GetToolbarID returns -1. The method always
			// returns true.
			string strBtnID = "BtnStartAcq";

			long analyzerID;
			analyzerID = m_Toolbars.GetToolbarID("Analyzer");

			if (analyzerID != -1)
			{
				m_Toolbars.ShowToolbarButtonByKey((analyzerID), strBtnID + "S", false);
				m_Toolbars.ShowToolbarButtonByKey((analyzerID), strBtnID, true);
			}

			bRetval = true;
			functionReturnValue = bRetval;
			return functionReturnValue;
		}

		/// <summary>
		/// Allows a toolbar only when its title, ignoring case, is in the fixed list below. A null
		/// toolbar, "DummyToolbar" and any title not listed all return false.
		/// </summary>
		public bool IsToolbarVisibilityAllowed(ICommandBar toolbar)
		{
			bool functionReturnValue = false;
			bool bRetval = false;

            bRetval = false;

            if (toolbar != null) {
                if (String.Compare(Strings.LCase(toolbar.Title), Strings.LCase("DummyToolbar"), false) == 0)
                    bRetval = false;
                else if (String.Compare(Strings.LCase(toolbar.Title), Strings.LCase("Analyzer"), false) == 0)
                    bRetval = true;
                else if (String.Compare(Strings.LCase(toolbar.Title), Strings.LCase("Setup Tabbed Toolbar"), false) == 0)
                    bRetval = true;
                else if (String.Compare(Strings.LCase(toolbar.Title), Strings.LCase("File"), false) == 0)
                    bRetval = true;
                else if (String.Compare(Strings.LCase(toolbar.Title), Strings.LCase("Tool"), false) == 0)
                    bRetval = true;
                else if (String.Compare(Strings.LCase(toolbar.Title), Strings.LCase("Layout"), false) == 0)
                    bRetval = true;
                else if (String.Compare(Strings.LCase(toolbar.Title), Strings.LCase("Project Browser"), false) == 0)
                    bRetval = true;
                else if (String.Compare(Strings.LCase(toolbar.Title), Strings.LCase("Peak Indicator"), false) == 0)
                    bRetval = true;
                else if (String.Compare(Strings.LCase(toolbar.Title), Strings.LCase("Overall Indicator"), false) == 0)
                    bRetval = true;
                else if (String.Compare(Strings.LCase(toolbar.Title), Strings.LCase("Sources Control"), false) == 0)
                    bRetval = true;
            }



			functionReturnValue = bRetval;
			return functionReturnValue;
		}

		/// <summary>
		/// Builds the averages text in pane 0 while recording and clears it otherwise. The optional
		/// values arrive as late-bound objects and are converted with the VisualBasic Conversions
		/// helpers, so a caller may omit any of them. bFinish selects the finished branch, which
		/// replaces the frame and average counts with a final message.
		/// </summary>
		public void ShowAvgStatusBar(Form EoForm,
									 AxCommandBars MainCommandBars,
									 CNetSetup DefaultSetup,
									 object lCurrentFrame = null,
									 object lMaxFrames = null,
									 object lCurrentAvg = null,
									 object lMaxAvgs = null,
									 object bFinish = null,
									 object vaRecording = null,
                                     object vaReinstanciateHardware = null)
		{
			StatusBar statusBar;
			StatusBarPane statusBarPane;

			bool bAcqTypeImpact = false;
			bool bRecording = false;
			bool bAcqTypeRpm = false;
			bool bReinstanciateHardware = false;

			statusBar = MainCommandBars.StatusBar;

			if (statusBar == null)
            {
				return;
            }

			if (bFinish != null)
            {
				bAcqTypeImpact = Conversions.ToBoolean(bFinish);
            }

			if (vaRecording != null)
            {
				bRecording = Conversions.ToBoolean(vaRecording);
            }

            if (vaReinstanciateHardware != null) {
                bReinstanciateHardware = Conversions.ToBoolean(vaReinstanciateHardware);
            }

            if (DefaultSetup != null)
			{
                bAcqTypeRpm = DefaultSetup.Rpm.Activated;
			}

			statusBarPane = statusBar.get_Pane(0);
			if (statusBarPane != null)
			{
				if (bRecording)
				{
					statusBarPane.Text = "Blocks: ";

					if (lMaxAvgs != null)
					{
						// Negative lMaxAvgs values are status codes. -1, -2, -3 and -5 set a fixed
						// message and stop. -4 and -6 replace the "Blocks: " prefix and continue,
						// so the frame count is still appended, for example -4 with frames 3 and
						// 10 gives the -4 message followed by "3/10".
						if (Operators.ConditionalCompareObjectEqual(lMaxAvgs, -1, false))
                        {
							statusBarPane.Text = "Mi4022 waiting.";
							return;
                        }

						if (Operators.ConditionalCompareObjectEqual(lMaxAvgs, -2, false))
                        {
							statusBarPane.Text = "Mi4022 waiting for pretrigger to fill.";
							return;
                        }

						if (Operators.ConditionalCompareObjectEqual(lMaxAvgs, -3, false))
                        {
							statusBarPane.Text = "Mi4022 waiting for trigger.";
							return;
                        }

						if (Operators.ConditionalCompareObjectEqual(lMaxAvgs, -4, false))
                        {
							statusBarPane.Text = "Mi4022 collecting data ";
                        }
						else if (Operators.ConditionalCompareObjectEqual(lMaxAvgs, -5, false))
                        {
							statusBarPane.Text = "Mi4022 ready. Processing data.";
							return;
                        }
						else if (Operators.ConditionalCompareObjectEqual(lMaxAvgs, -6, false))
                        {
							statusBarPane.Text = "Writing blocks to disk ";
                        }
					}

					// For example, recording with frames 3 and 10, averages 2 and 5, RPM off and
					// Impact off gives "Blocks: 3/10 - Avg: 2/5". With Impact on it gives "Blocks:
					// 3/10 - Avg: 2".
					if (!(bAcqTypeImpact))
					{
						if (lCurrentFrame != null & lMaxFrames != null )
                        {
							statusBarPane.Text = statusBarPane.Text + Conversions.ToString(lCurrentFrame) + "/" + Conversions.ToString(lMaxFrames);
                        }

						if (!(bAcqTypeRpm))
						{
							if (lCurrentAvg != null & lMaxAvgs != null)
							{
								// The average part needs a positive maximum, so the negative
								// status codes never add it. On this path DefaultSetup must be
								// non-null, because its Impact flag is read without a test.
								if (Operators.ConditionalCompareObjectGreater(lMaxAvgs, 0, false))
								{
									if (!(DefaultSetup.Impact.Activated))
                                    {
										statusBarPane.Text = statusBarPane.Text + " - Avg: " + Conversions.ToString(lCurrentAvg) + "/" + Conversions.ToString(lMaxAvgs);
                                    }
									else
                                    {
										statusBarPane.Text = statusBarPane.Text + " - Avg: " + Conversions.ToString(lCurrentAvg);
                                    }
								}
							}
						}
					}
					else
					{
                        // When finishing, a hardware reconfiguration request replaces the whole
                        // text and stops. Otherwise "finished." is appended to the current prefix,
                        // for example "Blocks: finished." or, after code -6, the disk-writing text
                        // followed by "finished.".
                        if (bReinstanciateHardware)
                        {
                            statusBarPane.Text = "Configure Hardware.";
                            return;
                        }

                        if ("Configure Hardware." == statusBarPane.Text)
                        {
                            statusBarPane.Text = "";
                        }

                        statusBarPane.Text = statusBarPane.Text + "finished.";
					}
				}
				else
				{
					statusBarPane.Text = "";
				}
			}
		}
		
		/// <summary>
		/// Writes pane 3 with throughput progress. The text is always cleared first and filled only
		/// when recording, not finishing, and given all three values. A "VpDisk" parameter in the
		/// setup adds "+" after "TPut".
		/// </summary>
		public void ShowTpStatusBar(Form EoForm,
									AxCommandBars MainCommandBars,
									INetSetup DefaultSetup,
									object lValue = null,
									object lMaxVal = null,
									object lPercent = null,
									object bFinish = null,
									object vaRecording = null)
		{
			string dskInPlus;
			bool bRecording = false;

			StatusBar statusBar;

			bool bAcqTypeImpact = false;

			statusBar = MainCommandBars.StatusBar;

			if (statusBar == null) {
				return;
            }

			if (bFinish != null)
            {
				bAcqTypeImpact = Conversions.ToBoolean(bFinish);
            }

			if (vaRecording != null)
            {
				bRecording  = Conversions.ToBoolean(vaRecording);
			}

			StatusBarPane statusBarPane;
			statusBarPane = statusBar.get_Pane(3);

			if (statusBarPane != null)
			{

				// use dskin+ in statusbar of analyser toolbar
				dskInPlus = "";
				// Test if message based disk storage type
				if (DefaultSetup != null && DefaultSetup.Parameters["VpDisk"] != null)
				{
					dskInPlus = "+";
				}

				statusBarPane.Text = "";

				// Because & binds tighter than &&, the three null tests are combined first and
				// then joined to the recording and finishing conditions.
				if (bRecording && !bAcqTypeImpact && lValue != null & lMaxVal != null & lPercent != null)
				{
					statusBarPane.Text = "TPut" + dskInPlus + ": ";

					// For disk throughput to the N2116_DISK location, once the value reaches the
					// maximum the pane reads "TPut: Closing File." instead of the counts.
					// Otherwise values 12, 60 and 20 give "TPut: 12s /60s, 20%".
					if (DefaultSetup != null && DefaultSetup.Throughput.Activated && DefaultSetup.Throughput.Location == netLocation.N2116_DISK && Operators.ConditionalCompareObjectGreaterEqual(lValue, lMaxVal, false))
                    {
						statusBarPane.Text = statusBarPane.Text + "Closing File.";
                    }
                    else
                    {
                        statusBarPane.Text = statusBarPane.Text + Conversions.ToString(lValue) + "s /" + Conversions.ToString(lMaxVal) + "s, " + Conversions.ToString(lPercent) + "%";
                    }


                }
			}
		}

        /// <summary>
        /// Writes the analyser mode into pane 5. Post-processing takes precedence over Impact, so a
        /// setup with both activated shows "Mode: Post-processing", and one with neither shows
        /// "Mode: Acquisition". Nothing is written when DefaultSetup is null.
        /// </summary>
        public void ShowAnalyserModeStatusBar(Form EoForm,
                                              AxCommandBars MainCommandBars,
                                              INetSetup DefaultSetup)
        {
            if (DefaultSetup != null)
            {
                StatusBar statusBar = MainCommandBars.StatusBar;
                if (statusBar != null)
                {
                    StatusBarPane statusBarPane = statusBar.get_Pane(5);
                    if ((statusBarPane != null))
                    {
                        string value = "Acquisition";
                        if (DefaultSetup.PostProcessing.Activated)
                        {
                            value = "Post-processing";
                        }
                        else if (DefaultSetup.Impact.Activated)
                        {
                            value = "Impact";
                        }
                        statusBarPane.Text = "Mode: " + value;
                    }
                }
            }
        }

        /// <summary>
        /// Writes strValue to pane 1 only when a setup is given. The setup is not otherwise read.
        /// </summary>
        public void ShowTriggeringStatusBar(Form EoForm,
                                            AxCommandBars MainCommandBars,
                                            INetSetup DefaultSetup,
                                            string strValue)
        {
            StatusBar statusBar = MainCommandBars.StatusBar;

			if (statusBar != null) {
				StatusBarPane statusBarPane = statusBar.get_Pane(1);

				if (statusBarPane != null && DefaultSetup != null)
					statusBarPane.Text = strValue;
			}

        }

        /// <summary>
        /// Writes the same pane 1 as ShowTriggeringStatusBar, under the same condition, so
        /// whichever of the two runs last sets the text.
        /// </summary>
        public void ShowWorkspaceStatusBar(Form EoForm,
                                           AxCommandBars MainCommandBars,
                                           INetSetup DefaultSetup,
                                           string strValue)
        {
            StatusBar statusBar = MainCommandBars.StatusBar;

			if (statusBar != null) {
				StatusBarPane statusBarPane = statusBar.get_Pane(1);

				if (statusBarPane != null && DefaultSetup != null)
					statusBarPane.Text = strValue;
			}

		}

        /// <summary>
        /// Writes the acquisition readiness into pane 3. DefaultSetup must be non-null, because its
        /// Parameters are read without a test.
        /// </summary>
        public void ShowRecordStatusBar(Form EoForm,
                                        AxCommandBars MainCommandBars,
                                        CNetSetup DefaultSetup,
                                        bool bRecording,
                                        bool bAcqReady,
                                        bool bReadyStartMode = false)
        {
            StatusBar statusBar;
            statusBar = MainCommandBars.StatusBar;

            if (statusBar != null)
            {
                StatusBarPane statusBarPane;

                statusBarPane = statusBar.get_Pane(3);
                if (statusBarPane != null)
                {
                    // "dskin" + (plus sign) to be added at the end of some strings added below to indicate
                    // Networking disk saver+ (message based saving) type is used
                    string dskInPlus = "";
                    if (DefaultSetup.Parameters["VpDisk"] != null)
                    {
                        dskInPlus = "+";
                    }

                    statusBarPane.Text = "";
                    // For example, ready and not recording with a "VpDisk" parameter gives
                    // "Waiting for record button+". Ready and recording leaves only the "+" or an
                    // empty pane. Not ready gives "Ready to start" in ready-to-start mode and
                    // "Waiting for initialization" otherwise.
                    if (bAcqReady)
                    {
                        if (!(bRecording))
                        {
                            statusBarPane.Text = "Waiting for record button";
                        }
                    }
                    else
                    {
                        if (bReadyStartMode)
                        {
                            statusBarPane.Text = "Ready to start";
                        }
                        else
                        {
                            statusBarPane.Text = "Waiting for initialization";
                        }
                    }

                    statusBarPane.Text = statusBarPane.Text + dskInPlus;
                }
            }
        }
		#endregion

		#region "Events"
		
		/// <summary>
		/// Both picker handlers forward identical values, so the receiver tells a cancel from a
		/// selection only by e.IsCanceled.
		/// </summary>
		public void ChartTablePickerCancelHandler(object sender,
												  TableSizePickerEventArgs e) {
			if (ToolbarItemChartSelectorEvent != null) {
				ToolbarItemChartSelectorEvent (e.RowSelection, e.ColumnSelection, e.IsCanceled);
			}
		}

		public void ChartTablePickerSelectionHandler(object sender,
													 TableSizePickerEventArgs e) {
			if (ToolbarItemChartSelectorEvent != null) {
				ToolbarItemChartSelectorEvent (e.RowSelection, e.ColumnSelection, e.IsCanceled);
			}
		}
		#endregion

		/// <summary>
		/// Returns 300 plus the zero-based position of the first key in the late-bound image list
		/// that matches strTag, ignoring case. The list is reached through late-bound Count and
		/// Keys members. It returns 0 for a null or empty list, an empty tag, or no match, and 0
		/// can never be confused with a hit, since every hit is at least 300.
		/// </summary>
		public long GetIconIndexFromImageList(object LstImages,
												string strTag)
		{
			long functionReturnValue = 0;

			int i;

			long lIconIndex = 0;
			if (LstImages != null && !Operators.ConditionalCompareObjectLessEqual(NewLateBinding.LateGet(LstImages, null, "Count", new object[] { }, null, null, null), 0, false) && Strings.Len(strTag) > 0)
			{
				// LstImages <-- is ImageList collection for local ImageList (because local images might have been added before Pictures)
				int Top = Conversions.ToInteger(Operators.SubtractObject(NewLateBinding.LateGet(NewLateBinding.LateGet(LstImages, null, "Keys", new object[] { }, null, null, null), null, "count", new object[] { }, null, null, null), 1));
				// For example, a matching key at position 4 returns 304.
				for (i = 0; i <= Top; i++)
				{
					object imageKey = NewLateBinding.LateGet(LstImages, null, "Keys", new object[] { i }, null, null, null);
		
					if (Operators.ConditionalCompareObjectEqual(Strings.LCase(Conversions.ToString(imageKey)), Strings.LCase(strTag), false))
                    {
                        lIconIndex = 300 + i; // <-- offset of +300 needed to offset offset of Image list for predefined buttons

				        break;
					}
				}
			}
			functionReturnValue = lIconIndex;
			return functionReturnValue;

		}



    }
}
