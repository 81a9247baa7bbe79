/*
 * Declares the managed view of a COM dual interface, identified by its GUID, through which .NET
 * code drives a native control: it feeds rows of float data tagged with a z value, clears and
 * redraws them, and reads or writes per-axis grid, tick, scale, format and label settings. Because
 * of [ComImport] and InternalCall, no member has a managed body, and the runtime forwards each
 * call to the native object. A failing HRESULT surfaces as an exception, not as a return value.
 * Indexed properties appear as get_/set_ method pairs sharing one DispId, because C# cannot
 * declare named properties that take an index argument.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LanleMex
{
    [Guid("C21544A1-80B1-435B-A6A9-42E37899F194")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public partial interface IWaterfallCtrl
    {
        /// <summary>
        /// The argument is marshaled as an IDispatch pointer, so a managed object passed here
        /// reaches the control through its COM-callable wrapper rather than as a managed reference.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMeasurements([MarshalAs(UnmanagedType.IDispatch)] object newValue);

        /// <summary>
        /// Only the addresses of pX and pY cross to the native side, with nCount as the sole length
        /// information, so callers pass ref to the first element of arrays that each hold at least
        /// nCount floats. For example, with 512-element x and y arrays the call is wfAddRow(ref
        /// xs[0], ref ys[0], 512, z).
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfAddRow(ref float pX, ref float pY, int nCount, float z);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveAllRows();

        /// <summary>
        /// Declaration order fixes the vtable slot each method uses on this dual interface, so
        /// inserting or reordering members here would send calls to the wrong native method even
        /// though the DispIds stay the same.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReDraw();

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfRemoveFirstTrace();

        /// <summary>
        /// OLE_COLOR values are COLORREF-style 0x00BBGGRR integers, not ARGB. Pure red is
        /// 0x000000FF here, while Color.Red.ToArgb() gives 0xFFFF0000, so a System.Drawing.Color
        /// must go through ColorTranslator.ToOle before being passed.
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetWfCursorColors([In, ComAliasName("stdole.OLE_COLOR")] uint activeColor, [In, ComAliasName("stdole.OLE_COLOR")] uint standardColor, [In, ComAliasName("stdole.OLE_COLOR")] uint DisabledColor);

        /// <summary>
        /// The float result is the interface method's retval. Every per-axis accessor from here on
        /// selects its axis with a short AxisNumber that is passed unchanged to the control.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_wfGridLinesWeight([In] short AxisNumber);

        /// <summary>
        /// Shares DispId 30 with the getter above: COM tells the two apart by invoke kind, property
        /// get versus property put, so the pair must keep the same DispId.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfGridLinesWeight([In] short AxisNumber, [In] float pVal);

        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_wfTicksWeight([In] short AxisNumber);

        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfTicksWeight([In] short AxisNumber, [In] float pVal);

        /// <summary>
        /// The returned uint is an OLE_COLOR in 0x00BBGGRR order; ColorTranslator.FromOle turns it
        /// back into a Color.
        /// </summary>
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        uint get_wfGridLinesColor([In] short AxisNumber);

        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfGridLinesColor([In] short AxisNumber, [In, ComAliasName("stdole.OLE_COLOR")] uint pVal);

        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        uint get_wfTicksColor([In] short AxisNumber);

        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfTicksColor([In] short AxisNumber, [In, ComAliasName("stdole.OLE_COLOR")] uint pVal);

        [DispId(43)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_wfGridsMajorStyle([In] short AxisNumber);

        [DispId(43)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfGridsMajorStyle([In] short AxisNumber, [In] int pVal);

        [DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_wfGridsMinorStyle([In] short AxisNumber);

        [DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfGridsMinorStyle([In] short AxisNumber, [In] int pVal);

        /// <summary>
        /// All three labels are marshaled as BSTRs; a null string arrives at the control as a null
        /// BSTR.
        /// </summary>
        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetUnitLabels([MarshalAs(UnmanagedType.BStr)] string xLabel, [MarshalAs(UnmanagedType.BStr)] string yLabel, [MarshalAs(UnmanagedType.BStr)] string zLabel);

        /// <summary>
        /// Key code and repeat count are plain 32-bit ints, so whatever values the caller passes
        /// reach the control without conversion.
        /// </summary>
        [DispId(47)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KeyDown(int vKey, int nRepeat);

        [DispId(48)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void KeyUp(int vKey, int nRepeat);

        [DispId(49)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        uint get_wfGridMinorLinesColor([In] short AxisNumber);

        [DispId(49)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfGridMinorLinesColor([In] short AxisNumber, [In, ComAliasName("stdole.OLE_COLOR")] uint pVal);

        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_wfGridMinorLinesWeight([In] short AxisNumber);

        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfGridMinorLinesWeight([In] short AxisNumber, [In] float pVal);

        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_wfGridMinorVisible([In] short AxisNumber);

        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfGridMinorVisible([In] short AxisNumber, [In] int pVal);

        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        uint get_wfTicksMinorColor([In] short AxisNumber);

        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfTicksMinorColor([In] short AxisNumber, [In, ComAliasName("stdole.OLE_COLOR")] uint pVal);

        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_wfTicksMinorWeight([In] short AxisNumber);

        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfTicksMinorWeight([In] short AxisNumber, [In] float pVal);

        /// <summary>
        /// Unlike the weight and value accessors, scale, type and scaling-type settings travel as
        /// 16-bit shorts, so values outside the short range cannot be expressed through this
        /// signature.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_wfAxesScale([In] short AxisNumber);

        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesScale([In] short AxisNumber, [In] short pVal);

        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_wfAxesType([In] short AxisNumber);

        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesType([In] short AxisNumber, [In] short pVal);

        /// <summary>
        /// Start and end values are set through separate calls with separate DispIds, so a caller
        /// that changes both makes two native calls.
        /// </summary>
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_wfAxesStartVal([In] short AxisNumber);

        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesStartVal([In] short AxisNumber, [In] float pVal);

        [DispId(57)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_wfAxesEndVal([In] short AxisNumber);

        [DispId(57)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesEndVal([In] short AxisNumber, [In] float pVal);

        [DispId(58)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_wfAxesStartScalingType([In] short AxisNumber);

        [DispId(58)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesStartScalingType([In] short AxisNumber, [In] short pVal);

        [DispId(59)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_wfAxesEndScalingType([In] short AxisNumber);

        [DispId(59)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesEndScalingType([In] short AxisNumber, [In] short pVal);

        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_wfAxesCustomIntervalValue([In] short AxisNumber);

        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesCustomIntervalValue([In] short AxisNumber, [In] float pVal);

        [DispId(61)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_wfAxesCustomInterval([In] short AxisNumber);

        [DispId(61)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesCustomInterval([In] short AxisNumber, [In] int pVal);

        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_wfAxesMajorTicks([In] short AxisNumber);

        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesMajorTicks([In] short AxisNumber, [In] int pVal);

        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_wfAxesMinorTicks([In] short AxisNumber);

        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesMinorTicks([In] short AxisNumber, [In] int pVal);

        [DispId(65)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_wfAxesIntermediateVal([In] short AxisNumber);

        [DispId(65)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesIntermediateVal([In] short AxisNumber, [In] int pVal);

        [DispId(66)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_wfAxesEdgeVal([In] short AxisNumber);

        [DispId(66)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesEdgeVal([In] short AxisNumber, [In] int pVal);

        [DispId(69)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReDrawOpenGL();

        [DispId(70)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InvalidatePlot();

        /// <summary>
        /// Unlike the other per-axis accessors, Angle selects its axis with a BSTR name instead of
        /// a numeric AxisNumber.
        /// </summary>
        [DispId(73)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        float get_Angle([MarshalAs(UnmanagedType.BStr)] string Axis);

        [DispId(73)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Angle([MarshalAs(UnmanagedType.BStr)] string Axis, [In] float pVal);

        [DispId(80)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_wfAxesLabel([In] short AxisNumber);

        [DispId(80)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesLabel([In] short AxisNumber, [In, MarshalAs(UnmanagedType.BStr)] string pVal);

        /// <summary>
        /// Each of the two x/y series carries its own count, so each pair of arrays must be at
        /// least as long as its own count; both series share the single z value.
        /// </summary>
        [DispId(81)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfAddRow2(ref float pX1, ref float pY1, int nCount1, ref float pX2, ref float pY2, int nCount2, float z);

        [DispId(82)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfResetPropAxes();

        [DispId(83)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfResetPropChart();

        [DispId(84)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfResetPropCursor();

        [DispId(85)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfResetPropGrid();

        [DispId(86)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfResetPropLegend();

        [DispId(87)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfResetPropPlotArea();

        [DispId(88)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfResetPropTraces();

        /// <summary>
        /// Same buffer rules as wfAddRow: pX and pY are the start of arrays holding at least nCount
        /// floats, and RPM is one more float passed by value.
        /// </summary>
        [DispId(93)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfAddRowRPM(ref float pX, ref float pY, int nCount, float z, float RPM);

        [DispId(94)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfAddRowRPM2(ref float pX1, ref float pY1, int nCount1, ref float pX2, ref float pY2, int nCount2, float z, float RPM);

        /// <summary>
        /// pEnum is marshaled as a pointer to a single BSTR and passed in and out, so if the
        /// control replaces the string, the new value is copied back into the caller's variable.
        /// </summary>
        [DispId(106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetAxisXTypesEnum([MarshalAs(UnmanagedType.BStr)] ref string pEnum, short nCount, short Selection);

        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetAxisYTypesEnum([MarshalAs(UnmanagedType.BStr)] ref string pEnum, short nCount, short Selection);

        [DispId(108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetAxisZTypesEnum([MarshalAs(UnmanagedType.BStr)] ref string pEnum, short nCount, short Selection);

        [DispId(117)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfSelectAxisFormat(short AxisNumber, short FormatIndex, int bFromCustomList);

        /// <summary>
        /// The selection is read and written with an int argument ahead of the value, so the
        /// setter's signature is (flag, value) rather than the (index, value) order used by the
        /// axis accessors.
        /// </summary>
        [DispId(118)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_AxisXTypesEnumSelection(int bNotifyContainer);

        [DispId(118)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AxisXTypesEnumSelection(int bNotifyContainer, [In] short pVal);

        [DispId(119)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_AxisYTypesEnumSelection(int bNotifyContainer);

        [DispId(119)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AxisYTypesEnumSelection(int bNotifyContainer, [In] short pVal);

        [DispId(120)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_AxisZTypesEnumSelection(int bNotifyContainer);

        [DispId(120)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AxisZTypesEnumSelection(int bNotifyContainer, [In] short pVal);

        /// <summary>
        /// pInfo is a pointer to one int, sent in and copied back after the call, so the caller's
        /// variable may hold a different value afterwards.
        /// </summary>
        [DispId(121)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfFireEvent(ref int pInfo);

        /// <summary>
        /// The int value here, like the other int-typed settings, crosses as a 32-bit integer, not
        /// a VARIANT_BOOL.
        /// </summary>
        [DispId(134)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int get_wfAxesSecondary([In] short AxisNumber);

        [DispId(134)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesSecondary([In] short AxisNumber, [In] int pVal);

        /// <summary>
        /// The format string is a BSTR retval; the runtime frees the native BSTR after copying it
        /// into the returned managed string.
        /// </summary>
        [DispId(136)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_wfAxesValuesFormat([In] short AxisNumber);

        [DispId(136)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesValuesFormat([In] short AxisNumber, [In, MarshalAs(UnmanagedType.BStr)] string pVal);

        [DispId(137)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_wfAxesValuesPrecision([In] short AxisNumber);

        [DispId(137)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesValuesPrecision([In] short AxisNumber, [In] short pVal);

        [DispId(138)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_wfAxesPrecisionType([In] short AxisNumber);

        [DispId(138)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesPrecisionType([In] short AxisNumber, [In] short pVal);

        /// <summary>
        /// Both arguments are single floats passed by value; unlike the other row methods, no array
        /// or count crosses here.
        /// </summary>
        [DispId(153)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void wfAddRowX(float XStart, float XStep);

        [DispId(156)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_AxisYScalingsEnumSelection(int bNotifyContainer);

        [DispId(156)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AxisYScalingsEnumSelection(int bNotifyContainer, [In] short pVal);

        [DispId(157)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_wfAxesScaling([In] short AxisNumber);

        [DispId(157)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_wfAxesScaling([In] short AxisNumber, [In] short pVal);

        [DispId(160)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyBitmapFile();

        [DispId(161)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyJpgFile();

        [DispId(162)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Optimize();

        [DispId(166)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CleanMeasurements();

        [DispId(167)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitViewerAPI();

        /// <summary>
        /// MeasurementId is an indexed string property keyed by an int position, with the get and
        /// put sharing DispId 174.
        /// </summary>
        [DispId(174)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MeasurementId([In] int pos);

        [DispId(174)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_MeasurementId([In] int pos, [In, MarshalAs(UnmanagedType.BStr)] string pVal);

        /// <summary>
        /// bool parameters and the bool result use COM's default VARIANT_BOOL marshaling. A false
        /// result is a call that succeeded and returned false, which differs from a failing
        /// HRESULT, and that case throws instead.
        /// </summary>
        [DispId(176)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool DrawFromComputationAPI([In, MarshalAs(UnmanagedType.BStr)] string szFunctionType, [In] int lResponse, [In] int lReference, [In, MarshalAs(UnmanagedType.BStr)] string ShmName, [In] bool AppendMeasurements);

        [DispId(177)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReDrawZoomCtrls();

        /// <summary>
        /// bCursor is a plain int, so any nonzero or zero value is passed through as given rather
        /// than being normalized to a boolean.
        /// </summary>
        [DispId(178)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ShowPoint([In] float fX, [In] float fZ, [In] int bCursor);

        /// <summary>
        /// The three colors are [In, Out] refs in the same order as SetWfCursorColors: the caller's
        /// current values are sent, and the control's values are written back into the same
        /// variables as 0x00BBGGRR OLE_COLORs.
        /// </summary>
        [DispId(179)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetWfCursorColors([ComAliasName("stdole.OLE_COLOR"), In, Out] ref uint activeColor, [ComAliasName("stdole.OLE_COLOR"), In, Out] ref uint standardColor, [ComAliasName("stdole.OLE_COLOR"), In, Out] ref uint DisabledColor);
    }
}
