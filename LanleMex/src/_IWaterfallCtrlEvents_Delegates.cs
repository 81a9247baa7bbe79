/*
 * Gives each of the waterfall control's events its managed signature. Every delegate is marked
 * ComVisible(false), so type-library export leaves them out. 15 of the 29 events carry no
 * arguments, while the key, mouse, cursor-move, axis, selection and drop events pass shorts, ints,
 * doubles or an IUnknown. The sink helper keeps a connection cookie next to its handler fields,
 * and the event provider's Finalize hands that cookie to Unadvise for each helper still in its
 * list.
 */
namespace LanleMex {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Handlers for the _IWaterfallCtrlEvents members, one per event with the event's own
    /// parameters; the sink helper holds one field of each and the event provider sets them.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_ClickEventHandler();
    /// <summary>
    /// DblClick has the same empty signature as Click but is a distinct delegate type, so each one
    /// needs its own field and its own handler assignment.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_DblClickEventHandler();
    /// <summary>
    /// KeyDown and KeyUp pass the key code as int and the shift state as short.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_KeyDownEventHandler(int KeyCode, short Shift);
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_KeyUpEventHandler(int KeyCode, short Shift);
    /// <summary>
    /// KeyPress passes only the key code, with no shift state.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_KeyPressEventHandler(int KeyCode);
    /// <summary>
    /// ComAliasName keeps the type library's pixel-coordinate aliases; the marshaled x and y are
    /// plain ints, passed after Button and Shift.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_MouseDownEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_MouseUpEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    /// <summary>
    /// ContextClick replaces the coordinates with a short Context after Button and Shift.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_ContextClickEventHandler(short Button, short Shift, short Context);
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_CursorEventHandler();
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_CursorDownEventHandler();
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_CursorUpEventHandler();
    /// <summary>
    /// A handler must accept all six doubles in this order: x, y, z, then ix, iy, iz.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_CursorMoveEventHandler(double x, double y, double z, double ix, double iy, double iz);
    /// <summary>
    /// AxisNumber is a short, the same type that get_wfGridVisible takes, and it is followed by
    /// Start and End as doubles.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_AxisEventHandler(short AxisNumber, double Start, double End);
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_ViewEventHandler();
    /// <summary>
    /// The X, Y and Z type-selection events each pass a single short index.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_SelectAxisXTypeEventHandler(short TypeStringIndex);
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_SelectAxisYTypeEventHandler(short TypeStringIndex);
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_SelectAxisZTypeEventHandler(short TypeStringIndex);
    /// <summary>
    /// MarshalAs IUnknown delivers the dropped item as a raw COM object typed object, which the
    /// handler casts to the interface it expects; bMove arrives as a short.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_DropDataEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pIUnknown, short bMove);
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_DataChangedEventHandler();
    /// <summary>
    /// Like the type-selection events, the scaling selection passes only a short index.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_SelectAxisYScalingEventHandler(short ScalingStringIndex);
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_CopyDataWSEventHandler();
    /// <summary>
    /// Print and the Format events that follow take no arguments.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_PrintEventHandler();
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_FormatApplyToAllEventHandler();
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_FormatLoadEventHandler();
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_FormatSaveEventHandler();
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_FormatSaveAsDefaultEventHandler();
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_FormatResetDefaultEventHandler();
    [ComVisible(false)]
    public delegate void _IWaterfallCtrlEvents_FormatLoadDefaultEventHandler();

    public sealed partial class _IWaterfallCtrlEvents_SinkHelper {
        /// <summary>
        /// The cookie IConnectionPoint.Advise returned for this sink; Finalize passes it to
        /// Unadvise, so it has to stay unchanged while the sink is advised.
        /// </summary>
        internal int m_dwCookie;
        /// <summary>
        /// The handler fields are internal so that the event provider in the same assembly can set
        /// and read them; a field still null means this helper holds no handler for that event.
        /// </summary>
        internal _IWaterfallCtrlEvents_ClickEventHandler m_ClickDelegate;
        internal _IWaterfallCtrlEvents_DblClickEventHandler m_DblClickDelegate;
        internal _IWaterfallCtrlEvents_KeyDownEventHandler m_KeyDownDelegate;
        internal _IWaterfallCtrlEvents_KeyUpEventHandler m_KeyUpDelegate;
        internal _IWaterfallCtrlEvents_KeyPressEventHandler m_KeyPressDelegate;
        internal _IWaterfallCtrlEvents_MouseDownEventHandler m_MouseDownDelegate;
        internal _IWaterfallCtrlEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        internal _IWaterfallCtrlEvents_MouseUpEventHandler m_MouseUpDelegate;
        internal _IWaterfallCtrlEvents_ContextClickEventHandler m_ContextClickDelegate;
        internal _IWaterfallCtrlEvents_CursorEventHandler m_CursorDelegate;
        internal _IWaterfallCtrlEvents_CursorDownEventHandler m_CursorDownDelegate;
        internal _IWaterfallCtrlEvents_CursorUpEventHandler m_CursorUpDelegate;
        /// <summary>
        /// Holds the handler that receives the six coordinates of CursorMove.
        /// </summary>
        internal _IWaterfallCtrlEvents_CursorMoveEventHandler m_CursorMoveDelegate;
        internal _IWaterfallCtrlEvents_AxisEventHandler m_AxisDelegate;
        internal _IWaterfallCtrlEvents_ViewEventHandler m_ViewDelegate;
        internal _IWaterfallCtrlEvents_SelectAxisXTypeEventHandler m_SelectAxisXTypeDelegate;
        internal _IWaterfallCtrlEvents_SelectAxisYTypeEventHandler m_SelectAxisYTypeDelegate;
        internal _IWaterfallCtrlEvents_SelectAxisZTypeEventHandler m_SelectAxisZTypeDelegate;
        /// <summary>
        /// Holds the handler that receives the dropped object and the bMove flag.
        /// </summary>
        internal _IWaterfallCtrlEvents_DropDataEventHandler m_DropDataDelegate;
        internal _IWaterfallCtrlEvents_DataChangedEventHandler m_DataChangedDelegate;
        internal _IWaterfallCtrlEvents_SelectAxisYScalingEventHandler m_SelectAxisYScalingDelegate;
        internal _IWaterfallCtrlEvents_CopyDataWSEventHandler m_CopyDataWSDelegate;
        internal _IWaterfallCtrlEvents_PrintEventHandler m_PrintDelegate;
        internal _IWaterfallCtrlEvents_FormatApplyToAllEventHandler m_FormatApplyToAllDelegate;
        internal _IWaterfallCtrlEvents_FormatLoadEventHandler m_FormatLoadDelegate;
        internal _IWaterfallCtrlEvents_FormatSaveEventHandler m_FormatSaveDelegate;
        internal _IWaterfallCtrlEvents_FormatSaveAsDefaultEventHandler m_FormatSaveAsDefaultDelegate;
        internal _IWaterfallCtrlEvents_FormatResetDefaultEventHandler m_FormatResetDefaultDelegate;
        /// <summary>
        /// The last of the 29 handler fields, one per delegate type declared above.
        /// </summary>
        internal _IWaterfallCtrlEvents_FormatLoadDefaultEventHandler m_FormatLoadDefaultDelegate;
    }
}
