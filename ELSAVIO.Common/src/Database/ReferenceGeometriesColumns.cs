/*
 * Numbers the reference geometry fields _Id, _ProjectId, _IsSelected and _IsChecked as 0 to 3.
 */
namespace ELSAVIO.Common.Database 
{
    public enum ReferenceGeometriesColumns
    {
        _Id,
        _ProjectId,
        _IsSelected,
        _IsChecked,
    }
}
