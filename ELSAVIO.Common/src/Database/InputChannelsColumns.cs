namespace ELSAVIO.Common.Database
{
    /// <summary>
    /// Columns of the input channel table; the ordinal of each member is its column position.
    /// </summary>
    public enum InputChannelsColumns
    {
		_VersionNumber, // Data Record Version number
		_Id, // Channel ID is computed from Setup Id and Purpose id
		_SetupId, 
		_Name, 
		_Recorded, // Is Recorded
		_Usage, // Usage (Excitation / Response)
		_Coupling, // Input channel coupling: AC or DC.
		_Differential, // Indicates differential channel mode
		_Range, // Software range of the channel (power of 2, from 0.25 to 10 Volts). Read only value.		
		/// <summary>
		/// The stated bound is pre-gain + gain &lt;= 100, so a pre-gain of 99 leaves at most 1 for
		/// gain.
		/// </summary>
		_PreGain, // Gain pre-channel. For each channel you can set a gain between 1 and 99. pre-gain + gain <= 100;
		_InputWeighting, // Acoustic Weighting Input Filters
		_Offset, // DC offset
		_AcqScaleFactor, 
		_Tacho, // Tacho or RPM channel
		_TachoPulses, // Number of pulses for revolution (for tacho channels)
		_TachoLevel, // Trigger level
		_TachoUnit, 
		_BridgeExcitation, // Bridge excitation
		_TachoMaster, 
		_TachoTriggerMode, 
		_Hysteresis, 
    }
}
