/*
 * Declares creatable COM classes for a flat edit, a hex editor, a date-time picker and a spin
 * button, plus the dispatch interface IColorManager. DefaultMember names the member that
 * late-bound callers reach when they give no member name. Object parameters travel as VARIANTs.
 * IColorManager.SetColor takes the XTPColorManagerColor values as its index.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	/// <summary>
	/// DefaultMember("Text") makes Text the member InvokeMember reaches with an empty name.
	/// DateTimePickerClass uses Value and SpinButtonClass uses Position the same way.
	/// </summary>
	[ComImport]
	[Guid("C0DE1920-1080-4CA0-AE3C-FB017B98ADB2")]
	[DefaultMember("Text")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XtremeSuiteControls._DFlatEditEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
	public class FlatEditClass : _DFlatEdit, FlatEdit, _DFlatEditEvents_Event
	{
		/// <summary>
		/// Mask and Literal are required BSTRs; Prompt is optional and arrives as Type.Missing when
		/// left out.
		/// </summary>
		[DispId(103)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void SetMask([MarshalAs(UnmanagedType.BStr)][In] string Mask, [MarshalAs(UnmanagedType.BStr)][In] string Literal, [MarshalAs(UnmanagedType.Struct)][Optional][In] object Prompt);
		[DispId(-552)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void AboutBox();
		[DispId(62)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void OLEDrag();
	}
	[ComImport]
	[Guid("C0DE1920-B7EF-4125-A870-113F0518A583")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XtremeSuiteControls._DHexEditEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
	public class HexEditClass : _DHexEdit, HexEdit, _DHexEditEvents_Event
	{
		/// <summary>
		/// The argument is marshaled as a VARIANT, so a byte[] reaches the control as a SAFEARRAY
		/// of bytes. GetData returns its VARIANT result as object, which the caller must cast.
		/// </summary>
		[DispId(10)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void SetData([MarshalAs(UnmanagedType.Struct)][In] object Data);
		[DispId(12)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetData();
		[DispId(-552)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void AboutBox();
	}
	public enum XTPHexEditBorderStyle
	{
		xtpHexEditBorderNone = 0,
		xtpHexEditBorderNoTop = 1,
		xtpHexEditBorderSingle = 2,
		xtpHexEditBorder3D = 3,
		xtpHexEditBorderAll = 4
	}
	/// <summary>
	/// Holds one value, 128, a single bit that can be OR-ed with other bits.
	/// </summary>
	public enum XTPHexEditFlag
	{
		xtpHexEditUpdateParent = 128
	}
	[ComImport]
	[Guid("C0DE1920-40D2-42F1-AAD8-2EE2CAB54C6E")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XtremeSuiteControls._DDateTimePickerEvents\0\0")]
	[DefaultMember("Value")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
	public class DateTimePickerClass : _DDateTimePicker, DateTimePicker, _DDateTimePickerEvents_Event
	{
		[DispId(-552)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void AboutBox();
	}
	[ComImport]
	[Guid("C0DE1920-F315-4AC8-BF44-D41E47D2A1E9")]
	[ClassInterface(ClassInterfaceType.None)]
	[DefaultMember("Position")]
	[ComSourceInterfaces("XtremeSuiteControls._DSpinButtonEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FNonExtensible)]
	public class SpinButtonClass : _DSpinButton, SpinButton, _DSpinButtonEvents_Event
	{
	}
	[ComImport]
	[Guid("C0DE1920-DE43-4B56-BCEB-E14B825CF245")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IColorManager
	{
		/// <summary>
		/// The enum travels as its int value, 26 to 30 for the named members, and Color travels as
		/// an OLE_COLOR uint.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SetColor(XTPColorManagerColor Index, [ComAliasName("stdole.OLE_COLOR")] uint Color);

		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		XTPCurrentSystemTheme GetCurrentSystemTheme();
	}
}
