using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using CALDAZA.Common.Services.UnitTableSvc;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

namespace CALDAZA.Common.UnitTableLibrary
{

    /// <summary>
    /// Host class for the Dimension instances.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Dimension))]
    [KnownType(typeof(Units))]
    [KnownType(typeof(Unit))]
    public class Dimensions : IDimensions
    {
        /// <summary>
        /// Primary dictionary of classification; a 'Dimension' is used to classify
        ///  a quantity, e.g. 'Length' using fundamental units:'m, s, A, K, cd,...'
        /// </summary>
        [DataMember] private IDictionary<long, Dimension> _dimensions =
            new Dictionary<long, Dimension>(); //[0x%id][instance]

        /// <summary>
        /// Reverse index from a dimension name to its id; Put and Add keep it in step with
        /// _dimensions, and a later entry with the same name overwrites the id stored here.
        /// </summary>
        [DataMember] private IDictionary<string, long> _name2Id = //['Length'][0x%id]
            new Dictionary<string, long>();

        /// <summary>
        /// Reverse index from a formula string to its id. Remove clears the entry for the removed
        /// dimension's formula, which also drops a formula another dimension shares.
        /// </summary>
        [DataMember] private IDictionary<string, long> _formula2Id = //['m*m'][0x%id]
            new Dictionary<string, long>();

        /// <summary>
        /// Not a DataMember, so it is null after deserialization until Parent is set again, as
        /// UnitTable.AddParents does.
        /// </summary>
        private UnitTable _unitTable;

        public Dimensions(UnitTable unitTable)
        {
            _unitTable = unitTable;
        }

        /// <summary>
        /// Copy constructor. Each Dimension is copied through its own copy constructor, while the
        /// two index dictionaries are copied entry by entry and share the same ids.
        /// </summary>
        public Dimensions(Dimensions dimensions)
        {
            foreach (KeyValuePair<long, Dimension> item in dimensions._dimensions)
            {
                _dimensions.Add(item.Key, new Dimension(dimensions._dimensions[item.Key]));
            }
            foreach (KeyValuePair<string, long> item in dimensions._name2Id)
            {
                _name2Id.Add(item.Key, dimensions._name2Id[item.Key]);
            }
            foreach (KeyValuePair<string, long> item in dimensions._formula2Id)
            {
                _formula2Id.Add(item.Key, dimensions._formula2Id[item.Key]);
            }
            // The copy shares the same UnitTable parent as the source; it is not re-parented.
            Parent = dimensions.Parent;
        }

        public Dictionary<long, Dimension> DimensionDictionary()
        {
            // The cast holds only while _dimensions is still the Dictionary created by the field
            // initializer; any other IDictionary assigned here makes it throw
            // InvalidCastException.
            return (Dictionary<long, Dimension>) _dimensions;
        }

        #region IDimensions Members
        public long Count
        {
            get { return _dimensions.Count; }
        }

        /// <summary>
        /// The int index is widened to a long key and looked up as an id, not as a position; a
        /// missing id gives null instead of throwing.
        /// </summary>
        public Dimension this[int idx]
        {
            get
            {
                if (!_dimensions.ContainsKey(idx)) return null;

                return _dimensions[idx];
            }

            private set
            {
            }
        }

        public UnitTable Parent
        {
            get { return _unitTable; }
            set { _unitTable = value; }
        }

        public string DescrClassUsage
        {
            get { return Properties.Resources.DescrClassDimensionsUsage; }
            private set
            {
            }
        }

        /// <summary>
        /// `OCollection` Designed for read only from JS Client
        /// </summary>
        public IDictionary<long, Dimension> OCDimension
        {
            get { return _dimensions; }
            private set { }
        }

        /// <summary>
        /// Serializes Dimensions data as an array of bytes
        /// The byte array is meant to be used, where applicable, as an out parameter
        /// dimensionsDataSerialized
        /// </summary>
        /// <returns>array of byte</returns>
        public byte[] DimensionsGetSerialized()
        {
            // Binary XML serialization of this whole instance. The KnownType attributes on the
            // class let Dimension, Units and Unit graphs be written through the interface-typed
            // fields.
            MemoryStream ms = new MemoryStream();

            DataContractSerializer serializer = new DataContractSerializer(typeof(Dimensions));
            XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(ms);
            // The stream is new and empty, so rewinding and truncating changes nothing here;
            // ToArray returns the full buffer whatever the position.
            ms.Seek(0, SeekOrigin.Begin);
            ms.SetLength(0);
            serializer.WriteObject(writer, this);
            // Flush is needed before ToArray, because the binary writer buffers output and an
            // unflushed writer can leave the array short.
            writer.Flush();

            return ms.ToArray();
        }

