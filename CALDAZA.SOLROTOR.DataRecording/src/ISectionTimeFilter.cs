/*
 * Time filter section: filter type, start and stop frequencies, a long order and ripple.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionTimeFilter : ISectionBasics
    {
        TimeFilter TypeTimeFilter { get; }

        float StartFrequency { get; }

        float StopFrequency { get; }

        long Order { get; }

        float Ripple { get; }
    }
}
