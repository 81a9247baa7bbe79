/*
 * Numbers the reference mode fields 0 to 3, with the same names and values as
 * ReferenceMeasurementsColumns.
 */
namespace ELSAVIO.Common.Database
{
    public enum ReferenceModesColumns
    {
        _Id, 
        _WorkspaceId, 
        _IsSelected,
        _IsChecked,
    }
}
