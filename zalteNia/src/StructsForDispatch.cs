/*
 * Declares four value types whose fields carry explicit marshalling rules, so that measurement
 * header data can cross into native code with a fixed byte layout. stNetMeasurementHeader passes
 * its text as BSTR pointers. stUnManagedNetMeasurementHeader instead stores text inline in
 * fixed-size character buffers and embeds a stNetSignalRange by value, so it forms one contiguous
 * pointer-free block. stNetMeasurementsHeader is a three-integer block. All four use sequential
 * layout, so declared field order is the byte order; adding, removing or reordering a field shifts
 * every later offset.
 */
using System;

using System.Runtime.InteropServices;

using ELSAVIO.Common.Enums;


namespace zalteNia
{
    /// <summary>
    /// Each string field here is marshalled as a pointer to a BSTR rather than inline text, so it
    /// takes pointer size (4 or 8 bytes) in the native layout, and a null string is passed as a
    /// null pointer. [Serializable] also lets runtime serialization copy every field.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct stNetMeasurementHeader
    {
        [MarshalAs(UnmanagedType.I4)]
        public int lVersionNumber;

        [MarshalAs(UnmanagedType.BStr)]
        public string szName;

        [MarshalAs(UnmanagedType.BStr)]
        public string szDatabaseId;

        [MarshalAs(UnmanagedType.BStr)]
        public string szVirtualDatabaseName;

        [MarshalAs(UnmanagedType.I4)]
        public int FunctionType;

        /// <summary>
        /// UnmanagedType.Bool is the 4-byte Win32 BOOL: any nonzero native value reads as true, and
        /// true is written as 1.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool boolRespDofNegative;

        [MarshalAs(UnmanagedType.I4)]
        public int sRespChan;

        [MarshalAs(UnmanagedType.BStr)]
        public string szRespLabel;

        [MarshalAs(UnmanagedType.I4)]
        public int sRefChan;
        [MarshalAs(UnmanagedType.BStr)]
        public string szRefLabel;

        [MarshalAs(UnmanagedType.I4)]
        public int xAxisType;

        [MarshalAs(UnmanagedType.R4)]
        public float fXStart;
        [MarshalAs(UnmanagedType.R4)]
        public float fXIncr;

        [MarshalAs(UnmanagedType.BStr)]
        public string szXDimension;
        [MarshalAs(UnmanagedType.BStr)]
        public string szXUnit;

        [MarshalAs(UnmanagedType.I4)]
        public int lNPoints;

        [MarshalAs(UnmanagedType.Bool)]
        public bool boolYComplex;

        [MarshalAs(UnmanagedType.BStr)]
        public string szYDimension;
        [MarshalAs(UnmanagedType.BStr)]
        public string szYUnit;

        [MarshalAs(UnmanagedType.I4)]
        public int AverageType;
        [MarshalAs(UnmanagedType.R4)]
        public float fAvgParam;
        [MarshalAs(UnmanagedType.I4)]
        public int siAvgCount;
        [MarshalAs(UnmanagedType.R4)]
        public float fOverlap;

        [MarshalAs(UnmanagedType.I4)]
        public int WindowType;
        [MarshalAs(UnmanagedType.R4)]
        public float fWinParam;

        /// <summary>
        /// This is text here, whereas stUnManagedNetMeasurementHeader carries the same name as a
        /// double, measTime.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string szMeasTime;

        [MarshalAs(UnmanagedType.BStr)]
        public string szTestId;
        [MarshalAs(UnmanagedType.BStr)]
        public string szFunctionQualifier;
        [MarshalAs(UnmanagedType.BStr)]
        public string szAcousticWeighting;
        [MarshalAs(UnmanagedType.BStr)]
        public string szEnvironment;
        [MarshalAs(UnmanagedType.BStr)]
        public string szUserId;

        [MarshalAs(UnmanagedType.R4)]
        public float fOrder;
        [MarshalAs(UnmanagedType.R4)]
        public float fRPM;
        [MarshalAs(UnmanagedType.R4)]
        public float fZ;
        [MarshalAs(UnmanagedType.BStr)]
        public string szZDimension;
        [MarshalAs(UnmanagedType.BStr)]
        public string szZUnit;
        [MarshalAs(UnmanagedType.I4)]
        public int lNbParameters;
        /// <summary>
        /// Signed here, but declared as UInt32 in stUnManagedNetMeasurementHeader, so values above
        /// int.MaxValue cannot be held in this field.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int lParametersByteCount;
        [MarshalAs(UnmanagedType.R4)]
        public float fBandwidthCorrectionFactor;

        [MarshalAs(UnmanagedType.I4)]
        public int lPower;
        /// <summary>
        /// Enum fields marshalled as I4 occupy four bytes, so the enum's values must fit in a
        /// 32-bit integer; the same holds for Usage, WeightingType and octaveType.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public RangeInfo Overload;
        [MarshalAs(UnmanagedType.BStr)]
        public string szStorageUnitX;
        [MarshalAs(UnmanagedType.BStr)]
        public string szStorageUnitY;
        [MarshalAs(UnmanagedType.BStr)]
        public string szClsidLoader;
        [MarshalAs(UnmanagedType.BStr)]
        public string szChannelFileID;

        [MarshalAs(UnmanagedType.Bool)]
        public bool bIsUncompleted;
        [MarshalAs(UnmanagedType.Bool)]
        public bool bIsUsefullData;
        [MarshalAs(UnmanagedType.R4)]
        public float fCompressionFactor;
        [MarshalAs(UnmanagedType.Bool)]
        public bool bCheckOnUnicId;
        [MarshalAs(UnmanagedType.I4)]
        public int lFileSamples;

        [MarshalAs(UnmanagedType.I4)]
        public InputUsage Usage;
        [MarshalAs(UnmanagedType.BStr)]
        public string szSoftwareRevision;
        [MarshalAs(UnmanagedType.BStr)]
        public string szOriginWorkspace;

        [MarshalAs(UnmanagedType.R4)]
        public float fdBRef;

        [MarshalAs(UnmanagedType.I4)]
        public WeightingType WeightingType;
        [MarshalAs(UnmanagedType.R4)]
        public float fForceExponentialParameter;
        [MarshalAs(UnmanagedType.I4)]
        public Octave octaveType;
    };

