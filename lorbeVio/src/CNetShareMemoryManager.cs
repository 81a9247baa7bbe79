/*
 * Packs a collection of measurements into a named memory-mapped file so that a native reader can
 * open it by name. SendNetMeasurementsViaSharedMemory first converts each measurement through
 * CNetTransferMeasurement to learn its byte size. It then creates one mapping sized for a leading
 * size slot, a structHeader, and each measurement's header bytes, parameter bytes and float
 * arrays, and writes them in that order. The manager holds at most one mapping in m_MemFile: each
 * send closes the previous one, and SharedMemoryClose or the finalizer releases it. The caller
 * therefore has to keep the manager alive while the data is still being read.
 */
namespace lorbeVio
{
    using System;
    using System.IO.MemoryMappedFiles;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using ELSAVIO.Common.Enums;
    using zalteNia;

    /**********************************************************************************************/
    /// <summary>
    /// Handles NetMeasurement sharing with server
    /// </summary>
    /// \ingroup group_dotnet
    /**********************************************************************************************/
    public class CNetShareMemoryManager
    {
        // VERSION_ID = Achtung: Variable Header Size. handled by Version 1.0
        public const int VERSION_ID = 20130422;  /* Version 1.1 */

        // Internals
        /**********************************************************************************************/
        /// <summary>
        /// Holds structure.
        /// </summary>
        /**********************************************************************************************/
        [StructLayout(LayoutKind.Sequential)]
        public struct structHeader
        {
            /// <summary>
            /// Each send stores VERSION_ID here so the reader can tell which layout follows.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;
            /// <summary>
            /// Number of measurements written after this header.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int lMeasurements;
            /// <summary>
            /// Payload size in bytes, header included but not the four-byte slot in front of it.
            /// Because this field is an int, a larger total makes Convert.ToInt32 throw during the
            /// send.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int lMemorySize;
        }
        /* Warning should be equivalent to galreRio.tagSMMeasurement in galreRio.h */
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct structMeasurement
        {
            /// <summary>
            /// ByValTStr fields are inline ANSI buffers of SizeConst characters, so a longer string
            /// is cut to fit. Every later field offset depends on these sizes, so changing one
            /// shifts all the fields after it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public string szName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string FunctionType;
            /// <summary>
            /// UnmanagedType.Bool marshals as a four-byte Win32 BOOL, not a single byte.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool boolRespDofNegative;
            /// <summary>
            /// Channel numbers are two-byte integers in the native layout.
            /// </summary>
            [MarshalAs(UnmanagedType.I2)]
            public Int16 sRespChan;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szRespLabel;
            [MarshalAs(UnmanagedType.I2)]
            public Int16 sRefChan;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szRefLabel;
            // Type of abscissa
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szxAxisType;
            // Abscissa
            [MarshalAs(UnmanagedType.R4)]
            public float fXStart;
            [MarshalAs(UnmanagedType.R4)]
            public float fXIncr;
            /// <summary>
            /// Marshalled as a signed four-byte int, as are the other I4 fields here.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int ulXDim;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szXUnit;		// Unit of X-Axis 
            [MarshalAs(UnmanagedType.I4)]
            public int lNPoints;		// no of data points
            // Ordinate data
            [MarshalAs(UnmanagedType.Bool)]
            public bool boolYComplex;
            [MarshalAs(UnmanagedType.I4)]
            public int ulYDim;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szYUnit;		// Unit of Y-Axis 
            // Averaging
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szavgType;
            [MarshalAs(UnmanagedType.R4)]
            public float fAvgParam;
            [MarshalAs(UnmanagedType.I4)]
            public int siAvgCount;
            [MarshalAs(UnmanagedType.R4)]
            public float fOverlap;
            // Window
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szwinType;
            [MarshalAs(UnmanagedType.R4)]
            public float fWinParam;
            [MarshalAs(UnmanagedType.R8)]
            public double measTime;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szTestId;  // Test Id
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szFunctionQualifier; // Notes
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szAcousticWeighting; // Notes
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szEnvironment;	// Environment
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public string szUserId;  // UserID
            // Parameters Read it using function GetOverloadParameter
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 lParametersByteCount;  // Parameters are Byte in ByteArray - do not use Marshalling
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
            /// <summary>
            /// RangeInfo is marshalled as a four-byte integer.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public RangeInfo Overload;
            // AdditionalInformation
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szStorageUnitX;		// Unit of X-Axis 
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szStorageUnitY;		// Unit of Y-Axis 
            //
            public stNetSignalRange SignalRange;  /* For time signals */
            // RMS
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szRms;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            public string szRmsUnit;
            // Useage
            [MarshalAs(UnmanagedType.I4)]
            public int lUsage;
            [MarshalAs(UnmanagedType.Bool)]
            public bool bIsUsefullData;
            //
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
            /// Octave is also marshalled as a four-byte integer.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Octave octaveType;
        }

