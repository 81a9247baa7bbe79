namespace ELSAVIO.Common
{
  using System;

  /// <summary>
  /// The Converter
  /// </summary>
  public static class Converter
  {
    /// <summary>
    /// The ConvertFloatArrayToByteArray
    /// </summary>
    /// <param name="pFloat">The pFloat<see cref="float[]"/></param>
    /// <returns>The <see cref="byte[]"/></returns>
    public static byte[] ConvertFloatArrayToByteArray(float[] pFloat)
    {
      // A null input gives an empty array rather than null.
      if (pFloat == null)
      {
        return new byte[] { };
      }

      // Each float takes 4 bytes in memory byte order, e.g. 3 floats give 12 bytes.
      var byteArray = new byte[pFloat.Length * 4];
      Buffer.BlockCopy(pFloat, 0, byteArray, 0, byteArray.Length);

      return byteArray;
    }

    /// <summary>
    /// The ConvertByteArrayToFloatArray
    /// </summary>
    /// <param name="pByte">The pByte<see cref="byte[]"/></param>
    /// <returns>The <see cref="float[]"/></returns>
    public static float[] ConvertByteArrayToFloatArray(byte[] pByte)
    {
      if (pByte == null)
      {
        return new float[] { };
      }

      // Integer division drops any trailing 1 to 3 bytes, e.g. 10 bytes give 2 floats and the last
      // 2 bytes are ignored.
      var floatArray = new float[pByte.Length / 4];
      Buffer.BlockCopy(pByte, 0, floatArray, 0, floatArray.Length * 4);

      return floatArray;
    }

    /// <summary>
    /// The ConvertIntegerArrayToByteArray
    /// </summary>
    /// <param name="pInt32">The pInt32<see cref="int[]"/></param>
    /// <returns>The <see cref="byte[]"/></returns>
    public static byte[] ConvertIntegerArrayToByteArray(int[] pInt32)
    {
      if (pInt32 == null)
      {
        return new byte[] { };
      }

      var byteArray = new byte[pInt32.Length * 4];
      Buffer.BlockCopy(pInt32, 0, byteArray, 0, byteArray.Length);

      return byteArray;
    }

    /// <summary>
    /// The ConvertByteArrayToIntegerArray
    /// </summary>
    /// <param name="pByte">The pByte<see cref="byte[]"/></param>
    /// <returns>The <see cref="int[]"/></returns>
    public static int[] ConvertByteArrayToIntegerArray(byte[] pByte)
    {
      if (pByte == null)
      {
        return new int[] { };
      }

      // As with floats, 7 bytes give one int, and the last 3 bytes are ignored.
      var intArray = new int[pByte.Length / 4];
      Buffer.BlockCopy(pByte, 0, intArray, 0, intArray.Length * 4);

      return intArray;
    }
  }
}
