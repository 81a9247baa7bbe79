/*
 * Integer codes with the HPE1432_ prefix for input mode, coupling, weighting and source mode
 * settings. Each group has its own range: coupling 100 to 101, weighting 105 to 109, input mode
 * 130 to 134, and source mode 170 to 177 plus 270 to 284. No two members share a value, so a code
 * alone identifies its group.
 */
namespace ELSAVIO.Common
{
  public static class  VXIContants
  {
    // Input Mode
    public const int HPE1432_INPUT_MODE_VOLT = 130;
    public const int HPE1432_INPUT_MODE_ICP = 131;
    public const int HPE1432_INPUT_MODE_CHARGE = 132;
    public const int HPE1432_INPUT_MODE_MIC = 133;
    public const int HPE1432_INPUT_MODE_MIC_200V = 134;

    // Input Coupling
    public const int HPE1432_COUPLING_AC = 100;
    /// <summary>
    /// Coupling uses just the two consecutive values 100 and 101.
    /// </summary>
    public const int HPE1432_COUPLING_DC = 101;

    // Input Weighting
    public const int HPE1432_WEIGHTING_OFF = 105;
    public const int HPE1432_WEIGHTING_A = 106;
    public const int HPE1432_WEIGHTING_B = 107;
    public const int HPE1432_WEIGHTING_C = 108;
    /// <summary>
    /// Weighting runs contiguously from OFF at 105 to Z at 109.
    /// </summary>
    public const int HPE1432_WEIGHTING_Z = 109;

    // Source Mode
    public const int HPE1432_SOURCE_MODE_SINE = 170;
    public const int HPE1432_SOURCE_MODE_BSINE = 171;
    public const int HPE1432_SOURCE_MODE_RAND = 172;
    public const int HPE1432_SOURCE_MODE_BRAND = 173;
    public const int HPE1432_SOURCE_MODE_RANDZ = 174;
    public const int HPE1432_SOURCE_MODE_BRANDZ = 175;
    public const int HPE1432_SOURCE_MODE_ARB = 176;
    public const int HPE1432_SOURCE_MODE_BARB = 177;
    /// <summary>
    /// Source mode codes resume at 270 after the 170 to 177 block, so a range check for source
    /// modes must cover both blocks.
    /// </summary>
    public const int HPE1432_SOURCE_MODE_TRIANGLE = 270;
    public const int HPE1432_SOURCE_MODE_SQUARE = 271;
    public const int HPE1432_SOURCE_MODE_CHIRP = 272;
    public const int HPE1432_SOURCE_MODE_DC = 273;
    public const int HPE1432_SOURCE_MODE_STEPPEDSINE = 274;
    public const int HPE1432_SOURCE_MODE_PERIODICRANDOM = 275;
    public const int HPE1432_SOURCE_MODE_SWEEPSINE = 276;
    /// <summary>
    /// The two sweep-type codes lie inside the source mode range although their names describe a
    /// sweep type.
    /// </summary>
    public const int HPE1432_SOURCE_MODE_SWEEPTYPELINEAR = 277;
    public const int HPE1432_SOURCE_MODE_SWEEPTYPELOGARITHMIC = 278;
    public const int HPE1432_SOURCE_MODE_SWEEPSINE_CTRL = 279;
    public const int HPE1432_SOURCE_MODE_RAND_CTRL = 280;
    public const int HPE1432_SOURCE_MODE_RAND_PINK = 281;
    public const int HPE1432_SOURCE_MODE_RAND_BROWN = 282;
    public const int HPE1432_SOURCE_MODE_SWEEPTRIANGLE = 283;
    /// <summary>
    /// SWEEPSQUARE at 284 is the highest code defined here.
    /// </summary>
    public const int HPE1432_SOURCE_MODE_SWEEPSQUARE = 284;
  }
}
