/*
 * Numbers the post processing fields 0 to 7, ending with _Location at 7.
 */
namespace ELSAVIO.Common.Database
{
    public enum PostProcessingsColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _Activated, 
        _ReplayStart, 
        _ReplayStop, 
        _Filename, 
        _Location,
    }
}
