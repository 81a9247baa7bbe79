/*
 * Numbers the participation fields 0 to 7, with the same names and values as ModeCoeffsColumns and
 * ShapesColumns.
 */
namespace ELSAVIO.Common.Database
{
    public enum ParticipationsColumns
    {
        _VersionNumber, 
        _Id, 
        _ModeId, // linked to modes (1->n)
        _Component, 
        _Node, 
        _Direction, 
        _Real, 
        _Imag, 
    }
}
