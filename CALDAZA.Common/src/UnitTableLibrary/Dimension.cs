/*
 * Models a physical dimension as ten integer exponents, one per base quantity in the class
 * summary, together with a packed integer DimCode, a formula string, flags, a name and its own
 * Units collection. Setting CodeExponents recomputes DimCode and the formula through the static
 * helpers in the other parts of the class. The parameterless constructor hands out a fresh
 * negative temporary Id. Arithmetic operators build a new Dimension in the first operand's
 * UnitTable and leave it unknown-coded when their input is unknown (for binary operators, when
 * both are). Instance methods such as Add, Multiply and Power copy that result back into the
 * receiver. Edits to name, formula or flags set Modified; setting Modified to true also marks the
 * parent table.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Xml;

using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

using CALDAZA.Common.UnitTableLibrary.Enums;

namespace CALDAZA.Common.UnitTableLibrary
{
    /// <summary>
    /// Dimension: 10 exponent dimension
    /// 
    /// 9 base systems:
    ///    0    m     length  
    ///    1    s     time  
    ///    2    kg    mass  
    ///    3    A     electric current  
    ///    4    K     thermodynamic temperature  
    ///    5    cd    luminous intensity  
    ///    6    mol   amount of substance  
    ///    7    rad   angle  
    ///    8    sr    solid angle  
    /// 
    /// 10th exponent
    ///    9    e     thermodynamic energy for the purpose of describing temperature 
    /// </summary>
    [DataContract (IsReference = true)]
    [KnownType (typeof (Units))]
    public partial class Dimension : IDimension
    {
        [DataMember]
        private string _name = "";
        [DataMember]
        private string _formula = "";
        [DataMember]
        private int _dimCode;
        [DataMember]
        private long _idDimension;
        [DataMember]
        private ELSAVIO.Common.Enums.DimensionFlags dimensionFlags; // default value

        [DataMember]
        private bool _modified = true;
        [DataMember]
        private long _sort;
        [DataMember]
        private Units _units;
        /// <summary>
        /// Public as well as reachable through CodeExponents; assigning this field directly skips
        /// the recomputation of DimCode and the formula that the property setter does.
        /// </summary>
        [DataMember]
        public int[] _codeExponents = new int[NumberOfCodeExponents];
        [DataMember]
        private long _idUnitDefault = 0; // 0 -> not setup
        /// <summary>
        /// Not a DataMember, so a deserialized Dimension has no parent until Parent is assigned.
        /// Modified(true), Verify's empty-collection branch and Sqrt all go through it.
        /// </summary>
        private UnitTable _unitTable;

        public string DescrClassUsage
        {
            get
            {
                return Properties.Resources.DescrClassDimensionUsage;
            }
            private set { }
        }

        public string DescrDimensionName
        {
            get
            {
                return Properties.Resources.DescrDimensionName;
            }
            private set { }
        }

        public string DescrDimensionFormula
        {
            get
            {
                return Properties.Resources.DescrDimensionFormula;
            }
            private set { }
        }

        public System.Collections.Generic.IDictionary<long, Unit> OCUnit
        {
            get
            {
                return _units.OCUnit;
            }
            private set { }
        }

        /// <summary>
        /// Only the Measurable flag counts as measurable. Setting false replaces any other flag with
        /// Unknown, not just Measurable.
        /// </summary>
        public bool Measurable
        {
            get { return DimensionFlag == DimensionFlags.Measurable; }
            set { DimensionFlag = value ? DimensionFlags.Measurable : DimensionFlags.Unknown; }
        }

        /// <summary>
        /// Every constructor chain runs this. Reading IdTmp decrements the shared counter, so
        /// successive instances get Ids -1, -2, -3 until a real Id is assigned. DimCode starts as
        /// the code of the all-zero exponent array.
        /// </summary>
        public Dimension()
        {
            Id = IdTmp;
            _units = new Units(this);
            DimCode = DimCodeFromCodeExponents (_codeExponents);
        }

        public Dimension(UnitTable unitTable) : this()
        {
            _unitTable = unitTable;
            DimCode = DimCodeFromCodeExponents (_codeExponents);
        }

        /// <summary>
        /// Fields are set directly rather than through the Name, Formula and DimensionFlag setters,
        /// because those would force _modified to true and override isModified. Exponents and
        /// DimCode are parsed from the formula, while _formula keeps the caller's text as given.
        /// </summary>
        public Dimension(UnitTable parent, long idDimension, string name, string formula, DimensionFlags dimensionFlags, bool isModified = false)
            : this(parent)
        {
            _idDimension = idDimension;
            _name = name;
            _formula = formula;
            this.dimensionFlags = dimensionFlags;
            _modified = isModified;
            CodeAndCodeExponentsFromFormula(formula, out _dimCode, out _codeExponents);
        }

        /// <summary>
        /// The CodeExponents setter already derives the code and a generated formula.
        /// FormulaFromCode then swaps in the fixed table text when the code is a special one, so
        /// the loudness exponents get the DIMCODE_LOUDNESS entry.
        /// </summary>
        public Dimension(UnitTable parent, int[] codeExponents)
            : this(parent)
        {
            CodeExponents = codeExponents;
            DimCode = DimCodeFromCodeExponents(codeExponents);
            _formula = FormulaFromCode (DimCode, _formula);
        }

        /// <summary>
        /// For an unknown code the exponents stay all zero and _formula stays empty, so the Formula
        /// getter fills it later. DimCode is assigned last because the CodeExponents setter
        /// re-encodes the array, and DIMCODE_V2 and DIMCODE_V2A share equal arrays, so re-encoding
        /// could return the other one.
        /// </summary>
        public Dimension(UnitTable parent, int code)
            : this(parent)
        {
            if (code != (int) SpecialDimCodes.DIMCODE_UNKNOWN)
            {
                CodeExponents = CodeExponentsFromCode(code);
                _formula = FormulaFromCode (code, _formula);
            }
            DimCode = code;
        }

        /// <summary>
        /// Chains to the full constructor, which parses the source's formula, and then overrides.
        /// DimCode is assigned before CodeExponents, so the copy ends with the setter's recomputed
        /// code and regenerated formula. The exponent array is shared with the source rather than
        /// copied.
        /// </summary>
        public Dimension (Dimension dimension) 
            : this(dimension.Parent, dimension.Id, dimension.Name, dimension.Formula, dimension.DimensionFlag, dimension.Modified)
        {
            Units = new Units (dimension.Units);
            IdUnitDefault = dimension.IdUnitDefault;
            DimCode = dimension.DimCode;
            CodeExponents = dimension.CodeExponents;
            Parent = dimension.Parent;
            IdTmp = IdTmp;
        }

        public int[] CodeExponents
        {
            get { return _codeExponents; }
            // Stores the caller's array by reference and rebuilds DimCode and a generated formula,
            // but does not mark the dimension modified.
            set 
            { 
                _codeExponents = value;
                _dimCode = DimCodeFromCodeExponents(value);
                _formula = FormulaFromCodeExponents(CodeExponents, false);
            }
        }

        public Unit DefaultUnit
        {
            // An _idUnitDefault of 0 means no default unit, and then the getter returns null.
            get { return _idUnitDefault != 0 ? Units[_idUnitDefault] : null; }
            set 
            { 
                
                // Null only clears the id and leaves the Default flag on the old unit as it was.
                if (value == null)
                {
                    Logger.Warn(string.Format("Dimension {0} : setting _idUnitDefault = 0 : Should Not Happen", Signature));
                    _idUnitDefault = 0;
                    return;
                }
                // Clears the flag on the previous default so the old and new default do not both
                // keep it; both touched units are marked modified.
                if (_idUnitDefault != 0)
                {
                    Unit dt = Units[_idUnitDefault];
                    dt.Default = false;
                    dt.Modified = true;
                }
                // The flag is set on the entry Units returns for value.Id, not on value itself, so
                // value has to be in this dimension's Units already.
                _idUnitDefault = value.Id;
                Unit du = Units[_idUnitDefault];
                du.Default = true;
                du.Modified = true;
            }
        }

        public int DimCode
        {
            get { return _dimCode; }
            set { _dimCode = value; }
        }

        public DimensionFlags DimensionFlag
        {
            get { return dimensionFlags; }
            // Marks only this dimension modified; unlike the Modified setter it does not notify
            // Parent.
            set
            {
                dimensionFlags = value;
                _modified = true;
            }
        }

        public string Formula
        {
            get 
            {
                // Fills the formula lazily when it is empty. FormulaFromCode rebuilds the text
                // from DimCode, and for an unknown code it gives the text stored for
                // DIMCODE_UNKNOWN.
                if (_formula == string.Empty)
                {
                    _formula = FormulaFromCode(DimCode, string.Empty);
                    if (_formula == string.Empty)
                    {
                        _formula = FormulaFromCodeExponents(CodeExponents, IsUnknown);
                    }
                } 
                return _formula; 
            }
            set
            {
                _formula = value;
                _modified = true;
            }
        }

        public long Id
        {
            get { return _idDimension; }
            set { _idDimension = value; }
        }

        public bool IsUnknown
        {
            get
            {
                return (_dimCode == DimCodeFromCodeEnum (SpecialDimCodes.DIMCODE_UNKNOWN));
            }
        }

        public bool Modified
        {
            get { return _modified; }
            // Setting true also marks Parent, so Parent must be non-null then; setting false
            // clears only this dimension.
            set
            {
                _modified = value;
                if (value)
                {
                    Parent.Modified = true;
                }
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

        public UnitTable Parent
        {
            get { return _unitTable; }
            set { _unitTable = value; }
        }
        
        public long Sort
        {
            get { return _sort; }
            set { _sort = value; }
        }

        public Units Units 
        { 
            get { return _units;  }
            private set { _units = value; }
        }
        
        public long IdUnitDefault
        {
            get { return _idUnitDefault; }
            set { _idUnitDefault = value; }
        }

        public int this[int idx]
        {
            get { return _codeExponents[idx]; }
            // Re-encodes DimCode after the write but leaves _formula as it was.
            private set 
            { 
                _codeExponents[idx] = value;
                _dimCode = DimCodeFromCodeExponents (_codeExponents);
            }
        }

        /// <summary>
        /// The result starts unknown and stays so only when both operands are unknown. Matching
        /// exponents are taken from dimension1 as is (the array is shared). Otherwise they are
        /// added slot by slot, so m + s gives 1 under m and 1 under s.
        /// </summary>
        public static Dimension operator +(Dimension dimension1, Dimension dimension2)
        {
            if ((dimension1 == null) || (dimension2 == null))
            {
                throw new DimensionInvalidDimensionException (" Both dimensions must be instantiated.");
            }
            Dimension newDimension = new Dimension(dimension1.Parent, (int) SpecialDimCodes.DIMCODE_UNKNOWN);
            if (!dimension1.IsUnknown || !dimension2.IsUnknown)
            {
                if (CodeExponentsEqual(dimension1.CodeExponents, dimension2.CodeExponents))
                {            
                    newDimension.CodeExponents = dimension1.CodeExponents;
                }    
                else
                {
                    newDimension.CodeExponents = CodeExponentsOp(dimension1.CodeExponents, dimension2.CodeExponents, Add_);
                    newDimension.DimCode = DimCodeFromCodeExponents(newDimension.CodeExponents);
                }
            }
            return newDimension;
        }

        /// <summary>
        /// Same shape as +: matching exponents are kept unchanged and differing ones are
        /// subtracted, so m - s gives 1 under m and -1 under s.
        /// </summary>
        public static Dimension operator -(Dimension dimension1, Dimension dimension2)
        {
            if ((dimension1 == null) || (dimension2 == null))
            {
                throw new DimensionInvalidDimensionException("Both dimensions must be instantiated.");
            }
            Dimension newDimension = new Dimension(dimension1.Parent, (int) SpecialDimCodes.DIMCODE_UNKNOWN);
            if (!dimension1.IsUnknown || !dimension2.IsUnknown)
            {
                if (CodeExponentsEqual(dimension1.CodeExponents, dimension2.CodeExponents))
                {
                    newDimension.CodeExponents = dimension1.CodeExponents;
                }    
                else
                {
                    newDimension.CodeExponents = CodeExponentsOp(dimension1.CodeExponents, dimension2.CodeExponents, Substract_);
                    newDimension.DimCode = DimCodeFromCodeExponents(newDimension.CodeExponents);
                }
            }
            return newDimension;
        }

        /// <summary>
        /// Multiplying adds exponents: m times m/s gives 2 under m and -1 under s, which is formula
        /// m2/s.
        /// </summary>
        public static Dimension operator *(Dimension dimension1, Dimension dimension2)
        {
            if ((dimension1 == null) || (dimension2 == null))
            {
                throw new DimensionInvalidDimensionException("Both dimensions must be instantiated.");
            }
            Dimension newDimension = new Dimension(dimension1.Parent, (int) SpecialDimCodes.DIMCODE_UNKNOWN);
            if (!dimension1.IsUnknown || !dimension2.IsUnknown)
            {
                newDimension.CodeExponents = CodeExponentsOp(dimension1.CodeExponents, dimension2.CodeExponents, Add_);
                newDimension.DimCode = DimCodeFromCodeExponents(newDimension.CodeExponents);
            }
            return newDimension;
        }

        /// <summary>
        /// Dividing subtracts exponents: m divided by s gives m/s.
        /// </summary>
        public static Dimension operator /(Dimension dimension1, Dimension dimension2)
        {
            if ((dimension1 == null) || (dimension2 == null))
            {
                throw new DimensionInvalidDimensionException("Both dimensions must be instantiated.");
            }
            Dimension newDimension = new Dimension(dimension1.Parent, (int) SpecialDimCodes.DIMCODE_UNKNOWN);
            if (!dimension1.IsUnknown || !dimension2.IsUnknown)
            {
                newDimension.CodeExponents = CodeExponentsOp (dimension1.CodeExponents, dimension2.CodeExponents, Substract_);
                newDimension.DimCode = DimCodeFromCodeExponents(newDimension.CodeExponents);
            }
            return newDimension;
        }

        /// <summary>
        /// Each exponent is scaled and then rounded with Math.Round's default to-even rule.
        /// Exponent 3 with power 0.5 gives 1.5 and rounds to 2; exponent 1 gives 0.5 and rounds to
        /// 0.
        /// </summary>
        public static Dimension operator ^(Dimension dimension1, double power)
        {
            if (dimension1 == null)
            {
                throw new DimensionInvalidDimensionException("Dimension must be instantiated.");
            }
            Dimension newDimension = new Dimension(dimension1.Parent, (int) SpecialDimCodes.DIMCODE_UNKNOWN);
            if (!dimension1.IsUnknown)
            {
                newDimension.CodeExponents = dimension1.CodeExponents.Select(x => (int)Math.Round(x * power)).ToArray();
                newDimension.DimCode = DimCodeFromCodeExponents(newDimension.CodeExponents);
            }
            return newDimension;
        }

        /// <summary>
        /// Negates every exponent with Sign_, which ignores its second argument, so the same array
        /// is passed twice; m/s becomes s/m.
        /// </summary>
        public static Dimension operator ~(Dimension dimension1)
        {
            if (dimension1 == null)
            {
                throw new DimensionInvalidDimensionException("Dimension must be instantiated.");
            }
            Dimension newDimension = new Dimension(dimension1.Parent, (int) SpecialDimCodes.DIMCODE_UNKNOWN);
            if (!dimension1.IsUnknown)
            {
                newDimension.CodeExponents = CodeExponentsOp(dimension1.CodeExponents, dimension1.CodeExponents, Sign_);
                newDimension.DimCode = DimCodeFromCodeExponents(newDimension.CodeExponents);
            }
            return newDimension;
        }

        /// <summary>
        /// Computes this + dimension1 and copies only its exponents into this, discarding the
        /// temporary's parent and flags, and returns the receiver. Substract, Multiply, Divide,
        /// Complement and Power follow the same pattern.
        /// </summary>
        public Dimension Add(Dimension dimension1)
        {
            return CodeNew((this + dimension1).CodeExponents);
        }

        public Dimension Substract(Dimension dimension1)
        {
            return CodeNew((this - dimension1).CodeExponents);
        }

        public Dimension Multiply(Dimension dimension1)
        {
            return CodeNew((this * dimension1).CodeExponents);
        }

        public Dimension Divide(Dimension dimension1)
        {
            return CodeNew((this / dimension1).CodeExponents);
        }

        public Dimension Complement()
        {
            return CodeNew((~this).CodeExponents);
        }

        /// <summary>
        /// Gives the same result as Log for a non-null argument.
        /// </summary>
        public Dimension Exp(Dimension dimension1)
        {
            if (dimension1 == null)
            {
                throw new DimensionInvalidDimensionException("Dimension must be instantiated.");
            }
            return Log(dimension1);
        }

        /// <summary>
        /// Does not change this. An argument already coded unknown is returned itself; any other
        /// argument yields a new unknown-coded dimension in its parent table, so the result is
        /// always unknown-coded.
        /// </summary>
        public Dimension Log(Dimension dimension1)
        {
            if (dimension1 == null)
            {
                throw new DimensionInvalidDimensionException ("Dimension must be instantiated.");
            }
            if (dimension1.DimCode == DimCodeFromCodeEnum (SpecialDimCodes.DIMCODE_UNKNOWN))
            {
                return dimension1;
            }
            else
            {
                return new Dimension (dimension1.Parent, DimCodeFromCodeEnum (SpecialDimCodes.DIMCODE_UNKNOWN));
            }
        }

        public Dimension Power(double power)
        {
            return CodeNew((this ^ power).CodeExponents);
        }

        /// <summary>
        /// Leaves this unchanged and registers the result through this dimension's Parent, which
        /// must be set. Even exponents are halved, so 2 under m and -4 under s give 1 and -2. Any
        /// odd slot, including a negative one such as -3, gives a new unknown dimension instead.
        /// </summary>
        public Dimension Sqrt(Dimension dimension1)
        {
            if (dimension1 == null)
            {
                throw new DimensionInvalidDimensionException("Dimension must be instantiated.");
            }
            Dimension tmpDimension = null;
            if (CodeExponentsAreEven(dimension1.CodeExponents))
            {
                int[] codeExponents = CodeExponentsOp(dimension1.CodeExponents, _codeExponentsForSqrt, Divide_);
                tmpDimension = Parent.AddDimension (codeExponents);
            }
            else
            {
                tmpDimension = new Dimension (dimension1.Parent, DimCodeFromCodeEnum (SpecialDimCodes.DIMCODE_UNKNOWN));
            }
            return tmpDimension;
        }

        /// <summary>
        /// Records the unit's id as default directly, without clearing Default on a unit chosen
        /// earlier, and sets the unit's parent before handing it to the collection.
        /// </summary>
        public Unit Add(Unit unit)
        {
            if (unit.Default)
            {
                _idUnitDefault = unit.Id;
            }
            unit.Parent = this;
            return _units.Add(unit);
        }

        /// <summary>
        /// Uses the copy constructor, so the clone shares the exponent array with this instance.
        /// </summary>
        public Dimension Clone()
        {
            return new Dimension (this);
        }

        /// <summary>
        /// Writes this dimension with DataContractSerializer in binary XML form. Flush pushes the
        /// writer's buffered bytes into the stream before ToArray copies them. The parent table is
        /// not included because it is not a DataMember.
        /// </summary>
        public byte[] DimensionSerialized()
        {
            MemoryStream ms = new MemoryStream();
            DataContractSerializer dcr = new DataContractSerializer(typeof(Dimension));
            XmlDictionaryWriter xdw = XmlDictionaryWriter.CreateBinaryWriter(ms);
            ms.Seek(0, SeekOrigin.Begin);
            ms.SetLength(0);
            dcr.WriteObject(xdw, this);
            xdw.Flush();
            return ms.ToArray();
        }

        private static long _idTmp = 0;
        /// <summary>
        /// Each read decrements the shared static counter and returns the new value, so the first
        /// read gives -1 and the next gives -2; the setter resets the counter.
        /// </summary>
        internal static long IdTmp 
        {
            get { return _idTmp = _idTmp - 1; }
            set { _idTmp = value; }
        }

        /// <summary>
        /// parse code like formula "kg2m3"
        /// </summary>
        public static int[] ParseFormulaOrPartOfFormula(string formula)
        {
            // Trace of kg2m3: kg2 is not a symbol but kg is, and the regex takes 2, so kg gets 2.
            // Then m is matched and 3 is read, so m gets 3.
            int exponentCode;
            // Works on a copy so that writing to a successful result cannot change the shared
            // default.
            int[] codeExponents = (int[]) _defaultCodeExponents.Clone();
            int unitFormulaCode = DimCodeFromCodeEnum(SpecialDimCodes.DIMCODE_UNKNOWN);

            bool parseFormulaOrPartOfFormula = true;

            // Empty text or a leading 1, as in the numerator of 1/s, gives all zeros.
            if (formula.Length == 0 || formula.StartsWith("1"))
            {
                parseFormulaOrPartOfFormula = true;
            }
            else
            {
                parseFormulaOrPartOfFormula = true;
                // The longest symbol in the unit table bounds how many characters are tried at
                // once. With mol and rad that is 3, clipped to the formula's length.
                int minimumLengthOfUnitSubstring = 1;
                int maxLengthOfUnitSubstring = 1;
                string formulaSubtring;
                for (int i = 0; i < NumberOfCodeExponents; i++)
                {
                    if (dictionaryOfCodeExponentUnits.TryGetValue((ExponentialIndex)i, out formulaSubtring))
                    {
                        maxLengthOfUnitSubstring = Math.Max(maxLengthOfUnitSubstring, formulaSubtring.Length);
                    }
                }
                maxLengthOfUnitSubstring = Math.Min(maxLengthOfUnitSubstring, formula.Length);

                while (formula.Length != 0 & parseFormulaOrPartOfFormula)
                // parse formula strict, i.e. every part has to be accounted for
                {
                    // Each pass consumes one symbol and its optional exponent. A pass that matches
                    // nothing leaves the flag false and ends the loop.
                    parseFormulaOrPartOfFormula = false;
                    // Tries the longest candidate first, so mol is taken as one symbol and not as
                    // m followed by text that cannot be parsed.
                    for (int i = maxLengthOfUnitSubstring; i >= minimumLengthOfUnitSubstring; i--)
                    {
                        if (formula.Length >= i)
                        {
                            formulaSubtring = formula.Substring(0, i);
                            parseFormulaOrPartOfFormula = lookupDictionaryOfCodeExponentUnits.Contains(formulaSubtring);
                            if (parseFormulaOrPartOfFormula)
                            {
                                // Symbols are unique in the unit table, so each lookup entry holds
                                // a single slot index.
                                unitFormulaCode = (int)lookupDictionaryOfCodeExponentUnits[formulaSubtring].ElementAt(0);
                                formula = formula.Remove(0, i);
                                // check on exponent "1m2", look for number up to next non number, e.g. "/"
                                MatchCollection matches = Regex.Matches(formula, @"^-?\d{1,}");
                                // A leading minus belongs to the exponent, so m-2 adds -2 to the m
                                // slot.
                                if (matches.Count > 0)
                                {
                                    formula = formula.Remove(0, matches[0].Value.Length);
                                    if (!int.TryParse(matches[0].Value, out exponentCode))
                                    {
                                        break;
                                    }
                                    codeExponents[unitFormulaCode] += exponentCode;
                                }
                                else
                                {
                                    // No digits means exponent 1. Repeated symbols accumulate, so
                                    // mm gives 2.
                                    codeExponents[unitFormulaCode]++;
                                }
                                // Restarts the length scan from the longest candidate on the
                                // remaining text.
                                break;
                            }
                        }
                    }
                }
            }
            // On a failed parse the shared static zero array itself is returned, not a copy, so
            // callers must not write into it.
            return parseFormulaOrPartOfFormula ? codeExponents : _defaultCodeExponents;
        }

        /// <summary>
        /// Searches by name for namePrefUnit first, then for nameStorageUnit, and finally falls
        /// back to DefaultUnit, which is null when no default id is set.
        /// </summary>
        public Unit PreferredUnit(string namePrefUnit, string nameStorageUnit)
        {
            Unit preferredUnit = null;
            foreach (Unit unit in _units)
            {
                if (unit.Name == namePrefUnit)
                {
                    preferredUnit = unit;
                    break;
                }
            }
            if (preferredUnit == null)
            {
                foreach (Unit unit in _units)
                {
                    if (unit.Name == nameStorageUnit)
                    {
                        preferredUnit = unit;
                        break;
                    }
                }
            }
            if (preferredUnit == null) { preferredUnit = DefaultUnit; }
            return preferredUnit;
        }

        /// <summary>
        /// Returns the first unit whose scale factor, offset and DbRef all equal the given unit's,
        /// or null if none does; names are not compared.
        /// </summary>
        public Unit UnitSearchCompareData(Unit unitCompare)
        {
            foreach (Unit unit in _units)
            {
                if (unit.ScaleFactor == unitCompare.ScaleFactor && 
                    unit.Offset == unitCompare.Offset && 
                    unit.DbRef == unitCompare.DbRef )
                {
                    return unit;
                }
            }
            return null;
        }

        /// <summary>
        /// Makes sure the dimension has a default unit. An existing Default flag ends the check;
        /// otherwise the first unit is promoted. An empty collection gets a new unit built from
        /// Formula, and the dimension is marked modified, which also marks Parent.
        /// </summary>
        public void Verify()
        {
            foreach (Unit unit in Units)
            {
                if (unit.Default)
                {
                    return;
                }
            }
            if (Units.Count > 0)
            {
                Unit unit = (Unit)Units.First();
                unit.Default = true;
                DefaultUnit = unit;
            }                
            else
            {
                if (Formula.ToLower() != "unknown")
                {
                    Add(new Unit(Formula, 1, 0, 1.0f, true));
                }
                else
                {
                    string formula = Name.Replace("Generated ", string.Empty);
                    Add(new Unit(Formula, 1, 0, 1.0f, true));
                }
                Modified = true;
                Logger.Text("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
            }                
        }

        internal static int NumberOfCodeExponents 
        {             
            // Fixed at ten. Every exponent array, loop bound and size check in the class uses it.
            get { return 10; } 
        }

        public string Signature
        {
            // Identity for log messages, such as -1:Name:code:[0,0,...], with the exponents joined
            // by commas.
            get { return string.Format("{0}:{1}:{2}:[{3}]", this.Id, this.Name, this.DimCode, string.Join(",", this.CodeExponents.Select(x => x.ToString()).ToArray())); }
        }
    }
}
