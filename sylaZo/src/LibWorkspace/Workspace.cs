/*
 * Declares the COM-visible enumerations and one imported COM collection interface that workspace
 * code exchanges with an unmanaged component. Each enum carries a fixed Guid and explicit member
 * values so both sides agree on the numbers. ITriangles is a managed view of a COM collection: the
 * runtime forwards its calls rather than running C# bodies.
 */
namespace LibWorkspace
{
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Values run 1000 to 1080 and then jump to 6080 for the last nine members, so the type is not
	/// a dense range. An index computed as value minus 1000 gives 5080 for
	/// FTYPE_GPS_LATITUDE_TIME_HISTORY, far past any array sized for the first block.
	/// </summary>
	[Guid("3896B637-962D-4DBB-8510-3A735F2904FD")]
	public enum mmFunctionType
	{
		FTYPE_UNKNOWN = 1000,
		FTYPE_TIME = 1001,
		FTYPE_SPECTRUM = 1002,
		FTYPE_AUTOPOWER = 1003,
		FTYPE_CROSSPOWER = 1004,
		FTYPE_PSD = 1005,
		FTYPE_CROSSPSD = 1006,
		FTYPE_ESD = 1007,
		FTYPE_CROSSESD = 1008,
		FTYPE_AUTOCORR = 1009,
		FTYPE_CROSSCORR = 1010,
		FTYPE_FRF = 1011,
		FTYPE_IMPULSE_RESP = 1012,
		FTYPE_COHERENCE = 1013,
		FTYPE_MULT_COHERENCE = 1014,
		FTYPE_PART_COHERENCE = 1015,
		FTYPE_VIRT_COHERENCE = 1016,
		FTYPE_HISTOGRAM = 1017,
		FTYPE_PROB_DIST = 1018,
		FTYPE_PROB_DENS = 1019,
		FTYPE_PRINCIPAL_COMP = 1020,
		FTYPE_MIF = 1021,
		FTYPE_COMPLEX_MIF = 1022,
		FTYPE_SOUND_PRESS = 1023,
		FTYPE_SOUND_PWR_LVL = 1024,
		FTYPE_SOUND_INTENSITY = 1025,
		FTYPE_PART_VELOCITY = 1026,
		FTYPE_LOUDNESS = 1027,
		FTYPE_ROUGHNESS = 1028,
		FTYPE_COMFORT = 1029,
		FTYPE_INTELLIGIBILITY = 1030,
		FTYPE_ARTICULATION = 1031,
		FTYPE_SRS = 1032,
		FTYPE_CEPSTRUM = 1033,
		FTYPE_COMPLEX_CEPSTRUM = 1034,
		FTYPE_WINDOW = 1035,
		FTYPE_WEIGHTING = 1036,
		FTYPE_ORDER = 1037,
		FTYPE_SOUND_POWER = 1038,
		FTYPE_RPM = 1039,
		FTYPE_CUSTOM = 1040,
		FTYPE_TIME_FFT = 1041,
		FTYPE_TIMEVALUES = 1042,
		FTYPE_PROFILE = 1043,
		FTYPE_SPECTRUM2 = 1044,
		FTYPE_HARMONIC = 1045,
		FTYPE_RMS_TIME_HISTORY = 1046,
		FTYPE_OASPL_TIME_HISTORY = 1047,
		
		FTYPE_1xINTEGRATION = 1048,
		FTYPE_2xINTEGRATION = 1049,
		FTYPE_AITACHO = 1050,
		FTYPE_RMS_TIME_HISTORY_1xINTEGRATION = 1051,
		FTYPE_RMS_TIME_HISTORY_2xINTEGRATION = 1052,
		FTYPE_TIME_PEAK_POS = 1053,
		FTYPE_TIME_PEAK_NEG = 1054,
		FTYPE_MEAN_TIME_HISTORY = 1055,
		FTYPE_VDV = 1056,
		FTYPE_SOUND_TRANSMISSIONLOSS = 1057,
		FTYPE_SOUND_DPL0 = 1058,
		FTYPE_TIME_PEAK_PEAK = 1059,
		FTYPE_TIME_PEAK_PEAK_1xINTEGRATION = 1060,
		FTYPE_TIME_PEAK_PEAK_2xINTEGRATION = 1061,
		FTYPE_TIME_PEAK = 1062,
		FTYPE_TIME_PEAK_1xINTEGRATION = 1063,
		FTYPE_TIME_PEAK_2xINTEGRATION = 1064,
		FTYPE_REDUCED_TACHO_TIME_HISTORY = 1065,
		FTYPE_KURTOSIS_TIME_HISTORY = 1066,
		FTYPE_CROSSHALFPOWER = 1067,
	