        /// <summary>
        /// Deserializes Dimensions data to an instance
        /// </summary>
        /// <param name="dimensionSerialized">A byte array representing a serialized Dimensions type</param>
        /// <returns>True: No errors; False: Bad byte array format causes an exception in the method</returns>
        public bool DimensionsSetSerialized(byte[] dimensionSerialized)
        {
            Logger.Info("Entry DimensionsSetSerialized");
            return true;
        }
        #endregion IDimensions Members

        #region ICollection Members

        /// <summary>
        /// Put a Dimension to the dictionary storage if its id does not exist yet
        /// </summary>
        /// <param name="dimension">Dimension to be put to the UnitTable storage</param>
        /// <returns>Instance of the Dimension added/stored</returns>
        public Dimension Put(Dimension dimension)
        {
            //No inner operator to force this instance as the parent.
            // Parent must be set outside of this scope
            if (!_dimensions.ContainsKey(dimension.Id))
            {
                // Put is keyed on the id alone. A dimension whose id is already present is
                // ignored, and the stored instance is returned instead, so a caller can tell
                // whether its argument was kept by comparing references.
                _dimensions.Add(dimension.Id, dimension);
                // Name and formula entries are overwritten, so a new dimension whose name or
                // formula matches an existing one takes over that lookup.
                _name2Id[dimension.Name] = dimension.Id;
                _formula2Id[dimension.Formula] = dimension.Id;
            }

            return _dimensions[dimension.Id];
        }

        /// <summary>
        /// Add a new Dimension to the dictionary storage
        /// </summary>
        /// <param name="newDimension">Dimension to be added to the UnitTable storage</param>
        /// <returns>Instance of the Dimension added/stored</returns>
        public Dimension Add(Dimension newDimension)
        {
            Dimension dimension = newDimension;
            // Add deduplicates by name first, then by formula. On a match the existing instance is
            // returned and the argument is neither stored nor re-parented.
            if (_name2Id.ContainsKey(dimension.Name))
            {
                dimension = _dimensions[_name2Id[dimension.Name]];
            }
            else if (_formula2Id.ContainsKey(dimension.Formula))
            {
                dimension = _dimensions[_formula2Id[dimension.Formula]];
            }
            else
            {
                // Dimension.IdTmp hands out a temporary id for the new entry until the database
                // assigns the real one. Because of this, the id the caller set on the argument is
                // discarded.
                dimension.Id = Dimension.IdTmp; //a temporary idDimension proper reconciled with the Db
                dimension.Parent = this.Parent;
                // The indexer assignment, not Add, so an existing entry under the same temporary
                // id would be replaced rather than throw.
                _dimensions[dimension.Id] = dimension;
                _name2Id[dimension.Name] = dimension.Id;
                _formula2Id[newDimension.Formula] = dimension.Id;
            }

            return dimension;
        }

        public Dimension GetDimensionById(long id)
        {
            if (!_dimensions.ContainsKey(id)) return null;

            return _dimensions[id];
        }

        public Dimension GetDimensionByName(string name)
        {
            if (!_name2Id.ContainsKey(name)) return null;

            return _dimensions[_name2Id[name]];
        }

        public Dimension GetDimensionByFormula(string formula)
        {
            if (!_formula2Id.ContainsKey(formula)) return null;

            return _dimensions[_formula2Id[formula]];
        }

