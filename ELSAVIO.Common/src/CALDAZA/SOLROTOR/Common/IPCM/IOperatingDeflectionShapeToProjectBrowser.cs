/*
 * Declares five queries a client sends to the project browser, each returning an
 * OperatingDeflectionShapeData and each taking masterOnly. The measurement and mode queries also
 * take the id of a workspace.
 */
namespace CALDAZA.SOLROTOR.Common.IPCM
{
  /// <summary>
  /// Interfaces appelee par le client vers le serveur
  /// </summary>
  public interface IOperatingDeflectionShapeToProjectBrowser : IAnyToProjectBrowser
  {
    OperatingDeflectionShapeData GetOperatingDeflectionShapeDataBase(bool masterOnly);
    OperatingDeflectionShapeData GetOperatingDeflectionShapeDataGeometries(bool masterOnly);
    OperatingDeflectionShapeData GetOperatingDeflectionShapeDataWorkspaces(bool masterOnly);
    OperatingDeflectionShapeData GetOperatingDeflectionShapeDataMeasurements(string aWorkspaceId, bool masterOnly);
    OperatingDeflectionShapeData GetOperatingDeflectionShapeDataModes(string aWorkspaceId, bool masterOnly);
  }
}
