/*
 * Temperature channel section: range limits, thermocouple type, CJC source and value, RTD type,
 * Ro, configuration, Iex source and value, three floats A, B and C, and calibration type, date and
 * comment.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionTempChannel : ISectionBasics
    {
        float MinRange { get; }

        float MaxRange { get; }

        int ThermoCoupleType { get; }

        int CJCSource { get; }

        float CJCValue { get; }

        int RTDType { get; }

        float Ro { get; }

        int Configuration { get; }

        int IexSource { get; }

        float IexValue { get; }

        float A { get; }

        float B { get; }

        float C { get; }

        string CalibrationType { get; }

        double CalibrationDate { get; }

        string Comment { get; }
    }
}
