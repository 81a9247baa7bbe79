/*
 * Numbers the saving settings 0 to 17 in declared order, from _VersionNumber to _MaximumOrder.
 */
namespace ELSAVIO.Common.Database
{
    public enum SavingsColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _SaveToDisk, 
        _EveryAverages, 
        _DelayTime, 
        /// <summary>
        /// The time history and block data members take 6 to 10; an insertion among them would
        /// shift _Percentile and every member after it.
        /// </summary>
        _CreateTimeHistory, 
        _SaveTimeHistoryToDisk, 
        _SaveTimeHistoryToWorkspace, 
        _SaveBlockDataToWorkspace, 
        _SaveBlockDataToDisk, 
        _Percentile, 
        _EnvHigh, 
        _EnvLow, 
        _FrfMode,
        _MeasFunctions,
        _TimeHistoryFunctions,
        _MaximumOrder,
    }
}
