/*
 * Processing section settings: function and averaging (type, number, maximum, parameter, overlap),
 * data offset and class count, response and excitation windows, overload action and retries,
 * display refresh, roving and list modes, double-hit options, DC correction, and result counts and
 * sizes.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionProcessing : ISectionBasics
    {
        int Function { get; }

        int AverageType { get; }

        int AverageNumber { get; }

        int MaxAverageNumber { get; }

        float AverageParameter { get; }

        float OverlapPercent { get; }

        float OffsetData { get; }

        int NbClasses { get; }

        ExtremalClass ExtremalClass { get; }

        /// <summary>
        /// Response and excitation each take a WindowType plus a float parameter.
        /// </summary>
        WindowType ResponseWindowType { get; }

        float ResponseWindowParameter { get; }

        WindowType ExcitationWindowType { get; }

        float ExcitationWindowParameter { get; }

        OverloadAction OverloadAction { get; }

        int OverloadRetryCount { get; }

        int DisplayRefreshCount { get; }

        RovingMode RovingMode { get; }

        int ListMode { get; }

        bool DoubleHitDetectionEnabled { get; }

        bool DoubleHitAutoCorrect { get; }

        float DoubleHitToleranceFactor { get; }

        bool CorrectDC { get; }

        int ComputeAverageNumber { get; }

        int NbOfResults { get; }

        int MeasurementSize { get; }

        int MeasurementBlocksize { get; }
    }
}