		FTYPE_ENVELOPE = 1068,
		FTYPE_HILBERT = 1069,
		FTYPE_LOFAR = 1070,
		FTYPE_DEMON = 1071,

		FTYPE_ODSFRF = 1072,
		FTYPE_SYNCHRONOUS_SPECTRUM = 1073,
		FTYPE_TIME_FREQUENCY_PEAK = 1074,
		FTYPE_TACHO_SPECTRUM = 1075,
		FTYPE_SYNC_TACHO_SPECTRUM = 1076,
	
		FTYPE_TIME_HISTORY = 1077,
		FTYPE_HISTORY_1xINTEGRATION = 1078,
		FTYPE_HISTORY_2xINTEGRATION = 1079,

		FTYPE_SOUND_ENERGY = 1080,

		/// <summary>
		/// No member uses 1081 through 6079, so casting such a number to this enum yields an
		/// unnamed value rather than an error.
		/// </summary>
		FTYPE_GPS_LATITUDE_TIME_HISTORY = 6080,
		FTYPE_GPS_LONGITUDE_TIME_HISTORY = 6081,
		FTYPE_GPS_VELOCITY_TIME_HISTORY = 6082,
		FTYPE_GPS_ALTITUDE_TIME_HISTORY = 6083,
		FTYPE_GPS_HEADING_TIME_HISTORY = 6084,	
		FTYPE_TACHO_TIME_HISTORY = 6085,
		FTYPE_CANBUS_TIME_HISTORY = 6086,
		FTYPE_SOUND_POWER_TIME_HISTORY = 6087,
		FTYPE_SOUND_PRESSURE_TIME_HISTORY = 6088
	}
	
	[Guid("3E85AF96-23F6-4541-9901-887EF649FBB3")]
	public enum mmInputUsage
	{
		INPUT_INACTIVE = 0,
		INPUT_RESPONSE = 1,
		INPUT_EXCITATION = 2
	}
	
	[Guid("A7992339-3727-40C2-BF60-1FEEB4B57609")]
	public enum mmRangeInfo
	{
		IN_RANGE = 0,
		OVERLOAD = 1,
		UNDER_RANGE = 2
	}
	
	/// <summary>
	/// The stored numbers are ordinals, not band fractions: OCTAVE_3 is 2 and OCTAVE_24 is 5, so
	/// the integer cannot be used directly as the number of bands per octave.
	/// </summary>
	[Guid("9EC1A363-FE02-49D3-9EFF-CB5BCE8F6E3F")]
	public enum mmOctave
	{
		OCTAVE_OFF = 0,
		OCTAVE_1 = 1,
		OCTAVE_3 = 2,
		OCTAVE_6 = 3,
		OCTAVE_12 = 4,
		OCTAVE_24 = 5
	}
	
	[Guid("CA292F82-45E3-46F8-BB3C-325E98035510")]
	public enum mmAxisType
	{
		AXIS_EQUIDISTANT = 1100,
		AXIS_LOGARITHMIC = 1101,
		AXIS_CATEGORIES = 1102,
		AXIS_OCTAVES = 1103,
		AXIS_ARBITRARY = 1104
	}
	
	/// <summary>
	/// UNCHANGED is 0, so a default-initialised field of this type reads as UNCHANGED until
	/// something assigns it.
	/// </summary>
	[Guid("5558565A-F6CD-40A5-A5B3-28C901FE9597")]
	public enum mmDatabaseActivity
	{
		UNCHANGED = 0,
		MODIFIED = 1,
		ADDED = 2,
		DELETED = 3,
        RemoveAll = 4
	}

    /// <summary>
    /// Member order sets the interface slots the runtime calls through, so reordering Add and
    /// GetEnumerator would invoke the wrong unmanaged method; the DispIds serve late-bound callers.
    /// </summary>
    [ComImport, Guid("928AE48B-489E-4E94-A69F-40E5BE724670"),
DefaultMember("Item")]
    public interface ITriangles : ICollection
    {
        /// <summary>
        /// Item travels as an IDispatch pointer, so it must be a COM-callable object. Key, Before
        /// and After are optional and passed by reference as VARIANTs, which lets a caller omit
        /// them.
        /// </summary>
        [DispId(1610743809), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int Add([In, MarshalAs(UnmanagedType.IDispatch)] object Item, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Key, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object Before, [In, Optional, MarshalAs(UnmanagedType.Struct)] ref object After);
        /// <summary>
        /// DispId -4 is the standard COM enumerator identifier. The custom marshaler wraps the
        /// returned COM enumerator in an IEnumerator, so foreach works over the collection.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }
}
