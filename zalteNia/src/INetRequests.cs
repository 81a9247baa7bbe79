/*
 * Declares a COM-visible collection of requests; unlike the recorder collection, it has no Clear.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("7E6BF0B5-4A1E-475c-9218-FC12C2690300")]
    [ComVisible(true)]
    public interface INetRequests
    {
        [DispId(1)]
        void Add (ref INetRequest  Item);

        [DispId(2)]
        int Count ();

        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 marks Item as the default member for index access.
        /// </summary>
        [DispId(0)]
        new INetRequest Item(ref int Index);

        [DispId(3)]
        void Remove(ref int Index);
    }
}
