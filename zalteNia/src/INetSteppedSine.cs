/*
 * Declares the COM dispatch contract for the object a setup exposes through its SteppedSine
 * member. It covers start, end and increment frequencies, delay, averaging, a SteppedType,
 * activation, and an Nmt flag with its bandwidth.
 */
using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("A64E2A90-C4EE-487e-8354-A9D50AE69179")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSteppedSine : INetBusinessObjectBase
    {
        new string[] Properties { get; }
        new INetProperty Property(dynamic Index);
        new bool IsTranslate(string strMember);
        new string Translate(long t, Type PropType);
        new int Translate(string t, Type PropType);
        bool Copy(INetSteppedSine Input);
        new INetSteppedSine Clone();
        bool Equals(INetSteppedSine other);

        string Name { get; set; }
        float FreqStart { get; set; }
        float FreqEnd { get; set; }
        float FreqIncr { get; set; }
        float Delay { get; set; }
        float Averaging { get; set; }
        /// <summary>
        /// Type here is a SteppedType property; the Type parameters of Translate above still refer
        /// to System.Type.
        /// </summary>
        SteppedType Type { get; set; }
        bool Activated { get; set; }
        bool NmtActivated { get; set; }
        float NmtBandwith { get; set; }
        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }

    }
}
