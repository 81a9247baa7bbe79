namespace ELSAVIO.Common
{
  /// <summary>
  /// The FileExtensions
  /// </summary>
  public static class FileExtensions
  {

    /// <summary>
    /// Defines the gstrAppendAW
    /// </summary>
    public const string gstrAppendAW = "_ActiveWorking";

    /// <summary>
    /// Defines the gstrAppendBak
    /// </summary>
    public const string gstrAppendBak = "_Backup";

    /// <summary>
    /// Defines the gstrSOP5LowerExtCheck
    /// </summary>
    public const string gstrSOP5LowerExtCheck = ".sop5";

    /// <summary>
    /// Defines the gstrSOP5Ext
    /// </summary>
    public const string gstrSOP5Ext = ".sop5";

    /// <summary>
    /// Defines the gstrSOTExt
    /// </summary>
    public const string gstrSOTExt = ".sot";

    /// <summary>
    /// Defines the gstrTeacExt
    /// </summary>
    public const string gstrTeacExt = ".hdr";

    /// <summary>
    /// Defines the gstrUNVExt
    /// </summary>
    public const string gstrUNVExt = ".unv";

    /// <summary>
    /// Defines the gstrUFFExt
    /// </summary>
    public const string gstrUFFExt = ".uff";

    /// <summary>
    /// Defines the gstrSDFExt
    /// </summary>
    public const string gstrSDFExt = ".sdf";

    /// <summary>
    /// Defines the gstrDATExt
    /// </summary>
    public const string gstrDATExt = ".dat";

    /// <summary>
    /// Defines the gstrRPC1Ext
    /// </summary>
    public const string gstrRPC1Ext = ".csd";

    /// <summary>
    /// Defines the gstrRPC2Ext
    /// </summary>
    public const string gstrRPC2Ext = ".rpc";

    /// <summary>
    /// Defines the gstrRPC3Ext
    /// </summary>
    public const string gstrRPC3Ext = ".rsp";

    /// <summary>
    /// Defines the gstrRPC4Ext
    /// </summary>
    public const string gstrRPC4Ext = ".trn";

    /// <summary>
    /// Defines the gstrRPC5Ext
    /// </summary>
    public const string gstrRPC5Ext = ".drv";

    /// <summary>
    /// Defines the gstrTXTExt
    /// </summary>
    public const string gstrTXTExt = ".txt";

    /// <summary>
    /// Defines the gstrCSVExt
    /// </summary>
    public const string gstrCSVExt = ".csv";

    /// <summary>
    /// Defines the gstrVCPExts
    /// </summary>
    public static string[] gstrVCPExts = new string[]
    {
          ".rac"
        , ".rcs"
        , ".rrn"
        , ".rrr"
        , ".rrs"
        , ".rsd"
        , ".rsn"
        , ".rsr"
        , ".rss"
        , ".rtc"
        , ".rtd"
        , ".rc2"
        , ".rr2"
        , ".rt2"
        , ".rs2"
    };
  }
}
