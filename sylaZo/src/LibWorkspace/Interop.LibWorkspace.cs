/*
 * Declares a COM interface through which managed code drives a native measurement object. Every
 * accessor and method is an InternalCall with no managed body, so each call goes to the COM object
 * behind the runtime-callable wrapper. Strings cross as BSTRs, object values as VARIANTs, and
 * measurement and collection types as COM interface pointers. Because no member uses PreserveSig,
 * a failing HRESULT becomes a managed exception and the native out value becomes the return value.
 * Early-bound calls bind by vtable position, so members must keep their declared order, with none
 * inserted or removed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LibWorkspace
{
    /// <summary>
    /// ComImport with this Guid lets the runtime QueryInterface a native object for this interface,
    /// and a cast from a wrapper that does not support it throws InvalidCastException. With no
    /// InterfaceType attribute the interface is treated as dual. Early-bound calls go through
    /// vtable slots in declaration order, each property's getter before its setter, while the
    /// DispIds serve late-bound IDispatch callers.
    /// </summary>
    [ComImport]
    [Guid("3322A2C8-1124-4309-851C-84FA2938578B")]
    public interface IMeasurement
    {
        /// <summary>
        /// Getter and setter share DispId 0, which IDispatch treats as the default member.
        /// Late-bound code that reads or assigns the object itself, without naming a member, lands
        /// on Name.
        /// </summary>
        [DispId(0)]
        string Name
        {
            // The returned BSTR is turned into a managed string and the native copy is freed by
            // the marshaler, so callers hold only the managed string.
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            get;
            // The managed value is converted into a new BSTR for the duration of the call, and a
            // null string is passed as a null BSTR.
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            set;
        }

        /// <summary>
        /// Declared as explicit get_/set_ methods, not a property, because the setter takes its
        /// VARIANT by reference, which a C# property setter cannot express. SpecialName marks them
        /// as accessors in metadata, but C# callers still invoke them as ordinary methods.
        /// </summary>
        [SpecialName]
        [DispId(1610743810)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_FunctionType();

        /// <summary>
        /// Because the interface is ComImport, C# lets callers omit ref here and passes a
        /// temporary. The In attribute keeps the marshaler from copying the VARIANT back after the
        /// call, so the caller's value is unchanged either way.
        /// </summary>
        [SpecialName]
        [DispId(1610743810)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_FunctionType(
          [In]
          [MarshalAs(UnmanagedType.Struct)]
          ref object pType);

        /// <summary>
        /// Like every read-write property in this interface, the getter and setter share one DispId
        /// but occupy two separate vtable slots.
        /// </summary>
        [DispId(1610743812)]
        string Response
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743812)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743812)]
            set;
        }

        /// <summary>
        /// int is blittable, so it needs no MarshalAs and is passed as a 32-bit value in both
        /// directions.
        /// </summary>
        [DispId(1610743814)]
        int ResponseChannel
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743814)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743814)]
            set;
        }

        /// <summary>
        /// Another BSTR pair. Assigning null passes a null BSTR, which native code may treat
        /// differently from an empty string.
        /// </summary>
        [DispId(1610743816)]
        string Reference
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743816)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743816)]
            set;
        }

        /// <summary>
        /// A plain 32-bit value, like ResponseChannel. No range is checked on the managed side
        /// before it reaches the native setter.
        /// </summary>
        [DispId(1610743818)]
        int ReferenceChannel
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743818)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743818)]
            set;
        }

        /// <summary>
        /// The axis type travels as a VARIANT, so the getter returns whatever boxed value the
        /// native side supplies. Callers should test its runtime type before unboxing, since a
        /// mismatched cast throws InvalidCastException.
        /// </summary>
        [DispId(1610743820)]
        object XAxisType
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743820)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743820)]
            set;
        }

        /// <summary>
        /// float crosses as a 4-byte single. Nothing on the managed side limits the value, so NaN
        /// or infinity reaches the native setter unchanged.
        /// </summary>
        [DispId(1610743822)]
        float XStart
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743822)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743822)]
            set;
        }

        /// <summary>
        /// Same single-precision pair as XStart. It has its own DispId, so late-bound code must use
        /// this member name to reach it.
        /// </summary>
        [DispId(1610743824)]
        float XIncrement
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743824)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743824)]
            set;
        }

        /// <summary>
        /// String property marshaled as BSTR in both directions, with the same null handling as
        /// Name.
        /// </summary>
        [DispId(1610743826)]
        string XDimension
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743826)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743826)]
            set;
        }

        /// <summary>
        /// The Y counterpart of XDimension, with an identical signature and its own DispId.
        /// </summary>
        [DispId(1610743828)]
        string YDimension
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743828)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743828)]
            set;
        }

        /// <summary>
        /// Storage unit strings for X and Y are plain BSTR pairs here. The V2 setters further down
        /// take a unit table object in addition to the string.
        /// </summary>
        [DispId(1610743830)]
        string StorageUnitX
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743830)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743830)]
            set;
        }

        [DispId(1610743832)]
        string StorageUnitY
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743832)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743832)]
            set;
        }

        /// <summary>
        /// The only C# indexer on the interface, exposed in metadata under the name X. C# supports
        /// a single indexer name per type and no named indexed properties, which is why YReal,
        /// YImag and the user-unit values appear as get_/set_ methods. m[i] reads and m[i] = v
        /// writes. Index goes to native code without any managed bounds check.
        /// </summary>
        [IndexerName("X")]
        [DispId(1610743834)]
        float this[[In] int Index]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743834)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743834)]
            set;
        }

        /// <summary>
        /// If the VARIANT holds a SAFEARRAY, the marshaler returns a managed array, with a
        /// one-dimensional zero-based SAFEARRAY becoming a T[], and the caller must cast it. The
        /// setter accepts a boxed managed array, which is converted the other way.
        /// </summary>
        [DispId(1610743836)]
        object XArray
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743836)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743836)]
            set;
        }

        /// <summary>
        /// Per-sample access keyed by an int Index. get_YImag, get_Amplitude and get_Phase share
        /// this shape, and each call is a separate COM round trip.
        /// </summary>
        [SpecialName]
        [DispId(1610743838)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_YReal([In] int Index);

        /// <summary>
        /// The value comes after the index. Writing many samples one at a time costs one call each,
        /// while SetYValues, WriteYRealArray and the SafeArray writers take a count and move a
        /// block per call.
        /// </summary>
        [SpecialName]
        [DispId(1610743838)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_YReal([In] int Index, [In] float pReal);

        /// <summary>
        /// The imaginary-part accessor pair has the same index-then-value layout as the real-part
        /// pair above.
        /// </summary>
        [SpecialName]
        [DispId(1610743840)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_YImag([In] int Index);

        [SpecialName]
        [DispId(1610743840)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_YImag([In] int Index, [In] float pImag);

        /// <summary>
        /// Only a getter is declared for Amplitude, so it is read-only through this interface.
        /// </summary>
        [SpecialName]
        [DispId(1610743842)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_Amplitude([In] int Index);

        /// <summary>
        /// Also getter-only, with its own DispId. There is no set_Phase, so it cannot be assigned.
        /// </summary>
        [SpecialName]
        [DispId(1610743843)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_Phase([In] int Index);

        /// <summary>
        /// Read-only VARIANT. Unlike XArray it has no setter, so whole-array writes go through
        /// YArray or the put_/Write SafeArray methods.
        /// </summary>
        [DispId(1610743844)]
        object YRealArray
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743844)]
            get;
        }

        /// <summary>
        /// Read-only counterpart of YRealArray for imaginary parts, returned as a VARIANT the
        /// caller must cast.
        /// </summary>
        [DispId(1610743845)]
        object YImagArray
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743845)]
            get;
        }

        /// <summary>
        /// Loads Y data in one call. RealValues and ImagData are VARIANTs passed by reference but
        /// marked In, so nothing is copied back to the caller. Size is a separate int, so it is not
        /// derived from the arrays on the managed side. Dimension is passed as a BSTR.
        /// </summary>
        [DispId(1610743846)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void YArray(
          [In]
          [MarshalAs(UnmanagedType.Struct)]
          ref object RealValues,
          [In] int Size,
          [In]
          [MarshalAs(UnmanagedType.Struct)]
          ref object ImagData,
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string Dimension);

        /// <summary>
        /// Indexed like the X indexer but under its own DispId, so the same Index can be read
        /// through either member.
        /// </summary>
        [SpecialName]
        [DispId(1610743847)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_XInUserUnit([In] int Index);

        /// <summary>
        /// Setter for one X value in user units, with the same index-then-value order as set_YReal.
        /// </summary>
        [SpecialName]
        [DispId(1610743847)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_XInUserUnit([In] int Index, [In] float pfVal);

        /// <summary>
        /// Whole-array form of the user-unit X values, returned as a VARIANT.
        /// </summary>
        [SpecialName]
        [DispId(1610743849)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_XArrayInUserUnit();

        /// <summary>
        /// Takes the array by reference as an In-only VARIANT. Omitting ref in C# is allowed here,
        /// and nothing is copied back.
        /// </summary>
        [SpecialName]
        [DispId(1610743849)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_XArrayInUserUnit(
          [In]
          [MarshalAs(UnmanagedType.Struct)]
          ref object pvarData);

        /// <summary>
        /// Single real Y value in user units, indexed like get_YReal.
        /// </summary>
        [SpecialName]
        [DispId(1610743851)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_YRealInUserUnit([In] int Index);

        /// <summary>
        /// Setter paired with get_YRealInUserUnit through a shared DispId.
        /// </summary>
        [SpecialName]
        [DispId(1610743851)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_YRealInUserUnit([In] int Index, [In] float pfVal);

        /// <summary>
        /// Whole-array real Y values in user units. No imaginary user-unit counterpart is declared.
        /// </summary>
        [SpecialName]
        [DispId(1610743853)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_YRealArrayInUserUnit();

        /// <summary>
        /// Array setter following the same In-only ref VARIANT pattern as set_XArrayInUserUnit.
        /// </summary>
        [SpecialName]
        [DispId(1610743853)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_YRealArrayInUserUnit(
          [In]
          [MarshalAs(UnmanagedType.Struct)]
          ref object pvarData);

        /// <summary>
        /// Read-write int. Nothing here ties it to the length of the arrays returned by XArray or
        /// YRealArray.
        /// </summary>
        [DispId(1610743855)]
        int Size
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743855)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743855)]
            set;
        }

        /// <summary>
        /// In COM interop a bool defaults to VARIANT_BOOL, so true crosses as -1 and false as 0,
        /// with no MarshalAs needed.
        /// </summary>
        [DispId(1610743857)]
        bool Complex
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743857)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743857)]
            set;
        }

        /// <summary>
        /// VARIANT-typed, like XAxisType and WindowType, so the type of value it holds is known
        /// only at run time.
        /// </summary>
        [DispId(1610743859)]
        object AveragingType
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743859)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743859)]
            set;
        }

        /// <summary>
        /// Single-precision value passed unchanged to the native setter.
        /// </summary>
        [DispId(1610743861)]
        float AveragingParameter
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743861)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743861)]
            set;
        }

        /// <summary>
        /// Plain int pair. Zero or negative values are not rejected on the managed side.
        /// </summary>
        [DispId(1610743863)]
        int Averages
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743863)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743863)]
            set;
        }

        /// <summary>
        /// float pair. No range is enforced here, so any single-precision value is forwarded.
        /// </summary>
        [DispId(1610743865)]
        float Overlap
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743865)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743865)]
            set;
        }

        /// <summary>
        /// Another VARIANT property. Reading it may return a different boxed type than the one
        /// assigned, so compare by value rather than by reference.
        /// </summary>
        [DispId(1610743867)]
        object WindowType
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743867)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743867)]
            set;
        }

        /// <summary>
        /// Single-precision value passed alongside WindowType with no managed coupling between the
        /// two.
        /// </summary>
        [DispId(1610743869)]
        float WindowParameter
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743869)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743869)]
            set;
        }

        /// <summary>
        /// DateTime is marshaled as an OLE Automation DATE, a double day count. The value coming
        /// back has Kind Unspecified whatever Kind was set, and ticks finer than a millisecond may
        /// not survive the round trip.
        /// </summary>
        [DispId(1610743871)]
        DateTime MeasurementTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743871)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743871)]
            set;
        }

        /// <summary>
        /// The following string properties, through UserId, are independent BSTR pairs, each with
        /// its own DispId and the same null handling.
        /// </summary>
        [DispId(1610743873)]
        string TestId
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743873)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743873)]
            set;
        }

        [DispId(1610743875)]
        string FunctionQualifier
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743875)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743875)]
            set;
        }

        [DispId(1610743877)]
        string AcousticWeighting
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743877)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743877)]
            set;
        }

        [DispId(1610743879)]
        string Environment
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743879)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743879)]
            set;
        }

        [DispId(1610743881)]
        string UserId
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743881)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743881)]
            set;
        }

        /// <summary>
        /// Read-only, with the pointer wrapped in a runtime-callable wrapper. The native reference
        /// is released when that wrapper is finalized or when Marshal.ReleaseComObject is called on
        /// it.
        /// </summary>
        [DispId(1610743883)]
        CParameters Parameters
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743883)]
            get;
        }

        /// <summary>
        /// Named lookup keyed by a BSTR. With PropertyPut, PropertiesCount and get_PropertyName, a
        /// caller can walk the names and values. This declaration does not fix whether the index is
        /// zero- or one-based.
        /// </summary>
        [SpecialName]
        [DispId(1610743884)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Property([In] [MarshalAs(UnmanagedType.BStr)] string bstrName);

        /// <summary>
        /// The put half is an ordinary method, not set_Property, so it has a different DispId from
        /// get_Property and late-bound code sees the two as separate members.
        /// </summary>
        [DispId(1610743885)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PropertyPut(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string bstrFunctName,
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string bstrValue);

        /// <summary>
        /// Getter-only count. Its value determines how many names get_PropertyName can be asked
        /// for.
        /// </summary>
        [DispId(1610743886)]
        int PropertiesCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743886)]
            get;
        }

        [SpecialName]
        [DispId(1610743887)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PropertyName([In] int lIndex);

        /// <summary>
        /// Maps an int to a BSTR result. The managed side accepts any int.
        /// </summary>
        [DispId(1610743888)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Translate([In] int lID);

        /// <summary>
        /// Takes a format string and returns a string, both as BSTRs.
        /// </summary>
        [DispId(1610743889)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Clip([In] [MarshalAs(UnmanagedType.BStr)] string bstrFormat);

        /// <summary>
        /// Marshaled as IDispatch both ways, so the managed type is just object. Callers must cast
        /// the result to a known interface, or use dynamic, to call it. Any IDispatch-capable
        /// object can be assigned.
        /// </summary>
        [DispId(1610743890)]
        object Parent
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743890)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743890)]
            set;
        }

        /// <summary>
        /// Plain bool pair, marshaled as VARIANT_BOOL.
        /// </summary>
        [DispId(1610743892)]
        bool MODIFIED
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743892)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743892)]
            set;
        }

        /// <summary>
        /// The result comes back as a CMeasurement interface pointer in a new wrapper. Releasing
        /// that wrapper does not release this object.
        /// </summary>
        [DispId(1610743894)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Clone();

        /// <summary>
        /// Type is Optional and passed by reference. A C# caller may leave it out, in which case
        /// the compiler supplies Missing.Value, which marshals as a VARIANT marking the argument as
        /// not supplied.
        /// </summary>
        [DispId(1610743895)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Add(
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement Object2,
          [In]
          [Optional]
          [MarshalAs(UnmanagedType.Struct)]
          ref object Type);

        /// <summary>
        /// The other operand is passed as an interface pointer. A null argument reaches native code
        /// as a null pointer rather than failing in managed code.
        /// </summary>
        [DispId(1610743896)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Subtract(
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement Object2);

        /// <summary>
        /// Same shape as Subtract: one CMeasurement operand in, one CMeasurement out.
        /// </summary>
        [DispId(1610743897)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Multiply(
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement Object2);

        /// <summary>
        /// Binary operation with the same marshaling as Subtract. Any failing HRESULT, whatever its
        /// cause, surfaces as an exception.
        /// </summary>
        [DispId(1610743898)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Divide(
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement Object2);

        /// <summary>
        /// Parameterless and returns a CMeasurement. Any settings it relies on can only come from
        /// this object's own state.
        /// </summary>
        [DispId(1610743899)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Fft();

        /// <summary>
        /// Parameterless unary operation returning a CMeasurement interface.
        /// </summary>
        [DispId(1610743900)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement ComplexConjugate();

        /// <summary>
        /// Takes a second measurement, like the arithmetic operators above.
        /// </summary>
        [DispId(1610743901)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Psd(
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement Object2);

        /// <summary>
        /// Unlike Add, Type here is passed by value and is not Optional, so callers must always
        /// supply it. A boxed value or Type.Missing both marshal as a VARIANT.
        /// </summary>
        [DispId(1610743902)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Frf(
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement AutoPower,
          [In]
          [MarshalAs(UnmanagedType.Struct)]
          object Type);

        /// <summary>
        /// Two measurement operands in addition to this one, both marshaled as interface pointers.
        /// </summary>
        [DispId(1610743903)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Coherence(
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement AutoPower1,
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement AutoPower2);

        /// <summary>
        /// Parameterless, with any options read from this object's own state.
        /// </summary>
        [DispId(1610743904)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Window();

        /// <summary>
        /// Parameterless constructor-like call that returns a CMeasurement interface.
        /// </summary>
        [DispId(1610743905)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement WhiteNoise();

        /// <summary>
        /// The scalar crosses as a single float. ScalarAdd has the same shape.
        /// </summary>
        [DispId(1610743906)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement ScalarMultiply([In] float Scalar);

        /// <summary>
        /// Single-float operand with the same marshaling as ScalarMultiply.
        /// </summary>
        [DispId(1610743907)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement ScalarAdd([In] float Scalar);

        /// <summary>
        /// The real and imaginary parts are two separate floats, real first. InPlaceComplexMultiply
        /// takes the same pair but returns nothing.
        /// </summary>
        [DispId(1610743908)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement ComplexMultiply([In] float RealPart, [In] float ImaginaryPart);

        /// <summary>
        /// Same two-float order as ComplexMultiply: real part first, then imaginary.
        /// </summary>
        [DispId(1610743909)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement ComplexAdd([In] float RealPart, [In] float ImaginaryPart);

        /// <summary>
        /// Parameterless, returning a CMeasurement, like Differentiate.
        /// </summary>
        [DispId(1610743910)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Integrate();

        /// <summary>
        /// Parameterless, with the same shape as Integrate.
        /// </summary>
        [DispId(1610743911)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Differentiate();

        /// <summary>
        /// The float is the method's out value. The runtime checks the HRESULT and throws on
        /// failure, so no sentinel value signals an error.
        /// </summary>
        [DispId(1610743912)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float Rms();

        /// <summary>
        /// Class count and bounds go through unchecked. A count of zero or a minimum above the
        /// maximum reaches native code as given.
        /// </summary>
        [DispId(1610743913)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Histogram([In] int NumberOfClasses, [In] float MinimumValue, [In] float MaximumValue);

        /// <summary>
        /// Returns nothing and takes the histogram as an interface pointer, so any result can only
        /// show up in the state of the objects involved.
        /// </summary>
        [DispId(1610743914)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void HistogramAdd(
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement pObjHistogram);

        /// <summary>
        /// Held as an IDispatch object, unlike the string XDimension. Both forms can be read and
        /// set independently through their own DispIds.
        /// </summary>
        [DispId(1610743915)]
        object XdDimension
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743915)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743915)]
            set;
        }

        /// <summary>
        /// IDispatch-typed Y counterpart of XdDimension.
        /// </summary>
        [DispId(1610743917)]
        object YdDimension
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743917)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743917)]
            set;
        }

        /// <summary>
        /// Parameterless, like Integrate, but under its own DispId.
        /// </summary>
        [DispId(1610743919)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement SumIntegrate();

        /// <summary>
        /// Parameterless counterpart with the same CMeasurement result.
        /// </summary>
        [DispId(1610743920)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement SumDifferentiate();

        /// <summary>
        /// Any int exponent, including zero or a negative value, is passed unchecked.
        /// </summary>
        [DispId(1610743921)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement jwn([In] int exponent);

        /// <summary>
        /// Two floats with no MarshalAs, passed by value in the order declared.
        /// </summary>
        [DispId(1610743922)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement AcousticIntensity(
          [In]
          float MicrophoneSpacing,
          [In]
          float MediumDensity);

        /// <summary>
        /// Single-precision read-write pair.
        /// </summary>
        [DispId(1610743923)]
        float Order
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743923)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743923)]
            set;
        }

        /// <summary>
        /// Single-precision read-write pair. Values are not clamped on the managed side.
        /// </summary>
        [DispId(1610743925)]
        float RPM
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743925)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743925)]
            set;
        }

        [DispId(1610743927)]
        float Z
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743927)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743927)]
            set;
        }

        /// <summary>
        /// IDispatch-typed, like XdDimension and YdDimension.
        /// </summary>
        [DispId(1610743929)]
        object ZdDimension
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743929)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743929)]
            set;
        }

        /// <summary>
        /// String pair paired by name with ZdDimension, each under its own DispId.
        /// </summary>
        [DispId(1610743931)]
        string ZDimension
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743931)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743931)]
            set;
        }

        /// <summary>
        /// Single-precision value, forwarded to the native setter as is.
        /// </summary>
        [DispId(1610743933)]
        float BandwidthCorrectionFactor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743933)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743933)]
            set;
        }

        /// <summary>
        /// Takes the weighting type as a BSTR and returns a new measurement interface.
        /// </summary>
        [DispId(1610743935)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement WeightingFunction([In] [MarshalAs(UnmanagedType.BStr)] string bstrWeightingType);

        /// <summary>
        /// Plain int pair.
        /// </summary>
        [DispId(1610743936)]
        int Power
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743936)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743936)]
            set;
        }

        /// <summary>
        /// Read-only interface pointer, wrapped like Parameters.
        /// </summary>
        [DispId(1610743938)]
        CFields Fields
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743938)]
            get;
        }

        /// <summary>
        /// The InPlace methods return void, unlike the operators above that return a CMeasurement,
        /// so any effect can only be observed through this object's own members.
        /// </summary>
        [DispId(1610743939)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InPlaceEnergySpectralDensity();

        /// <summary>
        /// Parameterless and void, like the other InPlace calls.
        /// </summary>
        [DispId(1610743940)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InPlaceProbabilityDensity();

        /// <summary>
        /// Void and parameterless. Fft, by contrast, returns a CMeasurement.
        /// </summary>
        [DispId(1610743941)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InPlaceComplexFourierTransform();

        /// <summary>
        /// Same real-then-imaginary float order as ComplexMultiply, but nothing is returned.
        /// </summary>
        [DispId(1610743942)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InPlaceComplexMultiply([In] float fReal, [In] float fImag);

        /// <summary>
        /// pfReal and pfImag are single floats passed by reference, so native code receives a
        /// pointer to each. Passing ref arr[0] pins that float[] for the call and exposes its later
        /// elements too. When arrays are used, each should hold at least lSamples elements from the
        /// passed element to match the count given.
        /// </summary>
        [DispId(1610743943)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetYValues(
          [In] int lOffset,
          [In] int lSamples,
          [In] ref float pfReal,
          [In] ref float pfImag);

        /// <summary>
        /// Same layout as SetYValues but In/Out. Because float is blittable, the ref points at the
        /// caller's pinned memory, so values written by native code appear directly in the caller's
        /// arrays.
        /// </summary>
        [DispId(1610743944)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetYValues(
          [In] int lOffset,
          [In] int lSamples,
          [In] [Out] ref float pfReal,
          [In] [Out] ref float pfImag);

        /// <summary>
        /// The source measurement is passed as an interface pointer. Nothing is returned.
        /// </summary>
        [DispId(1610743945)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Copy(
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement pObject);

        /// <summary>
        /// Start and point count are plain ints. Nothing checks on the managed side that they fit
        /// within FileSamples.
        /// </summary>
        [DispId(1610743946)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReadData([In] int lStart, [In] int lPoints);

        /// <summary>
        /// bool pair, marshaled as VARIANT_BOOL.
        /// </summary>
        [DispId(1610743947)]
        bool IsUncompleted
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743947)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743947)]
            set;
        }

        /// <summary>
        /// Plain int pair, independent of Size on the managed side.
        /// </summary>
        [DispId(1610743949)]
        int FileSamples
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743949)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743949)]
            set;
        }

        /// <summary>
        /// Five inputs in this order: file name, a bool flag, two BSTR names, then an int. Keeping
        /// the argument order matters, because the three strings have the same type and a swap
        /// would not be caught at compile time.
        /// </summary>
        [DispId(1610743951)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Location(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string bstrFilename,
          [In]
          bool bProjectFile,
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string bstrStgWorkspaceName,
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string bstrStgName,
          [In]
          int lVersionNumber);

        /// <summary>
        /// Parameterless and void.
        /// </summary>
        [DispId(1610743952)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Optimize();

        /// <summary>
        /// bool pair, kept under its declared name.
        /// </summary>
        [DispId(1610743953)]
        bool IsUsefullData
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743953)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743953)]
            set;
        }

        /// <summary>
        /// Single-precision read-write pair.
        /// </summary>
        [DispId(1610743955)]
        float CompressionFactor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743955)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743955)]
            set;
        }

        /// <summary>
        /// Read-only collection interface, wrapped like Parameters and Fields.
        /// </summary>
        [DispId(1610743957)]
        CMeasurements Measurements
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743957)]
            get;
        }

        /// <summary>
        /// Its type carries no MarshalAs, so it uses the default marshaling for mmRangeInfo in both
        /// directions.
        /// </summary>
        [DispId(1610743958)]
        mmRangeInfo OVERLOAD
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743958)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743958)]
            set;
        }

        /// <summary>
        /// Read-only interface pointer.
        /// </summary>
        [DispId(1610743960)]
        CSignalRange SignalRange
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743960)]
            get;
        }

        /// <summary>
        /// Index-bounded variant of Rms. Start and end are passed unchecked, so a start past the
        /// end reaches native code as is.
        /// </summary>
        [DispId(1610743961)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float Rms2([In] int StartIndex, [In] int EndIndex);

        /// <summary>
        /// fValues is the first of cValues floats passed by pointer. lDataOffset is a separate int,
        /// so the position inside the managed array is chosen by which element the caller passes.
        /// </summary>
        [DispId(1610743962)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReadYRealArray([In] ref float fValues, [In] int cValues, [In] int lDataOffset);

        /// <summary>
        /// Same pointer, count and offset layout as ReadYRealArray. A caller choosing between it
        /// and WriteYRealSafeArray picks a raw pointer or a VARIANT array.
        /// </summary>
        [DispId(1610743963)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void WriteYRealArray([In] ref float fValues, [In] int cValues, [In] int lDataOffset);

        /// <summary>
        /// BSTR pair.
        /// </summary>
        [DispId(1610743964)]
        string ClsidLoader
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743964)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743964)]
            set;
        }

        /// <summary>
        /// BSTR pair.
        /// </summary>
        [DispId(1610743966)]
        string ChannelFileID
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743966)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743966)]
            set;
        }

        /// <summary>
        /// bool pair, kept under its declared name.
        /// </summary>
        [DispId(1610743968)]
        bool CheckOnUnicId
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743968)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743968)]
            set;
        }

        /// <summary>
        /// Read-only interface pointer.
        /// </summary>
        [DispId(1610743970)]
        CDataBlocks DataBlocks
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743970)]
            get;
        }

        /// <summary>
        /// BSTR pair. DatabaseId and WorkspaceId below are separate properties.
        /// </summary>
        [DispId(1610743971)]
        string Id
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743971)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743971)]
            set;
        }

        /// <summary>
        /// X-only block writer shaped like SetYValues, with one ref float instead of two.
        /// </summary>
        [DispId(1610743973)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetXValues(
          [In] int lOffset,
          [In] int lSamples,
          [In] ref float pfX);

        /// <summary>
        /// In/Out counterpart of SetXValues. Native writes land directly in the caller's pinned
        /// float memory.
        /// </summary>
        [DispId(1610743974)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetXValues(
          [In] int lOffset,
          [In] int lSamples,
          [In] [Out] ref float pfX);

        /// <summary>
        /// Takes an mmOctave value. The same type backs the octaveType property near the end.
        /// </summary>
        [DispId(1610743975)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Octave([In] mmOctave octaveType);

        /// <summary>
        /// BSTR pair, distinct from OriginWorkspace and WorkspaceId.
        /// </summary>
        [DispId(1610743976)]
        string Workspace
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743976)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743976)]
            set;
        }

        /// <summary>
        /// BSTR pair.
        /// </summary>
        [DispId(1610743978)]
        string Tag
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743978)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743978)]
            set;
        }

        /// <summary>
        /// Takes the source as an interface pointer, like Copy, under its own DispId.
        /// </summary>
        [DispId(1610743980)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyHeader(
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement pObject);

        /// <summary>
        /// BSTR pair.
        /// </summary>
        [DispId(1610743981)]
        string MeasShmLink
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743981)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743981)]
            set;
        }

        /// <summary>
        /// Parameterless and returns a CMeasurement.
        /// </summary>
        [DispId(1610743982)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement sqr();

        /// <summary>
        /// Adds an int Scale to Rms2's index range. All three ints pass through unchecked.
        /// </summary>
        [DispId(1610743983)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float Rms3([In] int StartIndex, [In] int EndIndex, [In] int Scale);

        /// <summary>
        /// Uses the default marshaling for mmInputUsage.
        /// </summary>
        [DispId(1610743984)]
        mmInputUsage Usage
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743984)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743984)]
            set;
        }

        /// <summary>
        /// BSTR pair.
        /// </summary>
        [DispId(1610743987)]
        string SoftwareRevision
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743987)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743987)]
            set;
        }

        /// <summary>
        /// Single measurement operand, returning a CMeasurement.
        /// </summary>
        [DispId(1610743989)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Concatenate(
          [In]
          [MarshalAs(UnmanagedType.Interface)]
          CMeasurement Object2);

        /// <summary>
        /// Block size is an int passed unchecked, so zero or negative values reach native code.
        /// </summary>
        [DispId(1610743990)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement Compress([In] int lCompressBlocksize);

        /// <summary>
        /// Getter with a BSTR argument and an IDispatch result. It is an indexed accessor, so C#
        /// exposes it as a method.
        /// </summary>
        [SpecialName]
        [DispId(1610743991)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object get_LinearUnitYd([In] [MarshalAs(UnmanagedType.BStr)] string bstrPreferredUnit);

        /// <summary>
        /// Read-only string with no setter declared.
        /// </summary>
        [DispId(1610743992)]
        string LinearUnitY
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743992)]
            get;
        }

        /// <summary>
        /// Reads a section as a VARIANT, selected by offset and sample count. The matching writer
        /// is put_YRealSectionArray, a plain method with a different DispId that returns bool.
        /// </summary>
        [SpecialName]
        [DispId(1610743993)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_YRealSectionArray([In] int lOffset, [In] int lSamples);

        /// <summary>
        /// Same offset and count shape as get_YRealSectionArray, for imaginary parts.
        /// </summary>
        [SpecialName]
        [DispId(1610743994)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_YImagSectionArray([In] int lOffset, [In] int lSamples);

        /// <summary>
        /// X section reader paired by name with put_XSectionArray.
        /// </summary>
        [SpecialName]
        [DispId(1610743995)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_XSectionArray([In] int lOffset, [In] int lSamples);

        /// <summary>
        /// Returns a new wrapper, like Clone. CloneHeaderOnlyV2 and CloneV2 add a unit table
        /// argument.
        /// </summary>
        [DispId(1610743996)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement CloneHeaderOnly();

        /// <summary>
        /// bool pair, marshaled as VARIANT_BOOL.
        /// </summary>
        [DispId(1610743997)]
        bool DataAvailable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743997)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743997)]
            set;
        }

        /// <summary>
        /// BSTR pair.
        /// </summary>
        [DispId(1610743999)]
        string OriginWorkspace
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743999)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743999)]
            set;
        }

        /// <summary>
        /// Single-precision pair, kept under its declared name.
        /// </summary>
        [DispId(1610744001)]
        float dBRef
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744001)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744001)]
            set;
        }

        /// <summary>
        /// Single-precision pair.
        /// </summary>
        [DispId(1610744003)]
        float ForceExponentialParameter
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744003)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744003)]
            set;
        }

        /// <summary>
        /// The bool is the method's out value, and a failing HRESULT still throws. A false result
        /// and an exception are therefore separate outcomes the caller must handle separately.
        /// </summary>
        [DispId(1610744005)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LoadXmlHeader(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string bstrXmlFilename);

        /// <summary>
        /// Same lStart and lPoints shape as ReadData, under its own DispId.
        /// </summary>
        [DispId(1610744006)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReadDataSOT([In] int lStart, [In] int lPoints);

        /// <summary>
        /// An int followed by two floats, passed unchecked even if the start value exceeds the end.
        /// </summary>
        [DispId(1610744007)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReadDataSOV([In] int lCompression, [In] float fXStart, [In] float fXEnd);

        /// <summary>
        /// Read-only, with the result typed as IDispatch.
        /// </summary>
        [DispId(1610744008)]
        object YRealArrayPointer
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744008)]
            get;
        }

        /// <summary>
        /// Four values passed by reference, two as BSTRs and two as ints, all marked In. Y and Z
        /// share this exact signature.
        /// </summary>
        [DispId(1610744009)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void XDimensionInfo(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          ref string pbstrName,
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          ref string pbstrFormula,
          [In]
          ref int plDimFlags,
          [In]
          ref int plDatabaseID);

        /// <summary>
        /// Same four-argument layout as XDimensionInfo.
        /// </summary>
        [DispId(1610744010)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void YDimensionInfo(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          ref string pbstrName,
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          ref string pbstrFormula,
          [In]
          ref int plDimFlags,
          [In]
          ref int plDatabaseID);

        /// <summary>
        /// Same four-argument layout as XDimensionInfo.
        /// </summary>
        [DispId(1610744011)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ZDimensionInfo(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          ref string pbstrName,
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          ref string pbstrFormula,
          [In]
          ref int plDimFlags,
          [In]
          ref int plDatabaseID);

        /// <summary>
        /// Each shared-memory call takes the name as a BSTR and returns a bool out value.
        /// Exceptions still signal failing HRESULTs.
        /// </summary>
        [DispId(1610744012)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SaveToSharedMemory(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string SharedMemoryName);

        /// <summary>
        /// varHeaderOnly is Optional by-ref. When omitted, C# passes Missing.Value, as in Add.
        /// </summary>
        [DispId(1610744013)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LoadFromSharedMemory(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string SharedMemoryName,
          [In]
          [Optional]
          [MarshalAs(UnmanagedType.Struct)]
          ref object varHeaderOnly);

        /// <summary>
        /// Takes the same name string as SaveToSharedMemory and LoadFromSharedMemory.
        /// </summary>
        [DispId(1610744014)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CloseSharedMemory(
          [In]
          [MarshalAs(UnmanagedType.BStr)]
          string SharedMemoryName);

        /// <summary>
        /// BSTR pair.
        /// </summary>
        [DispId(1610744015)]
        string DatabaseId
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744015)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744015)]
            set;
        }

        /// <summary>
        /// BSTR pair.
        /// </summary>
        [DispId(1610744017)]
        string WorkspaceId
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744017)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744017)]
            set;
        }

        /// <summary>
        /// Real-only block reader. It takes one In/Out ref float, so it fills the caller's pinned
        /// memory without needing an imaginary buffer.
        /// </summary>
        [DispId(1610744019)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetYRealValues(
          [In] int lOffset,
          [In] int lSamples,
          [In] [Out] ref float pfReal);

        /// <summary>
        /// Imaginary-only counterpart of GetYRealValues.
        /// </summary>
        [DispId(1610744020)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetYImagValues(
          [In] int lOffset,
          [In] int lSamples,
          [In] [Out] ref float pfImag);

        /// <summary>
        /// BSTR pair.
        /// </summary>
        [DispId(1610744021)]
        string VirtualDatabaseName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744021)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744021)]
            set;
        }

        /// <summary>
        /// Setter-only accessor with two arguments: a BSTR and then an IDispatch object. No
        /// get_XDimensionV2 is declared.
        /// </summary>
        [SpecialName]
        [DispId(1610744023)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_XDimensionV2([In] [MarshalAs(UnmanagedType.BStr)] string dim, [In] [MarshalAs(UnmanagedType.IDispatch)] object p1);

        /// <summary>
        /// Same string-then-object order as set_XDimensionV2.
        /// </summary>
        [SpecialName]
        [DispId(1610744024)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_YDimensionV2([In] [MarshalAs(UnmanagedType.BStr)] string dim, [In] [MarshalAs(UnmanagedType.IDispatch)] object p1);

        /// <summary>
        /// Same string-then-object order as set_XDimensionV2.
        /// </summary>
        [SpecialName]
        [DispId(1610744025)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_ZDimensionV2([In] [MarshalAs(UnmanagedType.BStr)] string dim, [In] [MarshalAs(UnmanagedType.IDispatch)] object p1);

        /// <summary>
        /// Getter taking the unit table as an IDispatch argument and returning an IDispatch object.
        /// </summary>
        [SpecialName]
        [DispId(1610744026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object get_XdDimensionV2([In] [MarshalAs(UnmanagedType.IDispatch)] object pUnitTable);

        /// <summary>
        /// Y counterpart with the same argument and return types.
        /// </summary>
        [SpecialName]
        [DispId(1610744027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object get_YdDimensionV2([In] [MarshalAs(UnmanagedType.IDispatch)] object pUnitTable);

        /// <summary>
        /// Z counterpart with the same argument and return types.
        /// </summary>
        [SpecialName]
        [DispId(1610744028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object get_ZdDimensionV2([In] [MarshalAs(UnmanagedType.IDispatch)] object pUnitTable);

        /// <summary>
        /// The argument order is the reverse of set_XDimensionV2: the unit table comes first and
        /// the string second. Swapping them fails only at run time, since both are accepted as
        /// object and string.
        /// </summary>
        [SpecialName]
        [DispId(1610744029)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_StorageUnitXV2([In] [MarshalAs(UnmanagedType.IDispatch)] object pUnitTable, [In] [MarshalAs(UnmanagedType.BStr)] string p1);

        /// <summary>
        /// Same table-then-string order as set_StorageUnitXV2.
        /// </summary>
        [SpecialName]
        [DispId(1610744030)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_StorageUnitYV2([In] [MarshalAs(UnmanagedType.IDispatch)] object pUnitTable, [In] [MarshalAs(UnmanagedType.BStr)] string p1);

        /// <summary>
        /// BSTR pair.
        /// </summary>
        [DispId(1610744031)]
        string UnitZ
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744031)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744031)]
            set;
        }

        /// <summary>
        /// BSTR pair.
        /// </summary>
        [DispId(1610744033)]
        string Filename
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744033)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744033)]
            set;
        }

        /// <summary>
        /// Takes the unit table as IDispatch and returns a new CMeasurement wrapper.
        /// </summary>
        [DispId(1610744035)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement CloneHeaderOnlyV2([In] [MarshalAs(UnmanagedType.IDispatch)] object pUnitTable);

        /// <summary>
        /// Same argument and result marshaling as CloneHeaderOnlyV2.
        /// </summary>
        [DispId(1610744036)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMeasurement CloneV2([In] [MarshalAs(UnmanagedType.IDispatch)] object pUnitTable);

        /// <summary>
        /// IDispatch object plus an int, returning a bool out value.
        /// </summary>
        [DispId(1610744037)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool UnitTablePointer([In] [MarshalAs(UnmanagedType.IDispatch)] object pdispUnitTable, [In] int pid);

        /// <summary>
        /// Identical signature to UnitTablePointer, but a separate DispId and vtable slot.
        /// </summary>
        [DispId(1610744038)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool UnitTablePointerFor64([In] [MarshalAs(UnmanagedType.IDispatch)] object pUnitTable, [In] int pid);

        /// <summary>
        /// The VARIANT is In/Out, so after the call the marshaler copies it back and the caller's
        /// variable may hold a new array. Source offset, count and destination offset are three
        /// separate ints.
        /// </summary>
        [DispId(1610744039)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void WriteYRealSafeArray([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object arrValues, [In] int lSrcOffset, [In] int cValues, [In] int lDestOffset);

        /// <summary>
        /// Imaginary counterpart with the same In/Out VARIANT and the same three offsets.
        /// </summary>
        [DispId(1610744040)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void WriteYImagSafeArray([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object arrValues, [In] int lSrcOffset, [In] int cValues, [In] int lDestOffset);

        /// <summary>
        /// The output measurement is passed in as an interface pointer, and the bool is the
        /// method's out value.
        /// </summary>
        [DispId(1610744041)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CopyV2([In] [MarshalAs(UnmanagedType.IDispatch)] object pUnitTable, [In] [MarshalAs(UnmanagedType.Interface)] CMeasurement pMeasurementOut, [In] bool headerOnly);

        /// <summary>
        /// Parameterless and void.
        /// </summary>
        [DispId(1610744042)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UpdateOASPL();

        /// <summary>
        /// Lower-case property of type mmOctave, the same enum-like type that Octave takes.
        /// </summary>
        [DispId(1610744043)]
        mmOctave octaveType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744043)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610744043)]
            set;
        }

        /// <summary>
        /// Despite its name this is an ordinary method without SpecialName, returning bool. Unlike
        /// most methods here, it takes the data VARIANT before the offset and count.
        /// </summary>
        [DispId(1610744045)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool put_XSectionArray([In] [MarshalAs(UnmanagedType.Struct)] ref object pvarData, [In] int lOffset, [In] int lSamples);

        /// <summary>
        /// Same layout as put_XSectionArray. The VARIANT is In-only, so nothing is copied back.
        /// </summary>
        [DispId(1610744046)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool put_YRealSectionArray([In] [MarshalAs(UnmanagedType.Struct)] ref object pvarData, [In] int lOffset, [In] int lSamples);

        /// <summary>
        /// Same layout as put_YRealSectionArray, for imaginary parts.
        /// </summary>
        [DispId(1610744047)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool put_YImagSectionArray([In] [MarshalAs(UnmanagedType.Struct)] ref object pvarData, [In] int lOffset, [In] int lSamples);

        /// <summary>
        /// X counterpart of WriteYRealSafeArray, with the same In/Out VARIANT and offset order.
        /// </summary>
        [DispId(1610744048)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void WriteXSafeArray([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object arrValues, [In] int lSrcOffset, [In] int cValues, [In] int lDestOffset);

        /// <summary>
        /// Same lStart and lPoints shape as ReadData, but it returns a bool, so callers get an
        /// outcome value as well as exceptions for failing HRESULTs.
        /// </summary>
        [DispId(1610744049)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ReadExternalData([In] int lStart, [In] int lPoints);
    }
}
