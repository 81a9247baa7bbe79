/*
 * Declares the COM dispatch contract for a source channel. It covers level, burst, ramp, sine
 * frequency and phase, sweep range, time and rate, a file name, control values, and sweep type,
 * usage and mode.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("119A370D-A1B6-44b0-A111-98F2C844E2FA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSourceChannel : INetBusinessObjectBase
    {
        new string[] Properties { get; }
        new INetProperty Property(dynamic Index);
        new bool IsTranslate(string strMember);
        new string Translate(long t, System.Type PropType);
        new int Translate(string t, System.Type PropType);

        string Name { get; set; }
        float Level { get; set; }
        float BurstPercent { get; set; }
        float RampTime { get; set; }
        float SineFrequency { get; set; }
        float SinePhase { get; set; }
        float EndFrequency { get; set; }
        float StartFrequency { get; set; }
        float StartPhase { get; set; }
        string Filename { get; set; }
        int SweepTime { get; set; }
        float Bandwidth { get; set; }
        float SweepRate { get; set; }
        int CtrlChannel { get; set; }
        float CtrlDamping { get; set; }
        float CtrlStart { get; set; }
        float CtrlMin { get; set; }
        float CtrlMax { get; set; }
        float CtrlFactor { get; set; }
        /// <summary>
        /// These three enums are written fully qualified because this file has no using directive
        /// for ELSAVIO.Common.Enums.
        /// </summary>
        ELSAVIO.Common.Enums.SweepType SweepType { get; set; }
        ELSAVIO.Common.Enums.SourceUsage Usage { get; set; }
        ELSAVIO.Common.Enums.SourceMode Mode { get; set; }
        bool Copy(INetSourceChannel Input);
        /// <summary>
        /// Hides the inherited Clone, so a caller holding an INetSourceChannel gets an
        /// INetSourceChannel back.
        /// </summary>
        new INetSourceChannel Clone();
        bool Equals(INetSourceChannel other);
        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }

    }

}
