/*
 * Moves the persisted state of an ActiveX control hosted in an AxHost to and from a COM helper
 * library, "mpPersistStorage.Interface", by way of named Windows shared memory. Serialize asks the
 * library to Save the control into a fresh named section, reads a 4-byte length header plus that
 * many bytes from it, and returns them as an uppercase hex string. Deserialize reverses this: it
 * decodes the hex, writes the same header-plus-data layout into a new named section it creates,
 * and asks the library to Load the control from it. WriteMem and ReadMem call Save and Load
 * directly against a section name chosen by the caller.
 */
using System;
using System.Windows.Forms;

namespace syraRio
{
    //------------------------------------------------------------------
    //	CLASS:	CNetCOMStorage
    //------------------------------------------------------------------

    static public class CNetCOMStorage
    {
        //	Get Serialize Code (binary) from Control

        static public string Serialize(AxHost oControl, string ObjectName)
        {
            // Stays empty unless every step succeeds, so callers receive an empty string on any
            // failure; every failure path jumps to FUNCTION_END for cleanup.
            string strBinaryData = string.Empty;
            byte[] bBinaryData = null;

            dynamic oLibrary = null;
            string strShareMemoryName = string.Empty;

            object oContol = null;

            System.IO.MemoryMappedFiles.MemoryMappedFile pMemFile = null;
            System.IO.MemoryMappedFiles.MemoryMappedViewAccessor pMemViewAccessor = null;

            // A new GUID per call gives each Serialize its own section name, so concurrent calls
            // do not open each other's mapping.
            Guid aTempGuid = Guid.NewGuid();

            #region Validate Parameters

            if (oControl == null)
            {

                ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Serialize> - Control invalid.");
                goto FUNCTION_END;
            }

            if (string.IsNullOrEmpty(ObjectName))
            {

                ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Serialize> - ObjectName invalid.");
                goto FUNCTION_END;
            }
            #endregion

            #region Retrieve Serialize data

            oContol = oControl;
            if (oContol == null)
            {

                ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Serialize> - Control is not defined.");

                goto FUNCTION_END;
            }

            // The library receives the underlying control object from GetOcx, not the AxHost
            // wrapper.
            oContol = oControl.GetOcx();
            if (oContol == null)
            {

                ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Serialize> - Basic Control invalid.");
                goto FUNCTION_END;
            }

            strShareMemoryName = string.Format("mpNetPersistency-{0}", aTempGuid.ToString());
            if (string.IsNullOrEmpty(strShareMemoryName))
            {

                ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Serialize> - ShareMemoryName invalid.");
                goto FUNCTION_END;
            }

            int iResult;
            // If the library is not created, calling Save on the null dynamic throws inside the
            // try below, is logged, and leaves bSaved false.
            oLibrary = ELSAVIO.Common.CNetComFunctions.CreateX86ComLibrary("mpPersistStorage.Interface", out iResult);

            bool bSaved = false;
            try
            {
                // Save must create the named section and fill it with a 4-byte length followed by
                // the data; everything after this point reads that layout.
                bSaved = oLibrary.Save(oContol, ObjectName, strShareMemoryName);
            }
            catch (Exception e)
            {
                ELSAVIO.Common.Logging.Logger.Error(e);
            }

            if (!bSaved)
            {

                ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Serialize> - .");
                goto FUNCTION_END;
            }
            #endregion


            //	Read Myfile (created by previous call to the C++ function) and prepare to serialize

            try
            {
                // OpenExisting only succeeds while the section created by Save still exists, which
                // is why CloseSharedMemory is deferred until the end.
                pMemFile = System.IO.MemoryMappedFiles.MemoryMappedFile.OpenExisting(strShareMemoryName);
            }
            catch (Exception e)
            {
                ELSAVIO.Common.Logging.Logger.Error(e);


            }

            if (pMemFile == null)
            {

                ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Serialize> - Memory File invalid.");
                goto FUNCTION_END;
            }

            try
            {
                // With no offset or size given, the view covers the whole mapping, so the header
                // and data are read by absolute offset.
                pMemViewAccessor = pMemFile.CreateViewAccessor();
            }
            catch (Exception e)
            {
                ELSAVIO.Common.Logging.Logger.Error(e);
            }

            if (pMemViewAccessor == null)
            {
                ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Serialize> - Memory File Accessor invalid.");

                goto FUNCTION_END;
            }

            // Reads the 4-byte length header at offset 0.
            byte[] buffer = new byte[4];
            pMemViewAccessor.ReadArray<byte>(0, buffer, 0, sizeof(Int32));

            int shift = 0;
            UInt32 iRes = 0;


            // Assembles the header least-significant byte first: bytes 10 00 00 00 give 16, and
            // bytes 00 01 00 00 give 256.
            foreach (byte aByte in buffer)
            {

                iRes = iRes | (UInt32)(aByte << shift);

                shift = shift + 8;

            }

            // A header value above int.MaxValue turns negative in this cast and is rejected by the
            // check below, as is a header of 0.
            int iSerializeSize = (int)iRes;
            if (iSerializeSize <= 0)
            {

                ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Serialize> - Memory File Size invalid [{iSerializeSize}].");
                goto FUNCTION_END;
            }
            bBinaryData = new byte[iSerializeSize];

            try
            {
                // The data starts right after the 4-byte header, so the read offset is 4.
                Int64 iSeek = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

                //	Read the BinaryData
                pMemViewAccessor.ReadArray<byte>(iSeek, bBinaryData, 0, iSerializeSize);

            }
            catch (Exception e)
            {
                // An exception from the read is logged, and clearing bBinaryData sends control to
                // the failure check below.
                ELSAVIO.Common.Logging.Logger.Error(e);
                bBinaryData = null;

            }

            if (bBinaryData == null)
            {

                ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Serialize> - Memory File Accessor Data Array invalid.");
                goto FUNCTION_END;
            }

            if (bBinaryData.Length == 0)
            {

                ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Serialize> - Memory File Accessor Data Array Size invalid.");
                goto FUNCTION_END;
            }

            // Each byte becomes two hex characters, so the result is exactly twice the length of
            // the data.
            strBinaryData = Bin2Hex(bBinaryData);

        // Disposes the view before the mapping, then lets the library close its side and releases
        // it; each step runs only for objects that were actually created.
        FUNCTION_END:
            if (pMemViewAccessor != null)
            {
                pMemViewAccessor.Dispose();
                pMemViewAccessor = null;
            }


            if (pMemFile != null)
            {
                pMemFile.Dispose();
                pMemFile = null;
            }


            if (oLibrary != null)
            {
                // CloseSharedMemory is called only after the view and mapping held here are
                // disposed.
                oLibrary.CloseSharedMemory();

                ELSAVIO.Common.CNetComFunctions.ReleaseX86ComLibrary(oLibrary);
            }

            return strBinaryData;
        }

