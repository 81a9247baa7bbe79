/*
 * Declares COM interop bindings: an IDispatch event interface whose members are matched by DispId,
 * two creatable COM classes whose extern methods the runtime forwards to the underlying COM
 * object, and a sink that turns incoming events into delegate calls. Calls flow two ways. Managed
 * code calls WaterfallClass or ViewClass methods into COM, while the COM object raises
 * _IWaterfallCtrlEvents members on a _IWaterfallCtrlEvents_SinkHelper. The sink then invokes
 * whichever matching m_...Delegate field is set. The sink's only state is m_dwCookie and one
 * delegate field per event, all starting empty.
 */
namespace LanleMex {
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
/// <summary>
/// InterfaceIsIDispatch means events arrive through IDispatch::Invoke, so each member is found by
/// its DispId, not by its position in this declaration.
/// </summary>
[ComImport]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(((TypeLibTypeFlags)(TypeLibTypeFlags.FDispatchable)))]
[Guid("90BC0614-AF37-4057-9381-127D6540AA77")]
public interface _IWaterfallCtrlEvents {
    /// <summary>
    /// -600 to -607 are the standard OLE stock-event DispIds for click, double-click, key and mouse
    /// events; a host matches them by number, so changing one unhooks that event.
    /// </summary>
    [DispId(-600)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Click();
    [DispId(-601)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void DblClick();
    [DispId(-602)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void KeyDown(int KeyCode, short Shift);
    /// <summary>
    /// KeyUp is -604 while KeyPress below is -603, so declaration order here does not follow DispId
    /// order; only the numbers decide which member is called.
    /// </summary>
    [DispId(-604)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void KeyUp(int KeyCode, short Shift);
    [DispId(-603)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void KeyPress(int KeyCode);
    /// <summary>
    /// The stdole pixel aliases mark x and y as pixel coordinates, and they are declared as plain
    /// ints.
    /// </summary>
    [DispId(-605)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void MouseDown(
                        short Button, 
                        short Shift, 
                        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, 
                        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    [DispId(-606)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void MouseMove(
                        short Button, 
                        short Shift, 
                        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, 
                        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    [DispId(-607)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void MouseUp(
                        short Button, 
                        short Shift, 
                        [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, 
                        [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    /// <summary>
    /// ContextClick's third argument is a short Context rather than a pair of coordinates.
    /// </summary>
    [DispId(7)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void ContextClick(
                        short Button, 
                        short Shift, 
                        short Context);
    [DispId(8)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Cursor();
    [DispId(9)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void CursorDown();
    [DispId(10)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void CursorUp();
    /// <summary>
    /// Six doubles arrive in a fixed order, x, y, z then ix, iy, iz, and the sink forwards them in
    /// that same order.
    /// </summary>
    [DispId(11)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void CursorMove(
                        double x, 
                        double y, 
                        double z, 
                        double ix, 
                        double iy, 
                        double iz);
    [DispId(12)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Axis(short AxisNumber, double Start, double End);
    [DispId(14)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void View();
    [DispId(15)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void SelectAxisXType(short TypeStringIndex);
    [DispId(16)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void SelectAxisYType(short TypeStringIndex);
    [DispId(17)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void SelectAxisZType(short TypeStringIndex);
    /// <summary>
    /// The dropped object is marshalled as a raw IUnknown and reaches managed code as an object;
    /// bMove is a short, not a bool.
    /// </summary>
    [DispId(18)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void DropData(
                        [MarshalAs(UnmanagedType.IUnknown)] 
                        object pIUnknown, 
                        short bMove);
    [DispId(19)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void DataChanged();
    [DispId(20)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void SelectAxisYScaling(short ScalingStringIndex);
    [DispId(21)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CopyDataWS();
    [DispId(22)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Print();
    [DispId(23)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void FormatApplyToAll();
    [DispId(24)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void FormatLoad();
    [DispId(25)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void FormatSave();
    [DispId(26)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void FormatSaveAsDefault();
    [DispId(27)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void FormatResetDefault();
    [DispId(28)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void FormatLoadDefault();
}
/// <summary>
/// Because the class is ComImport and creatable, new WaterfallClass() activates the COM class
/// registered under this Guid. ClassInterfaceType.None means it exposes no class interface of its
/// own, only the interfaces it lists.
/// </summary>
[ComImport]
[TypeLibType(((TypeLibTypeFlags)(TypeLibTypeFlags.FCanCreate)))]
[Guid("5436F58F-3834-4C87-8403-95353ECE5388")]
[ClassInterface(ClassInterfaceType.None)]
public class WaterfallClass : IWaterfall, Waterfall {
    /// <summary>
    /// ref float marshals as a pointer, so the native side receives the address of the caller's
    /// float for pReal and pImag, not a copy. Size is a short, so it cannot exceed 32767.
    /// </summary>
    [DispId(24)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void AddTrace(
                        ref float pReal, 
                        ref float pImag, 
                        float z, 
                        short Size, 
                        float RPM);
    [DispId(25)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void RemoveTraces();
    [DispId(26)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ReDraw();
    [DispId(27)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void RemoveFirstTrace();
    /// <summary>
    /// Same signature as AddTrace but DispId 28, so the two calls reach different COM members.
    /// </summary>
    [DispId(28)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void AddTrace2(
                        ref float pReal, 
                        ref float pImag, 
                        float z, 
                        short Size, 
                        float RPM);
    [DispId(31)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void UnZoom();
    /// <summary>
    /// In this COM signature both bools marshal as VARIANT_BOOL. ShmName goes as a BSTR, so a null
    /// string arrives as a null BSTR.
    /// </summary>
    [DispId(36)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool DrawFromShm(
                        [MarshalAs(UnmanagedType.BStr), In] string ShmName, 
                        [In] bool AppendMeasurements);
    /// <summary>
    /// Without PreserveSig, a failing HRESULT from this call surfaces as an exception, and the bool
    /// result is only seen on success.
    /// </summary>
    [DispId(37)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern bool DrawFromComputation(
                        [MarshalAs(UnmanagedType.BStr), In] string szFunctionType, 
                        [In] int lResponse, 
                        [In] int lReference, 
                        [MarshalAs(UnmanagedType.BStr), In] string ShmName, 
                        [In] bool AppendMeasurements);
    /// <summary>
    /// UnmanagedType.Struct on an object marshals it as a VARIANT, so pfX and fZ may carry an array
    /// or a scalar. nPoints is passed separately and is not derived from either value.
    /// </summary>
    [DispId(38)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void DrawSpecialLine(
                        [MarshalAs(UnmanagedType.Struct), In] ref object pfX, 
                        [MarshalAs(UnmanagedType.Struct), In] ref object fZ, 
                        [In] int nPoints);
    [DispId(39)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ResetSpecialLine();
    [DispId(40)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void DrawSpecialPointLine(
                        [MarshalAs(UnmanagedType.Struct), In] ref object pfX, 
                        [MarshalAs(UnmanagedType.Struct), In] ref object fZ, 
                        [In] int nPoints);
    [DispId(41)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ResetSpecialPointLine();
    [DispId(42)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ResetAllSpecials();
    /// <summary>
    /// Both positions are floats, so fractional values reach the COM object without rounding.
    /// </summary>
    [DispId(43)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void SetCursorPosition(float xIndx, float zIndx);
    [DispId(44)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void SetCursorDisplacementOverX(bool status);
    [DispId(45)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void SetRT60DrawingMode(bool status);
}
/// <summary>
/// As with WaterfallClass, new ViewClass() activates the COM class with this Guid. AutoZoom at
/// DispId 11 is the only member it declares itself.
/// </summary>
[ComImport]
[Guid("1BBE1023-2DE7-4BDA-8015-24AD2EBEF4B5")]
[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(((TypeLibTypeFlags)(TypeLibTypeFlags.FCanCreate)))]
public class ViewClass : IView, View {
    [DispId(11)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void AutoZoom();
}
[TypeLibType(((TypeLibTypeFlags)(TypeLibTypeFlags.FHidden)))]
[ClassInterface(ClassInterfaceType.None)]
public sealed partial class _IWaterfallCtrlEvents_SinkHelper : _IWaterfallCtrlEvents {
    /// <summary>
    /// Internal, so only code in this assembly creates sinks. Every delegate field starts null,
    /// which the event methods treat as having no subscriber, and m_dwCookie starts at 0.
    /// </summary>
    internal _IWaterfallCtrlEvents_SinkHelper() {
        m_dwCookie = 0;
        m_ClickDelegate = null;
        m_DblClickDelegate = null;
        m_KeyDownDelegate = null;
        m_KeyUpDelegate = null;
        m_KeyPressDelegate = null;
        m_MouseDownDelegate = null;
        m_MouseMoveDelegate = null;
        m_MouseUpDelegate = null;
        m_ContextClickDelegate = null;
        m_CursorDelegate = null;
        m_CursorDownDelegate = null;
        m_CursorUpDelegate = null;
        m_CursorMoveDelegate = null;
        m_AxisDelegate = null;
        m_ViewDelegate = null;
        m_SelectAxisXTypeDelegate = null;
        m_SelectAxisYTypeDelegate = null;
        m_SelectAxisZTypeDelegate = null;
        m_DropDataDelegate = null;
        m_DataChangedDelegate = null;
        m_SelectAxisYScalingDelegate = null;
        m_CopyDataWSDelegate = null;
        m_PrintDelegate = null;
        m_FormatApplyToAllDelegate = null;
        m_FormatLoadDelegate = null;
        m_FormatSaveDelegate = null;
        m_FormatSaveAsDefaultDelegate = null;
        m_FormatResetDefaultDelegate = null;
        m_FormatLoadDefaultDelegate = null;
    }
    /// <summary>
    /// Each event method follows this pattern: a null field drops the event without error. A set
    /// multicast delegate runs every handler in subscription order, and an exception from a handler
    /// leaves this method toward the COM caller.
    /// </summary>
    public void Click() {
        if ((m_ClickDelegate != null)) {
            m_ClickDelegate();
        }
    }
    public void DblClick() {
        if ((m_DblClickDelegate != null)) {
            m_DblClickDelegate();
        }
    }
    /// <summary>
    /// keyCode and shift are handed on exactly as received. The lowercase parameter names do not
    /// affect dispatch, which goes by the interface member's DispId.
    /// </summary>
    public void KeyDown(int keyCode, short shift) {
        if ((m_KeyDownDelegate != null)) {
            m_KeyDownDelegate(keyCode, shift);
        }
    }
    public void KeyUp(int keyCode, short shift) {
        if ((m_KeyUpDelegate != null)) {
            m_KeyUpDelegate(keyCode, shift);
        }
    }
    public void KeyPress(int keyCode) {
        if ((m_KeyPressDelegate != null)) {
            m_KeyPressDelegate(keyCode);
        }
    }
    /// <summary>
    /// x and y pass through unconverted, so handlers see the control's pixel values.
    /// </summary>
    public void MouseDown(short button, short shift, int x, int y) {
        if ((m_MouseDownDelegate != null)) {
            m_MouseDownDelegate(button, shift, x, y);
        }
    }
    public void MouseMove(short button, short shift, int x, int y) {
        if ((m_MouseMoveDelegate != null)) {
            m_MouseMoveDelegate(button, shift, x, y);
        }
    }
    public void MouseUp(short button, short shift, int x, int y) {
        if ((m_MouseUpDelegate != null)) {
            m_MouseUpDelegate(button, shift, x, y);
        }
    }
    /// <summary>
    /// button, shift and context keep their short types, so a handler gets the raw values with no
    /// mapping.
    /// </summary>
    public void ContextClick(short button, short shift, short context) {
        if ((m_ContextClickDelegate != null)) {
            m_ContextClickDelegate(button, shift, context);
        }
    }
    public void Cursor() {
        if ((m_CursorDelegate != null)) {
            m_CursorDelegate();
        }
    }
    public void CursorDown() {
        if ((m_CursorDownDelegate != null)) {
            m_CursorDownDelegate();
        }
    }
    public void CursorUp() {
        if ((m_CursorUpDelegate != null)) {
            m_CursorUpDelegate();
        }
    }
    /// <summary>
    /// The handler must take the six doubles in this exact order. Swapping, for example, z and ix
    /// would silently mix the two triples.
    /// </summary>
    public void CursorMove(double x, double y, double z, double ix, double iy, double iz) {
        if ((m_CursorMoveDelegate != null)) {
            m_CursorMoveDelegate(x, y, z, ix, iy, iz);
        }
    }
    /// <summary>
    /// axisNumber, start and end are forwarded as one call; a handler receives both range ends
    /// together rather than in separate events.
    /// </summary>
    public void Axis(short axisNumber, double start, double end) {
        if ((m_AxisDelegate != null)) {
            m_AxisDelegate(axisNumber, start, end);
        }
    }
    public void View() {
        if ((m_ViewDelegate != null)) {
            m_ViewDelegate();
        }
    }
    public void SelectAxisXType(short typeStringIndex) {
        if ((m_SelectAxisXTypeDelegate != null)) {
            m_SelectAxisXTypeDelegate(typeStringIndex);
        }
    }
    public void SelectAxisYType(short typeStringIndex) {
        if ((m_SelectAxisYTypeDelegate != null)) {
            m_SelectAxisYTypeDelegate(typeStringIndex);
        }
    }
    public void SelectAxisZType(short typeStringIndex) {
        if ((m_SelectAxisZTypeDelegate != null)) {
            m_SelectAxisZTypeDelegate(typeStringIndex);
        }
    }
    /// <summary>
    /// The sink neither inspects nor releases data. move is passed on as the raw short, so a
    /// handler must interpret it itself.
    /// </summary>
    public void DropData(object data, short move) {
        if ((m_DropDataDelegate != null)) {
            m_DropDataDelegate(data, move);
        }
    }
    public void DataChanged() {
        if ((m_DataChangedDelegate != null)) {
            m_DataChangedDelegate();
        }
    }
    /// <summary>
    /// The index is forwarded as a short, unchecked against any list, so range checks belong in the
    /// handler.
    /// </summary>
    public void SelectAxisYScaling(short scalingStringIndex) {
        if ((m_SelectAxisYScalingDelegate != null)) {
            m_SelectAxisYScalingDelegate(scalingStringIndex);
        }
    }
    public void CopyDataWS() {
        if ((m_CopyDataWSDelegate != null)) {
            m_CopyDataWSDelegate();
        }
    }
    public void Print() {
        if ((m_PrintDelegate != null)) {
            m_PrintDelegate();
        }
    }
    public void FormatApplyToAll() {
        if ((m_FormatApplyToAllDelegate != null)) {
            m_FormatApplyToAllDelegate();
        }
    }
    public void FormatLoad() {
        if ((m_FormatLoadDelegate != null)) {
            m_FormatLoadDelegate();
        }
    }
    public void FormatSave() {
        if ((m_FormatSaveDelegate != null)) {
            m_FormatSaveDelegate();
        }
    }
    public void FormatSaveAsDefault() {
        if ((m_FormatSaveAsDefaultDelegate != null)) {
            m_FormatSaveAsDefaultDelegate();
        }
    }
    public void FormatResetDefault() {
        if ((m_FormatResetDefaultDelegate != null)) {
            m_FormatResetDefaultDelegate();
        }
    }
    /// <summary>
    /// Like the other parameterless events, a handler learns only that the event fired.
    /// </summary>
    public void FormatLoadDefault() {
        if ((m_FormatLoadDefaultDelegate != null)) {
            m_FormatLoadDefaultDelegate();
        }
    }
}
}
