/*
 * Numbers the triangle fields 0 to 9, with the three node members at 4, 5 and 6.
 */
namespace ELSAVIO.Common.Database
{
    public enum TrianglesColumns
    {
        _VersionNumber, 
        _Id, 
        _GeometryId, 
        _ComponentId, 
        _Node1, 
        _Node2, 
        _Node3, 
        _Visibility, 
        _ColorIndex, 
        _Flags, 
    }
}
