using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALDAZA.Common.Services.UnitTableSvc;
using ELSAVIO.Common.Enums;

namespace CALDAZA.Common.UnitTableLibrary
{

    public class UnitTable : IUnitTable
    {
        /// <summary>
        /// Entry 0 always points at this table itself after construction.
        /// </summary>
        public IDictionary<long, UnitTable> _dicUnitTable =
            new Dictionary<long, UnitTable>();
        
        private Dimensions _dimensions;
        private bool _modified;
        
        public UnitTable()
        {
            // The Dimensions host gets this table as its parent, so dimensions added through it
            // can reach AddDimension.
            _dimensions = new Dimensions(this);
            _dicUnitTable[0] = this;
        }

        #region IUnitTable Members

        public Dimensions Dimensions
        {
            get { return _dimensions; }
            set { _dimensions = value; }
        }

        public bool Modified
        {
            //Read/Write only from velvenex subscribers e.g. LiaTable
            get { return _modified; }
            // Setting true raises the flag and calls the service; the flag is then always cleared,
            // so the getter reads false after any assignment.
            set
            {
                if (value)
                {
                    _modified = value;
                    UnitTableService.InstanceUTS._UnitTableSet();
                }
                _modified = false; //means I am the subscriber using it
            }
        }

        public string DescrClassUsage
        {
            get { return Properties.Resources.DescrClassUnitTableUsage; }
            private set
            {
            }
        }


        /// <summary>
        /// `OCollection` Designed for read only from JS Client
        /// </summary>
        public IDictionary<long, Dimension> OCDimension
        {
            get { return _dimensions.OCDimension; }
            private set { }
        }

        /// <summary>
        /// `OCollection` Designed for read only from JS Client
        /// </summary>
        public IDictionary<long, UnitTable> OCUnitTable
        {
            get { return _dicUnitTable; }
            private set { }
        }


        #region CRUD

        #region Create

        /// <summary>
        /// Method to add a Dimension to the table
        /// Note: Another overloaded method not in the GMF Arch LC is the OC:
        ///  `IDictionary<long, Dimension> OCDimension {read}`
        /// Always try to use properties to exercise Getter and Setter walls.
        /// </summary>
        /// <param name="dimension">Dimension instance to add to the UnitTable</param>
        /// <returns>Instance of the Dimension added</returns>
        public Dimension Add(Dimension dimension)
        {
            // The parent is set even when Dimensions.Add then returns an existing dimension with
            // the same name or formula instead of this one.
            dimension.Parent = this; //Dimension must have its parent set early on.
            //not mandatory in the serialization hierarchy
            return _dimensions.Add(dimension);
        }

        #endregion Create

        #region Delete

        /// <summary>
        /// Delete all Dimensions
        /// </summary>
        public void Clear()
        {
            _dimensions.Clear();
        }
        #endregion Delete

        #endregion CRUD

        /// <summary>
        /// Converts value represented in unit to MKS representation
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public float ConvertToMKS(float value, Unit unit)
        {
            if (unit == null)
            {
                throw new Unit.UnitInvalidUnitException("Unit must be instantiated.");
            }

            // Maps a unit value to the base unit as y = s*x + o; a scale factor of 0 counts as 1.
            // With s = 1 and o = 273.15, 20 gives 293.15.
            return value * (unit.ScaleFactor == 0.0f ? 1.0f : unit.ScaleFactor) + unit.Offset;
        }

        public float ConvertToMKS(float value, long unitId)
        {
            return ConvertToMKS(value, _dimensions.GetUnitById(unitId));
        }

        public float ConvertToMKS(float value, string nameOfUnit)
        {
            // An unknown name gives a null unit, so the call throws UnitInvalidUnitException.
            return ConvertToMKS( value, _dimensions.GetUnitByName(nameOfUnit));
        }

        /// <summary>
        /// Converts value represented in MKS to unit representation
        /// </summary>
        /// <param name="valueMKS"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public float ConvertFromMKS(float valueMKS, Unit unit)
        {
            if (unit == null)
            {
                throw new Unit.UnitInvalidUnitException("Unit must be instantiated.");
            }

            // Inverse of ConvertToMKS, x = (y - o)/s, with a scale factor of 0 counting as 1; e.g.
            // 293.15 with o = 273.15 and s = 1 gives 20.
            return (valueMKS - unit.Offset)/(unit.ScaleFactor == 0.0f ? 1.0f : unit.ScaleFactor);
        }

        public float ConvertFromMKS(float valueMKS, long unitId)
        {
            return ConvertFromMKS(valueMKS, _dimensions.GetUnitById(unitId));
        }

        public float ConvertFromMKS(float valueMKS, string nameOfUnit)
        {
            return ConvertFromMKS(valueMKS, _dimensions.GetUnitByName(nameOfUnit));
        }

