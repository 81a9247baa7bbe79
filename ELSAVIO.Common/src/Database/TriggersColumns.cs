/*
 * Numbers the trigger settings 0 to 8, from _VersionNumber to _Unit.
 */
namespace ELSAVIO.Common.Database
{
    public enum TriggersColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _Mode, 
        _Channel, 
        _Level, 
        _Pretrigger, 
        _Hysteresis, 
        _Unit, 
    }
}
