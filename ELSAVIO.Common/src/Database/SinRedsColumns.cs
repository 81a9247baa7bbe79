/*
 * Numbers the settings 0 to 24 in declared order, from _VersionNumber to _Hysteresis.
 */
namespace ELSAVIO.Common.Database
{
	public enum SinRedsColumns
	{
		_VersionNumber, 
		_Id, 
		_SetupId, 
		_Name, 
		_COLAChannel, 
		_NbPulseByRevolution, 
		_StartFreq, 
		_EndFreq, 
		_StartTime, 
		_EndTime, 
		_StartMode, 
		_EndMode, 
		_IntervalMode, 
		_FreqStep, 
		_TimeInterval, 
		_ConditionsMode, 
		_OrderResolution, 
		_Activated, 
		/// <summary>
		/// The members from _Harmonics onward take 18 to 24, after _Activated at 17.
		/// </summary>
		_Harmonics,
		_TriggerLevel,
        _FreqPoints,
        _FreqMode,
        _WindowType,
        _WindowBandWidthLimit,
        _Hysteresis,
    }
}
