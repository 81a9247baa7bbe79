namespace MEASGRAPHLib
{
    /// <summary>
    /// Type of chart (MgType)
    /// </summary>
    public enum mgType
    {
        /// <summary>
        /// mgArea
        /// </summary>
        mgArea = 101,

        /// <summary>
        /// mgLine
        /// </summary>
        mgLine = 102,

        /// <summary>
        /// mgPoint
        /// </summary>
        mgPoint = 103,

        /// <summary>
        /// mgCross
        /// </summary>
        mgCross = 104,

        /// <summary>
        /// mgBar
        /// </summary>
        mgBar = 105,

        /// <summary>
        /// mgFilledBar
        /// </summary>
        mgFilledBar = 106,

        /// <summary>
        /// mgVerticalLine
        /// </summary>
        mgVerticalLine = 107,

        /// <summary>
        /// mgFullBar
        /// </summary>
        mgFullBar = 108,
    }

    /// <summary>
    /// Spectrum representation type of chart (MgSpectrumScale)
    /// </summary>
    public enum mgSpectrumScale
    {
        /// <summary>
        /// mgSpectrumInactive
        /// </summary>
        mgSpectrumInactive = 0,

        /// <summary>
        /// mgSpectrumLinear
        /// </summary>
        mgSpectrumLinear = 1,

        /// <summary>
        /// mgSpectrumPSD
        /// </summary>
        mgSpectrumPSD = 2,

        /// <summary>
        /// mgSpectrumPower
        /// </summary>
        mgSpectrumPower = 3,

        /// <summary>
        /// mgSpectrumNone
        /// </summary>
        mgSpectrumNone = 4,
    }

    /// <summary>
    /// Spectrum representation type conversion (MgSpectrumScaleConversion)
    /// </summary>
    public enum mgSpectrumScaleConversion
    {
        /// <summary>
        /// mgSpectrum2Spectrum
        /// </summary>
        mgSpectrum2Spectrum = 0x321,

        /// <summary>
        /// mgSpectrum2AutoPower
        /// </summary>
        mgSpectrum2AutoPower = 0x322,

        /// <summary>
        /// mgSpectrum2Psd
        /// </summary>
        mgSpectrum2Psd = 0x323,

        /// <summary>
        /// mgAutoPower2Spectrum
        /// </summary>
        mgAutoPower2Spectrum = 0x324,

        /// <summary>
        /// mgAutoPower2AutoPower
        /// </summary>
        mgAutoPower2AutoPower = 0x325,

        /// <summary>
        /// mgAutoPower2Psd
        /// </summary>
        mgAutoPower2Psd = 0x326,

        /// <summary>
        /// mgPsd2Spectrum
        /// </summary>
        mgPsd2Spectrum = 0x327,

        /// <summary>
        /// mgPsd2AutoPower
        /// </summary>
        mgPsd2AutoPower = 0x328,

        /// <summary>
        /// mgPsd2Psd
        /// </summary>
        mgPsd2Psd = 0x329,
    }

    /// <summary>
    /// Graphic time axis representation type (MgTickTimeType)
    /// </summary>
    public enum mgTickTimeType
    {
        /// <summary>
        /// mgTickStandard
        /// </summary>
        mgTickStandard = 0,

        /// <summary>
        /// mgTickUTFRel
        /// </summary>
        mgTickUTFRel = 1,

        /// <summary>
        /// mgTickUTFAbs
        /// </summary>
        mgTickUTFAbs = 2,
    }

    /// <summary>
    /// Graphic time axis representation type (MgTickShowType)
    /// </summary>
    public enum mgTickShowType
    {
        /// <summary>
        /// mgTickShowSec
        /// </summary>
        mgTickShowSec = 0,

        /// <summary>
        /// mgTickShowHalf
        /// </summary>
        mgTickShowHalf = 1,

        /// <summary>
        /// mgTickShowFull
        /// </summary>
        mgTickShowFull = 2,
    }

    /// <summary>
    /// Graphic markers representation type (MgStyle)
    /// </summary>
    public enum mgStyle
    {
        /// <summary>
        /// mgSolid
        /// </summary>
        mgSolid = 0,

        /// <summary>
        /// mgDash
        /// </summary>
        mgDash = 1,

        /// <summary>
        /// mgDot
        /// </summary>
        mgDot = 2,

        /// <summary>
        /// mgDashDot
        /// </summary>
        mgDashDot = 3,

        /// <summary>
        /// mgDashDotDot
        /// </summary>
        mgDashDotDot = 4,
    }

    /// <summary>
    /// Type of graticule lines display type (MgValueType)
    /// </summary>
    public enum mgValueType
    {
        /// <summary>
        /// vtX
        /// </summary>
        vtX = 0,

        /// <summary>
        /// vtY
        /// </summary>
        vtY = 1,

        /// <summary>
        /// vtAll
        /// </summary>
        vtAll = 2,
    }

    /// <summary>
    /// Graphic markers representation type (MgSymbol)
    /// </summary>
    public enum mgSymbol
    {
        /// <summary>
        /// mgSymbolNone
        /// </summary>
        mgSymbolNone = 0x28a,

        /// <summary>
        /// mgSymbolPlus
        /// </summary>
        mgSymbolPlus = 0x28b,

        /// <summary>
        /// mgSymbolCross
        /// </summary>
        mgSymbolCross = 0x28c,

        /// <summary>
        /// mgSymbolStar
        /// </summary>
        mgSymbolStar = 0x28d,

        /// <summary>
        /// mgSymbolCircle
        /// </summary>
        mgSymbolCircle = 0x28e,

        /// <summary>
        /// mgSymbolTriangleUp
        /// </summary>
        mgSymbolTriangleUp = 0x28f,

        /// <summary>
        /// mgSymbolTriangleDown
        /// </summary>
        mgSymbolTriangleDown = 0x290,

        /// <summary>
        /// mgSymbolTriangleLeft
        /// </summary>
        mgSymbolTriangleLeft = 0x291,

        /// <summary>
        /// mgSymbolTriangleRight
        /// </summary>
        mgSymbolTriangleRight = 0x292,

        /// <summary>
        /// mgSymbolDiamond
        /// </summary>
        mgSymbolDiamond = 0x293,

        /// <summary>
        /// mgSymbolSquare
        /// </summary>
        mgSymbolSquare = 0x294,

        /// <summary>
        /// mgSymbolEnd
        /// </summary>
        mgSymbolEnd = 0x295,
    }

    /// <summary>
    /// Header of chart's table of data display type (MgValueDecimalsMode)
    /// </summary>
    public enum mgValueDecimalsMode
    {
        /// <summary>
        /// vdmAutomatic
        /// </summary>
        vdmAutomatic = 0x10,

        /// <summary>
        /// vdmManual
        /// </summary>
        vdmManual = 0x11,
    }

    /// <summary>
    /// Header of chart's table of data display type (MgValueDisplayType)
    /// </summary>
    public enum mgValueDisplayType
    {
        /// <summary>
        /// vdtStandard
        /// </summary>
        vdtStandard = 0,

        /// <summary>
        /// vdtSuffix
        /// </summary>
        vdtSuffix = 1,

        /// <summary>
        /// vdtScientific
        /// </summary>
        vdtScientific = 2,

        /// <summary>
        /// vdtUser
        /// </summary>
        vdtUser = 3,
    }

    /// <summary>
    /// Ticks representation type (mgTickType)
    /// </summary>
    public enum mgTickType
    {
        /// <summary>
        /// mgTickNone
        /// </summary>
        mgTickNone = 0x227,

        /// <summary>
        /// mgTickShort
        /// </summary>
        mgTickShort = 0x228,

        /// <summary>
        /// mgTickLong
        /// </summary>
        mgTickLong = 0x229,
    }
}
