/*
 * Throughput section: file name with auto-increment, a double length, activation, period and
 * interval, a sequencing flag and a Fake flag.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionThroughput : ISectionBasics
    {
        string Filename { get; }

        bool AutoIncrement { get; }

        double Length { get; }

        bool Activated { get; }

        int Period { get; }

        int Interval { get; }

        bool SequencingActivated { get; }

        bool Fake { get; }
    }
}
