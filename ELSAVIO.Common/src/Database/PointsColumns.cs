/*
 * Numbers the point fields from _VersionNumber = 0 to _Dofs = 5, in declared order.
 */
namespace ELSAVIO.Common.Database
{
    public enum PointsColumns
    {
        _VersionNumber, 
        _Id, 
        _Name, 
        _SetupId, 
        _WorkspaceName, 
        _Dofs, 
    }
}