        //	Set Control based on Serialize Code (binary)

        static public bool Deserialize(string strBinaryData, string ObjectName, AxHost oControl)
        {
            // Becomes true only after Load succeeds and the control is refreshed; every earlier
            // exit leaves it false.
            bool bRetVal = false;

            #region Parameters Validation

            byte[] bBinaryData = null;
            dynamic oLibrary = null;
            System.IO.MemoryMappedFiles.MemoryMappedFile pMemFile = null;

            try
            {

                if (string.IsNullOrEmpty(strBinaryData))
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Deserialize> - BinaryData invalid.");
                    goto FUNCTION_END;
                }

                // A string of odd length loses its last character, and a non-hex pair throws; the
                // catch below logs it and the method returns false.
                bBinaryData = Hex2Bin(strBinaryData);

                if (bBinaryData == null)
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Deserialize> - Hex2Bin failed [{strBinaryData}].");
                    goto FUNCTION_END;
                }

                if (bBinaryData.Length <= 0)
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Deserialize> - Hex2Bin failed size = 0, [{strBinaryData}].");
                    goto FUNCTION_END;
                }

                if (string.IsNullOrEmpty(ObjectName))
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Deserialize> - ObjectName not defined.");
                    goto FUNCTION_END;
                }

                if (oControl == null)
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Deserialize> - Control not defined.");
                    goto FUNCTION_END;
                }

                object oContol = oControl;
                if (oContol == null)
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Deserialize> - Control invalid.");
                    goto FUNCTION_END;
                }

                oContol = oControl.GetOcx();
                if (oContol == null)
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Deserialize> - Basic Control invalid.");
                    goto FUNCTION_END;
                }


                // A fresh GUID-based name keeps this mapping separate from any other call's.
                string strShareMemoryName;

                Guid aGuid = Guid.NewGuid();



                strShareMemoryName = string.Format("mpNetPersistency-{0}", aGuid.ToString());
                if (string.IsNullOrEmpty(strShareMemoryName))
                {
                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Deserialize> - ShareMemoryName invalid.");
                    goto FUNCTION_END;
                }

                //Create Mapping
                pMemFile = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateNew(strShareMemoryName, bBinaryData.Length + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32)));
                if (pMemFile == null)
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.Deserialize> - MemoryMappedFile.CreateNew failed.");
                    goto FUNCTION_END;
                }

                // The layout written below matches what Serialize reads: the length in 4 bytes at
                // offset 0, then the data at offset 4, inside a mapping sized length plus 4.
                Int64 iSeek = 0;

                ////	Write Data Size
                byte[] bInt32Bytes = GetInt32ToBytes(bBinaryData.Length);
                // Besides returning the value, GetBytesToInt32 reverses bInt32Bytes in place on
                // little-endian hosts, which undoes the reversal in GetInt32ToBytes. The header is
                // therefore written least-significant byte first, as Serialize's shift loop
                // expects. Removing this call would change the bytes written.
                int iRes = GetBytesToInt32(bInt32Bytes);

                using (System.IO.MemoryMappedFiles.MemoryMappedViewAccessor pView = pMemFile.CreateViewAccessor())
                {

                    pView.WriteArray<byte>(iSeek, bInt32Bytes, 0, bInt32Bytes.Length);
                }

                ////	Write Data
                iSeek += System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32));

                // The second view writes the payload right after the 4-byte header.
                using (System.IO.MemoryMappedFiles.MemoryMappedViewAccessor pView = pMemFile.CreateViewAccessor())
                {


                    pView.WriteArray<byte>(iSeek, bBinaryData, 0, bBinaryData.Length);
                }
                //Call COM Function
                int iResult;
                // The mapping created here must stay open until Load has read it, so it is
                // disposed only at FUNCTION_END.
                oLibrary = ELSAVIO.Common.CNetComFunctions.CreateX86ComLibrary("mpPersistStorage.Interface", out iResult);

                // A failed Load exits without logging and leaves the result false.
                if (!oLibrary.Load(oContol, ObjectName, strShareMemoryName))
                {

                    goto FUNCTION_END;
                }

                // Refresh repaints the control after its state has been loaded.
                oControl.Refresh();

                bRetVal = true;

