/*
 * Defines integer codes for run conditions, data format and source, dimension flags, exponent
 * slots, export scope and acquisition tool roles.
 */
namespace ELSAVIO.Common.Enums {
    using System;
    using System.Runtime.InteropServices;

    public enum ConditionsMode
    {
        RUNUP = 560,
        RUNDOWN = 561,
        RUNUPDOWN = 562,
        RUNDOWNUP = 563,
        IMMEDIATERUNUP = 564,
        IMMEDIATERUNDOWN = 565,
        IMMEDIATERUNUPDOWN = 566,
        IMMEDIATERUNDOWNUP = 567
    }

    [ComVisible(true)]
    [Guid("E7E62276-759F-4A2B-9B27-2A3DC51C45E1")]
    public enum DataFormat
    {
        /// <summary>
        /// The members are declared out of numeric order. Enum.GetValues sorts by value, giving
        /// DATA_SIZE_16, DATA_SIZE_32, DATA_SIZE_FLOAT32.
        /// </summary>
        DATA_SIZE_16 = 331,
        DATA_SIZE_FLOAT32 = 334,
        DATA_SIZE_32 = 332
    }

    [ComVisible(true)]
    [Guid("88A73223-455F-4CBF-89E5-0535ABE65F87")]
    public enum DataSource
    {
        DATA_SRC_UNKNOWN = -1,
        DATA_SRC_HARDWARE = 400,
        DATA_SRC_FILE = 401
    }

    public enum DimensionFlags
    {
        Unknown = 0,
        Measurable = 2
    }

    public enum ExponentialIndex
    {
        /// <summary>
        /// The values 0 to 9 are contiguous, so they can index an array of ten entries.
        /// </summary>
        Length = 0,
        Time = 1,
        Mass = 2,
        Current = 3,
        Temp = 4,
        LightInt = 5,
        AmountSubst = 6,
        PlaneAngle = 7,
        SolidAngle = 8,
        Strain = 9
    }

    public enum ExportType
    {
        Selected = 0,
        Current = 1,
        AsUserdefault = 2
    }
    
    [ComVisible(true)]
    [Guid("f6b8bd31-d3f3-485a-9a11-a55bc52aaebc")]
    public enum AcquisitionToolType
    {
        /// <summary>
        /// The values are distinct bits, so a bitwise OR keeps each one: StartButtonInExternalTool
        /// | ToolUsingAcquisition is 5.
        /// </summary>
        StartButtonInExternalTool = 1,
        ExclusiveSetupHandling = 2,
        ToolUsingAcquisition = 4
    }
}
