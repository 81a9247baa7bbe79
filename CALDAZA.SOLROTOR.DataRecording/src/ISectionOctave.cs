/*
 * Octave analysis settings. Its properties follow SectionOctaveStruct field for field after
 * version, which ISectionBasics already declares.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionOctave : ISectionBasics
    {
        int Processing { get; }

        float StartFrequency { get; }

        float StopFrequency { get; }

        float IntegrationTime { get; }

        int Weighting { get; }

        float ComputeInterval { get; }

        int SaveInterval { get; }

        netTimeWeighting TimeWeighting { get; }

        int PeakHold { get; }
    }
}
