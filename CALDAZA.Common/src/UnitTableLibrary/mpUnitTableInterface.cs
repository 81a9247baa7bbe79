/*
 * Declares the contracts of a unit table that holds dimensions, each holding units; dimensions,
 * units and both collections point back to their container through Parent. IDimension,
 * IDimensions, IUnit and IUnits are WCF service contracts whose only operations pass byte arrays.
 * IUnitTable declares float conversions to and from MKS and between two units.
 */
using System;
using System.Collections.Generic;
using CALDAZA.Common.UnitTableLibrary.Enums;
using System.ServiceModel;

namespace CALDAZA.Common.UnitTableLibrary
{
    /// <summary>
    /// Defines a dimension of measurment
    /// </summary>
    [ServiceContract]
    public interface IDimension
    {
        /// <summary>
        /// Only this byte-array method is a service operation; the properties below are not exposed
        /// over WCF.
        /// </summary>
        [OperationContract] Byte[] DimensionSerialized();

        int[] CodeExponents // array of exponents used to calculate code
        {
            get;
            set;
        }
        ELSAVIO.Common.Enums.DimensionFlags DimensionFlag
        {
            get;
            set;
        }
        int DimCode { get; set; } // unique simple code that identifyies dimension (regardless of id)
        string Formula { get; }
        long Id { get; }  // sql row id
        bool IsUnknown { get; }
        bool Modified { get; set; }
        string Name { get; set; }
        UnitTable Parent { get; set; }
        Units Units { get; }
        int this[int idx] { get; }
        Unit DefaultUnit { get; set; }
        Unit Add(Unit unit);
        Dimension Clone();
    };

    [ServiceContract]

    public interface IDimensions : System.Collections.Generic.IEnumerable<IDimension>
    {
        [OperationContract] Byte[] DimensionsGetSerialized();
        [OperationContract] Boolean DimensionsSetSerialized(Byte[] dimensionSerialized);

        /// <summary>
        /// Count is long while the indexer takes an int, so positions past int.MaxValue cannot be
        /// reached through it.
        /// </summary>
        long Count { get; }
        UnitTable Parent { get; set; }
        Dimension this[int idx] { get; }
        Dimension Add(Dimension dimension);
        Dimension GetDimensionById(long id);
        Dimension GetDimensionByName(string name);
        Dimension GetDimensionByFormula(string formula);
        Dimension GetDimensionByUnitName(string unitName);
        Unit GetUnitByName(string unitName);
        bool Clear();
        bool Remove(long id);
        bool Remove(string name);
        bool Remove(Dimension dimension);
        /// <summary>
        /// Overload resolution picks this only when the argument's static type is not long, string
        /// or Dimension; a Dimension passed as object lands here instead of Remove(Dimension).
        /// </summary>
        bool Remove(object obj);
    };

    [ServiceContract]
    public interface IUnit
    {
        [OperationContract] Byte[] UnitSerialized();

        long Id
        {
            get;
            set;
        }

        long IdDimension
        {
            get;
            set;
        }
        string Name
        {
            get;
            set;
        }

        float ScaleFactor
        {
            get;
            set;
        }

        float Offset
        {
            get;
            set;
        }

        float DbRef
        {
            get;
            set;
        }

        bool Default
        {
            get;
            set;
        }
        bool Modified
        {
            get;
            set;
        }
        Dimension Parent
        {
            get;
            set;
        }

        Unit Clone();
    };


    /// <summary>
    /// IUnitTable carries no ServiceContract, so none of its members are WCF operations.
    /// </summary>
    public interface IUnitTable
    {
        Dimensions Dimensions { get; set; }
        bool Modified { get; set; }
        Dimension Add(Dimension dimension);
        void Clear();
        /// <summary>
        /// Each conversion comes in three overloads keyed by Unit object, unit id or unit name; all
        /// take and return float.
        /// </summary>
        float ConvertToMKS(float value, Unit unit);
        float ConvertToMKS(float value, long unitId);
        float ConvertToMKS(float value, string nameOfUnit);
        float ConvertFromMKS(float valueMKS, Unit unit);
        float ConvertFromMKS(float valueMKS, long unitId);
        float ConvertFromMKS(float valueMKS, string nameOfUnit);
        float Convert(float value, Unit unitSource, Unit unitTarget);
        float Convert(float value, long unitIdSource, long unitIdTarget);
        float Convert(float value, string nameOfUnitSource, string nameOfUnitTarget);

    }

    [ServiceContract]
    public interface IUnits : System.Collections.Generic.IEnumerable<IUnit>
    {
        [OperationContract] Byte[] UnitsSerialized();
        long Count { get; }
        Dimension Parent { get; set; }
        Unit Add(Unit unit);
        Unit GetUnitById(long id);
        Unit GetUnitByName(string name);
        /// <summary>
        /// The indexer key is a long named id, while IDimensions indexes by int idx.
        /// </summary>
        Unit this[long id] { get; }
        bool Clear();
        bool Remove(long id);
        bool Remove(string name);
        bool Remove(Unit unit);
        /// <summary>
        /// As in IDimensions, this object overload is chosen only when no typed Remove matches the
        /// argument's static type.
        /// </summary>
        bool Remove(object obj);

    }
}
