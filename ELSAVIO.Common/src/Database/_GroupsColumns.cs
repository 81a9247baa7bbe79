namespace ELSAVIO.Common.Database
{
    /// <summary>
    /// Columns of a group within a sub-workspace; _Flags holds name and value pairs separated by
    /// "::" as its note shows.
    /// </summary>
    public enum _GroupsColumns
    {
        _Id,
        _SubWorkspaceId,
        _Name, // for User Interface
        _ColumnName,
        _TableName,
        _Flags, // Format : "Name::<GroupName>Name<::>Value :: < Value of Group Name>Value[::Name :: <Name of Flag>Name<::>value :: <value of flag>value]"
        _WorkspaceId,
        _NameId,
        dbid, 
        rowid,
        _FOREIGN_KEY,
        _FOREIGN_TABLE,
        _GroupChildCount,
        _GroupType,
        _Owner,
        _SortOrder,
    }
}
