// Stand-ins for the objects of the workspace COM server (LibWorkspace) that the wrappers in sylaZo
// create by ProgId: mm_office.Geometry (also the class behind CGeometry), mm_office.parameter,
// and mm_office.mode (mm_office.measurement is in WorkspaceMeasurement.cs). They hold what they
// are given; of the mode, whose data the wrappers keep themselves, only the Fields collection
// they take from it.
using System.Runtime.InteropServices;

namespace LibWorkspace
{
    [ProgId("mm_office.Geometry")]
    public class CGeometryClass : CGeometry
    {
        private readonly CComponents components = new CComponentsClass();
        private readonly CFields fields = new CFieldsClass();

        public string Name { get; set; }
        public object CoordinateType { get; set; }
        public CComponents Components { get { return components; } }
        public string ProjectId { get; set; }
        public CFields Fields { get { return fields; } }
        public string DatabaseId { get; set; }
        public string VirtualDatabaseName { get; set; }
        public bool MODIFIED { get; set; }
        public object Parent { get; set; }

        public CGeometry Clone()
        {
            return (CGeometry)MemberwiseClone();
        }
    }

    [ProgId("mm_office.parameter")]
    public class CParameterClass : CParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool MODIFIED { get; set; }
        public object Parent { get; set; }
        public string Database { get; set; }
        public string DatabaseId { get; set; }

        public void Copy(CParameter pParameter)
        {
            Name = pParameter.Name;
            Value = pParameter.Value;
            Database = pParameter.Database;
            DatabaseId = pParameter.DatabaseId;
        }

        public CParameter Clone()
        {
            return (CParameter)MemberwiseClone();
        }

        public void UpdateAttributes(ref int plData)
        {
        }
    }

    [ProgId("mm_office.mode")]
    public class WorkspaceMode
    {
        private readonly CFields fields = new CFieldsClass();

        public CFields Fields { get { return fields; } }
    }
}
