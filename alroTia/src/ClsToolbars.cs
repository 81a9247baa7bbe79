using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using AxXtremeCommandBars;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using TableSizePickerViewer = renveNia.TableSizePickerViewer;
using Xtreme = XtremeCommandBars;

namespace alroTia
{
	/// <summary>
	/// The toolbars of the main window. ShowInit reads their definitions from the toolbars file
	/// (CNetRegistry.ToolbarsXmlFile) into clsToolbar objects holding clsButton and ClsComboBox
	/// items; ShowCreate puts one command bar on the command bars for each, titled with the
	/// toolbar's name. A control carries its item's Key in Parameter, which the click routing and
	/// the by-key methods go by. The file holds
	/// Toolbars/Toolbar(Name, Caption, Visible, Button|ComboBox(Key, Name, Caption, ProgID, Action,
	/// BmpKey, ToolTipText, Style)), Style being one of the style codes listed with ClsComboBox.
	/// </summary>
	public class ClsToolbars
	{
		#region CONSTANTS
		private const long TBUTTONPOPUP = 0x3;
		private const long TCHECKBOX = 0x2;
		private const long TCHECKGROUP = 0x6;
		private const long TCOMBOBOX = 0x10;
		private const long TDROPDOWNBUTTON = 0x8;
		private const long TDROPDOWNLIST = 0x9;
		private const long TSEPARATOR = 0x1;
		private const long TLABEL = 0x11;
		private const long TIMAGE = 0x12;
		private const long TSPLITBUTTONPOPUP = 0x13;

		/// <summary>
		/// Toolbar controls are numbered from here, clear of the menu ids (10000, 20000, 50000 on).
		/// </summary>
		private const int FirstButtonID = 40000;
		#endregion

		#region PRIVATE VARIABLES
		private AxCommandBars m_CommandBars;
		private bool m_bShowLabels;
		private Collection m_Toolbars = new Collection();
		private readonly Dictionary<int, clsButton> m_Buttons = new Dictionary<int, clsButton>();
		#endregion

		#region PUBLIC FUNCTIONS
		/// <summary>
		/// bShow shows the captions beside the icons of the buttons.
		/// </summary>
		public void Init(AxCommandBars MainCommandBars, bool bShow)
		{
			m_CommandBars = MainCommandBars;
			m_bShowLabels = bShow;
		}

		/// <summary>
		/// The toolbar definitions (clsToolbar), keyed by name, from 1.
		/// </summary>
		public Collection Toolbars
		{
			get
			{
				return m_Toolbars;
			}
		}

