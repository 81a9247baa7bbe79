/*
 * Numbers the reference workspace fields 0 to 3, with _IsCurrent at 2 and _IsChecked at 3.
 */
namespace ELSAVIO.Common.Database
{
    public enum ReferenceWorkspacesColumns
    {
        _Id, 
        _ProjectId,
        _IsCurrent, 
        _IsChecked,
    }
}
