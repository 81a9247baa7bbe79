/*
 * Numbers the octave settings from _VersionNumber = 0 to _PeakHold = 11; adding a member anywhere
 * but the end shifts every later value.
 */
namespace ELSAVIO.Common.Database
{
    public enum OctavesColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _Processing, 
        _StartFrequency, 
        _StopFrequency, 
        _IntegrationTime, 
        _Weighting, 
        _SaveInterval, 
        _ComputeInterval, 
        _TimeWeighting, 
        _PeakHold, 
    }
}
