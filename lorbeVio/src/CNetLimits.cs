/*
 * Keeps a grid of float limit values, Rows by Cols and stored flat, under a small version header,
 * and passes it between processes through a named memory-mapped file. Write marshals the header
 * and then the floats into a new block and returns the block's name. Read opens a block by that
 * name, checks its version and loads the values. Clear resets the header to the dimensions set by
 * the constructor or by Copy and zero-fills the values. A private lock object guards the mapping
 * handle and its name in Write and CloseSharedMemory.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using zalteNia;
using Random = System.Random;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("F2003064-36BD-479f-8120-8AE855F9B4E1")]
    [ComVisible(true)]

    public class CNetLimits : CNetBusinessObjectBase, INetLimits
    {
        #region constants

        /// <summary>
        /// Clear stamps this number into every header, and Read accepts a block only when its
        /// header carries the same number.
        /// </summary>
        private const int _VERSION1 = 20160321;

        #endregion

        #region constructors and destructors

        /// <summary>
        /// The dimensions are stored before Clear because Clear builds the header and the value
        /// array from them; for example, (3, 4) gives 12 zeroed floats.
        /// </summary>
        public CNetLimits(int Rows, int Cols)
        {
            _Cols = Cols;
            _Rows = Rows;
            Clear();
        }

        /// <summary>
        /// Disposes any mapping still held by the object when it is collected.
        /// </summary>
        ~CNetLimits()
        {
            this.CloseSharedMemory();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Disposes the mapping and empties the stored name so the next Write generates a fresh
        /// one. It returns false only when an exception was logged. Pulse comes before Exit so that
        /// a thread waiting on the lock is woken.
        /// </summary>
        private bool CloseSharedMemory()
        {
            try
            {
                // Enter into the Monitor class with no timeout.
                Monitor.Enter(lockObject);
                if (_TransferSharedMemory != null)
                {
                    _TransferSharedMemory.Dispose();
                    _TransferSharedMemory = null;
                }

                _strTransferShmName = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex);
                return false;
            }
            finally
            {
                Monitor.Pulse(lockObject);
                Monitor.Exit(lockObject);
            }
        }

        /// <summary>
        /// Builds a name only when none is stored: a fixed prefix, a new GUID and the local time as
        /// yyyyMMdd_HHmmss. A stored name is returned unchanged, but Write empties it first, so
        /// each Write gets a new name.
        /// </summary>
        private string GetSharedMemoryWriterName()
        {
            {
                if (string.IsNullOrEmpty(_strTransferShmName))
                {
                    string ShmSeqNumber = "";
                    var dtTemp = new DateTime();
                    dtTemp = DateTime.Now;
                    ShmSeqNumber = string.Format("{0:yyyyMMdd_HHmmss}", dtTemp);
                    var newGuid = Guid.NewGuid();
                    _strTransferShmName = "Limits_Shm_" + newGuid.ToString() + "_" + ShmSeqNumber;
                }

                return _strTransferShmName;
            }
        }

        #endregion

        #region structs

        /// <summary>
        /// Sequential layout with Pack = 1 and three 4-byte ints makes a 12-byte header with no
        /// padding. The same layout is used on the write and read sides, and the float values
        /// follow it directly in the block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        private struct stLimits
        {
            [MarshalAs(UnmanagedType.I4)] public int lVersionNumber;
            [MarshalAs(UnmanagedType.I4)] public int Rows;
            [MarshalAs(UnmanagedType.I4)] public int Cols;
        }

        #endregion

        #region private variables

        /// <summary>
        /// Flat row-by-column values with length Rows * Cols, replaced by Clear.
        /// </summary>
        private float[] _LimitValues;
        private stLimits _Limits;

        private int _Cols = 0;
        private int _Rows = 0;
        private string _strTransferShmName = string.Empty;
        private object lockObject = new object();

        private MemoryMappedFile _TransferSharedMemory = null;

        #endregion

        #region public properties

        /// <summary>
        /// The setter marks the object modified, but Clear restores _VERSION1. Read calls Clear, so
        /// a value set here is lost before Read compares versions.
        /// </summary>
        public int VersionNumber
        {
            get { return _Limits.lVersionNumber; }
            set
            {
                _Limits.lVersionNumber = value;
                Modified = true;
            }
        }

        public int Rows => _Limits.Rows;

        public int Cols => _Limits.Cols;

        #endregion

        #region public methods


        public void SetLimits(float[] fLimits)
        {
            // fLimits is declared as dimension 0 to L_RowsMax x L_ColsMax
            int Count = fLimits.Length;
            // Input whose length is not exactly Rows * Cols is ignored without notice; a 3 by 4
            // grid needs 12 values.
            if (Count != _Limits.Cols * _Limits.Rows) return;
            Array.Copy(fLimits, _LimitValues, Count);
        }


        public void GetLimits(ref float[] fLimits)
        {
            // fLimits is declared as dimension 0 to L_RowsMax x L_ColsMax
            int CopyCount = _Limits.Cols * _Limits.Rows;
            // The caller's array is always replaced by a new one of Rows * Cols values.
            fLimits = new float[CopyCount];
            Array.Copy(_LimitValues,
                       fLimits,
                       CopyCount);
        }


        public void Clear()
        {
            // Modified is false at both ends, so a cleared object never counts as changed.
            Modified = false;
            _Limits = new stLimits();
            _Limits.lVersionNumber = _VERSION1;
            _Limits.Rows = _Rows;
            _Limits.Cols = _Cols;
            _LimitValues = new float[(_Rows * _Cols)]; // zerofilled
            Modified = false;
        }


        private bool Copy(stLimits Header, float[] LimitValues)
        {
            bool bRetVal = false;

            // Takes the incoming header's dimensions before Clear, so the value array is resized
            // to match them. Because Clear restores _VERSION1, the check below compares against
            // that constant. On a mismatch the method returns false and leaves a zeroed array.
            _Cols = Header.Cols;
            _Rows = Header.Rows;
            Clear();

            if (VersionNumber != Header.lVersionNumber)
            {
            }
            else
            {
                Array.Copy(LimitValues, _LimitValues, _LimitValues.Length);
                Modified = true;

                bRetVal = true;
            }

            return bRetVal;
        }

        public bool Read(string shmId)
        {
            var retVal = false;
            long iShmSize = 0;
            if (string.IsNullOrEmpty(shmId)) return retVal;

            // Block size is 12 header bytes plus 4 bytes per value, taken from this object's own
            // Rows and Cols. A 3 by 4 grid needs 12 + 48 = 60 bytes.
            iShmSize = Marshal.SizeOf(typeof(stLimits));
            iShmSize += _Limits.Rows * _Limits.Cols * sizeof(float);
            try
            {
                using (var Shm = MemoryMappedFile.OpenExisting(shmId))
                {
                    if (Shm != null)
                    {
                        using (var accessor = Shm.CreateViewAccessor(0, iShmSize))
                        {
                            var byteHeader = new byte[Marshal.SizeOf(typeof(stLimits))];
                            accessor.ReadArray(0, byteHeader, 0, byteHeader.Length);
                            // Clearing here discards earlier values and any changed VersionNumber.
                            // If the version check then fails, the object stays cleared.
                            Clear();
                            var myLimitsStruct = ByteArrayToStructure<stLimits>(byteHeader);
                            if (myLimitsStruct.lVersionNumber == _Limits.lVersionNumber)
                            {
                                var byteLimits = new byte[_Limits.Rows * _Limits.Cols * sizeof(float)];

                                accessor.ReadArray(byteHeader.Length, byteLimits, 0, byteLimits.Length);
                                // read array of bytes and convert to float
                                var myLimits =
                                    ConvertByteToFloat(
                                        byteLimits);

                                retVal = Copy(myLimitsStruct, myLimits); // sets the modified flag to true
                                Modified = true;
                            }
                        }
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                // OpenExisting throws FileNotFoundException when no block with this name exists,
                // which is logged only as a warning.
                ELSAVIO.Common.Logging.Logger.Warn(string.Format("{0} not available anymore", shmId), ex);
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex);
            }

            // Read returns true only when the block was found, the version matched and the values
            // were copied. A missing block, a version mismatch or a logged exception returns false.
            return retVal;
        }

        /// <summary>
        /// BlockCopy reinterprets the raw bytes as floats in the machine's byte order. The byte
        /// counts passed in here are always multiples of 4.
        /// </summary>
        private static float[] ConvertByteToFloat(byte[] array)
        {
            var floats = new float[array.Length / 4];
            System.Buffer.BlockCopy(array, 0, floats, 0, array.Length);
            return floats;
        }

        public string Write()
        {
            try
            {
                // Closing first releases this object's previous block and empties the name, so
                // each call publishes under a fresh name.
                CloseSharedMemory();

                // Enter into the Monitor class with no timeout.
                Monitor.Enter(lockObject);

                _strTransferShmName = GetSharedMemoryWriterName();
                if (string.IsNullOrEmpty(_strTransferShmName)) return _strTransferShmName;

                var byteHeader = StructureToByteArray(_Limits);
                long iShmSize = byteHeader.Length;
                var rainbyteArray = ELSAVIO.Common.Converter.ConvertFloatArrayToByteArray(_LimitValues);
                iShmSize += rainbyteArray.Length;
                // The mapping is kept in a field and not disposed, so the block stays available to
                // readers until the next Write or CloseSharedMemory.
                _TransferSharedMemory = MemoryMappedFile.CreateOrOpen(_strTransferShmName, iShmSize);
                using (var accessor = _TransferSharedMemory.CreateViewAccessor(0, iShmSize))
                {
                    accessor.WriteArray(0, byteHeader, 0, byteHeader.Length);
                    accessor.WriteArray(byteHeader.Length, rainbyteArray, 0, rainbyteArray.Length);
                    accessor.Flush();
                }

                return _strTransferShmName;
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(string.Format("CNetLimits: Write => {0}", ex) );
                // An empty name on failure is what Read rejects at once.
                return string.Empty;
            }

            finally
            {
                Monitor.Pulse(lockObject);
                Monitor.Exit(lockObject);
            }
        }

        /// <summary>
        /// Copies the bytes into unmanaged memory and marshals them into the struct. For stLimits,
        /// len is 12.
        /// </summary>
        private static T ByteArrayToStructure<T>(byte[] bytearray)
        {
            int len = Marshal.SizeOf(typeof(T));
            IntPtr i = Marshal.AllocHGlobal(len);

            // create structure from ptr
            Marshal.Copy(bytearray, 0, i, len);
            var result = (T) Marshal.PtrToStructure(i, typeof(T));
            // free allocated memory
            Marshal.FreeHGlobal(i);
            return result;
        }

        /// <summary>
        /// The reverse of ByteArrayToStructure: it marshals the struct into unmanaged memory and
        /// copies len bytes out.
        /// </summary>
        private static byte[] StructureToByteArray<T>(T obj)
        {
            int len = Marshal.SizeOf<T>(obj);
            byte[] arr = new byte[len];

            IntPtr ptr = Marshal.AllocHGlobal(len);
            Marshal.StructureToPtr<T>(obj, ptr, true);
            Marshal.Copy(ptr, arr, 0, len);
            Marshal.FreeHGlobal(ptr);
            return arr;
        }

        #endregion
    }
}
