/*
 * Dispatch contract for one acquisition input channel. It carries the channel's
 * signal-conditioning settings (range, gain, coupling, weighting, offset, scale factor, bridge
 * excitation), its tachometer settings and its database placement. It also provides typed copy,
 * clone and equality, and conversion between numeric values and their text.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("9A49C315-2EF0-4df4-9006-6F072ABE4848"), 
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetInputChannel : INetBusinessObjectBase
	{
        bool Copy(INetInputChannel Input);
		INetInputChannel Clone();
		bool Equals(INetInputChannel other);
		string[] Properties { get; }
		INetProperty Property(object Index);
		string Name { get; set; }
		bool Recorded { get; set; }
		/// <summary>
		/// The enum-typed settings come from the shared common library, so stored values must match
		/// that library's enum definitions.
		/// </summary>
		ELSAVIO.Common.Enums.InputUsage Usage { get; set; }
		ELSAVIO.Common.Enums.Coupling Coupling { get; set; }
		ELSAVIO.Common.Enums.Differential Differential { get; set; }
		float Range { get; set; }
		float PreGain { get; set; }
		ELSAVIO.Common.Enums.InputWeighting InputWeighting { get; set; }
		float Offset { get; set; }
		float AcqScaleFactor { get; set; }
		/// <summary>
		/// Tacho is typed as a channel-usage enum rather than a bool.
		/// </summary>
		ELSAVIO.Common.Enums.netChannelUsage Tacho { get; set; }
		float TachoPulses { get; set; }
		float TachoLevel { get; set; }
		string TachoUnit { get; set; }
		string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }
        float BridgeExcitation { get; set; }
        /// <summary>
        /// The two Translate overloads work in opposite directions for a given property type: one
        /// turns a numeric value into text, and the other turns text back into an int.
        /// </summary>
        string Translate(long t, Type PropType);
        int Translate(string t, Type PropType);
        bool TachoMaster { get; set; }
        ELSAVIO.Common.Enums.TriggerMode TachoTriggerMode { get; set; }
        float Hysteresis { get; set; }
    }
}
