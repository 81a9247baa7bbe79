using System.Runtime.InteropServices;

namespace lorbeVio.DSP
{
	/// <summary>
	/// The GUID identifies this class to COM clients, so it must stay fixed once registered.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("10878D82-9864-4f0f-B842-1DA59F3B8C4D")]
	[ComVisible(true)]

	public class Data : IData
	{
		/// <summary>
		/// Points is stored separately and is never updated by the array setters.
		/// </summary>
		public int Points
		{
			get
			{
				return _Points;
			}
			set
			{
				_Points = value;
			}
		}

		public float[] YReal
		{
			get
			{
				return _YReal;
			}
			set
			{
				_YReal = value;
				// A zero-filled partner array is allocated only when none exists yet. Later sets
				// never resize the other array, so the two lengths can differ.
				if (_YImag == null)	_YImag = new float[_YReal.Length];
			}
		}

		public float[] YImag
		{
			get
			{
				return _YImag;
			}
			set
			{
				_YImag = value;
				if (_YReal == null) _YReal = new float[_YImag.Length];
			}
		}

		private int _Points = 0;
		private float[] _YReal = null;
		private float[] _YImag = null;
		
		/// <summary>
		/// Initialize the class to the default values. NULL for real and imaginary array.
		/// </summary>
		public Data()
		{
			_Points = 0;
			_YReal = null;
			_YImag = null;
		}

		/// <summary>
		/// Initializes the class and sets the private members. 
		/// </summary>
		/// <param name="aRealArray">The array with the real part of the data.</param>
		public Data(float[] aRealArray)
		{
			// Null or empty input leaves both arrays null and Points at 0.
			Points = aRealArray == null ? 0 : aRealArray.Length;
			if (_Points == 0) return;
			YReal = aRealArray;
			// This replaces the imaginary array that the YReal setter just allocated with a fresh
			// zero array of equal length.
			YImag = new float[_Points];
		}

		/// <summary>
		/// Initializes the class and sets the private members .
		/// </summary>
		/// <param name="aRealArray">The array with the real part of the data.</param>
		/// <param name="aImagArray">The array with the imaginary part of the data</param>
		public Data(float[] aRealArray, float[] aImagArray)
		{
			// Points takes the longer length, and a missing part is zero-filled. Two given arrays
			// keep their own lengths.
			Points = System.Math.Max((aRealArray == null ? 0 : aRealArray.Length), (aImagArray == null ? 0 : aImagArray.Length));
			if (_Points == 0) return;
			YReal = aRealArray == null ? (new float[_Points]) : aRealArray;
			YImag = aImagArray == null ? (new float[_Points]) : aImagArray;
		}

		/// <summary>
		/// Initializes the class and sets the private members, placing a number of zero samples before the data.
		/// </summary>
		/// <param name="aRealArray">The array with the real part of the data.</param>
		/// <param name="aImagArray">The array with the imaginary part of the data</param>
		/// <param name="anOffset">The number of zero samples placed before the data</param>
		public Data(float[] aRealArray, float[] aImagArray, int anOffset)
		{
			Points = System.Math.Max((aRealArray == null ? 0 : aRealArray.Length), (aImagArray == null ? 0 : aImagArray.Length));
			if (_Points == 0) return;

			// Shift the data by the offset.
			_Points += anOffset;
			// For example, 3 samples with offset 2 give Points = 5. The data is copied from byte
			// 8, giving [0, 0, a, b, c].
			int byteSize = _Points * 4;
			byte[] allBytes = new byte[byteSize];
			YReal = new float[_Points];
			YImag = new float[_Points];

			if (aRealArray != null)
			{
				System.Buffer.BlockCopy(aRealArray, 0, allBytes, anOffset * 4, aRealArray.Length * 4);
				System.Buffer.BlockCopy(allBytes, 0, YReal, 0, byteSize);
			}
			if (aImagArray != null)
			{
				System.Array.Clear(allBytes, 0, byteSize);
				System.Buffer.BlockCopy(aImagArray, 0, allBytes, anOffset * 4, aImagArray.Length * 4);
				System.Buffer.BlockCopy(allBytes, 0, YImag, 0, byteSize);
			}
		}
	}
}
