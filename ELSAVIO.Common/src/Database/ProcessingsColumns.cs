/*
 * Numbers the processing settings 0 to 27 in declared order, from _VersionNumber to _ListMode.
 */
namespace ELSAVIO.Common.Database
{
	public enum ProcessingsColumns
	{
		_VersionNumber, 
		_Id, 
		_SetupId, 
		_MeasurementFunction, 
		_AverageType, 
		_AverageNumber, 
		_AverageParameter, 
		_OverlapPercent, 
		_Offset, 
		_NbClasses, 
		_ExtremalClass, 
		_ResponseWindowType, 
		_ResponseWindowParameter, 
		_ExcitationWindowType, 
		_ExcitationWindowParameter, 
		_OverloadAction, 
		_OverloadRetryCount, 
        _DisplayRefreshCount, 
        _RovingMode, 
        /// <summary>
        /// The three double-hit members take 19, 20 and 21; a member inserted above them would
        /// raise each of these by one.
        /// </summary>
        _DoubleHitDetectionEnabled, 
        _DoubleHitAutoCorrect, 
        _DoubleHitToleranceFactor, 
        _CorrectDC, 
        _ComputeAverageNumber, 
        _AverageCalculation, 
        _RealTime, 
        _NbOfResults, 
        _ListMode, 
    }
}
