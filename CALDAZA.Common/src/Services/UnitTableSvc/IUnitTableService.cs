/*
 * Declares a WCF service contract for reading and writing a unit table's dimensions and units.
 * Only the members marked OperationContract are exposed to service clients; the unmarked overloads
 * are plain interface members for in-process callers.
 */
using System;
using CALDAZA.Common.UnitTableLibrary;
using System.ServiceModel;

namespace CALDAZA.Common.Services.UnitTableSvc
{
    [ServiceContract]
    public interface IUnitTableService
    {
        UnitTableLibrary.Dimensions Dimensions();
        void Dimensions(UnitTableLibrary.Dimensions dimensions);

        [OperationContract]
        UnitTableLibrary.Dimensions DimensionsGetSerialized();
        [OperationContract]
        Boolean DimensionsSetSerialized(byte[] dimensionSerialized);

        UnitTableLibrary.Dimension Dimension(long idDimension);
        [OperationContract]
        UnitTableLibrary.Dimension DimensionGetSerialized(long idDimension);

        UnitTableLibrary.Units Units(long idDimension);
        [OperationContract]
        UnitTableLibrary.Units UnitsGetSerialized(long idDimension);

        /// <summary>
        /// A unit is located by its dimension id together with its own id.
        /// </summary>
        UnitTableLibrary.Unit Unit(long idDimension, long idUnit);
        [OperationContract]
        UnitTableLibrary.Unit UnitGetSerialized(long idDimension, long idUnit);

        UnitTableLibrary.UnitTable UnitTable(); 
    }
}
