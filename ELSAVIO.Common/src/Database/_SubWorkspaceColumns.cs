/*
 * Numbers the sub-workspace fields 0 to 11. dbid and rowid sit mid-list at 7 and 8, and later
 * members follow them.
 */
namespace ELSAVIO.Common.Database
{
    public enum _SubWorkspaceColumns
    {
        _Id,
        _WorkspaceId,
        _NameId,
        _Name,
        _NameOfBaseTable,
        _NameOfRelatedTable,
        _Flags,
        dbid, 
        rowid,
        _ModelId,
        _SubModelId,
        _Type,
    }
}
