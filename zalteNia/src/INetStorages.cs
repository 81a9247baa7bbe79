/*
 * Declares a COM collection of INetStorage objects whose Add takes no argument and returns a new
 * storage, and which round-trips as an XElement. Each INetStorage exposes its own Storages, so
 * storages nest into a tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace zalteNia
{
    [Guid("8C8F761A-DD21-4F31-B1FB-0C41B1A06745")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetStorages
    {
        string TopElement { get; set; }
        INetStorage Add();
        Int32 Count();
        IEnumerator GetEnumerator();
        INetStorage Item(Int32 Index);
        void Remove(Int32 Index);
        void Clear();
        XElement Serialize();
        bool Deserialize(XElement Element);
    }
}
