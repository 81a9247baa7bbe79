// The coclass interfaces of the workspace type library and the interfaces its callers use that
// the part lacks, with the members the callers use. Where the part holds a
// default interface, its coclass interface takes that interface's IID, as the type library
// importer does; the IIDs of IGeometry(ies), IComponent(s), ILine(s), IModeCoeff(s) and IModes are
// not in the part and are this project's own. The classes that create the coclasses
// (CoClass) are the stand-ins in stubs/Workspace.
using System.Runtime.InteropServices;

namespace LibWorkspace
{
    /// <summary>
    /// Being [ComImport] with no InterfaceType attribute, this and the other GUID-bearing
    /// interfaces here are treated as dual. The order in which members are declared sets their
    /// slots in the COM vtable, so adding, removing or reordering a member changes which method of
    /// the COM object a call reaches.
    /// </summary>
    [ComImport]
    [Guid("7729B431-3743-4D5D-90AC-1876E202ECF0")]
    public interface IGeometry
    {
        string Name { get; set; }
        /// <summary>
        /// Set-only: callers can assign a coordinate type but cannot read it back through this
        /// interface.
        /// </summary>
        object CoordinateType { set; }
        CComponents Components { get; }
        string ProjectId { get; set; }
        CFields Fields { get; }
        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }
        bool MODIFIED { get; set; }
        /// <summary>
        /// Typed as object, unlike the Parent of a component, line or mode coefficient, each of
        /// which names its owning coclass interface.
        /// </summary>
        object Parent { get; set; }
        CGeometry Clone();
    }

    /// <summary>
    /// Adds no members of its own; everything callable comes from ICollection, and its IID is what
    /// tells a query for this interface apart from the other collections.
    /// </summary>
    [ComImport]
    [Guid("90D6A8CA-9746-44B8-8C8E-D1F9EFA44253")]
    public interface IGeometries : ICollection
    {
    }

    /// <summary>
    /// A component sits under a geometry, since its Parent is a CGeometry, and holds its own nodes,
    /// lines and triangles.
    /// </summary>
    [ComImport]
    [Guid("A7363DD5-F50B-4482-B1F4-791B76505B7F")]
    public interface IComponent
    {
        string Name { get; set; }
        string FullName { get; }
        bool Visibility { get; set; }
        int ColorIndex { get; set; }
        bool Highlight { get; set; }
        bool DrawSolid { get; set; }
        bool ShowLabel { get; set; }
        float X { get; set; }
        float Y { get; set; }
        float Z { get; set; }
        void XYZ(float X, float Y, float Z);
        float RotationX { get; set; }
        float RotationY { get; set; }
        float RotationZ { get; set; }
        void RotationXYZ(float RotationX, float RotationY, float RotationZ);
        object CoordinateType { set; }
        CNodes Nodes { get; }
        CLines Lines { get; }
        CTriangles Triangles { get; }
        bool MODIFIED { get; set; }
        CGeometry Parent { get; set; }
        string DatabaseId { get; set; }
        string Translate(int lID);
        string Clip(string bstrFormat);
        CComponent Clone();
    }

    [ComImport]
    [Guid("0ED55387-DB74-42E8-9CA8-E260F5E959CF")]
    public interface IComponents : ICollection
    {
    }

    /// <summary>
    /// A line names its end nodes only as strings through the read-only Node1 and Node2, and
    /// belongs to a component through Parent.
    /// </summary>
    [ComImport]
    [Guid("D3E44A20-7BF2-4EB8-A96F-7B1200D443F9")]
    public interface ILine
    {
        string Node1 { get; }
        string Node2 { get; }
        bool Visibility { get; set; }
        int ColorIndex { get; set; }
        bool MODIFIED { get; set; }
        CComponent Parent { get; set; }
        string DatabaseId { get; set; }
    }

    [ComImport]
    [Guid("9A5BE9E1-F200-40E1-B87B-B8DE5B79A841")]
    public interface ILines : ICollection
    {
    }

    [ComImport]
    [Guid("1C42AA80-C1D2-402D-A51F-BAA7B26EF85F")]
    public interface IModeCoeff
    {
        string Component { get; set; }
        string Node { get; set; }
        /// <summary>
        /// A VARIANT holding the direction; callers convert it to their own direction type.
        /// </summary>
        dynamic Direction { get; set; }
        void Location(string Component, string Node, object Direction);
        /// <summary>
        /// The value is held as Real and Imaginary parts. Amplitude and Phase are read through
        /// methods, not properties, and SetAmplitudePhase is the only member here that sets them,
        /// as a pair.
        /// </summary>
        float Real { get; set; }
        float Imaginary { get; set; }
        void SetAmplitudePhase(float Amplitude, float Phase);
        float Amplitude();
        float Phase();
        bool MODIFIED { get; set; }
        CMode Parent { get; set; }
        string DatabaseId { get; set; }
        string ModeId { get; set; }
        string Property(string value);
        string Translate(int lID);
        string Clip(string bstrFormat);
        CModeCoeff Clone();
    }

    [ComImport]
    [Guid("C5780FB8-BD86-46AD-A1B8-5637B6565433")]
    public interface IModeCoeffs : ICollection
    {
    }

    [ComImport]
    [Guid("995D35E9-0CD0-4105-BABB-0D16378BC3D5")]
    public interface IModes : ICollection
    {
    }

    /// <summary>
    /// There is no CoClass attribute here, as with CParameter, CMode, CComponent and CLine below,
    /// so C# rejects new on this interface and such objects must come from elsewhere, for example
    /// from Clone.
    /// </summary>
    [ComImport]
    [Guid("3322A2C8-1124-4309-851C-84FA2938578B")]
    public interface CMeasurement : IMeasurement
    {
    }

    /// <summary>
    /// With ComImport and CoClass together, C# compiles new CMeasurements() into creating a
    /// CMeasurementsClass and casting it to this interface; the same holds for each interface below
    /// that carries a CoClass attribute.
    /// </summary>
    [ComImport]
    [Guid("EDC9362A-390C-4060-9A80-A13898470BF6")]
    [CoClass(typeof(CMeasurementsClass))]
    public interface CMeasurements : IMeasurements
    {
    }

    [ComImport]
    [Guid("26025A79-3B6E-409B-85AA-DB5B75CB4AA1")]
    public interface CParameter : IParameter
    {
    }

    [ComImport]
    [Guid("0EE670FF-7737-4C66-ACA6-B94BE94D5FE2")]
    [CoClass(typeof(CParametersClass))]
    public interface CParameters : IParameters
    {
    }

    [ComImport]
    [Guid("633B60F5-D9FC-4EC4-B813-01F17DA7B9A9")]
    public interface CMode : IMode
    {
    }

    /// <summary>
    /// Shares its IID with IModes, so a QueryInterface for either asks the object for the same
    /// interface.
    /// </summary>
    [ComImport]
    [Guid("995D35E9-0CD0-4105-BABB-0D16378BC3D5")]
    [CoClass(typeof(CModesClass))]
    public interface CModes : IModes
    {
    }

    [ComImport]
    [Guid("1C42AA80-C1D2-402D-A51F-BAA7B26EF85F")]
    public interface CModeCoeff : IModeCoeff
    {
    }

    [ComImport]
    [Guid("C5780FB8-BD86-46AD-A1B8-5637B6565433")]
    [CoClass(typeof(CModeCoeffsClass))]
    public interface CModeCoeffs : IModeCoeffs
    {
    }

    [ComImport]
    [Guid("A7363DD5-F50B-4482-B1F4-791B76505B7F")]
    public interface CComponent : IComponent
    {
    }

    [ComImport]
    [Guid("0ED55387-DB74-42E8-9CA8-E260F5E959CF")]
    [CoClass(typeof(CComponentsClass))]
    public interface CComponents : IComponents
    {
    }

    [ComImport]
    [Guid("2CBEA462-9F98-48FF-BBAC-E0AFD5DB7D7D")]
    public interface CNode : INode
    {
    }

    [ComImport]
    [Guid("CCA44C2C-B6B7-412B-ABF7-8D7DC69C4B70")]
    [CoClass(typeof(CNodesClass))]
    public interface CNodes : INodes
    {
    }

    [ComImport]
    [Guid("16CDB5CF-BE2C-4A9A-B674-3C5209F620C4")]
    public interface CTriangle : ITriangle
    {
    }

    [ComImport]
    [Guid("928AE48B-489E-4E94-A69F-40E5BE724670")]
    [CoClass(typeof(CTrianglesClass))]
    public interface CTriangles : ITriangles
    {
    }

    [ComImport]
    [Guid("D3E44A20-7BF2-4EB8-A96F-7B1200D443F9")]
    public interface CLine : ILine
    {
    }

    [ComImport]
    [Guid("9A5BE9E1-F200-40E1-B87B-B8DE5B79A841")]
    [CoClass(typeof(CLinesClass))]
    public interface CLines : ILines
    {
    }

    [ComImport]
    [Guid("7729B431-3743-4D5D-90AC-1876E202ECF0")]
    [CoClass(typeof(CGeometryClass))]
    public interface CGeometry : IGeometry
    {
    }

    [ComImport]
    [Guid("90D6A8CA-9746-44B8-8C8E-D1F9EFA44253")]
    [CoClass(typeof(CGeometriesClass))]
    public interface CGeometries : IGeometries
    {
    }

    /// <summary>
    /// The user fields of a geometry, mode or measurement.
    /// </summary>
    public interface CFields : ICollection
    {
    }

    [ComImport]
    [Guid("406328F2-F181-4F27-A028-5DA467630BA9")]
    public interface CRecorder : IRecorder
    {
    }

    /// <summary>
    /// Like CFields, this and every interface after it carry no [ComImport] or GUID. They are
    /// ordinary managed interfaces with no IID of their own and no vtable layout tied to a COM
    /// type.
    /// </summary>
    public interface CTransducers : ICollection
    {
    }

    public interface CInputChannels : ICollection
    {
    }

    public interface CAcquisition
    {
        /// <summary>
        /// Read-only here: sample frequency and block size can be read but not set through this
        /// interface.
        /// </summary>
        float SampleFrequency { get; }
        int Blocksize { get; }
    }

    public interface CSignalRange
    {
    }

    public interface CDataBlocks
    {
    }
}
