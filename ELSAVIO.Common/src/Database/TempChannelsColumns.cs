/*
 * Numbers the temperature channel settings 0 to 18. The calibration members close the list at 16
 * to 18, as they do in StrainChannelsColumns at 17 to 19.
 */
namespace ELSAVIO.Common.Database
{
    public enum TempChannelsColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _MinRange, 
        _MaxRange, 
        _ThermoCoupleType, 
        _CJCSource, 
        _CJCValue, 
        _RTDType, 
        _Ro, 
        _Configuration,
        _IexSource, 
        _IexValue, 
        _A, 
        _B, 
        _C, 
        _CalibrationDate, 
        _Comment, 
        _CalibrationType, 
    }
}
