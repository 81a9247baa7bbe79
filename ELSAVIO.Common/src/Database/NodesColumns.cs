/*
 * Numbers the node fields 0 to 18 in declared order, with _X, _Y and _Z at 5, 6 and 7 and rowid
 * last at 18.
 */
namespace ELSAVIO.Common.Database
{
    public enum NodesColumns
    {
        _VersionNumber, 
        _Id, 
        _GeometryId, 
        _ComponentId, 
        _Name, 
        _X, 
        _Y, 
        _Z, 
        _RotX, 
        _RotY, 
        _RotZ, 
        _ColorIndex, 
        _Highlight, 
        _Slavenode, 
        _MasterNode1, 
        _MasterNode2, 
        _Flags, 
        dbid, 
        rowid, 
    }
}
