/*
 * Declares a COM collection of INetSetup objects with Add, Count, enumeration, indexed lookup and
 * Clear.
 */
using ELSAVIO.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("4A89825F-A4E1-485a-B553-181DCF3F4C61")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSetups
    {
        [DispId(1)]
        void Add(ref Object BusinessObject, [Optional] ref Object Key, [Optional] ref Object Before, [Optional] ref Object After);
        [DispId(2)]
        Int32 Count();
        /// <summary>
        /// DispId -4 is the standard COM enumerator id, which lets late-bound For Each loops
        /// iterate the setups.
        /// </summary>
        [DispId(-4)]
        IEnumerator GetEnumerator();
        /// <summary>
        /// DispId 0 makes this indexer the default member, so script clients can write setups(i).
        /// </summary>
        [DispId(0)]
        INetSetup this[object Index]{get;}
        void Clear();
    }
}