    /// <summary>
    /// Three 4-byte integers with no padding, so its native size is 12 bytes. Unlike the other two
    /// managed headers, it is not marked [Serializable].
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct stNetMeasurementsHeader
    {
        [MarshalAs(UnmanagedType.I4)]
        public int lVersionNumber;
        [MarshalAs(UnmanagedType.I4)]
        public int lMeasurements;
        [MarshalAs(UnmanagedType.I4)]
        public int lMemorySize;
    };



    /// <summary>
    /// Nine doubles take 72 bytes and the trailing float adds 4, giving 76. Default packing aligns
    /// the struct to 8 bytes, so Marshal.SizeOf reports 80.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct stNetSignalRange
    {
        [MarshalAs(UnmanagedType.R8)]
        public double fMin;
        [MarshalAs(UnmanagedType.R8)]
        public double fMax;
        [MarshalAs(UnmanagedType.R8)]
        public double fOverallMin;
        [MarshalAs(UnmanagedType.R8)]
        public double fOverallMax;

        [MarshalAs(UnmanagedType.R8)]
        public double fMean;
        [MarshalAs(UnmanagedType.R8)]
        public double fRms;
        [MarshalAs(UnmanagedType.R8)]
        public double fStandardDeviation;

        [MarshalAs(UnmanagedType.R8)]
        public double fFactor;
        [MarshalAs(UnmanagedType.R8)]
        public double fUnitOffset;

        /// <summary>
        /// This is the only 4-byte member. Keeping it last leaves the padding at the end instead of
        /// between the doubles.
        /// </summary>
        [MarshalAs(UnmanagedType.R4)]
        public float fRange;
    };

