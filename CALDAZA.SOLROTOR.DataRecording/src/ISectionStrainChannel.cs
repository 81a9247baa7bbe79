/*
 * Strain channel section: min and max range, an int Config, Vex source and value, gage factor,
 * initial bridge voltage, gage and lead wire resistances, Poisson ratio, gain, low-pass filter,
 * data offset, and calibration type and date.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionStrainChannel : ISectionBasics
    {
        float MinRange { get; }

        float MaxRange { get; }

        int Config { get; }

        int VexSource { get; }

        float VexValue { get; }

        float GageFactor { get; }

        float InitBridgeVoltage { get; }

        float GageResistance { get; }

        float PoissonRatio { get; }

        float LeadWireResistance { get; }

        float Gain { get; }

        float LowPassFilter { get; }

        float OffsetData { get; }

        string CalibrationType { get; }

        double CalibrationDate { get; }
    }
}
