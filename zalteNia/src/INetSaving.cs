/*
 * Declares the COM dispatch contract for the object a setup exposes through its Saving member. It
 * covers which data goes to disk or to the workspace, time-history creation, delay, FRF mode,
 * percentile and envelope bounds, and the maximum order. Two read-only function collections, both
 * typed INetMeasFunctions, hold measurement functions and time-history functions.
 */
using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("084117BA-39AF-4007-BC58-F248B77D1B7E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSaving : INetBusinessObjectBase
    {
        new string[] Properties { get; }
        new INetProperty Property(dynamic Index);
        INetMeasFunctions MeasFunctions { get; }
        INetMeasFunctions TimeHistoryFunctions { get; }
        bool SaveToDisk { get; set; }
        bool EveryAverages { get; set; }
        int DelayTime { get; set; }
        bool CreateTimeHistory { get; set; }
        bool SaveTimeHistoryToDisk { get; set; }
        bool SaveTimeHistoryToWorkspace { get; set; }
        bool SaveBlockDataToWorkspace { get; set; }
        bool SaveBlockDataToDisk { get; set; }
        FrfMode FrfMode { get; set; }
        float Percentile { get; set; }
        float EnvLow { get; set; }
        float EnvHigh { get; set; }
        bool Copy(INetSaving Input);
        new INetSaving Clone();
        bool Equals(INetSaving other);
        bool IsTranslate(string strMember);
        string Translate(long t, Type PropType);
        int Translate(string t, Type PropType);
        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }
        int MaximumOrder { get; set; }

    }
}
