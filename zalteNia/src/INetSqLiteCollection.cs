/*
 * Declares a COM collection of database file name and id pairs. Item returns both through ref
 * parameters plus a bool, and int positions are used for lookup and removal.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("A8961A67-511D-480d-9961-AF8B53C232F8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSqLiteCollection
    {
        void Add(string DatabaseFilename, string Id);
        bool Item(int Index, ref string DatabaseFilename, ref string Id);
        Int32 Count();
        IEnumerator GetEnumerator();
        void Remove(int Index);
        void Clear();


    }
}
