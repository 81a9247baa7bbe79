/*
 * Numbers the shock capture settings 0 to 13. The limit counts are 5 and 6, while the limit lists
 * themselves come last at 12 and 13.
 */
namespace ELSAVIO.Common.Database
{
    public enum ShockCapturesColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _Activated, 
        _Name, 
        _UpperLimitsCount, 
        _LowerLimitsCount, 
        _PulsePeak, 
        _PulseDuration, 
        _RefType, 
        _LowPassExc, 
        _LowPassResp, 
        _UpperLimits, 
        _LowerLimits, 
    }
}
