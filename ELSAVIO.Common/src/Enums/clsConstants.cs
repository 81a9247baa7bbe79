/*
 * Defines fixed integer codes for CAN device and signal settings and for channel kinds, each
 * visible to COM under its own Guid.
 */
namespace ELSAVIO.Common.Enums {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
	[Guid("ac975418-81df-45d2-9304-300058d630bb")]
	public enum CanDeviceBaudRate
	{
		/// <summary>
		/// The values 1000 to 1003 are codes, not bit rates; for example, BR500k is 1002.
		/// </summary>
		BR125k = 1000,
		BR250k = 1001,
		BR500k = 1002,
		BR1M   = 1003,
	}

	[ComVisible(true)]
	[Guid("02562432-453f-4361-bde0-5c11b4ae3b44")]
	public enum CanDeviceMode
	{
		/// <summary>
		/// OBD2 is 0, so a default CanDeviceMode is OBD2.
		/// </summary>
		OBD2 = 0,
		CAN  = 1,
	}

	[ComVisible(true)]
	[Guid("86f97f12-2c2b-4ea4-bd7e-029cb7acddae")]
	public enum CanSignalEndianess
	{
		Motorola  = 3000,
		Intel     = 3001,
	}

	[ComVisible(true)]
	[Guid("dbaaafaa-6fc9-4201-8ad6-104445456444")]
	public enum CanSignalInterpolation
	{
		SampleHoldType = 2000,
	}

	[ComVisible(true)]
	[Guid("57219a9b-2d69-48ef-aecf-1b1034051615")]
	public enum CanSignalMessageFormat
	{
		Standard = 5000,
		Extended = 5001,
		J1939PG  = 5002,
	}

	[ComVisible(true)]
	[Guid("721a6c1d-6805-414f-97b0-b32a187544f0")]
	public enum CanSignalValueType
	{
		/// <summary>
		/// The value type codes run 4000 to 4003, apart from the endianness, interpolation and
		/// format codes.
		/// </summary>
		UnsignedType = 4000,
		SignedType  = 4001,
		FloatType = 4002,
		DoubleType = 4003,
	}

    [ComVisible(true)]
	[Guid("4bbe66f7-57f5-4914-840e-f1321e29f1a0")]
	public enum ChannelType 
	{
		/// <summary>
		/// Unknown is 0, the value of an unset ChannelType.
		/// </summary>
		Unknown  = 0,
		Measurement = 1,
		Recorder  = 2,
		GPSTrack = 3,
	}
}
