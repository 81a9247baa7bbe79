/*
 * Numbers the stepped sine settings 0 to 12, ending with _NmtBandwith at 12.
 */
namespace ELSAVIO.Common.Database
{
	public enum SteppedSinesColumns
	{
		_VersionNumber, 
		_Id, 
		_SetupId, 
		_Name, 
		_FreqStart, 
		_FreqEnd, 
		_FreqIncr, 
		_Delay, 
		_Averaging, 
		_Type, 
		_Activated, 
		_NmtActivated, 
		_NmtBandwith, 
	}
}