        /// <summary>
        /// Searches the Dimensions table for the Name of the Dimension that contains the Name of a Unit within its Units list.
        /// </summary>
        /// <param name="unitName">Name of the Unit being searched for</param>
        /// <returns>Name of the Dimension containing the provided Unit</returns>
        public Dimension GetDimensionByUnitName(string unitName)
        {
            // Dimensions are scanned in dictionary order and the first match wins, so a unit name
            // present in several dimensions resolves to just one of them.
            Dimension retVal = null;
            foreach (KeyValuePair<long, Dimension> dimension in _dimensions)
            {
                if (dimension.Value.Units.GetUnitByName(unitName) != null)
                {
                    retVal = dimension.Value;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Searches the Dimensions table for the Dimension that contains a Unit whose Name matches the string passed as parameter
        /// </summary>
        /// <param name="unitName">Name of the Unit being searched for</param>
        /// <returns>Unit matching the provided Unit Name if found, else null</returns>
        public Unit GetUnitByName(string unitName)
        {
            Unit retVal = null;
            foreach (KeyValuePair<long, Dimension> dimension in _dimensions)
            {
                // Same first-match rule as GetDimensionByUnitName; null when no dimension holds a
                // unit with this name.
                retVal = dimension.Value.Units.GetUnitByName(unitName);
                if (retVal != null)
                {
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Searches the Dimensions table for the Unit whose Id matches the parameter
        /// </summary>
        /// <param name="unitId">Id of the Unit being searched for</param>
        /// <returns>Unit of the provided Id if found, else null</returns>
        public Unit GetUnitById(long unitId)
        {
            Unit retVal = null;
            foreach (KeyValuePair<long, Dimension> dimension in _dimensions)
            {
                retVal = dimension.Value.Units.GetUnitById(unitId);
                if (retVal != null)
                {
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns a normalized value for a value specified in a unit.
        /// UnitScaleExtended is intended to pass out-of-scope variables when passing values between malleable modules ([smart]DataTable, [smart]Chart, [smart]Surface[Map|Gram])
        /// </summary>
        /// <param name="nameDimension"></param>
        /// <param name="nameUnit"></param>
        /// <param name="value2Scale"></param>
        /// <returns>Normalized value</returns>
        public float UnitScaleExtended(string nameDimension, string nameUnit, float value2Scale)
        {
            // With an unknown dimension or unit, the defaults 1 and 0 return the value unchanged.
            var scaleFactor = 1.0f; //Return normalized value by default
            var offset = 0.0f;

            Dimension dimension = GetDimensionByName(nameDimension);
            if (dimension != null)
            {
                Unit unit = dimension.Units.GetUnitByName(nameUnit);
                if (unit != null)
                {
                    scaleFactor = unit.ScaleFactor;
                    offset = unit.Offset;
                }
            }
            // Inverse of y = s*x + o, e.g. with s = 1000 and o = 0, the value 5000 gives 5. A
            // stored ScaleFactor of 0 is not guarded here, unlike in UnitTable, and yields
            // infinity or NaN.
            return (value2Scale - offset) / scaleFactor;
        }


        /// <summary>
        /// Delete all Dimensions
        /// </summary>
        /// <returns>True if there are no more Dimensions left</returns>
        public bool Clear()
        {
            _dimensions.Clear();
            _name2Id.Clear();
            _formula2Id.Clear();

            return _dimensions.Count == 0;
        }

        public bool Remove(long id)
        {
            if (_dimensions.ContainsKey(id))
            {
                // The name and formula indexes must be cleared while the entry is still present,
                // since their keys are read from the stored dimension.
                _name2Id.Remove(_dimensions[id].Name);
                _formula2Id.Remove(_dimensions[id].Formula);
            }
            return _dimensions.Remove(id);
        }

        public bool Remove(string name)
        {
            long id = 0;
            // An unknown name returns false without touching the id index.
            if (!_name2Id.TryGetValue(name, out id))
            {
                return false;
            }
            return Remove(id);
        }

        public bool Remove(Dimension dimension)
        {
            return Remove(dimension.Id);
        }

        /// <summary>
        /// Removes a Dimension from the data storage iif a Dimension is found using the parameter.
        /// The parameter is evaluated as follows:
        /// string: A Dimensions name returned from MInstance.Name
        /// long: A Dimensions ID
        /// Dimension: an instance of a Dimension
        /// </summary>
        /// <param name="obj">Object parameter</param>
        /// <returns>True if the Dimension to be removed was removed</returns>
        public bool Remove(object obj)
        {
            // Only exact runtime types are matched, so a subclass of Dimension or a boxed int
            // falls through and returns false. A null obj throws NullReferenceException here.
            Type t = obj.GetType();
            if (t == Type.GetType("System.String"))
            {
                return Remove((string) obj);
            }
            if (t == Type.GetType("System.Int64"))
            {
                return Remove((long) obj);
            }
            return t == Type.GetType("CALDAZA.Common.UnitTableLibrary.Dimension") && Remove((Dimension) obj);
        }

        #endregion ICollection Members

        #region IEnumerable Members

        public IEnumerator<IDimension> GetEnumerator()
        {
            // Enumerates the dictionary values directly, so changing the collection during
            // enumeration throws InvalidOperationException.
            return _dimensions.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion IEnumerable Members
    }


    /// <summary>
    /// IsReference keeps the object identity of the shared references between Unit, Units and
    /// Dimension when serialized, so the parent and child links are written once as references and
    /// are not copied.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Unit : IUnit
    {
        //Dimensioned attributes

        //Simple attributes
        [DataMember] private string _name = "";
        /// <summary>
        /// Ids of zero or below are temporary ones from IdTmp, and positive ids come from the
        /// backing store. An IdUnitAlias of 0 means "not an alias".
        /// </summary>
        [DataMember] private long _idUnit;
        [DataMember] private long _idDimension;
        [DataMember] private float _scaleFactor;
        [DataMember] private float _offset;
        [DataMember] private float _DbRef;
        [DataMember] private bool _default;
        [DataMember] private long _idUnitAlias;
        [DataMember] private long _sort;
        [DataMember] private bool _modified;
        /// <summary>
        /// Serialized by reference together with the parent Dimension, which IsReference on the
        /// contract allows.
        /// </summary>
        [DataMember] private Dimension _parent;
        /// <summary>
        /// Alias units of this unit, keyed by the alias unit's id; Put fills it.
        /// </summary>
        [DataMember] private IDictionary<long, Unit> _unitAliases = new Dictionary<long, Unit>();

        /// <summary>
        /// `OCollection` Designed for read only from JS Client
        /// </summary>
        public IDictionary<long, Unit> OCUnitAliases
        {
            get { return _unitAliases; }
            private set { }
        }

        #region IUnit Members

        public long Id
        {
            get { return _idUnit; }
            // Unlike the other setters, this one leaves Modified unchanged.
            set { _idUnit = value; }
        }

        public long IdDimension
        {
            get { return _idDimension; }
            set
            {
                _idDimension = value;
                _modified = true;
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                _modified = true;
            }
        }

        public float ScaleFactor
        {
            get { return _scaleFactor; }
            set
            {
                _scaleFactor = value;
                _modified = true;
            }
        }

        public float Offset
        {
            get { return _offset; }
            set
            {
                _offset = value;
                _modified = true;
            }
        }

        public float DbRef
        {
            get { return _DbRef; }
            set
            {
                _DbRef = value;
                _modified = true;
            }
        }

        public bool Default
        {
            get { return _default; }
            set
            {
                _default = value;
                _modified = true;
            }
        }

        public long IdUnitAlias
        {
            get { return _idUnitAlias; }
            set
            {
                _idUnitAlias = value;
                _modified = true;
            }
        }

        public long Sort
        {
            get { return _sort; }
            set
            {
                _sort = value;
                _modified = true;
            }
        }

        public Dimension Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                //We can sync back _idUnit here but this cannont happen the other way around
                if (value != null)
                {
                    _idDimension = value.Id;
                }
                _modified = true;
            }
        }

        public bool Modified
        {
            get { return _modified; }
            set { _modified = value; }
        }


        //Reserved for local Unit alias(es) discovery
        internal static long IdTmp
        {
            // Every read decrements and returns the static counter, so the ids are -1, -2, …
            // within the process. The counter is shared across all Unit instances and is not
            // thread-safe.
            get { return _idTmp -= 1; }
            set { _idTmp = value; }
        }

        public string DescrClassUsage
        {
            get { return Properties.Resources.DescrClassUnitUsage; }
            private set
            {
            }
        }

        public string DescrUnitName
        {
            get { return Properties.Resources.DescrUnitName; }
            private set
            {
            }
        }

        public string DescrUnitScaleFactor
        {
            get { return Properties.Resources.DescrUnitScaleFactor; }
            private set
            {
            }
        }

        public string DescrUnitOffset
        {
            get { return Properties.Resources.DescrUnitOffset; }
            private set
            {
            }
        }

        public string DescrUnitDBRef
        {
            get { return Properties.Resources.DescrUnitDbRef; }
            private set
            {
            }
        }

        public string DescrUnitDefault
        {
            get { return Properties.Resources.DescrUnitDefault; }
            private set
            {
            }
        }

        #endregion IUnit Members

        public string Signature
        {
            get { return string.Format("{0}:{1}", Id, Name); }
        }


        /// <summary>
        /// The backing counter for IdTmp; it starts at 0 so that the first temporary id is -1.
        /// </summary>
        private static long _idTmp;


        public Unit()
        {
            // Placeholder name for a unit created without one; callers and operators overwrite it.
            _name = "EU";
            _modified = true;
            // Each parameterless construction uses up one temporary unit id and one temporary
            // dimension id.
            _idUnit = IdTmp;
            _idDimension = Dimension.IdTmp;
        }

        public Unit(Dimension dimension)
            : this()
        {
            // The Parent setter overwrites the temporary _idDimension with the id of the
            // dimension.
            Parent = dimension;
        }

        public Unit(Dimension parent, long idUnit, long idDimension, string name, float scaleFactor, float offset,
            float dbRef,
            bool isDefaultUnit, long aliasOfIdUnit, bool isModified = false)
            : this(parent)
        {
            // These assignments run after the chained constructors, so they overwrite the ids, the
            // name and the Modified flag set there.
            _name = name;
            _scaleFactor = scaleFactor;
            _offset = offset;
            _DbRef = dbRef;
            _default = isDefaultUnit;
            _idUnitAlias = aliasOfIdUnit;
            // This restores the caller's Modified flag, which the chained Parent setter had set to
            // true.
            _modified = isModified;

            _idUnit = idUnit;
            _idDimension = idDimension;
        }

        public Unit(string name, float scaleFactor = 1.0f, float offset = 0.0f, float dbRef = 0, bool isDefaultUnit = false,
            long aliasOfIdUnit = 0)
        {
            _name = name;
            _scaleFactor = scaleFactor;
            _offset = offset;
            _DbRef = dbRef;
            _default = isDefaultUnit;
            _idUnitAlias = aliasOfIdUnit;
            _modified = true;

            // Leaves Parent null, so this unit cannot be used in the operators or in
            // UpdateUnitTable until a parent is set.
            _idUnit = IdTmp;
            _idDimension = Dimension.IdTmp;
        }

        /// <summary>
        /// Copy constructor. The parent Dimension and the alias dictionary are not deep-copied; the
        /// copy shares the parent and starts with no aliases.
        /// </summary>
        public Unit(Unit unit):this(
            unit.Parent,
            unit.Id,
            unit.IdDimension,
            unit.Name,
            unit.ScaleFactor,
            unit.Offset,
            unit.DbRef,
            unit.Default,
            unit.IdUnitAlias,
            unit.Modified
            )
        {
            
        }

        /// <summary>
        /// Puts an alias of a unit in storage accesible to the alias unit....  confusing - eh?
        ///  but the aliased NameUnit is still accessible
        /// </summary>
        /// <param name="aliasUnit"></param>
        public void Put(Unit aliasUnit)
        {
            // Keyed by the id of the alias, so putting the same alias twice changes nothing.
            if (!_unitAliases.ContainsKey(aliasUnit.Id))
            {
                _unitAliases.Add(aliasUnit.Id, aliasUnit);
            }
        }

        /// <summary>
        /// Operator to multiply units
        /// </summary>
        /// <param name="unit1">First unit to assume when multiplying</param>
        /// <param name="unit2">Second unit to assume when multiplying</param>
        /// <returns>Unit new unit that is a result of both units multiplied together</returns>
        public static Unit operator
        *(Unit unit1, Unit unit2)
        {
            if (unit1 == null || unit2 == null)
            {
                throw new UnitInvalidUnitException("Both units must be instantiated.");
            }

            if (unit1.Parent == null || unit2.Parent == null)
            {
                throw new UnitInvalidParentException(
                    "Both units must have a valid 'Dimension' parent.");
            }

            // Units with an offset cannot be multiplied linearly, so both must have an offset of
            // 0.
            if (unit1.Offset != 0.0f || unit2.Offset != 0.0f)
            {
                throw new UnitInvalidOffsetException(
                    "At least one unit must have an offset set to 0.");
            }

            // The dimension product decides the result. With an unknown dimension the new unit
            // keeps the default name "EU" and a scale factor of 0, and is still registered.
            Unit newUnit = new Unit(unit1.Parent * unit2.Parent);
            if (!newUnit.Parent.IsUnknown)
            {
                if (!unit1.Name.Contains("/"))
                {
                    if (unit1.Name == unit2.Name)
                    {
                        // The same unit squared gets the suffix "2", e.g. m*m gives "m2"; a
                        // quotient name is put in brackets, e.g. "(m/s)2".
                        newUnit.Name = unit1.Name + "2";
                    }
                    else
                    {
                        newUnit.Name = unit1.Name + "*" + unit2.Name;
                    }
                }
                else
                {
                    if (unit1.Name == unit2.Name)
                    {
                        newUnit.Name = "(" + unit1.Name + ")2";
                    }
                    else
                    {
                        newUnit.Name = "(" + unit1.Name + ")*" + unit2.Name;
                    }
                }
                
                // e.g. a unit scaled by 1000 times one scaled by 60 gives 60000.
                newUnit.ScaleFactor = unit1.ScaleFactor*unit2.ScaleFactor;
                newUnit.Offset = 0.0f;
                newUnit.DbRef = unit1.DbRef*unit2.DbRef;
            
        }

            // Returns the equivalent unit if one is already in the table, otherwise this new one
            // after it is added.
            return newUnit.UpdateUnitTable();
        }

        /// <summary>
        /// Operator to divide unit1 by unit2. ie unit1 / unit2 = something like '/unit/unit2'. e.g. m/s evaluates to m/s
        /// </summary>
        /// <param name="unit1">Dividend</param>
        /// <param name="unit2">Divisor</param>
        /// <returns>Unit new unit that is a result of dividing unit1 by unit2</returns>
        public static Unit operator
        /(Unit unit1, Unit unit2)
        {
            if (unit1 == null || unit2 == null)
            {
                throw new UnitInvalidUnitException("Both units must be instantiated.");
            }

            if (unit1.Parent == null || unit2.Parent == null)
            {
                throw new UnitInvalidParentException(
                    "Both units must have a valid 'Dimension' parent.");
            }

            // Only the dividend must be offset-free; the offset of the divisor is ignored in the
            // result.
            if (unit1.Offset != 0.0f)
            {
                throw new UnitInvalidOffsetException(
                    "First unit must have an offset set to 0.");
            }

            Dimension unitDimension = unit1.Parent/unit2.Parent;
            Unit newUnit = new Unit(unitDimension);
            // All three dimensions must be known; otherwise the name and the factors stay at their
            // defaults.
            if (!unit1.Parent.IsUnknown && !unit2.Parent.IsUnknown && !unitDimension.IsUnknown)
            {
                if (!unit1.Name.Contains("/"))
                {
                    newUnit.Name = unit1.Name + "/" + unit2.Name;
                }
                else
                {
                    // A dividend name that is already a quotient gives forms like "m/s/(*s)".
                    newUnit.Name = unit1.Name + "/(*" + unit2.Name + ")";
                }

                // e.g. 1000 / 3600 gives about 0.2778. A divisor with a scale factor of 0 gives
                // infinity.
                newUnit.ScaleFactor = unit1.ScaleFactor/unit2.ScaleFactor;
                newUnit.Offset = 0.0f;
                newUnit.DbRef = unit1.DbRef/unit2.DbRef;
            }
            return newUnit.UpdateUnitTable();
        }

        /// <summary>
        /// Operator to compute a new Unit to the power specified
        /// </summary>
        /// <param name="unit1">Unit to compute the new unit from</param>
        /// <param name="power">Exponent to be applied</param>
        /// <returns>Unit new unit that is a result of a unit to the power of.</returns>
        public static Unit operator ^(Unit unit1, double power)
        {
            if (unit1 == null)
            {
                throw new UnitInvalidUnitException("Unit must be instantiated.");
            }

            if (unit1.Parent == null)
            {
                throw new UnitInvalidParentException(
                    "Unit must have a valid 'Dimension' parent.");
            }

            if (unit1.Offset != 0.0f)
            {
                throw new UnitInvalidOffsetException(
                    "Unit must have an offset set to 0.");
            }

            // The name joins the power as text, e.g. "m" to the power 3 gives "m3" and to the
            // power 0.5 gives "m0.5". Setting Parent in the initializer puts the dimension id on
            // the new unit.
            Unit newUnit = new Unit
                               {
                                   Name = (unit1.Name + power),
                                   Parent = unit1.Parent ^ power
                               };
            newUnit.ScaleFactor = (float) Math.Pow(unit1.ScaleFactor, power);
            newUnit.Offset = 0.0f;
            // DbRef is carried over unchanged, not raised to the power.
            newUnit.DbRef = unit1.DbRef;

            return newUnit.UpdateUnitTable();
        }

        /// <summary>
        /// Instantiate and return a new Unit initialized with the coefficients of PSD of unit1
        /// </summary>
        /// <param name="unit1">Self explanatory</param>
        /// <returns>Unit = the unit1 PSD coefficient just instantiate and ready to go</returns>
        public Unit PsdUnit(Unit unit1)
        {
            if (unit1 == null)
            {
                throw new UnitInvalidUnitException("Unit must be instantiated.");
            }

            if (unit1.Parent == null)
            {
                throw new UnitInvalidParentException(
                    "Unit must have a valid 'Dimension' parent.");
            }

            // Returns null once the checks pass.
            return null;
        }

        public byte[] UnitSerialized()
        {
            MemoryStream ms = new MemoryStream();

            DataContractSerializer serializer = new DataContractSerializer(typeof(Unit));
            XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(ms);
            ms.Seek(0, SeekOrigin.Begin);
            ms.SetLength(0);
            serializer.WriteObject(writer, this);
            writer.Flush();

            return ms.ToArray();
        }

        /// <summary>
        /// Updates the velvenex with the resulting unit of an operation. 
        /// This should be called by typical operations when a new unit is generated. For example:
        ///   acceleration = velocity UnitDivide time
        /// before the statement resolves, the code from one would typically execute:
        ///   return acceleration.UpdateUnitTable();
        /// and it will return a valid dimension
        /// </summary>
        /// <returns></returns>
        public Unit UpdateUnitTable()
        {
            if (Parent == null)
            {
                throw new UnitInvalidParentException(
                    "Unit must have a valid 'Dimension' parent.");
            }

            // The dimension is first put into the table through its exponent vector, then the unit
            // is matched or added within that table dimension.
            int[] dimCodeExponents = Parent.CodeExponents;
            // AddDimension reuses the existing dimension that has the same exponents and creates
            // one only if none exists.
            Dimension dimension = Parent.Parent.AddDimension(dimCodeExponents); //new or existing, it will end on the table

            //Must verify _unitTable passes the Dimension to all created Units in its _units dictionary
            Unit returnUnit = dimension.UnitSearchCompareData(this);
            // With no matching unit in the dimension, this instance is added and becomes the one
            // returned.
            if (returnUnit == null)
            {
                dimension.Add(this);
                returnUnit = this;
            }

            return returnUnit;
        }

        public Unit Clone()
        {
            return new Unit(this);
        }

        public class UnitInvalidUnitException : Exception
        {
            public UnitInvalidUnitException(string msg)
                : base(msg)
            {
            }
        }

        public class UnitInvalidOffsetException : Exception
        {
            public UnitInvalidOffsetException(string msg)
                : base(msg)
            {
            }
        }

        public class UnitInvalidParentException : Exception
        {
            public UnitInvalidParentException(string msg)
                : base(msg)
            {
            }
        }
    }


    /// <summary>
    /// Units hosting class for a given dimension
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Unit))]
    public class Units : IUnits
    {
        /// <summary>
        /// Keyed by unit id. Temporary negative ids and positive stored ids can both be present.
        /// </summary>
        [DataMember] private IDictionary<long, Unit> _units = new Dictionary<long, Unit>(); // [8LONGTERMID#][Unit]
        [DataMember] private IDictionary<string, long> _name2Id = new Dictionary<string, long>(); //['name']8LONGTERMID# 
        [DataMember] private Dimension _dimension;

        public Dictionary<long, Unit> UnitDictionary()
        {
            return (Dictionary<long, Unit>) _units;
        }

        public Units(Dimension dimension)
        {
            _dimension = dimension;
        }

        public Units(Units units)
        {
            // Parent is shared with the source. The units are copied through Unit's copy
            // constructor, and those copies still point at the original parent dimension.
            Parent = units.Parent;
            foreach (KeyValuePair<long, Unit> item in units._units)
            {
                _units.Add(item.Key, new Unit(units._units[item.Key]));
            }
            foreach (KeyValuePair<string, long> item in units._name2Id)
            {
                _name2Id.Add(item.Key, units._name2Id[item.Key]);
            }
        }

        #region IUnits Members

        public long Count
        {
            get { return _units.Count; }
        }

        public Dimension Parent
        {
            get { return _dimension; }
            set { _dimension = value; }
        }

        public Unit this[long id]
        {
            // A missing id throws KeyNotFoundException; GetUnitById returns null instead.
            get { return _units[id]; }
            private set { _units[id] = value; }
        }

        public string DescrClassUsage
        {
            get { return Properties.Resources.DescrClassUnitsUsage; }
            private set
            {
            }
        }

        /// <summary>
        /// `OCollection` Designed for read only from JS Client
        /// </summary>
        public IDictionary<long, Unit> OCUnit
        {
            get { return _units; }
            private set { }
        }

        public byte[] UnitsSerialized()
        {
            MemoryStream ms = new MemoryStream();

            DataContractSerializer serializer = new DataContractSerializer(typeof(Units));
            XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(ms);
            ms.Seek(0, SeekOrigin.Begin);
            ms.SetLength(0);
            serializer.WriteObject(writer, this);
            writer.Flush();

            return ms.ToArray();
        }
        #endregion IUnits Members

        #region ICollection Members

        /// <summary>
        /// Put a Unit to the dictionary storage if its id does not exist yet
        /// </summary>
        /// <param name="unit">Unit to be added to the Dimension</param>
        /// <returns>Instance of the Unit added/stored</returns>
        public Unit Put(Unit unit)
        {
            //No reference to the parent is assumed
            //asserted from the caller's perspective          
            //Unit's id must not exist already
            if (!_units.ContainsKey(unit.Id))
            {
                // Put keeps the caller's id, unlike Add, which assigns a temporary one.
                _units.Add(unit.Id, unit);
                _name2Id[unit.Name] = unit.Id;
                if (unit.Default)
                {
                    // A default unit replaces the dimension's default id, so the last default put
                    // wins. A null Parent throws here.
                    Parent.IdUnitDefault = unit.Id;
                }
            }

            //If this unit is an alias inform the target unit that this unit is is one of its alias
            if (unit.IdUnitAlias != 0)
            {
                // Registers the unit in the alias dictionary of the stored unit under the same id,
                // that is itself. AddAliases uses IdUnitAlias to find the target instead.
                _units[unit.Id].Put(unit);
            }

            return _units[unit.Id];
        }

        /// <summary>
        /// Add a new Unit to the dictionary storage of Units
        /// </summary>
        /// <param name="newUnit">New unit to be added to the Dimension</param>
        /// <returns>Instance of the Unit added/stored</returns>
        public Unit Add(Unit newUnit)
        {
            Unit unit = newUnit;
            // Deduplicates only by name. The existing unit is returned, and the argument's id and
            // parent are left untouched.
            if (_name2Id.ContainsKey(unit.Name))
            {
                unit = _units[_name2Id[unit.Name]];
            }
            else
            {
                unit.Id = Unit.IdTmp; //Temporary unit id, valid Id assigned by the backing Db 
                // The Parent setter also sets IdDimension and marks the unit modified.
                unit.Parent = Parent; //Parent must be set before adding to the backing storage
                _units[unit.Id] = unit;
                _name2Id[unit.Name] = unit.Id;
            }
            return unit;
        }

        /// <summary>
        /// Returns a normalized value for a value specified in a unit.
        /// </summary>
        /// <param name="nameUnit"></param>
        /// <param name="value2Scale"></param>
        /// <returns>Normalized value</returns>
        public float UnitScale(string nameUnit, float value2Scale)
        {
            var scaleFactor = 1.0f; //Return normalized value by default
            var offset = 0.0f;

            Unit unit = GetUnitByName(nameUnit);
            if (unit != null)
            {
                scaleFactor = unit.ScaleFactor;
                offset = unit.Offset;
            }

            // Same formula and defaults as Dimensions.UnitScaleExtended, e.g. scale factor 1000
            // and value 5000 give 5. A scale factor of 0 is not guarded.
            return (value2Scale - offset) / scaleFactor;
        }

        /// <summary>
        /// Returns the Unit of this Units class based upon its unique Id
        /// </summary>
        /// <param name="id">ID of the Unit being retrieved</param>
        /// <returns>Unit of the specified ID; null if not found</returns>
        public Unit GetUnitById(long id)
        {
            if (!_units.ContainsKey(id)) return null;

            return _units[id];
        }

        /// <summary>
        /// Returns the Unit of this Units class based upon its unique Name
        /// </summary>
        /// <param name="name">Name of the Unit being retrieved</param>
        /// <returns>Unit of the specified Name; null if not found</returns>
        public Unit GetUnitByName(string name)
        {
            if (!_name2Id.ContainsKey(name)) return null;

            return _units[_name2Id[name]];
        }

        /// <summary>
        /// Removes all Units from the data storage
        /// </summary>
        /// <returns>True if there are no more Units left</returns>
        public bool Clear()
        {
            _name2Id.Clear();
            _units.Clear();

            return _units.Count == 0;
        }

        public bool Remove(long id)
        {
            // The name entry must be removed while the unit is still stored, since its name is
            // read from there.
            if (_units.ContainsKey(id)) //Remove the index by name as well
            {
                _name2Id.Remove(_units[id].Name);
            }

            return _units.Remove(id);
        }

        public bool Remove(string name)
        {
            if (!_name2Id.ContainsKey(name)) return false;

            return Remove(_name2Id[name]);
        }

        public bool Remove(Unit unit)
        {
            return Remove(unit.Id);
        }

        /// <summary>
        /// Removes a Unit from the data storage iif a Unit is found using the parameter.
        /// The parameter is evaluated as follows:
        /// string: A Unit's name returned from MInstance.Name
        /// long: A Units's ID
        /// Unit: an instance of a Unit
        /// </summary>
        /// <param name="obj">Object parameter</param>
        /// <returns>True if the Unit to be removed was removed</returns>
        public bool Remove(object obj)
        {
            // Exact type matches only; a boxed int or a subclass returns false, and a null obj
            // throws.
            Type t = obj.GetType();
            if (t == Type.GetType("System.String"))
            {
                return Remove((string) obj);
            }
            if (t == Type.GetType("System.Int64"))
            {
                return Remove((long) obj);
            }
            return t == Type.GetType("CALDAZA.Common.UnitTableLibrary.Unit") && Remove((Unit) obj);
        }

        #endregion ICollection Members

        #region IEnumerable Members

        public IEnumerator<IUnit> GetEnumerator()
        {
            return _units.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion IEnumerable Members
    }
}
