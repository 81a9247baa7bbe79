/*
 * Numbers the rpm settings 0 to 27 in declared order, from _VersionNumber to _RotateMethod.
 */
namespace ELSAVIO.Common.Database
{
    public enum RpmsColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _Name, 
        _RPMChannel, 
        _NbPulseByRevolution, 
        _StartRPM, 
        _EndRPM, 
        _StartTime, 
        _EndTime, 
        _StartMode, 
        _EndMode, 
        _IntervalMode, 
        _RPMIncrement, 
        _TimeInterval, 
        _ConditionsMode, 
        _RPMRangeEnable, 
        _RPMRange, 
        _SaveRPMAction, 
        _OrderResolution, 
        _Activated, 
        _Orders, 
        /// <summary>
        /// The trigger members follow _Orders (21) and take 22 to 26, which leaves _RotateMethod at
        /// the end as 27.
        /// </summary>
        _TriggerChannel, 
        _TriggerMode, 
        _TriggerLevel, 
        _TriggerSignal, 
        _TriggerDelay, 
        _RotateMethod, 
    }
}
