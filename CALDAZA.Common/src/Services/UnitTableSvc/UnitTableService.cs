/*
 * Keeps a unit table of dimensions and their units cached in memory and serves it through service
 * operations, loading it from a database file and writing it back. The plain getters return the
 * cached objects themselves. The "Serialized" variants ask the library object for its bytes and
 * read them back with a DataContractSerializer over a binary XML reader, so the caller gets a new
 * object graph. Setting dimensions replaces the cache, stores it, then reloads it. Each
 * constructor records itself in a static property.
 */
using System.Data.SQLite;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml;

namespace CALDAZA.Common.Services.UnitTableSvc
{
    /// <summary>
    /// The KnownType entries let the data contract serializer resolve the library unit and
    /// dimension types when this class is serialized.
    /// </summary>
    [DataContract()]
    [KnownType(typeof(UnitTableLibrary.Unit))]
    [KnownType(typeof(UnitTableLibrary.Units))]
    [KnownType(typeof(UnitTableLibrary.Dimension))]
    [KnownType(typeof(UnitTableLibrary.Dimensions))]
    public class UnitTableService : IUnitTableService 
    {
		///////////////////////////////////////////////////////////////////////
		#region Properties

		public static UnitTableService InstanceUTS { get; set; }

		// Dim's
		public UnitTableLibrary.Dimensions Dimensions() { return _unitTable.Dimensions; }
		public void Dimensions(UnitTableLibrary.Dimensions dimensions) { _unitTable.Dimensions = dimensions; }
		// SERIALIZED
		public UnitTableLibrary.Dimensions DimensionsGetSerialized()
		{
			byte[] bDimensions = _unitTable.Dimensions.DimensionsGetSerialized();

			DataContractSerializer dimensionsSerializer = new DataContractSerializer(typeof(UnitTableLibrary.Dimensions));
			// The bytes must be in the binary XML format this reader expects, and the default
			// quotas limit how large a payload it accepts.
			XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(bDimensions, new XmlDictionaryReaderQuotas());

			return (UnitTableLibrary.Dimensions)dimensionsSerializer.ReadObject(reader);
		}
		public bool DimensionsSetSerialized(byte[] dimensionsSerialized) 
		{
			DataContractSerializer dimensionsSerializer = new DataContractSerializer(typeof(UnitTableLibrary.Dimensions));
			XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(dimensionsSerialized, new XmlDictionaryReaderQuotas());

			UnitTableLibrary.Dimensions dimensions = (UnitTableLibrary.Dimensions)dimensionsSerializer.ReadObject(reader);
			// The cache is replaced before the store, so the database write sees the new
			// dimensions.
			_unitTable.Dimensions = dimensions;

			// store the above to the database
			_UnitTableSet();
			// Reloading makes the cache hold what the database returns rather than the
			// deserialized object; a failed load is only logged.
			_UnitTableGet();	// reload from the db

			// The result does not depend on the store or reload outcome.
			return true;
		}
		// UNSERIALIZED
		public UnitTableLibrary.Dimension Dimension(long idDimension) { return _unitTable.Dimensions.GetDimensionById(idDimension); }
		public UnitTableLibrary.Dimension DimensionGetSerialized(long idDimension)
		{
			byte[] bUnits = _unitTable.Dimensions.GetDimensionById(idDimension).DimensionSerialized();

			DataContractSerializer dimensionSerializer = new DataContractSerializer(typeof(UnitTableLibrary.Dimension));
			XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(bUnits, new XmlDictionaryReaderQuotas());

			return (UnitTableLibrary.Dimension)dimensionSerializer.ReadObject(reader);
		}

		// Units
		public UnitTableLibrary.Units Units(long idDimension) { return _unitTable.Dimensions.GetDimensionById(idDimension).Units; }
		// SERIALIZED
		public UnitTableLibrary.Units UnitsGetSerialized(long idDimension)
		{
			byte[] bUnits = _unitTable.Dimensions.GetDimensionById(idDimension).Units.UnitsSerialized();

			DataContractSerializer unitsSerializer = new DataContractSerializer(typeof(UnitTableLibrary.Units));
			XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(bUnits, new XmlDictionaryReaderQuotas());

			return (UnitTableLibrary.Units)unitsSerializer.ReadObject(reader);
		}
		// UNSERIALIZED
		public UnitTableLibrary.Unit Unit(long idDimension, long idUnit) { return _unitTable.Dimensions.GetDimensionById(idDimension).Units.GetUnitById(idUnit); }
		public UnitTableLibrary.Unit UnitGetSerialized(long idDimension, long idUnit)
		{
			byte[] bUnit = _unitTable.Dimensions.GetDimensionById(idDimension).Units.GetUnitById(idUnit).UnitSerialized();

			DataContractSerializer unitSerializer = new DataContractSerializer(typeof(UnitTableLibrary.Unit));
			XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(bUnit, new XmlDictionaryReaderQuotas());

			return (UnitTableLibrary.Unit)unitSerializer.ReadObject(reader);
		}

		// Unit Table
		public UnitTableLibrary.UnitTable UnitTable() { return _unitTable; }

		/// <summary>
		/// Fills the existing _unitTable in place through the database singleton. The trace text is
		/// built for both outcomes but written only when loading fails, and nothing is thrown.
		/// </summary>
		public void _UnitTableGet()
		{
			string traceBegin = "GetUnitTable (@\"" + _unitTableDatabase + "\", _unitTable) <- ";

			bool ret;
			ret = UnitTableDatabase.Instance.GetUnitTable(_unitTableDatabase, _unitTable);
			traceBegin += ret == true ? "SUCCESS" : "FAILED";

			if (!ret)
				ELSAVIO.Common.Logging.Logger.Error(traceBegin);
		}
		public void _UnitTableSet()
		{
			UnitTableDatabase.Instance.SetUnitTable(_unitTableDatabase, _unitTable);
		}

		#endregion Properties
		///////////////////////////////////////////////////////////////////////
		
		///////////////////////////////////////////////////////////////////////
		#region Members

		protected UnitTableLibrary.UnitTable _unitTable = new UnitTableLibrary.UnitTable();
		/// <summary>
		/// The database path is read once, when the instance is created.
		/// </summary>
		protected string _unitTableDatabase = ELSAVIO.Common.RegistryItem.UnitTableDatabaseFile;

		#endregion Members
		///////////////////////////////////////////////////////////////////////

		#region Construction : Cache 
		// The _unitTable is kept in the instance, which caches it for as long as the service lives.

		public UnitTableService(bool loadUnitTableFromDatabase)
		{
			// InstanceUTS always points at the most recently constructed service. Without loading,
			// the cache stays a freshly constructed UnitTable until _UnitTableGet or
			// DimensionsSetSerialized runs.
			InstanceUTS = this;
			if (loadUnitTableFromDatabase)
				this._UnitTableGet();
		}

		/// <summary>
		/// This constructor always loads from the database.
		/// </summary>
		public UnitTableService()
		{ 
			InstanceUTS = this;
			this._UnitTableGet();
		}

		#endregion Construction : Cache
	}
}
