/*
 * Declares COM classes and interfaces for group box, frame, form extender and shadow controls,
 * plus a data object and its file list. Classes are created through their CLSID GUIDs, and calls
 * are matched to control members by DispId. DataObject and DataObjectFiles are dispatch-only, so
 * every call on them goes late through IDispatch. FrameShadowManagerClass returns a FrameShadow
 * bound to a window handle, and that shadow is then shown, hidden, repositioned or tuned through
 * the FrameShadow interface that FrameShadowClass implements. The manager's SetGlobal methods take
 * no handle. The enumerable types wrap the COM enumerator in a .NET IEnumerator.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	/// <summary>
	/// Flagged FLicensed in the type library as well as FCanCreate and FControl; AboutBox uses
	/// DISPID_ABOUTBOX (-552).
	/// </summary>
	[ComImport]
	[Guid("C0DE1920-85F1-47D9-A237-01BE9203BB36")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XtremeSuiteControls._DGroupBoxEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
	public class GroupBoxClass : _DGroupBox, GroupBox, _DGroupBoxEvents_Event
	{
		[DispId(-552)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void AboutBox();
	}
	/// <summary>
	/// FNonExtensible marks the type as adding no members at run time.
	/// </summary>
	[ComImport]
	[Guid("C0DE1920-7BCB-4E54-A556-270DA4153243")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XtremeSuiteControls._DFrameBaseEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FNonExtensible)]
	public class FrameBaseClass : _DFrameBase, FrameBase, _DFrameBaseEvents_Event
	{
	}
	/// <summary>
	/// Enumerated through DispId -4, the standard DISPID_NEWENUM. The custom marshaler turns the
	/// returned IEnumVARIANT into an IEnumerator so foreach works, and FRestricted hides the member
	/// from type browsers.
	/// </summary>
	[ComImport]
	[Guid("C0DE1920-B4D6-492D-931A-9A39D207DE99")]
	[ClassInterface(ClassInterfaceType.None)]
	public class FrameShadowsClass : IFrameShadows, FrameShadows, IEnumerable
	{
		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();
	}
	[ComImport]
	[Guid("C0DE1920-300E-4EB2-AE9B-6F1BA025DF31")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface DataObject
	{
		[DispId(2)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool GetFormat(int Format);

		[DispId(1)]
		DataObjectFiles Files
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The VARIANT result arrives as object, so the caller must cast it to the type it actually
		/// holds.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetData(int Format);

		/// <summary>
		/// Both arguments are optional objects. An omitted one is passed as Type.Missing, which
		/// reaches COM as a VT_ERROR VARIANT carrying DISP_E_PARAMNOTFOUND.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void SetData([MarshalAs(UnmanagedType.Struct)][Optional][In] object vValue, [MarshalAs(UnmanagedType.Struct)][Optional][In] object Format);
		[DispId(5)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Clear();
	}
	[ComImport]
	[Guid("C0DE1920-604D-4242-954B-DF38BBFA8BE3")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface DataObjectFiles : IEnumerable
	{
		/// <summary>
		/// DispId 0 is DISPID_VALUE, which makes the indexer the default member for late-bound
		/// callers.
		/// </summary>
		[DispId(0)]
		string this[int Index]
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1)]
		int Count
		{
			[DispId(1)]
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// The new modifier hides IEnumerable.GetEnumerator, so foreach on a DataObjectFiles
		/// variable binds here and receives the marshaled DISPID_NEWENUM enumerator.
		/// </summary>
		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
	}
	[ComImport]
	[Guid("C0DE1920-9796-4F31-8ECF-208741CB4E49")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XtremeSuiteControls._DFormExtenderEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
	public class FormExtenderClass : _DFormExtender, FormExtender, _DFormExtenderEvents_Event
	{
		/// <summary>
		/// Takes the same three string arguments as RestorePlacement below, and each is marshaled
		/// as a BSTR.
		/// </summary>
		[DispId(16)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void SavePlacement([MarshalAs(UnmanagedType.BStr)] string RegistryKey, [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.BStr)] string Section);

		[DispId(17)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void RestorePlacement([MarshalAs(UnmanagedType.BStr)] string RegistryKey, [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.BStr)] string Section);

		[DispId(-552)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void AboutBox();
	}
	/// <summary>
	/// FHidden hides the coclass from type browsers, though FCanCreate keeps it creatable.
	/// </summary>
	[ComImport]
	[Guid("C0DE1920-99A8-465E-AC21-59A8088BD79D")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XtremeSuiteControls._DRenderBaseEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FHidden)]
	public class RenderBaseClass : _DRenderBase, RenderBase, _DRenderBaseEvents_Event
	{
	}
	[ComImport]
	[Guid("C0DE1920-5B81-4C3C-A68E-3F0FF3771B6E")]
	[ClassInterface(ClassInterfaceType.None)]
	public class FrameShadowClass : IFrameShadow, FrameShadow
	{
		[DispId(10)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void FreezeUpdates(bool freeze);

		[DispId(11)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void Show();

		[DispId(12)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void Hide();

		[DispId(13)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void UpdatePosition();
		/// <summary>
		/// Each object argument is marshaled as a VARIANT, so a .NET array reaches the control as a
		/// VARIANT holding a SAFEARRAY.
		/// </summary>
		[DispId(14)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void SetBlendingOptions([MarshalAs(UnmanagedType.Struct)] object factors, [MarshalAs(UnmanagedType.Struct)] object positions);
	}
	/// <summary>
	/// Shadows are keyed by window handle. EnableShadow, DisableShadow, IsShadowEnabled and
	/// GetShadow each take the hWnd as a 32-bit int, and the two that return FrameShadow marshal it
	/// as a COM interface pointer.
	/// </summary>
	[ComImport]
	[Guid("C0DE1920-DDA7-45FD-8AE8-B1A88391344D")]
	[ClassInterface(ClassInterfaceType.None)]
	public class FrameShadowManagerClass : IFrameShadowManager, FrameShadowManager
	{

		/// <summary>
		/// Omitted trailing arguments take their declared defaults, so EnableShadow(h, c, 10, 3)
		/// sends xOffset 0, yOffset 0 and Transparency 0.
		/// </summary>
		[DispId(11)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern FrameShadow EnableShadow([ComAliasName("stdole.OLE_HANDLE")] int hWnd, [ComAliasName("stdole.OLE_COLOR")] uint Color, int OuterSize, int InnerSize, int xOffset = 0, int yOffset = 0, short Transparency = 0);

		[DispId(12)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void DisableShadow([ComAliasName("stdole.OLE_HANDLE")] int hWnd);

		[DispId(13)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern bool IsShadowEnabled([ComAliasName("stdole.OLE_HANDLE")] int hWnd);

		[DispId(14)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern FrameShadow GetShadow([ComAliasName("stdole.OLE_HANDLE")] int hWnd);
        /// <summary>
        /// Same name as FrameShadowClass.FreezeUpdates but DispId 15 instead of 10. IDs belong to
        /// each interface, so a member copied between classes needs its ID changed.
        /// </summary>
        [DispId(15)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void FreezeUpdates(bool freeze);
        [DispId(16)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetGlobalOuterSize(int size);
        [DispId(17)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetGlobalInnerSize(int size);
        /// <summary>
        /// Both offsets carry OLE pixel size aliases, so the values are in pixels.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetGlobalOffset([ComAliasName("stdole.OLE_XSIZE_PIXELS")] int OffsetX, [ComAliasName("stdole.OLE_YSIZE_PIXELS")] int OffsetY);
        [DispId(19)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetGlobalColor([ComAliasName("stdole.OLE_COLOR")] uint Color);
        [DispId(20)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetGlobalTransparency(short Transparency);
        [DispId(21)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetDefaultBlendingOptions([MarshalAs(UnmanagedType.Struct)] object factors, [MarshalAs(UnmanagedType.Struct)] object positions);
		[DispId(22)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetGlobalBlendingOptions([MarshalAs(UnmanagedType.Struct)] object factors, [MarshalAs(UnmanagedType.Struct)] object positions);
        /// <summary>
        /// Sits at DispId 25, not 23. A new ID must match the control's own, not follow the
        /// sequence.
        /// </summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetGlobalClipOwner(bool clip);
	}
}
