/*
 * Numbers the time filter settings 0 to 7, ending with _Order at 7.
 */
namespace ELSAVIO.Common.Database
{
    public enum TimeFiltersColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _Type, 
        _StartFrequency, 
        _StopFrequency, 
        _Ripple, 
        _Order, 
    }
}
