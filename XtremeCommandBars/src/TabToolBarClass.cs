/*
 * Wraps a COM tab toolbar object for .NET code. Because the class is marked ComImport and carries
 * a COM class Guid, constructing it makes the runtime create the COM object, and every member is
 * extern, so each call goes into that object rather than running managed code. Tab categories are
 * inserted, removed and read by index, while layout and appearance are set through properties and
 * through methods such as SetIconSize, SetFlags and ModifyStyle. Enumerating with foreach goes
 * through GetEnumerator, whose COM enumerator is converted by a custom marshaler.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
namespace XtremeCommandBars
{
	/// <summary>
	/// ComSourceInterfaces takes a null-separated list of event interface names, ended by the
	/// double null. ClassInterfaceType.None means no class interface is generated, so the members
	/// are reached through the implemented interfaces.
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), Guid("C0DE1920-37BA-4711-934F-C9612B6E00E5"), ComSourceInterfaces("XtremeCommandBars.ITabToolBarEvents\0\0")]
	public class TabToolBarClass : ITabToolBar, TabToolBar, ITabToolBarEvents_Event, IEnumerable
	{
		/// <summary>
		/// Each DispId is the member's dispatch identifier on the COM side. It has to keep matching
		/// the COM object's type information, or late-bound calls reach a different member.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
		public extern virtual void EnableDocking(XTPToolBarFlags dwFlags);

		/// <summary>
		/// Property accessors are extern too, so every get or set is a separate call into the COM
		/// object. Reading a property twice can return different values if the toolbar changed in
		/// between.
		/// </summary>
		public extern virtual string Title { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		public extern virtual XTPBarPosition Position { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		public extern virtual CommandBarControls Controls { [MethodImpl(MethodImplOptions.InternalCall)] get; }
		public extern virtual bool Visible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		/// <summary>
		/// The window handle is returned as a 32-bit int.
		/// </summary>
		public extern virtual int hWnd { [MethodImpl(MethodImplOptions.InternalCall)] get; }
		/// <summary>
		/// CategoryCount bounds the index passed to get_Category, InsertCategory and
		/// RemoveCategory.
		/// </summary>
		public extern virtual int CategoryCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
		/// <summary>
		/// C# cannot declare a named indexed property, so the category accessor appears as a get_
		/// method that takes the index.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern virtual TabControlItem get_Category(int Index);
		public extern virtual TabPaintManager TabPaintManager { [MethodImpl(MethodImplOptions.InternalCall)] get; }
		public extern virtual bool ShowTextBelowIcons { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		public extern virtual bool AllowReorder { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		public extern virtual bool ContextMenuPresent { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		public extern virtual bool CustomizeDialogPresent { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		public extern virtual bool ShowExpandButton { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		public extern virtual int MinimumWidth { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

		/// <summary>
		/// Takes width first, then height. GetIconWidth and GetIconHeight read the two values back
		/// separately.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
		public extern virtual void SetIconSize([In] int cx, [In] int cy);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(44)]
		public extern virtual int GetIconHeight();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(43)]
		public extern virtual int GetIconWidth();

		/// <summary>
		/// Each optional object parameter is marshaled as a VARIANT. An argument left out in C# is
		/// passed as Type.Missing, which COM receives as a missing parameter rather than as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(11)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public extern virtual CommandBarControl FindControl([In][Optional, MarshalAs(UnmanagedType.Struct)] object Type, [In][Optional, MarshalAs(UnmanagedType.Struct)] object Id, [In][Optional, MarshalAs(UnmanagedType.Struct)] object Visible, [In][Optional, MarshalAs(UnmanagedType.Struct)] object Recursive);

		/// <summary>
		/// The four out values are filled by the COM object, and the size follows from them: with
		/// Left 10 and Right 110 the width is 100.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(17)]
		public extern virtual void GetWindowRect(out int Left, out int Top, out int Right, out int Bottom);

		/// <summary>
		/// The arguments are Add then Remove, the reverse of ModifyStyle, so swapping them by
		/// mistake applies the opposite change.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(18)]
		public extern virtual void SetFlags(XTPMenuBarFlags Add, XTPMenuBarFlags Remove);

		/// <summary>
		/// The arguments are Remove then Add. XTPCommandBarStyle values are single bits, so a style
		/// can be passed in either slot.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(16)]
		public extern virtual void ModifyStyle(XTPCommandBarStyle Remove, XTPCommandBarStyle Add);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(14)]
		public extern virtual void Delete();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(31)]
		public extern virtual void RedrawBar();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(32)]
		public extern virtual void RecalcLayout();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(35)]
		public extern virtual void Reset();

		/// <summary>
		/// The category name is marshaled as a BSTR. The new category comes back as a
		/// TabControlItem interface.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(100)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public extern virtual TabControlItem InsertCategory(int Index, [MarshalAs(UnmanagedType.BStr)] string Category);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(102)]
		public extern virtual void RemoveCategory(int Index);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(105)]
		public extern virtual void UpdateTabs();

		/// <summary>
		/// DispId -4 is the standard COM identifier for a collection's enumerator. The custom
		/// marshaler turns the returned COM enumerator into an IEnumerator so foreach works, and
		/// FRestricted marks the method as restricted in the type library.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public extern virtual System.Collections.IEnumerator GetEnumerator();
	}
}
