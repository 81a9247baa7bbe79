/*
 * Numbers the workspace fields 0 to 12, with dbid at 11 and rowid at 12.
 */
namespace ELSAVIO.Common.Database
{
    public enum WorkspacesColumns
    {
		_VersionNumber, 
		_Id, 
		_ProjectId, 
		_Name, 
		_FullPathName, 
		_OriginFile, 
		_OriginTime, 
		_Default, 
		_Flags, 
		_GroupBy, 
		_CreationTimeUtc, 
		dbid, 
		rowid, 
    }
}
