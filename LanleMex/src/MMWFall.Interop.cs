/*
 * Declares managed wrappers for COM objects that live outside .NET. Each extern method has no
 * managed body, and the runtime forwards every call to the COM object with its arguments
 * marshaled. The two coclasses repeat the DispIds of the matching interfaces, IAxis and
 * ICursorWaterfall, so early-bound and late-bound calls reach the same member. The GUIDs and
 * DispIds must match the registered type library, or activation and dispatch calls fail at
 * runtime.
 */
namespace LanleMex {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None means no extra class interface is generated, so callers see only the
    /// listed interfaces, and FCanCreate lets the runtime create the object from this GUID.
    /// </summary>
    [ComImport()]
    [Guid("C90DB196-FBA1-414B-88FD-DBDE5C1EA9E4")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AxisClass : IAxis, Axis {
        /// <summary>
        /// CustomFormats is marshaled as a BSTR by reference, so any string the COM side writes
        /// back replaces the caller's variable. numFormats and SelectedFormat are 16-bit, which
        /// caps them at 32767.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern void SetCustomFormats([MarshalAs(UnmanagedType.BStr)] ref string CustomFormats, System.Int16 numFormats, System.Int16 SelectedFormat);

        /// <summary>
        /// The DispId must stay equal to IAxis.SetSecondary, so a call through either type reaches
        /// the same COM member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern void SetSecondary(bool bSecondary, float Factor, float Offset);
    }

    [ComImport()]
    [Guid("64ADDD5B-B78C-4D2B-80C9-BAF87748B0C9")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAxis {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(14)]
        void SetCustomFormats([MarshalAs(UnmanagedType.BStr)] ref string CustomFormats, System.Int16 numFormats, System.Int16 SelectedFormat);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        void SetSecondary(bool bSecondary, float Factor, float Offset);
    }

    /// <summary>
    /// Like AxisClass, this repeats the interface DispIds 25 and 26 so both call paths line up.
    /// </summary>
    [ComImport()]
    [Guid("065BEFAF-012A-4FC6-89F3-1D56D14E8416")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CursorClass : ICursorWaterfall, Cursor {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern void AddCursor();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern void RemoveCursor();
    }

    [ComImport()]
    [Guid("890663A6-BE7F-4A3D-9777-AE899BABDD46")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICursorWaterfall {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        void AddCursor();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        void RemoveCursor();
    }

    /// <summary>
    /// FDual with FDispatchable lets clients call through the vtable or through IDispatch by
    /// DispId.
    /// </summary>
    [ComImport()]
    [Guid("BC5C6CA8-6E75-4609-AAA8-C425BE63855C")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IView {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void AutoZoom();
    }

    [ComImport()]
    [Guid("30C42563-6F5C-4A51-ABBE-AD78A2646D97")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IWaterfall {
        /// <summary>
        /// Each ref float is passed as a pointer to that float. Size is an Int16, so it cannot
        /// exceed 32767.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        void AddTrace(ref float pReal, ref float pImag, float z, System.Int16 Size, float RPM);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        void RemoveTraces();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        void ReDraw();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        void RemoveFirstTrace();

        /// <summary>
        /// Has the same signature as AddTrace but is a separate COM member, reached through DispId
        /// 28.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        void AddTrace2(ref float pReal, ref float pImag, float z, System.Int16 Size, float RPM);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        void UnZoom();

        /// <summary>
        /// ShmName goes in as a BSTR. The bool parameters and the result cross the boundary in the
        /// COM default form, VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        bool DrawFromShm([In, MarshalAs(UnmanagedType.BStr)] string ShmName, [In] bool AppendMeasurements);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        bool DrawFromComputation([In, MarshalAs(UnmanagedType.BStr)] string szFunctionType, [In] int lResponse, [In] int lReference, [In, MarshalAs(UnmanagedType.BStr)] string ShmName, [In] bool AppendMeasurements);

        /// <summary>
        /// UnmanagedType.Struct on object marshals each argument as a VARIANT passed by reference,
        /// so any type a VARIANT can hold may be sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(38)]
        void DrawSpecialLine([In, MarshalAs(UnmanagedType.Struct)] ref object pfX, [In, MarshalAs(UnmanagedType.Struct)] ref object fZ, [In] int nPoints);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(39)]
        void ResetSpecialLine();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        void DrawSpecialPointLine([In, MarshalAs(UnmanagedType.Struct)] ref object pfX, [In, MarshalAs(UnmanagedType.Struct)] ref object fZ, [In] int nPoints);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        void ResetSpecialPointLine();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(42)]
        void ResetAllSpecials();

        /// <summary>
        /// Both coordinates are single-precision floats, passed by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(43)]
        void SetCursorPosition(float xIndx, float zIndx);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        void SetCursorDisplacementOverX(bool status);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(45)]
        void SetRT60DrawingMode(bool status);
    }
}
