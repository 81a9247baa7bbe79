/*
 * Numbers the layout fields 0 to 11 in declared order, so dbid is 7 and rowid is 8.
 */
namespace ELSAVIO.Common.Database
{
    public enum LayoutsColumns
    {
		_VersionNumber, 
		_Id, 
		_ProjectId, 
		_Name, 
		_Data, 
		_NameId, 
		_Flags, 
		dbid, 
		rowid, 
		_Comment,
		_Identifier,
		_Schema,
    }
}
