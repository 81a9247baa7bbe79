/*
 * Declares a COM interface through which managed code drives a single node object held outside the
 * runtime: its name, position, rotation, colour and coordinate-system indexes, highlight and
 * selection flags, master and slave links, parent component and string exports. ComImport and the
 * Guid mean no implementation lives here, and every call is forwarded to the COM object. DispId
 * fixes the dispatch identifier that late-bound callers use. MarshalAs turns managed strings into
 * BSTRs and object references into interface pointers. A ComImport interface is dual by default,
 * so declaration order also sets the vtable slots and must match the COM definition.
 */
namespace LibWorkspace
{
    using System.Reflection;
    using System.Runtime.InteropServices;

    // This interface is partially imported from the
    // generated wrapper file _Worksheets.cs.
    /// <summary>
    /// An individual node.
    /// </summary>
    [ComImport]
    [Guid("2CBEA462-9F98-48FF-BBAC-E0AFD5DB7D7D")]
    [DefaultMember("Name")]
    public interface INode
    {
        #region Name (0)

        /// <summary>
        /// DispId 0 is the standard default-value dispatch id. Together with DefaultMember("Name"),
        /// this makes Name the member a late-bound caller reaches when it uses the node itself as a
        /// value.
        /// </summary>
        [DispId(0)]
        string Name
        { 
            // The getter and setter share one dispatch id, and IDispatch tells them apart by
            // invocation kind (property get or property put), not by id.
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            // The setter's value crosses as a BSTR made for the call, and the In marking keeps it
            // input only.
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set; 
        }

        #endregion

        #region FullName (1610743810)

