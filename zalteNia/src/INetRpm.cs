/*
 * Declares the COM dispatch contract for the object a setup exposes through its Rpm member. It
 * covers the RPM channel and pulses per revolution, start and end RPM and times, stepping, range,
 * save action, order resolution and trigger settings. It extends INetBusinessObjectBase and
 * re-declares the property listing, translation and clone members with new, so they hide the
 * inherited ones.
 */
using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// The GUID is the interface's COM identity, so COM clients and type libraries registered
    /// against it no longer match if it changes.
    /// </summary>
    [Guid("9E19168A-27E0-4866-8E62-24B174F44E49")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetRpm : INetBusinessObjectBase
    {
        new string[] Properties { get; }
        new INetProperty Property(dynamic Index);
        new bool IsTranslate(string strMember);
        new string Translate(long t, Type PropType);
        new int Translate(string t, Type PropType);
        bool Copy(INetRpm Input);
        /// <summary>
        /// Hides the inherited Clone, so a caller holding an INetRpm gets an INetRpm back.
        /// </summary>
        new INetRpm Clone();
        bool Equals(INetRpm other);

        string Name { get; set; }
        int RPMChannel { get; set; }
        float NbPulseByRevolution { get; set; }
        float StartRPM { get; set; }
        float EndRPM { get; set; }
        float StartTime { get; set; }
        float EndTime { get; set; }
        RpmMode StartMode { get; set; }
        RpmMode EndMode { get; set; }
        RpmMode IntervalMode { get; set; }
        float RPMIncrement { get; set; }
        float TimeInterval { get; set; }
        ConditionsMode ConditionsMode { get; set; }
        bool RPMRangeEnable { get; set; }
        float RPMRange { get; set; }
        RpmSaveMode SaveRPMAction { get; set; }
        float OrderResolution { get; set; }
        bool Activated { get; set; }
        string Orders { get; set; }
        int TriggerChannel { get; set; }
        TriggerMode TriggerMode { get; set; }
        float TriggerLevel { get; set; }
        TriggerSignal TriggerSignal { get; set; }
        float TriggerDelay { get; set; }
        RotateMethod RotateMethod { get; set; }
        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }

    }
}
