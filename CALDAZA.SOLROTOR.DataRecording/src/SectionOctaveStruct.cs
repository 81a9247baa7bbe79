/*
 * Sequential layout of an octave section record. It holds version, then nine settings fields
 * mixing ints, floats and a netTimeWeighting enum, then 2032 reserved bytes.
 */
using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming

namespace CALDAZA.SOLROTOR.Data.Recording
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SectionOctaveStruct
    {
        internal const int ReservedBytes = 2032;

        public int version;

        public int processing;

        public float startFrequency;

        public float stopFrequency;

        public float integrationTime;

        public int weighting;

        public float computeInterval;

        public int saveInterval;

        /// <summary>
        /// The enum type is fully qualified because this file imports only
        /// System.Runtime.InteropServices.
        /// </summary>
        public ELSAVIO.Common.Enums.netTimeWeighting timeWeighting;

        public int peakHold;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = ReservedBytes,
            ArraySubType = UnmanagedType.U1)]
        private byte[] reserved; // unused
    }
}
