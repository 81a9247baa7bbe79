/*
 * Recorder settings: enabled flag, DataSize, acquisition time and scaling factor.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionRecorderInfo : ISectionBasics
    {
        bool Enabled { get; }

        Enums.DataSize DataSize { get; }

        double AcquisitionTime { get; }

        float ScalingFactor { get; }
    }
}
