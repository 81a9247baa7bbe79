// Stand-in for stdole's StdFont, the OLE font type of the 2D graph's Font property (compiled into
// MEASGRAPHLib). The project only passes it between AxHost's font helpers and the view stand-in,
// so it declares no members.
namespace stdole
{
    public interface StdFont
    {
    }
}
