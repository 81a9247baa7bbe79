/*
 * Wraps a licensed, creatable COM control class so managed code can create it and call its members
 * directly. Every method is declared extern with InternalCall, so it has no managed body: the
 * runtime forwards each call through the runtime callable wrapper to the native control. Strings
 * cross as BSTRs and object arguments as IDispatch pointers. The DispId on each member must match
 * the control's type library, because late-bound callers reach members by that number. Events
 * raised by the control reach managed handlers through the _DMeasGraphEvents source interface.
 */
namespace MEASGRAPHLib {
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("444FE35B-11BE-4605-B6A5-67BE99F49A56")]
    [ComSourceInterfaces(typeof(_DMeasGraphEvents))]
    [TypeLibType((TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl))]
    [DefaultMember("_hWnd")]
    public partial class MeasGraphClass : _DMeasGraph, MeasGraph, _DMeasGraphEvents_Event {
        
        /// <summary>
        /// This overloads object.ToString rather than overriding it, because it takes an int. A
        /// call to ToString() with no argument still runs the inherited parameterless version, not
        /// the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(86)]
        public virtual extern string ToString(int EnumValue);
        
        /// <summary>
        /// Text is marshalled as a BSTR, and a null string reaches the native side as a null BSTR.
        /// The int result is handed back as the native method returns it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(87)]
        public virtual extern int FromString([MarshalAs(UnmanagedType.BStr)] string Text);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(88)]
        public virtual extern void Properties();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(89)]
        public virtual extern void Copy();
        
        /// <summary>
        /// Declarations follow DispId order, not call order. The numbers 90 and 91 are fixed by the
        /// control, so renumbering or swapping them would make late-bound calls reach the wrong
        /// member.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(90)]
        public virtual extern void Deactivate();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(91)]
        public virtual extern void Activate();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(92)]
        public virtual extern void Update();
        
        /// <summary>
        /// The bool return crosses as a VARIANT_BOOL. stateItem is passed by value, so native
        /// changes to the BSTR are never copied back into the caller's string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(93)]
        public virtual extern bool StateStore([MarshalAs(UnmanagedType.BStr)] string stateItem);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(94)]
        public virtual extern bool StateRestore([MarshalAs(UnmanagedType.BStr)] string stateItem);
        
        /// <summary>
        /// Every parameter is ref, so each crosses as a pointer to the caller's variable. The
        /// native control can read the current values and write new ones back. Both string
        /// parameters are marshalled in and out, so the caller's string variables may refer to
        /// different strings after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(95)]
        public virtual extern int UnitX(
            [MarshalAs(UnmanagedType.BStr)] ref string name, 
            ref float factor, 
            ref float offset, 
            ref float dBreference, 
            [MarshalAs(UnmanagedType.BStr)] ref string phaseName, 
            ref float phaseFactor, 
            ref float phaseOffset);
        
        /// <summary>
        /// This uses the same seven-parameter ref layout as UnitX under DispId 96, and UnitY2
        /// repeats it under 97. A change to one signature has to match the control's definition for
        /// that DispId alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(96)]
        public virtual extern int UnitY1(
            [MarshalAs(UnmanagedType.BStr)] ref string name, 
            ref float factor, 
            ref float offset, 
            ref float dBreference, 
            [MarshalAs(UnmanagedType.BStr)] ref string phaseName, 
            ref float phaseFactor, 
            ref float phaseOffset);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(97)]
        public virtual extern int UnitY2(
            [MarshalAs(UnmanagedType.BStr)] ref string name, 
            ref float factor, 
            ref float offset, 
            ref float dBreference, 
            [MarshalAs(UnmanagedType.BStr)] ref string phaseName, 
            ref float phaseFactor, 
            ref float phaseOffset);
        
        /// <summary>
        /// The parameter has the same name as the method, which C# allows. Inside the signature the
        /// name means the int argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(98)]
        public virtual extern int RedrawMethod(int RedrawMethod);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(99)]
        public virtual extern int PersistencyMethod(int PersistencyMethod);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(100)]
        public virtual extern int EUdBReference(float dBreference);
        
        /// <summary>
        /// newValue is passed as an IDispatch interface pointer. The argument must be an object the
        /// marshaler can expose through IDispatch, or the call fails before it reaches the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(101)]
        public virtual extern void ReplaceMeasurements(
            [MarshalAs(UnmanagedType.IDispatch)] object newValue);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(102)]
        public virtual extern void ResetCalc();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(103)]
        public virtual extern bool AddLabel(
            float x, 
            float y, 
            [MarshalAs(UnmanagedType.BStr)] string Text);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(104)]
        public virtual extern bool RemoveAllLabels(short type);
        
        /// <summary>
        /// The method returns void, so any converted value can come back only through rDataX. The
        /// caller's float is passed by address for that reason.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(105)]
        public virtual extern void IndexToDataX(int nTraceNum, float rIndex, ref float rDataX);
        
        /// <summary>
        /// Like IndexToDataX this returns nothing, so results can come back only through the two
        /// ref floats, rDataYReal and rDataYImag.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(106)]
        public virtual extern void IndexToDataY(
            int nTraceNum, 
            float rIndex, 
            ref float rDataYReal, 
            ref float rDataYImag);
        
        /// <summary>
        /// This yields two values: the float return and lCurIndex, which the native side can
        /// overwrite through its pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(107)]
        public virtual extern float DataXToIndex(int nTraceNum, float rData, ref int lCurIndex);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(108)]
        public virtual extern void SaveBitmapFile();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(109)]
        public virtual extern void SaveJpgFile();
        
        /// <summary>
        /// The three ref float parameters pass the address of a single float each, not arrays. The
        /// pointers carry no length of their own, and the caller's storage stays pinned only for
        /// the duration of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(110)]
        public virtual extern void SetMeasValues(
            int nZbIndex, 
            int lNumSamples, 
            int lOffset, 
            ref float pfReal, 
            ref float pfImag, 
            ref float pfXData);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(111)]
        public virtual extern bool DrawFromShm([MarshalAs(UnmanagedType.BStr)] string szShmName);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(112)]
        public virtual extern bool DoDraw();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(113)]
        public virtual extern void ShowContextPopupMenu(int x, int y);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(114)]
        public virtual extern bool DrawFromComputation(
            [MarshalAs(UnmanagedType.BStr)] string ShmId, 
            int shmSize);
        
        /// <summary>
        /// pdispXml crosses as an IDispatch pointer, and dropEffect is passed through as a plain
        /// 32-bit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(115)]
        public virtual extern bool DoDrop(
            [MarshalAs(UnmanagedType.IDispatch)] object pdispXml, 
            int dropEffect);
        
        /// <summary>
        /// Result is passed in both directions. The current interface pointer goes in, and if the
        /// native method stores another one, the caller's variable afterwards refers to a new
        /// wrapper for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(116)]
        public virtual extern bool DoCutChartArbitraryData(
            int lTrace, 
            [MarshalAs(UnmanagedType.IDispatch)] ref object Result);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(117)]
        public virtual extern void ShowSrsLimits(bool Flag);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(118)]
        public virtual extern void ShowLegendName();
        
        /// <summary>
        /// cv and action are 16-bit shorts, and bNewValue crosses as a VARIANT_BOOL under default
        /// COM bool marshalling.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(119)]
        public virtual extern void SetCursorValuesCvFromChart(short cv, short action, bool bNewValue);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(120)]
        public virtual extern void CleanMeasurements();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(121)]
        public virtual extern void ShowShockCaptureLimits(bool Flag);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(122)]
        public virtual extern void RefreshUserType(int format);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(123)]
        public virtual extern void ShockCaptureSelector(bool Flag);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(124)]
        public virtual extern void RemoveAllLegends();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(125)]
        public virtual extern void CopyEnhancedMetaFile();
        
        /// <summary>
        /// The XML is passed as one BSTR string rather than a document object, so any parsing of it
        /// takes place inside the control.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(126)]
        public virtual extern void ShowMeasurements([MarshalAs(UnmanagedType.BStr)] string XmlMeasurements);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(127)]
        public virtual extern void ApplyFixedMeasurements([MarshalAs(UnmanagedType.BStr)] string XmlMeasurements);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(128)]
        public virtual extern void CopyFixedMeasurements(int Flag, [MarshalAs(UnmanagedType.BStr)] string copyId);
        
        /// <summary>
        /// Unlike AddLabel, which reports a bool, this variant returns void and takes an extra
        /// 32-bit color value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(129)]
        public virtual extern void AddLabelForXAndYValue(float x, float y, [MarshalAs(UnmanagedType.BStr)] string Text, int color);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(130)]
        public virtual extern void IsSingleChart(bool Flag);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(131)]
        public virtual extern void LoadAutoFormatFromRegistry();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(132)]
        public virtual extern void BeginUpdate();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(133)]
        public virtual extern void EndUpdate();
        
        /// <summary>
        /// The returned BSTR is converted to a managed string, and the marshaler frees the native
        /// BSTR after copying it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(134)]
        public virtual extern string ToEnhancedMetaFile();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(135)]
        public virtual extern void ShowSecondaryAxisArea(bool Flag);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(136)]
        public virtual extern void UndoCalc();
        
        /// <summary>
        /// Both file names are ref BSTRs, so the control may rewrite either of the caller's
        /// strings, not only newFilename.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(137)]
        public virtual extern void UpdateRecorderLinkFilename(
            [MarshalAs(UnmanagedType.BStr)] ref string oldFilename, 
            [MarshalAs(UnmanagedType.BStr)] ref string newFilename);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(138)]
        public virtual extern void SavePNGFile();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(139)]
        public virtual extern void CopyBitmapFileToClipboard();
        
        /// <summary>
        /// -550 is the standard dispatch ID for Refresh, reserved for stock control members rather
        /// than numbered from the control's own range.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-550)]
        public virtual extern void Refresh();
        
        /// <summary>
        /// -552 is the standard dispatch ID for AboutBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
    }
}
