using System;

namespace ELSAVIO.Common.Database
{
  #region Minimal Static table enums

  /// <summary>
  /// Acquisition table columns; _VersionNumber is at 0 and _Id at 1, unlike ColumnsCommonlyUsed.
  /// </summary>
  public enum AcquisitionsColumns
  {
    _VersionNumber,
    _Id,
    _SetupId,
    _SampleFrequency,
    _CenterFrequency,
    _TriggerMode,
    _TriggerChannel,
    _TriggerLevel,
    _TriggerDelay,
    _AutoRangePercent,
    _Blocksize,
    _ArmMode,
    _GapFree,
    _ComputationBlocksize,
    _DigitalAC,
    _AcquisitionBlocksize,
    _DataFormat
  }

  /// <summary>
  /// Front-end table column order; the ordinals are read as column indexes.
  /// </summary>
  public enum FrontendsColumns
  {
    _VersionNumber,
    _Id,
    _SetupId,
    _Type,
    _Module,
    _Model,
    _LogicalAddress,
    _Slot,
    _Cage
  }

  /// <summary>
  /// Component table column order; rowid comes last.
  /// </summary>
  public enum ComponentsColumns
  {
    _VersionNumber,
    //Component ID
    _Id,
    //Geometry id for the Component
    _GeometryId,
    //Name of the Component
    _Name,
    //Visibility of the Component
    _Visibility,
    //Color of the Component
    _ColorIndex,
    //Flag if Component is Highlighted in teh Browser
    _Highlight,
    //Flag if Tmeplate is Drawn Solid in the 3D view
    _DrawSolid,
    //Flag if tle of the Component is Displayed in the 3D view
    //&& Condition if should the label be drawn on the components
    _ShowLabel,
    //X in the geometry coordinate system
    _X,
    //Y in the geometry coordinate system
    _Y,
    //Z in the geometry coordinate system
    _Z,
    //Rotation X in degree
    _RotX,
    //Rotation Y in degree
    _RotY,
    //Rotation Z in degree
    _RotZ,
    //Coordinate type of the Geometry
    _CoordinateType,
    //Flags
    _Flags,
    rowid,
  }

  /// <summary>
  /// Geometry table columns; dbid and rowid come after the data columns.
  /// </summary>
  public enum GeometriesColumns
  {
    _VersionNumber,
    //Geometry id
    _Id,
    //Project id of the Geometry
    _ProjectId,
    //Name of the Geometry
    _Name,
    //Coordinate type of the Geometry
    _CoordinateType,
    //Flags
    _Flags,
    //NameId
    _NameId,
    _Components,
    _Lines,
    _Triangles,
    _Nodes,
    dbid,
    rowid,
    _Comment,
    _Filename,
    _Identifier,
    _Path,
    _Schema,
  }

  /// <summary>
  /// GPS track table column order.
  /// </summary>
  public enum GPSTracksColumns
  {
    _VersionNumber,
    _Id,
    _Name,
    _WorkspaceId,
    _TrackPositions, 
    _Track, 
    _Flags,
    _NameId,
    dbid,
    rowid,
  }

  /// <summary>
  /// Impact table column order.
  /// </summary>
  public enum ImpactsColumns
  {
    _VersionNumber,
    _Id,
    _SetupId,
    _Activated,
    _WorkspaceName,
    _Dofs,
    _ListId
  }

  #endregion
}