// Sits inside the try, so both validation exits and the normal path dispose the mapping here; an
// exception skips this, and only the library is released in finally.
FUNCTION_END:

                if (pMemFile != null)
                {
                    pMemFile.Dispose();
                    pMemFile = null;
                }
            }

            catch (Exception e)
            {
                ELSAVIO.Common.Logging.Logger.Error(e);
            }
            finally
            {
                // Runs on every path, including early exits where oLibrary is still null.
                ELSAVIO.Common.CNetComFunctions.ReleaseX86ComLibrary(oLibrary);
            }

            #endregion

            return bRetVal;
        }

        /// <summary>
        /// Returns the bytes most-significant first on little-endian hosts: 16 gives 00 00 00 10.
        /// </summary>
        static private byte[] GetInt32ToBytes(Int32 iValue)
        {

            byte[] bBytes = BitConverter.GetBytes(iValue);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bBytes);
            return bBytes;
        }

        /// <summary>
        /// Reverses the caller's array itself, not a copy, before converting; on little-endian
        /// hosts 00 00 00 10 gives 16, and the caller's array is left in the order 10 00 00 00.
        /// </summary>
        static private Int32 GetBytesToInt32(byte[] bValue)
        {

            byte[] bBytes = bValue;
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bBytes);
            return (BitConverter.ToInt32(bBytes, 0));
        }

        /// <summary>
        /// Turns each pair of hex characters into one byte: "0AFF" gives { 0x0A, 0xFF }. Null or
        /// empty input gives an empty array.
        /// </summary>
        static private byte[] Hex2Bin(string hex)
        {
            if (hex == null || hex.Length < 1)
                return new byte[0];
            // Integer division drops an unpaired last character: "1A2" yields the single byte
            // 0x1A.
            int llength = hex.Length / 2;

            byte[] bin = new byte[llength];
            llength *= 2;


            // Steps two characters at a time; int.Parse throws FormatException for any pair that
            // is not hex.
            for (int i = 0; i < llength; ++i, ++i)
            {
                int val = int.Parse(hex.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                bin[i / 2] = (byte)val;
            }
            return bin;
        }

        /// <summary>
        /// Writes two uppercase hex digits per byte so that Hex2Bin can read the string back in
        /// fixed pairs.
        /// </summary>
        static private string Bin2Hex(byte[] binary)

        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            foreach (byte b in binary)
            {
                // {0:X} prints one digit for values 0 to 15, so those get a leading zero: 10
                // becomes "0A", while 255 stays "FF".
                if (b > 15)
                {

                    sb.AppendFormat("{0:X}", b);
                }
                else
                { //single digit
                    sb.AppendFormat("0{0:X}", b);
                }
            }
            return sb.ToString();
        }

        //--------------------------------------------------------------------
        //	Shared Memory Serialization
        static public object WriteMem(AxHost oControl, String strObjectName, String strShareMemoryName)
        {
            // Returns the library object to the caller still created and unreleased, so the caller
            // takes it over. It is null only when validation fails or creation produces nothing.
            dynamic oLibrary = null;

            #region Validate Parameters

            try
            {
                if (oControl == null)
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.WriteMem> - Control invalid.");
                    return oLibrary;
                }

                if (string.IsNullOrEmpty(strObjectName))
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.WriteMem> - ObjectName invalid.");
                    return oLibrary;
                }
                #endregion

                #region Retrieve Serialize data

                object oContol;
                oContol = oControl;
                if (oContol == null)
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.WriteMem> - Control is not defined.");

                    return oLibrary;
                }

                oContol = oControl.GetOcx();
                if (oContol == null)
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.WriteMem> - Basic Control invalid.");
                    return oLibrary;
                }



                int iResult;
                oLibrary = ELSAVIO.Common.CNetComFunctions.CreateX86ComLibrary("mpPersistStorage.Interface", out iResult);

                // Unlike Serialize, the section is named by the caller, and nothing here reads it
                // back or calls CloseSharedMemory.
                if (!oLibrary.Save(oContol, strObjectName, strShareMemoryName))
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.WriteMem> - .");
                    return oLibrary;
                }
            }
            catch (Exception e)
            {
                // An exception thrown after the library was created still returns that library
                // below, unreleased.
                ELSAVIO.Common.Logging.Logger.Error(e);
            }
            #endregion

            return oLibrary;
        }



        /// <summary>
        /// Asks the library to load the control's state from a section that the caller has already
        /// named and filled; nothing is returned, and failures are only logged.
        /// </summary>
        static public void ReadMem(AxHost oControl, string strObjectName, string strShareMemoryName)
        {
            dynamic oLibrary = null;

            try
            {
                #region Parameters Validation

                // The section name is checked first; empty object names and a missing control are
                // rejected before any COM work starts.
                if (string.IsNullOrEmpty(strShareMemoryName))
                {
                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.ReadMem> - ShareMemoryName invalid.");
                    return;
                }

                if (string.IsNullOrEmpty(strObjectName))
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.ReadMem> - ObjectName not defined.");
                    return;
                }

                if (oControl == null)
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.ReadMem> - Control not defined.");
                    return;
                }

                object oContol = oControl.GetOcx();
                if (oContol == null)
                {

                    ELSAVIO.Common.Logging.Logger.Error($"<CNetCOMStorage.ReadMem> - Basic Control invalid.");

                    return;
                }

                int iResult;
                oLibrary = ELSAVIO.Common.CNetComFunctions.CreateX86ComLibrary("mpPersistStorage.Interface", out iResult);

                // A failed Load returns silently, with no log entry.
                if (!oLibrary.Load(oContol, strObjectName, strShareMemoryName))
                {

                    return;
                }

            }

            catch (Exception e)
            {
                ELSAVIO.Common.Logging.Logger.Error(e);
            }
            finally
            {
                // Unlike WriteMem, the library is always released here, on success, failure or
                // exception alike.
                ELSAVIO.Common.CNetComFunctions.ReleaseX86ComLibrary(oLibrary);
            }

            #endregion

        }


    }
}
