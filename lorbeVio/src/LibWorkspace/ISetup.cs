/*
 * A COM-imported interface declaration with one string property, Name, which is also its default
 * member. The get and set accessors are both marshalled as BSTR through dispatch id 0.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LibWorkspace
{
    [Guid("41FAFD64-9133-4465-B27A-2C54C1C54592")]
    [TypeIdentifier]
    [DefaultMember("Name")]
    [ComImport]
    public interface ISetup
    {
        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
