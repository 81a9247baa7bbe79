namespace ELSAVIO.Common
{
  using System.Collections.Generic;
  using ELSAVIO.Common.Enums;

  /// <summary>
  /// The ConstNames
  /// </summary>
  public static class ConstNames
  {
    #region Generic
    /// <summary>
    /// The cstrActiveWorking
    /// </summary>
    public const string cstrActiveWorking = "_ActiveWorking";

    /// <summary>
    /// Defines the cstrUniqueLayoutName
    /// </summary>
    public const string cstrUniqueLayoutName = "this_is_the_current_layout";

    /// <summary>
    /// The UnknownTypeText
    /// </summary>
    public const string UnknownTypeText = "unknown";

    /// <summary>
    /// The UnknownType
    /// </summary>
    public const int UnknownType = -1;

    /// <summary>
    /// The NetComponentsDescriptionFile
    /// </summary>
    public const string NetComponentsDescriptionFile = "mpNetComponents.xml";

    /// <summary>
    /// The XML_ENTRY_POINT
    /// </summary>
    public const string XML_ENTRY_POINT = @"<?xml version=""1.0""?>";
    #endregion
    /// <summary>
    /// The WindowTitle
    /// </summary>
    public static Dictionary<eControlType, string> WindowTitle = new Dictionary<eControlType, string>()
    {
          { eControlType.Unknown, "Unknown" }
        , { eControlType.eChart, "2D" }
        , { eControlType.eAnimation, "Animation" }
        , { eControlType.eWaterfall, "3D" }
        , { eControlType.eMultiCharts, "Multichart" }
        , { eControlType.eSpectrogram, "3D" }
        , { eControlType.eNyquist, "Nyquist" }
        , { eControlType.eScalar, "Scalar" }
        , { eControlType.eScalarVB6, "ScalarVB6" }
        , { eControlType.eComponent, "Component" }
        , { eControlType.eGPSViewer, "GPS" }
    };
  }
}
