using System;
using System.Linq;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using zalteNia;

namespace lorbeVio
{
    public class UnManagedBusinessDataLayer
    {

        #region API

        public static Int32 GetObjectProperties(object obj)
        {
            object outValue = null;
            Int32 iRetVal = 0;

            // get the Type of the COM object
            Type comObjType = obj.GetType();

            // get all the properties of the COM object
            System.Reflection.PropertyInfo[]
                      properties = comObjType.GetProperties();

            foreach (System.Reflection.PropertyInfo prop in properties)
            {
                outValue = prop.GetValue(obj, null);
            }


            return iRetVal;
        }

        private static bool IsX86
        {
            get { return IntPtr.Size == 4; }
        }

        /// <summary>
        /// The caller's variable is not cleared, because obj is passed by value. A full GC is
        /// forced on every call, even after a failure.
        /// </summary>
        public static void ReleaseCOMObject(object obj)
        {
            try
            {
                Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex, 42, "ReleaseCOMObject");
                obj = null;
            }
            finally
            {
                GC.Collect();
            }
        }

        public static object CreateCOMObject(String ComponentClassName)
        {
            Type typeInstance;
            object objInstance = null;
            // An unknown ProgID gives a null type, and CreateInstance then throws; nothing here
            // catches it.
            typeInstance = Type.GetTypeFromProgID(ComponentClassName);
            objInstance = Activator.CreateInstance(typeInstance);
            return objInstance;
        }


        /// <summary> 
        /// 
        /// </summary> 
        /// <param name="obj">The object to convert to the byte array</param> 
        /// <returns>An array of bytes containing the requested data</returns> 
        public static byte[] StructureToByteArray(Object obj)
        {
            byte[] ByteArray = null;
            try
            {
                // SizeOf measures the unmanaged layout, which can differ from the managed size.
                // When a step throws, the error is logged and null is returned, and the unmanaged
                // buffer is not freed on that path.
                int len = System.Runtime.InteropServices.Marshal.SizeOf(obj);
                ByteArray = new byte[len];
         
                IntPtr i = Marshal.AllocHGlobal(len);

                // copy structure to ptr 
                System.Runtime.InteropServices.Marshal.StructureToPtr(obj, i, false);

                // copy ptr to byte array 
                System.Runtime.InteropServices.Marshal.Copy(i, ByteArray, 0, len);

                System.Runtime.InteropServices.Marshal.FreeHGlobal(i);
            }
            catch (System.Exception exc)
            {
                ELSAVIO.Common.Logging.Logger.Error(exc, 80, "StructureToByteArray");
            }
            return ByteArray;
        }

        public static byte[] StructureToBytes(stNetMeasurementHeader str)
        {
            int len = System.Runtime.InteropServices.Marshal.SizeOf(str);
            byte[] arr = new byte[len];
            GCHandle h = default(GCHandle);
            try
            {
                // Pin the managed memory while, copy it out the data, then unpin it 
                h = GCHandle.Alloc(arr, GCHandleType.Pinned);
              
                // Marshals straight into the pinned array, so no temporary unmanaged buffer is
                // needed; the finally block unpins it even when marshalling throws.
                System.Runtime.InteropServices.Marshal.StructureToPtr(str, h.AddrOfPinnedObject(), false);
            }
            finally
            {
                if (h.IsAllocated)
                {
                    h.Free();
                }
            }
            return arr;
        }

        public static byte[] AllocateByteArray(int len)
        {
            byte[] ByteArray;
            ByteArray = new byte[len];
            return ByteArray;
        }

        /// <summary> 
        /// 
        /// </summary> 
        /// <param name="bytearray">An array of bytes containing the requested data</param> 
        /// <param name="len">the length of the generic object</param> 
        /// <param name="anyType">An uninstaniated object of the type to create</param> 
        /// <returns>A Structure containing the data in the byte Array</returns> 
        public static Object ByteArrayToStructure(byte[] bytearray,int len,Type anyType)
        {
            // create a pointer to the byte array. Immportant: The byte array may not be greater than the size of the structure
           
            // alocates memory for the length of the class type used
            IntPtr i = Marshal.AllocHGlobal(len);

            // copy the source array to a C ptr. will throw marshal null exception on an error.
            Marshal.Copy((byte[])bytearray, 0, i, len);

            Object obj;
            // create instace of the structure type and init from ptr;
            obj = Marshal.PtrToStructure(i, anyType);

            Marshal.FreeHGlobal(i);

            // return the derived structure;
            return obj;
        }

        public static void EnumCOMFields(string strProgID)
        {
            

        }

        /// <summary>
        /// recursively deletes the files and directories in the given folder path
        /// </summary>
        /// <param name="FolderName"></param>
        public static void CleanFolder(string FolderName)
        {
            // Removes the folder's contents, deepest folders first, but keeps the folder itself; a
            // locked or read-only file throws and stops the rest.
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(FolderName);

            foreach (System.IO.FileInfo file in di.GetFiles())
            {
                file.Delete();
            }

            foreach (System.IO.DirectoryInfo subDirectory in di.GetDirectories())
            {
                CleanFolder(subDirectory.FullName);
                subDirectory.Delete();
            }
        }

        /// <summary>
        /// returns the file count in the given folder path
        /// </summary>
        /// <param name="FolderName"></param>
        /// <returns></returns>
        public static long GetFileCount(string FolderName)
        {
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(FolderName);
            return di.GetFiles().Count();

        }

        public static bool IsZip(string strFilename, string strPrefix, string strExtension)
        {
            bool retVal = false;

            if (string.IsNullOrEmpty(strFilename)) return retVal;

            if (string.IsNullOrEmpty(strPrefix)) return retVal;

            if (string.IsNullOrEmpty(strExtension)) return retVal;

            return retVal;

        }

        #region Convert

        /// <summary>
        /// returns a byte array from a given float array
        /// </summary>
        /// <param name="floats"></param>
        /// <returns></returns>
        public static byte[] ConvertFloatToByteArray(float[] floats)
        {
            // Four bytes per float in machine byte order; for example 3 floats give 12 bytes.
            byte[] arrBytes = new byte[floats.Length * 4];
            Buffer.BlockCopy(floats, 0, arrBytes, 0, arrBytes.Length);
            return arrBytes;
        }

        #endregion

        #region Time

        public static double GetCurrentTime()
        {
            double oa = 0;

            // The round trip through the ISO string drops any precision that format does not keep,
            // so the result matches times stored the same way.
            DateTime t = DateTime.Now;
            string dose = CNetDateTime.ConvertDateTimeToIsoString(t);
            t = CNetDateTime.ConvertIsoStringToDateTime(dose);

            oa = t.ToOADate();

            return oa;
        }

        #endregion
        #endregion


    /// <summary>
    /// Copying by serializing and reading back gives an independent object graph;
    /// PreserveObjectReferences keeps shared and circular references. T must be serializable by
    /// DataContractSerializer.
    /// </summary>
    public static T DeepStructureCopy<T>(T obj)
    {
        System.Runtime.Serialization.DataContractSerializer serializer =
            new System.Runtime.Serialization.DataContractSerializer(typeof(T),
                new System.Runtime.Serialization.DataContractSerializerSettings { PreserveObjectReferences = true });
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
        {
            serializer.WriteObject(ms, obj);
            ms.Position = 0;
            return (T)serializer.ReadObject(ms);
        }
    }
}
}
