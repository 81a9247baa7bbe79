/*
 * Settings for a Cola tacho channel: name and channel, pulses per revolution, and start, end and
 * interval conditions expressed with RpmMode and times. It also holds order resolution,
 * activation, start and end frequency, step and points, frequency mode, window type, bandwidth
 * limit, trigger level and hysteresis.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionTachoChannelColaChannel : ISectionBasics
    {
        string Name { get; }

        int Channel { get; }

        float NnbPulseByRevolution { get; }

        ConditionsMode ConditionsMode { get; }

        RpmMode IntervalMode { get; }

        float TimeInterval { get; }

        RpmMode EndMode { get; }

        RpmMode StartMode { get; }

        float StartTime { get; }

        float EndTime { get; }

        float OrderResolution { get; }

        bool Activated { get; }

        /// <summary>
        /// Orders and Harmonics are plain strings, not numeric arrays.
        /// </summary>
        string Orders { get; }

        float StartFreq { get; }

        float EndFreq { get; }

        float FreqStep { get; }

        string Harmonics { get; }

        float TriggerLevel { get; }

        float FreqPoints { get; }

        FreqMode FreqMode { get; }

        float WindowBandWidthLimit { get; }

        WindowType WindowType { get; }

        float Hysteresis { get; }
    }
}
