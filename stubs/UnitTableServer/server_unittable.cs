// Stand-in for the unit table server "mm_office.server_unittable", the outside program through
// which caldaza's SotReader looks up a channel's unit to scale its samples to the base unit of the
// dimension. It hands on to the project's own unit table (CALDAZA.Common, the installed UnitTable.db.ut read
// by UnitTableService): the indexer finds the unit by name within the named dimension and hands
// back the server's unit object (libunits.IUnit) with that unit's values; an unknown dimension or
// unit gives null. The CLSID is this project's own.
using System.Runtime.InteropServices;
using CALDAZA.Common.Services.UnitTableSvc;
using CALDAZA.Common.UnitTableLibrary;

namespace mm_office
{
    [ComVisible(true)]
    [Guid("2A4810C4-AD59-4FCA-845D-22AC572DB92B")]
    [ProgId("mm_office.server_unittable")]
    public class server_unittable : LibUnits.IUnitTable
    {
        private readonly UnitTable unitTable = new UnitTableService().UnitTable();

        public object this[string bstrName, string bstrDim]
        {
            get
            {
                Unit unit = unitTable.Dimensions.GetDimensionByName(bstrDim)?.Units.GetUnitByName(bstrName);
                return unit == null ? null : new server_unit
                {
                    Name = unit.Name, ScaleFactor = unit.ScaleFactor, Offset = unit.Offset, DbRef = unit.DbRef, Default = unit.Default
                };
            }
        }

        /// <summary>The server's unit object, holding the values it is given.</summary>
        private class server_unit : libunits.IUnit
        {
            public string Name { get; set; }
            public float ScaleFactor { get; set; }
            public float Offset { get; set; }
            public float DbRef { get; set; }
            public bool Default { get; set; }
            public bool Modified { get; set; }
            public object Parent { get; set; }
        }
    }
}
