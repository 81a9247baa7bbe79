/*
 * Dispatch contract for a limits table. Values go in and out as a flat float array, and Rows and
 * Cols give its shape. A modified flag and a version number accompany the data, Read loads the
 * table from a shared-memory id, and Write returns a string.
 */
using System;
using System.Runtime.InteropServices;


namespace zalteNia
{
	[ComVisible(true)]
	[Guid("94522504-718D-4367-8CCD-4DC846A0B8E7"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetLimits
	{
		bool Modified { get; set; }
		int VersionNumber { get; set; }

		int Rows { get; }
		int Cols { get; }
		void SetLimits(Single[] fLimits);
		/// <summary>
		/// The array is passed by ref, so the implementation can allocate or replace the caller's
		/// array rather than only fill it.
		/// </summary>
		void GetLimits(ref Single[] fLimits);
		void Clear();
		bool Read(string shmId);
		string Write();
	}
}
