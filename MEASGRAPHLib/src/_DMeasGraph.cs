namespace MEASGRAPHLib {
    using System.Reflection;
    using System.Runtime.InteropServices;
    
    
    [ComImport]
    [DefaultMember("_hWnd")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("DD5BEFB7-1A1F-4FAE-BBFA-5858BF210BE8")]
    public partial interface _DMeasGraph
    {
        /// <summary>
        /// The interface is dispatch-only, so each call goes through IDispatch::Invoke by its
        /// DispId, not by a vtable slot. The order of members here does not matter, but every
        /// DispId must match the one the COM object uses. This member takes an int, so it overloads
        /// object.ToString(); a parameterless ToString() call on an interface reference still binds
        /// to object's method and never reaches the component.
        /// </summary>
        [PreserveSig]
        [DispId(86)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ToString(int EnumValue);

        /// <summary>
        /// The text is marshaled as a BSTR, and the int result comes straight back from the
        /// component.
        /// </summary>
        [PreserveSig]
        [DispId(87)]
        int FromString([MarshalAs(UnmanagedType.BStr)] string Text);

        [PreserveSig]
        [DispId(88)]
        void Properties();

        [PreserveSig]
        [DispId(89)]
        void Copy();

        [PreserveSig]
        [DispId(90)]
        void Deactivate();

        [PreserveSig]
        [DispId(91)]
        void Activate();

        [PreserveSig]
        [DispId(92)]
        void Update();

        /// <summary>
        /// The state item name goes out as a BSTR and the result comes back as a bool. The matching
        /// StateRestore call takes the same kind of name string.
        /// </summary>
        [PreserveSig]
        [DispId(93)]
        bool StateStore([MarshalAs(UnmanagedType.BStr)] string stateItem);

        [PreserveSig]
        [DispId(94)]
        bool StateRestore([MarshalAs(UnmanagedType.BStr)] string stateItem);

        /// <summary>
        /// All seven arguments are passed by reference, so the component can overwrite the caller's
        /// variables, including replacing both BSTR strings. Callers must pass assignable variables
        /// and read them again after the call. UnitY1 and UnitY2 use the same parameter layout.
        /// </summary>
        [PreserveSig]
        [DispId(95)]
        int UnitX([MarshalAs(UnmanagedType.BStr)] ref string name, ref float factor, ref float offset, ref float dBreference, [MarshalAs(UnmanagedType.BStr)] ref string phaseName, ref float phaseFactor, ref float phaseOffset);

        [PreserveSig]
        [DispId(96)]
        int UnitY1([MarshalAs(UnmanagedType.BStr)] ref string name, ref float factor, ref float offset, ref float dBreference, [MarshalAs(UnmanagedType.BStr)] ref string phaseName, ref float phaseFactor, ref float phaseOffset);

        [PreserveSig]
        [DispId(97)]
        int UnitY2([MarshalAs(UnmanagedType.BStr)] ref string name, ref float factor, ref float offset, ref float dBreference, [MarshalAs(UnmanagedType.BStr)] ref string phaseName, ref float phaseFactor, ref float phaseOffset);

        [PreserveSig]
        [DispId(98)]
        int RedrawMethod(int RedrawMethod);

        [PreserveSig]
        [DispId(99)]
        int PersistencyMethod(int PersistencyMethod);

        [PreserveSig]
        [DispId(100)]
        int EUdBReference(float dBreference);

        /// <summary>
        /// The argument is marshaled as an IDispatch pointer, so the object passed must be
        /// reachable from COM through IDispatch.
        /// </summary>
        [PreserveSig]
        [DispId(101)]
        void ReplaceMeasurements([MarshalAs(UnmanagedType.IDispatch)] object newValue);

        [PreserveSig]
        [DispId(102)]
        void ResetCalc();

        [PreserveSig]
        [DispId(103)]
        bool AddLabel(float x, float y, [MarshalAs(UnmanagedType.BStr)] string Text);

        [PreserveSig]
        [DispId(104)]
        bool RemoveAllLabels(short type);

        /// <summary>
        /// rDataX is passed by reference, so the value is returned through the argument instead of
        /// the void return. IndexToDataY does the same with two variables, one for the real part
        /// and one for the imaginary part.
        /// </summary>
        [PreserveSig]
        [DispId(105)]
        void IndexToDataX(int nTraceNum, float rIndex, ref float rDataX);

        [PreserveSig]
        [DispId(106)]
        void IndexToDataY(int nTraceNum, float rIndex, ref float rDataYReal, ref float rDataYImag);

        /// <summary>
        /// This call gives two outputs. The float result is returned directly, and lCurIndex is
        /// passed by reference, so its value can be read back after the call.
        /// </summary>
        [PreserveSig]
        [DispId(107)]
        float DataXToIndex(int nTraceNum, float rData, ref int lCurIndex);

        [PreserveSig]
        [DispId(108)]
        void SaveBitmapFile();

        [PreserveSig]
        [DispId(109)]
        void SaveJpgFile();

        /// <summary>
        /// pfReal, pfImag and pfXData are each declared as a single float passed by reference, so
        /// the signature carries no array length of its own. lNumSamples and lOffset are separate
        /// int arguments.
        /// </summary>
        [PreserveSig]
        [DispId(110)]
        void SetMeasValues(int nZbIndex, int lNumSamples, int lOffset, ref float pfReal, ref float pfImag, ref float pfXData);

        [PreserveSig]
        [DispId(111)]
        bool DrawFromShm([MarshalAs(UnmanagedType.BStr)] string szShmName);

        [PreserveSig]
        [DispId(112)]
        bool DoDraw();

        [PreserveSig]
        [DispId(113)]
        void ShowContextPopupMenu(int x, int y);

        [PreserveSig]
        [DispId(114)]
        bool DrawFromComputation([MarshalAs(UnmanagedType.BStr)] string ShmId, int shmSize);

        [PreserveSig]
        [DispId(115)]
        bool DoDrop([MarshalAs(UnmanagedType.IDispatch)] object pdispXml, int dropEffect);

        /// <summary>
        /// Result is marshaled by reference as an IDispatch pointer, so after the call the caller's
        /// variable may hold a different object set by the component.
        /// </summary>
        [PreserveSig]
        [DispId(116)]
        bool DoCutChartArbitraryData(int lTrace, [MarshalAs(UnmanagedType.IDispatch)] ref object Result);

        [PreserveSig]
        [DispId(117)]
        void ShowSrsLimits(bool Flag);

        [PreserveSig]
        [DispId(118)]
        void ShowLegendName();

        [PreserveSig]
        [DispId(119)]
        void SetCursorValuesCvFromChart(short cv, short action, bool bNewValue);

        [PreserveSig]
        [DispId(120)]
        void CleanMeasurements();

        [PreserveSig]
        [DispId(121)]
        void ShowShockCaptureLimits(bool Flag);

        [PreserveSig]
        [DispId(122)]
        void RefreshUserType(int format);

        [PreserveSig]
        [DispId(123)]
        void ShockCaptureSelector(bool Flag);

        [PreserveSig]
        [DispId(124)]
        void RemoveAllLegends();

        [PreserveSig]
        [DispId(125)]
        void CopyEnhancedMetaFile();

        [PreserveSig]
        [DispId(126)]
        void ShowMeasurements([MarshalAs(UnmanagedType.BStr)] string XmlMeasurements);

        [PreserveSig]
        [DispId(127)]
        void ApplyFixedMeasurements([MarshalAs(UnmanagedType.BStr)] string XmlMeasurements);

        [PreserveSig]
        [DispId(128)]
        void CopyFixedMeasurements(int Flag, [MarshalAs(UnmanagedType.BStr)] string copyId);

        [PreserveSig]
        [DispId(129)]
        void AddLabelForXAndYValue(float x, float y, [MarshalAs(UnmanagedType.BStr)] string Text, int color);

        [PreserveSig]
        [DispId(130)]
        void IsSingleChart(bool Flag);

        [PreserveSig]
        [DispId(131)]
        void LoadAutoFormatFromRegistry();

        [PreserveSig]
        [DispId(132)]
        void BeginUpdate();

        [PreserveSig]
        [DispId(133)]
        void EndUpdate();

        /// <summary>
        /// The result comes back as a BSTR and is converted to a managed string.
        /// </summary>
        [PreserveSig]
        [DispId(134)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ToEnhancedMetaFile();

        [PreserveSig]
        [DispId(135)]
        void ShowSecondaryAxisArea(bool Flag);

        [PreserveSig]
        [DispId(136)]
        void UndoCalc();

        /// <summary>
        /// Both file names are passed by reference as BSTRs, so the component may replace either
        /// string the caller passed in.
        /// </summary>
        [PreserveSig]
        [DispId(137)]
        void UpdateRecorderLinkFilename([MarshalAs(UnmanagedType.BStr)] ref string oldFilename, [MarshalAs(UnmanagedType.BStr)] ref string newFilename);

        [PreserveSig]
        [DispId(138)]
        void SavePNGFile();

        [PreserveSig]
        [DispId(139)]
        void CopyBitmapFileToClipboard();

        /// <summary>
        /// -550 is the standard DISPID_REFRESH, so COM hosts can reach this member by that
        /// well-known id.
        /// </summary>
        [PreserveSig]
        [DispId(-550)]
        void Refresh();

        /// <summary>
        /// -552 is the standard DISPID_ABOUTBOX, the id that COM hosts use to show a control's
        /// about box.
        /// </summary>
        [PreserveSig]
        [DispId(-552)]
        void AboutBox();
    }
}