		/// <summary>
		/// Reads the toolbar definitions anew. A missing or unreadable file leaves no toolbars and
		/// returns false.
		/// </summary>
		public bool ShowInit(ref AxImageManager MainSetupImageManager, ref ImageList MainImageList, ref TableSizePickerViewer.TableSizePickerCancelHandler ChartSizePickerCancelHandler, ref TableSizePickerViewer.TableSizePickerSelectionHandler ChartSizePickerSelectionHandler)
		{
			m_Toolbars = new Collection();

			string strFile = new CNetRegistry().ToolbarsXmlFile;
			if (!File.Exists(strFile))
			{
				Logger.Error("Toolbars definition file missing: " + strFile);
				return false;
			}

			try
			{
				foreach (XElement xToolbar in XDocument.Load(strFile).Descendants("Toolbar"))
				{
					clsToolbar oToolbar = new clsToolbar();
					oToolbar.Name = GetValue(xToolbar, "Name");
					oToolbar.Caption = GetValue(xToolbar, "Caption");
					oToolbar.Visible = Strings.LCase(GetValue(xToolbar, "Visible")) == "true";

					foreach (XElement xItem in xToolbar.Elements())
					{
						if (xItem.Name == "Button")
						{
							clsButton oButton = new clsButton();
							oButton.Key = GetValue(xItem, "Key");
							oButton.Name = GetValue(xItem, "Name");
							oButton.Caption = GetValue(xItem, "Caption");
							oButton.AssProgId = GetValue(xItem, "ProgID");
							oButton.Action = GetValue(xItem, "Action");
							oButton.BmpKey = GetValue(xItem, "BmpKey");
							oButton.ToolTipText = GetValue(xItem, "ToolTipText");
							oButton.Style = GetStyle(xItem);
							oToolbar.Items.Add(oButton);
						}
						else if (xItem.Name == "ComboBox")
						{
							ClsComboBox oComboBox = new ClsComboBox();
							oComboBox.Key = GetValue(xItem, "Key");
							oComboBox.Name = GetValue(xItem, "Name");
							oComboBox.Caption = GetValue(xItem, "Caption");
							oComboBox.AssProgId = GetValue(xItem, "ProgID");
							oComboBox.Action = GetValue(xItem, "Action");
							if (xItem.Element("Style") != null)
								oComboBox.Style = GetStyle(xItem);
							oToolbar.Items.Add(oComboBox);
						}
					}

					m_Toolbars.Add(oToolbar, oToolbar.Name);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex, 120, "ShowInit");
				m_Toolbars = new Collection();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Puts the defined toolbars on the command bars, each shown as its definition says. A
		/// toolbar already there is filled again. A separator adds no control: the next control
		/// starts a group.
		/// </summary>
		public bool ShowCreate(ref AxImageManager MainSetupImageManager, ref ImageList MainImageList, ref TableSizePickerViewer.TableSizePickerCancelHandler ChartSizePickerCancelHandler, ref TableSizePickerViewer.TableSizePickerSelectionHandler ChartSizePickerSelectionHandler)
		{
			if (m_CommandBars == null)
				return false;

			m_Buttons.Clear();
			int iButtonID = FirstButtonID;

			for (int i = 1; i <= m_Toolbars.Count; i++)
			{
				clsToolbar oToolbar = (clsToolbar)m_Toolbars[i];

				Xtreme.CommandBar oBar = GetToolbarCtrl(oToolbar.Name);
				if (oBar == null)
				{
					oBar = m_CommandBars.Add(oToolbar.Name, Xtreme.XTPBarPosition.xtpBarTop);
					Win32Api.AllocateBarID(m_CommandBars);
				}
				oBar.Controls.DeleteAll();

				bool bBeginGroup = false;
				foreach (object oItem in oToolbar.Items)
				{
					clsButton oButton = oItem as clsButton;
					ClsComboBox oComboBox = oItem as ClsComboBox;
					long lStyle = oButton != null ? oButton.Style : oComboBox.Style;
					if (lStyle == TSEPARATOR)
					{
						bBeginGroup = true;
						continue;
					}

					Xtreme.CommandBarControl oControl = oBar.Controls.Add((Xtreme.XTPControlType)GetNewToolbarItemStyle(lStyle), iButtonID, oButton != null ? oButton.Caption : oComboBox.Caption, Type.Missing, Type.Missing);
					oControl.Parameter = oButton != null ? oButton.Key : oComboBox.Key;
					oControl.TooltipText = oButton != null ? oButton.ToolTipText : oComboBox.Caption;
					oControl.Style = m_bShowLabels ? Xtreme.XTPButtonStyle.xtpButtonIconAndCaption : Xtreme.XTPButtonStyle.xtpButtonIcon;
					if (bBeginGroup)
					{
						oControl.BeginGroup = true;
						bBeginGroup = false;
					}
					if (oButton != null)
						m_Buttons[iButtonID] = oButton;
					iButtonID = iButtonID + 1;
				}

				oBar.Visible = oToolbar.Visible;
			}

			return true;
		}

		public bool SetToolbarVisible(string strName, bool bVisible)
		{
			Xtreme.CommandBar oBar = GetToolbarCtrl(strName);
			if (oBar == null)
				return false;
			oBar.Visible = bVisible;
			return true;
		}

		public bool IsToolbarVisible(string strName)
		{
			Xtreme.CommandBar oBar = GetToolbarCtrl(strName);
			return oBar != null && oBar.Visible;
		}

		/// <summary>
		/// A locked toolbar stays where it is docked. The bars on these command bars are placed
		/// only by the layout (DockToolBar, the saved state) and cannot be dragged, so there is
		/// nothing more to hold; returns whether the toolbar is there.
		/// </summary>
		public bool SetLockToolbars(string strName, bool bLock)
		{
			return GetToolbarCtrl(strName) != null;
		}

		/// <summary>
		/// The toolbar with that name, case ignored, or null.
		/// </summary>
		public Xtreme.CommandBar GetToolbarCtrl(string strName)
		{
			if (m_CommandBars == null || Strings.Len(strName) <= 0)
				return null;
			for (int i = 1; i <= m_CommandBars.Count; i++)
			{
				if (string.Compare(m_CommandBars[i].Title, strName, StringComparison.OrdinalIgnoreCase) == 0)
					return m_CommandBars[i];
			}
			return null;
		}

		/// <summary>
		/// The BarID of the toolbar with that name, -1 when there is none.
		/// </summary>
		public long GetToolbarID(string strName)
		{
			Xtreme.CommandBar oBar = GetToolbarCtrl(strName);
			return oBar != null ? oBar.BarID : -1;
		}

		public Xtreme.CommandBar GetToolBarByBarID(long lToolbarID)
		{
			if (m_CommandBars == null)
				return null;
			for (int i = 1; i <= m_CommandBars.Count; i++)
			{
				if (m_CommandBars[i].BarID == lToolbarID)
					return m_CommandBars[i];
			}
			return null;
		}

		public bool ShowToolbarButtonByKey(long lToolbarID, string strButtonKey, bool bVisible)
		{
			Xtreme.CommandBarControl oControl = GetToolbarButtonByKey(lToolbarID, strButtonKey);
			if (oControl == null)
				return false;
			oControl.Visible = bVisible;
			return true;
		}

		public bool EnableToolbarButtonByKey(long lToolbarID, string strButtonKey, bool bEnable)
		{
			Xtreme.CommandBarControl oControl = GetToolbarButtonByKey(lToolbarID, strButtonKey);
			if (oControl == null)
				return false;
			oControl.Enabled = bEnable;
			return true;
		}

		public bool IsEnableToolbarButtonByKey(long lToolbarID, string strButtonKey)
		{
			Xtreme.CommandBarControl oControl = GetToolbarButtonByKey(lToolbarID, strButtonKey);
			return oControl != null && oControl.Enabled;
		}

		public bool SetToolbarButtonByKeyCheck(long lToolbarID, string strButtonKey, bool bCheck)
		{
			Xtreme.CommandBarControl oControl = GetToolbarButtonByKey(lToolbarID, strButtonKey);
			if (oControl == null)
				return false;
			oControl.Checked = bCheck;
			return true;
		}

		public bool GetToolbarButtonByKeyCheck(long lToolbarID, string strButtonKey)
		{
			Xtreme.CommandBarControl oControl = GetToolbarButtonByKey(lToolbarID, strButtonKey);
			return oControl != null && oControl.Checked;
		}

		/// <summary>
		/// The button shown at position lCtrlIndex (from 1) of the toolbar lToolbarID. Separators
		/// take no position; a combo box at that position gives null.
		/// </summary>
		public clsButton GetToolbarButtonInfo(long lToolbarID, long lCtrlIndex)
		{
			Xtreme.CommandBar oBar = GetToolBarByBarID(lToolbarID);
			if (oBar == null || !m_Toolbars.Contains(oBar.Title))
				return null;

			long lIndex = 0;
			foreach (object oItem in ((clsToolbar)m_Toolbars[oBar.Title]).Items)
			{
				clsButton oButton = oItem as clsButton;
				if (oButton != null && oButton.Style == TSEPARATOR)
					continue;
				lIndex = lIndex + 1;
				if (lIndex == lCtrlIndex)
					return oButton;
			}
			return null;
		}

		/// <summary>
		/// The button of the control with that id, as ShowCreate numbered them, or null.
		/// </summary>
		public clsButton GetToolbarButtonInfoByButtonId(int lButtonID)
		{
			clsButton oButton;
			return m_Buttons.TryGetValue(lButtonID, out oButton) ? oButton : null;
		}

		/// <summary>
		/// The command bar control type (XTPControlType) for a toolbar item style code.
		/// </summary>
		public int GetNewToolbarItemStyle(long lStyle)
		{
			switch (lStyle)
			{
				case TBUTTONPOPUP:
					return (int)Xtreme.XTPControlType.xtpControlButtonPopup;
				case TCHECKBOX:
				case TCHECKGROUP:
					return (int)Xtreme.XTPControlType.xtpControlCheckBox;
				case TDROPDOWNBUTTON:
				case TSPLITBUTTONPOPUP:
					return (int)Xtreme.XTPControlType.xtpControlSplitButtonPopup;
				case TDROPDOWNLIST:
				case TCOMBOBOX:
					return (int)Xtreme.XTPControlType.xtpControlComboBox;
				case TLABEL:
				case TIMAGE:
					return (int)Xtreme.XTPControlType.xtpControlLabel;
				default:
					return (int)Xtreme.XTPControlType.xtpControlButton;
			}
		}
		#endregion

		#region PRIVATE FUNCTIONS
		private Xtreme.CommandBarControl GetToolbarButtonByKey(long lToolbarID, string strButtonKey)
		{
			Xtreme.CommandBar oBar = GetToolBarByBarID(lToolbarID);
			if (oBar == null || Strings.Len(strButtonKey) <= 0)
				return null;
			foreach (Xtreme.CommandBarControl oControl in oBar.Controls)
			{
				if (string.Compare(oControl.Parameter, strButtonKey, StringComparison.OrdinalIgnoreCase) == 0)
					return oControl;
			}
			return null;
		}

		private static string GetValue(XElement xElement, string strName)
		{
			XElement xValue = xElement.Element(strName);
			return xValue != null ? xValue.Value.Trim() : "";
		}

		private static long GetStyle(XElement xItem)
		{
			string strStyle = GetValue(xItem, "Style");
			return strStyle.Length > 0 ? Conversions.ToLong(strStyle) : 0;
		}
		#endregion
	}
}