    /// <summary>
    /// No CharSet is set, so the default ANSI applies. Each ByValTStr field is then an inline array
    /// of SizeConst single-byte characters, and a longer string is truncated to SizeConst - 1
    /// characters to leave room for the terminator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct stUnManagedNetMeasurementHeader
    {
        /// <summary>
        /// Holds at most 99 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string szName; // Measurement's name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string FunctionType;
        /// <summary>
        /// Padding appears here: the two 50-byte buffers above end at offset 150, and the 4-byte
        /// BOOL must start on a multiple of 4, so it sits at offset 152.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool boolRespDofNegative;
        /// <summary>
        /// Two bytes here, while stNetMeasurementHeader uses a 4-byte int for the same name. Only
        /// values from -32768 to 32767 fit.
        /// </summary>
        [MarshalAs(UnmanagedType.I2)]
        public short sRespChan;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szRespLabel; // resp's channel name
        [MarshalAs(UnmanagedType.I2)]
        public short sRefChan;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szRefLabel; // ref's channel name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szxAxisType;
        [MarshalAs(UnmanagedType.R4)]
        public float fXStart;
        [MarshalAs(UnmanagedType.R4)]
        public float fXIncr;
        [MarshalAs(UnmanagedType.I4)]
        public int ulXDim;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szXUnit;
        [MarshalAs(UnmanagedType.I4)]
        public int lNPoints;
        [MarshalAs(UnmanagedType.Bool)]
        public bool boolYComplex;
        [MarshalAs(UnmanagedType.I4)]
        public int ulYDim;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szYUnit;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szavgType;
        [MarshalAs(UnmanagedType.R4)]
        public float fAvgParam;
        [MarshalAs(UnmanagedType.I4)]
        public int siAvgCount;
        [MarshalAs(UnmanagedType.R4)]
        public float fOverlap;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szwinType;
        [MarshalAs(UnmanagedType.R4)]
        public float fWinParam;
        /// <summary>
        /// A double is aligned to 8 bytes, so padding may be inserted before this field depending
        /// on the offset the preceding fields reach.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double measTime;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szTestId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szFunctionQualifier;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szAcousticWeighting;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szEnvironment;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string szUserId;
        /// <summary>
        /// This sits before fOrder, while in stNetMeasurementHeader it follows lNbParameters. Field
        /// positions differ between the two structs, so values have to be matched by name, not by
        /// position.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 lParametersByteCount;

        [MarshalAs(UnmanagedType.R4)]
        public float fOrder;
        [MarshalAs(UnmanagedType.R4)]
        public float fRPM;
        [MarshalAs(UnmanagedType.R4)]
        public float fZ;
        [MarshalAs(UnmanagedType.I4)]
        public int ulZDim;

        [MarshalAs(UnmanagedType.I4)]
        public int lNbParameters;
        [MarshalAs(UnmanagedType.R4)]
        public float fBandwidthCorrectionFactor;

        [MarshalAs(UnmanagedType.I4)]
        public int lPower;

        [MarshalAs(UnmanagedType.I4)]
        public RangeInfo Overload;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szStorageUnitX;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szStorageUnitY;
        /// <summary>
        /// With no MarshalAs, the struct is laid out inline as an 80-byte block aligned to 8, not
        /// as a pointer. This makes the whole header 8-byte aligned.
        /// </summary>
        public stNetSignalRange SignalRange;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szRms;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szRmsUnit;

        /// <summary>
        /// A plain int here, where stNetMeasurementHeader declares the InputUsage enum.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int lUsage;
        [MarshalAs(UnmanagedType.Bool)]
        public bool bIsUsefullData;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szOASPL_Name;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szOASPL_Value;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szSones;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szPhons;
        [MarshalAs(UnmanagedType.R4)]
        public float fdBRef;

        /// <summary>
        /// Last field; the struct is padded after it up to a multiple of 8, the alignment inherited
        /// from the doubles.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public Octave octaveType;
    };

}
