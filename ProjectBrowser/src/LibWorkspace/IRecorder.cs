/*
 * Declares an imported COM interface, identified by its GUID. It has a BSTR Name property and
 * GenerateRecorderOverview, which takes a recorder file path as a BSTR and an int type and returns
 * a bool.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LibWorkspace
{
    [CompilerGenerated]
    [Guid("406328F2-F181-4F27-A028-5DA467630BA9")]
    [DefaultMember("Name")]
    [ComImport]
    public interface IRecorder
    {
        /// <summary>
        /// Dispatch id 0 makes Name the default value property, which matches the DefaultMember
        /// attribute on the interface.
        /// </summary>
        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743824)]
        bool GenerateRecorderOverview([MarshalAs(UnmanagedType.BStr)] [In] string RecorderFile, [In] int Type);
    }
}
