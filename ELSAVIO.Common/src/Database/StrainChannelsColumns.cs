/*
 * Numbers the strain channel settings 0 to 19 in declared order.
 */
namespace ELSAVIO.Common.Database
{
    public enum StrainChannelsColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _MinRange, 
        _MaxRange, 
        _Config, 
        _VexSource, 
        _VexValue, 
        _GageFactor, 
        _InitBridgeVoltage, 
        _GageResistance,
    	/// <summary>
    	/// _PoissonRatio is 11 by position alone; its different indentation has no effect on the
    	/// value.
    	/// </summary>
    	_PoissonRatio, 
        _LeadWireResistance, 
        _SenseLines, 
        _Gain, 
        _LowPassFilter, 
        _Offset, 
        _CalibrationDate, 
        _Comment, 
        _CalibrationType,
    }
}
