/*
 * Declares the managed side of an ActiveX animation control that is reached through COM. It covers
 * the creatable class AnimClass, its IDispatch interface _DAnim, the event interface _DAnimEvents
 * and one delegate per event. No member has a managed body: the runtime forwards each call to the
 * COM object through IDispatch and picks the member by its DispId. AnimClass and _DAnim pair the
 * same members with the same DispIds, and each delegate copies the parameters of its _DAnimEvents
 * method, so any change must be made on both sides. ComSourceInterfaces names _DAnimEvents in a
 * null-separated list that ends in a double null.
 */
#pragma warning disable 1591

namespace ANIMLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType(((short)(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)))]
    [Guid("E7231E52-EB13-4E0E-84F6-96C86C70B363")]
    [ComSourceInterfaces("ANIMLib._DAnimEvents\0\0")]
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class AnimClass : _DAnim, Anim, _DAnimEvents_Event
    {
        /// <summary>
        /// DispId 58 is the key the control dispatches on, so it must equal the DispId of Hide in
        /// _DAnim. A call made through AnimClass or through _DAnim then reaches the same member of
        /// the control.
        /// </summary>
        [DispId(58)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Hide();

        /// <summary>
        /// -550 is the standard OLE DISPID_REFRESH, so a host that asks any control to repaint
        /// reaches this member by that fixed number.
        /// </summary>
        [DispId(-550)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Refresh();

        /// <summary>
        /// Start, Stop, Pause and both step methods hand back a bool from the control, while Hide,
        /// Show and the refresh methods return nothing.
        /// </summary>
        [DispId(59)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool Start();

        [DispId(60)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool Stop();

        [DispId(61)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Show();

        [DispId(62)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool Pause();

        [DispId(63)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool StepForward();

        [DispId(64)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool StepBackward();

        [DispId(65)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void RefreshGeometry();

        /// <summary>
        /// NumFrames is a 16-bit short, so counts above 32767 cannot be passed, and a larger int
        /// must be range-checked before the cast.
        /// </summary>
        [DispId(66)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void PrintFrames(short NumFrames);

        [DispId(67)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Copy();

        [DispId(68)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void CopyBitmapFile();

        [DispId(69)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void CopyJpgFile();

        /// <summary>
        /// newValue crosses to the control as an IDispatch pointer, so the control can call members
        /// of whatever object is passed here only through IDispatch.
        /// </summary>
        [DispId(70)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void UpdateGeometry([MarshalAs(UnmanagedType.IDispatch)] object newValue);

        /// <summary>
        /// Both names cross as BSTRs that the interop marshaler allocates and frees. The pair has
        /// the same shape as strComponent and strNode in the Pick event, and status is the bool
        /// handed to the control with them.
        /// </summary>
        [DispId(71)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetNodeHighlighted([MarshalAs(UnmanagedType.BStr)] string componentName, [MarshalAs(UnmanagedType.BStr)] string nodeName, bool status);

        /// <summary>
        /// -552 is the standard OLE DISPID_ABOUTBOX, the number a host uses to open a control's
        /// about dialog.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
    }

    /// <summary>
    /// Представляет  _DAnim тип связующего интерфейса.
    /// </summary>
    [TypeLibType(((short)(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)))]
    [Guid("C4733B56-D728-4AF4-AC8A-18674E18D7F2")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public partial interface _DAnim
    {
        /// <summary>
        /// Because _DAnim is declared InterfaceIsIDispatch, calls go through IDispatch by DispId,
        /// so the order of declarations here has no effect on which member runs. The FHidden flag
        /// keeps this interface out of type browsers, which leaves AnimClass as the visible type.
        /// </summary>
        [DispId(58)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Hide();

        [DispId(-550)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Refresh();

        [DispId(59)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Start();

        [DispId(60)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Stop();

        [DispId(61)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Show();

        [DispId(62)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Pause();

        [DispId(63)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool StepForward();

        [DispId(64)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool StepBackward();

        [DispId(65)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void RefreshGeometry();

        /// <summary>
        /// NumFrames has the same 16-bit range here as on AnimClass.
        /// </summary>
        [DispId(66)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PrintFrames(short NumFrames);

        [DispId(67)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Copy();

        [DispId(68)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CopyBitmapFile();

        [DispId(69)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CopyJpgFile();

        [DispId(70)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void UpdateGeometry([MarshalAs(UnmanagedType.IDispatch)] object newValue);

        [DispId(71)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetNodeHighlighted([MarshalAs(UnmanagedType.BStr)] string componentName, [MarshalAs(UnmanagedType.BStr)] string nodeName, bool status);

        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AboutBox();
    }

    /// <summary>
    /// Представляет  _DAnimEvents тип связующего интерфейса.
    /// </summary>
    [TypeLibType(((short)(TypeLibTypeFlags.FDispatchable)))]
    [Guid("16AE0F74-36EA-4C30-91D9-FF009093043D")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DAnimEvents
    {
        /// <summary>
        /// The control calls the methods of this interface on an event sink. Pick carries the mouse
        /// button and shift state as shorts, the component and node names as BSTRs, and the
        /// position as two ints.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Pick(short iButton, short iShift, [MarshalAs(UnmanagedType.BStr)] string strComponent, [MarshalAs(UnmanagedType.BStr)] string strNode, int lPosX, int lPosY);

        /// <summary>
        /// Drop passes two strings and an int effect value, while StartDrop and EndDrop at DispIds
        /// 10 and 11 carry no data.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Drop([MarshalAs(UnmanagedType.BStr)] string strType, [MarshalAs(UnmanagedType.BStr)] string strName, int lDropEffect);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Print();

        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void FormatApplyToAll();

        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void FormatLoad();

        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void FormatSave();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void FormatSaveAsDefault();

        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void FormatResetDefault();

        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void FormatLoadDefault();

        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void StartDrop();

        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void EndDrop();

        /// <summary>
        /// TimeIndexChanged, at DispId 12, is the last event here and the only one that passes a
        /// single int.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TimeIndexChanged(int TimePosition);
    }

    /// <summary>
    /// This delegate mirrors the parameter list of _DAnimEvents.Pick, including the BSTR
    /// marshaling, so a handler gets the values the control passed in the same order.
    /// ComVisible(false) keeps the delegate out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DAnimEvents_PickEventHandler(short iButton, short iShift, [MarshalAs(UnmanagedType.BStr)] string strComponent, [MarshalAs(UnmanagedType.BStr)] string strNode, int lPosX, int lPosY);

    [ComVisible(false)]
    public delegate void _DAnimEvents_DropEventHandler([MarshalAs(UnmanagedType.BStr)] string strType, [MarshalAs(UnmanagedType.BStr)] string strName, int lDropEffect);

    /// <summary>
    /// Events that carry no data, such as Print and the Format events, use parameterless delegates
    /// like this one, and their handlers learn only that the event happened.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DAnimEvents_PrintEventHandler();

    [ComVisible(false)]
    public delegate void _DAnimEvents_FormatApplyToAllEventHandler();

    [ComVisible(false)]
    public delegate void _DAnimEvents_FormatLoadEventHandler();

    [ComVisible(false)]
    public delegate void _DAnimEvents_FormatSaveEventHandler();

    [ComVisible(false)]
    public delegate void _DAnimEvents_FormatSaveAsDefaultEventHandler();

    [ComVisible(false)]
    public delegate void _DAnimEvents_FormatResetDefaultEventHandler();

    [ComVisible(false)]
    public delegate void _DAnimEvents_FormatLoadDefaultEventHandler();

    [ComVisible(false)]
    public delegate void _DAnimEvents_StartDropEventHandler();

    [ComVisible(false)]
    public delegate void _DAnimEvents_EndDropEventHandler();

    /// <summary>
    /// This delegate receives the int TimePosition from TimeIndexChanged, and it must keep that
    /// single int parameter to match the event method.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DAnimEvents_TimeIndexChangedEventHandler(int TimePosition);
}

#pragma warning restore 1591
