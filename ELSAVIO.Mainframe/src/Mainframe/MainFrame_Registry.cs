/*
 * Defines combinable tab option flags and fixed numeric tab identifiers.
 */
using System;

namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// Values combine bitwise: ProjectWindow | Is64Bit gives 0x3, and None (0) means no option is
    /// set.
    /// </summary>
    [Flags]
    enum eTabOptions
    {
        None = 0x0,
        ProjectWindow = 0x1,
        Is64Bit = 0x2
    }

    enum eTabId
    {
        View = 0x0,
        ODS = 0x1,
        SDOF = 0x2,
        SoundPower = 0x3,
        Geometry = 0x4,
        Calculator = 0x5,
        Mimo = 0x6,
        MassProp = 0x7,
        RPMExtractor = 0x8,
        MeasurementsEditor = 0x9,
        ModePropertiesViewer = 0xA,
        TestComponent = 0xB,
        AudioReplay = 0xC,
        MDOF = 0xD,
        CircleFit = 0xE,
    }
}
