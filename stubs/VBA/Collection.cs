// Stand-in for the VBA type library's Collection interfaces (VB6 runtime), which VB6Collection
// in lorbeVio implements so that VB6 clients can use it as a VBA Collection. Declares only the
// members VB6Collection provides.
using System.Runtime.InteropServices;

namespace VBA
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _Collection
    {
        [DispId(0)]
        object Item(ref object Index);
        [DispId(1)]
        void Add(ref object Item, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);
        [DispId(2)]
        int Count();
        [DispId(3)]
        void Remove(ref object Index);
        [DispId(-4)]
        System.Collections.IEnumerator GetEnumerator();
    }

    public interface Collection : _Collection
    {
    }
}