        // memory mapped file for sharing data from c# (INetMeasurements)
        // with the native manager

        structHeader _Header = new structHeader();
        // the memory map file that contains all measurements
        MemoryMappedFile m_MemFile = null;

        // Interface
        public CNetShareMemoryManager()
        {
            // Each send rebuilds the header with the same version; this sets it for a manager that
            // has not sent anything yet.
            _Header.lVersionNumber = CNetShareMemoryManager.VERSION_ID;
            m_MemFile = null;
        }

        /**********************************************************************************************/
        /// <summary>
        /// Releases the shared memory when the manager is collected.
        /// </summary>
        /**********************************************************************************************/
        ~CNetShareMemoryManager()
        {
            // Releases this manager's handle to the mapping when it is collected without an
            // explicit SharedMemoryClose.
            SharedMemoryClose();
        }

        /// <summary>
        /// On success, returns the mapping name (a new GUID string) and sets shmSize to the full
        /// mapped size. On failure, including a null or empty collection, it returns an empty
        /// string, leaves shmSize at 0 and closes any mapping. Exceptions from CreateNew or the
        /// writes are not caught here. Example: measurements with MemorySize 1000 and 500 total
        /// 1500; adding the 12-byte header (three four-byte ints) gives 1512, stored in
        /// lMemorySize, and the mapping and shmSize are 1516.
        /// </summary>
        public string SendNetMeasurementsViaSharedMemory(CNetMeasurements Measurements, out long shmSize)
        {
            // Result
            bool bRes = false;
            bool bValid = true;
            // Running byte total taken from each converted measurement, before the header is
            // added.
            long slMemorySize = 0;
            // Contains all the parameters of the measurement
            Byte[] ParameterByteArray = null;
            // Contains measurement
            INetMeasurement pMeasurement = null;
            CNetTransferMeasurement pTransferMeasurement = null;
            // Keeps each conversion so the write pass reuses it by position instead of converting
            // again.
            List<CNetTransferMeasurement> Transfers = new List<CNetTransferMeasurement>();

            // Set first so that every failure path reports a size of zero.
            shmSize = 0;

            // Give the result
            string szSharedMemName = "";

            // generate a unique identifier
            Guid g = Guid.NewGuid();

            // Close memory if it is still alive.
            SharedMemoryClose();

            // Compute Memory Size
            if (Measurements != null && Measurements.Count() > 0)
            {
                // For all Measurements
                for (long I = 0; I < Measurements.Count(); I++)
                {
                    pMeasurement = Measurements[I];
                    // Use TransferMeasurement to store data
                    pTransferMeasurement = new CNetTransferMeasurement();
                    // One measurement that fails to convert ends the loop, and no mapping is
                    // created.
                    if (!pTransferMeasurement.Inititalize(pMeasurement))
                    {
                        bValid = false;
                        break;
                    }
                    Transfers.Add(pTransferMeasurement);
                    // Compute Memory Size
                    slMemorySize += pTransferMeasurement.MemorySize;		// MemorySize is computed in CNetTransferMeasurement()
                }

                // Needs every conversion to succeed and a non-zero total; measurements that all
                // report zero size count as failure.
                if (bValid && slMemorySize > 0 && Transfers.Count > 0)
                {
                    slMemorySize += Marshal.SizeOf(typeof(structHeader));			// Add Header length
                    //
                    _Header = new structHeader();
                    _Header.lVersionNumber = CNetShareMemoryManager.VERSION_ID;
                    // Equals Transfers.Count here, since the loop breaks on the first failed
                    // conversion.
                    _Header.lMeasurements = Measurements.Count();
                    _Header.lMemorySize = Convert.ToInt32(slMemorySize);

                    // Create the Memory Mapped File.
                    szSharedMemName = g.ToString();
                    // Create the Memory Mapped File.
                    m_MemFile = MemoryMappedFile.CreateNew(szSharedMemName, slMemorySize + 4);

                    if (m_MemFile != null)
                    {
                        // Send Nmeasurements in a shared memory
                        long pos = 0;
                        // The view spans the whole mapping and is disposed before the mapping can
                        // be closed below.
                        using (MemoryMappedViewAccessor accessor = m_MemFile.CreateViewAccessor())
                        {
                            // Write size of Memory block at the beginning of it
                            byte[] size = BitConverter.GetBytes(slMemorySize);
                            // Offset 0 holds the payload size without the slot itself, and the
                            // header is written from offset 4.
                            accessor.WriteArray(0, size, 0, size.Length);
                            pos += 4;

                            // Send the header
                            accessor.Write(pos, ref _Header);
                            pos += Marshal.SizeOf(typeof(structHeader));

                            // Send every measurement
                            int Id = 0;
                            // Id steps through Transfers alongside this enumeration, so
                            // enumeration order must match the indexer order used to build
                            // Transfers.
                            foreach (INetMeasurement pMeas in Measurements)
                            {
                                pTransferMeasurement = Transfers[Id];
                                if (pTransferMeasurement == null)
                                {
                                    bValid = false;
                                    break;
                                }

                                // Send Header of each measurements
                                ParameterByteArray = pTransferMeasurement.GetHeaderToBytes();
                                // A null block stops writing. The partly filled mapping is then
                                // closed and an empty name is returned.
                                if (ParameterByteArray == null)
                                {
                                    bValid = false;
                                    break;
                                }
                                accessor.WriteArray(pos, ParameterByteArray, 0, ParameterByteArray.Length);
                                pos += ParameterByteArray.Length;

                                // Send Parameters of each measurements
                                ParameterByteArray = pTransferMeasurement.GetParametersToBytes();
                                // Parameter bytes follow the measurement's header bytes directly.
                                if (ParameterByteArray == null)
                                {
                                    bValid = false;
                                    break;
                                }
                                accessor.WriteArray(pos, ParameterByteArray, 0, ParameterByteArray.Length);
                                pos += ParameterByteArray.Length;

                                // Send data of every measurements

                                // Send X Array unless the abscissa type is unknown
                                if (pMeas.Size > 0)
                                {
                                    // An unknown abscissa type means no X array is written, so the
                                    // reader has to apply the same test to find where the Y data
                                    // starts.
                                    if (pMeas.XAxisType != AxisType.AXIS_UNKNWON)
                                    {
                                        ParameterByteArray = UnManagedBusinessDataLayer.ConvertFloatToByteArray(pMeas.XArray);
                                        accessor.WriteArray(pos, ParameterByteArray, 0, ParameterByteArray.Length);
                                        pos += ParameterByteArray.Length;
                                    }

                                    // Send the real part of the YArray
                                    ParameterByteArray = UnManagedBusinessDataLayer.ConvertFloatToByteArray(pMeas.YRealArray);
                                    // The real Y part is written for every measurement with a
                                    // positive Size.
                                    accessor.WriteArray(pos, ParameterByteArray, 0, ParameterByteArray.Length);
                                    pos += ParameterByteArray.Length;
                                    // Send the Imag part of the YArray if the measurement is complex
                                    if (pMeas.Complex && (pMeas.YImagArray != null))
                                    {
                                        // The imaginary part follows only for complex measurements
                                        // with a non-null array.
                                        ParameterByteArray = UnManagedBusinessDataLayer.ConvertFloatToByteArray(pMeas.YImagArray);
                                        accessor.WriteArray(pos, ParameterByteArray, 0, ParameterByteArray.Length);
                                        pos += ParameterByteArray.Length;
                                    }
                                }
                                // Moves to the matching transfer entry for the next measurement.
                                Id++;
                            }
                        }

                        // The reported size includes the four-byte leading slot, matching the size
                        // passed to CreateNew.
                        if (bValid)
                        {
                            // Return shared memory size to caller
                            shmSize = slMemorySize + 4;
                            bRes = true;
                        }
                    }
                }
            }

            if (!bRes)
            {
                // Frees any partly written mapping so that a failed send leaves nothing open.
                SharedMemoryClose();
                szSharedMemName = "";
            }

            return szSharedMemName;
        }

        /**********************************************************************************************/
        /// <summary>
        /// Determines whether [is shared memory open].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is shared memory open]; otherwise, <c>false</c>.
        /// </returns>
        /**********************************************************************************************/
        public bool IsSharedMemoryOpen()
        {
            // Reports only whether this manager holds a mapping, not whether a reader has opened
            // it.
            if (m_MemFile == null) return false;
            return true;
        }

        //**********************************************************************************************/
        /// <summary>
        /// Closes the shared memory.
        /// </summary>
        /// 
        /// <returns>True if closed</returns>
        //**********************************************************************************************/
        public bool SharedMemoryClose()
        {
            // A second call finds m_MemFile null and does nothing, and the method returns true
            // either way.
            if (m_MemFile != null)
            {
                m_MemFile.Dispose();
                m_MemFile = null;
            }
            return true;
        }
    }
}
