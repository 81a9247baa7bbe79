/*
 * SRS section: activation, name, frequency bounds, octave spacing, damping, DC offset and drift
 * flags, and a float Limits array.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionSRS : ISectionBasics
    {
        bool Activated { get; }

        string Name { get; }

        float FreqMin { get; }

        float FreqMax { get; }

        float OctaveSpacing { get; }

        float SdofDamping { get; }

        bool DcOffset { get; }

        bool Drift { get; }

        float[] Limits { get; }
    }
}
