/*
 * Wraps a COM common dialog control for .NET. Creating CommonDialogClass activates the COM class
 * whose CLSID is its GUID, and each extern method hands its call to that object, which selects the
 * member by the DispId attribute rather than by method name or position. The enums carry option
 * values for the help, color, file, print and font dialogs. The color, file and print sets hold
 * single bits to OR together, the font set adds one combined value, and the help set holds plain
 * numbers, two of them shared.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	/// <summary>
	/// ClassInterfaceType.None means no class interface is generated, so calls resolve through the
	/// implemented interfaces. The ComSourceInterfaces string names the event interface, with null
	/// characters separating and ending the list.
	/// </summary>
	[ComImport]
	[Guid("C0DE1920-FE61-4788-BB33-C106E17462DD")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XtremeSuiteControls._DCommonDialogEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
	public class CommonDialogClass : _DCommonDialog, CommonDialog, _DCommonDialogEvents_Event
	{
		/// <summary>
		/// DispIds here run 25, 26, then 28 to 35. A new member needs the exact ID the control
		/// exposes, because a mismatched ID reaches a different member or none.
		/// </summary>
		[DispId(25)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int ShowColor();
		[DispId(26)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int ShowOpen();
		[DispId(28)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int ShowSave();
		[DispId(29)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int ShowBrowseFolder();
		[DispId(30)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int ShowFont();
		[DispId(31)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int ShowHelp();
		[DispId(32)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int ShowTipOfTheDay(bool Startup);
		/// <summary>
		/// The MDI client handle travels as a 32-bit int, so an IntPtr handle must be narrowed, for
		/// example with ToInt32, before the call.
		/// </summary>
		[DispId(33)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int ShowWindowList([ComAliasName("stdole.OLE_HANDLE")] int hWndMDIClient);
		[DispId(34)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetNextFileName();
		[DispId(35)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int ShowPrinter();
		/// <summary>
		/// DispId -552 is the standard OLE DISPID_ABOUTBOX.
		/// </summary>
		[DispId(-552)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void AboutBox();
	}
	[Guid("C0DE1920-AE65-4F1B-AF7B-4D832686BB1F")]
	public enum CommonDialogHelpConstants
	{
		xtpHelpContext = 1,
		xtpHelpQuit = 2,
		xtpHelpIndex = 3,
		/// <summary>
		/// Shares 3 with xtpHelpIndex, as xtpHelpSetContents shares 5 with xtpHelpSetIndex. A
		/// switch cannot list both names as cases, and Enum.ToString may return either one.
		/// </summary>
		xtpHelpContents = 3,
		xtpHelpHelpOnHelp = 4,
		xtpHelpSetIndex = 5,
		xtpHelpSetContents = 5,
		xtpHelpContextPopup = 8,
		xtpHelpForceFile = 9,
		xtpHelpKey = 257,
		xtpHelpCommandHelp = 258,
		xtpHelpPartialKey = 261
	}
	[Guid("C0DE1920-B896-421B-AA37-D4C3CEFE16E6")]
	public enum CommonDialogColorConstants
	{
		xtpCCRGBInit = 1,
		xtpCCFullOpen = 2,
		xtpCCPreventFullOpen = 4,
		xtpCCShowHelp = 8,
		xtpCCSolidColor = 128,
		xtpCCAnyColor = 256
	}
	[Guid("C0DE1920-4E23-4E92-9819-9C548B77AB83")]
	public enum CommonDialogFileOpenConstants
	{
		xtpOFNReadOnly = 1,
		xtpOFNOverwritePrompt = 2,
		xtpOFNHideReadOnly = 4,
		xtpOFNNoChangeDir = 8,
		xtpOFNHelpButton = 16,
		xtpOFNNoValidate = 256,
		xtpOFNAllowMultiselect = 512,
		xtpOFNExtensionDifferent = 1024,
		xtpOFNPathMustExist = 2048,
		xtpOFNFileMustExist = 4096,
		xtpOFNCreatePrompt = 8192,
		xtpOFNShareAware = 16384,
		xtpOFNNoReadOnlyReturn = 32768,
		xtpOFNNoTestFileCreate = 65536,
		xtpOFNNoNetworkButton = 131072,
		xtpOFNNoLongNames = 262144,
		xtpOFNExplorer = 524288,
		xtpOFNNoDereferenceLinks = 1048576,
		xtpOFNLongNames = 2097152,
		/// <summary>
		/// Members are not in numeric order, and 8388608 comes last. Without a [Flags] attribute, a
		/// combined value such as xtpOFNFileMustExist | xtpOFNHideReadOnly = 4100 prints as the
		/// number.
		/// </summary>
		xtpOFNDontAddToRecent = 33554432,
		xtpOFNForceShowHidden = 268435456,
		xtpOFNEnableSizing = 8388608
	}
	[Guid("C0DE1920-1461-4B6D-942A-2D57CAD4ABBE")]
	public enum CommonDialogPrintDialogConstants
	{
		xtpPDCollate = 16,
		xtpPDDisablePrintToFile = 524288,
		xtpPDHelpButton = 2048,
		xtpPDHidePrintToFile = 1048576,
		xtpPDNoPageNums = 8,
		xtpPDNoSelection = 4,
		xtpPDNoWarning = 128,
		xtpPDPageNums = 2,
		xtpPDPrintSetup = 64,
		xtpPDPrintToFile = 32,
		xtpPDReturnDC = 256,
		xtpPDReturnDefault = 1024,
		xtpPDReturnIC = 512,
		xtpPDSelection = 1,
		xtpPDUseDevModeCopies = 262144,
		xtpPDNoNetworkButton = 2097152
	}
	[Guid("C0DE1920-1E91-4ED1-BC2F-F35BE8F23451")]
	public enum CommonDialogFontConstants
	{
		xtpCFScreenFonts = 1,
		xtpCFPrinterFonts = 2,
		/// <summary>
		/// Equals xtpCFScreenFonts | xtpCFPrinterFonts (1 | 2 = 3). So (flags &amp; xtpCFBoth) != 0
		/// is true when either bit is set; compare with == xtpCFBoth to require both.
		/// </summary>
		xtpCFBoth = 3,
		xtpCFTTOnly = 262144,
		xtpCFEffects = 256,
		xtpCFApply = 512,
		xtpCFANSIOnly = 1024,
		xtpCFNoVectorFonts = 2048,
		xtpCFNoSimulations = 4096,
		xtpCFLimitSize = 8192,
		xtpCFFixedPitchOnly = 16384,
		xtpCFWYSIWYG = 32768,
		xtpCFForceFontExist = 65536,
		xtpCFScalableOnly = 131072,
		xtpCFNoFaceSel = 524288,
		xtpCFNoStyleSel = 1048576,
		xtpCFNoSizeSel = 2097152,
		xtpCFHelpButton = 4,
		xtpCFInactiveFonts = 33554432,
		xtpCFNoScriptSel = 8388608,
		xtpCFNoVertFonts = 16777216
	}
}
