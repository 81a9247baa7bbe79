/*
 * Converts between the three forms a dimension takes: a ten-slot exponent array, a packed integer
 * dim code and a formula string built from unit symbols. A few special codes have fixed exponent
 * arrays and fixed formula text in static tables, and these are matched before the arithmetic in
 * each direction. Other codes pack exponent slots 0 to 8 as base-11 digits, each shifted by 5, so
 * only exponents from -5 to 5 fit and slot 9 is carried only through the special table. Formula
 * parsing splits on '/', reads each side with ParseFormulaOrPartOfFormula and subtracts the
 * denominator's exponents from the numerator's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CALDAZA.Common.UnitTableLibrary.Enums;

namespace CALDAZA.Common.UnitTableLibrary
{
    public partial class Dimension
    {
        /// <summary>
        /// Shared all-zero array. ParseFormulaOrPartOfFormula clones it as a starting value and
        /// returns it itself on failure.
        /// </summary>
        private static readonly int[] _defaultCodeExponents = (new int[NumberOfCodeExponents]);

        /// <summary>
        /// Checked before the base-11 encoding in both directions. DIMCODE_V2 and DIMCODE_V2A hold
        /// equal arrays, so encoding that array yields whichever of the two the enumeration reaches
        /// first.
        /// </summary>
        private static readonly IDictionary<ELSAVIO.Common.Enums.SpecialDimCodes, int[]> _dictionaryOfSpecialCodeExponents
            = new Dictionary<ELSAVIO.Common.Enums.SpecialDimCodes, int[]>
            {
                { ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_V2 , new int[] { 4, -6, 2, -2, 0, 0, 0, 0, 0, 0 }},
                { ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_V2A , new int[] { 4, -6, 2, -2, 0, 0, 0, 0, 0, 0 }},
                { ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_LOUDNESS      , new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 25 }},
                { ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_ACCELPSDSQRT          , new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 26 }},
                { ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_VOLTPSDSQRT       , new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 27 }}
            };

        public static readonly IDictionary<ELSAVIO.Common.Enums.SpecialDimCodes, string> dictionaryOfCodeExponentFormulas
            = new Dictionary<ELSAVIO.Common.Enums.SpecialDimCodes, string>
            {
                { ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_UNKNOWN,       "unknown" },
                { ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_V2, "kg2m4/s6A2" },
                { ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_V2A, "m4kg2/s6A2" },
                { ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_LOUDNESS,      "Sones" },
                { ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_ACCELPSDSQRT,          "(m/s2)/s½" },
                { ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_VOLTPSDSQRT,       "m2kg/s2½A" }
            };

        /// <summary>
        /// One symbol per exponent slot. FormulaFromCodeExponents writes these, and the parser
        /// reads them back through the reverse lookup below.
        /// </summary>
        private static readonly IDictionary<ELSAVIO.Common.Enums.ExponentialIndex, string> dictionaryOfCodeExponentUnits
            =new Dictionary<ELSAVIO.Common.Enums.ExponentialIndex, string>
            {
                { ELSAVIO.Common.Enums.ExponentialIndex.Length , "m" },
                { ELSAVIO.Common.Enums.ExponentialIndex.Time , "s" },
                { ELSAVIO.Common.Enums.ExponentialIndex.Mass , "kg" },
                { ELSAVIO.Common.Enums.ExponentialIndex.Current , "A" },
                { ELSAVIO.Common.Enums.ExponentialIndex.Temp , "K" },
                { ELSAVIO.Common.Enums.ExponentialIndex.LightInt , "cd" },
                { ELSAVIO.Common.Enums.ExponentialIndex.AmountSubst , "mol" },
                { ELSAVIO.Common.Enums.ExponentialIndex.PlaneAngle , "rad" },
                { ELSAVIO.Common.Enums.ExponentialIndex.SolidAngle , "sr" },
                { ELSAVIO.Common.Enums.ExponentialIndex.Strain , "e" }
            };

        private static readonly System.Linq.ILookup<string, ELSAVIO.Common.Enums.SpecialDimCodes> lookupDictionaryOfCodeExponentFormulas
            = dictionaryOfCodeExponentFormulas.ToLookup( x => x.Value, x => x.Key );

        /// <summary>
        /// Reverse map from symbol to slot. As an ILookup, Contains and the indexer do not throw
        /// for text that is not a symbol.
        /// </summary>
        private static readonly System.Linq.ILookup<string, ELSAVIO.Common.Enums.ExponentialIndex> lookupDictionaryOfCodeExponentUnits
            = dictionaryOfCodeExponentUnits.ToLookup( x => x.Value, x => x.Key );

        /// <summary>
        /// Special codes take their text from the formula table; any other code is unpacked into
        /// exponents and written out as symbols.
        /// </summary>
        public static string FormulaFromCode(int code, string formulaFallback)
        {
            string formula = formulaFallback;
            // special case of defined code for unit and field type
            if ( dictionaryOfCodeExponentFormulas.ContainsKey((ELSAVIO.Common.Enums.SpecialDimCodes)code) )
            {
                formula = dictionaryOfCodeExponentFormulas[(ELSAVIO.Common.Enums.SpecialDimCodes)code];
            }
            else if (code == (int)ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_UNKNOWN)
            {
                formula = dictionaryOfCodeExponentFormulas[(ELSAVIO.Common.Enums.SpecialDimCodes)code];
            }
            else
            {
                formula = FormulaFromCodeExponents( CodeExponentsFromCode( code ), false );
            }
            return formula;
        }

        public static string FormulaFromCodeExponents(int[] codeExponents, bool isUnknown)
        {
            string formula = "unknown";
            if (!isUnknown)
            {
                // An exponent of 25 in slot 9 matches the loudness entry and returns its fixed
                // text instead of symbols.
                if ( codeExponents[9] == 25 )
                {
                    dictionaryOfCodeExponentFormulas.TryGetValue( ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_LOUDNESS, out formula );
                }
                else
                {
                    // Positive exponents go to the numerator and negative ones to the denominator
                    // in slot order, and 1 and -1 are written without digits. So 1 under m and -2
                    // under s give m/s2, and all zeros give 1.
                    var nominator = new StringBuilder();
                    var denominator = new StringBuilder();
                    for (var index = 0; index < NumberOfCodeExponents; index++)
                    {
                        if (codeExponents[index] > 0)
                        {
                            nominator.Append(dictionaryOfCodeExponentUnits[(ELSAVIO.Common.Enums.ExponentialIndex)index]);
                            if (codeExponents[index] > 1)
                            {
                                nominator.AppendFormat("{0}", codeExponents[index]);
                            }
                        }
                        else if (codeExponents[index] < 0)
                        {
                            denominator.Append(dictionaryOfCodeExponentUnits[(ELSAVIO.Common.Enums.ExponentialIndex)index]);
                            if (codeExponents[index] < -1)
                            {
                                denominator.AppendFormat("{0}", codeExponents[index] * -1);
                            }
                        }
                    }
                    if (nominator.Length == 0)
                    {
                        nominator.Append("1");
                    }
                    if (denominator.Length == 0)
                    {
                        formula = nominator.ToString();
                    }
                    else
                    {
                        formula = nominator.ToString() + "/" + denominator.ToString();
                    }
                }
            }
            return formula;
        }

        public static void CodeAndCodeExponentsFromFormula(string formula, out int code, out int[] codeExponents)
        {
            codeExponents = CodeExponentsFromFormula(formula);
            code = DimCodeFromCodeExponents(codeExponents);
        }

        public static int DimCodeFromFormula (string formula)
        {
            return DimCodeFromCodeExponents( CodeExponentsFromFormula( formula ) );
        }

        /// <summary>
        /// Only the first two parts split on '/' are used, and the split drops empty parts. Trace
        /// of 1/s: the numerator 1 parses to zeros, s gives 1 in the s slot, and the subtraction
        /// leaves -1 there.
        /// </summary>
        public static int[] CodeExponentsFromFormula(string formula)
        {
            int[] codeExponents = new int[NumberOfCodeExponents];
            int[] codeExponents_invert = null;
            int[] codeExponents_normal = null;
            string[] subFormulas = formula.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (subFormulas.Length > 0) { codeExponents_normal = ParseFormulaOrPartOfFormula(subFormulas[0]); }
            if (subFormulas.Length > 1) { codeExponents_invert = ParseFormulaOrPartOfFormula(subFormulas[1]); }
            if (subFormulas.Length > 1)
            {
                codeExponents = CodeExponentsOp(codeExponents_normal, codeExponents_invert, Substract_);
            }
            else
            {
                // With no parts at all, as for empty text, the zero array created above is
                // returned.
                codeExponents = codeExponents_normal ?? codeExponents;
            }
            return codeExponents;
        }

        public static int DimCodeFromCodeEnum(ELSAVIO.Common.Enums.SpecialDimCodes code)
        {
            return Convert.ToInt32(code);
        }

        /// <summary>
        /// Throws unless the array has exactly ten slots. Slots 8 down to 0 become base-11 digits
        /// with slot 0 least significant, each shifted by 5 into 0..10. All zeros give 1178973845,
        /// and a 1 in slot 0 alone gives 1178973846. Any value in slots 0 to 8 outside -5..5 gives
        /// the unknown code instead.
        /// </summary>
        public static int DimCodeFromCodeExponents(int[] codeExponents)
        {
            int dimCode;
            if (codeExponents.Length != NumberOfCodeExponents)
            {
                throw new DimensionInvalidCodeExponentsSizeException("Code exponents array must have size " + NumberOfCodeExponents);
            }
            foreach (var item in _dictionaryOfSpecialCodeExponents)
            {
                if ( CodeExponentsEqual( item.Value, codeExponents ) )
                {
                    return (int)item.Key;
                }
            }
            dimCode = 0;
            long backwardsIndex = 8;
            while (backwardsIndex >= 0)
            {
                if (codeExponents[backwardsIndex] < -5 || codeExponents[backwardsIndex] > 5)
                {
                    dimCode = DimCodeFromCodeEnum (ELSAVIO.Common.Enums.SpecialDimCodes.DIMCODE_UNKNOWN);
                    break;
                }
                dimCode = dimCode * 11 + codeExponents[backwardsIndex] + 5;
                backwardsIndex--;
            }
            return dimCode;
        }

        /// <summary>
        /// Reverses the packing: slot 0 is code % 11 - 5, then the code is divided by 11 for the
        /// next slot. So 1178973846 gives 1 in slot 0 and 0 elsewhere, and slot 9 stays 0. A
        /// special code returns the table's own array, not a copy.
        /// </summary>
        public static int[] CodeExponentsFromCode(int code)
        {
            int[] codeExponents = new int[NumberOfCodeExponents];
            if ( _dictionaryOfSpecialCodeExponents.ContainsKey( (ELSAVIO.Common.Enums.SpecialDimCodes)code ) )
            {
                codeExponents = _dictionaryOfSpecialCodeExponents[ (ELSAVIO.Common.Enums.SpecialDimCodes)code ];
            }
            else
            {
                int f1 = code;
                for (long code_index = 0; code_index <= 8; code_index++)
                {
                    codeExponents[code_index] = f1 % 11 - 5;
                    f1 /= 11;
                }
            }
            return codeExponents;
        }
    }
}
