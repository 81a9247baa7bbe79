/*
 * Adapts a node to the COM-visible INode and CNode interfaces while the CNetNode base stores its
 * data. Either constructor copies values field by field from an existing node, and the explicit
 * INode members and helper methods then read and write those same base fields. Identity is held in
 * the base Id, which DatabaseId exposes, and the modified flag lives in the base Modified, which
 * MODIFIED exposes. Parent access is converted through ComponentWrapper in both directions.
 */
using LibWorkspace;
using zalteNia;
using lorbeVio;
using System;
using System.Runtime.InteropServices;

namespace sylaZo
{
    [Guid("ba20888a-f50e-4204-8e8b-42c027b08f8f")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class NodeWrapper : CNetNode, INode, CNode
    {
        /// <summary>
        /// Copies VersionNumber, Flags and IsNew from the source, but leaves CoordinateSystemIndex,
        /// Selected and the modified flag at their defaults.
        /// </summary>
        public NodeWrapper(CNetNode netNode, string dataBaseFileName = "")
        {
            Name = netNode.Name;
            VersionNumber = netNode.VersionNumber;
            Id = netNode.Id;
            ColorIndex = netNode.ColorIndex;
            X = netNode.X;
            Y = netNode.Y;
            Z = netNode.Z;
            RotationX = netNode.RotationX;
            RotationY = netNode.RotationY;
            RotationZ = netNode.RotationZ;
            Highlight = netNode.Highlight;
            SlaveNode = netNode.SlaveNode;
            MasterNode1 = netNode.MasterNode1;
            MasterNode2 = netNode.MasterNode2;
            Flags = netNode.Flags;

            IsNew = netNode.IsNew;
        }

        /// <summary>
        /// Reads the source's DatabaseId into Id and copies CoordinateSystemIndex, Selected and
        /// MODIFIED; VersionNumber, Flags and IsNew are not copied and keep their defaults.
        /// </summary>
        public NodeWrapper(CNode cNode)
        {
            Name = cNode.Name;
            Id = cNode.DatabaseId;
            ColorIndex = cNode.ColorIndex;
            X = cNode.X;
            Y = cNode.Y;
            Z = cNode.Z;
            RotationX = cNode.RotationX;
            RotationY = cNode.RotationY;
            RotationZ = cNode.RotationZ;
            CoordinateSystemIndex = cNode.CoordinateSystemIndex;
            Highlight = cNode.Highlight;
            SlaveNode = cNode.SlaveNode;
            MasterNode1 = cNode.MasterNode1;
            MasterNode2 = cNode.MasterNode2;
            Selected = cNode.Selected;
            MODIFIED = cNode.MODIFIED;
        }

        /// <summary>
        /// Coordinate and Orientation are second names for XYZ and RotationXYZ, so both paths
        /// update the same base fields.
        /// </summary>
        public void Coordinate(float X_, float Y_, float Z_)
        {
            XYZ(X_, Y_, Z_);
        }

        public void Orientation(float X_, float Y_, float Z_)
        {
            RotationXYZ(X_, Y_, Z_);
        }

        public int CoordinateSystemIndex { get; set; }

        public bool Selected { get; set; }

        /// <summary>
        /// The copy is built through the CNode constructor, so it keeps Id, position, rotation, the
        /// master and slave links, Selected and the modified flag, but not VersionNumber, Flags or
        /// IsNew.
        /// </summary>
        public CNode Clone()
        {
            return new NodeWrapper(this);
        }

        public string FullName { get { throw new NotImplementedException(); } }

        public string Property(string bstrName)
        {
            throw new NotImplementedException();
        }

        public string Translate(int lID)
        {
            throw new NotImplementedException();
        }

        public string Clip(string Format)
        {
            throw new NotImplementedException();
        }

        public void XYZ(float X_, float Y_, float Z_)
        {
            X = X_;
            Y = Y_;
            Z = Z_;
        }

        public void RotationXYZ(float RotationX_, float RotationY_, float RotationZ_)
        {
            RotationX = RotationX_;
            RotationY = RotationY_;
            RotationZ = RotationZ_;
        }

        public bool MODIFIED
        {
            get { return Modified; }
            set { Modified = value; }
        }
        /// <summary>
        /// Every get builds a new ComponentWrapper, and the base Parent must be a CNetComponent or
        /// the cast throws; the setter stores a new wrapper rather than the object passed in.
        /// </summary>
        CComponent INode.Parent
        {
            get { return (CComponent)new ComponentWrapper((CNetComponent)Parent); }
            set { Parent = new ComponentWrapper(value); }
        }
        public string DatabaseId
        {
            get { return Id; }
            set { Id = value; }
        }

        /// <summary>
        /// These explicit implementations route the interface members to the inherited base
        /// properties, so COM and .NET callers see the same values.
        /// </summary>
        string INode.Name { get => base.Name; set => base.Name = value; }
        int INode.ColorIndex { get => base.ColorIndex; set => base.ColorIndex = value; }
        float INode.X { get => base.X; set => base.X = value; }
        float INode.Y { get => base.Y; set => base.Y = value; }
        float INode.Z { get => base.Z; set => base.Z = value; }
        float INode.RotationX { get => base.RotationX; set => base.RotationX = value; }
        float INode.RotationY { get => base.RotationY; set => base.RotationY = value; }
        float INode.RotationZ { get => base.RotationZ; set => base.RotationZ = value; }
        bool INode.Highlight { get => base.Highlight; set => base.Highlight = value; }
        bool INode.SlaveNode { get => base.SlaveNode; set => base.SlaveNode = value; }
        string INode.MasterNode1 { get => base.MasterNode1; set => base.MasterNode1 = value; }
        string INode.MasterNode2 { get => base.MasterNode2; set => base.MasterNode2 = value; }
    }
}
