/*
 * Numbers the settings 0 to 11, from _VersionNumber to _Limits.
 */
namespace ELSAVIO.Common.Database
{
	public enum SrssColumns
	{
		_VersionNumber, 
		_Id, 
		_SetupId, 
		_Name, 
		_FreqMin, 
		_FreqMax, 
		_OctaveSpacing, 
		_SDOFDamping, 
		_DCOffset, 
		_Drift, 
		_Activated, 
		_Limits, 
	}
}
