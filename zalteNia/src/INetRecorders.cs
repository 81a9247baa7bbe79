/*
 * Declares a COM dispatch collection of recorder objects, addressed by integer index.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("EDBC6E3C-DD32-4380-BED1-D154FD00C48F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetRecorders
    {
        [DispId(1)]
        void Add (ref INetRecorder  Item);

        [DispId(2)]
        int Count ();

        /// <summary>
        /// DispId -4 is the COM enumeration slot, which lets automation clients iterate with For
        /// Each.
        /// </summary>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 makes Item the default member, so clients can index the collection directly.
        /// </summary>
        [DispId(0)]
        new INetRecorder Item(ref int Index);

        [DispId(3)]
        void Remove(ref int Index);

        [DispId(4)]
        void Clear();
    }
}
