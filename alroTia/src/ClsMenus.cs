/*
 * Builds and updates an application menu bar on an Xtreme command bars control from a menu model
 * held in m_Menus. Init fills the model from a cloned collection or from numbered registry keys
 * whose values hold quoted fields, recursing into sub-menu keys. CreateMenuBar clears the bars and
 * adds one popup per menu, with the menu's name as its tooltip. It fills each popup through
 * CreateMenuItems, which numbers controls from a shared counter and wires a table size picker into
 * any AddMulti2D item. Later calls find controls by tooltip, caption or category to set checks and
 * enabled states, or clear one popup and rebuild it from an updated model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AxXtremeCommandBars;
using Microsoft.VisualBasic;
using zalteNia;
using lorbeVio;
using alroTia.My;
using Microsoft.Win32;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using renveNia;
using TableSizePickerViewer = renveNia.TableSizePickerViewer;
using Xtreme = XtremeCommandBars;

namespace alroTia
{
	[Serializable]
	public class ClsMenus
	{
		#region Win 32 API
		/// <summary>
		/// SendMessage runs synchronously; the picker handlers below use it to send WM_CLOSE to the
		/// window of the AddMulti2D popup's command bar.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern IntPtr SendMessage(IntPtr hWnd, Int32 wMsg, Int32 wParam, Int32 lParam);
		/// <summary>
		/// Declared as Int64 and narrowed to int at each SendMessage call; the message number is
		/// 16.
		/// </summary>
		const Int64 WM_CLOSE = 16;
		#endregion
		#region CONSTANTS
		/// <summary>
		/// Root of the menu model in the registry: numbered subkeys Menu1, Menu2 and so on hold
		/// top-level menus, and a subkey named after a SUB_MENU item's caption holds that sub-menu.
		/// IsRegistryKeyExist checks it under HKEY_CURRENT_USER only, while GetRegKeyValue reads
		/// each value from HKEY_CURRENT_USER with HKEY_LOCAL_MACHINE as fallback.
		/// </summary>
		private const string gstrRegistryMenus = "Software\\brinolin\\SmartOffice\\CurrentVersion\\Settings\\Menu";
		private const string gstrKey = "Software\\brinolin\\SmartOffice\\CurrentVersion\\Settings";
		private const long xtpControlPopup = 2;
		private const long xtpControlButton = 1;
		private const long xtpControlButtonPopup = 3;
		#endregion
		#region PRIVATE VARIABLES

		/// <summary>
		/// The AddMulti2D button-popup from the latest CreateMenuItems run; the picker handlers
		/// send WM_CLOSE to its command bar's window, and the ChartBarControl property exposes it.
		/// </summary>
		private Xtreme.CommandBarControl _ChartBarControl;
		/// <summary>
		/// Custom control placed inside the AddMulti2D popup to host the picker's window; a new one
		/// is added on every rebuild and this field keeps the latest.
		/// </summary>
		private Xtreme.CommandBarControlCustom _ControlTableSizePicker;

		/// <summary>
		/// Created the first time an AddMulti2D item is built and reused on later rebuilds until it
		/// is disposed.
		/// </summary>
		private TableSizePicker _TableSizePicker;
		/// <summary>
		/// Caller handlers captured only when the picker is created; the Local handlers forward
		/// picker events to them, so handlers passed to later rebuilds are not taken while the same
		/// picker lives.
		/// </summary>
		private TableSizePickerViewer.TableSizePickerCancelHandler _Caller_ChartSizePickerCancelHandler;
		private TableSizePickerViewer.TableSizePickerSelectionHandler _Caller_ChartSizePickerSelectionHandler;

		/// <summary>
		/// The menu model that the builders, lookups and refresh methods all read; Init replaces it
		/// and the refresh methods edit it in place.
		/// </summary>
		private lorbeVio.CNetMenus m_Menus;
		#endregion
		#region CONSTRUCTOR
		public ClsMenus()
		{
			this._TableSizePicker = null;
			// Starting with an empty collection lets Menus, GetMenuItemInfo and the builders run
			// before Init without a null check.
			this.m_Menus = new CNetMenus();
		}
		#endregion
		#region PUBLIC FUNCTIONS
		/// <summary>
		/// Loads m_Menus either from a clone of Menus or, when Menus is null, from the registry. It
		/// returns true only on the registry path, when the key exists and BuildMenusFromRegistry
		/// succeeds; passing a collection returns false, and a missing key leaves m_Menus empty.
		/// </summary>
		public bool Init(CNetMenus Menus = null)
		{
			bool bReturn = false;

			//Get current directory
			var  strCurrentPath = Directory.GetCurrentDirectory();

			if (Menus != null)
			{
                m_Menus = (CNetMenus)Menus.Clone();
            }
			else
			{
				// A fresh collection is needed here because GetRegistryMenuInfo appends to m_Menus
				// rather than replacing it.
				m_Menus = new CNetMenus();

                if (IsRegistryKeyExist(gstrRegistryMenus))
				{
					if (BuildMenusFromRegistry())
					{
						bReturn = true;
					}
				}
			}		

			return bReturn;
		}

		/// <summary>
		/// Only HKEY_CURRENT_USER is opened, so a menu set kept only under HKEY_LOCAL_MACHINE makes
		/// Init skip the registry load even though GetRegKeyValue could read it. The key is opened
		/// read-only and closed at once.
		/// </summary>
		private bool IsRegistryKeyExist(string KeyPath)
		{
			bool bReturn = false;

			Microsoft.Win32.RegistryKey objRegKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath);

			if (objRegKey != null)
			{
				bReturn = true;
				objRegKey.Close();
				objRegKey = null;
			}

			return bReturn;
		}

		public bool BuildMenusFromXml(string XmlFilename)
		{
			bool bReturn = false;

            System.Xml.XmlTextReader objXMLReader = new System.Xml.XmlTextReader(XmlFilename);

            if (objXMLReader != null)
            {
                // With no resolver the reader does not fetch external resources such as DTDs named
                // in the file.
                objXMLReader.XmlResolver = null;
                objXMLReader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
                do
                {
                    objXMLReader.Read();
                }
                while (objXMLReader.EOF != true);
            }

            if (objXMLReader != null)
            {
                objXMLReader.Close();
            }

            return bReturn;
		}

        /// <summary>
        /// Reads Menu1, Menu2 and onward in order and stops at the first index whose key gives no
        /// menu name and caption, so a gap ends the load: with Menu1, Menu2 and Menu4 present only
        /// two are read. A menu with a name and caption but no items is not added, yet it does not
        /// stop the loop, because GetRegistryMenuInfo still returns true for it. The result is true
        /// even when nothing was loaded.
        /// </summary>
        private bool BuildMenusFromRegistry()
        {
            bool functionReturnValue;

            long m_Count = 1;

            while (m_Count != -1)
            {
                // ToString of a long gives plain digits, so the third pass reads the subkey ending
                // Menu\Menu3.
                string strRegistryMenuKey = gstrRegistryMenus + "\\" + "Menu" + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(m_Count);

                if (GetRegistryMenuInfo(strRegistryMenuKey, m_Menus))
                {
                    m_Count = m_Count + 1;
                }
                else
                {
                    m_Count = -1;
                }
            }

            functionReturnValue = true;
            return functionReturnValue;
        }

        /// <summary>
        /// Clears every command bar and builds the menu bar again. Top-level popups get ID 0, and
        /// their items are numbered from 50000 on, across all menus. File entries after Exit and
        /// the window-list section are then removed. It returns false and stops when any menu
        /// fails, leaving the bar partly built.
        /// </summary>
        public bool CreateMenuBar(AxCommandBars MainCommandBars, ref System.Windows.Forms.ImageList MainImageList, ref TableSizePickerViewer.TableSizePickerCancelHandler ChartSizePickerCancelHandler, ref TableSizePickerViewer.TableSizePickerSelectionHandler ChartSizePickerSelectionHandler)
        {
	        bool functionReturnValue = false;
	        INetMenu oMenu;
	        int i;
	        Xtreme.CommandBarPopup oCommandBarControlMenu;
	        bool bFlagSeparator = false;
	        long lBeginMenuID = 50000;

	        //Delete existing MenuBar

	        var objKK = MainCommandBars;
	        // Every bar is removed, not just the menu bar, so all earlier popups and their control
	        // IDs are gone before the rebuild.
	        objKK.DeleteAll();
	        
	        Logger.Info("AddMenuBar");
	        Xtreme.MenuBar tmpMenuBar = (Xtreme.MenuBar) objKK.AddMenuBar("Menu");
	        Win32Api.AllocateBarID(MainCommandBars);
	        Logger.Info("Create MenuBar in CreateMenuBar");
	        
	        tmpMenuBar.ShowGripper = false;
	        tmpMenuBar.EnableDocking(Xtreme.XTPToolBarFlags.xtpFlagStretched);
	        
	        // Menus in the model are indexed from 0, while command bar controls elsewhere in this
	        // class are indexed from 1.
	        int loopTo = m_Menus.Count() - 1;
	        for (i = 0; i <= loopTo; i++) 
	        {
		        oMenu = m_Menus.Item(ref i);
		        if (oMenu != null) 
		        {
			        //-- add as a menu control
			        oCommandBarControlMenu = (Xtreme.CommandBarPopup) GetActiveMenuBar(MainCommandBars).Controls.Add(Xtreme.XTPControlType.xtpControlPopup, 0, oMenu.Caption, Type.Missing, Type.Missing);
			        if (oCommandBarControlMenu != null)
			        {
				        // GetMenuControl finds the popup by the menu's name kept here.
				        oCommandBarControlMenu.TooltipText = oMenu.Name;
				        // lBeginMenuID is passed by ref so numbering runs on across menus: if the
				        // first menu's items take 50000 to 50011, the second menu starts at 50012.
				        if (CreateMenuItems(oCommandBarControlMenu, oMenu, bFlagSeparator, ref lBeginMenuID, ref MainImageList, ref ChartSizePickerCancelHandler, ref ChartSizePickerSelectionHandler) == false)
				        {
					        return functionReturnValue;
				        }
				        oCommandBarControlMenu = null;
			        }
			        
		        }
		        oMenu = null;
	        }
	        
	        // Both clean-ups run only after all popups exist, since they find the File and Windows
	        // popups by the tooltip set above.
	        CleanXtremeXMLNewEntry(MainCommandBars);
			CleanMDIChildsSection(MainCommandBars);
			
			functionReturnValue = true;
	        return functionReturnValue;
        }
	            
        
		/// <summary>
		/// Returns the m_Menus object itself, so changes made through it show in later builds and
		/// lookups; RefreshMDIChildsSection empties this object before Init swaps in a new one.
		/// </summary>
		public zalteNia.INetMenus Menus
		{
			get
			{
				return m_Menus;
			}
		}
		/// <summary>
		/// Parses one registry menu key into a CNetMenu and adds it to SubMenus, or to m_Menus when
		/// SubMenus is null. The MENU value holds two quoted fields, name then caption: from "File"
		/// "&amp;File" the name is File and the caption &amp;File. It returns true whenever both
		/// fields are non-empty, even if no item is kept, and false otherwise.
		/// </summary>
		private bool GetRegistryMenuInfo(string strRegistryMenuKey, INetMenus SubMenus = null)
		{
			bool functionReturnValue = false;
			INetMenu oMenu;
			INetMenuItem oMenuItem;
			long Counter = 1;
			
			string strValue;
			string strShow;
			int i = 0;
			int j = 0;
			int iEnd = 0;
			
			string strMenuCaption;
			string strMenuName;
			string strMenuItemCaption;
			string strMenuItemName;
			bool bGrayed;
			bool bChecked;
			string strMenuItemIcon;
			string strIconAction;
			string strProgId;
			string strAction;
			bool bMenuItemVisible;
			
			string sSubMenukey;
			
 
			string strKeyfullpath = Microsoft.VisualBasic.Strings.Trim(strRegistryMenuKey);
			
			if (Microsoft.VisualBasic.Strings.Len(strKeyfullpath) > 0)
			{
				strMenuName = "";
				strMenuCaption = "";
				
				strValue = "";
				strShow = "MENU";
				// Values come through GetRegKeyValue, so HKEY_CURRENT_USER wins and
				// HKEY_LOCAL_MACHINE fills values not set there.
				if (GetRegKeyValue(strKeyfullpath, strShow, ref strValue))
				{

					// Strings.Mid is 1-based; this scan leaves i on the first quote, or at Len
					// plus one when there is none, in which case the name stays empty and no menu
					// is built.
					for (i = 1; i <= Microsoft.VisualBasic.Strings.Len(strValue); i++)
					{
						if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.Mid(strValue, i, 1), "\"", false) == 0)
							break;
					}
					// Only the name is trimmed; the caption keeps any spaces inside its quotes.
					if (i < Microsoft.VisualBasic.Strings.Len(strValue))
					{
						for (j = i + 1; j <= Microsoft.VisualBasic.Strings.Len(strValue); j++)
						{
							strShow = Microsoft.VisualBasic.Strings.Mid(strValue, j, 1);
							if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(strShow, "\"", false) == 0)
								break;
							strMenuName = strMenuName + strShow;
						}
						strMenuName = Microsoft.VisualBasic.Strings.Trim(strMenuName);
					}
					if (j < Microsoft.VisualBasic.Strings.Len(strValue))
					{
						for (i = j + 1; i <= Microsoft.VisualBasic.Strings.Len(strValue); i++)
						{
							if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.Mid(strValue, i, 1), "\"", false) == 0)
								break;
						}
						if (i < Microsoft.VisualBasic.Strings.Len(strValue))
						{
							for (iEnd = i + 1; iEnd <= Microsoft.VisualBasic.Strings.Len(strValue); iEnd++)
							{
								strShow = Microsoft.VisualBasic.Strings.Mid(strValue, iEnd, 1);
								if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(strShow, "\"", false) == 0)
									break;
								strMenuCaption = strMenuCaption + strShow;
							}
						}
					}
					
				}
				if (Microsoft.VisualBasic.Strings.Len(strMenuName) > 0 && Microsoft.VisualBasic.Strings.Len(strMenuCaption) > 0)
				{
					// Create New Menu Object
					oMenu = new CNetMenu()
					{
						Name = strMenuName, Caption = strMenuCaption
					};
					// loop thru each Menu Item
					while (Counter != -1)
					{
						strMenuItemCaption = "";
						strMenuItemName = "";
						bGrayed = false;
						bChecked = false;
						strMenuItemIcon = "";
						strIconAction = "";
						strProgId = "";
						strAction = "";
						bMenuItemVisible = true;
						
						// Items are read as ITEM1, ITEM2 and onward, and the first empty or absent
						// value ends the menu, so ITEM1, ITEM2 and ITEM4 give two items.
						strShow = "ITEM" + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Counter);
						strValue = "";
						GetRegKeyValue(strKeyfullpath, strShow, ref strValue);
						strValue = Microsoft.VisualBasic.Strings.Trim(strValue);
						
						// A bare SEPARATOR in any case is wrapped in quotes so the parser below
						// reads it as an item named SEPARATOR with an empty caption.
						if (Microsoft.VisualBasic.Strings.Len(strValue) > 0 && Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(strValue), Microsoft.VisualBasic.Strings.LCase("SEPARATOR"), false) == 0)
						{
							strValue = "\"SEPARATOR\"";
						}

						// An item value carries up to five quoted fields in order: name, caption,
						// shortcut, ProgId and action. Each field after the caption is searched
						// for starting two characters past the previous closing quote, so those
						// fields need at least one character between them: "A" "B" "C" gives
						// shortcut C, while "A" "B""C" leaves the shortcut empty.
						if (Microsoft.VisualBasic.Strings.Len(strValue) > 0)
						{
							for (i = 1; i <= Microsoft.VisualBasic.Strings.Len(strValue); i++)
							{
								if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.Mid(strValue, i, 1), "\"", false) == 0)
									break;
							}
							if (i < Microsoft.VisualBasic.Strings.Len(strValue))
							{
								for (j = i + 1; j <= Microsoft.VisualBasic.Strings.Len(strValue); j++)
								{
									strShow = Microsoft.VisualBasic.Strings.Mid(strValue, j, 1);
									if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(strShow, "\"", false) == 0)
										break;
									strMenuItemName = strMenuItemName + strShow;
								}
							}
							if (j < Microsoft.VisualBasic.Strings.Len(strValue))
							{
								
								for (i = j + 1; i <= Microsoft.VisualBasic.Strings.Len(strValue); i++)
								{
									if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.Mid(strValue, i, 1), "\"", false) == 0)
										break;
								}
								if (i < Microsoft.VisualBasic.Strings.Len(strValue))
								{
									for (iEnd = i + 1; iEnd <= Microsoft.VisualBasic.Strings.Len(strValue); iEnd++)
									{
										strShow = Microsoft.VisualBasic.Strings.Mid(strValue, iEnd, 1);
										if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(strShow, "\"", false) == 0)
											break;
										strMenuItemCaption = strMenuItemCaption + strShow;
									}
								}
								
							}
							j = iEnd + 1;
							if (j < Microsoft.VisualBasic.Strings.Len(strValue))
							{
								for (i = j + 1; i <= Microsoft.VisualBasic.Strings.Len(strValue); i++)
								{
									if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.Mid(strValue, i, 1), "\"", false) == 0)
										break;
								}
								if (i < Microsoft.VisualBasic.Strings.Len(strValue))
								{
									for (iEnd = i + 1; iEnd <= Microsoft.VisualBasic.Strings.Len(strValue); iEnd++)
									{
										strShow = Microsoft.VisualBasic.Strings.Mid(strValue, iEnd, 1);
										if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(strShow, "\"", false) == 0)
											break;
										strIconAction = strIconAction + strShow;
									}
								}
								
							}
							j = iEnd + 1;
							if (j < Microsoft.VisualBasic.Strings.Len(strValue))
							{
								for (i = j + 1; i <= Microsoft.VisualBasic.Strings.Len(strValue); i++)
								{
									if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.Mid(strValue, i, 1), "\"", false) == 0)
										break;
								}
								if (i < Microsoft.VisualBasic.Strings.Len(strValue))
								{
									for (iEnd = i + 1; iEnd <= Microsoft.VisualBasic.Strings.Len(strValue); iEnd++)
									{
										strShow = Microsoft.VisualBasic.Strings.Mid(strValue, iEnd, 1);
										if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(strShow, "\"", false) == 0)
											break;
										strProgId = strProgId + strShow;
									}
								}
								
							}
							j = iEnd + 1;
							if (j < Microsoft.VisualBasic.Strings.Len(strValue))
							{
								for (i = j + 1; i <= Microsoft.VisualBasic.Strings.Len(strValue); i++)
								{
									if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.Mid(strValue, i, 1), "\"", false) == 0)
										break;
								}
								if (i < Microsoft.VisualBasic.Strings.Len(strValue))
								{
									for (iEnd = i + 1; iEnd <= Microsoft.VisualBasic.Strings.Len(strValue); iEnd++)
									{
										strShow = Microsoft.VisualBasic.Strings.Mid(strValue, iEnd, 1);
										if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(strShow, "\"", false) == 0)
											break;
										strAction = strAction + strShow;
									}
								}
								
							}

							// Add menu item to the menu
							oMenuItem = new CNetMenuItem();
							// The third field becomes ShortCut. Checked, Grayed and Icon keep
							// their defaults of false, false and empty, and Visible stays true,
							// since the registry format carries none of them.
							oMenuItem.Name = strMenuItemName;
							oMenuItem.Caption = strMenuItemCaption;
							oMenuItem.ShortCut = strIconAction;
							oMenuItem.ProgId = strProgId;
							oMenuItem.Action = strAction;
							oMenuItem.Checked = bChecked;
							oMenuItem.Grayed = bGrayed;
							oMenuItem.Icon = strMenuItemIcon;
							oMenuItem.Visible = bMenuItemVisible;
							// The exact-case name SUB_MENU marks a sub-menu whose items live in
							// the subkey named by this item's caption, so caption Export reads
							// Menu\Export; the recursion adds that menu to oMenuItem.Menus.
							if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(oMenuItem.Name, "SUB_MENU", false) == 0)
							{

								sSubMenukey = gstrRegistryMenus + "\\" + oMenuItem.Caption;
								if (GetRegistryMenuInfo(sSubMenukey, oMenuItem.Menus) == false)
								{
									// A sub-menu key without name and caption drops the item; one
									// with a name and caption but no items keeps the item with
									// empty Menus, which CreateMenuItems then skips.
									oMenuItem = null;
								}
							}
							// Entries matching an earlier one in this menu by caption, action and
							// ProgId are dropped; see IsMenuItemAlreadyExist.
							if (oMenuItem != null && IsMenuItemAlreadyExist(oMenu.MenuItems, oMenuItem) == false)
							{
								oMenu.MenuItems.Add(ref oMenuItem);
							}
							oMenuItem = null;
							
							Counter += 1;
						}
						else
						{
							Counter = -1;
						}
					}

					// -- If it's got valid menu items - save them
					if (oMenu.MenuItems.Count(false) > 0)
					{
						if (SubMenus == null)
						{
							m_Menus.Add(ref oMenu);
						}
						else
						{
							SubMenus.Add(ref oMenu);
						}
					}
					oMenu = null;
					
					functionReturnValue = true;
				}
			}

			return functionReturnValue;
		}
		/// <summary>
		/// Sets Checked on the first control whose caption matches, searching the top-level popups
		/// left to right and each popup's tree depth-first. The match is on the whole lowercased
		/// caption, so an accelerator ampersand must be part of menuItem: "&amp;Save" finds a
		/// caption &amp;Save, "Save" does not.
		/// </summary>
		public bool SetMenuItemCheck(AxCommandBars MainCommandBars, string menuItem, bool check)
		{
			bool functionReturnValue = false;
			
			if (MainCommandBars == null)
				return functionReturnValue;
			
			int iNum = GetActiveMenuBar(MainCommandBars).Controls.Count;
			
			for (int i = 1; i <= iNum; i++)
			{
				// Each top-level control is cast to CommandBarPopup, which is the only control
				// type CreateMenuBar adds to the menu bar.
				Xtreme.CommandBarPopup oMenuControl = (Xtreme.CommandBarPopup) GetActiveMenuBar(MainCommandBars).Controls[i];
				if (oMenuControl != null)
				{
					Xtreme.CommandBarControls oCommandControls = oMenuControl.CommandBar.Controls;
					if (LoopMenuItemCheck(ref oCommandControls, Microsoft.VisualBasic.Strings.LCase(menuItem), check))
					{
						functionReturnValue = true;
						break;
					}
				}
			}
			
			return functionReturnValue;
		}

		/// <summary>
		/// Walks one control list, 1-based. A control with an empty caption is neither matched nor
		/// searched into. A non-matching control with child controls is searched recursively, and a
		/// hit there, which has already set Checked, returns true at once. An exception is logged
		/// and ends the search with false, since no match has been stored at that point.
		/// </summary>
		private bool LoopMenuItemCheck(ref Xtreme.CommandBarControls commandControls, string menuItem, bool check)
		{
			bool functionReturnValue = false;
			
				Xtreme.CommandBarControl oControl = null;
				
                try
                {
					int iNum = commandControls.Count;
					for (int i = 1; i <= iNum; i++)
					{
						Xtreme.CommandBarControl oControlTemp = commandControls[i];
						if (oControlTemp != null)
						{
							if (!String.IsNullOrEmpty(oControlTemp.Caption))
							{
								if (oControlTemp.Caption.ToLower() == menuItem)
								{
									oControl = oControlTemp;
									break;
								}
								else if (oControlTemp != null && oControlTemp.CommandBar != null && oControlTemp.CommandBar.Controls.Count > 0)
								{
									Xtreme.CommandBarControls oBarControlsTemp = oControlTemp.CommandBar.Controls;
									if (LoopMenuItemCheck(ref oBarControlsTemp, Microsoft.VisualBasic.Strings.LCase(menuItem), check))
									{
										return true;
									}
								}
								if (oControl != null)
								{
									break;
								}
							}
						}
					}
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, 544, "LoopMenuItemCheck");
                }
            if (oControl != null)
			{
				oControl.Checked = check;
				functionReturnValue = true;
			}

			return functionReturnValue;
		}

		/// <summary>
		/// Same search as SetMenuItemCheck but on Category, which CreateMenuItems sets to the model
		/// item's Name, so it targets items by name rather than by shown caption. It returns at the
		/// first popup whose tree holds a match and logs any exception, returning false.
		/// </summary>
		public bool SetMenuItemCheckByCategory(AxCommandBars MainCommandBars, string strCategory, bool bCheck)
		{
			bool functionReturnValue = false;
			if (MainCommandBars == null)
				return functionReturnValue;
			int iNum;
			int i;
			try
			{
				// This search checks for a missing menu bar before reading its controls.
				if (GetActiveMenuBar(MainCommandBars) == null) return functionReturnValue;
				iNum = GetActiveMenuBar(MainCommandBars).Controls.Count;

				for (i = 1; i <= iNum; i++)
				{
					Xtreme.CommandBarPopup oMenuControl = (Xtreme.CommandBarPopup) GetActiveMenuBar(MainCommandBars).Controls[i];
					if (oMenuControl != null)
					{
						Xtreme.CommandBarControls oCommandControls = oMenuControl.CommandBar.Controls;
						functionReturnValue = LoopMenuItemCheckByCategory(ref oCommandControls, Microsoft.VisualBasic.Strings.LCase(strCategory), bCheck);
						if ( functionReturnValue) {
							return functionReturnValue;
						}
					}
				}
			}
			catch (Exception ex)
			{
                Logger.Error(ex, 582, "SetMenuItemCheckByCategory");
            }
			return functionReturnValue;
		}

		/// <summary>
		/// Depth-first over one control list like LoopMenuItemCheck; controls with an empty
		/// Category are skipped along with their children. category must already be lowercase,
		/// because only the control's value is lowercased before the comparison.
		/// </summary>
		private bool LoopMenuItemCheckByCategory(ref Xtreme.CommandBarControls commandControls, string category, bool check)
		{
			bool functionReturnValue = false;
			if (commandControls == null) return functionReturnValue;
			Xtreme.CommandBarControl oControl = null;

			try
			{
				int iNum = commandControls.Count;
				for (int i = 1; i <= iNum; i++)
				{
					Xtreme.CommandBarControl oControlTemp = commandControls[i];
					
					if (oControlTemp != null)
					{
						if (!String.IsNullOrEmpty(oControlTemp.Category))
						{
							if (oControlTemp.Category.ToLower() == "add2d")
							{
								oControl = null;
							}
							
							if (oControlTemp.Category.ToLower() == category)
							{
								oControl = oControlTemp;
								oControlTemp = null;
								break;
							}
							else if (oControlTemp != null && oControlTemp.CommandBar != null && oControlTemp.CommandBar.Controls.Count > 0)
							{
								Xtreme.CommandBarControls oBarControlsTemp = oControlTemp.CommandBar.Controls;
								if (LoopMenuItemCheckByCategory(ref oBarControlsTemp, category, check))
								{
									return true;
								}
							}
						}
						if (oControl != null)
						{
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
                Logger.Error(ex, 631, "LoopMenuItemCheckByCategory");
            }
			if (oControl != null)
			{
				oControl.Checked = check;
				functionReturnValue = true;
			}

			return functionReturnValue;
		}
		
		/// <summary>
		/// Finds a control by caption, ignoring case, and sets Enabled. It looks only two levels
		/// under each top-level popup: the popup's own controls and the controls inside any of them
		/// that has a command bar, so third-level buttons under a nested popup in a sub-menu are
		/// not reached. The first match in popup order wins; false means no match or no command
		/// bars.
		/// </summary>
		public bool SetMenuItemEnable(AxCommandBars MainCommandBars, string strMenuItem, bool bFlag)
		{
			bool functionReturnValue = false;
			if (MainCommandBars != null)
			{
				Xtreme.CommandBarPopup oMenuControl;
				Xtreme.CommandBarControl oControl;
				Xtreme.CommandBarControl oControlFound = null;
				int i;
				int j;
				Xtreme.CommandBarControl oControlTemp;

				int iMaxCount = GetActiveMenuBar(MainCommandBars).Controls.Count;
				
				for (i = 1; i <= iMaxCount; i++)
				{
					oMenuControl = (Xtreme.CommandBarPopup) GetActiveMenuBar(MainCommandBars).Controls[i];
					if (oMenuControl != null)
					{
						int iMaxCount1 = oMenuControl.CommandBar.Controls.Count;
						for (j = 1; j <= iMaxCount1; j++)
						{
							oControl = oMenuControl.CommandBar.Controls[j];
							if (oControl != null)
							{
								// On a match the break leaves the item loop, and the check after
								// that loop leaves the popup loop.
								if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oControl.Caption), Microsoft.VisualBasic.Strings.LCase(strMenuItem), false) == 0)
								{
									oControlFound = oControl;
									break;
								}
								else if (oControl.CommandBar != null)
								{
									int iNum = oControl.CommandBar.Controls.Count;
									if (iNum > 0)
									{
										int iMaxControls = iNum;
										for (int k = 1; k <= iMaxControls; k++)
										{
											oControlTemp = oControl.CommandBar.Controls[k];
											if (oControlTemp != null)
											{
												if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oControlTemp.Caption), Microsoft.VisualBasic.Strings.LCase(strMenuItem), false) == 0)
												{
													oControlFound = oControlTemp;
													break;
												}
											}
										}
									}
									if (oControlFound != null)
									{
										break;
									}
								}
							}
						}
					}
					if (oControlFound != null)
					{
						break;
					}
				}

				if (oControlFound != null)
				{
					oControlFound.Enabled = bFlag;
					functionReturnValue = true;
				}
			}

			return functionReturnValue;
		}

		/// <summary>
		/// Same two-level search as SetMenuItemEnable, but matched on Category, that is the model
		/// item's name, ignoring case. A miss is logged as an error and returns false.
		/// </summary>
		public bool SetMenuItemEnableByCategory(ref AxCommandBars MainCommandBars, string strCategory, bool bFlag)
		{
			bool functionReturnValue = false;

			if (MainCommandBars != null)
			{
				Xtreme.CommandBarPopup oMenuControl;
				Xtreme.CommandBarControl oControl;
				Xtreme.CommandBarControl oControlFound = null;
				int i;
				int j;
				Xtreme.CommandBarControl oControlTemp;

				int iMaxCount = GetActiveMenuBar(MainCommandBars).Controls.Count;
				for (i = 1; i <= iMaxCount; i++)
				{
					oMenuControl = (Xtreme.CommandBarPopup) GetActiveMenuBar(MainCommandBars).Controls[i];
					if (oMenuControl != null)
					{
						int iMaxCount1 = oMenuControl.CommandBar.Controls.Count;
						for (j = 1; j <= iMaxCount1; j++)
						{
							oControl = oMenuControl.CommandBar.Controls[j];
							if (oControl != null)
							{
								if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oControl.Category), Microsoft.VisualBasic.Strings.LCase(strCategory), false) == 0)
								{
									oControlFound = oControl;
									break;
								}
								else if (oControl.CommandBar != null)
								{
									int iNum = oControl.CommandBar.Controls.Count;
									if (iNum > 0)
									{
										int iMaxControls = iNum;
										for (int k = 1; k <= iMaxControls; k++)
										{
											oControlTemp = oControl.CommandBar.Controls[k];
											if (oControlTemp != null)
											{
												if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oControlTemp.Category), Microsoft.VisualBasic.Strings.LCase(strCategory), false) == 0)
												{
													oControlFound = oControlTemp;
													break;
												}
											}
										}
									}
									if (oControlFound != null)
									{
										break;
									}
								}
							}
						}
					}
					if (oControlFound != null)
					{
						break;
					}
				}

				if (oControlFound != null)
				{
					oControlFound.Enabled = bFlag;
					functionReturnValue = true;
				}
				else
				{
					Logger.Error("Control missing: " + strCategory + " was not found.");
				}
			}

			return functionReturnValue;
		}


		/// <summary>
		/// Treats MenuItem as a duplicate when an existing entry has the same Caption, Action and
		/// ProgId after trimming and lowercasing. Name is not compared, so two items differing only
		/// in name count as one and the second is dropped. Items named SUB_MENU or SEPARATOR, in
		/// any case, never count as duplicates, so repeated separators are all kept.
		/// </summary>
		private bool IsMenuItemAlreadyExist(INetMenuItems MenuItems, INetMenuItem MenuItem)
		{
			bool functionReturnValue = false;
			
			if (MenuItems != null)
			{
				if (MenuItems.Count(false) > 0)
				{
					// The single | and & operators evaluate every comparison; the outcome is the
					// same as with || and &&.
					if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Trim(MenuItem.Name)), Microsoft.VisualBasic.Strings.LCase("SUB_MENU"), false) == 0 | Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Trim(MenuItem.Name)), Microsoft.VisualBasic.Strings.LCase("SEPARATOR"), false) == 0)
						return functionReturnValue;
					
					var iNum = MenuItems.Count(false);
					for (int i = 0; i < iNum; i++)
					{
						INetMenuItem oMenuItemTemp = MenuItems.Item(ref i);
						if (oMenuItemTemp != null)
						{
							if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Trim(oMenuItemTemp.Caption)), Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Trim(MenuItem.Caption)), false) == 0 & Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Trim(oMenuItemTemp.Action)), Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Trim(MenuItem.Action)), false) == 0 & Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Trim(oMenuItemTemp.ProgId)), Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Trim(MenuItem.ProgId)), false) == 0)
							{
								functionReturnValue = true;
								break;
							}
						}
					}
				}
			}

			return functionReturnValue;
		}
		/// <summary>
		/// Returns the top-level popup whose tooltip equals strMenu ignoring case; CreateMenuBar
		/// puts each menu's Name in the tooltip. Null comes back for null bars, an empty name, no
		/// match or an exception, which is logged.
		/// </summary>
		private Xtreme.CommandBarPopup GetMenuControl(AxCommandBars MainCommandBars, string strMenu)
		{
			Xtreme.CommandBarPopup functionReturnValue = null;
			
				Xtreme.CommandBarPopup oMenuControl = null;
				
                try
                {
					if (MainCommandBars == null)
						return functionReturnValue;
					if (Microsoft.VisualBasic.Strings.Len(strMenu) <= 0)
						return functionReturnValue;
					int iNum = GetActiveMenuBar(MainCommandBars).Controls.Count;
					for (int i = 1; i <= iNum; i++)
					{
						oMenuControl = (Xtreme.CommandBarPopup) GetActiveMenuBar(MainCommandBars).Controls[i];
						if (oMenuControl != null)
						{
							if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oMenuControl.TooltipText), Microsoft.VisualBasic.Strings.LCase(strMenu), false) == 0)
							{
								break;
							}
							else
							{
								// Reset on each miss so a non-matching last popup is not returned.
								oMenuControl = null;
							}
						}
					}
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, 838, "GetMenuControl");
                }
				functionReturnValue = oMenuControl;
			return functionReturnValue;
		}
		/// <summary>
		/// Rebuilds the popup found by mruMenuItemName from the same-named menu in Menus. It clears
		/// the popup, swaps m_Menus' entry of that name for the one from Menus at the same index,
		/// then rebuilds the items with IDs from IdRange. When m_Menus has no such menu, or Menus
		/// lacks it so the old entry is removed with nothing inserted, the popup is left empty and
		/// false is returned.
		/// </summary>
		public bool RefreshMostRecentFilesSection(AxCommandBars MainCommandBars,
			lorbeVio.CNetMenus Menus, 
		                                          ref System.Windows.Forms.ImageList MainImageList, 
		                                          string mruMenuItemName, int IdRange, 
		                                          ref TableSizePickerViewer.TableSizePickerCancelHandler ChartSizePickerCancelHandler,
		                                          ref TableSizePickerViewer.TableSizePickerSelectionHandler ChartSizePickerSelectionHandler)
		{
			bool functionReturnValue = false;
			
			if (MainCommandBars != null && Menus != null && Menus.Count() > 0)
			{
					Xtreme.CommandBarPopup oCommandBarControlMenu = GetMenuControl(MainCommandBars, mruMenuItemName);
					if (oCommandBarControlMenu != null)
					{
						oCommandBarControlMenu.CommandBar.Controls.DeleteAll();

						// Remove any existing Recent File Section
						INetMenu oMenu = null;
						INetMenu oMenuTemp = null;
						INetMenu oMenuInsert;
						int i;
						int iMaxMenu = m_Menus.Count();
						for (i = 0; i < iMaxMenu; i++)
						{
							if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(m_Menus.Item(ref i).Name), Microsoft.VisualBasic.Strings.LCase(mruMenuItemName), false) == 0)
							{
								m_Menus.Remove(ref i);
								int iInside = Menus.Count()-1;
								int j = 0;
								for (j = 0; j <= iInside; j++)
								{
									if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(Menus.Item(ref j).Name), Microsoft.VisualBasic.Strings.LCase(mruMenuItemName), false) == 0)
									{
										oMenuInsert = Menus.Item(ref j);
										// Inserted at index i, where the old entry was just
										// removed.
										m_Menus.Insert(ref i, ref oMenuInsert);
										break;
									}
								}
								break;
							}
						}

						// A second search is needed because the entry may now be the inserted one
						// or may be gone.
						iMaxMenu = m_Menus.Count()-1;
						for (i = 0; i <= iMaxMenu; i++)
						{
							oMenuTemp = m_Menus.Item(ref i);
							if (oMenuTemp != null)
							{
								if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oMenuTemp.Name), Microsoft.VisualBasic.Strings.LCase(mruMenuItemName), false) == 0)
								{
									oMenu = oMenuTemp;
									oMenuTemp = null;
									break;
								}
								else
								{
									oMenuTemp = null;
								}
							}
						}
						if (oMenu != null)
						{
							bool bFlagSeparator = false;
							// A local copy, so the IDs used here do not advance the caller's
							// IdRange.
							long lIDRange = IdRange;

							if (CreateMenuItems(oCommandBarControlMenu, oMenu, bFlagSeparator, ref lIDRange, ref MainImageList, ref ChartSizePickerCancelHandler, ref ChartSizePickerSelectionHandler))
								functionReturnValue = true;

						}
					}
			}
			
			return functionReturnValue;
		}
		/// <summary>
		/// Rebuilds the Windows popup from the registry: it clears the popup's controls, empties
		/// the current m_Menus object, reloads the whole model with Init(null) and refills only the
		/// Windows popup. Menus taken from a cloned collection or edited since are therefore
		/// replaced by what the registry holds. If the registry load fails, the popup stays empty
		/// and false is returned.
		/// </summary>
		public bool RefreshMDIChildsSection(AxCommandBars MainCommandBars)
		{
			bool functionReturnValue = false;

			if (MainCommandBars != null)
			{
					Xtreme.CommandBarPopup oCommandBarControlMenu = GetMenuControl(MainCommandBars, "Windows");
					
					if (oCommandBarControlMenu != null)
					{
						oCommandBarControlMenu.CommandBar.Controls.DeleteAll();

						INetMenu oMenu = null;
						INetMenu oMenuTemp = null;
						int i;
						int iMaxMenuCount = m_Menus.Count();
						// Always removes the first entry (index 0) so the collection empties
						// however it renumbers.
						for (i = 1; i <= iMaxMenuCount; i++)
						{
							int iFirst = 0;
							m_Menus.Remove(ref iFirst);
						}
						if (Init(null))
						{
							int iMaxManus = m_Menus.Count();
							for (i = 0; i < iMaxManus; i++)
							{
								oMenuTemp = m_Menus.Item(ref i);
								if (oMenuTemp != null)
								{
									if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oMenuTemp.Name), Microsoft.VisualBasic.Strings.LCase("Windows"), false) == 0)
									{
										oMenu = oMenuTemp;
										oMenuTemp = null;
										break;
									}
									else
									{
										oMenuTemp = null;
									}
								}
							}
							if (oMenu != null)
							{
								bool bFlagSeparator = false;
								// The rebuilt entries are numbered from 20000 rather than
								// continuing the main bar's sequence, and with a null image list
								// no icons are set.
								long lIdRange = 20000;
								System.Windows.Forms.ImageList oImageList = null;
								TableSizePickerViewer.TableSizePickerCancelHandler oCancelHandler = null;
								TableSizePickerViewer.TableSizePickerSelectionHandler oSelectionHandler = null;

								if (CreateMenuItems(oCommandBarControlMenu, oMenu, bFlagSeparator, ref lIdRange, ref oImageList, ref oCancelHandler, ref oSelectionHandler))
									functionReturnValue = true;
							}
						}
					}
			}

			return functionReturnValue;
		}


		/// <summary>
		/// Forwards a picker selection to the caller's handler, then closes the AddMulti2D popup by
		/// sending WM_CLOSE to its bar window unless an acquisition is running. Nothing happens
		/// when no caller handler was stored.
		/// </summary>
		public void LocalTableSizePickerSelectionHandler(object sender, TableSizePickerEventArgs e)
		{
			if (this._Caller_ChartSizePickerSelectionHandler != null)
			{
				this._Caller_ChartSizePickerSelectionHandler.Invoke(sender, e);
				//2000/XP fix
				if (_TableSizePicker != null)
				{
					if (_TableSizePicker.IsAcquisitionRunning == false && _ChartBarControl != null)
					{
						SendMessage(new IntPtr(_ChartBarControl.CommandBar.hWnd), (int) WM_CLOSE, 0, 0);
					}
				}
			}
		}
   	
   		/// <summary>
   		/// Cancel counterpart of the selection handler: forwards to the caller's cancel handler and
   		/// closes the popup the same way, under the same conditions.
   		/// </summary>
   		public void LocalTableSizePickerCancelHandler(object sender, TableSizePickerEventArgs e)
		{
			if (this._Caller_ChartSizePickerCancelHandler != null)
			{
				_Caller_ChartSizePickerCancelHandler.Invoke(sender, e);

				//2000/XP fix
				if (_TableSizePicker != null)
				{
					if (_TableSizePicker.IsAcquisitionRunning == false && _ChartBarControl != null)
					{
						SendMessage(new IntPtr(_ChartBarControl.CommandBar.hWnd), (int) WM_CLOSE, 0, 0);
					}
				}
			}
		}

   		/// <summary>
   		/// Adds the items of one INetMenu under MenuControl, two popup levels deep. lMenuIndex is
   		/// the next control ID and rises, for the caller too, by one per popup or button added, so
   		/// with a start of 50000 and three plain items the IDs are 50000, 50001 and 50002. A
   		/// separator entry adds no control; it sets a flag so the next added control gets
   		/// BeginGroup. Returns false only when MenuControl or Menu is null.
   		/// </summary>
   		private bool CreateMenuItems(Xtreme.CommandBarPopup MenuControl, 
			zalteNia.INetMenu Menu, 
			bool bFlagSeparator, 
			ref long lMenuIndex,
		                             ref System.Windows.Forms.ImageList MainImageList, 
		             ref TableSizePickerViewer.TableSizePickerCancelHandler ChartSizePickerCancelHandler,
		             ref TableSizePickerViewer.TableSizePickerSelectionHandler ChartSizePickerSelectionHandler)
		{
			bool functionReturnValue = false;
			
			if (MenuControl != null && Menu != null)
			{
				Xtreme.CommandBarControl oMenuItem;
				Xtreme.CommandBarControl oMenuItemL2;
				int i;
				int j;
				INetMenuItem oNetMenuItem;
				INetMenuItem oNetMenuItemL2;
				INetMenuItem oNetMenuItemL3;
				Xtreme.CommandBarPopup oCommandControl;
				Xtreme.CommandBarPopup oCommandControlL2;
				INetMenu oSubMenu;
				bool bSeperator = false;

                oMenuItem = null;
				// Walks the menu's items in order; null entries are skipped without using an ID.
				int iMaxItems = Menu.MenuItems.Count(false)-1;
				for (i = 0; i <= iMaxItems; i++)
				{
					oNetMenuItem = Menu.MenuItems.Item(ref i);
					
					if (oNetMenuItem != null)
                    {
						// show Sub-Menu or show Menu Item
						oCommandControl = null;
						// An item is a sub-menu either by the exact-case name SUB_MENU or by its
						// Type.
						if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(oNetMenuItem.Name, "SUB_MENU", false) == 0 | oNetMenuItem.Type == netMenuItemType.SubMenu)
						{
							// Only the first menu in the item's Menus is shown; any further menus
							// there are ignored.
							if (oNetMenuItem.Menus.Count() > 0)
							{

								// add starting menu item
								INetMenus oSubMenus;
								int k;
								oSubMenus = oNetMenuItem.Menus;
								k = 0;
								oSubMenu = oSubMenus.Item(ref k);

								if (oSubMenu != null)
								{
									// The sub-menu popup's Category is the sub-menu's name, so the
									// category searches can find it.
									oCommandControl = (Xtreme.CommandBarPopup) MenuControl.CommandBar.Controls.Add(Xtreme.XTPControlType.xtpControlPopup, (int) lMenuIndex, oSubMenu.Caption, Type.Missing, Type.Missing);
									oCommandControl.Category = oSubMenu.Name;
									// A separator seen just before this sub-menu puts a group line
									// above it.
									if (bFlagSeparator)
									{
										oCommandControl.BeginGroup = true;
										bFlagSeparator = false;
									}

									lMenuIndex = lMenuIndex + 1;
									
									oMenuItem = null;
									// Separators inside the sub-menu use their own flag, reset for
									// each sub-menu, so they leave the outer bFlagSeparator alone.
									bSeperator = false;
									int iMaxItemCount = oSubMenu.MenuItems.Count(false) - 1;
									for (j = 0; j <= iMaxItemCount; j++)
									{
										oNetMenuItemL2 = oSubMenu.MenuItems.Item(ref j);

										if (oNetMenuItemL2 != null)
										{
											// show Sub-Menu or show Menu Item
											if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(oNetMenuItemL2.Name, "SUB_MENU", false) == 0 | oNetMenuItemL2.Type == netMenuItemType.SubMenu)
											{
												// At this depth the children come from the item's
												// own MenuItems, not from its Menus as one level up.
												if (oNetMenuItemL2.MenuItems.Count(false) > 0)
												{

													// Add popup menu item
													oCommandControlL2 = (Xtreme.CommandBarPopup) oCommandControl.CommandBar.Controls.Add(Xtreme.XTPControlType.xtpControlPopup, (int) lMenuIndex, oNetMenuItemL2.Caption, Type.Missing, Type.Missing);
													oCommandControlL2.Category = oNetMenuItemL2.Name;
													// A nested popup always starts a group, whatever
													// separator flag is pending.
													oCommandControlL2.BeginGroup = true;

													lMenuIndex = lMenuIndex + 1;

													// Add menu items to the popup
													int iMaxL2Cnt = oNetMenuItemL2.MenuItems.Count(false) - 1;
													for (int k2 = 0; k2 <= iMaxL2Cnt; k2++)
													{
														oNetMenuItemL3 = oNetMenuItemL2.MenuItems.Item(ref k2);
														if (oNetMenuItemL3 != null)
														{

															// Every third-level entry becomes a plain button,
															// separator and sub-menu entries included; no deeper
															// level is built.
															oMenuItemL2 = oCommandControlL2.CommandBar.Controls.Add(Xtreme.XTPControlType.xtpControlButton, (int) lMenuIndex, oNetMenuItemL3.Caption, Type.Missing, Type.Missing);
															oMenuItemL2.Category = oNetMenuItemL3.Name;
															oMenuItemL2.ShortcutText = oNetMenuItemL3.ShortCut;
															if (MainImageList != null)
															{
																int iIconIndex = (int) GetIconIndexFromImageList(MainImageList.Images, oNetMenuItemL2.ToolbarImageTag);
																if (iIconIndex > 0)
																{
																	oMenuItemL2.IconId = iIconIndex;
																}
															}
															oMenuItemL2.KeyboardTip = oNetMenuItem.ShortCut;
															// Grayed maps to Enabled and Checked is copied, as
															// for second-level buttons; top-level buttons get no
															// Checked value here.
															oMenuItemL2.Enabled = !oNetMenuItemL3.Grayed;
															oMenuItemL2.Checked = oNetMenuItemL3.Checked;

															lMenuIndex = lMenuIndex + 1;
															
															oNetMenuItemL3 = null;
														}
													}
												}
											}
											// Separator
											else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(oNetMenuItemL2.Name, "SEPARATOR", false) == 0 | oNetMenuItemL2.Type == netMenuItemType.Separator)
											{
												bSeperator = true;
											}
											else
											{
												oMenuItem = oCommandControl.CommandBar.Controls.Add(Xtreme.XTPControlType.xtpControlButton, (int) lMenuIndex, oNetMenuItemL2.Caption, Type.Missing, Type.Missing);
												oMenuItem.Category = oNetMenuItemL2.Name;
												oMenuItem.ShortcutText = oNetMenuItemL2.ShortCut;
												if (MainImageList != null)
												{
													int iIconIndex = (int) GetIconIndexFromImageList(MainImageList.Images, oNetMenuItemL2.ToolbarImageTag);
													if (iIconIndex > 0)
													{
														oMenuItem.IconId = iIconIndex;
													}
												}
												oMenuItem.KeyboardTip = oNetMenuItem.ShortCut;
												oMenuItem.Enabled = !oNetMenuItemL2.Grayed;
												oMenuItem.Checked = oNetMenuItemL2.Checked;
												// A separator before this button draws a group line
												// above it and is then cleared.
												if (bSeperator)
												{
													oMenuItem.BeginGroup = true;
													bSeperator = false;
												}

												lMenuIndex = lMenuIndex + 1;
											}
											oNetMenuItemL2 = null;
										}
									}
									oCommandControl = null;
									oMenuItem = null;
									oSubMenu = null;
								}
							}
							
						}
						// show Separator
						else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(oNetMenuItem.Name, "SEPARATOR", false) == 0 | oNetMenuItem.Type == netMenuItemType.Separator)
						{
							// No control is added for a separator; the flag waits for the next
							// popup or button at this level.
							bFlagSeparator = true;
						}
						// show Menu Item
						else
						{

							// Names are matched with exact case.
							switch (oNetMenuItem.Name)
							{
								case "AddMulti2D":
									// AddMulti2D gets a button-popup, so it has its own command
									// bar to hold the table size picker added below.
									oMenuItem = MenuControl.CommandBar.Controls.Add(Xtreme.XTPControlType.xtpControlButtonPopup, (int) lMenuIndex, oNetMenuItem.Caption, Type.Missing, Type.Missing);
									break;
								// Save always gets ID 5998, yet lMenuIndex still advances below,
								// leaving a gap: after Open at 50003 comes Save at 5998 and then
								// the next item at 50005.
								case "Save":
									//forces update toolbar icon
									oMenuItem = MenuControl.CommandBar.Controls.Add(Xtreme.XTPControlType.xtpControlButton, 5998, oNetMenuItem.Caption, Type.Missing, Type.Missing);
									break;
								// Toolbars ignores the model caption in favour of &Toolbars and
								// gets one child button with the fixed ID 59392, which takes no
								// number from lMenuIndex.
								case "Toolbars":
									oMenuItem = MenuControl.CommandBar.Controls.Add(Xtreme.XTPControlType.xtpControlPopup, (int) lMenuIndex, "&Toolbars", Type.Missing, Type.Missing);
									oMenuItem.CommandBar.Controls.Add(Xtreme.XTPControlType.xtpControlButton, 59392, "&ToolBars", Type.Missing, Type.Missing);
									break;
								default:
									oMenuItem = MenuControl.CommandBar.Controls.Add(Xtreme.XTPControlType.xtpControlButton, (int) lMenuIndex, oNetMenuItem.Caption, Type.Missing, Type.Missing);
									break;
							}

							// Category carries the model item's Name; the category searches and
							// the File-menu clean-up by Exit depend on it.
							oMenuItem.Category = oNetMenuItem.Name;
							oMenuItem.ShortcutText = oNetMenuItem.ShortCut;

							if (MainImageList != null)
							{
								// An icon is set only when the tag is found, since
								// GetIconIndexFromImageList returns 0 for a miss and 300 or more
								// for a hit.
								int iIconIndex = (int) GetIconIndexFromImageList(MainImageList.Images, oNetMenuItem.ToolbarImageTag);
								if (iIconIndex > 0)
								{
									oMenuItem.IconId = iIconIndex;
								}
							}


							oMenuItem.KeyboardTip = oNetMenuItem.ShortCut;
							oMenuItem.Enabled = !oNetMenuItem.Grayed;
							if (bFlagSeparator)
							{
								oMenuItem.BeginGroup = true;
								bFlagSeparator = false;
							}

							lMenuIndex = lMenuIndex + 1;

							//Theme TableSizePicker for Menu Item
							if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(oNetMenuItem.Name, "AddMulti2D", false) == 0)
							{

									// A new custom control is added on every build of this item;
									// the field keeps only the latest one.
									_ControlTableSizePicker = (Xtreme.CommandBarControlCustom) (oMenuItem.CommandBar.Controls.Add(Xtreme.XTPControlType.xtpControlCustom, 0, "", Type.Missing, Type.Missing));

								// The picker and the caller's handlers are set up only when there
								// is no live picker; otherwise the existing picker and the
								// handlers captured with it are reused.
								if (this._TableSizePicker == null || _TableSizePicker.IsDisposed)
								{
									
										this._TableSizePicker = new TableSizePicker();
										
										this._Caller_ChartSizePickerCancelHandler = ChartSizePickerCancelHandler;
										this._Caller_ChartSizePickerSelectionHandler = ChartSizePickerSelectionHandler;

										this._TableSizePicker.TableSizePickerCancel = LocalTableSizePickerCancelHandler;
										this._TableSizePicker.TableSizePickerSelection = LocalTableSizePickerSelectionHandler;

									_TableSizePicker.CreateControl();
								}

							    // The custom control is pointed at the picker's window handle, and
							    // the picker is given the handle of the popup's bar window.
							    _ControlTableSizePicker.Handle = (int) _TableSizePicker.Handle;
								_TableSizePicker.hWndCommandBar = oMenuItem.CommandBar.hWnd;
								
									this._ChartBarControl = oMenuItem;
								if (this._ChartBarControl != null)
								{
									// WM_CLOSE goes to the popup's bar window right after wiring,
									// the same message the picker handlers send after a selection
									// or cancel.
									SendMessage(new IntPtr(_ChartBarControl.CommandBar.hWnd), (int) WM_CLOSE, 0, 0);
								}
									
							}
						}
						
						oNetMenuItem = null;
					}
				}

				// True is returned even if no entry produced a control.
				functionReturnValue = true;
			}

			return functionReturnValue;
		}
		/// <summary>
		/// Looks up strTag among the image keys through late binding, reading Count, Keys and
		/// Keys(i) on LstImages, and returns 300 plus the zero-based position of the first key
		/// equal to the tag ignoring case. With keys new, open and save and tag Save the result is
		/// 302. It returns 0 when LstImages is null or empty, the tag is empty or no key matches.
		/// </summary>
		public long GetIconIndexFromImageList(object LstImages, string strTag)
		{
			long functionReturnValue = 0;
			int i;
			
			if (LstImages != null)
			{
				if (Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectLessEqual(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(LstImages, null, "Count", new object[]{}, null, null, null), 0, false) == false)
				{
					if (Microsoft.VisualBasic.Strings.Len(strTag) > 0)
					{
						int iMaxImages = Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(Microsoft.VisualBasic.CompilerServices.Operators.SubtractObject(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(LstImages, null, "Keys", new object[]{}, null, null, null), null, "count", new object[]{}, null, null, null), 1));
						for (i = 0; i <= iMaxImages; i++)
						{
							if (Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectEqual(Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(LstImages, null, "Keys", new object[]{i}, null, null, null))), Microsoft.VisualBasic.Strings.LCase(strTag), false))
							{
								functionReturnValue = 300 + i;
								break;
							}
						}
					}
				}
			}

			return functionReturnValue;
		}

		/// <summary>
		/// Returns the first bar, in 1-based order, whose BarID is 20000, cast to MenuBar, or null
		/// when none has it. Every bar is cast to CommandBar for the check. The menu-bar searches
		/// in this class call it again on each loop pass rather than keeping the result.
		/// </summary>
		public Xtreme.MenuBar GetActiveMenuBar(AxCommandBars MainCommandBars)
		{
			Xtreme.MenuBar functionReturnValue = null;

			object objMenu;
			int i;
			
			int iNum = MainCommandBars.Count;
			for (i = 1; i <= iNum; i++)
			{
				objMenu = MainCommandBars[i];
				if (objMenu != null)
				{
					if (((Xtreme.CommandBar) MainCommandBars[i]).BarID == 20000)
					{
						functionReturnValue = (Xtreme.MenuBar) objMenu;
						break;
					}
				}
			}
			
			return functionReturnValue;
		}

		/// <summary>
		/// Reads one value under strKey from HKEY_CURRENT_USER, falling back to HKEY_LOCAL_MACHINE
		/// when it is absent or blank after trimming, and returns whether a non-blank value was
		/// found. The fallback is per value, not per key: ITEM1 set only for the user and ITEM2 set
		/// only for the machine are both read.
		/// </summary>
		private bool GetRegKeyValue(string strKey, string strItem, ref string strValue)
		{
			bool functionReturnValue = false;
			strValue = "";

			strValue = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\" + strKey, strItem, ""));
			strValue = Microsoft.VisualBasic.Strings.Trim(strValue);

			if (strValue.Length <= 0)
			{
				strValue = Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\" + strKey, strItem, ""));
				strValue = Microsoft.VisualBasic.Strings.Trim(strValue);
			}
			if (strValue.Length > 0)
			{
				functionReturnValue = true;
			}

			return functionReturnValue;
		}

		/// <summary>
		/// In the popup whose tooltip is File, ignoring case, finds the first control whose
		/// Category is Exit and deletes every control after it. Deletion runs from the last index
		/// down so the indices still to visit stay valid: with twelve controls and Exit at 9,
		/// controls 12, 11 and 10 go. It returns true whenever MainCommandBars is not null, whether
		/// or not anything was removed.
		/// </summary>
		public bool CleanXtremeXMLNewEntry(AxCommandBars MainCommandBars)
		{
			bool functionReturnValue = false;
			
			if (MainCommandBars != null)
			{
					int i, j, k;
					Xtreme.CommandBarPopup oMenuControl;
					Xtreme.CommandBarControl oControl;
					bool bFoundExit = false;
					long lFoundExit = -1;
					
					int iNum = GetActiveMenuBar(MainCommandBars).Controls.Count;

					for (i = 1; i <= iNum; i++)
					{
						oMenuControl = (Xtreme.CommandBarPopup) GetActiveMenuBar(MainCommandBars).Controls[i];
						if (oMenuControl != null)
						{
							if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oMenuControl.TooltipText), Microsoft.VisualBasic.Strings.LCase("File"), false) == 0)
							{

                                int iMaxControls = oMenuControl.CommandBar.Controls.Count;
                                for (j = 1; j <= iMaxControls; j++)
								{
									oControl = oMenuControl.CommandBar.Controls[j];
									if (oControl != null)
									{
										if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oControl.Category), Microsoft.VisualBasic.Strings.LCase("Exit"), false) == 0)
										{
											bFoundExit = true;
											lFoundExit = j;
											break;
										}
									}
								}

								if (bFoundExit & !(lFoundExit == -1))
								{
									k = (int) lFoundExit + 1;
									if (oMenuControl.CommandBar.Controls.Count >= k)
									{
										int iMaxCmdBars = oMenuControl.CommandBar.Controls.Count;
										for (j = iMaxCmdBars; j >= k; j += -1)
										{
											oControl = oMenuControl.CommandBar.Controls[j];
											if (oControl != null)
											{
												oControl.Delete();
											}
										}
									}
								}
							}
						}
					}
				functionReturnValue = true;
			}

			return functionReturnValue;
		}

		/// <summary>
		/// In the Windows popup, scans from the bottom up for the last control that starts a group
		/// and whose model item, looked up by Category in m_Menus, has the ProgId compared below.
		/// That control and all after it are deleted: with eight controls and a match at 6,
		/// controls 8, 7 and 6 go. A control with no model item is passed over, and the result is
		/// true whenever MainCommandBars is not null.
		/// </summary>
		private bool CleanMDIChildsSection(AxCommandBars MainCommandBars)
		{
			bool functionReturnValue = false;
			
			if (MainCommandBars != null)
			{
					int j;
					Xtreme.CommandBarPopup oMenuControl;
					Xtreme.CommandBarControl oControl;
					bool bFoundMDIChildSection = false;
					long lFoundMDIChildSection = -1;
					
					var iNum = GetActiveMenuBar(MainCommandBars).Controls.Count;
					for (int i = 1; i <= iNum; i++)
					{
						oMenuControl = (Xtreme.CommandBarPopup) GetActiveMenuBar(MainCommandBars).Controls[i];
						if (oMenuControl != null)
						{
							if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oMenuControl.TooltipText), Microsoft.VisualBasic.Strings.LCase("Windows"), false) == 0)
							{

								var iMaxCnts = oMenuControl.CommandBar.Controls.Count;
                                for (j = iMaxCnts; j >= 1; j += -1)
								{
									oControl = oMenuControl.CommandBar.Controls[j];
									if (oControl != null)
									{
										// GetMenuItemInfo searches only two model levels, so a
										// control built from a deeper entry never matches.
										zalteNia.INetMenuItem objMenuItem = GetMenuItemInfo(oControl.Category);
										if (objMenuItem != null && Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(objMenuItem.ProgId), Microsoft.VisualBasic.Strings.LCase("mp_soa_cmd_mdilist.Application"), false) == 0 && oControl.BeginGroup)
										{
											bFoundMDIChildSection = true;
											lFoundMDIChildSection = j;
											break;
										}
									}
								}

								if (bFoundMDIChildSection & !(lFoundMDIChildSection == -1))
								{
									long lMinControls = lFoundMDIChildSection;
									int iMin = oMenuControl.CommandBar.Controls.Count;

									if (iMin >= lMinControls)
									{
										for (j = iMin; j >= lMinControls; j += -1)
										{
											oControl = oMenuControl.CommandBar.Controls[j];
											if (oControl != null)
											{
												oControl.Delete();
											}
										}
									}
								}
							}
						}
					}
				functionReturnValue = true;
			}

			return functionReturnValue;
		}

		/// <summary>
		/// Finds a model item in m_Menus by name, ignoring case, among each menu's items and the
		/// items of the first menu under each SUB_MENU entry; SEPARATOR entries are skipped. The
		/// first match is returned, while a null menu or item ends the whole search with null, as
		/// does an empty name.
		/// </summary>
		public INetMenuItem GetMenuItemInfo(string strMenuItemName)
		{
			INetMenuItem functionReturnValue = null;
			
			if (Microsoft.VisualBasic.Strings.Len(strMenuItemName) > 0)
			{
					INetMenu oMenu;
					INetMenuItem oMenuItem;
					INetMenu oMenuSub;
					int i;
					int j;
					int k;
					INetMenuItem oMenuItemSub;

					var iMaxC = m_Menus.Count() - 1;
					for (i = 0; i <= iMaxC; i++)
					{
						oMenu = m_Menus.Item(ref i);
						if (oMenu == null)
							break;
						int iMaxL2 = oMenu.MenuItems.Count(false) - 1;
						for (j = 0; j <= iMaxL2; j++)
						{
							oMenuItem = oMenu.MenuItems.Item(ref j);
							if (oMenuItem == null)
								return functionReturnValue;
							// SUB_MENU is matched with exact case here, as in GetRegistryMenuInfo.
							if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(oMenuItem.Name, "SUB_MENU", false) == 0)
							{
								if (oMenuItem.Menus.Count() > 0)
								{
									INetMenus oSubMenus = oMenuItem.Menus;
									int td = 0;
									// Uses index 0, the same sub-menu that CreateMenuItems shows.
									oMenuSub = oSubMenus.Item(ref td);
									if (oMenuSub == null)
										return functionReturnValue;
									int iMaxM2 = oMenuSub.MenuItems.Count(false) - 1;
									for (k = 0; k <= iMaxM2; k++)
									{
										oMenuItemSub = oMenuSub.MenuItems.Item(ref k);
										if (oMenuItemSub == null)
											return functionReturnValue;
										if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(oMenuItemSub.Name, "SEPARATOR", false) != 0)
										{
											if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oMenuItemSub.Name), Microsoft.VisualBasic.Strings.LCase(strMenuItemName), false) == 0)
											{
												return oMenuItemSub;
											}
										}
									}
								}
							}
							else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(oMenuItem.Name, "SEPARATOR", false) != 0)
							{
								if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oMenuItem.Name), Microsoft.VisualBasic.Strings.LCase(strMenuItemName), false) == 0)
								{
									return oMenuItem;
								}
							}
						}
					}
			}

			return functionReturnValue;
		}
		/// <summary>
		/// Changes only the model's Checked flag; the command bar controls are left as they are.
		/// The name is lowercased here because LoopOverMenuItems lowercases only the item side of
		/// its comparison.
		/// </summary>
		public void SetMenuItemChecked(string strMenuItemName, bool bCheck)
		{
			if ((Microsoft.VisualBasic.Strings.Len(strMenuItemName) > 0))
			{
				LoopOverMenuItems(m_Menus, Microsoft.VisualBasic.Strings.LCase(strMenuItemName), bCheck);
            }
		}
		
		/// <summary>
		/// Recursively sets Checked on model items whose lowercased name equals menuItemName, which
		/// must already be lowercase: passing Save never matches an item named Save. It descends
		/// into the Menus of SUB_MENU entries and of any other non-separator item that has them.
		/// After a hit it stops scanning that menu but goes on to the next ones, so each menu in
		/// the collection can get one item set. Exceptions are logged and the result so far is
		/// returned.
		/// </summary>
		public bool LoopOverMenuItems(zalteNia.INetMenus menus, string menuItemName, bool check)
		{
			bool functionReturnValue = false;
			if (Microsoft.VisualBasic.Strings.Len(menuItemName) <= 0)
				return functionReturnValue;
			try
			{
				INetMenu oMenu;
				INetMenuItem oMenuItem;
				int i;
				int j;

				var iMaxC = menus.Count()-1;
				for (i = 0; i <= iMaxC; i++)
				{
					oMenu = menus.Item(ref i);
					if (oMenu == null)
						break;
					int iMaxL2 = oMenu.MenuItems.Count(false) - 1;
					for (j = 0; j <= iMaxL2; j++)
					{
						oMenuItem = oMenu.MenuItems.Item(ref j);
						// A null item ends only this menu's scan; a null menu above ends the whole
						// loop.
						if (oMenuItem == null)
							break;
						if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(oMenuItem.Name, "SUB_MENU", false) == 0)
						{
							if ((oMenuItem.Menus.Count() > 0) && (LoopOverMenuItems(oMenuItem.Menus, menuItemName, check)))
							{
								functionReturnValue = true;
								break;
							}
						}
						else if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(oMenuItem.Name, "SEPARATOR", false) != 0)
						{
							if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(Microsoft.VisualBasic.Strings.LCase(oMenuItem.Name), menuItemName, false) == 0)
							{
								oMenuItem.Checked = check;
								functionReturnValue = true;
								break;
							}
							else if (oMenuItem.Menus.Count() > 0)
							{
								if (LoopOverMenuItems(oMenuItem.Menus, menuItemName, check))
								{
									functionReturnValue = true;
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
                Logger.Error(ex, 1578, "LoopOverMenuItems");
            }
			
			return functionReturnValue;
		}
		/// <summary>
		/// Scans HKEY_CURRENT_USER Menu1, Menu2 and onward and returns the first index whose MENU
		/// value, trimmed and lowercased, contains strCaption lowercased as a substring; a value
		/// holding "File" "&amp;File" at Menu1 gives 1 for file. Registry value names ignore case,
		/// so Menu reads the same value as MENU.
		/// </summary>
		private long GetMenuId(string strCaption)
		{
			
			long functionReturnValue = 0;
			
				string strShow;
				string strValue;
				long i;
				bool bFound = false;
				
				i = 0;
				while (!bFound)
				{
					i = i + 1;
					strValue = "Software\\brinolin\\SmartOffice\\CurrentVersion\\Settings\\Menu\\Menu" + Microsoft.VisualBasic.CompilerServices.Conversions.ToString(i);
					strShow = "Menu";
					if (Microsoft.VisualBasic.Strings.InStr(Microsoft.VisualBasic.Strings.LCase(Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.CompilerServices.Conversions.ToString(Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\" + strValue, strShow, "")))), Microsoft.VisualBasic.Strings.LCase(strCaption), Microsoft.VisualBasic.CompareMethod.Binary) != 0)
					{
						functionReturnValue = i;
						bFound = true;
                    }
				}

			return functionReturnValue;
		}

		/// <summary>
		/// Null until a menu with an AddMulti2D item has been built.
		/// </summary>
		public Xtreme.CommandBarControl ChartBarControl
		{
			get
			{
				return _ChartBarControl;
			}
		}
		/// <summary>
		/// The picker instance typed as object; null until an AddMulti2D item has been built.
		/// </summary>
		public object ChartPickerControl
		{
			get
			{
				return _TableSizePicker;
			}
		}
		/// <summary>
		/// Passes straight through to the picker; the picker handlers read this flag to decide
		/// whether to close the popup.
		/// </summary>
		public bool IsAcquisitionRunning
		{
			get
			{
				return _TableSizePicker.IsAcquisitionRunning;
			}
			set
			{
				_TableSizePicker.IsAcquisitionRunning = value;
			}
		}
		#endregion
	}
}
