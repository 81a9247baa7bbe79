/*
 * Numbers the post automation fields 0 to 5, ending with _Condition at 5.
 */
namespace ELSAVIO.Common.Database
{
    public enum PostAutomationsColumns
    {
        _VersionNumber, 
        _Id, 
        _SetupId, 
        _Mode, 
        _Filename, 
        _Condition, 
    }
}
