/*
 * File operation kinds. Open is fixed at 1 and the rest follow as 2 to 5, so no member equals 0,
 * the default of an unset FilterType.
 */
namespace ELSAVIO.Common
{
  public enum FilterType
  {
    #region Filter types

    Open=1,
    SaveAs,
    Import,
    Export,
    ImportUnLicensed

    #endregion
  }
}
