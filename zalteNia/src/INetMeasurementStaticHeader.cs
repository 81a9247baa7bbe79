using System;
using FunctionType = ELSAVIO.Common.Enums.FunctionType;
using AxisType = ELSAVIO.Common.Enums.AxisType;
using AverageType = ELSAVIO.Common.Enums.AverageType;
using WindowType = ELSAVIO.Common.Enums.WindowType;
using RangeInfo = ELSAVIO.Common.Enums.RangeInfo;
using InputUsage = ELSAVIO.Common.Enums.InputUsage;
using WeightingType = ELSAVIO.Common.Enums.WeightingType;
using Octave = ELSAVIO.Common.Enums.Octave;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Basic interface for storage of static header measurement attributes
    /// </summary>
    [Guid("B1144207-86BF-4322-A7FA-425935861AC8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetMeasurementStaticHeader
    {
        /// <summary>
        /// Display name of the measurement. It is an ordinary COM property, so hosts that bind late
        /// reach it by name, and renaming it breaks those callers.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// specifies the function type (Impulse, Compliance, FRF, Cross Correlation, Auto Correlation, etc...)
        /// </summary>
        FunctionType FunctionType { get; set; }
        
        /// <summary>
        /// specifies the response dof negation
        /// </summary>
        bool RespDofNegative { get; set; }
        
        /// <summary>
        /// specifies the X dimension (Time, Frequency, etc...)
        /// </summary>
        string XDimension { get; set; }
        
        /// <summary>
        /// specifies the Y dimension (Acceleration, Velocity, etc...)
        /// </summary>
        string YDimension { get; set; }
        /// <summary>
        /// Z dimension label, set beside XDimension and YDimension. It pairs with Z and UnitZ for
        /// functions that carry a third axis.
        /// </summary>
        string ZDimension { get; set; }
        
        /// <summary>
        /// specifies the measurement test id - in version 2.2 only 19 chars are used
        /// </summary>
        string TestId { get; set; }
        
        /// <summary>
        /// specifies some commentary about the function
        /// </summary>
        string FunctionQualifier { get; set; }
        
        /// <summary>
        /// specifies the measurement response 
        /// </summary>
        string Response { get; set; }
        
        /// <summary>
        /// specifies the response channel number
        /// </summary>
        int ResponseChannel { get; set; }
        
        /// <summary>
        /// specifies the measurement reference
        /// </summary>
        string Reference { get; set; }
        
        /// <summary>
        /// specifies the reference channel number
        /// </summary>
        int ReferenceChannel { get; set; }
        
        /// <summary>
        /// spedifies the X axis type regarding the function type (equi-spaced, Fast Order, octave)
        /// </summary>
        AxisType XAxisType { get; set; }
        
        /// <summary>
        /// specifies the X axis start
        /// </summary>
        float XStart { get; set; }
        
        /// <summary>
        /// specifies the X axis increment
        /// </summary>
        float XIncrement { get; set; }
        
        /// <summary>
        /// specifies the X unit symbol
        /// </summary>
        string UnitX { get; set; }
        
        /// <summary>
        /// specifies the Y unit symbol
        /// </summary>
        string UnitY { get; set; }
        
        /// <summary>
        /// specifies the X metric
        /// </summary>
        string StorageUnitX { get; set; }
        
        /// <summary>
        /// specifies the Y metric
        /// </summary>
        string StorageUnitY { get; set; }
        
        /// <summary>
        /// specifies the amplitude (if this is a complex function, then the first value is the real and the second my be the imaginary part)
        /// </summary>
        /// <param name="anIndex"></param>
        /// <returns></returns>
        float Amplitude(int anIndex);
        
        /// <summary>
        /// specifies the phase (degrees)
        /// </summary>
        /// <param name="iIndex"></param>
        /// <returns></returns>
        float Phase(int iIndex);
        
        /// <summary>
        /// specifies if the function is complex
        /// </summary>
        bool Complex { get; set; }
        
        /// <summary>
        /// specifies the average type
        /// </summary>
        AverageType AverageType { get; set; }
        
        /// <summary>
        /// specifies the averaging parameter (for exponential average type)
        /// </summary>
        float AveragingParameter { get; set; }
        
        /// <summary>
        /// specifies how many averages was performed
        /// </summary>
        int Averages { get; set; }
        
        /// <summary>
        /// specifies the overlap (percentage)
        /// </summary>
        float Overlap { get; set; }
        
        /// <summary>
        /// specifies the window type 
        /// </summary>
        WindowType WindowType { get; set; }
        
        /// <summary>
        /// specifies the window parameter (param comes from IMC signal processing)
        /// </summary>
        float WindowParameter { get; set; }
        
        /// <summary>
        /// specifies the acquisition start time of the function
        /// </summary>
        DateTime MeasurementTime { get; set; }
        
        /// <summary>
        /// specifies the acoustic weithing label
        /// </summary>
        string AcousticWeighting { get; set; }
        
        /// <summary>
        /// specifies the acoustic weithing type
        /// </summary>
        WeightingType WeightingType { get; set; }
        
        /// <summary>
        /// specifies a user id or any additional informations
        /// </summary>
        string UserId { get; set; }
        
        /// <summary>
        /// specifies the actual size of data array -> element numbers
        /// </summary>
        int Size { get; set; }
        
        /// <summary>
        /// specifies the order number of current response (order tracking)
        /// </summary>
        float Order { get; set; }
        
        /// <summary>
        /// specifies the Revolutions per minute - rpm
        /// </summary>
        float RPM { get; set; }
        
        /// <summary>
        /// Z axis value and its unit symbol. They are kept apart from the X/Y unit pairs, which
        /// split display units (UnitX/UnitY) from storage units (StorageUnitX/StorageUnitY). No
        /// storage unit is declared for Z.
        /// </summary>
        float Z { get; set; }
        string UnitZ { get; set; }
        
        /// <summary>
        /// specifies the corrected bandwidth factor (depends of current average type)
        /// </summary>
        float BandwidthCorrectionFactor { get; set; }
        
        /// <summary>
        /// Additional informations for NS databases, use in file structure
        /// </summary>
        string Environment { get; set; }
        /// <summary>
        /// ClsidLoader and ChannelFileID hold the same data elements that INetRecorderChannel
        /// exposes read-only. Here they are settable, so a header can be filled from a recorder
        /// channel.
        /// </summary>
        string ClsidLoader { get; set; }
        string ChannelFileID { get; set; }
        /// <summary>
        /// Status flags on the stored data. They are independent booleans, and this interface does
        /// not tie either one to Size or FileSamples.
        /// </summary>
        bool IsUncompleted { get; set; }
        bool IsUsefullData { get; set; }
        
        /// <summary>
        /// specifies it the measurement is compressed
        /// </summary>
        float CompressionFactor { get; set; }
        
        /// <summary>
        /// Check the Unic Id parameter for read
        /// </summary>
        bool CheckOnUnicId { get; set; }
        
        /// <summary>
        /// specifies the bits power (2,4,8,16,32), useful for 024core, but use everywhere
        /// </summary>
        int Power { get; set; }
        
        /// <summary>
        /// specifies the file samples, from rec data origin, if exist
        /// </summary>
        int FileSamples { get; set; }
        /// <summary>
        /// Overload range info, origin workspace and input usage. Overload uses the RangeInfo enum,
        /// unlike the OverloadStatus flag on INetOverallChannelInfo.
        /// </summary>
        RangeInfo Overload { get; set; }
        string OriginWorkspace { get; set; }
        InputUsage Usage { get; set; }
        
        /// <summary>
        /// See or test the Revision of this measurements -> not used
        /// </summary>
        string SoftwareRevision { get; set; }
        
        /// <summary>
        /// specifies the reference of RMS, SPL or LEQs conversions
        /// </summary>
        float dBRef { get; set; }
        
        /// <summary>
        /// Exponential parameter kept apart from AveragingParameter. The header can therefore hold
        /// both values at once.
        /// </summary>
        float ForceExponentialParameter { get; set; }
        
        /// <summary>
        /// specifies the version number to fill the header1 extended informations 
        /// </summary>
        int VersionNumber { get; set; }
        
        /// <summary>
        /// specifies the octave type, not used in SDA
        /// </summary>
        Octave OctaveType { get; set; }
    }
}