        /// <summary>
        /// FullName has only a getter, so the next member, Coordinate, takes the very next id
        /// instead of skipping one as read-write properties do.
        /// </summary>
        [DispId(1610743810)]
        string FullName
        { 
            [DispId(1610743810)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
        }

        #endregion

        /// <summary>
        /// Subroutine sets the node's location coordinates.
        /// </summary>
        [DispId(1610743811)]
        void Coordinate([In] float X, [In] float Y, [In] float Z);

        /// <summary>
        /// Subroutine sets the node's orientation.
        /// </summary>
        [DispId(1610743812)]
        void Orientation([In] float X, [In] float Y, [In] float Z);

        #region ColorIndex (1610743813)

        /// <summary>
        /// Like the other int and float members, ColorIndex has no MarshalAs because these types
        /// pass to COM unchanged.
        /// </summary>
        [DispId(1610743813)]
        int ColorIndex
        { 
            [DispId(1610743813)]
            get; 
            [DispId(1610743813)]
            [param: In]
            set; 
        }

        #endregion

        #region X (1610743815)

        /// <summary>
        /// X, Y and Z each cross the COM boundary on their own, so setting a full position through
        /// them costs three calls.
        /// </summary>
        [DispId(1610743815)]
        float X
        { 
            [DispId(1610743815)]
            get; 
            [DispId(1610743815)]
            [param: In]
            set; 
        }

        #endregion

        #region Y (1610743817)

        [DispId(1610743817)]
        float Y
        { 
            [DispId(1610743817)]
            get; 
            [DispId(1610743817)]
            [param: In]
            set; 
        }

        #endregion

        #region Z (1610743819)

        [DispId(1610743819)]
        float Z
        { 
            [DispId(1610743819)]
            get; 
            [DispId(1610743819)]
            [param: In]
            set; 
        }

        #endregion

        /// <summary>
        /// XYZ passes all three coordinates in a single call, so one dispatch replaces three
        /// property sets.
        /// </summary>
        [DispId(1610743821)]
        void XYZ([In] float X, [In] float Y, [In] float Z);

        #region RotationX (1610743822)

        /// <summary>
        /// The rotation components mirror X, Y and Z: each can be read and written separately, and
        /// RotationXYZ sets all three at once.
        /// </summary>
        [DispId(1610743822)]
        float RotationX
        { 
            [DispId(1610743822)]
            get; 
            [DispId(1610743822)]
            [param: In]
            set; 
        }

        #endregion

        #region RotationY (1610743824)

        [DispId(1610743824)]
        float RotationY
        { 
            [DispId(1610743824)]
            get; 
            [DispId(1610743824)]
            [param: In]
            set; 
        }

        #endregion

        #region RotationZ (1610743826)

        [DispId(1610743826)]
        float RotationZ
        { 
            [DispId(1610743826)]
            get; 
            [DispId(1610743826)]
            [param: In]
            set; 
        }

        #endregion

        #region CoordinateSystemIndex (1610743828)

        /// <summary>
        /// CoordinateSystemIndex is a plain int with no range enforced on this side, so any check
        /// belongs to the COM object.
        /// </summary>
        [DispId(1610743828)]
        int CoordinateSystemIndex
        { 
            [DispId(1610743828)]
            get; 
            [DispId(1610743828)]
            [param: In]
            set; 
        }

        #endregion

        /// <summary>
        /// RotationXYZ takes its three angles in the same order as the RotationX, RotationY and
        /// RotationZ properties.
        /// </summary>
        [DispId(1610743830)]
        void RotationXYZ([In] float RotationX, [In] float RotationY, [In] float RotationZ);

        #region Highlight (1610743831)

        /// <summary>
        /// Highlight, SlaveNode, MODIFIED and Selected are bool members without MarshalAs, so COM
        /// interop gives them its default VARIANT_BOOL marshaling.
        /// </summary>
        [DispId(1610743831)]
        bool Highlight
        { 
            [DispId(1610743831)]
            get; 
            [DispId(1610743831)]
            [param: In]
            set; 
        }

        #endregion

        #region SlaveNode (1610743833)

        [DispId(1610743833)]
        bool SlaveNode
        { 
            [DispId(1610743833)]
            get; 
            [DispId(1610743833)]
            [param: In]
            set; 
        }

        #endregion

        #region MasterNode1 (1610743835)

        /// <summary>
        /// MasterNode1 and MasterNode2 are plain BSTR strings, and nothing in this declaration
        /// checks them against SlaveNode or against existing nodes.
        /// </summary>
        [DispId(1610743835)]
        string MasterNode1
        { 
            [DispId(1610743835)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(1610743835)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set; 
        }

        #endregion

        #region MasterNode2 (1610743837)

        [DispId(1610743837)]
        string MasterNode2
        { 
            [DispId(1610743837)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(1610743837)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set; 
        }

        #endregion

        #region MODIFIED (1610743839)

        [DispId(1610743839)]
        bool MODIFIED
        { 
            [DispId(1610743839)]
            get; 
            [DispId(1610743839)]
            [param: In]
            set; 
        }

        #endregion

        // INFO: The BSTR BLOB definition was made on all "NEW" functions resulting
        // in "Default Marshaling for String (Unicode) parameter 'bstrName' is not valid."
        // This was due to having an attribute "out,retval, defaultvalue(NULL)" definition
        // for BSTR input.
        /// <summary>
        /// Method to retrieve the property.
        /// </summary>
        [DispId(1610743841)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Property([In] [MarshalAs(UnmanagedType.BStr)] string bstrName);

        #region Parent (1610743842)

        /// <summary>
        /// Parent is marshaled as an interface pointer of the CComponent type rather than as
        /// IDispatch, so callers receive and must supply a typed CComponent instead of a bare
        /// object.
        /// </summary>
        [DispId(1610743842)]
        CComponent Parent
        { 
            [DispId(1610743842)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get; 
            [DispId(1610743842)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set; 
        }

        #endregion

        /// <summary>
        /// Function returns the node translated into a string.
        /// </summary>
        /// <returns>Fortan format string node description.</returns>
        [DispId(1610743844)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Translate([In] int lID);

        /// <summary>
        /// Clip function will return the node value
        /// in the specified format eg "ID,X,Y,Z" for Fortran format.
        /// </summary>
        /// <returns>E.G. "ID,X,Y,Z" format.</returns>
        [DispId(1610743845)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Clip([In] [MarshalAs(UnmanagedType.BStr)] string Format);

        /// <summary>
        /// Clone makes a copy of the calling instance
        /// of a target.
        /// </summary>
        [DispId(1610743846)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CNode Clone();

        #region DatabaseId (1610743847)

        /// <summary>
        /// DatabaseId is an opaque read-write string here, and nothing on this side parses or
        /// validates it.
        /// </summary>
        [DispId(1610743847)]
        string DatabaseId
        { 
            [DispId(1610743847)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(1610743847)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set; 
        }

        #endregion

        #region Selected (1610743849)

        /// <summary>
        /// Selected is last in both declaration order and dispatch id, so new members belong after
        /// it to keep earlier vtable slots and ids unchanged.
        /// </summary>
        [DispId(1610743849)]
        bool Selected
        { 
            [DispId(1610743849)]
            get; 
            [DispId(1610743849)]
            [param: In]
            set; 
        }

        #endregion
    }
}
