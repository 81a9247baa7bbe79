/*
 * Stepped sine section: activation, name, start, end and increment frequencies, delay, averaging,
 * stepped type, and an int NmtActivated with its bandwidth.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionSteppedSine : ISectionBasics
    {
        bool Activated { get; }

        string Name { get; }

        float FreqStart { get; }

        float FreqEnd { get; }

        float FreqIncr { get; }

        float Delay { get; }

        float Averaging { get; }

        SteppedType SteppedType { get; }

        int NmtActivated { get; }

        float NmtBandwith { get; }
    }
}
