/*
 * Numbers the reference project fields _Id, _FullPathName, _IsMaster and _IsChecked as 0 to 3.
 */
namespace ELSAVIO.Common.Database
{
    public enum ReferenceProjectsColumns
    {
        _Id, 
        _FullPathName,
        _IsMaster,
        _IsChecked,
    }
}
