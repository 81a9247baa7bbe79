/*
 * COM-visible interface reachable only through IDispatch late binding. It reports validity, offers
 * Create and Release returning bool, forwards InvokeMember calls with reflection-style arguments
 * and exposes a dispatch object. The fixed GUID is its COM identity, so changing it breaks already
 * registered clients.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ELSAVIO.Common
{
    [ComVisible(true)]
    [Guid("F74A492A-07E2-4335-BD31-4FD8C09ECDD5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IUnManagedBstrWrapper
    {
        bool IsValid { get; }

        bool Create();
        bool Release();

        object InvokeMember(string name, BindingFlags invokeAttr,
                             Binder binder, object[] args);

        object dispatch { get; }
    }
}
