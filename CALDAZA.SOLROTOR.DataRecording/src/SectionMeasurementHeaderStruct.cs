/*
 * Sequential marshaling layout of a measurement header record. It mixes identification text,
 * response and reference channels, and x, y and z axis descriptions. It also holds averaging and
 * window settings, test metadata, octave and overload data, storage units, a signal-range block,
 * loader and file identifiers, and revision strings. Eighteen text fields are char arrays
 * marshaled one byte per element, 880 bytes in all. SignalRangeStruct is embedded by value, so its
 * full size, reserved tail included, lies inside this record.
 */
using System.Runtime.InteropServices;

using ELSAVIO.Common.Enums;

// ReSharper disable InconsistentNaming

namespace CALDAZA.SOLROTOR.Data.Recording
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SectionMeasurementHeaderStruct
    {
        /// <summary>
        /// There are fifteen 50-byte widths; ChannelFileID sizes the channelFileID array even
        /// though it lacks the Bytes suffix.
        /// </summary>
        internal const int NameBytes = 50;
        internal const int RespLabelBytes = 50;
        internal const int RefLabelBytes = 50;
        internal const int XDimensionBytes = 50;
        internal const int YDimensionBytes = 50;
        internal const int TestIdBytes = 50;
        internal const int FunctionQualifierBytes = 50;
        internal const int AcousticWeightingBytes = 50;
        internal const int EnvironmentBytes = 50;
        internal const int UserIdBytes = 50;
        internal const int StorageUnitXBytes = 50;
        internal const int StorageUnitYBytes = 50;
        internal const int ClsidLoaderBytes = 50;
        internal const int ChannelFileID = 50;
        internal const int ZDimensionBytes = 50;
        /// <summary>
        /// The two software revision fields take 10 and 20 bytes and sit one after the other.
        /// </summary>
        internal const int SoftwareRevisionV1Bytes = 10;
        internal const int SoftwareRevisionV2Bytes = 20;
        internal const int OriginWorkspaceBytes = 100;

        /// <summary>
        /// 1860 reserved bytes follow dBRef at the end of the record.
        /// </summary>
        internal const int ReservedBytes = 1860;

        public int version;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = NameBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] name;

        public FunctionType functionType;

        public int respDofNegative;

        /// <summary>
        /// respChan and sRefChan are 16-bit, and each is followed by its 50-byte label.
        /// </summary>
        public short respChan;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = RespLabelBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] respLabel;

        public short sRefChan;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = RefLabelBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] refLabel;

        /// <summary>
        /// The x axis is described by its type, start, increment, an int xDim and 50 bytes of
        /// dimension text.
        /// </summary>
        public AxisType xAxisType;

        public float xStart;

        public float xIncr;

        public int xDim;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = XDimensionBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] xDimension;

        /// <summary>
        /// nPoints, yComplex and yDim are ints; yDimension holds 50 bytes of text.
        /// </summary>
        public int nPoints;

        public int yComplex;

        public int yDim;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = YDimensionBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] yDimension;

        /// <summary>
        /// Averaging and window settings come next, followed by measTime as a double.
        /// </summary>
        public AverageType avgType;

        public float avgParam;

        public int avgCount;

        public float overlap;

        public WindowType winType;

        public float winParam;

        public double measTime;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = TestIdBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] testId;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = FunctionQualifierBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] functionQualifier;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = AcousticWeightingBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] acousticWeighting;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = EnvironmentBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] environment;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = UserIdBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] userId;

        /// <summary>
        /// This is an unsigned 32-bit value, unlike the int nbParameters further down.
        /// </summary>
        public uint parametersByteCount;

        public float order;

        public float rpm;

        public float z;

        public int zDim;

        public int nbParameters;

        public float bandwidthCorrectionFactor;

        public int octaveType;

        public int power;

        /// <summary>
        /// RangeInfo's marshaled size decides where storageUnitX and every later field start.
        /// </summary>
        public RangeInfo overload;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = StorageUnitXBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] storageUnitX;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = StorageUnitYBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] storageUnitY;

        /// <summary>
        /// The nested SignalRangeStruct lies inline here, including its own 2048 reserved bytes.
        /// </summary>
        public SignalRangeStruct signalRange;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = ClsidLoaderBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] clsidLoader;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = ChannelFileID,
            ArraySubType = UnmanagedType.U1)]
        public char[] channelFileID;

        /// <summary>
        /// isUncompleted and isUsefullData are stored as 4-byte ints, not bool.
        /// </summary>
        public int isUncompleted;

        public int isUsefullData;

        public float compressionFactor;

        public int checkOnUnicId;

        public int fileSamples;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = ZDimensionBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] zDimension;

        public SourceUsage usage;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = SoftwareRevisionV1Bytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] softwareRevisionV1;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = SoftwareRevisionV2Bytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] softwareRevisionV2;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = OriginWorkspaceBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] originWorkspace;

        /// <summary>
        /// This is the last data field before the reserved tail.
        /// </summary>
        public float dBRef;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = ReservedBytes,
            ArraySubType = UnmanagedType.U1)]
        private byte[] reserved; // unused

        /// <summary>
        /// Sequential block of nine doubles and one float (76 bytes of data), followed by 2048
        /// reserved bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct SignalRangeStruct
        {
            /// <summary>
            /// This tail is separate from the outer struct's ReservedBytes of 1860.
            /// </summary>
            internal const int ReservedBytes = 2048;

            public double min;

            public double max;

            public double overallMin;

            public double overallMax;

            public double mean;

            public double rms;

            public double standardDeviation;

            public double factor;

            public double unitOffset;

            /// <summary>
            /// The only float in the block; it follows unitOffset.
            /// </summary>
            public float range;

            [MarshalAs(
                UnmanagedType.ByValArray,
                SizeConst = ReservedBytes,
                ArraySubType = UnmanagedType.U1)]
            private byte[] reserved; // unused
        }
    }
}
