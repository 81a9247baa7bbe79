/*
 * Shock capture section: activation, name, pulse peak and duration, upper and lower limit arrays
 * with their counts, an int reference type and two low-pass values.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionShockCapture : ISectionBasics
    {
        bool Activated { get; }

        string Name { get; }

        float PulsePeak { get; }

        float PulseDuration { get; }

        int UpperLimitsCount { get; }

        int LowerLimitsCount { get; }

        float[] UpperLimits { get; }

        float[] LowerLimits { get; }

        int RefType { get; }

        float LowPassExc { get; }

        float LowPassResp { get; }
    }
}
