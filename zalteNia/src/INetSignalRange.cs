/*
 * Declares the COM dispatch contract for a signal's range statistics. These are minimum, maximum,
 * overall extremes, mean, RMS, standard deviation, a factor, a unit offset and a float range.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{

    [Guid("5BE575B5-5F4B-49a7-924D-3E482281E943")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSignalRange : INetBusinessObjectBase
    {
        bool CopyFromNetStructure(ref object NetSignalRange);
        bool CopyToNetStructure(ref object NetSignalRange);
        new string[] Properties{get;}
        new INetProperty Property(dynamic Index);
        double Min{get;set;}
        double Max{get;set;}
        double OverallMin { get; set; }
        double OverallMax { get; set; }
        double Mean{get;set;}
        double Rms{get;set;}
        double StandardDeviation{get;set;}
        double Factor{get;set;}
        double UnitOffset { get; set; }
        float Range{ get; set;}
        
        /// <summary>
        /// Takes the range as a raw byte array and returns a bool; the blob layout is set by the
        /// implementation.
        /// </summary>
        bool ReadBlob(byte[] signalRangeBlob);
    }
}
