/*
 * Types shared by the pipe client and host programs. An interface lets a client report its
 * activity, add rows to a named DataSet table and return a pair of project strings. Enums name
 * data kinds and the pipe endpoints.
 */
using System.Data;

namespace CALDAZA.SOLROTOR.Common.IPCM
{
  public interface IAnyToProjectBrowser
  {
    void ClientIsActive(PipeClient aPipeClient, bool isActive);
    void AddAnyDataRows(DataSet aDataSet, string aDataTableName);
    (string, string) GetProjectInformations();
  }

  public enum KindOfData
  {
    None,
    Base,
    Geometries,
    Workspaces,
    Measurements,
    Modes
  }

  /// <summary>
  /// PipeClient and PipeHost list the same members in the same order, so matching members have
  /// equal numeric values.
  /// </summary>
  public enum PipeClient
  {
    None,
    ProjectBrowser,
    OperatingDeflectionShape,
    MeasurementsEditor,
    ModePropertiesViewer
  }

  public enum PipeHost
  {
    None,
    ProjectBrowser,
    OperatingDeflectionShape,
    MeasurementsEditor,
    ModePropertiesViewer
  }
}
