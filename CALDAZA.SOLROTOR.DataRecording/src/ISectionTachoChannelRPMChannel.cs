/*
 * Settings for an RPM tacho channel: name, channel, pulses per revolution, RPM range with its
 * enable flag and save mode, start, end and interval conditions via RpmMode, RPM increment, start
 * and end values and times, order resolution, and trigger mode, level, signal and delay.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionTachoChannelRPMChannel : ISectionBasics
    {
        string Name { get; }

        int Channel { get; }

        float NbPulseByRevolution { get; }

        float RpmRange { get; }

        RpmSaveMode RpmSaveMode { get; }

        ConditionsMode ConditionsMode { get; }

        RpmMode IntervalMode { get; }

        float TimeInterval { get; }

        float RpmIncrement { get; }

        RpmMode EndMode { get; }

        RpmMode StartMode { get; }

        float EndRPM { get; }

        float StartRPM { get; }

        float StartTime { get; }

        float EndTime { get; }

        bool RpmRangeEnable { get; }

        float OrderResolution { get; }

        /// <summary>
        /// This is an int here, while the Cola channel interface declares Activated as bool.
        /// </summary>
        int Activated { get; }

        bool TriggerChannel { get; }

        TriggerMode TriggerMode { get; }

        float TriggerLevel { get; }

        TriggerSignal TriggerSignal { get; }

        float TriggerDelay { get; }
    }
}
