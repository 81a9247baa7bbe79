/*
 * Declares managed views of two COM interfaces, one for a dimension and one for a unit, whose
 * calls the runtime forwards to an unmanaged object instead of running C# bodies. Strings cross as
 * BSTRs, object references as IDispatch pointers and a few values as VARIANTs, so most results
 * arrive as plain object and callers cast them. Both interfaces carry Name, Parent and Modified,
 * and IDimension also hands out a Units object and a DefaultUnit value.
 */
namespace libunits
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	
	/// <summary>
	/// Members are laid out in slot order for calls through the interface, so adding or moving a
	/// member here shifts every later slot and breaks calls into the unmanaged object.
	/// DefaultMember names Name, which also has DispId 0: the value a late-bound caller gets when
	/// it reads the object itself.
	/// </summary>
	[ComImport, Guid("E00C9C60-2773-45E6-A43A-DBFDFC819B9B"),
	DefaultMember("Name")]
	public interface IDimension
	{
		[DispId(0)]
		string Name
		{
			// The getter and setter share one DispId; IDispatch tells them apart by whether the
			// call is a property get or a property put.
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// SetDim and GetDim take the same nine shorts in the same order, so code calling both must
		/// keep m, s, kg, A, K, cd, mol, rad, e aligned. Each is a 16-bit signed value, from -32768
		/// to 32767.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020002)]
		void SetDim([In] short m, [In] short s, [In] short kg, [In] short A, [In] short K, [In] short cd, [In] short mol, [In] short rad, [In] short e);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020003)]
		void GetDim(out short m, out short s, out short kg, out short A, out short K, out short cd, out short mol, out short rad, out short e);
		
		[DispId(0x60020004)]
		string Formula
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020004)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020004)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		[DispId(0x60020006)]
		int dimCode
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020006)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020006)]
			[param: In]
			set;
		}
		
		/// <summary>
		/// IsUnknown has only a getter, so managed code cannot set it through this interface.
		/// </summary>
		[DispId(0x60020008)]
		bool IsUnknown
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020008)]
			get;
		}
		
		/// <summary>
		/// The argument must be a COM object exposing IDispatch, and the result comes back as
		/// object, so callers cast it to the interface they expect; div, power and sqrt return the
		/// same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020009)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object mul([In, MarshalAs(UnmanagedType.IDispatch)] object pDimMul);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000a)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object div([In, MarshalAs(UnmanagedType.IDispatch)] object pDimDiv);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000b)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object power([In] int lVal);
		
		[DispId(0x6002000c)]
		bool Modified
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000c)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000c)]
			[param: In]
			set;
		}
		
		/// <summary>
		/// Parent crosses as an IDispatch pointer in both directions, so any object assigned to it
		/// must be COM-visible.
		/// </summary>
		[DispId(0x6002000e)]
		object Parent
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000e)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000e)]
			[param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}
		
		[DispId(0x60020010)]
		object Units
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020010)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		
		/// <summary>
		/// DefaultUnit is marshalled as a VARIANT rather than an interface. The getter's object may
		/// therefore hold whatever the VARIANT carries, so callers should check its runtime type
		/// before casting.
		/// </summary>
		[DispId(0x60020011)]
		object DefaultUnit
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020011)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020011)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}
		
		/// <summary>
		/// Both unit names cross as BSTRs, and the reply is an IDispatch reference surfaced as
		/// object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020013)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object PreferredUnit([In, MarshalAs(UnmanagedType.BStr)] string bstrPrefUnit, [In, MarshalAs(UnmanagedType.BStr)] string brstStorageUnit);
		
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020014)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object sqrt();
		
		[DispId(0x60020015)]
		int DimFlags
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020015)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020015)]
			[param: In]
			set;
		}
		
		/// <summary>
		/// Unlike mul and div, Clone is typed: its result is marshalled as an interface pointer and
		/// surfaced as CDimension.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020017)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CDimension Clone();
		
		[DispId(0x60020018)]
		int DatabaseId
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020018)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020018)]
			[param: In]
			set;
		}
	}
	
	/// <summary>
	/// The same layout rule as IDimension applies: declaration order is slot order, and Name with
	/// DispId 0 is the default member.
	/// </summary>
	[ComImport, Guid("4343C358-7D8E-4E4B-8B4B-B3E984A5B10E"),
	DefaultMember("Name")]
	public interface IUnit
	{
		[DispId(0)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// ScaleFactor, Offset and DbRef are single-precision floats holding about seven
		/// significant digits, so a value such as 0.1 is stored as the nearest float, roughly
		/// 0.100000001, not exactly.
		/// </summary>
		[DispId(0x60020002)]
		float ScaleFactor
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020002)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020002)]
			[param: In]
			set;
		}
		
		[DispId(0x60020004)]
		float Offset
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020004)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020004)]
			[param: In]
			set;
		}
		
		[DispId(0x60020006)]
		float DbRef
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020006)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020006)]
			[param: In]
			set;
		}
		
		[DispId(0x60020008)]
		bool Default
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020008)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020008)]
			[param: In]
			set;
		}
		
		/// <summary>
		/// Modified is writable on both interfaces, so managed code can set it and clear it.
		/// </summary>
		[DispId(0x6002000e)]
		bool Modified
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000e)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6002000e)]
			[param: In]
			set;
		}
		
		[DispId(0x60020010)]
		object Parent
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020010)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60020010)]
			[param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}
	}
}
