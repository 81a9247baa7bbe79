/*
 * Numbers the source channel settings 0 to 24. _EndFrequency (9) comes before _StartFrequency
 * (10), so the values follow declaration order, not start-then-end.
 */
namespace ELSAVIO.Common.Database
{
	public enum SourceChannelsColumns
	{
		_VersionNumber, 
		_Id, 
		_SetupId, 
		_Name, 
		_Level, 
		_BurstPercent, 
		_RampTime, 
		_SineFrequency, 
		_SinePhase, 
		_EndFrequency, 
		_StartFrequency, 
		_StartPhase, 
		_Filename, 
		_SweepTime, 
		_Bandwidth, 
		_SweepRate, 
		_CtrlChannel, 
		_CtrlDamping, 
		_CtrlStart, 
		_CtrlMin, 
		_CtrlMax, 
		_CtrlFactor, 
		_SweepType,
		_Usage,
		_Mode,
	}
}
