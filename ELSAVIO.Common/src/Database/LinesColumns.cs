/*
 * Numbers the line fields 0 to 9 in declared order, so _Node1 is 4, _Node2 is 5 and rowid is 9.
 */
namespace ELSAVIO.Common.Database
{
    public enum LinesColumns
    {
        _VersionNumber, 
        _Id, 
        _GeometryId, 
        _ComponentId, 
        _Node1, 
        _Node2, 
        _Visibility, 
        _ColorIndex, 
        _Flags, 
        rowid, 
    }
}
