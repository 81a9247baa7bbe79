/*
 * Sequential marshaling layout of an input channel record. Numeric and enum fields are interleaved
 * with fixed-width text fields. Each text field is a char array marshaled one byte per element,
 * with its SizeConst taken from the matching Bytes constant, so the record size does not depend on
 * the text stored. The twelve text fields take 1400 bytes together: four of 100 for name, serial
 * number, model and unit, and the rest sized as declared. ISectionInputChannel presents most of
 * these fields as strings and primitives.
 */
using System.Runtime.InteropServices;

using ELSAVIO.Common.Enums;

// ReSharper disable InconsistentNaming

namespace CALDAZA.SOLROTOR.Data.Recording
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SectionInputChannelStruct
    {
        /// <summary>
        /// Byte widths of the text fields below. Because the layout is sequential, changing any of
        /// them moves every later field in the record.
        /// </summary>
        internal const int NameBytes = 100;

        internal const int SerialNumberBytes = 100;

        internal const int ModelBytes = 100;

        internal const int UnitBytes = 100;

        internal const int CalibrationTypeBytes = 50;

        internal const int CommentBytes = 200;

        internal const int TachoUnitBytes = 50;

        internal const int MasterCalCommentBytes = 200;

        internal const int CalibrationCommentBytes = 200;

        internal const int OriginWorkspaceBytes = 100;

        internal const int RespLabelBytes = 100;

        internal const int RefLabelBytes = 100;

        /// <summary>
        /// sizeof(float) is 4, the width of the BridgeExcitation field.
        /// </summary>
        internal const int BridgeExcitationBytes = sizeof(float);

        internal const int ReservedBytes = 1234;

        public int version;

        public InputUsage usage;

        public InputMode inputMode;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = NameBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] name;

        public Coupling coupling;

        public Differential differential;

        public float range;

        public float preGain;

        public InputWeighting weighting;

        /// <summary>
        /// ISectionInputChannel surfaces this float as OffsetInputChannel, not under the long
        /// Offset of ISectionBasics.
        /// </summary>
        public float offset;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = SerialNumberBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] serialNumber;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = ModelBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] model;

        public float sensitivity;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = UnitBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] unit;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = CalibrationTypeBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] calibrationType;

        /// <summary>
        /// Dates are 8-byte doubles; calibrationDate, calibrationDue, dateTime, masterCalDate and
        /// masterCalDue all use this type.
        /// </summary>
        public double calibrationDate;

        public double calibrationDue;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = CommentBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] comment;

        /// <summary>
        /// tacho, tachoPulses, tachoLevel, tachoMode and tachoUnit form the tacho group that
        /// ISectionInputChannel exposes under matching names.
        /// </summary>
        public int tacho;

        public float tachoPulses;

        public float tachoLevel;

        public int tachoMode;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = TachoUnitBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] tachoUnit;

        public double dateTime;

        /// <summary>
        /// calibrationValue, calibrationBlocksize and calibrationSampleFrequency are all floats,
        /// including the block size.
        /// </summary>
        public float calibrationValue;

        public float calibrationBlocksize;

        public float calibrationSampleFrequency;

        public double masterCalDate;

        public double masterCalDue;

        public float masterCalSensitivity;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = MasterCalCommentBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] masterCalComment;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = CalibrationCommentBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] calibrationComment;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = OriginWorkspaceBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] originWorkspace;

        /// <summary>
        /// respChannel and refChannel are 16-bit, and each is followed directly by its 100-byte
        /// label.
        /// </summary>
        public short respChannel;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = RespLabelBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] respLabel;

        public short refChannel;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = RefLabelBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] refLabel;

        /// <summary>
        /// ISectionInputChannel has no member for this value.
        /// </summary>
        public float BridgeExcitation;

        /// <summary>
        /// This is stored as an int; ISectionInputChannel.TachoMaster is bool.
        /// </summary>
        public int tachoMaster;

        /// <summary>
        /// 1234 bytes close the record after tachoMaster.
        /// </summary>
        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = ReservedBytes,
            ArraySubType = UnmanagedType.U1)]
        private byte[] reserved; // unused
    }
}
