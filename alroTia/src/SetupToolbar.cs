#region Option Statements

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ELSAVIO.Common.Logging;


#endregion

#region Code 


namespace alroTia
{
	/// <summary>
	/// Handles the creation of the Active Setup toolbar tabs, 
	/// and the Ribbon gallery.
	/// </summary>
	/// <remarks></remarks>

	public class SetupToolbar
	{
		#region Const variables
		const int ID_ICON_ITEM = 2000;

		const int TABITEM_COMPACT_LENGTH = 11;
		#endregion

		#region Private variables

		private string m_strCurrentSetupTabName;

		//GLOG : 5441
		public bool gbPostProcessingLicensed;
		public bool gbSteppedSineLicensed;
		public bool gbNormalModeTuningLicensed;
		public bool gbShockCaptureLicensed;
		public bool gbSRSLicensed;
		public bool gbSinRedLicensed;
		public bool gbRotateLicensed;
		public bool gbThroughputLicensed;
		public bool gbAcousticLicensed;
		public bool gbImpactLicensed;
		public bool gbSoundQualityLicensed;
		public bool gbSoundLicensed;
		public bool gbSoundPowerLicensed;
		public bool gbAgilentLicensed;
		public bool gbSpectrumInstrLicensed;
		public bool gbTeacLicensed;
		public bool gbNiLicensed;
		public bool gbAudioLicensed;
		public bool gbVibPilotLicensed;

		#endregion

		#region Private objects
		zalteNia.INetManager m_EoManager;    
		lorbeVio.CNetSetupTabsToolbar _TabsConfiguration;
		List<string> _ManagerIconsLoaded;		
		#endregion	

		#region Constructors
		/// <summary>
		/// Creates a new instance of the SetupToolbar class.
		/// </summary>
		/// <remarks></remarks>
		public SetupToolbar()
		{
			
			m_EoManager = null;
			_TabsConfiguration = null;
			_ManagerIconsLoaded = null;
		}
        #endregion

		#region Interface methods
		/// <summary>
		/// Sets private license variables to determine which 
		/// tab items to show for this installation
		/// </summary>
		/// <param name="Licensing">The Analyzer Licensing object</param>
		/// <returns>Boolean. True if licensing was set.</returns>
		/// <remarks></remarks>
		public bool InitLicensingSettings(zalteNia.INetLicensing Licensing)
		{
			bool functionReturnValue = false;
			bool bReturn = false;

			//mpNET Features
			const int FEATURE_POSTPROCESSING_ENABLED = 8;
			const int FEATURE_NORMALMODESTEPPEDSINE_ENABLED = 51;
			const int FEATURE_STEPPEDSINE_ENABLED = 51;
			const int FEATURE_SHOCK_CAPTURE = 62;
			const int FEATURE_SRS_ENABLED = 30;
			const int FEATURE_SINRED_ENABLED = 58;
			const int FEATURE_ROTATE_ENABLED = 46;
			const int FEATURE_THROUGHPUT = 27;
			const int FEATURE_ACOUSTIC = 32;
			const int FEATURE_IMPACT = 25;
			const int FEATURE_SOUNDQUALITY = 64;
			const int FEATURE_SOUND_ENABLED					= 67;
			const int FEATURE_SOUNDPOWER = 66;
			const int FEATURE_AGILENT		= 23;
			const int FEATURE_SPECTRUM =	39;
			const int FEATURE_TEAC	= 40;
			const int FEATURE_SigTools =	59;
			const int FEATURE_AUDIO	= 60;
			const int FEATURE_VIBPILOT = 65;

			// With no licensing object, every flag keeps its previous value and the method returns
			// false.
			if (!(Licensing == null))
			{
				int iTickReturned = Environment.TickCount;
				int iThreadID = Environment.TickCount;

				// The same tick value is passed both as the tick and as the ref thread argument of
				// every licence query (Method22).
				gbPostProcessingLicensed =  Licensing.Method22(FEATURE_POSTPROCESSING_ENABLED, "2001", iTickReturned, ref iThreadID);
				gbSteppedSineLicensed =  Licensing.Method22(FEATURE_STEPPEDSINE_ENABLED, "2001", iTickReturned, ref iThreadID);
				gbNormalModeTuningLicensed =  Licensing.Method22(FEATURE_NORMALMODESTEPPEDSINE_ENABLED, "2001", iTickReturned, ref iThreadID);
				gbShockCaptureLicensed =  Licensing.Method22(FEATURE_SHOCK_CAPTURE, "2001", iTickReturned, ref iThreadID);
				gbSRSLicensed =  Licensing.Method22(FEATURE_SRS_ENABLED, "2001", iTickReturned, ref iThreadID);
				gbSinRedLicensed =  Licensing.Method22(FEATURE_SINRED_ENABLED, "2001", iTickReturned, ref iThreadID);
				gbRotateLicensed =  Licensing.Method22(FEATURE_ROTATE_ENABLED, "2001", iTickReturned, ref iThreadID);
				gbThroughputLicensed =  Licensing.Method22(FEATURE_THROUGHPUT, "2001", iTickReturned, ref iThreadID);
				gbAcousticLicensed =  Licensing.Method22(FEATURE_ACOUSTIC, "2001", iTickReturned, ref iThreadID);
				gbImpactLicensed =  Licensing.Method22(FEATURE_IMPACT, "2001", iTickReturned, ref iThreadID);
				gbSoundQualityLicensed =  Licensing.Method22(FEATURE_SOUNDQUALITY, "2001", iTickReturned, ref iThreadID);
				gbSoundLicensed =  Licensing.Method22(FEATURE_SOUND_ENABLED, "2001", iTickReturned, ref iThreadID);
				gbSoundPowerLicensed =  Licensing.Method22(FEATURE_SOUNDPOWER, "2001", iTickReturned, ref iThreadID);
				gbAgilentLicensed =  Licensing.Method22(FEATURE_AGILENT, "2001", iTickReturned, ref iThreadID);
				gbSpectrumInstrLicensed =  Licensing.Method22(FEATURE_SPECTRUM, "2001", iTickReturned, ref iThreadID);
				gbTeacLicensed =  Licensing.Method22(FEATURE_TEAC, "2001", iTickReturned, ref iThreadID);
				gbNiLicensed =  Licensing.Method22(FEATURE_SigTools, "2001", iTickReturned, ref iThreadID);
				gbAudioLicensed =  Licensing.Method22(FEATURE_AUDIO, "2001", iTickReturned, ref iThreadID);
				gbVibPilotLicensed =  Licensing.Method22(FEATURE_VIBPILOT, "2001", iTickReturned, ref iThreadID);

				bReturn = true;
			}

			functionReturnValue = bReturn;
			return functionReturnValue;
		}

