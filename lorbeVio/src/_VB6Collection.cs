using System.Runtime.InteropServices;

namespace lorbeVio
{
    /// <summary>
    /// The class interface of VB6Collection, with the members of a VB Collection.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _VB6Collection
    {
        [DispId(1)]
        void Add(ref object Item, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);
        [DispId(2)]
        int Count();
        [DispId(-4)]
        System.Collections.IEnumerator GetEnumerator();
        [DispId(0)]
        object Item(ref object Index);
        [DispId(3)]
        void Remove(ref object Index);
    }
}
