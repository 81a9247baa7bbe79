/*
 * Numbers the root fields _Id, _Name, _VersionNumber and _Flags as 0 to 3.
 */
namespace ELSAVIO.Common.Database 
{
    public enum RootOfProjectsColumns
    {
        _Id, 
        _Name, 
        _VersionNumber, 
        _Flags, 
    }
}
