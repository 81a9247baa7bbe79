/*
 * Read-only view of acquisition settings on top of ISectionBasics. Its properties follow the field
 * order of SectionAcquisitionStruct after version. The exceptions are gapFree and digitalAC, which
 * that struct stores as ints and which appear here as bool.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionAcquisition : ISectionBasics
    {
        float SampleFrequency { get; }

        float CenterFreq { get; }

        TriggerMode TriggerMode { get; }

        int TriggerChannel { get; }

        float TriggerLevel { get; }

        float TriggerDelay { get; }

        int Blocksize { get; }

        bool GapFree { get; }

        float AutoRangePercent { get; }

        ArmMode ArmMode { get; }

        int ComputationBlocksize { get; }

        int AcquisitionBlocksize { get; }

        bool DigitalAC { get; }

        DataFormat DataFormat { get; }

        float XIncrement { get; }
    }
}
