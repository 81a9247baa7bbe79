/*
 * Holds a 256-value level table with a version tag and a 128 by 2 shape in a sequential struct,
 * and moves it between processes through a named memory-mapped file or through a plain byte array.
 * Write marshals the struct into a freshly named mapping, keeps that mapping open in a field and
 * returns its name. Read opens a mapping by name, unmarshals it and takes the levels only when the
 * version tag matches the current one. WriteToByteArray and ReadFromByteArray use the same
 * marshalling without shared memory. Clear resets everything to defaults and runs before every
 * accepted copy.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq;
using zalteNia;
using System.IO.MemoryMappedFiles;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
    [Guid("3314181B-F4AA-4f10-AD43-40DCFC05C806")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetBackgroundNoiseCorrection : CNetBusinessObjectBase, IComparable, INetBackgroundNoiseCorrection
    {
        /// <summary>
        /// Version tag that Clear stamps into every block and that incoming data must carry; Read
        /// and ReadFromByteArray drop any block whose tag differs.
        /// </summary>
        private const int _VERSION1 = 20160307;
        /// <summary>
        /// Default table shape: 128 rows by 2 columns gives 128 * 2 = 256 cells, the same count as
        /// the Level array and the indexer's bounds.
        /// </summary>
        private const int _SPL_LIMIT_ROWS = 128;
        private const int _SPL_LIMIT_COLS = 2;

        /// <summary>
        /// Sequential layout makes the marshalled size 3 * 4 bytes of header plus 256 * 4 bytes of
        /// levels, 1036 bytes in all. That is both the size of the mapping Write creates and the
        /// length of the view Read opens.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct stBackgroundNoiseCorrection
        {
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;
            [MarshalAs(UnmanagedType.I4)]
            public int Rows;
            [MarshalAs(UnmanagedType.I4)]
            public int Cols;
            /// <summary>
            /// The fixed SizeConst makes Marshal emit exactly 256 floats; Clear allocates an array
            /// of that same length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public float[] Level;
        }

        //=====================================================================
        private stBackgroundNoiseCorrection _BackgroundNoiseCorrection = new stBackgroundNoiseCorrection();

        /**
        * NetCom Computation Shared memory
        */

        /// <summary>
        /// Name of the memory mapped file.
        /// </summary>
        private string _strTransferShmName = string.Empty;

        /// <summary>
        /// memory mapped file which is used to transfer the data.
        /// </summary>
        private MemoryMappedFile _TransferSharedMemory = null;

        #region CONSTRUCTION/DESTRUCTION

        public CNetBackgroundNoiseCorrection() : base()
        {
            // Clear allocates the Level array and sets the version and shape; without it the
            // indexer would throw on the null array.
            Clear();
        }

        //---------------------------------------------------------------------
        ~CNetBackgroundNoiseCorrection()
        {
            // Releases any mapping still held from the last Write.
            CloseSharedMemory();
        }

        #endregion

        #region MEMBERS

        //---------------------------------------------------------------------
        /// <summary>
        /// Close the shared memory object and releases all its resources.
        /// </summary>
        private bool CloseSharedMemory()
        {
            // Write keeps its mapping in the field so the named object stays open for other
            // processes after Write returns; disposing it here ends that.
            if (_TransferSharedMemory != null)
            {
                _TransferSharedMemory.Dispose();
                _TransferSharedMemory = null;
            }
            // Clearing the cached name makes GetSharedMemoryWriterName build a new one on its next
            // call.
            _strTransferShmName = string.Empty;

            return true;
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// Create new NetCom SHM file name
        /// </summary>
        private string GetSharedMemoryWriterName()
        {
            // A name is built only when none is cached. A new GUID together with a timestamp to
            // the second keeps names distinct even for calls within the same second.
            if (string.IsNullOrEmpty(_strTransferShmName))
            {
                string sDate = "";
                DateTime dt = new DateTime();
                dt = DateTime.Now;

                // Generate a new filename.
                sDate = string.Format("{0:yyyyMMdd_HHmmss}", dt);
                Guid guid = System.Guid.NewGuid();
                _strTransferShmName = "BackgroundNoiseCorrection_Shm_" + guid.ToString() + "_" + sDate;
            }
            return _strTransferShmName;
        }

        #endregion

        #region PROPERTIES
        //---------------------------------------------------------------------
        public int VersionNumber
        {
            get { return _BackgroundNoiseCorrection.lVersionNumber; }
            // Any write marks the object modified, even if the value is unchanged. A changed
            // version is carried out by Write and WriteToByteArray, and Read then rejects that
            // block because it compares against _VERSION1.
            set { _BackgroundNoiseCorrection.lVersionNumber = value; Modified = true; }
        }
        //---------------------------------------------------------------------
        public int Rows
        {
            // Only Clear sets Rows and Cols, and Copy never takes them from incoming data, so they
            // always hold 128 and 2.
            get { return _BackgroundNoiseCorrection.Rows; }
        }
        //---------------------------------------------------------------------
        public int Cols
        {
            get { return _BackgroundNoiseCorrection.Cols; }
        }
        //---------------------------------------------------------------------
        [System.Runtime.CompilerServices.IndexerName("Level")]
        public float this[int index]
        {
            get
            {
                if (_BackgroundNoiseCorrection.Level == null)
                    throw new System.NullReferenceException("_Level");
                // The bounds are fixed at 256 rather than read from Level.Length; with the array
                // Clear allocates, the two agree.
                if (index < 0 || index >= 256)
                    throw new ArgumentOutOfRangeException("index");
                return _BackgroundNoiseCorrection.Level[index];
            }
            set
            {
                if (_BackgroundNoiseCorrection.Level == null)
                    throw new System.NullReferenceException("_Level");
                if (index < 0 || index >= 256)
                    throw new ArgumentOutOfRangeException("index");
                _BackgroundNoiseCorrection.Level[index] = value;
                Modified = true;
            }
        }
        //---------------------------------------------------------------------
        public void Clear()
        {
            // Clear detaches the object from its parent and resets Modified. The second reset
            // after the allocation leaves a freshly cleared object unmodified.
            Modified = false;
            Parent = null;

            _BackgroundNoiseCorrection = new stBackgroundNoiseCorrection();
            _BackgroundNoiseCorrection.lVersionNumber = _VERSION1;
            _BackgroundNoiseCorrection.Rows = _SPL_LIMIT_ROWS;
            _BackgroundNoiseCorrection.Cols = _SPL_LIMIT_COLS;
            // Calloc
            _BackgroundNoiseCorrection.Level = new float[256];
            Modified = false;
        }
        //---------------------------------------------------------------------
        private bool Copy(stBackgroundNoiseCorrection that)
        {
            bool bResult = false;

            // Only the Level values come from the source. Version, rows and columns keep Clear's
            // defaults. A marshalled source always carries 256 levels, which is the count copied.
            Clear();
            Array.Copy(that.Level, 0, _BackgroundNoiseCorrection.Level, 0, 256);

            // Leaves the object marked modified, although Clear has just reset the flag.
            Modified = true;
            bResult = true;

            return bResult;
        }

        //---------------------------------------------------------------------
        public bool Read(string shmId)
        {
            bool bRet = false;
            long szDataLength = 0;

            // An empty id returns false and leaves the current data untouched.
            if (string.IsNullOrEmpty(shmId))
                return bRet;

            // determine the length of the stBackgroundNoiseCorrection structure
            szDataLength = Marshal.SizeOf(typeof(stBackgroundNoiseCorrection));

            try
            {
                // Attach to exisiting shm file
                using (MemoryMappedFile mmfZadoc = MemoryMappedFile.OpenExisting(shmId))
                {
                    if (mmfZadoc != null)
                    {
                        // create a reader for the shm file
                        using (MemoryMappedViewAccessor Reader = mmfZadoc.CreateViewAccessor(0, szDataLength))
                        {
                            // read the shm file content
                            byte[] bZadocMapping = new byte[szDataLength];
                            // The view spans exactly the marshalled size of the struct, 1036
                            // bytes, and the whole of it is copied into the managed buffer before
                            // any parsing.
                            Reader.ReadArray(0, bZadocMapping, 0, bZadocMapping.Length);

                            // Clear our block
                            Clear();

                            // marshal the binary data to the managed structure 
                            stBackgroundNoiseCorrection TempZadocMapping = ByteArrayToStructure<stBackgroundNoiseCorrection>(bZadocMapping);

                            // Clear runs before this check and has just reset the version to
                            // _VERSION1. So only blocks with that tag are accepted, and a block
                            // with any other tag leaves the object at its defaults rather than at
                            // its earlier values.
                            if (TempZadocMapping.lVersionNumber == _BackgroundNoiseCorrection.lVersionNumber)
                            {
                                Copy(TempZadocMapping);
                                Modified = true;
                            }
                        }
                    }
                }
                // True means the mapping was opened and read, whether or not the version matched
                // and the levels were taken.
                bRet = true;
            }
            catch (FileNotFoundException xFileNotFoundException)
            {
                // OpenExisting reports a name with no mapping behind it this way. It is logged as
                // a warning and Read returns false.
                Logger.Warn(string.Format("{0} not available anymore", shmId), xFileNotFoundException);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return bRet;
        }
        //---------------------------------------------------------------------
        public string Write()
        {
            string shmOutput = string.Empty;
            MemoryMappedViewAccessor Reader = null;
            byte[] bData = null;
            long szDataLenth = 0;

            // Each Write drops the previous mapping, and because that also clears the cached name,
            // it publishes under a new name. Readers must use the name returned by the latest
            // call.
            CloseSharedMemory();
            _strTransferShmName = GetSharedMemoryWriterName();

            if (string.IsNullOrEmpty(_strTransferShmName))
                return shmOutput;

            try
            {
                // convert the managed struct to binary data
                bData = StructureToByteArray(_BackgroundNoiseCorrection);

                szDataLenth = bData.Length;
                // The mapping is sized to the marshalled struct, 1036 bytes.
                _TransferSharedMemory = MemoryMappedFile.CreateOrOpen(_strTransferShmName, szDataLenth);

                Reader = _TransferSharedMemory.CreateViewAccessor(0, szDataLenth);
                Reader.WriteArray(0, bData, 0, bData.Length);
                Reader.Flush();

                // The name is handed back only after the bytes are written and flushed. On any
                // exception the caller gets an empty string.
                shmOutput = _strTransferShmName;
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("CNetBackgroundNoiseCorrection: Write => {0}", e));
            }

            // The view accessor is released on both the success and the failure path, while the
            // mapping itself stays open in the field.
            if (Reader != null)
            {
                Reader.Flush();
                Reader.Dispose();
                Reader = null;
            }

            return shmOutput;
        }
        //---------------------------------------------------------------------
        public byte[] WriteToByteArray()
        {
            byte[] bData = null;
            try
            {
                // Yields the same 1036 bytes that Write puts into shared memory, or null if
                // marshalling throws.
                bData = StructureToByteArray(_BackgroundNoiseCorrection);
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("CNetBackgroundNoiseCorrection: WriteToByteArray => {0}", e));
            }
            return bData;
        }
        //---------------------------------------------------------------------
        public bool ReadFromByteArray(byte[] data)
        {
            bool bResult = false;
            try
            {
                // Clear our block
                Clear();

                // marshal the binary data to the managed structure 
                stBackgroundNoiseCorrection TempZadocMapping = ByteArrayToStructure<stBackgroundNoiseCorrection>(data);

                // A null array, or one shorter than 1036 bytes, makes ByteArrayToStructure log and
                // return a default struct. Its version of 0 fails this check, so the object stays
                // cleared, and the method still returns true.
                if (TempZadocMapping.lVersionNumber == _BackgroundNoiseCorrection.lVersionNumber)
                {
                    Copy(TempZadocMapping);
                    Modified = true;
                }

                bResult = true;
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("CNetBackgroundNoiseCorrection: ReadFromByteArray => {0}", e));
            }
            return bResult;
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// converts a byte array into a managed structure
        /// </summary>
        /// <typeparam name="T">typeof the structure</typeparam>
        /// <param name="bytearray">ByteArray.</param>
        private static T ByteArrayToStructure<T>(byte[] bytearray)
        {
            // Copies exactly Marshal.SizeOf(T) bytes from the start of the array and ignores any
            // extra bytes. On any exception it logs and returns default(T).
            T obj = default(T);

            try
            {
                //  determine the lenth of the management struct.
                int length = Marshal.SizeOf(typeof(T));

                // Allocate the memory.
                // Create a pointer which will point to the allocated memory
                IntPtr ptr = Marshal.AllocHGlobal(length);

                // Copy the array of bytes in unmanaged memory
                Marshal.Copy(bytearray, 0, ptr, length);

                // Copy the unmanaged memory into the structure
                obj = (T)Marshal.PtrToStructure(ptr, typeof(T));

                Marshal.FreeHGlobal(ptr);

            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return obj;
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// converts the managed structure to a byte array.
        /// </summary>
        /// <typeparam name="T">typeof the structure</typeparam>
        /// <param name="obj">Structure.</param>
        private static byte[] StructureToByteArray<T>(T obj)
        {
            // determine the length of the free space
            int length = Marshal.SizeOf(obj);

            // prepare result array
            byte[] array = new byte[length];

            // Allocate the memory.
            // Create a pointer which will point to the allocated memory
            IntPtr TempBuffer = Marshal.AllocHGlobal(length);


            // convert the managed data to unmanaged binary data
            Marshal.StructureToPtr(obj, TempBuffer, false);

            // copy the unmanaged data to the result array
            Marshal.Copy(TempBuffer, array, 0, length);
            // The temporary unmanaged buffer is freed once its bytes are in the managed array.
            // Marshalling exceptions raised before this point reach the caller, where Write and
            // WriteToByteArray catch them.
            Marshal.FreeHGlobal(TempBuffer);

            return array;
        }

        //---------------------------------------------------------------------    
        private bool IsEqual(CNetBackgroundNoiseCorrection bnc1, CNetBackgroundNoiseCorrection bnc2)
        {

            // The Modified flag is part of equality, so two objects with identical data but
            // different Modified flags compare unequal.
            if (bnc1.Modified != bnc2.Modified)
                return false;

            if (bnc1.VersionNumber != bnc2.VersionNumber)
                return false;

            if (bnc1.Cols != bnc2.Cols)
                return false;

            if (bnc1.Rows != bnc2.Rows)
                return false;

            // The Level arrays are compared element by element.
            if (!bnc1._BackgroundNoiseCorrection.Level.SequenceEqual(bnc2._BackgroundNoiseCorrection.Level))
                return false;

            return true;
        }
        //---------------------------------------------------------------------
        public int CompareTo(Object obj)
        {
            CNetBackgroundNoiseCorrection Op1 = this;
            // Gives 0 when equal and -1 otherwise, never a positive value, so it tests equality
            // rather than defining an order. An argument of another type throws
            // InvalidCastException here, and a null argument throws NullReferenceException inside
            // IsEqual.
            CNetBackgroundNoiseCorrection Op2 = (CNetBackgroundNoiseCorrection)obj;

            if (!IsEqual(Op1, Op2))
                return -1;

            return 0;
        }
        //---------------------------------------------------------------------
        float INetBackgroundNoiseCorrection.this[int index]
        {
            // Forwards to the public indexer, so interface callers get the same bounds checks and
            // the same Modified update.
            get => this[index];
            set => this[index] = value;
        }

        #endregion
    }
}
