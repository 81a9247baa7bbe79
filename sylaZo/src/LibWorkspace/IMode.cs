/*
 * Declares the COM interface of a single mode object: its name and description, modal values such
 * as frequency and damping, coefficient collections for shape and participation, shared-memory
 * persistence, identifying strings, and cloning and copying. Calls go through a runtime-callable
 * wrapper, with strings marshaled as BSTRs, untyped values as VARIANTs and objects as COM
 * interfaces. Because the type is ComImport, its members bind to the native interface in
 * declaration order, so inserting, removing or reordering one shifts every later slot and
 * misroutes calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LibWorkspace
{

    [Guid("633B60F5-D9FC-4EC4-B813-01F17DA7B9A9")]
    [ComImport]
    public interface IMode
    {
        /// <summary>
        /// Dispatch id 0 makes Name the default member for late-bound callers; here, as in every
        /// accessor pair below, the getter and setter share one id.
        /// </summary>
        [DispId(0)]
        string Name
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
			[DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1610743810)]
        int PropertiesCount
        {
            [DispId(1610743810)]
            get;
        }

        /// <summary>
        /// IndexerName gives this indexer the member name PropertyName instead of Item; it looks a
        /// value up by integer position, whereas get_Property below takes a name.
        /// </summary>
        [IndexerName("PropertyName")]
        [DispId(1610743811)]
        string this[[In] int lIndex]
        {
            [DispId(1610743811)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610743812)]
        string Description
        {
            [DispId(1610743812)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
			[DispId(1610743812)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Ids advance by two after a member with both accessors and by one after a read-only
        /// property or method: Description takes 1610743812 and Frequency follows at 1610743814,
        /// then PropertiesCount-style read-only members step by one. A new member must continue
        /// that sequence.
        /// </summary>
        [DispId(1610743814)]
        float Frequency
        {
            [DispId(1610743814)]
            get;
			[DispId(1610743814)]
            [param: In]
            set;
        }

        [DispId(1610743816)]
        float Damping
        {
            [DispId(1610743816)]
            get;
			[DispId(1610743816)]
            [param: In]
            set;
        }

        /// <summary>
        /// The complex value is split across ModalAReal and ModalAImag as separate float
        /// properties, so changing it takes two calls.
        /// </summary>
        [DispId(1610743818)]
        float ModalAReal
        {
            [DispId(1610743818)]
            get;
			[DispId(1610743818)]
            [param: In]
            set;
        }

        [DispId(1610743820)]
        float ModalAImag
        {
            [DispId(1610743820)]
            get;
			[DispId(1610743820)]
            [param: In]
            set;
        }

        /// <summary>
        /// Type and Method cross as VARIANTs, so the interface places no constraint on which
        /// automation value is stored.
        /// </summary>
        [DispId(1610743822)]
        object Type
        {
            [DispId(1610743822)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1610743822)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }

        [DispId(1610743824)]
        object Method
        {
            [DispId(1610743824)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(1610743824)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }

        [DispId(1610743826)]
        CModeCoeffs Shape
        {
            [DispId(1610743826)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1610743827)]
        CModeCoeffs Participation
        {
            [DispId(1610743827)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// A bool crosses COM as a VARIANT_BOOL by default; the shared-memory methods return their
        /// results the same way.
        /// </summary>
        [DispId(1610743828)]
        bool MODIFIED
        {
            [DispId(1610743828)]
            get;
			[DispId(1610743828)]
            [param: In]
            set;
        }

        /// <summary>
        /// SpecialName with the get_ prefix keeps this a plain method taking a name argument, so C#
        /// calls it as get_Property(name) rather than through property syntax.
        /// </summary>
        [SpecialName]
        [DispId(1610743830)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Property([MarshalAs(UnmanagedType.BStr)][In] string bstrName);

        /// <summary>
        /// Parent is marshaled as IDispatch in both directions, so only automation objects can be
        /// assigned and the getter yields a late-bound object.
        /// </summary>
        [DispId(1610743831)]
        object Parent
        {
            [DispId(1610743831)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(1610743831)]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [param: In]
            set;
        }

        [DispId(1610743833)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Translate([In] int lID);

        [DispId(1610743834)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Clip([MarshalAs(UnmanagedType.BStr)][In] string bstrFormat);

        [DispId(1610743835)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CMode Clone();

        [DispId(1610743836)]
        int AddShape([MarshalAs(UnmanagedType.Interface)][In] CModeCoeff pShape);

        [DispId(1610743837)]
        CFields Fields
        {
            [DispId(1610743837)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1610743838)]
        CModeCoeffs OrigShape
        {
            [DispId(1610743838)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1610743839)]
        CModeCoeffs OrigParticip
        {
            [DispId(1610743839)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1610743840)]
        float ModalPhaseCollinearity
        {
            [DispId(1610743840)]
            get;
			[DispId(1610743840)]
            [param: In]
            set;
        }

        [DispId(1610743842)]
        float MeanPhaseDeviation
        {
            [DispId(1610743842)]
            get;
			[DispId(1610743842)]
            [param: In]
            set;
        }

        [DispId(1610743844)]
        float ModeOvercomplexityValue
        {
            [DispId(1610743844)]
            get;
			[DispId(1610743844)]
            [param: In]
            set;
        }

        [DispId(1610743846)]
        float Mif
        {
            [DispId(1610743846)]
            get;
			[DispId(1610743846)]
            [param: In]
            set;
        }

        /// <summary>
        /// Save, Load and Close each take a shared-memory name as a BSTR and return a bool; the
        /// interface itself imposes no call order among them.
        /// </summary>
        [DispId(1610743848)]
        bool SaveToSharedMemory([MarshalAs(UnmanagedType.BStr)][In] string SharedMemoryName);

        [DispId(1610743849)]
        bool LoadFromSharedMemory([MarshalAs(UnmanagedType.BStr)][In] string SharedMemoryName);

        [DispId(1610743850)]
        bool CloseSharedMemory([MarshalAs(UnmanagedType.BStr)][In] string SharedMemoryName);

        [DispId(1610743851)]
        string DatabaseId
        {
            [DispId(1610743851)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
			[DispId(1610743851)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1610743853)]
        string WorkspaceId
        {
            [DispId(1610743853)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
			[DispId(1610743853)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1610743855)]
        string SoftwareRevision
        {
            [DispId(1610743855)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
			[DispId(1610743855)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// DateTime is marshaled as an OLE Automation DATE by default, which keeps about
        /// millisecond precision, so finer ticks are lost.
        /// </summary>
        [DispId(1610743857)]
        DateTime MeasTime
        {
            [DispId(1610743857)]
            get;
			[DispId(1610743857)]
            [param: In]
            set;
        }

        [DispId(1610743859)]
        string OriginWorkspace
        {
            [DispId(1610743859)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
			[DispId(1610743859)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1610743861)]
        int SetNumber
        {
            [DispId(1610743861)]
            get;
			[DispId(1610743861)]
            [param: In]
            set;
        }

        [DispId(1610743863)]
        string VirtualDatabaseName
        {
            [DispId(1610743863)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
			[DispId(1610743863)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// No member declares PreserveSig, so a failing HRESULT from the native object is thrown as
        /// an exception instead of being returned.
        /// </summary>
        [DispId(1610743865)]
        void Copy([MarshalAs(UnmanagedType.Interface)][In] CMode pObject);
    }
}
