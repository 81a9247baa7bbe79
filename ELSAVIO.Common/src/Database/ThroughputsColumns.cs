/*
 * Numbers the throughput settings 0 to 11, with _SequencingActivated last at 11.
 */
namespace ELSAVIO.Common.Database
{
    public enum ThroughputsColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _Filename,
        _AutoIncrement, 
        _Length, 
        _Activated, 
        _Period, 
        _Interval, 
        _Location, 
        _Fake, 
        _SequencingActivated,
    }
}
