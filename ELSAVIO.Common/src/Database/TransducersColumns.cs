/*
 * Numbers the transducer fields 0 to 19 in declared order.
 */
namespace ELSAVIO.Common.Database
{
    public enum TransducersColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _SerialNumber, 
        _Model, 
        _InputMode, 
        _Sensitivity, 
        _Unit, 
        _CalibrationType, 
        _Comment, 
        _CalibrationValue, 
        _CalibrationBlocksize, 
        _CalibrationSampleFrequency, 
        _MasterCalSensitivity, 
        _MasterCalComment, 
        _CalibrationComment, 
        /// <summary>
        /// The four date members take 16 to 19, after the comment fields rather than beside the
        /// sensitivity or value they go with.
        /// </summary>
        _CalibrationDate, 
        _CalibrationDue, 
        _MasterCalDate, 
        _MasterCalDue, 
    }
}