        public bool ResetSetupTabButtonsConfiguration(
           ref XtremeCommandBars.TabToolBar TabSetupToolBars)
        {
            if (_TabsConfiguration == null)
                return false;
            // Clearing the stored status makes the next CreateTabbedToolbars treat the toolbar as
            // new and apply every feature's visibility.
            _TabsConfiguration.ActualFeaturesStatus = null;
            return true;
        }

        /// <summary>
		/// Evaluates if the existing Setup Tabbed Toolbar items 
        /// and the current standard setup features (EE, FRF, MMF) are there
		/// </summary>
		/// <param name="TabSetupToolbars">existing toolbar tabbed setup</param>
		/// <returns>Boolean. True if toolbar tab set has needed standards.</returns>
        private bool IsTabSetupControlsAvalaible(ref XtremeCommandBars.TabToolBar TabSetupToolBars,
            Dictionary<string,bool> featuresStatus)
        {
            bool bReturn = true;
            try
            {
                List<string> categories = _TabsConfiguration.GetSetupToolbarTabs();
                List<string> obligatoryFeatures = new List<string> { "Impact", "Points" };
                foreach (string strItem in categories)
                {
                    if (Strings.Len(strItem) > 0)
                    {
                        foreach (string descriptionText in featuresStatus.Keys)
                        {
                            // The features in obligatoryFeatures are skipped in this check, so a
                            // tab without them still counts as complete.
                            if (obligatoryFeatures.Contains(descriptionText))
                                continue;
                           // One missing control is enough to make the result false. The break
                           // leaves only the inner loop, and the outer loop carries on checking
                           // the other tabs.
                           if (GetControlTabItem(TabSetupToolBars.Controls,
                                strItem, descriptionText) == null )
                            {
                                bReturn = false;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 135, "IsTabSetupControlsAvalaible");
            }
            return bReturn;
        }
        
		/// <summary>
		/// Create the tab toolbar items for Setup Panel
        /// It preservres old Statndard Feature Setting when the EE, FRF, MMF new features is added
		/// </summary>
		/// <param name="coForm">Analyzer configuration Form</param>
		/// <param name="Manager">The Analyzer Manager object</param>
		/// <param name="MainCommandBars">Xtreme MainCommandBars object</param>
		/// <param name="TabSetupToolbars">Tabbed Toolbar for Setup Panel</param>
		/// <param name="MainSetupImageManager">Image Manager</param>
		/// <param name="objSetup">Current Setup</param>
		/// <param name="bReset">Boolean. True resets the setup form after setup name was changed.</param>
		/// <returns>Boolean. True if successful, false otherwise.</returns>
		/// <remarks></remarks>
        public bool CreateTabbedToolbars(System.Windows.Forms.Form EoForm, zalteNia.INetManager EoManager, AxXtremeCommandBars.AxCommandBars MainCommandBars, ref XtremeCommandBars.TabToolBar TabSetupToolBars, AxXtremeCommandBars.AxImageManager MainSetupImageManager, zalteNia.INetSetup DefaultSetup, bool bReset = false)
		{
			bool functionReturnValue = false;
			bool bReturn = false;

			//GLOG : 7725 : Exit if missing required object
			if (EoManager == null)
			{ functionReturnValue = bReturn; return functionReturnValue;}
			if (DefaultSetup == null)
			{ functionReturnValue = bReturn; return functionReturnValue;}

			XtremeCommandBars.CommandBarControl oCtrl;
			XtremeCommandBars.ImageManagerIcons oIcons;
			int iCount = 0;
			int iIconId;
			List<string> sCategories;
			string sItem;
			string sIcon;
            if (_TabsConfiguration == null)
               _TabsConfiguration =
                    new lorbeVio.CNetSetupTabsToolbar(EoManager);
            if (_TabsConfiguration == null)
            { functionReturnValue = bReturn; return functionReturnValue; }

             Dictionary<string, bool> cToolBars;
            // On the first build the full feature status is applied. On later builds cToolBars
            // holds only the features whose state changed, so unchanged buttons are not touched.
            if (_TabsConfiguration.ActualFeaturesStatus == null)
            {
                _TabsConfiguration.ActualFeaturesStatus = _TabsConfiguration.GetFeaturesStatus();
                cToolBars = new Dictionary<string, bool>(_TabsConfiguration.ActualFeaturesStatus);
            }
            else
            {

                cToolBars = new Dictionary<string, bool>();
                var config = _TabsConfiguration.GetFeaturesStatus();
                // When the old and new feature lists differ in size, cToolBars stays empty. This
                // build then changes no button visibility, and ActualFeaturesStatus keeps its old
                // value.
                if (config.Count != _TabsConfiguration.ActualFeaturesStatus.Count)
                {
                    Logger.Error(string.Format("List of features are not identical actual:{0} new:{1}", _TabsConfiguration.ActualFeaturesStatus.Count, config.Count));
                }
                else
                {

                    foreach (var cfg in config)
                    {
                        if (_TabsConfiguration.ActualFeaturesStatus.Keys.Contains(cfg.Key) &&
                            _TabsConfiguration.ActualFeaturesStatus[cfg.Key] != cfg.Value)
                            cToolBars.Add(cfg.Key, cfg.Value);
                    }
                // The new status is accepted only if every tab already has a button for every
                // feature. Otherwise the status is re-read and applied in full, so newly created
                // buttons also get their visibility set.
                if (IsTabSetupControlsAvalaible(ref TabSetupToolBars, config))
                       _TabsConfiguration.ActualFeaturesStatus = config;
                else
                {
                    _TabsConfiguration.ActualFeaturesStatus =
                    _TabsConfiguration.GetFeaturesStatus();
                    cToolBars = new Dictionary<string, bool>(_TabsConfiguration.ActualFeaturesStatus);
                }
                }
            }

			try { 
				//GLOG 4355
				LockWindowUpdate(EoManager.Mainframe.Window.Handle);
				m_EoManager = EoManager;			
				m_strCurrentSetupTabName = "";

                if (TabSetupToolBars == null)
                {
                    TabSetupToolBars = MainCommandBars.AddTabToolBar("Setup Tabbed Toolbar");
                    //GLOG : 5611 : Reset command table after creating new control	
                    Win32Api.AllocateBarID(MainCommandBars);
                    TabSetupToolBars.Position = XtremeCommandBars.XTPBarPosition.xtpBarTop;
                }

				sCategories = _TabsConfiguration.GetSetupToolbarTabs();
                // A fresh tab toolbar has at most one control, so tabs are inserted and the icon
                // cache is reset only then. Later calls reuse the existing tabs.
                if (TabSetupToolBars.Controls.Count <= 1)
                {
					_ManagerIconsLoaded = new List<string>();
					for (int i = 0; i < sCategories.Count; i++)
					{
						string strTabName = sCategories[i];
						if (Strings.Len(strTabName) > 0)
						{
						    //Add Tabs to the toolbar
                            XtremeCommandBars.TabControlItem tTabItem = TabSetupToolBars.InsertCategory(500 + i + 1, strTabName);
						    if (tTabItem != null)
						    {
							    tTabItem.Caption = strTabName;
							    // Only tabs that IsFeatureLicensed accepts are enabled. The others
							    // are still added, but disabled.
							    tTabItem.Enabled = IsFeatureLicensed(strTabName);
						    }
						}
					}
				}

				oIcons = MainSetupImageManager.Icons;
				
				List<string> sIconItems;
				//Create ImageManager Icons.

				sIconItems = lorbeVio.CNetSetupTabsToolbar.GetSetupTabIcons();

                for (int i = 0; i < sIconItems.Count; i++)
                {
                    string strName = sIconItems[i];
					if (Strings.Len(strName) > 0)
					{
						//GLOG 4255
						iIconId = GetTabItemIconId(sIconItems, strName);
						
						sIcon = Path.Combine(ELSAVIO.Common.RegistryItem.IconsPath, strName) + ".ico";
						
						// _ManagerIconsLoaded holds the ids already loaded, so repeated builds do
						// not load the same icon into the image manager twice. Icon files that do
						// not exist are skipped silently.
						if (File.Exists(sIcon) && ! _ManagerIconsLoaded.Contains(iIconId.ToString()))
						{
							oIcons.LoadIcon(sIcon, iIconId,XtremeCommandBars.XTPImageState.xtpImageNormal);
							_ManagerIconsLoaded.Add(iIconId.ToString());
						}
					}
				}
				
				//Create a button in each tab

				List<string> sToolbarItems = _TabsConfiguration.GetAllLicensedSetupToolbarItems();
				{
				
                    for (int i = 0; i < sCategories.Count; i++)
                    {
                        string category = sCategories[i];
                        if (Strings.Len(category) > 0)
                        {
                            for (int j = 0; j < sToolbarItems.Count; j++)
                            {
                                string item = sToolbarItems[j];
                                if (Strings.Len(item) > 0)
                                {
                                    sItem = item;
                                    //GLOG 4255
                                    iIconId = GetTabItemIconId(sIconItems, item);
                                    // Each button gets a command id that is unique per tab and
                                    // item: item count × tab index + item index + 1. With 5
                                    // licensed items, tab 2 and item 3 gives 5·2+3+1 = 14, and ids
                                    // never collide across tabs.
                                    iCount = sToolbarItems.Count * i + j + 1;

                                    //this setting is tightly dependent on 
                                    //GetSetupTabItemCaption return values
                                    string strItem =
                                        lorbeVio.CNetSetupTabsToolbar.GetSetupTabItemCaption(sItem);
                                    oCtrl = GetControlTabItem(
                                        TabSetupToolBars.Controls, category,
                                        strItem);
                                    var oCtrlTabItem = oCtrl;
                                    // A button is created only if no control in this tab already
                                    // matches the caption. Existing buttons keep their id and
                                    // icon, and only their category and texts are refreshed below.
                                    if (oCtrlTabItem == null)
                                    {
                                        //GLOG 4255
                                        string sMaxLength = GetCompactedTabItemName(
                                            strItem, TABITEM_COMPACT_LENGTH);
                                        oCtrl = TabSetupToolBars.Controls.Add(
                                            XtremeCommandBars.XTPControlType.xtpControlButton, iCount,
                                            sMaxLength,
                                            RuntimeHelpers.GetObjectValue(System.Reflection.Missing.Value),
                                            RuntimeHelpers.GetObjectValue(System.Reflection.Missing.Value));
                                        oCtrl.IconId = iIconId;
                                        oCtrl.HideFlags = XtremeCommandBars.XTPControlHideFlags.xtpHideCustomize;
                                        oCtrl.Style = XtremeCommandBars.XTPButtonStyle.xtpButtonAutomatic;
                                        // Parameter records the title of the owning toolbar.
                                        oCtrl.Parameter = TabSetupToolBars.Title;
                                    }
                                    if (oCtrl != null)
                                    {
                                        oCtrl.Category = category;
                                        oCtrl.TooltipText = strItem;
                                        //Added - 4.5.06 - GLOG 4233
                                        oCtrl.DescriptionText = sItem;
                                    }
                                }

                            }
                        }
                    }
				}

                MainCommandBars.Options.UseDisabledIcons = false;
				MainCommandBars.EnableCustomization(false);

                //GLOG : 4298
                var appHwnd = TabSetupToolBars.hWnd;
                IntPtr hwnd = new IntPtr(appHwnd);
                // Visible buttons take on the enabled state of the toolbar window. If the handle
                // is not a window, they are shown but disabled.
                bool bAppEnabled = false;
                if (ELSAVIO.Common.NativeMethods.IsWindow(hwnd))
                    bAppEnabled = ELSAVIO.Common.NativeMethods.IsWindowEnabled(hwnd);
                                  
				//Ensures each tab item is properly viewable
				//Modified, 4.5.06 - GLOG 4233
				for (int i = 0; i < sCategories.Count; i++)
				{
					string category = sCategories[i];
                    if (Strings.Len(category) > 0)
					{
                        foreach (var featuresStatus in cToolBars)
                        {
                            string descriptionText = featuresStatus.Key;
                            bool visibility = featuresStatus.Value;

                            oCtrl = GetControlTabItem(
                                  TabSetupToolBars.Controls, category,
                                  descriptionText);
                            if (oCtrl != null)
                            {
                                // A visible button gets xtpNoHide because GetStepName and
                                // GetVisibleSetupTabItemsCount count only xtpNoHide or xtpHideWrap
                                // controls as visible. Hidden ones get xtpHideGeneric so those
                                // counts leave them out.
                                if (visibility)
                                {
                                    oCtrl.HideFlags =
                                        XtremeCommandBars.XTPControlHideFlags.xtpNoHide;
                                    oCtrl.Enabled = bAppEnabled;
                                    oCtrl.Visible = true;
                                }
                                else
                                {
                                    oCtrl.HideFlags =
                                        XtremeCommandBars.XTPControlHideFlags.xtpHideGeneric;
                                    oCtrl.Enabled = false;
                                    oCtrl.Visible = false;
                                }
                                oCtrl = null;
                            }
						}
					}
				}


				TabSetupToolBars.TabPaintManager.Appearance = XtremeCommandBars.XTPTabAppearanceStyle.xtpTabAppearanceFlat;
				
				TabSetupToolBars.TabPaintManager.MultiRowJustified = true;
				TabSetupToolBars.TabPaintManager.Appearance = XtremeCommandBars.XTPTabAppearanceStyle.xtpTabAppearanceVisualStudio;

				//show text under icons and set the iconsize in setup tab above
				TabSetupToolBars.ShowTextBelowIcons = true;

				//the order of the tabs cannot be customized
				TabSetupToolBars.AllowReorder = false;
				

				TabSetupToolBars.SetIconSize(32, 32);
				
				// 1-3-08  Ensure the tabs have the right size after we added some buttons
				ResizeSetupTab(TabSetupToolBars);
				
				m_strCurrentSetupTabName = "Standard"; //GLOG : 4255
               
				TabSetupToolBars.ContextMenuPresent = false;
				TabSetupToolBars.CustomizeDialogPresent = false;

				// Pending messages are pumped between UpdateTabs, RecalcLayout and RedrawBar so
				// that each step acts on the layout the previous one produced.
				System.Windows.Forms.Application.DoEvents();

				TabSetupToolBars.UpdateTabs();

				System.Windows.Forms.Application.DoEvents();
				TabSetupToolBars.RecalcLayout();

				System.Windows.Forms.Application.DoEvents();
				TabSetupToolBars.RedrawBar();
				System.Windows.Forms.Application.DoEvents();


                // Only button properties are exchanged here, not the controls themselves. Captions
                // are compared in compacted form because buttons were created with compacted
                // captions.
                if (TabSetupToolBars.Controls.Count > 1)
                {

                    //GLOG : 8257
                    //Swap the Metadata and Post-Processing items when the Metadata item comes first.
                    int iLoc1 = -1;
                    int iLoc2 = -1;

                    string sMetaName = GetCompactedTabItemName("Metadata", TABITEM_COMPACT_LENGTH);
                    string sPPName = GetCompactedTabItemName("Post-Processing", TABITEM_COMPACT_LENGTH);

                    for (int i = 1; i <= TabSetupToolBars.Controls.Count; i++)
                    {
                        oCtrl = TabSetupToolBars.Controls[i];
                        if (oCtrl != null)
                        {
                            if (string.Compare(oCtrl.Caption, sMetaName) == 0)
                            {
                                iLoc1 = i;
                            }
                            else if (string.Compare(oCtrl.Caption, sPPName) == 0)
                            {
                                iLoc2 = i;
                            }
                        }
                        if ((iLoc1 != -1) && (iLoc2 != -1))
                            break;
                    }

                    if ((iLoc1 != -1) && (iLoc2 != -1))
                    {
                        bool bVisible1 = TabSetupToolBars.Controls[iLoc1].Visible;
                        bool bVisible2 = TabSetupToolBars.Controls[iLoc2].Visible;

                        // The exchange happens only when Metadata comes before Post-Processing and
                        // both are visible. This leaves Post-Processing first; otherwise the order
                        // is left as it is.
                        if ((iLoc1 < iLoc2) && (bVisible1 && bVisible2))
                        {
                            int iIconID = TabSetupToolBars.Controls[iLoc1].IconId;
                            string sCaption = TabSetupToolBars.Controls[iLoc1].Caption;
                            string sTooltip = TabSetupToolBars.Controls[iLoc1].TooltipText;
                            string sDesc = TabSetupToolBars.Controls[iLoc1].DescriptionText;
                            XtremeCommandBars.XTPControlHideFlags objHideFlags = TabSetupToolBars.Controls[iLoc1].HideFlags;
                            string sCategory = TabSetupToolBars.Controls[iLoc1].Category;
                            XtremeCommandBars.XTPButtonStyle xStyle = TabSetupToolBars.Controls[iLoc1].Style;
                            string sParameter = TabSetupToolBars.Controls[iLoc1].Parameter;

                            TabSetupToolBars.Controls[iLoc1].IconId = TabSetupToolBars.Controls[iLoc2].IconId;
                            TabSetupToolBars.Controls[iLoc1].TooltipText = TabSetupToolBars.Controls[iLoc2].TooltipText;
                            TabSetupToolBars.Controls[iLoc1].DescriptionText = TabSetupToolBars.Controls[iLoc2].DescriptionText;
                            TabSetupToolBars.Controls[iLoc1].Caption = TabSetupToolBars.Controls[iLoc2].Caption;
                            TabSetupToolBars.Controls[iLoc1].HideFlags = TabSetupToolBars.Controls[iLoc2].HideFlags;
                            TabSetupToolBars.Controls[iLoc1].Category = TabSetupToolBars.Controls[iLoc2].Category;
                            TabSetupToolBars.Controls[iLoc1].Style = TabSetupToolBars.Controls[iLoc2].Style;
                            TabSetupToolBars.Controls[iLoc1].Parameter = TabSetupToolBars.Controls[iLoc2].Parameter;

                            TabSetupToolBars.Controls[iLoc2].IconId = iIconID;
                            TabSetupToolBars.Controls[iLoc2].TooltipText = sTooltip;
                            TabSetupToolBars.Controls[iLoc2].DescriptionText = sDesc;
                            TabSetupToolBars.Controls[iLoc2].Caption = sCaption;
                            TabSetupToolBars.Controls[iLoc2].HideFlags = objHideFlags;
                            TabSetupToolBars.Controls[iLoc2].Category = sCategory;
                            TabSetupToolBars.Controls[iLoc2].Style = xStyle;
                            TabSetupToolBars.Controls[iLoc2].Parameter = sParameter;

                        }
                    }
                }

				bReturn = true;
			}
			catch (Exception ex) { Logger.Error(ex, 438, "CreateTabbedToolbars"); }
			finally {
				// These defaults are applied even after a failed build, and the toolbar is always
				// left visible.
				bool bFalse = false;
				//Default the look of the new tabbed toolbars

				TabSetupToolBars.ShowExpandButton = bFalse;
				TabSetupToolBars.CustomizeDialogPresent = bFalse;
				TabSetupToolBars.ContextMenuPresent = bFalse;
				TabSetupToolBars.Visible = true;
				LockWindowUpdate(System.IntPtr.Zero);
			}

			// True only if the whole try block finished. Any exception is logged and returns
			// false, with the toolbar left partly built.
			functionReturnValue = bReturn;
			return functionReturnValue;
		}
		
		
		/// <summary>
		/// Merges the user selections into the toolbar items
		/// </summary>
		/// <param name="cUserSelections">Stores Toolbar items visibility for Setup</param>
		/// <param name="cToolBars">Existing toolbar items</param>
		/// <returns>Boolean. True if successful, false otherwise.</returns>
        private bool InjectUserSelections(Dictionary<string, bool> cUserSelections, ref Dictionary<string, bool> cToolBars)
		{
			bool bReturn = false;
			if (cUserSelections == null)
			 return bReturn;
			if (cToolBars == null)
			 return bReturn;
            foreach (KeyValuePair<string, bool> selection in cUserSelections)
            {
                string descriptionText = selection.Key;
                bool userSelected = selection.Value;
                // A selection absent from cToolBars is added, and one present with a different
                // value overwrites it, so the user's choice always wins. Returns false and changes
                // nothing if either dictionary is null.
                if (!cToolBars.Keys.Contains(descriptionText))
                    cToolBars.Add(descriptionText, userSelected);
                else if (cToolBars[descriptionText] != userSelected)
                    cToolBars[descriptionText] = userSelected;
            }
            bReturn = true;
			return bReturn;
		}
		
		/// <summary>
		/// Gets names of Controls for active Setup Tabs
		/// </summary>
		/// <param name="Manager">The Analyzer Manager object</param>
		/// <param name="DefaultSetup">The active Setup</param>
		/// <param name="TabSetupToolbars">XtremeCommandBars object</param>
		/// <param name="TabName">Name of the current Tab</param>
		/// <param name="cUserSelections">Stores status of Toolbar items for Setup</param>
		/// <returns>Boolean. True if successful, false otherwise.</returns>
		/// <remarks></remarks>
        private bool NETRetrieveUserSelections(zalteNia.INetManager Manager, zalteNia.INetSetup DefaultSetup, XtremeCommandBars.TabToolBar TabSetupToolBars, string TabName, ref Dictionary<string, bool> cUserSelections)
		{
			bool bReturn = false;
			try
			{

			long i;
			string sCategory;
			XtremeCommandBars.CommandBarControl oCtrl;
			string sItem;
            // GLOG 4198 - order must match the tabbed setup toolbar

			if (TabSetupToolBars == null) return bReturn;
			// At most one control means the buttons have not been built yet, so there is nothing
			// to read.
			if (TabSetupToolBars.Controls.Count <= 1) return bReturn; //GLOG : 4255
			
			if (_TabsConfiguration == null) return bReturn; 
            List<string> sCategories = _TabsConfiguration.GetSetupToolbarTabs();
            if (sCategories == null)
                return bReturn;
            if (sCategories.Count <= 0)
                return bReturn;
            if (Strings.Len(TabName) <= 0)
                return bReturn; //GLOG : 4255

            // The item list comes from the features of the given setup. Only features that have a
            // button in the named tab end up in cUserSelections.
            Dictionary<string, bool> ItemStatus = _TabsConfiguration.GetFeaturesStatus(DefaultSetup);
			if (ItemStatus.Count <= 0) return bReturn; 

            //*** Retrieve User Selections ***
			for (i = 0; i <= sCategories.Count - 1; i++)
			{
				sCategory = sCategories[(int) i];
				if (TabName == sCategory)
				{
                    // cUserSelections is replaced with a new dictionary only when the tab name
                    // matches a category. If none matches, the caller's dictionary is left as it
                    // was and false is returned.
                    cUserSelections = new Dictionary<string, bool>();
                    foreach (var item in ItemStatus)
                    {
                        sItem = item.Key;
						if (Strings.Len(sItem) > 0)
						{
							oCtrl = GetControlTabItem(TabSetupToolBars.Controls, sCategory, sItem);
							if (!(oCtrl == null))
							{
								//GLOG : 4206
								//Handle all of the different hide flags that represent
								//a control as being visible.
                                bool visibility = false;
                                // Besides xtpNoHide, the wrap and ribbon-tab hide flags, alone or
                                // combined, still count as visible. Any other flag value is read
                                // as hidden.
                                switch (oCtrl.HideFlags)
								{
									case XtremeCommandBars.XTPControlHideFlags.xtpNoHide:
									case XtremeCommandBars.XTPControlHideFlags.xtpHideWrap:
									case XtremeCommandBars.XTPControlHideFlags.xtpHideRibbonTab:
									case (XtremeCommandBars.XTPControlHideFlags.xtpHideRibbonTab | XtremeCommandBars.XTPControlHideFlags.xtpHideWrap):
										visibility = true;
										break;
								}
                                cUserSelections.Add(sItem, visibility);
							}
						}
					}
					
					bReturn = true;
				}
			}
			}  
			catch(Exception ex) {Logger.Error(ex, 547, "NETRetrieveUserSelections"); }
			return bReturn;
		}


		/// <summary>
		/// Gets names of Controls for active Setup Tabs
		/// </summary>
		/// <param name="Manager">The Analyzer Manager object</param>
		/// <param name="DefaultSetup">The active Setup</param>
		/// <param name="TabSetupToolbars">XtremeCommandBars object</param>
		/// <param name="TabName">Name of the current Tab</param>
		/// <param name="cUserSelections">Stores status of Toolbar items for Setup</param>
		/// <returns>Boolean. True if successful, false otherwise.</returns>
		/// <remarks></remarks>
        private bool VB6RetrieveUserSelections(zalteNia.INetManager Manager, zalteNia.INetSetup DefaultSetup, XtremeCommandBars.TabToolBar TabSetupToolBars, string TabName, ref Dictionary<string, bool> cUserSelections)
		{
			bool bReturn = false;

			long i;
			string sCategory;
			XtremeCommandBars.CommandBarControl oCtrl;
			string sItem;
			
			if (TabSetupToolBars == null || TabSetupToolBars.Controls.Count <= 1) return bReturn;
			
			List<string> sCategories;
			Dictionary<string, bool> ItemStatus;
			
			// Unlike NETRetrieveUserSelections, this does not check _TabsConfiguration for null,
			// and it does not catch exceptions.
			sCategories = _TabsConfiguration.GetSetupToolbarTabs();
			if (!(sCategories == null))
			{
				if (sCategories.Count > 0 && Strings.Len(TabName) > 0)
				{
					ItemStatus = _TabsConfiguration.GetFeaturesStatus(DefaultSetup);
					if (ItemStatus.Count > 0)
					{
                        i = 0;
							//GLOG 4198 - order must match the tabbed setup toolbar
						for (i = 0; i <= sCategories.Count - 1; i++)
						{
								
							sCategory = sCategories[(int) i];
							if (TabName == sCategory)
							{
                                cUserSelections = new Dictionary<string, bool>();

                                foreach (var item in ItemStatus)
                                {
                                    sItem = item.Key;

                                    if (sItem != null && Strings.Len(sItem) > 0)
									{
										oCtrl = GetControlTabItem(TabSetupToolBars.Controls, sCategory, sItem);
										if (!(oCtrl == null))
										{
											//GLOG : 4206
											//Handle all of the different hide flags that represent
											//a control as being visible.
                                            bool bVisible = false;
											switch (oCtrl.HideFlags)
											{
												case XtremeCommandBars.XTPControlHideFlags.xtpNoHide:
												case XtremeCommandBars.XTPControlHideFlags.xtpHideWrap:
												case XtremeCommandBars.XTPControlHideFlags.xtpHideRibbonTab:
												case (XtremeCommandBars.XTPControlHideFlags.xtpHideRibbonTab | XtremeCommandBars.XTPControlHideFlags.xtpHideWrap):
													bVisible = true;
													break;
											}
											cUserSelections.Add( sItem, bVisible);
										}
									}
								}
								
								bReturn = true;
							}
						}
					}
				}
			}
			return bReturn;
		
		}
		
		private System.Object GetLoadedIcon(XtremeCommandBars.ImageManagerIcons Icons, int Id)
		{
			System.Object Functionreturnvalue = null;
			
			try
			{
				int iCount = Icons.Count;
				// The icon is matched by its late-bound Id property. Null is returned when nothing
				// matches or when an error is logged.
				for (int i = 1; i <= iCount; i++)
				{
                    object a = RuntimeHelpers.GetObjectValue(Icons.Cast<Object>().ElementAtOrDefault(i));
					if ((! (a == null)))
					{
						if (Conversions.ToInteger(NewLateBinding.LateGet(a, null, "Id", new object[]{}, null, null, null)) == Id)
						{
							Functionreturnvalue = RuntimeHelpers.GetObjectValue(a);
							break;
						}
					}
				}
			}
			catch (Exception err) {
			Logger.Error(err, 636, "GetLoadedIcon");}
			
			
			
			return Functionreturnvalue;
		}
		//GLOG 4255
		private int GetTabItemIconId(List<string> Icons, string strItem)
		{
			int functionReturnValue = - 1;
			
			if (((Strings.Len(strItem) > 0) && Icons != null) && Icons.Count > 0)
			{
				for (int i = 0; i <= Icons.Count - 1; i++)
				{
					if (string.Compare(Strings.LCase(Icons[i]), Strings.LCase(strItem)) == 0)
					{
						// The icon id is ID_ICON_ITEM plus the item's position in the icon list,
						// so the fifth icon (index 4) gets 2004. The match ignores case. An item
						// with no matching icon keeps -1.
						functionReturnValue = ID_ICON_ITEM + i;
						break;
					}
				}
			}
			
			return functionReturnValue;
		}
		public bool ActivateSetupTabItem(string strTab, string strItem)
		{
			return false;
		}
		
		//GLOG 4135
		public bool ActivateSetupTab(bool Visible)
		{
			bool functionReturnValue = false;
			
			bool bVisible = Visible;
			// The display request goes to the application through the manager event. The answer is
			// read back from pEventMsg, not from pIn.
			mpNetDispatch.CEventParameter pEventMsg = new mpNetDispatch.CEventParameter();
			mpNetDispatch.CEventParameter pIn = new mpNetDispatch.CEventParameter();
			mpNetDispatch.CEventParameter pReturn = new mpNetDispatch.CEventParameter();
			
			bool bReturn = false;
			
			// Before CreateTabbedToolbars has stored a manager, this always returns false and
			// sends nothing.
			if (!(m_EoManager == null))
			{
				pIn.Type = ELSAVIO.Common.Enums.netEventParameterType.EVENT_OBJECT;
				pIn.Value = bVisible;
				pEventMsg.Type = ELSAVIO.Common.Enums.netEventParameterType.EVENT_OBJECT;
				//GLOG : 7755
				//Remove the GetNetMsg parameter from the interface here.
				object oEventMsg = pEventMsg;
				object oIn = pIn;
				object oReturn = pReturn;
				m_EoManager.SendEvent("mpnetanalyser.application", ELSAVIO.Common.Enums.ManagerEvent.MM_EVENT_ACTIVATE_SETUP_TAB, ref oEventMsg, ref oIn, ref oReturn, ref oReturn, ref oReturn, ref oReturn, ref oReturn, ref oReturn, ref oReturn, ref oReturn);
				pIn = (mpNetDispatch.CEventParameter)oIn;
				pEventMsg = (mpNetDispatch.CEventParameter)oEventMsg;
				bReturn = Conversions.ToBoolean(pEventMsg.Value);
			}
			
			functionReturnValue = bReturn;
			return functionReturnValue;
		}
		
		
		/// <summary>
		/// Retrieves the name of the next or preceeding Control
		/// </summary>
		/// <param name="CommandBarsSetups">The CommandBars object</param>
		/// <param name="TabSetupToolBars">Setup Toolbars object</param>
		/// <param name="bNextStep">Boolean. True to retrieve next Control, False for preceeding.</param>
		/// <param name="strCurTab">Name of the current Tab.</param>
		/// <param name="strCurStep">Name of the current Step</param>
		/// <returns>Name of the next Tab Control or an empty string on error</returns>
		/// <remarks></remarks>
		public string GetStepName(XtremeCommandBars.CommandBars CommandBarsSetups, XtremeCommandBars.TabToolBar TabSetupToolBars, bool bNextStep, string strCurTab, string strCurStep)
		{
			string functionReturnValue = "";
			string strReturn = "";
			// An empty string is returned when the tab or step name is empty, when the toolbar is
			// null, or when the tab or step cannot be found.
			if (Strings.Len(strCurTab) > 0 && Strings.Len(strCurStep) > 0 && !((TabSetupToolBars == null)))
			{
				
				long i;
				long lTabIndex = - 1;
				
				//Get current tab index
				for (i = 0; i <= TabSetupToolBars.CategoryCount - 1; i++)
				{
					// The tab name is matched without case here. The later category and step
					// comparisons in this method are case-sensitive.
					if (string.Compare(Strings.LCase(TabSetupToolBars.get_Category((int) i).Caption), Strings.LCase(strCurTab)) == 0)
					{
						lTabIndex = i;
						break;
					}
				}
				if (lTabIndex != - 1)
				{
					
					XtremeCommandBars.CommandBarControl oCtrl;
					XtremeCommandBars.CommandBarControl oNextCtrl;
					long j;
					
					//Get index of current step in that tab
					for (j = 1; j <= TabSetupToolBars.Controls.Count; j++)
					{
						oCtrl = TabSetupToolBars.Controls[(int) j];
						//GLOG - 3628
						if (!(oCtrl == null) && (oCtrl.HideFlags == XtremeCommandBars.XTPControlHideFlags.xtpNoHide || oCtrl.HideFlags == XtremeCommandBars.XTPControlHideFlags.xtpHideWrap) && string.Compare(oCtrl.Category, strCurTab) == 0 && string.Compare(oCtrl.TooltipText, strCurStep) == 0)
						{
							
							//GLOG : 4260
							//If there is only one visible step in this tab, 
							//then just return the current step to eliminate
							//an infinite loop.
							if (GetVisibleSetupTabItemsCount(TabSetupToolBars, strCurTab) == 1)
							{
								strReturn = strCurStep;
								break;
							}
							
							//GLOG : 5985
							//Start our potentially infinite loop from the main index.
							long lNewSetupIndex = j;
							bool bFound = false;
							// This loop always ends, because the starting control is itself
							// visible and in this tab. At worst the scan wraps all the way round
							// back to it.
							while (! bFound)
							{
								if (bNextStep)
								{
									lNewSetupIndex++;
									// Controls are indexed from 1, so moving past the last one
									// wraps to 1 and moving below 1 wraps to Count.
									if (lNewSetupIndex > TabSetupToolBars.Controls.Count)
									{
										lNewSetupIndex = 1;

									}


								}
                                else
                                {
									lNewSetupIndex--;
									if (lNewSetupIndex <= 0)
									{
										lNewSetupIndex = TabSetupToolBars.Controls.Count;

									}


								}
                                oNextCtrl = TabSetupToolBars.Controls[(int) lNewSetupIndex];
								if (!(oNextCtrl == null) && (oNextCtrl.HideFlags == XtremeCommandBars.XTPControlHideFlags.xtpNoHide || oNextCtrl.HideFlags == XtremeCommandBars.XTPControlHideFlags.xtpHideWrap) && string.Compare(oNextCtrl.Category, strCurTab) == 0)
								{
									//If the next set is still within our current tab, return it.
									//Otherwise loop until we loop infinately or find settings in
									//the current tab.
									strReturn = oNextCtrl.TooltipText;
									bFound = true;
								}
							}

							// Only the first control that matches the current step is used.
							break;
						}
					}
				}
			}
			
			functionReturnValue = strReturn;
			
			return functionReturnValue;
		}

		/// <summary>
		/// Return the name of the current tab toolbar
		/// </summary>
		/// <returns>Current tab name</returns>
		/// <remarks></remarks>
		public string GetCurrentSetupTabName()
		{
			//GLOG : 4255
			if (string.IsNullOrEmpty(m_strCurrentSetupTabName))
                m_strCurrentSetupTabName = "Standard";
			
			return m_strCurrentSetupTabName;
		
		}
		
		/// <summary>
		/// Return the number of visible steps in the current tab
		/// </summary>
		/// <param name="TabSetupToolBars">Toolbar item with list of names</param>
		/// <param name="strCurTab">Name of Current Tab</param>
		/// <returns>Count of visible steps</returns>
		/// <remarks></remarks>
		public long GetVisibleSetupTabItemsCount(XtremeCommandBars.TabToolBar TabSetupToolBars, string strCurTab)
		{
			long functionReturnValue = 0;
			
			long lCount = 0;
			if (!(TabSetupToolBars == null) && Strings.Len(strCurTab) > 0)
			{
				// The Controls collection is 1-based. Only xtpNoHide and xtpHideWrap count, the
				// same test GetStepName uses, so the two stay consistent.
				for (long i = 1; i <= TabSetupToolBars.Controls.Count; i++)
				{
					XtremeCommandBars.CommandBarControl oCtrl = TabSetupToolBars.Controls[(int) i];
					//GLOG - 3628
					if (!(oCtrl == null) && (oCtrl.HideFlags == XtremeCommandBars.XTPControlHideFlags.xtpNoHide || oCtrl.HideFlags == XtremeCommandBars.XTPControlHideFlags.xtpHideWrap) && string.Compare(oCtrl.Category, strCurTab) == 0)
					{
						lCount = lCount + 1;
					}
				}
			}
			functionReturnValue = lCount;
			return functionReturnValue;
		}

		/// <summary>
		/// Sets the minimum width of the tabbed toolbar from the number
		/// of enabled controls in its fullest tab.
		/// </summary>
		/// <param name="TabSetupToolBars">Analyzer Toolbars object</param>
		/// <remarks></remarks>
		public void ResizeSetupTab(XtremeCommandBars.TabToolBar TabSetupToolBars)
		{
			
			long lMaxLength = 0;
			if (!(TabSetupToolBars == null))
			{
				
				long lCharLength;
				string strTab;
				for (long i = 0; i <= TabSetupToolBars.CategoryCount - 1; i++)
				{
					lCharLength = 0;
					strTab = TabSetupToolBars.get_Category((int) i).Caption;
					for (long j = 1; j <= TabSetupToolBars.Controls.Count; j++)
					{
						// The category comparison is case-sensitive, and only enabled controls add
						// to the width.
						if (Operators.CompareString(TabSetupToolBars.Controls[(int) j].Category, strTab, false) == 0 && TabSetupToolBars.Controls[(int) j].Enabled == true)
						{
							//GLOG : 4260
							//Use a fixed length per control rather than actual control text.
							lCharLength = lCharLength + 26;
						}
					}
					if (lMaxLength < lCharLength)
					{
						lMaxLength = lCharLength;


					}
                }
                //GLOG : 5643
                TabSetupToolBars.UpdateTabs();

				//Add buffer for font.
				lMaxLength = lMaxLength + 20;
				TabSetupToolBars.MinimumWidth = (int) lMaxLength;
			}
		}
		
		/// <summary>
		/// Hides all Controls of a Tab.
		/// </summary>
		/// <param name="cCtrlTabItems">Analyzer Tab Controls object</param>
		/// <param name="strTabName">Name of the Tab to clear</param>
		/// <remarks></remarks>
		//Not needed anymore - replaced with GetControlTabItem
		private void HideAllTabItems(XtremeCommandBars.CommandBarControls cCtrlTabItems, string strTabName)
		{
			// Every control in the named tab, matched without case, is hidden and disabled.
			// Nothing happens for an empty collection or an empty name.
			if (!((cCtrlTabItems == null) || cCtrlTabItems.Count <= 0) && Strings.Len(strTabName) > 0)
			{
				
				XtremeCommandBars.CommandBarControl oCtrl;
				for (long i = 1; i <= cCtrlTabItems.Count; i++)
				{
					oCtrl = cCtrlTabItems[(int) i];
                    if (!(oCtrl == null) && string.Compare(Strings.LCase(oCtrl.Category), Strings.LCase(strTabName)) == 0)
					{
						oCtrl.HideFlags = XtremeCommandBars.XTPControlHideFlags.xtpHideGeneric;
						oCtrl.Enabled = false;
						oCtrl.Visible = false;
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the Control from a Tab by the tab and descriptive text.
		/// </summary>
		/// <param name="cCtrlTabItems">Analyzer Tab Controls object</param>
		/// <param name="strTabName">Name of the Tab containing the Control</param>
		/// <param name="descriptionText">Description Text of the Control</param>
		/// <returns>Analyzer Tab Schema object, or nothing if not found</returns>
		/// <remarks></remarks>
		private XtremeCommandBars.CommandBarControl GetControlTabItem(XtremeCommandBars.CommandBarControls cCtrlTabItems, string strTabName, string descriptionText)
		{
			XtremeCommandBars.CommandBarControl functionReturnValue = null;
			
			// Null is returned for an empty collection or an empty tab or description. Both
			// matches ignore case and take the first control found.
			if (!((cCtrlTabItems == null) || cCtrlTabItems.Count <= 0) && Strings.Len(strTabName) > 0 && Strings.Len(descriptionText) > 0)
			{
				
				XtremeCommandBars.CommandBarControl oCtrl;
				string lDescriptionText = descriptionText.ToLower();
                var count = cCtrlTabItems.Count;
				for (long i = 1; i <= count; i++)
				{
					oCtrl = cCtrlTabItems[(int) i];
					if (!(oCtrl == null))
					{
						if (string.Compare(Strings.LCase(oCtrl.Category), Strings.LCase(strTabName)) == 0 && string.Compare(oCtrl.DescriptionText.ToLower(), lDescriptionText) == 0)
						{
							functionReturnValue = oCtrl;
							break;
						}
					}
				}
				//Use compacted name.
				if (functionReturnValue == null)
				{
					// This is the fallback for buttons whose DescriptionText does not match. It
					// compares the compacted form of the name against the caption, which was built
					// by GetCompactedTabItemName with the same length.
					string lCompactedname = GetCompactedTabItemName(descriptionText, TABITEM_COMPACT_LENGTH).ToLower();
					for (long i = 1; i <= cCtrlTabItems.Count; i++)
					{
						oCtrl = cCtrlTabItems[(int) i];
						if (!(oCtrl == null))
						{
							if (string.Compare(Strings.LCase(oCtrl.Category), Strings.LCase(strTabName)) == 0 && string.Compare(oCtrl.Caption.ToLower(), lCompactedname) == 0)
							{
								// The matched control is stamped with the full description, so the
								// next lookup succeeds in the first, exact loop.
								oCtrl.DescriptionText = descriptionText;
								functionReturnValue = oCtrl;
								break;
							}
						}
					}

				}
			}
			
			return functionReturnValue;
		}
		
		/// <summary>
		/// Asks the acquisition configuration whether 
		/// a tab setup item is enabled or not.
		/// </summary>
		/// <param name="strFeature">Name of the Tab.</param>
		/// <returns>Boolean. True if the feature is enabled.</returns>
		/// <remarks></remarks>
		public bool IsConfigFeatureEnabled(string strFeature)
		{
			bool functionReturnValue = false;

			mpNetDispatch.CEventParameter pEventMsg = new mpNetDispatch.CEventParameter();
			mpNetDispatch.CEventParameter pIn = new mpNetDispatch.CEventParameter();
			mpNetDispatch.CEventParameter pRet = new mpNetDispatch.CEventParameter();
			
			bool lReturn = false;
			// Before CreateTabbedToolbars has stored a manager, this always returns false.
			if (!(m_EoManager == null))
			{
				pEventMsg.Type = ELSAVIO.Common.Enums.netEventParameterType.EVENT_STRING;
				pEventMsg.Value = strFeature;
				//GLOG : 7755
				//Remove the GetNetMsg parameter from the interface here.
				object oEventMsg = pEventMsg;
				object oIn = pIn;
				object oRet = pRet;
				m_EoManager.SendEvent("mp_soa_ui_newacqconfig.application", ELSAVIO.Common.Enums.ManagerEvent.MM_EVENT_IS_SPECIFIC_CONFIG_FEATURE_SELECTED, ref oEventMsg, ref oIn, ref oRet, ref oRet, ref oRet, ref oRet, ref oRet, ref oRet, ref oRet, ref oRet);
				pIn = (mpNetDispatch.CEventParameter)oIn;
				pEventMsg = (mpNetDispatch.CEventParameter)oEventMsg;
				// The answer comes back in pIn and is trusted only when it is typed EVENT_OBJECT.
				// Otherwise the feature is reported as disabled.
				if (!(pIn == null))
				{
					if (pIn.Type == ELSAVIO.Common.Enums.netEventParameterType.EVENT_OBJECT)
					{
						lReturn = Conversions.ToBoolean(pIn.Value);
					}
				}
			}
			
			functionReturnValue = lReturn;
			
			return functionReturnValue;
		}
		
		/// <summary>
		/// Returns a string that is the keyspace delimited name
		/// compacted to a set number of characters.  For example,
		/// it will return "The Qu..." for the input string of "The Quick Brown Fox", 
		/// and a lMaxCharacters of 9
		/// </summary>
		/// <param name="strItem">Desciptive Control name</param>
		/// <param name="lMaxCharacters">Maximum length of the Control name returned</param>
		/// <returns>Control name to use in the setup toolbars</returns>
		/// <remarks></remarks>
		private string GetCompactedTabItemName(string strItem, long lMaxCharacters)
		{
			// A null input gives an empty string here, since Strings.Trim returns "" for null.
			// Strings up to the limit, or a limit of 0, come back trimmed but otherwise unchanged.
			string strReturn = Strings.Trim(strItem);
			
			//If it is longer than the max count, cut it off and
			//append an ellipsis so the result has the maximum length.
			if (strReturn.Length > 0 && lMaxCharacters > 0 && strReturn.Length > lMaxCharacters)
			{


				// This keeps the first lMaxCharacters-3 characters and adds "...", so the result
				// is exactly lMaxCharacters long. "Post-Processing" (15 characters) with a limit
				// of 11 becomes "Post-Pro...". Button captions are made this way, so any lookup by
				// caption must use the same compaction.
				strReturn = Strings.Left(strReturn, (int) (lMaxCharacters - 3));
				strReturn = strReturn + "...";
			}
			
			return strReturn;
		}
		
		/// <summary>
		/// Returns whether a tab setup item is enabled (licensed) or not.
		/// </summary>
		/// <param name="strFeature">Name of the Tab.</param>
		/// <returns>Boolean. True if the feature is enabled.</returns>
		/// <remarks></remarks>
		public bool IsFeatureLicensed(string strFeature)
		{
			// Only the "Standard" and "Advanced" tabs count as licensed, in any letter case. Every
			// other tab is created disabled.
			if (Strings.LCase(strFeature) == Strings.LCase("Standard"))
			{
				return true;
			}
			else if (Strings.LCase(strFeature) == Strings.LCase("Advanced"))
			{
				return true;
			}

			return false;

		}
		#endregion

        /// <summary>
        /// Passing IntPtr.Zero releases the lock set at the start of CreateTabbedToolbars. Only one
        /// window can be locked at a time.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);
    }
}
#endregion
