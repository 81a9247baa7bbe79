/*
 * COM interop declarations used by the throughput reader. The usage enums are filled by reference
 * by the channel info queries. Each interface member maps to a fixed dispatch ID and is
 * implemented by the COM server, not in managed code.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LibSotInterface
{
    [Guid("02CF4FE3-599D-4CA3-B449-766BE8A4F592")]
    public enum InputUsage
    {
        /// <summary>
        /// Default value that SotReader passes in; a channel still reporting it after the query is
        /// dropped.
        /// </summary>
        INACTIVE_INPUT = 0,
        RESPONSE_INPUT = 1,
        EXCITATION_INPUT = 2,
    }

    [Guid("64A89865-F2C9-4F9E-A268-63354241CF04")]
    public enum TachoUsage
    {
        /// <summary>
        /// Same role for tacho channels: SotReader drops any tacho channel still reporting this
        /// value after the query.
        /// </summary>
        INACTIVE_TACHO = 200,
        ACTIVE_TACHO = 202
    }
}

namespace LibUnits
{
    [ComImport]
    [Guid("718D69CF-F7CA-4B39-B4A3-913B1706C49C")]
    public interface IUnitTable
    {
        /// <summary>
        /// Looks up a unit object by name and dimension; the result comes back as an IDispatch
        /// object, so callers must cast it to a usable type.
        /// </summary>
        [IndexerName("UnitByNameAndDim")]
        [DispId(1610743822)]
        object this[[MarshalAs(UnmanagedType.BStr)] [In] string bstrName, [MarshalAs(UnmanagedType.BStr)] [In] string bstrDim] { [DispId(1610743822)] [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}

namespace LibWorkspace
{
    [ComImport]
    [Guid("41FAFD64-9133-4465-B27A-2C54C1C54592")]
    [DefaultMember("Name")]
    public interface ISetup
    {
        /// <summary>
        /// Dispatch ID 0 makes Name the COM default member, matching the DefaultMember attribute on
        /// the interface.
        /// </summary>
        [DispId(0)]
        string Name
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// SotReader.Open rejects a setup whose Transducers.Count differs from InputChannels.Count.
        /// </summary>
        [DispId(1610743813)]
        CTransducers Transducers
        {
            [DispId(1610743813)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(1610743814)]
        CInputChannels InputChannels
        {
            [DispId(1610743814)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [DispId(1610743815)]
        CAcquisition Acquisition
        {
            [DispId(1610743815)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
