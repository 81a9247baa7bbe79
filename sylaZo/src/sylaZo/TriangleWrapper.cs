/*
 * Presents a triangle, three node references with a colour index and a visibility flag, through
 * the COM-visible ITriangle and CTriangle interfaces, keeping its data in the CNetTriangle base.
 * Identity sits in the base Id, exposed as DatabaseId, and the modified flag in the base Modified,
 * exposed as MODIFIED.
 */
using LibWorkspace;
using zalteNia;
using lorbeVio;
using System;
using System.Runtime.InteropServices;

namespace sylaZo
{
    [Guid("5dc90223-ee9e-4c00-973f-d3682cf8f574")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class TriangleWrapper : CNetTriangle, ITriangle, CTriangle
    {
        public TriangleWrapper(CNetTriangle netTriangle, string dataBaseFileName = "")
        {
            VersionNumber = netTriangle.VersionNumber;
            Id = netTriangle.Id;
            ColorIndex = netTriangle.ColorIndex;
            Visibility = netTriangle.Visibility;
            Node1 = netTriangle.Node1;
            Node2 = netTriangle.Node2;
            Node3 = netTriangle.Node3;
            Flags = netTriangle.Flags;

            IsNew = netTriangle.IsNew;
        }

        /// <summary>
        /// The three node references are set together through Node123; VersionNumber, Flags and
        /// IsNew are not copied and keep their defaults.
        /// </summary>
        public TriangleWrapper(CTriangle cTriangle)
        {
            Id = cTriangle.DatabaseId;
            ColorIndex = cTriangle.ColorIndex;
            Visibility = cTriangle.Visibility;
            Node123(cTriangle.Node1, cTriangle.Node2, cTriangle.Node3);
            MODIFIED = cTriangle.MODIFIED;
        }

        /// <summary>
        /// The copy is built through the CTriangle constructor, so it does not carry VersionNumber,
        /// Flags or IsNew.
        /// </summary>
        public CTriangle Clone()
        {
            return new TriangleWrapper(this);
        }

        public string Clip(string bstrFormat)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Through ITriangle the node references are read-only, so this method is how interface
        /// callers replace them, all three in one call.
        /// </summary>
        public void Node123(string bstrNode1, string bstrNode2, string bstrNode3)
        {
            Node1 = bstrNode1;
            Node2 = bstrNode2;
            Node3 = bstrNode3;
        }

        public bool MODIFIED
        {
            get { return Modified; }
            set { Modified = value; }
        }

        /// <summary>
        /// A new ComponentWrapper is built on every get, and the base Parent must be a
        /// CNetComponent or the cast throws.
        /// </summary>
        CComponent ITriangle.Parent
        {
            get { return (CComponent)new ComponentWrapper((CNetComponent)Parent); }
            set { Parent = new ComponentWrapper(value); }
        }
        public string DatabaseId
        {
            get { return Id; }
            set { Id = value; }
        }

        string ITriangle.Node1 { get => base.Node1; }
        string ITriangle.Node2 { get => base.Node2; }
        string ITriangle.Node3 { get => base.Node3; }
        bool ITriangle.Visibility { get => base.Visibility; set => base.Visibility = value; }
        int ITriangle.ColorIndex { get => base.ColorIndex; set => base.ColorIndex = value; }
    }
}
