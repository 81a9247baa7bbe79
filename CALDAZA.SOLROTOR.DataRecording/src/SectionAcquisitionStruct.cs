/*
 * Sequential marshaling layout of an acquisition section record. It holds version, then fifteen
 * settings fields in the same order as the ISectionAcquisition properties, then a reserved tail.
 */
using System.Runtime.InteropServices;

using ELSAVIO.Common.Enums;

// ReSharper disable InconsistentNaming

namespace CALDAZA.SOLROTOR.Data.Recording
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SectionAcquisitionStruct
    {
        internal const int ReservedBytes = 2040;

        public int version;

        public float sampleFrequency;

        public float centerFreq;

        public TriggerMode triggerMode;

        public int triggerChannel;

        public float triggerLevel;

        public float triggerDelay;

        public int blocksize;

        /// <summary>
        /// Stored as a 4-byte int, as digitalAC is; ISectionAcquisition exposes both as bool.
        /// </summary>
        public int gapFree;

        public float autoRangePercent;

        public ArmMode armMode;

        public int computationBlocksize;

        public int acquisitionBlocksize;

        public int digitalAC;

        public DataFormat dataFormat;

        public float xIncrement;

        /// <summary>
        /// These 2040 one-byte elements follow xIncrement.
        /// </summary>
        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = ReservedBytes,
            ArraySubType = UnmanagedType.U1)]
        private byte[] reserved; // unused
    }
}
