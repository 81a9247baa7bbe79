/*
 * Declares the COM dispatch contract for the object a setup exposes through its SinRed member. It
 * covers a COLA channel and pulses per revolution, start and end frequencies and times, frequency
 * step, harmonics, trigger level, windowing and hysteresis.
 */
using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("F804CCB9-5816-439a-8AFD-D11594EF42BE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSinRed : INetBusinessObjectBase
    {
        new string[] Properties { get; }
        new INetProperty Property(dynamic Index);
        new bool IsTranslate(string strMember);
        new string Translate(long t, Type PropType);
        new int Translate(string t, Type PropType);
        bool Copy(INetSinRed Input);
        new INetSinRed Clone();
        bool Equals(INetSinRed other);

        string Name { get; set; }
        int COLAChannel { get; set; }
        float NbPulseByRevolution { get; set; }
        float StartFreq { get; set; }
        float EndFreq { get; set; }
        float StartTime { get; set; }
        float EndTime { get; set; }
        /// <summary>
        /// Start, end and interval modes use the same RpmMode enum as INetRpm, so both objects draw
        /// on one set of mode values.
        /// </summary>
        RpmMode StartMode { get; set; }
        RpmMode EndMode { get; set; }
        RpmMode IntervalMode { get; set; }
        float FreqStep { get; set; }
        float TimeInterval { get; set; }
        ConditionsMode ConditionsMode { get; set; }
        float OrderResolution { get; set; }
        bool Activated { get; set; }
        /// <summary>
        /// Harmonics is held as a single string, as Orders is on INetRpm.
        /// </summary>
        string Harmonics { get; set; }
        float TriggerLevel { get; set; }
        float FreqPoints { get; set; }
        FreqMode FreqMode { get; set; }
        WindowType WindowType { get; set; }
        float WindowBandWidthLimit { get; set; }
        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }
        float Hysteresis { get; set; }

    }
}
