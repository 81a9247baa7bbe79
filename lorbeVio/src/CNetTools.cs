namespace lorbeVio
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /**********************************************************************************************/
    /// <summary>
    /// Byte conversion helpers.
    /// </summary>
    /// \ingroup group_dotnet
    /**********************************************************************************************/
    public static class CNetTools
    {
        /// <summary>
        /// Trailing bytes beyond a multiple of four are left out of the result length, for example
        /// 10 bytes give 2 floats.
        /// </summary>
        public static float[] ConvertByteToFloat(this byte[] array)
        {
            // The copy below takes only whole floats, so bytes beyond a multiple of four are
            // dropped.
            float[] floatArr = new float[array.Length / 4];
            // Buffer.BlockCopy copies the raw bytes, so the floats use the byte order of the
            // running machine.
            Buffer.BlockCopy(array, 0, floatArr, 0, floatArr.Length * 4);
            return floatArr;
        }

        /// <summary>
        /// Coverts the bytes to structure.
        /// </summary>
        /// <typeparam name="T"> Type of the structure</typeparam>
        /// <param name="bytearray"> byte array.</param>
        /// <returns>The structure read from the bytes.</returns>
        public static T ByteArrayToStructure<T>(this byte[] bytearray)
        {
            // The array must hold at least this many bytes, otherwise Marshal.Copy throws.
            int objsize = Marshal.SizeOf(typeof(T));

            // The unmanaged buffer is released only on the success path below.
            IntPtr buff = Marshal.AllocHGlobal(objsize);
            Marshal.Copy(bytearray, 0, buff, objsize);

            // Fields are read following the layout attributes of T.
            T result = (T)Marshal.PtrToStructure(buff, typeof(T));
            Marshal.FreeHGlobal(buff);
            return result;
        }

        /// <summary>
        /// Gets a specific parameter name and value from the array of bytes
        /// </summary>
        /// <param name="ParameterBytes">[IN]The array of bytes</param>
        /// <param name="Parameter">[IN]The parameter</param>
        /// <param name="lParameters">      The l parameters.</param>
        /// <param name="ParamName">        Name of the parameter.</param>
        /// <param name="ParamValue">       The parameter value.</param>
        /// <returns>True:succeeded, False:failed</returns>
        public static bool GetBytesParameter(this Byte[] ParameterBytes, int Parameter, int lParameters,
                                                    out string ParamName, out string ParamValue)
        {
            // Result
            bool res = false;

            // The buffer is read as alternating name and value strings, each ending in a NUL byte.
            int ofs, ofsVal = 0, start, end;
            int len;

            // Search the wanted parameter
            ParamName = string.Empty;
            ParamValue = string.Empty;
            // An empty buffer returns false with both outputs set to empty strings.
            if (ParameterBytes.Length == 0) return false;

            // Parameter is 1-based; for the Nth pair the loop skips N-1 name and value pairs.
            start = 0;
            // With Parameter at 0 or below the loop never runs, so the first name is returned
            // together with a value read from index 0.
            for (int i = 1; i <= Parameter; i++)
            {
                // Asking for a pair past the end of the buffer returns false.
                if (start >= ParameterBytes.Length) return res;
                // Finds the NUL byte that ends the current name; the value starts right after it.
                ofs = FindIndex(ParameterBytes, start, Convert.ToChar("\0"));
                if (ofs > -1)
                { ofsVal = ofs + 1; }
                else
                { ofsVal++; }
                // A name with no value after it fails, for example a buffer that ends on the
                // name's NUL byte.
                if (ofsVal >= ParameterBytes.Length) return res;
                // Stops on the requested pair before skipping its value.
                if (i >= Parameter) break;
                // Finds the NUL byte that ends the value, so the next name starts right after it.
                ofs = FindIndex(ParameterBytes, ofsVal, Convert.ToChar("\0"));
                if (ofs > -1)
                {
                    start = ofs + 1;
                }
                else
                {
                    // Without a terminating NUL the position moves on by only one byte.
                    start++;
                }
            }
            // At this point 'start' should indicate the
            // start of the parameter
            ofs = FindIndex(ParameterBytes, start, Convert.ToChar("\0"));
            // A name with no terminating NUL runs to the end of the buffer.
            len = ParameterBytes.Length - start;
            if (ofs > -1)
                len = ofs - start;
            // OK we have got the length of the parameter
            // Let's copy it in the array
            var subARRPARAM = new Byte[len];
            // Example: for "a\0b\0" and Parameter 1 the name is bytes 0 to 1 and the value starts
            // at index 2.
            Buffer.BlockCopy(ParameterBytes, start, subARRPARAM, 0, len);
            // Now convert it to a string
            ParamName = Encoding.UTF8.GetString(subARRPARAM);

            // Do the same with the position of the value
            ofs = FindIndex(ParameterBytes, ofsVal, Convert.ToChar("\0"));
            // Same rule as for the name: a value with no terminating NUL runs to the end of the
            // buffer.
            len = ParameterBytes.Length - ofsVal;
            if (ofs > -1) len = ofs - ofsVal;
            // OK we have got the length of the value
            subARRPARAM = new Byte[len];
            Buffer.BlockCopy(ParameterBytes, ofsVal, subARRPARAM, 0, len);
            // The name and value are decoded as UTF-8 with the terminating NULs removed.
            ParamValue = Encoding.UTF8.GetString(subARRPARAM);

            // OK we've got the parameter name and value at this point
            // Let's give it back to the caller
            res = true;

            // The lParameters argument is never read, so it does not limit the search.
            return res;
        }

        // Find the index of the next terminator in a byte array
        // Returns the index, starting from position 0
        public static int FindIndex(byte[] ParameterBytes, int Offset, int ch)
        {
            // Returns -1 when no match is found or the buffer is empty.
            int Start = -1;

            // An Offset past the end gives no loop passes and returns -1; a negative Offset
            // throws.
            if (ParameterBytes.Length == 0) return Start;

            // Only the bytes from Offset to the end are searched.
            for (int I = 0; I < ParameterBytes.Length - Offset; I++)
            {
                if (ParameterBytes[Offset + I] == ch)
                {
                    // The returned index counts from the start of the buffer, not from Offset.
                    Start = Offset + I;
                    break;
                }
            }

            return Start;
        }
    }
}
