namespace ELSAVIO.Common.Database 
{
    /// <summary>
    /// Columns of the Projects table; _Name also names the table holding that project's related
    /// data.
    /// </summary>
    public enum ProjectsColumns
    {
        _VersionNumber, 
        _Id, 
        _Name, // equal to the name of table where related projects are stored
        _FullPathName, // link to file folder
        _Flags, 
        _RootOfProjectsId, 
        dbid,  // reseved for database functions, here just a placeholder for list editor
        rowid, // reseved for database functions, here just a placeholder for list editor
        _VirtualOn,
        ProjectType,
        Version,
    }
}
