/*
 * Saving options: whether results go to disk, averaging and delay choices, time history and block
 * data destinations on disk or workspace, and percentile, FRF mode and envelope bounds.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionSaving : ISectionBasics
    {
        bool SaveToDisk { get; }

        bool EveryAverages { get; }

        int DelayTime { get; }

        bool CreateTimeHistory { get; }

        bool SaveTimeHistoryToDisk { get; }

        bool SaveTimeHistoryToWorkspace { get; }

        bool SaveBlockDataToWorkspace { get; }

        bool SaveBlockDataToDisk { get; }

        float Percentile { get; }

        FrfMode Frf { get; }

        float EnvLow { get; }

        float EnvHigh { get; }
    }
}
