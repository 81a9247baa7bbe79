// Stand-in for stdole's IFontDisp, the OLE font type of the waterfall's font properties (compiled
// into LanleMex). The project only passes it between AxHost's font helpers and the view stand-in,
// so it declares no members.
namespace stdole
{
    public interface IFontDisp
    {
    }
}
