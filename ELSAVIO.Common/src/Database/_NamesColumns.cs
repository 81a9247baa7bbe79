/*
 * Numbers the two fields _Id and _Name as 0 and 1.
 */
namespace ELSAVIO.Common.Database 
{
    public enum _NamesColumns 
    {
        _Id,
        _Name,
    }
}
