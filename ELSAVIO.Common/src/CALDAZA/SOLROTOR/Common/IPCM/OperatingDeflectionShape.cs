/*
 * Bundles one DataTable and two callback references for exchange with the project browser. All
 * three start null and stay so until assigned.
 */
using System.Data;

namespace CALDAZA.SOLROTOR.Common.IPCM
{
  public class OperatingDeflectionShapeData
  {
    #region Property
    public DataTable AnyTable { get; set; } = null;

    public IAnyToProjectBrowser AnyObject { get; set; } = null;
    public IOperatingDeflectionShapeToProjectBrowser OperatingDeflectionShapeObject { get; set; } = null;
    #endregion
  }
}
