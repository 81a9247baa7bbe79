/*
 * Numbers the reference measurement fields _Id, _WorkspaceId, _IsSelected and _IsChecked as 0 to
 * 3.
 */
namespace ELSAVIO.Common.Database
{
    public enum ReferenceMeasurementsColumns
    {
        _Id, 
        _WorkspaceId, 
        _IsSelected,
        _IsChecked,
    }
}
