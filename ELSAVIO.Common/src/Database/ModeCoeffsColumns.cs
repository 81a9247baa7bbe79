/*
 * Numbers the mode coefficient fields 0 to 7, with _Real at 6 and _Imag at 7.
 */
namespace ELSAVIO.Common.Database
{
    public enum ModeCoeffsColumns
    {
        _VersionNumber, 
        _Id, 
        _ModeId, 
        _Component, 
        _Node, 
        _Direction, 
        _Real, 
        _Imag, 
    }
}
