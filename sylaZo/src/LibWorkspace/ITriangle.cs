/*
 * Declares a COM interface for one triangle whose three corners are given as strings, along with
 * visibility, colour index, a modified flag, a parent component, a formatted text export, a copy
 * operation and a database id. As with the other imported interfaces, each call reaches the COM
 * object through the dispatch id listed on the member.
 */
namespace LibWorkspace
{
    using System.Runtime.InteropServices;

    // This interface is partially imported from generated
    // wrapper file _Objects.cs.
    // Once all the interfaces are initially marked up they may
    // never be changed so if new properties are added then they
    // should not change the order of the mark/tags.

    /// <summary>
    /// An individual triangle.
    /// </summary>
    [ComImport]
    [Guid("16CDB5CF-BE2C-4A9A-B674-3C5209F620C4")]
    public interface ITriangle
    {
        [DispId(1610743808)]
        string Node1
        { 
            [DispId(1610743808)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
        }

        [DispId(1610743809)]
        string Node2
        { 
            [DispId(1610743809)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
        }

        [DispId(1610743810)]
        string Node3
        { 
            [DispId(1610743810)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
        }

        /// <summary>
        /// Node1, Node2 and Node3 have only getters, so Node123 is the one member here that sets
        /// the corners, and it takes all three in a single call in that order.
        /// </summary>
        [DispId(1610743811)]
        void Node123(
            [In] [MarshalAs(UnmanagedType.BStr)] string bstrNode1, 
            [In] [MarshalAs(UnmanagedType.BStr)] string bstrNode2, 
            [In] [MarshalAs(UnmanagedType.BStr)] string bstrNode3);

        [DispId(1610743812)]
        bool Visibility
        { 
            [DispId(1610743812)]
            get; 
            [DispId(1610743812)]
            [param: In]
            set; 
        }

        /// <summary>
        /// Visibility's id follows Node123's directly because a method uses one id. ColorIndex then
        /// skips one id because Visibility, being read-write, reserves two.
        /// </summary>
        [DispId(1610743814)]
        int ColorIndex
        { 
            [DispId(1610743814)]
            get; 
            [DispId(1610743814)]
            [param: In]
            set; 
        }

        [DispId(1610743816)]
        bool MODIFIED
        { 
            [DispId(1610743816)]
            get; 
            [DispId(1610743816)]
            [param: In]
            set; 
        }

        /// <summary>
        /// Parent is passed as a CComponent interface pointer rather than IDispatch, so the value
        /// read or assigned is typed, not a bare object.
        /// </summary>
        [DispId(1610743818)]
        CComponent Parent
        { 
            [DispId(1610743818)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get; 
            [DispId(1610743818)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set; 
        }

        /// <summary>
        /// Clip sends the format string as a BSTR and gets the formatted text back as a new BSTR,
        /// which interop turns into a managed string.
        /// </summary>
        [DispId(1610743820)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Clip([In] [MarshalAs(UnmanagedType.BStr)] string bstrFormat);

        /// <summary>
        /// Clone hands back a CTriangle through an interface pointer instead of through IDispatch.
        /// </summary>
        [DispId(1610743821)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CTriangle Clone();

        /// <summary>
        /// DatabaseId is the last member and ends the id sequence, so members added later belong
        /// after it to keep the existing ids and vtable slots.
        /// </summary>
        [DispId(1610743822)]
        string DatabaseId
        { 
            [DispId(1610743822)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(1610743822)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set; 
        }
    }
}
