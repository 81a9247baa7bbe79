/*
 * Declares the COM dispatch contract for the object a setup exposes through its SRS member. It
 * covers a frequency band, octave spacing, damping, DC and drift flags, activation and a table of
 * limits.
 */
using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("1D3B0864-6B8A-4d0b-8868-1782E964F77A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSRS : INetBusinessObjectBase
    {
        new string[] Properties { get; }
        new INetProperty Property(dynamic Index);
        new bool IsTranslate(string strMember);
        new string Translate(long t, Type PropType);
        new int Translate(string t, Type PropType);
        bool Copy(INetSRS Input);
        new INetSRS Clone();
        bool Equals(INetSRS other);

        string Name { get; set; }
        float FreqMin { get; set; }
        float FreqMax { get; set; }
        float OctaveSpacing { get; set; }
        float SDOFDamping { get; set; }
        bool DCOffset { get; set; }
        bool Drift { get; set; }
        /// <summary>
        /// Limits can be reached three ways: written as a flat float array, read into a ref array
        /// that the callee may replace, or through the INetLimits object. GetLimitsBounds reports a
        /// row and column count.
        /// </summary>
        void SetLimits(float[] Limits);
        void GetLimits(ref float[] Limits);
        void GetLimitsBounds(ref int iRows, ref int iCols);
        INetLimits Limits { get; }
        bool Activated { get; set; }
        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }

    }
}
