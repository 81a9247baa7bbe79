using System;
using System.Runtime.InteropServices;
using libunits;
using CALDAZA.Common.UnitTableLibrary;
using ELSAVIO.Common.Logging;

namespace sylaZo
{
  [Guid("A09C55FE-9219-4B80-83D7-AFF24A74149E")]
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.AutoDispatch)]
  public class DimensionWrapper : libunits.IDimension
  {
    #region no wrapper
    public int DatabaseId { get => (int)dimension.Id; set => dimension.Id = value; }
    public object DefaultUnit { get; set; }
    public int dimCode { get; set; }
    public int DimFlags { get => (int)dimension.DimensionFlag; set => dimension.DimensionFlag = (ELSAVIO.Common.Enums.DimensionFlags)value; }
    public object Parent
    {
      get { throw new NotImplementedException(); }
      set { throw new NotImplementedException(); }
    }
    public Object Units
    {
      get { throw new NotImplementedException(); }
      set { throw new NotImplementedException(); }
    }

    public DimensionWrapper()
    {

    }

    const string LOUDNESS_FORMULA = "Sones";
    const string ACCELPSDSQRT_FORMULA = "(m/s2)/s½";
    const string VOLTPSDSQRT_FORMULA = "m2kg/s2½A";

    #endregion wrapper


    CALDAZA.Common.UnitTableLibrary.Dimension dimension;
    libunits.IUnit libUnit;
    private string lastPrefUnit;
    private string lastStorageUnit;

    public DimensionWrapper(CALDAZA.Common.UnitTableLibrary.Dimension dimension)
    {
      this.dimension = dimension;
      // With a null dimension, dimCode and DefaultUnit keep their default values, and members that
      // forward to dimension throw when used.
      if (this.dimension == null) return;
      dimCode = this.dimension.DimCode;
      object pd = null;
      try
      {
        // The default unit is built late-bound via ProgID; if any step fails the error is only
        // logged, and DefaultUnit may be null or partly filled.
        Type oType = Type.GetTypeFromProgID("mm_office.server_unit");
        if (oType == null)
          throw new InvalidComObjectException(String.Format("mm_office.server_unit: type can not be validated"));
        pd = Activator.CreateInstance(oType);
        pd.GetType().InvokeMember("DbRef", System.Reflection.BindingFlags.SetProperty, null, pd, new object[] { dimension.DefaultUnit.DbRef });
        pd.GetType().InvokeMember("Default", System.Reflection.BindingFlags.SetProperty, null, pd, new object[] { dimension.DefaultUnit.Default });
        pd.GetType().InvokeMember("Modified", System.Reflection.BindingFlags.SetProperty, null, pd, new object[] { dimension.DefaultUnit.Modified });
        pd.GetType().InvokeMember("Name", System.Reflection.BindingFlags.SetProperty, null, pd, new object[] { dimension.DefaultUnit.Name });
        pd.GetType().InvokeMember("Offset", System.Reflection.BindingFlags.SetProperty, null, pd, new object[] { dimension.DefaultUnit.Offset });
        pd.GetType().InvokeMember("ScaleFactor", System.Reflection.BindingFlags.SetProperty, null, pd, new object[] { dimension.DefaultUnit.ScaleFactor });
        // The COM unit keeps a back-reference to this wrapper as its parent.
        pd.GetType().InvokeMember("Parent", System.Reflection.BindingFlags.SetProperty, null, pd, new object[] { this });
      }
      catch (Exception exc)
      {
        Logger.Error(exc, 92, ".ctor");
      }

      this.DefaultUnit = pd;
    }

    public bool Modified { get => dimension.Modified; set => dimension.Modified = value; }
    public string Formula { get => dimension.Formula; set => dimension.Formula = value; }
    public string Name { get => dimension.Name; set => dimension.Name = value; }
    public bool IsUnknown { get; set; }

    public CDimension Clone()
    {
      throw new NotImplementedException();
    }

    public Object div(Object pDimDiv)
    {
      throw new NotImplementedException();
    }

    public void GetDim(out short m, out short s, out short kg, out short A, out short K, out short cd, out short mol, out short rad,
        out short e)
    {
      var dims = new short[10];
      m = 0;
      s = 0;
      kg = 0;
      A = 0;
      K = 0;
      cd = 0;
      mol = 0;
      rad = 0;
      e = 0;
    }

    private int ExtendedDimCode(string formula)
    {
      // Two orderings of the same formula map to one code; these special formulas bypass the
      // exponent encoding because ComputeDimCode cannot express them.
      if (formula == "kg2m4/s6A2") return -294967295;//equal to ANTSQRT_DIMCODE
      if (formula == "m4kg2/s6A2") return -294967295;//equal to ANTSQRT_DIMCODE
      if (formula == LOUDNESS_FORMULA) return -294967291; //equal to ALASSTUFE_DIMCODE
      if (formula == ACCELPSDSQRT_FORMULA) return -294967281;//equal to SPUANFORD_DIMCODE
      if (formula == VOLTPSDSQRT_FORMULA) return -294967280;//equal to SPUVOLTA_DIMCODE
      return GenerateDimCode(formula);
    }

    public int GenerateDimCode(string formula)
    {
      int[] exponents;
      // Returned when the formula is empty; unchecked keeps the literal as written.
      if (!AnalyzeString(formula, out exponents)) return unchecked(-294967296);//equal to UNKNOWN DIMCODE
      return ComputeDimCode(exponents);
    }

    public bool AnalyzeString(string formula, out int[] exponents)
    {
      //local fields
      int exponentsIndex;
      // One slot per base symbol in the order of AnalyzeCharArray: m, s, kg, A, K, cd, mol, rad,
      // e.
      exponents = new int[9];
      for (int i = 0; i < 9; i++)
      {   //initialize the exponents array
        exponents[i] = 0;
      }

      //split formula into parts within the first loop a part can be for instance "m2kg"
      string[] parts = formula.Split('/');

      exponentsIndex = -1;  //number of the object accessed in exponents

      // Checked after Split, so an empty formula still yields one empty part before returning
      // false.
      if (formula.Length == 0) return false;       //empty string
      // A dimensionless "1" returns all-zero exponents, which ComputeDimCode turns into the
      // all-fives code.
      if (formula == "1") return true;

      //loop trough individual parts
      bool upperPart = true;
      // Only the text before the first '/' counts as numerator; every later part gives negative
      // exponents, so "m/s/s" gives s an exponent of -1, not -2, since the later part overwrites
      // it.
      bool firstPart = true;
      for (int partCounter = 0; partCounter < parts.Length; partCounter++)
      {
        string temps = "";   //temporary string for the building of the s.i. units (s = s.i. unit like kg)
        bool charsLeft = true;

        //loop trough individual parts of the upper and lower part of the string.
        //eg. kg2m2/s1*A3= > length-loop= 3; ("kg2m2", "s1" and "A3" are these parts)
        for (int formulaCharCounter = 0; formulaCharCounter < parts[partCounter].Length; formulaCharCounter++)
        {
          if (upperPart)
          {            //if the string is the upper part..
            // Marks the last character so GetExponent does not read past the end of the part.
            if (formulaCharCounter == (parts[partCounter].Length - 1)) charsLeft = false;
            PushChar(ref temps, parts[partCounter][formulaCharCounter]);   //push the signs of the string one after another into a string up to the exponent (eg change "k" + "g" to "kg", "kg2" to "k" + "g" = "kg" + "2" etc.)

            bool match;
            AnalyzeCharArray(temps, out match, out exponentsIndex);
            // An "m" that starts "mol" is read on to "mol".
            if (match && string.CompareOrdinal(parts[partCounter], formulaCharCounter, "mol", 0, 3) == 0) match = false;
            if (match)
            {      //AnalyzeCharArray evaluates whether an exponents-field of a characteristic has been found
              // The returned flag is false when a digit follows, which makes the next loop pass
              // skip that digit instead of adding it to temps. Only one digit is read, so
              // exponents above 9 are not supported.
              exponents[exponentsIndex] = GetExponent(firstPart, formulaCharCounter, charsLeft, parts[partCounter], out upperPart);    //GetExponent provides the correct exponent (negative exponents can be found in Part[0]!)
              temps = "";    //clean the temporary string to build the next s.i. unit
            }
          }
          else upperPart = true;     //this command prevents that the artithmetical sign after the (alone!) exponent is included in the temporary string (without this command the sign appears in the next s.i. unit, eg. km2/s3 results in an m unit, e.g. "m/s" instead of "m/m3/s3"
        }
        firstPart = false;
      }
      return true;        //evaluation complete.
    }


    public void PushChar(ref string temps, char newChar)
    {
      temps = temps + newChar;
    }

    public void AnalyzeCharArray(string temps, out bool match, out int exponentsIndex)
    {
      match = false;
      exponentsIndex = -1;      //if -1 nothing has been found

      switch (temps)
      {
        case "m":
          exponentsIndex = 0;
          break;
        case "s":
          exponentsIndex = 1;
          break;
        case "kg":
          exponentsIndex = 2;
          break;
        case "A":
          exponentsIndex = 3;
          break;
        case "K":
          exponentsIndex = 4;
          break;
        case "cd":
          exponentsIndex = 5;
          break;
        case "mol":
          exponentsIndex = 6;
          break;
        case "rad":
          exponentsIndex = 7;
          break;
        case "e":
          exponentsIndex = 8;
          break;
      }
      if (exponentsIndex > -1) match = true;
    }
    /// <summary>
    /// Returns 1 (or -1 outside the numerator) unless a single digit follows the symbol;
    /// zeroExponent reports whether the next character still needs parsing.
    /// </summary>
    public int GetExponent(bool numerator, int index, bool charsLeft, string partString, out bool zeroExponent)
    {
      zeroExponent = true;
      int exponent = 1;    // start value of all exponents. Always false and can be reduced to two cases with the command below. Eg. km2/s5kg, s gives -exp:-1 and m gives exp: 1, only kg gives exp: 2

      if (charsLeft && char.IsNumber(partString, index + 1))
      {      //exponents can aslways be found behind the signs, since a number has to be entered into a database first
        zeroExponent = false;
        exponent = (int)char.GetNumericValue(partString[index + 1]);    //if there's a number the sign exponent is exchanged
      }
      if (!numerator) return -exponent;
      return exponent;

    }

    /// <summary>
    /// Encodes each exponent offset by 5 as a base-11 digit, so exponents from -5 to 5 round-trip.
    /// Example: m/s2 gives m=1, s=-2, others 0: (6)+(3*11)+5*(121+1331+...+11^8).
    /// </summary>
    public int ComputeDimCode(int[] exponents)
    {
      int resultInTheSense_of_dimCode = 0;

      for (int i = 0; i < exponents.Length; i++)
      {
        // Math.Pow returns a double; values near 11^8 stay exact before the int cast.
        resultInTheSense_of_dimCode += (int)((exponents[i] + 5) * Math.Pow(11.0f, Convert.ToDouble(i)));
      }

      return resultInTheSense_of_dimCode;
    }

    public object mul(object pDimMul)
    {
      throw new NotImplementedException();
    }

    public object power(int lVal)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Get the unit with the given prefered unit
    /// </summary>
    /// <param name="bstrPrefUnit">Pref unit string</param>
    /// <param name="brstStorageUnit">Storage unit string</param>
    /// <returns></returns>
    public object PreferredUnit(string bstrPrefUnit, string brstStorageUnit) //returns CUnit
    {
      // Caches the last result; repeated calls with the same pair return the same COM object, and
      // any other pair replaces the cache.
      if (lastPrefUnit == bstrPrefUnit && lastStorageUnit == brstStorageUnit && libUnit != null) return libUnit;

      // Creates the COM unit object by its CLSID; this throws if the class is not registered.
      libUnit = (libunits.IUnit)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("34DA2032-E67F-4970-96A5-BEB404902327")));
      var unit = dimension.PreferredUnit(bstrPrefUnit, brstStorageUnit);
      libUnit.DbRef = unit.DbRef;
      libUnit.Default = unit.Default;
      libUnit.Modified = unit.Modified;
      libUnit.Name = unit.Name;
      libUnit.Offset = unit.Offset;
      // The parent dimension is wrapped anew on every uncached call.
      libUnit.Parent = new DimensionWrapper(unit.Parent);
      libUnit.ScaleFactor = unit.ScaleFactor;

      lastPrefUnit = bstrPrefUnit;
      lastStorageUnit = brstStorageUnit;

      return libUnit;
    }

    public void SetDim(short m, short s, short kg, short A, short K, short cd, short mol, short rad, short e)
    {
      throw new NotImplementedException();
    }

    public object sqrt()
    {
      throw new NotImplementedException();
    }

    CDimension libunits.IDimension.Clone()
    {
      throw new NotImplementedException();
    }
  }
}
