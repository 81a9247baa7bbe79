/*
 * Declares managed proxies for several COM objects, together with the enums their methods take.
 * The objects are a tab control with its items, pages, margins and paint manager, a tag cloud with
 * its style collection, a task dialog, a taskbar manager with a jump-list interface, a tooltip
 * context and a tray icon. Each class is marked ComImport with a Guid, so constructing it with new
 * asks COM to create the object with that class ID. Every method and accessor is an extern
 * InternalCall with no managed body: the runtime marshals arguments as their MarshalAs attributes
 * say and forwards the call to the native object, so items, selection, styles and progress all
 * live natively. Methods returning TabControlItem, TagCloudTag or TagCloudStyle hand back runtime
 * wrappers around native interface pointers. Classes that also implement an _...Events_Event
 * interface surface the native events named in their ComSourceInterfaces attribute as .NET events.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	/// <summary>
	/// Proxy for the tab control. ComSourceInterfaces names its event interface as a null-separated
	/// string ending in a double null, which is the format that attribute's string form requires.
	/// ClassInterfaceType.None means no extra class interface is generated, so members are reached
	/// through the implemented interfaces. DefaultMember("Item") lets languages that honour default
	/// members index the control directly and land on Item.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-C16F-427D-91D1-D90B7E3A341E")]
	[System.Runtime.InteropServices.ComSourceInterfacesAttribute("XtremeSuiteControls._DTabControlEvents\0\0")]
	[System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)38)]
	[System.Reflection.DefaultMemberAttribute("Item")]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class TabControlClass : _DTabControl, TabControl, _DTabControlEvents_Event
	{
		/// <summary>
		/// Index, Child and Image cross as 32-bit integers and Caption as a BSTR. The new item
		/// returns as an interface pointer wrapped in a TabControlItem. Child carries the
		/// OLE_HANDLE alias but is still marshaled as I4, so a handle held as IntPtr has to be
		/// narrowed to Int32 before the call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(1)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		public virtual extern TabControlItem InsertItem(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Index,
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string Caption,
				[System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_HANDLE")]
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Child,
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Image);

		/// <summary>
		/// The image list is marshaled as an IDispatch pointer, so whatever object is passed must
		/// be reachable through IDispatch. A managed object passed here gets a COM-callable wrapper
		/// for the duration of its use by the native side.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(3)]
		public virtual extern void SetImageList(
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
			System.Object ImageList);

		/// <summary>
		/// Index is marshaled as I4, the same form InsertItem and Item use for positions.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(4)]
		public virtual extern void RemoveItem(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Index);

		/// <summary>
		/// DispId 0 is the dispatch ID COM reserves for an object's default value member. It agrees
		/// with the class's DefaultMember("Item"), so late-bound callers that apply an index to the
		/// control itself reach this method.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(0)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		public extern virtual TabControlItem Item(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Index);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(6)]
		public virtual extern void RemoveAll();

		/// <summary>
		/// x and y carry no coordinate alias here, unlike TagCloudClass.HitTest, whose parameters
		/// are tagged as pixel positions. The result is an interface wrapper, and a null native
		/// pointer arrives as null, so callers should check it before use.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(9)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		public extern virtual TabControlItem HitTest(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 x,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 y);

		/// <summary>
		/// Both enum arguments are marshaled as I4, so the native side receives their underlying
		/// integer values rather than names. An integer cast to either enum type passes through
		/// unchecked.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(13)]
		public virtual extern void ShowNavigateButton(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			XTPTabNavigateButton Button,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			XTPTabNavigateButtonFlags Flags);

		/// <summary>
		/// The rectangle comes back through four out parameters rather than a struct. The caller
		/// supplies four Int32 variables, as in GetClientRect(out l, out t, out r, out b), and each
		/// is filled by the native call before it returns.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(15)]
		public virtual extern void GetClientRect(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4), System.Runtime.InteropServices.OutAttribute()]
			out System.Int32 Left,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4), System.Runtime.InteropServices.OutAttribute()]
			out System.Int32 Top,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4), System.Runtime.InteropServices.OutAttribute()]
			out System.Int32 Right,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4), System.Runtime.InteropServices.OutAttribute()]
			out System.Int32 Bottom);

		/// <summary>
		/// -552 is the standard OLE dispatch ID for a control's about box, which is why AboutBox
		/// carries the same DispId in every class here that declares it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-552)]
		public virtual extern void AboutBox();
	}

	/// <summary>
	/// Proxy for one tab item. It has no ComSourceInterfaces attribute and no events interface, so,
	/// unlike TabControlClass, it exposes no .NET events.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-9808-4CBF-BAC2-F2455C8C8A46")]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class TabControlItemClass : ITabControlItem, TabControlItem
	{
		/// <summary>
		/// Both accessors are extern InternalCall, so each get or set of Tag is a call into the
		/// native item. The class declares no field that could hold the value on the managed side.
		/// </summary>
		public virtual extern object Tag { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
		/// <summary>
		/// Like Tag, Selected has no managed cache. Two reads can differ if the native item's state
		/// changed between them, and a set takes effect in the native object at once.
		/// </summary>
		public virtual extern bool Selected { [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }

		/// <summary>
		/// Index is a 32-bit position in the same form TabControlClass uses for InsertItem,
		/// RemoveItem and Item.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(11)]
		public virtual extern void Move(
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Index);

		/// <summary>
		/// Same four-out-parameter shape as TabControlClass.GetClientRect. All four variables must
		/// be supplied even when only one edge is wanted, because C# requires every out argument.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(13)]
		public virtual extern void GetRect(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4), System.Runtime.InteropServices.OutAttribute()]
			out System.Int32 Left,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4), System.Runtime.InteropServices.OutAttribute()]
			out System.Int32 Top,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4), System.Runtime.InteropServices.OutAttribute()]
			out System.Int32 Right,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4), System.Runtime.InteropServices.OutAttribute()]
			out System.Int32 Bottom);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(14)]
		public virtual extern void EnsureVisible();
	}

	/// <summary>
	/// Proxy for a tab page with its own event source. Apart from members reached through its
	/// interfaces, it declares only AboutBox directly.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.ComSourceInterfacesAttribute("XtremeSuiteControls._DTabControlPageEvents\0\0")]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-2FB1-4365-BD0C-AEC78898E607")]
	[System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)34)]
	public class TabControlPageClass : _DTabControlPage, TabControlPage, _DTabControlPageEvents_Event
	{
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-552)]
		public virtual extern void AboutBox();
	}

	/// <summary>
	/// Proxy for a tab margin object. It declares no event source and one method of its own.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-90EE-4D24-8F7A-DA71BDEC35A8")]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class TabManagerMarginClass : ITabManagerMargin, TabManagerMargin
	{
		/// <summary>
		/// The four edges are plain 32-bit inputs here, the reverse of GetRect and GetClientRect,
		/// which return edges through out parameters.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(5)]
		public virtual extern void SetRect(
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Left,
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Top,
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Right,
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Bottom);
	}

	/// <summary>
	/// Proxy for a tab paint manager. It has no event source, and its directly declared members
	/// query colour support and set icon size.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-BDD4-4257-8CF4-A2AB1674C51E")]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class TabPaintManagerClass : ITabPaintManager, TabPaintManager
	{
		/// <summary>
		/// The XTPTabColorStyle argument crosses as its I4 value. The bool answer is returned
		/// directly to the caller.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(10)]
		public virtual extern bool IsColorSupported(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			XTPTabColorStyle Color);

		/// <summary>
		/// cx and cy follow the usual Windows naming for width and height. Both are marshaled as
		/// 32-bit integers.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(20)]
		public virtual extern void SetIconSize(
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 cx,
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 cy);
	}

	/// <summary>
	/// Proxy for the tag cloud control. Its events come through the interface named in
	/// ComSourceInterfaces, and its tags are native objects handed out as TagCloudTag wrappers.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-9159-461C-B514-B69932020221")]
	[System.Runtime.InteropServices.ComSourceInterfacesAttribute("XtremeSuiteControls._DTagCloudEvents\0\0")]
	[System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)34)]
	public class TagCloudClass : _DTagCloud, TagCloud, _DTagCloudEvents_Event
	{
		/// <summary>
		/// Score comes first and Text second, the same order EditSelectedTag uses. Score has the
		/// same name and type as the key taken by the style collection's GetStyle, Remove and
		/// ScoreExists. The new tag returns as an interface wrapper.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(11)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		public extern virtual TagCloudTag Add(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Score,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string Text);

		/// <summary>
		/// No tag is passed in, so which tag is removed depends on the native control's current
		/// selection.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(12)]
		public virtual extern void RemoveSelectedTag();

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(13)]
		public virtual extern void RemoveAll();

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(14)]
		public virtual extern void RecalcLayout();

		/// <summary>
		/// x and y carry the OLE_XPOS_PIXELS and OLE_YPOS_PIXELS aliases, which mark them as pixel
		/// positions for type-library consumers. Both still marshal as plain I4.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(15)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		public extern virtual TagCloudTag HitTest(
				[System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_XPOS_PIXELS")]
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 x,
				[System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_YPOS_PIXELS")]
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 y);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(16)]
		public virtual extern void RestoreDefaults();

		/// <summary>
		/// Takes the same Score and Text pair as Add but returns nothing. It acts on the selection
		/// the native control holds rather than on a tag passed in.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(19)]
		public virtual extern void EditSelectedTag(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Score,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string Text);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-552)]
		public virtual extern void AboutBox();
	}

	/// <summary>
	/// Style collection that also implements IEnumerable. A foreach over it calls GetEnumerator,
	/// whose custom marshaler turns the native enumerator into a .NET IEnumerator, so iteration
	/// works without a managed copy of the styles.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)2)]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-5D54-417D-A6B5-9D2832EA1049")]
	public class TagCloudsStylesClass : ITagCloudsStyles, TagCloudsStyles, System.Collections.IEnumerable
	{
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(1)]
		public virtual extern void InitDefaultStyles();

		/// <summary>
		/// A TagCloudStyle interface pointer is passed in. CreateStyle is the member in this class
		/// that returns one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(2)]
		public virtual extern void Add(
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			TagCloudStyle __MIDL__ITagCloudsStyles0000);

		/// <summary>
		/// The style to remove is chosen by its 32-bit Score, not by passing a style object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(3)]
		public virtual extern void Remove(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Score);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(4)]
		public virtual extern void RemoveAll();

		/// <summary>
		/// Looks up by Score and returns an interface wrapper. A null native pointer arrives as
		/// null, which can be ruled out first with ScoreExists for the same Score.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(5)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		public extern virtual TagCloudStyle GetStyle(
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Score);

		/// <summary>
		/// Takes a TagCloudStyle interface pointer in the same form as Add.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(6)]
		public virtual extern void SetStyle(
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			TagCloudStyle __MIDL__ITagCloudsStyles0001);

		/// <summary>
		/// Takes the same Score key as GetStyle and Remove and answers with a bool, so it can be
		/// checked before either of those calls.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(7)]
		public virtual extern bool ScoreExists(
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Score);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(8)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		public extern virtual TagCloudStyle CreateStyle();

		/// <summary>
		/// -4 is the standard COM dispatch ID for a new enumerator. The
		/// EnumeratorToEnumVariantMarshaler converts the native enumerator object into a .NET
		/// IEnumerator for foreach.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-4)]
		[System.Runtime.InteropServices.TypeLibFuncAttribute((System.Int16)1)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public extern virtual System.Collections.IEnumerator GetEnumerator();
	}

	/// <summary>
	/// Proxy for the task dialog. Buttons, radio buttons, progress bar and input box are configured
	/// through its methods and properties, then shown with ShowDialog; its events come through the
	/// interface in ComSourceInterfaces.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)38)]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-73AF-48E7-916F-F759FA2AA93A")]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComSourceInterfacesAttribute("XtremeSuiteControls._DTaskDialogEvents\0\0")]
	public class TaskDialogClass : _DTaskDialog, TaskDialog, _DTaskDialogEvents_Event
	{
		/// <summary>
		/// The result is a raw Int32, not one of the enums declared below, so it has to be compared
		/// as an integer.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(33)]
		public virtual extern System.Int32 ShowDialog();

		/// <summary>
		/// Text crosses as a BSTR and Id as I4. EnableButton and ClickButton take an Id of the same
		/// type, which is how one button is addressed in later calls.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(34)]
		public virtual extern void AddButton(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string Text,
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Id);

		/// <summary>
		/// Same Text and Id shape as AddButton. The radio-button calls EnableRadioButton and
		/// ClickRadioButton take an Id of the same type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(35)]
		public virtual extern void AddRadioButton(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string Text,
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Id);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(36)]
		public virtual extern void Reset();

		/// <summary>
		/// Enable is marshaled as VariantBool, a 16-bit value where true is -1 and false is 0. The
		/// runtime converts the C# bool, so callers pass true or false as usual.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(37)]
		public virtual extern void EnableRadioButton(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Id,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
			System.Boolean Enable);

		/// <summary>
		/// Same Id and VariantBool pair as EnableRadioButton, applied through the push-button
		/// methods.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(38)]
		public virtual extern void EnableButton(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Id,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
			System.Boolean Enable);

		/// <summary>
		/// Takes only the 32-bit Id, as used with AddButton.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(39)]
		public virtual extern void ClickButton(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Id);

		/// <summary>
		/// Takes only the 32-bit Id, as used with AddRadioButton.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(40)]
		public virtual extern void ClickRadioButton(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Id);

		/// <summary>
		/// Min and Max are separate 32-bit inputs. Nothing on the managed side checks their order,
		/// so any pair of integers reaches the native dialog.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(41)]
		public virtual extern void SetProgressBarRange(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Min,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Max);

		/// <summary>
		/// StartMarquee is a VariantBool like the Enable flags above. MilliSeconds is a plain
		/// 32-bit integer.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(42)]
		public virtual extern void StartProgressBarMarquee(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
			System.Boolean StartMarquee,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 MilliSeconds);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(43)]
		public virtual extern void AddInputBox();

		/// <summary>
		/// XMLString and Section go as BSTRs. Parameters is marked In and Optional and marshaled as
		/// Struct, which for an object means a VARIANT. The bool result is returned directly.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(49)]
		public virtual extern System.Boolean CreateFromXML(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string XMLString,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string Section,

				[System.Runtime.InteropServices.InAttribute(), System.Runtime.InteropServices.OptionalAttribute()]
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
			System.Object Parameters);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-552)]
		public virtual extern void AboutBox();
	}

	/// <summary>
	/// Each member is a separate bit, so members can be combined with |: Yes | No gives 6, Ok |
	/// Cancel gives 9, and one is tested with (value &amp; xtpTaskButtonNo) != 0. The enum has no
	/// [Flags] attribute, so ToString on a combined value prints the number, such as "6", rather
	/// than the names.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-A3F1-440B-A8BB-2C4FC8DE131A")]
	public enum TaskDialogCommonButtons
	{
		xtpTaskButtonOk = 1,
		xtpTaskButtonYes = 2,
		xtpTaskButtonNo = 4,
		xtpTaskButtonCancel = 8,
		xtpTaskButtonRetry = 16,
		/// <summary>
		/// 32 is the highest bit used, so all six members combined give 1+2+4+8+16+32 = 63.
		/// </summary>
		xtpTaskButtonClose = 32
	}
	/// <summary>
	/// Values run consecutively from 0 to 6 and are not separate bits, so combining them with |
	/// gives another member's value. For example, Warning | Error is 1 | 2 = 3, the Information
	/// value.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-3248-42E6-8425-E82462D2D97E")]
	public enum TaskDialogIcon
	{
		/// <summary>
		/// 0 is also the value of default(TaskDialogIcon), so an unset field of this type holds
		/// None.
		/// </summary>
		xtpTaskIconNone = 0,
		xtpTaskIconWarning = 1,
		xtpTaskIconError = 2,
		xtpTaskIconInformation = 3,
		xtpTaskIconShield = 4,
		xtpTaskIconQuestion = 5,
		xtpTaskIconCustom = 6
	}
	/// <summary>
	/// Consecutive values from 0 to 2. default(TaskDialogProgressBarStyle) equals
	/// xtpTaskProgressBarNone.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-F017-4312-8A8C-57F65E92DFCB")]
	public enum TaskDialogProgressBarStyle
	{
		xtpTaskProgressBarNone = 0,
		xtpTaskProgressBarNormal = 1,
		xtpTaskProgressBarMarquee = 2
	}
	/// <summary>
	/// Proxy for the taskbar manager. Its progress and overlay methods act on the native object,
	/// and its events come through the interface named in ComSourceInterfaces.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.ComSourceInterfacesAttribute("XtremeSuiteControls._DTaskbarManagerEvents\0\0")]
	[System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)34)]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-2A14-45F4-920A-C02C893A4C1C")]
	public class TaskbarManagerClass : _DTaskbarManager, TaskbarManager, _DTaskbarManagerEvents_Event
	{
		/// <summary>
		/// Icon crosses as an ImageManagerIcon interface pointer and Description as a BSTR. The
		/// bool result is returned to the caller.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(1)]
		public virtual extern System.Boolean SetOverlayIcon(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
			ImageManagerIcon Icon,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string Description);

		/// <summary>
		/// Same Min and Max pair shape as TaskDialogClass.SetProgressBarRange, but on a different
		/// native object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(2)]
		public virtual extern void SetProgressBarRange(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 RangeMin,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 RangeMax);

		/// <summary>
		/// ProgressPos is a single 32-bit integer with no range check on the managed side.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(3)]
		public virtual extern void SetProgressBarPosition(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 ProgressPos);

		/// <summary>
		/// Takes a TaskbarProgressFlag, passed as its I4 value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(4)]
		public virtual extern void SetProgressBarState(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			TaskbarProgressFlag Flags);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-552)]
		public virtual extern void AboutBox();
	}

	/// <summary>
	/// Unlike the classes above, this is an interface marked InterfaceIsIDispatch, so calls are
	/// made through IDispatch by DispId 1 to 3 rather than through a vtable. None of the classes in
	/// this file implement it.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-E400-4DA2-AEF5-CF1DD59DCD3B")]
	[System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)4096)]
	public interface TaskbarManagerJumpList
	{
		/// <summary>
		/// Path, Argument, Title and IconPath go as BSTRs. IconIndex is the only argument without a
		/// MarshalAs attribute, so it uses the default int marshaling as a 32-bit integer.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(1)]
		void AddTask(
				[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string Path,
				[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string Argument,
				[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string Title,
				[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string IconPath,
			int IconIndex);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(2)]
		void Clear();

		/// <summary>
		/// Nothing on the managed side stores tasks from AddTask, so the list Clear and CommitList
		/// act on is whatever the native object holds at that moment.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(3)]
		void CommitList();
	}

	/// <summary>
	/// NoProgress is 0 and the other members are single bits 1, 2, 4 and 8. They reach
	/// SetProgressBarState as I4. Without [Flags], a combined value such as Normal | Paused, which
	/// is 10, prints as "10".
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-C2B5-4841-8A0A-269711EFC993")]
	public enum TaskbarProgressFlag
	{
		xtpProgressFlagNoProgress = 0,
		xtpProgressFlagIndeterminate = 1,
		xtpProgressFlagNormal = 2,
		xtpProgressFlagError = 4,
		xtpProgressFlagPaused = 8
	}
	/// <summary>
	/// Consecutive values from 0 to 4 that are not bits. xtpOverlay is 0 and so is the default
	/// value of this type.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-F3F1-4B40-B19E-34B5989FD27C")]
	public enum TextImageRelationStyle
	{
		xtpOverlay = 0,
		xtpImageAboveText = 1,
		xtpTextAboveImage = 2,
		xtpImageBeforeText = 3,
		xtpTextBeforeImage = 4
	}
	/// <summary>
	/// Proxy for a tooltip context. It has no event source, and its methods set title, margins,
	/// images and icon size on the native object.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-8C00-4F05-AF87-9F05BCB55475")]
	public class ToolTipContextClass : IToolTipContext, ToolTipContext
	{
		/// <summary>
		/// The method and its first parameter share a name, which C# allows. The flag marshals as
		/// VariantBool and IconTitle as the I4 value of XTPToolTipIcon.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(2)]
		public virtual extern void ShowTitleAndDescription(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
			System.Boolean ShowTitleAndDescription,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			XTPToolTipIcon IconTitle);

		/// <summary>
		/// Takes no input and returns the native answer as a bool.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(6)]
		public virtual extern bool IsBalloonStyleSupported();

		/// <summary>
		/// Four edges go in as 32-bit integers, the same input shape as
		/// TabManagerMarginClass.SetRect.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(7)]
		public virtual extern void SetMargin(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Left,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Top,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Right,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Bottom);

		/// <summary>
		/// The flag marshals as VariantBool and ImageBase as a 32-bit integer.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(8)]
		public virtual extern void ShowImage(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
			System.Boolean ShowImage,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 ImageBase);

		/// <summary>
		/// cx and cy follow the usual width and height naming and are 32-bit integers, as in
		/// TabPaintManagerClass.SetIconSize.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(12)]
		public virtual extern void SetVectorIconSize(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 cx,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 cy);
	}

	/// <summary>
	/// Proxy for the tray icon. Its events come through the interface named in ComSourceInterfaces,
	/// and its window-related methods take handles as 32-bit integers.
	/// </summary>
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.ComSourceInterfacesAttribute("XtremeSuiteControls._DTrayIconEvents\0\0")]
	[System.Runtime.InteropServices.GuidAttribute("C0DE1920-6CA4-494F-B1DF-0F5D257BFDBD")]
	[System.Runtime.InteropServices.TypeLibTypeAttribute((System.Int16)34)]
	public class TrayIconClass : _DTrayIcon, TrayIcon, _DTrayIconEvents_Event
	{
		/// <summary>
		/// Timeout and TipIcon are raw Int32 rather than enums, so the managed signature accepts
		/// any integer for them. TipTitle and TipText go as BSTRs.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(2)]
		public virtual extern void ShowBalloonTip(

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 Timeout,
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string TipTitle,
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
			string TipText,

				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 TipIcon);

		/// <summary>
		/// hWnd carries the OLE_HANDLE alias but marshals as I4. A Form.Handle or other IntPtr must
		/// be narrowed first, and IntPtr.ToInt32 throws OverflowException when the value does not
		/// fit in 32 bits.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(3)]
		public virtual extern void MinimizeToTray(

				[System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_HANDLE")]
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 hWnd);

		/// <summary>
		/// Takes the handle in the same 32-bit form as MinimizeToTray, so the same narrowing
		/// applies before the call.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(4)]
		public virtual extern void MaximizeFromTray(

				[System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_HANDLE")]
				[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
			System.Int32 hWnd);

		[System.Runtime.CompilerServices.MethodImplAttribute(
			 System.Runtime.CompilerServices.MethodImplOptions.PreserveSig |
			 System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-552)]
		public virtual extern void AboutBox();
	}

}
