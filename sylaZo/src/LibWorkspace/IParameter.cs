namespace LibWorkspace
{
    using System;
    using System.Runtime.InteropServices;
    using System.Reflection;

    // This interface is partially imported from the
    // generated wrapper file _Worksheets.cs.

    /// <summary>
    /// An individual parameter (a specific property
    /// of a component - eg Radius of a circle, the
    /// centerpoint of a centerline).
    /// </summary>
    [ComImport]
    [Guid("26025A79-3B6E-409B-85AA-DB5B75CB4AA1")]
    [DefaultMember("Name")]
    public interface IParameter
    {
        /// <summary>
        /// DispId 0 makes Name the default member, matching DefaultMember("Name").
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

        /// <summary>
        /// Value crosses as a BSTR string whatever the parameter's data type, so callers convert it
        /// themselves.
        /// </summary>
        [DispId(1610743810)]
        string Value
        {
            [DispId(1610743810)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610743810)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Method copies a partial parameter.
        /// </summary>
        /// <param name="pParameter">Parameter to be copied.</param>
        [DispId(1610743812)]
        void Copy([In] [MarshalAs(UnmanagedType.Interface)] CParameter pParameter);

        /// <summary>
        /// In this interface MODIFIED has id 1610743813, unlike INode; ids are per interface and
        /// cannot be copied across.
        /// </summary>
        [DispId(1610743813)]
        bool MODIFIED
        {
            [DispId(1610743813)]
            get;
            [DispId(1610743813)]
            [param: In]
            set;
        }

        /// <summary>
        /// Parent is a bare IDispatch object, not a typed interface, so callers must cast or bind
        /// late.
        /// </summary>
        [DispId(1610743815)]
        object Parent
        {
            [DispId(1610743815)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
            [DispId(1610743815)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            set;
        }

        /// <summary>
        /// Method clones a partial parameter.
        /// </summary>
        [DispId(1610743817)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CParameter Clone();

        /// <summary>
        /// Database and DatabaseId are separate string properties, each using its own pair of ids.
        /// </summary>
        [DispId(1610743818)]
        string Database
        {
            [DispId(1610743818)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610743818)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// DatabaseId follows Database at 1610743820 because Database uses two ids for its get and
        /// set.
        /// </summary>
        [DispId(1610743820)]
        string DatabaseId
        {
            [DispId(1610743820)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610743820)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Update the property datatype value attributes (eg. Can have multiple values etc...).
        /// </summary>
        [DispId(1610743822)]
        void UpdateAttributes([In] ref int plData);
    }
}
