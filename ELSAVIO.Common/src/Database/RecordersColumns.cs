/*
 * Numbers the recorder fields 0 to 16. Unlike most enums here, _Id is 0 and _VersionNumber sits at
 * 9, after the size and time members.
 */
namespace ELSAVIO.Common.Database
{
    public enum RecordersColumns
    {
        _Id, 
        _WorkspaceId, 
        _Name, 
        _FullPathName, 
        _NumberOfMeasurements, 
        _BlockSizeOfMeasurement, 
        _TimeOfMeasurement, 
        _FileSize, 
        _OverviewFileSize, 
        _VersionNumber, 
        _NameId, 
        _Flags, 
        dbid, 
        rowid, 
        _BytesInPostBuffer,
        _BytesInPreBuffer,
        _Reference,
    }
}
