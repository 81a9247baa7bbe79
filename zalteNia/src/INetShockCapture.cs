/*
 * Declares the COM dispatch contract for the object a setup exposes through its ShockCapture
 * member. It covers pulse peak and duration, a reference type, low-pass values for excitation and
 * response, activation, and separate upper and lower limit tables.
 */
using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("23F76B5F-4E3E-4b8b-8729-7068CC98E031")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetShockCapture : INetBusinessObjectBase
    {
        new string[] Properties { get; }
        new INetProperty Property(dynamic Index);
        new bool IsTranslate(string strMember);
        new string Translate(long t, Type PropType);
        new int Translate(string t, Type PropType);
        bool Copy(INetShockCapture Input);
        new INetShockCapture Clone();
        bool Equals(INetShockCapture other);

        string Name { get; set; }
        /// <summary>
        /// Each limit table has the same set of entry points: a flat float array setter, a getter
        /// into a ref array, a count property, a row and column bounds query, and an INetLimits
        /// object.
        /// </summary>
        void SetUpperLimits(float[] fUpperLimits);
        void GetUpperLimits(ref float[] fUpperLimits);
        int UpperLimitsCount{get;set;}
        void GetUpperLimitBounds(ref int nRows, ref int nCols);
        void SetLowerLimits(float[] fLowerLimits);
        void GetLowerLimits(ref float[] fLowerLimits);
        int LowerLimitsCount{get;set;}
        void GetLowerLimitBounds(ref int nRows, ref int nCols);
        INetLimits LowerLimits { get; }
        INetLimits UpperLimits { get; }
        float PulsePeak { get; set; }
        float PulseDuration { get; set; }
        bool Activated { get; set; }
        int RefType { get; set; }
        float LowPassExc { get; set; }
        float LowPassResp { get; set; }
        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }

    }
}