        /// <summary>
        /// Converts value represented in unit to unitTarget representation
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitSource"></param>
        /// <param name="unitTarget"></param>
        /// <returns></returns>
        public float Convert(float value, Unit unitSource, Unit unitTarget)
        {
            if (unitSource == null || unitTarget == null)
            {
                throw new Unit.UnitInvalidUnitException("Both units must be instantiated.");
            }

            if (unitSource.Parent == null || unitTarget.Parent == null)
            {
                throw new Unit.UnitInvalidParentException("Parents of the units must be instantiated.");
            }

            // Units count as compatible only when their dimension names are equal; exponents are
            // not compared.
            if (unitSource.Parent.Name != unitTarget.Parent.Name)
            {
                throw new Unit.UnitInvalidParentException(
                    String.Format("Parent names ('{0}' != '{1}') of the units must be equal.",
                                  unitSource.Parent.Name, unitTarget.Parent.Name));
            }

            // Goes through the base unit, first multiplying by the source scale and adding its
            // offset, then removing the target offset and dividing by the target scale. With km (s
            // = 1000) to m (s = 1), 2 gives 2000.
            return (value*(unitSource.ScaleFactor == 0.0f ? 1.0f : unitSource.ScaleFactor) + unitSource.Offset -
                    unitTarget.Offset)/(unitTarget.ScaleFactor == 0 ? 1.0f : unitTarget.ScaleFactor);
        }

        public float Convert(float value, long unitIdSource, long unitIdTarget)
        {
            return Convert(value, _dimensions.GetUnitById(unitIdSource), _dimensions.GetUnitById(unitIdTarget));
        }

        public float Convert(float value, string nameOfUnitSource, string nameOfUnitTarget)
        {
            return Convert(value, _dimensions.GetUnitByName(nameOfUnitSource), _dimensions.GetUnitByName(nameOfUnitTarget));
        }

        /// <summary>
        /// Adds a new Dimension to the Dimensions table and returns the Dimension. NOT YET IN GMF
        /// </summary>
        /// <param name="dimCodeExponents">dimCodeExponents</param>
        /// <returns>Dimension</returns>
        public Dimension AddDimension(int[] dimCodeExponents)
        {
            Dimension dimension = null;
            // Linear search by exponent vector; the arrays must match element by element, in the
            // same order and length.
            foreach(Dimension _dimension in Dimensions)
            {
                if (dimCodeExponents.SequenceEqual(_dimension.CodeExponents))
                {
                    dimension = _dimension;
                    break;
                }
            }
            //NEW: Generate a new dimension and add it to the table
            if (dimension == null)
            {
                // The new dimension's name is read here; only an empty name leads to a generated
                // one. Otherwise the dimension is returned without codes and without being added
                // to the table.
                dimension = new Dimension(this);
                StringBuilder nameDimension = new StringBuilder(dimension.Name);
                if (nameDimension.Length == 0)
                {
                    nameDimension.Append("Generated ");
                    // Each element is tested, so only all-zero exponents are named "Dimensionless".
                    if (dimCodeExponents.All(x => x == 0))
                    {
                        nameDimension.Append("Dimensionless");
                    }
                    else
                    {
                        // Only the first 10 exponent slots are named, and only those codes that
                        // have a formula in the lookup; the array must hold at least 10 entries or
                        // indexing throws.
                        for (int idx = 0; idx < 10; idx++)
                        {
                            string theSpecialDimFormula;
                            if (Dimension.dictionaryOfCodeExponentFormulas.TryGetValue((SpecialDimCodes) idx,
                                                                                        out theSpecialDimFormula))
                            {
                                if (dimCodeExponents[idx] != 0)
                                {
                                    // An exponent of 1 appends only the formula, any other appends
                                    // the formula followed by the exponent. The parts are joined
                                    // with no separator.
                                    nameDimension.Append(dimCodeExponents[idx] == 1
                                                             ? theSpecialDimFormula
                                                             : string.Format("{0}{1}", theSpecialDimFormula,
                                                                             dimCodeExponents[idx]));
                                }
                            }
                        }
                    }
                    dimension.Name = nameDimension.ToString();
                    dimension.CodeExponents = dimCodeExponents;
                    dimension.DimCode = Dimension.DimCodeFromCodeExponents(dimCodeExponents);
                    // This goes through Add, which deduplicates by name or formula and may keep an
                    // existing entry, yet the new instance is returned.
                    Add(dimension);
                }
            }
            return dimension; //existing or new
        }

        public void AddParents()
        {
            // Rebuilds the parent links that are not serialized, or are set after loading, from
            // the table down to each unit.
            _dimensions.Parent = this;
            foreach (Dimension dimension in _dimensions)
            {
                dimension.Parent = this;
                dimension.Units.Parent = dimension;
                foreach (Unit unit in dimension.Units)
                {
                    unit.Parent = dimension;
                    // Setting Parent marks a unit modified, so the flag is cleared afterwards;
                    // units just loaded then read as unchanged.
                    unit.Modified = false;
                }
            }
        }

        /// <summary>
        /// This function must be called after the UnitTable has been loaded and the Parents all have been updated to the tree.
        /// </summary>
        public void AddAliases()
        {
            foreach (Dimension dimension in Dimensions)
            {
                foreach (Unit unit in dimension.Units)
                {
                    // Must run after AddParents. An IdUnitAlias with no unit of that id in the
                    // same dimension throws KeyNotFoundException.
                    if (unit.IdUnitAlias != 0)
                    {
                        //Not in GMF LC token
                        dimension.Units[unit.IdUnitAlias].Put(unit);
                    }
                }
            }
        }
        #endregion IUnitTable Members
    }

}
