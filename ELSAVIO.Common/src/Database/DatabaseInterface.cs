/*
 * Enums whose member names are database column names. ToString on a member yields the name
 * exactly, leading underscore included, while its numeric value is only its declaration position.
 */
using System.Data.SQLite;

namespace ELSAVIO.Common.Database
{
  #region Static Columns enums

  /// <summary>
  /// None takes the value 0, so real column members start at 1. rowid, dbid and Project are the
  /// members without the underscore prefix.
  /// </summary>
  public enum ColumnsCommonlyUsed
  {
    None,
    _Id,
    _ProjectId,
    _WorkspaceId,
    _GeometryId,
    _ComponentId,
    _SetupId,
    _LayoutId,
    _Name,
    _NameId,
    _FullPathName,
    _IsDefault,
    _Flags,
    _NameOfBaseTable,
    _NameOfRelatedTable,
    _RecorderId,
    _GroupBy,
    _Parameters,
    _Elements,
    _VersionNumber,
    rowid,
    dbid,
    _Caption,
    _ParentId,
    Project,
    _Request,
    _SubjectId,
  }

  /// <summary>
  /// Each per-setup enum starts with _VersionNumber at 0, _Id at 1 and _SetupId at 2.
  /// </summary>
  public enum GPSSettingsColumns
  {
    _VersionNumber,
    _Id, 
    _SetupId,
    _StoreInMetadata, 
    _StoreTrack, 
    _StoreAllMessages, 
    _StoreLatitudeOverTime, 
    _StoreLongitudeOverTime, 
    _StoreVelocityOverTime, 
    _StoreAltitudeOverTime, 
    _StoreHeadingOverTime
  }

  public enum CanDevicesColumns
  {
    _VersionNumber,
    _Id,
    _SetupId,
    _BusNumber,
    _DbPath,
    _CanDevice,
    _FdConfigString, 
    _Mode, 
    _CanFD, 
    _BaudRate
  }

  /// <summary>
  /// Member order fixes the numeric values, so inserting a member shifts every later one. Any
  /// stored integer form of these enums would then name a different column.
  /// </summary>
  public enum CanSignalsColumns
  {
    _VersionNumber,
    _Id,
    _SetupId,
    _BusNumber,
    _MessageName,
    _MessageId,
    _MessageFormat,
    _ChannelName,
    _DisplayName,
    _UnitDBC,
    _Unit,
    _StartBit,
    _LengthBits,
    _UpdateRate,
    _UnitFactor,
    _UnitOffset,
    _Interpolation,
    _Endianess,
    _ValueType,
    _MultiplexerStartBit,
    _MultiplexerLengthBits,
    _MultiplexerEndianess,
    _MultiplexerValueType,
    _MultiplexerValue
  }
  #endregion

}
