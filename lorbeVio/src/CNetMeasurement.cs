using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using zalteNia;
using lorbeVio.Enums;
using CALDAZA.Common.UnitTableLibrary;
using CALDAZA.Common.Services.UnitTableSvc;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
    /// <summary>
    /// Provides datahandling of Measurements.
    /// </summary>
    [Serializable]
    [Guid("7CF6A941-AF52-444c-84EA-7D93FC6D3934")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public partial class CNetMeasurement : CNetBusinessObjectBase, INetMeasurement, INetBusinessObjectBase, INetSqlMeasurement,
        INetMeasurementStaticHeader, INetMeasurementHeaderMethods, INetDatabaseRowBusinessObject
    {
        #region Dictionaries
        private static readonly Dictionary<FunctionType, Tuple<FFTs, FunctionType>> FFTDirectionAndResultType =
            new Dictionary<FunctionType, Tuple<FFTs, FunctionType>>
            {
                {FunctionType.FTYPE_SPECTRUM, new Tuple<FFTs, FunctionType>(FFTs.IDirection, FunctionType.FTYPE_TIME)},
                {FunctionType.FTYPE_SPECTRUM2, new Tuple<FFTs, FunctionType>(FFTs.IDirection, FunctionType.FTYPE_TIME)},
                {FunctionType.FTYPE_TIME_FFT, new Tuple<FFTs, FunctionType>(FFTs.DDirection, FunctionType.FTYPE_SPECTRUM)},
                {FunctionType.FTYPE_TIME, new Tuple<FFTs, FunctionType>(FFTs.DDirection, FunctionType.FTYPE_SPECTRUM2)},
            };

        private static Dictionary<WindowType, Tuple<float, float>> WindowParameters = new Dictionary
            <WindowType, Tuple<float, float>>
        {
            {WindowType.WIN_HAMMING, new Tuple<float, float>(.54f, .46f)},
            {WindowType.WIN_HANNING, new Tuple<float, float>(.5f, .5f)},
            {WindowType.WIN_UNIFORM, new Tuple<float, float>(1, 0)},
            {WindowType.WIN_BLACKMAN, new Tuple<float, float>(.355768f, .487396f)}
        };
        #endregion Dictionaries

        #region Dictionaries with lambda expressions

        /// <summary>
        /// Dictionary containing a key and a corresponding method to set dimension attributes for a given computation for y dimension.
        /// </summary>
        private static readonly Dictionary<Computation, Func<List<int>, List<int>, object, List<int>>>
            CalculateCodesFromYDimension =
                new Dictionary<Computation, Func<List<int>, List<int>, object, List<int>>>
                {
                    {Computation.Concatenation, Codes4Multiply},
                    {Computation.ComplexConjugate, CodesAllZero},
                    {Computation.ComplexLinearCombination, CodesAllZero},
                    {Computation.FFT, Codes4FFT},
                    {Computation.FrequencyResponseFunction, Codes4FrequencyResponseFunction},
                    {Computation.IntegrateJWN, Codes4IntegrateJWN},
                    {Computation.Invert, Codes4Invert},
                    {Computation.MinMax, CodesAllZero},
                    {Computation.Sqrt, CodesAllZero},
                    {Computation.Multiply, Codes4Multiply},
                    {Computation.PowerSpectrumDensity, Codes4PowerSpectrumDensityYDimension},
                    {Computation.SumIntegrateDifferentiate, Codes4SumIntegrateDifferentiate},
                    {Computation.Divide, Codes4Divide}
                };


        /// <summary>
        /// Dictionary containing a key and a corresponding method to set dimension attributes for a given computation for x dimension.
        /// </summary>
        private static readonly Dictionary<Computation, Func<List<int>, List<int>, object, List<int>>>
            CalculateCodesFromXDimension
                =
                new Dictionary<Computation, Func<List<int>, List<int>, object, List<int>>>
                {
                    {Computation.FFT, Codes4FFT},
                    {Computation.PowerSpectrumDensity, Codes4PowerSpectrumDensityXDimension},
                };

        /// <summary>
        /// Returns the smaller number of file samples of both measurements.
        /// </summary>
        private static Func<INetMeasurement, INetMeasurement, int> MinimumFileSamples =
            (x, y) => Math.Min(x.FileSamples, y.FileSamples);
        #region Axis Type Funcs
        private static Func<INetMeasurement, bool> IsXAxisEquidistantOrArbitrary =
            (x) => x.XAxisType == AxisType.AXIS_EQUIDISTANT || x.XAxisType == AxisType.AXIS_ARBITRARY;

        private static Func<INetMeasurement, bool> IsXAxisEquidistant = (x) => x.XAxisType == AxisType.AXIS_EQUIDISTANT;
        /// <summary>
        /// LOGAR counts as arbitrary here but not in IsXAxisEquidistantOrArbitrary.
        /// </summary>
        private static Func<INetMeasurement, bool> IsXAxisArbitrary =
            (x) => x.XAxisType == AxisType.AXIS_ARBITRARY || x.XAxisType == AxisType.AXIS_LOGARITHMIC;
        #endregion Axis Type Funcs

        #region FFT and Window Funcs

        /// <summary>
        /// A function type that is not in the table throws KeyNotFoundException.
        /// </summary>
        private static Func<FunctionType, Tuple<FFTs, FunctionType>> GetFFTDirectionAndResultType =
            (x) => FFTDirectionAndResultType[x];

        /// <summary>
        /// The window height scales the first coefficient. Example: HANNING with height 2 gives 1.
        /// </summary>
        private static Func<WindowType, float, float> TheWindowHeight = (aWindowType, aWindowHeight) =>
            (WindowParameters[aWindowType].Item1 * aWindowHeight);

        /// <summary>
        /// RECTANGULAR gives sqrt(1/1) = 1. Other windows give sqrt(a0² + 2·a1²); for HANNING that
        /// is sqrt(0.25 + 0.5) ≈ 0.866. A window not in the table throws.
        /// </summary>
        private static Func<WindowType, float> TheBandWidthCorrectionFactor = (aWindowType) =>
            (float)Math.Sqrt(aWindowType == WindowType.WIN_UNIFORM
                ? 1d / WindowParameters[aWindowType].Item1
                : (WindowParameters[aWindowType].Item1 * WindowParameters[aWindowType].Item1 +
                   2 * WindowParameters[aWindowType].Item2 * WindowParameters[aWindowType].Item2));
        #endregion FFT and Window Funcs

        /// <summary>
        /// Returns true if one of both measurements is complex.
        /// </summary>
        private static Func<INetMeasurement, INetMeasurement, bool>
            IsComplex = (x, y) => x.Complex || y.Complex;
        #endregion Dictionaries with lambda expressions

        #region Fields
        private const int _DATATABLE_MEASUREMENTS_VERSION1 = 20140113;
        private bool deleted;
        public long flags;
        [NonSerialized] private UnitTableService unitTableService;
        private string workspaceName;
        private const int VERSION_SHM_ID = 20130422;
        private static List<double> WeightFrequency;
        private static List<double> WeightTypeA;
        private static List<double> WeightTypeB;
        private static List<double> WeightTypeC;
        private static List<double> WeightTypeD;
        private static List<double> WeightTypeZ;
        #endregion Fields

        #region voids and methods for calculation of dimensions
        /// <summary>
        /// Caclulates the adaption of the dimensions by argument 'aComputation'.
        /// Use unittableservice to add a new dimension if needed.
        /// </summary>
        private void AdaptDimension(Computation aComputation, INetMeasurement otherMeasurement = null,
            SumOrDifference sumOrDifference = SumOrDifference.None)
        {
            if (aComputation == Computation.FFT)
            {
                AdaptXDimension(lorbeVio.Enums.Computation.FFT);
            }
            else if (aComputation == Computation.PowerSpectrumDensity)
            {
                // Without a second measurement, the power spectrum density combines this
                // measurement with itself, which squares the y dimension.
                if (otherMeasurement == null) otherMeasurement = this;
                AdaptYDimension4PSD(otherMeasurement);
            }
            else if (aComputation == Computation.SumIntegrateDifferentiate)
            {
                // Sum, integrate and differentiate combine the y codes with the other
                // measurement's x dimension, not its y dimension. otherMeasurement must not be
                // null here.
                AdaptYDimension(aComputation, otherDimensionFormula: otherMeasurement.XDimension,
                    sumOrDifference: sumOrDifference);
            }
            else
            {
                if (otherMeasurement == null)
                {
                    // The formula "1" is passed as a dimensionless partner, so single-operand
                    // computations still get a valid second list of codes.
                    AdaptYDimension(aComputation, otherDimensionFormula: "1");
                }
                else
                {
                    AdaptYDimension(aComputation, otherDimensionFormula: otherMeasurement.YDimension,
                        sumOrDifference: sumOrDifference);
                }
            }
        }
        private void AdaptYDimension(Computation aComputation, string otherDimensionFormula = "1", SumOrDifference sumOrDifference = SumOrDifference.None)
        {
            // do nothing if... 
            if ((aComputation & (Computation.ComplexConjugate | Computation.ComplexLinearCombination |
                 Computation.FrequencyResponseFunction | Computation.IntegrateJWN | Computation.Invert |
                 Computation.Multiply | Computation.SumIntegrateDifferentiate | Computation.Divide)) == 0)
                return;

            // get dimensions
            Dimension lDimension = UnitTableService.Dimensions().GetDimensionByFormula(YDimension);
            bool lIsUnknown = true;
            List<int> lCodes = null;
            if (lDimension != null)
            {
                lIsUnknown = lDimension.IsUnknown;
                // Only the first ten code exponents take part in every calculation. Index 8 is
                // cleared by CodesSpecifics and index 9 is handled by StrainExponent.
                lCodes = lDimension.CodeExponents.ToList().GetRange(0, 10);
            }
            Dimension lOtherDimension = UnitTableService.Dimensions().GetDimensionByFormula(otherDimensionFormula);
            bool lOtherIsUnknown = true;
            List<int> lCodesOther = null;
            if (lOtherDimension != null)
            {
                lOtherIsUnknown = lOtherDimension.IsUnknown;
                lCodesOther = lOtherDimension.CodeExponents.ToList().GetRange(0, 10);
            }

            // An unknown or unresolved dimension on either side leaves YDimension unchanged, so
            // the result keeps the input's dimension text.
            if (lIsUnknown)
            {
                return;
            }
            if (lOtherIsUnknown)
            {
                return;
            }

            if (CalculateCodesFromYDimension.ContainsKey(aComputation))
            {
                // The delegates change the lists they are given in place, so lCodes and
                // lCodesOther must be fresh copies. ToList on CodeExponents provides that.
                lCodes = CalculateCodesFromYDimension[aComputation](lCodes, lCodesOther, sumOrDifference);
            }
            else
            {
                // A computation that passes the bit-mask filter but has no entry in the map is
                // logged and leaves the dimension unchanged.
                Logger.Warn(string.Format("Operation {0}: No method to calculate dimension codes.", aComputation));
                return;
            }
            // sets YDimension
            var lAddedDimension = UnitTableService.Dimensions().Add(new Dimension(UnitTableService.UnitTable(), lCodes.ToArray()));
            // If the unit table refuses the new dimension, YDimension keeps its old formula.
            if (lAddedDimension != null) YDimension = lAddedDimension.Formula;
        }

        /// <summary>
        /// Adapts the y dimension for a power spectrum density:
        /// the y codes of this and the other measurement are added
        /// and the mean of the x codes of both measurements is subtracted.
        /// </summary>
        private void AdaptYDimension4PSD(INetMeasurement otherINetMeasurement)
        {
            // gets YDimension of this
            Dimension lDimension = UnitTableService.Dimensions().GetDimensionByFormula(YDimension);
            bool lIsUnknown = true;
            List<int> lCodes = null;
            if (lDimension != null)
            {
                lIsUnknown = lDimension.IsUnknown;
                lCodes = lDimension.CodeExponents.ToList().GetRange(0, 10);
            }

            Dimension lOtherDimension =
                UnitTableService.Dimensions().GetDimensionByFormula(otherINetMeasurement.YDimension);
            bool lOtherIsUnknown = true;
            List<int> lCodesOther = null;
            if (lOtherDimension != null)
            {
                lOtherIsUnknown = lOtherDimension.IsUnknown;
                lCodesOther = lOtherDimension.CodeExponents.ToList().GetRange(0, 10);
            }

            // The y dimensions of both measurements must be known before any codes are combined.
            // Otherwise YDimension is left unchanged.
            if (!lIsUnknown
                && !lOtherIsUnknown
               )
            {
                // do for y dimension
                for (int lCount = 0; lCount <= 9; lCount++)
                {
                    // Adding exponents multiplies the dimensions, so the y dimension becomes the
                    // product of this and the other y dimension before the x part is removed.
                    lCodes[lCount] = lCodes[lCount] + lCodesOther[lCount];
                }

                // gets XDimension of this
                lDimension = UnitTableService.Dimensions().GetDimensionByFormula(XDimension);
                lIsUnknown = true;
                List<int> lCodesX = null;
                if (lDimension != null)
                {
                    lIsUnknown = lDimension.IsUnknown;
                    lCodesX = lDimension.CodeExponents.ToList().GetRange(0, 10);
                }

                // gets XDimension of other
                lOtherDimension =
                    UnitTableService.Dimensions().GetDimensionByFormula(otherINetMeasurement.XDimension);
                lOtherIsUnknown = true;
                List<int> lCodesOtherX = null;
                if (lOtherDimension != null)
                {
                    lOtherIsUnknown = lOtherDimension.IsUnknown;
                    lCodesOtherX = lOtherDimension.CodeExponents.ToList().GetRange(0, 10);
                }

                if (!lIsUnknown
                    && !lOtherIsUnknown
                   )
                {
                    // add x dimension codes from both and divide by two
                    for (int lCount = 0; lCount <= 9; lCount++)
                    {
                        // Integer division truncates toward zero. Example: x codes 1 and 0 give (1
                        // + 0) / 2 = 0, so nothing is subtracted; x codes -1 and -1 give -1, so 1
                        // is added.
                        lCodes[lCount] = lCodes[lCount] - ((lCodesX[lCount] + lCodesOtherX[lCount]) / 2);
                    }
                    // The strain exponent is kept here, not evaluated, so code 9 comes out as the
                    // sum of both y codes minus the x mean.
                    CodesSpecifics(lCodes, false);
                    // set YDimension of this
                    lDimension = UnitTableService.Dimensions().Add(new Dimension(UnitTableService.UnitTable(), lCodes.ToArray()));
                }
            }

            // An unknown or missing x or y dimension on either side leaves YDimension unchanged. A
            // new dimension without a default unit leaves the units empty.
            if (lIsUnknown || lOtherIsUnknown) return;
            YDimension = lDimension.Formula;
            UnitY = lDimension.DefaultUnit?.Name ?? string.Empty;
            StorageUnitY = lDimension.DefaultUnit?.Name ?? string.Empty;
        }

        /// <summary>
        /// sets the XDimension according to the computation. 
        /// </summary>
        private void AdaptXDimension(Computation aComputation)
        {
            // do nothing if... 
            if ((aComputation & Computation.FFT) == 0)
                return;
            Dimension lDimension = UnitTableService.Dimensions().GetDimensionByFormula(XDimension);
            if (lDimension != null)
            {
                bool lIsUnknown = lDimension.IsUnknown;
                if (!lIsUnknown)
                {
                    List<int> lCodes = lDimension.CodeExponents.ToList().GetRange(0, 10);
                    if (CalculateCodesFromXDimension.ContainsKey(aComputation))
                    {
                        lCodes = CalculateCodesFromXDimension[aComputation](lCodes, null, null);
                    }
                    // Code 8 is cleared after the computation-specific delegate runs, so the FFT x
                    // dimension never carries it, even if the delegate set it.
                    lCodes[8] = 0;
                    lDimension = UnitTableService.Dimensions().Add(new Dimension(UnitTableService.UnitTable(), lCodes.ToArray()));
                }
            }
            // If the x dimension is unknown, the unit table's own formula and default unit are
            // still written back. An x dimension missing from the unit table is left unchanged,
            // and a dimension without a default unit leaves the units empty.
            if (lDimension == null) return;
            XDimension = lDimension.Formula;
            UnitX = lDimension.DefaultUnit?.Name ?? string.Empty;
            StorageUnitX = lDimension.DefaultUnit?.Name ?? string.Empty;
        }
        #endregion voids to calculation of dimensions

        #region static methods to calculate codes from Y dimension
        /// <summary>
        /// negates the code exponents of the other dimension and multiplies both dimensions
        /// </summary>
        private static List<int> Codes4Divide(List<int> aListOfCodeExponents, List<int> aListOfCodeExponentsOther,
            object aSumOrDifferenceEnumOrAnExponet = null)
        {
            // This negates the caller's list in place, so the other list comes back changed after
            // the call.
            for (int i = 0; i < aListOfCodeExponentsOther.Count; i++)
            {
                aListOfCodeExponentsOther[i] *= -1;
            }
            return Codes4Multiply(aListOfCodeExponents, aListOfCodeExponentsOther);
        }

        private static List<int> Codes4Invert(List<int> aListOfCodeExponents, List<int> aListOfCodeExponentsOther,
            object aSumOrDifferenceEnumOrAnExponet = null)
        {
            for (int i = 0; i < aListOfCodeExponents.Count; i++)
            {
                aListOfCodeExponents[i] *= -1;
            }
            return aListOfCodeExponents;
        }


        private static List<int> Codes4Multiply(List<int> aListOfCodeExponents, List<int> aListOfCodeExponentsOther,
            object aSumOrDifferenceEnumOrAnExponet = null)
        {
            for (int i = 0; i < aListOfCodeExponents.Count; i++)
            {
                aListOfCodeExponents[i] = aListOfCodeExponents[i] + aListOfCodeExponentsOther[i];
            }
            return CodesSpecifics(aListOfCodeExponents);
        }

        private static List<int> Codes4PowerSpectrumDensityYDimension(List<int> aListOfCodeExponents,
            List<int> aListOfCodeExponentsOther, object aSumOrDifferenceEnumOrAnExponet = null)
        {
            // y dimension: codes*secs
            for (int i = 0; i < aListOfCodeExponents.Count; i++)
            {
                // The exponents are multiplied element by element, not added, so any code that is
                // zero on either side becomes zero.
                aListOfCodeExponents[i] = aListOfCodeExponents[i] * aListOfCodeExponentsOther[i];
            }
            // Code 8 is cleared here and again in CodesSpecifics. Code 9 is taken from
            // StrainExponent before CodesSpecifics evaluates it a second time.
            aListOfCodeExponents[8] = 0;
            aListOfCodeExponents[9] = StrainExponent(aListOfCodeExponents);
            return CodesSpecifics(aListOfCodeExponents);
        }

        private static List<int> Codes4PowerSpectrumDensityXDimension(List<int> aListOfCodeExponents,
            List<int> aListOfCodeExponentsOther, object aSumOrDifferenceEnumOrAnExponet = null)
        {
            return CodesSpecifics(aListOfCodeExponents);
        }

        private static List<int> Codes4FrequencyResponseFunction(List<int> aListOfCodeExponents,
            List<int> aListOfCodeExponentsOther, object aSumOrDifferenceEnumOrAnExponet = null)
        {
            for (int i = 0; i < aListOfCodeExponents.Count; i++)
            {
                aListOfCodeExponents[i] = aListOfCodeExponents[i] - aListOfCodeExponentsOther[i];
            }
            return CodesSpecifics(aListOfCodeExponents, false);
        }

        private static List<int> Codes4SumIntegrateDifferentiate(List<int> aListOfCodeExponents,
            List<int> aListOfCodeExponentsOther, object aSumOrDifferenceEnumOrAnExponet = null)
        {
            // The cast fails unless the third argument is a boxed SumOrDifference. Difference
            // negates the other codes in place, so the result is this minus other.
            if ((SumOrDifference)aSumOrDifferenceEnumOrAnExponet == SumOrDifference.Difference)
            {
                for (int i = 0; i < aListOfCodeExponents.Count; i++)
                {
                    aListOfCodeExponentsOther[i] *= -1;
                }
            }
            for (int i = 0; i < aListOfCodeExponents.Count; i++)
            {
                aListOfCodeExponents[i] = aListOfCodeExponents[i] + aListOfCodeExponentsOther[i];
            }
            return CodesSpecifics(aListOfCodeExponents, false);
        }

        private static List<int> Codes4IntegrateJWN(List<int> aListOfCodeExponents, List<int> aListOfCodeExponentsOther,
        object aSumOrDifferenceEnumOrAnExponet = null)
        {
            // Code 7 is saved first and restored after adding, so it never takes part in this
            // combination.
            int lExponent7 = aListOfCodeExponents[7];
            // Only a boxed Int32 scales the other codes. A boxed enum leaves them unscaled, and a
            // null argument makes GetType throw.
            if (aSumOrDifferenceEnumOrAnExponet.GetType() == typeof(Int32))
            {
                int lNumber = (int)aSumOrDifferenceEnumOrAnExponet;
                for (int i = 0; i < aListOfCodeExponents.Count; i++)
                {
                    aListOfCodeExponentsOther[i] *= lNumber;
                }
            }
            for (int i = 0; i < aListOfCodeExponents.Count; i++)
            {
                aListOfCodeExponents[i] = aListOfCodeExponents[i] + aListOfCodeExponentsOther[i];
            }

            aListOfCodeExponents[7] = lExponent7;
            return CodesSpecifics(aListOfCodeExponents, false);
        }

        /// <summary>
        /// inverts all codeexponents of the x dimension, e.g. s becomes 1/s
        /// </summary>
        private static List<int> Codes4FFT(List<int> aListOfCodeExponents, List<int> aListOfCodeExponentsOther,
            object aSumOrDifferenceEnumOrAnExponet = null)
        {
            for (int i = 0; i < aListOfCodeExponents.Count; i++)
            {
                aListOfCodeExponents[i] *= -1;
            }
            return CodesSpecifics(aListOfCodeExponents,false);
        }

        /// <summary>
        /// dimension equal to 1
        /// </summary>
        private static List<int> CodesAllZero(List<int> aListOfCodeExponents, List<int> aListOfCodeExponentsOther,
            object aSumOrDifferenceEnumOrAnExponet = null)
        {
            for (int i = 0; i < aListOfCodeExponents.Count; i++)
            {
                aListOfCodeExponents[i] = 0;
            }
            return aListOfCodeExponents;
        }

        /// <summary>
        /// resets the horizontal code and, if requested, evaluates the strain reference exponent
        /// </summary>
        private static List<int> CodesSpecifics(List<int> aListOfCodeExponents, bool cancelOutStrainExponent = true)
        {
            // Code 8 is always reset to zero for every result that passes through here.
            aListOfCodeExponents[8] = 0; // horizontal wegen hilbert
            if (cancelOutStrainExponent)
            {
                aListOfCodeExponents[9] = StrainExponent(aListOfCodeExponents);
            }
            return aListOfCodeExponents;
        }
        #endregion static methods to calculate codes from Y dimension

        /// <summary>
        /// evaluate strain exponent
        /// </summary>
        private static int StrainExponent(List<int> aListOfCodeExponents)
        {
            // This is true if any code before code 9 is nonzero, so a strain code alone keeps it
            // false.
            bool hasExponentsOtherThanStrainExponent = aListOfCodeExponents.Take(9).Any(x => x != 0);

            // For code 9 equal to +1 or -1, the listed code 0 and code 1 patterns count as
            // strain-only, and code 9 is kept. Example: codes {1, 2, 0, ..., 1} keep 1.
            if (aListOfCodeExponents[9] == 1)
            {
                if ((aListOfCodeExponents[0] == 1
                     && aListOfCodeExponents[1] == 2
                     && aListOfCodeExponents[2] == -1)
                    || (aListOfCodeExponents[0] == 1
                        && aListOfCodeExponents[1] == 2)
                    || (aListOfCodeExponents[0] == -1
                        && aListOfCodeExponents[1] == 2
                        && aListOfCodeExponents[2] == -1)
                    || (aListOfCodeExponents[0] == -1
                        && aListOfCodeExponents[1] == -2
                        && aListOfCodeExponents[2] == 1)
                    || (aListOfCodeExponents[0] == 1
                        && aListOfCodeExponents[1] == -2)
                    || (aListOfCodeExponents[0] == 1
                        && aListOfCodeExponents[1] == -2
                        && aListOfCodeExponents[2] == 1)

                )
                {
                    hasExponentsOtherThanStrainExponent = false;
                }
            }
            if (aListOfCodeExponents[9] == -1)
            {
                if ((aListOfCodeExponents[0] == 1
                     && aListOfCodeExponents[1] == -2)
                    || (aListOfCodeExponents[0] == 1
                        && aListOfCodeExponents[1] == 2)
                   )
                {
                    hasExponentsOtherThanStrainExponent = false;
                }
            }

            // Code 9 survives only when codes 0 to 8 are zero or one of the patterns above
            // matches. Otherwise it is returned as 0.
            return hasExponentsOtherThanStrainExponent ? 0 : aListOfCodeExponents[9];
        }

        /// <summary>
        /// This method computes the sound pressure level.
        /// It is the root mean square normalized by a reference sound pressure value, which is typically 20E-6 (2E-5).
        /// It may be used for measurements of function type time with the x axis being a time axis.
        /// Only the target measurement will be modified in this method.
        /// The result is stored in YRealArray[FileSamples-1] of the target measurement and 
        /// displayed in a CParameter. The measurement other will not be modified in this method.
        ///    
        /// Using the wrong units for the method leads to wrong results (e.g. FUNCTIONTYPE: FUNC_SPEC requires units Hz and dB for the x and y axis, respectively).        
        /// </summary>
        private void ComputeOASPL()
        {
            if (FunctionType != FunctionType.FTYPE_TIME || XAxisType != AxisType.AXIS_EQUIDISTANT)
            {
                return;
            }

            float lReferencePressure = 2E-05f;
            float lOASPL = 0.0f;

            //Get reference pressure
            if (!String.IsNullOrEmpty(UnitY))
            {
                Unit lUnit = UnitTableService.Dimensions().GetUnitByName(UnitY);
                // The reference falls back to 2E-05 when UnitY is empty or unknown to the unit
                // table. A unit's DbRef of 0 would make the level infinite.
                lReferencePressure = (lUnit == null) ? lReferencePressure : lUnit.DbRef;
            }

            // The last sample is left out of the sum because it receives the result. This needs at
            // least one sample, or the index below is -1.
            for (int lCount = 0; lCount <= FileSamples - 2; lCount++)
            {
                lOASPL += YRealArray[lCount] * YRealArray[lCount];
            }
            // This is the root mean square of the summed samples. Example: samples 3 and 4 give
            // sqrt(25 / 2) ≈ 3.54.
            lOASPL = (float)Math.Sqrt(lOASPL / Math.Max(FileSamples - 1, 1));

            // A zero sum gives log10(0), so the level becomes negative infinity and is stored as
            // text.
            float lSoundPressureLevel = 20.0f * (float)Math.Log10(lOASPL / lReferencePressure);
            YRealArray[FileSamples - 1] = lOASPL;
            //set result
            CNetParameter lParameter = new CNetParameter
            {
                Name = "OASPL",
                Value = lSoundPressureLevel.ToString()
            };
            object oParameter = lParameter;
            object iIndex = Type.Missing;
            Parameters.Add(ref oParameter, ref iIndex, ref iIndex, ref iIndex);

        }
        /// <summary>
        /// Sets the function type (unless unknown), the size and the complex flag of this measurement.
        /// </summary>
        /// <param name="aFunctionType"></param>
        private void AdaptHeaderCommon(FunctionType aFunctionType)
        {
            // FUNC_UNKNOWN is ignored so that it does not overwrite the current function type.
            FunctionType = aFunctionType == FunctionType.FTYPE_UNKNOWN ? FunctionType : aFunctionType;
            Size = FileSamples;
            Complex = (YImagArray != null) ? true : false;
        }

        /// <summary>
        /// Computes the conjugated complex of this measurement file.
        /// The conjugate of a complex number is obtained by changing the sign of its imaginary part. 
        /// All metadata and the complete measurement header of this will remain unmodified.
        /// </summary>
        /// <returns>
        /// INetMeasurement Conjugate ()
        /// </returns>
        public INetMeasurement Conjugate()
        {
            return CalcComplexConjugate();
        }

        public INetMeasurement CalcComplexConjugate()
        {
            if (Complex)
            {
                for (int lCount = 0; lCount < FileSamples; lCount++)
                {
                    // This negates the imaginary part in place and returns this instance, not a
                    // copy.
                    YImagArray[lCount] = (-1) * YImagArray[lCount];
                }
            }
            return this;
        }
        #region CopyFunctions

        /// <summary>
        /// Linearcombination of complex measurement with factors factor4This and factor4RealAndImaginaryParts. 
        /// f(x) = YRealArray*factor4This + fRealPart*factor4RealAndImaginaryParts +i*(YImagArray*factor4This + fImaginaryPart*factor4RealAndImaginaryParts).
        /// </summary>
        public INetMeasurement ComplexLinearCombination(float[] fRealPart, float[] fImaginaryPart, float factor4This, float factor4RealAndImaginaryParts)
        {
            // lin(a,this,b,other);
            for (int lCount = 0; lCount < FileSamples; lCount++)
            {
                // fRealPart must hold at least FileSamples values, or indexing throws.
                YRealArray[lCount] = YRealArray[lCount] * factor4This + fRealPart[lCount] * factor4RealAndImaginaryParts;
            }

            // The imaginary part is combined only when the array lengths match exactly. Otherwise
            // it keeps its old values while the real part is already changed.
            if (Complex && fImaginaryPart.Length == this.YImagArray.Length)
            {
                for (int lCount = 0; lCount < FileSamples; lCount++)
                {
                    YImagArray[lCount] = YImagArray[lCount] * factor4This + fImaginaryPart[lCount] * factor4RealAndImaginaryParts;
                }
            }
            return this;
        }
        #endregion CopyFunctions
        #region True Common Functions
        /// <summary>
        /// Copying into another measurement is not supported; always returns false.
        /// </summary>
        /// <param name="target"></param>
        public bool Copy(INetMeasurement target)
        {
            return false;
        }

        /// <summary>
        /// Copying the header into another measurement is not supported; always returns false.
        /// </summary>
        /// <param name="target"></param>
        public bool CopyHeader(INetMeasurement target)
        {
            return false;
        }
        #endregion TrueCommonMethods

        #region Rms operations
        private double ComputeRms(int startIndex, int endIndex, float[] yRealArray, float[] yImagArray, int powerFlag, double functionFactor)
        {
            try
            {
                float lImag = 0f;
                double lSum = 0;
                for (int i = startIndex; i <= endIndex; i++)
                {
                    double lReal = yRealArray[i];
                    // A missing or shorter imaginary array counts as zero for those indices.
                    if (yImagArray != null && yImagArray.Length > i)
                        lImag = yImagArray[i];
                    else
                        lImag = 0f;
                    // When powerFlag is nonzero, the stored magnitude Amplitude(i) is summed
                    // instead of squares, and the yRealArray and yImagArray arguments are ignored.
                    if (powerFlag == 0)
                        lSum += Math.Pow(lReal, 2) + Math.Pow(lImag, 2);
                    else
                        lSum += Amplitude(i);
                }
                // The factor is applied to the summed total before the root. Example: a sum of 8
                // with factor 0.5 gives 2.
                lSum *= functionFactor;
                lSum = Math.Sqrt(lSum);
                return lSum;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 1120, "ComputeRms");
                // -1 marks failure to the caller. DoComputeRms2 passes it on unchanged except in
                // the DC branch, where it is squared.
                return -1;
            }
        }

        /// <summary>
        /// This method computes the RMS value.
        /// </summary>
        /// <returns>The computed RMS value.</returns>
        public float Rms()
        {
            return Rms2(0, this.Size - 1);
        }

        /// <summary>Diese Methode berechnet den RMS-Wert einer Messung.</summary>
		/// <param name="StartIndex">Startindex bei der Mittelwertbildung.</param>
		/// <param name="EndIndex">Endindex bei der Mittelwertbildung.</param>
		/// <returns>Der RMS-Wert.</returns>
		/// <remarks>
		/// <para>Es wird vorausgesetzt, dass die Funktion die Gleichspannung nicht mitberechnet. Beim Spektrum wird der Middlewert des 
		/// Startindex-ten zum Endindex-ten Wert berechnet. Für das Power Spektrum wird der Endindex immer Messungslänge-2 gesetzt. Bei 
		/// Zeitfunktionen wird vom ersten bis zum Endindex gerechnet.</para>
		/// </remarks>
        public float Rms2(int StartIndex, int EndIndex)
        {
            return (float)(DoComputeRms2(StartIndex, EndIndex, ScaleMode2.Rms));
        }

        private double DoComputeRms2(int startIndex, int endIndex, ScaleMode2 scaleMode2)
        {
            try
            {
                // An inverted range returns 0 before any clamping takes place.
                if (endIndex - startIndex < 0) return 0;
                double lReturnValue = 0;
                if (startIndex < 0) startIndex = 0;
                if (endIndex >= Size) endIndex = Size - 1;
                if (XAxisType == AxisType.AXIS_EQUIDISTANT)
                    if (endIndex >= Size - 1) endIndex = Size - 2;
                // A zero correction factor is replaced by 1 and stored on the measurement.
                if (BandwidthCorrectionFactor == 0) BandwidthCorrectionFactor = 1;
                if ((FunctionType == FunctionType.FTYPE_TIME) || (FunctionType == FunctionType.FTYPE_TRANSPOS_SPECMTRX) ||
                    (FunctionType == FunctionType.FTYPE_AUTOCORR) || (FunctionType == FunctionType.FTYPE_HISTOGRAM)
                     || (FunctionType == FunctionType.FTYPE_INDEX) || (FunctionType == FunctionType.FTYPE_PROB_DENS))
                {
                    lReturnValue = 0;
                    // For these function types the values are summed, not RMS'd. Only FUNC_TIMCORR
                    // is averaged over the count.
                    for (int i = startIndex; i <= endIndex; i++)
                        lReturnValue += YRealArray[i];
                    if (FunctionType == FunctionType.FTYPE_AUTOCORR)
                        lReturnValue /= (endIndex - startIndex + 1);
                    return lReturnValue;
                }

                if (FunctionType == FunctionType.FTYPE_ORDER && IsXDimensionSpecialValue(XDimension,"Frequency"))
                {
                    //For loudness dimension = sone -> only amplitude
                    if(IsXDimensionSpecialValue(YDimension,"Loudness"))
                    {
                        lReturnValue = 0;
                        for (int i = startIndex; i <= endIndex; i++)
                            lReturnValue += YRealArray[i] *XIncrement;
                        return lReturnValue;
                    }
                }
                double lFunctionFactor = GetFunctionFactor(endIndex - startIndex + 1, scaleMode2);
                double lDcValue = GetDcOffset();
                int lPowerFlag = GetPowerFlag();
                float lStartValue = XArray == null ? XStart : XArray[0];
                // The DC branch applies only when the range starts at bin 0, the x axis starts at
                // exactly 0, and a DC offset exists.
                if (startIndex == 0 && lDcValue != 0 && lStartValue == 0 && IsXDimensionSpecialValue(XDimension,"Frequency"))
                //compares with float:0 should be ok because 0.0001 could not have been written
                {
                    if (WindowType == WindowType.WIN_FLATTOP)
                        startIndex = 4;
                    else
                        startIndex = 2;
                    lReturnValue = ComputeRms(startIndex, endIndex, YRealArray, YImagArray, lPowerFlag, lFunctionFactor);
                    // The DC value is added to the squared RMS as a power and is not squared
                    // itself.
                    lReturnValue = (float)Math.Sqrt(lReturnValue * lReturnValue + lDcValue);
                }
                else
                {
                    lReturnValue = ComputeRms(startIndex, endIndex, YRealArray, YImagArray, lPowerFlag, lFunctionFactor);
                }
                return lReturnValue;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 1229, "DoComputeRms2");
                return 0;
            }
        }

        public float Rms3(int idxStart, int idxEnd, ScaleMode2 aScaleMode2)
        {
            return (float)DoComputeRms2(idxStart, idxEnd, aScaleMode2);
        }
        #endregion RMS operations

        #region Concatenate operations

        /// <summary>
        /// Appends the N elements of the other measurement at the end of a copy of this measurement.
        /// It returns a measurement with FileSamples added of target and other measurement.
        /// The x values are appended for arbitrary, logarithmic and equidistant x axes.
        /// The imaginary part is appended only if this measurement is complex.
        /// </summary>
        /// <remarks>
        /// There is no real guarantee of matching dimensions and data in both measurement files.
        /// </remarks>
        /// <param name="inmN"></param>
        /// <returns>target plus other measurement</returns>
        public INetMeasurement Concatenate(INetMeasurement inmN)
        {
            if (inmN == null)
            {
                Logger.Error("Parameter (INetMeasurement) must not be null.");
                return null;
            }
            CNetMeasurement target = CreateResultCNetMeasurement();

            int lFirstSize = target.FileSamples * 4;
            int lSecondLength = inmN.FileSamples * 4;

            // Both byte offsets are taken before FileSamples grows, so the other measurement's
            // data is block-copied right after this one's original samples; 4 is the byte size of
            // a float. Example: 100 and 50 samples give lFirstSize 400, lSecondLength 200 and a
            // result of 150 samples.
            target.FileSamples += inmN.FileSamples;
            target.Size = target.FileSamples;
            if (target.XAxisType == AxisType.AXIS_ARBITRARY || target.XAxisType == AxisType.AXIS_LOGARITHMIC
                || target.XAxisType == AxisType.AXIS_EQUIDISTANT)
            {
                // Array.Resize keeps the existing values and pads with zeros, so the old x values
                // stay at the front and only the appended range is filled by BlockCopy; it stays
                // zero when the other measurement has no x values (an equidistant one read back).
                Array.Resize(ref target._fXArray, target.FileSamples);
                if (inmN.XArray != null)
                    Buffer.BlockCopy(inmN.XArray, 0, target.XArray, lFirstSize, lSecondLength);
            }

            Array.Resize(ref target._fYRealArray, target.FileSamples);
            Buffer.BlockCopy(inmN.YRealArray, 0, target.YRealArray, lFirstSize, lSecondLength);
            // The imaginary part is appended only when this measurement is complex; a complex
            // other measurement joined onto a real one loses its imaginary data, and a real one
            // joined onto a complex one gets a zero imaginary part.
            if (target.Complex)
            {
                Array.Resize(ref target._fYImagArray, target.FileSamples);
                if (inmN.YImagArray != null)
                    Buffer.BlockCopy(inmN.YImagArray, 0, target.YImagArray, lFirstSize, lSecondLength);
            }

            return target;
        }
        #endregion Concatenate

        #region Measurement Calculations

        private float[] Amplitudes(int count)
        {
            float[] amplitudes = new float[count];
            if (Complex)
            {

                // The arguments are passed as (imag, real) into (aReal, anImag). The magnitude is
                // the same, but count must not exceed either array.
                for (int i = 0; i < count; i++) { amplitudes[i] = Amplitude(YImagArray[i], YRealArray[i]); }
            }
            else
            {
                for (int i = 0; i < count; i++) { amplitudes[i] = Math.Abs(YRealArray[i]); }
            }
            return amplitudes;
        }

        private float Amplitude(float aReal, float anImag)
        {
            return Complex
                ? (float)(Math.Sqrt(aReal * aReal + anImag * anImag))
                : (float)Math.Abs(aReal);
        }
        public float Amplitude(int anIndex)
        {
            if (YImagArray != null)
            {
                // The range check runs only when an imaginary array exists. A real-only
                // measurement with a bad index throws.
                if ((anIndex < 0) || (anIndex >= YImagArray.Length) || (anIndex >= YRealArray.Length))
                    return 0;
            }
            return Complex
                ? (float)(Math.Sqrt(YRealArray[anIndex] * YRealArray[anIndex] + YImagArray[anIndex] * YImagArray[anIndex]))
                : (float)Math.Abs(YRealArray[anIndex]);
        }

        /// <summary>
        /// Computes phase of target measurements. Returns computed block value.
        /// </summary>
        /// <param name="anIndex"></param>
        public float Phase(int anIndex)
        {
            if (YImagArray != null)
            {
                if ((anIndex < 0) || (anIndex >= YImagArray.Length) || (anIndex >= YRealArray.Length))
                    return 0;
            }
            return Complex
                ? (float)(Math.Atan2(YImagArray[anIndex], YRealArray[anIndex]))
                : 0.0f;
        }

        private float Phase(float aReal, float anImag)
        {
            return Complex
               ? (float)(Math.Atan2(anImag, aReal))
               : 0.0f;
        }

        public static float Amplitude(float aReValue, float anImValue, bool isComplex)
        {
            return isComplex
                ? (float)(Math.Sqrt(aReValue * aReValue + anImValue * anImValue))
                : (float)Math.Abs(aReValue);
        }

        public static float[] Amplitudes(float[] aReArray, float[] anImArray, bool isComplex)
        {
            return isComplex ? AmplitudesComplex(aReArray, anImArray) : AmplitudesNotComplex(aReArray);
        }

        private static float[] AmplitudesComplex(float[] aReArray, float[] anImArray)
        {
            float[] amplitudes = new float[aReArray.Length];
            for (int i = 0; i < aReArray.Length; i++)
            {
                amplitudes[i] = (float)(Math.Sqrt(aReArray[i] * aReArray[i] + anImArray[i] * anImArray[i]));
            }
            return amplitudes;
        }

        private static float[] AmplitudesNotComplex(float[] aReArray)
        {
            float[] amplitudes = new float[aReArray.Length];
            for (int i = 0; i < aReArray.Length; i++)
            {
                amplitudes[i] = Math.Abs(aReArray[i]);
            }
            return amplitudes;
        }

        public static float Phase(float aReValue, float anImValue, bool isComplex, bool asAngles)
        {
            // Wraps the scalar in one-element arrays so it reuses the same conversion rules as
            // arrays.
            return Phases(new[] { aReValue }, new[] { anImValue }, isComplex, asAngles).First();
        }

        public static float[] Phases(float[] aReArray, float[] anImArray, bool isComplex, bool phaseInAngles)
        {
            return isComplex
                ? (phaseInAngles ? PhasesAsAngles(aReArray, anImArray) : PhasesAsRadians(aReArray, anImArray))
                : PhasesNotComplex(aReArray.Length);
        }

        private static float[] PhasesAsAngles(float[] aReArray, float[] anImArray)
        {
            float[] phases = new float[aReArray.Length];
            for (int i = 0; i < aReArray.Length; i++)
            {
                phases[i] = (float)(Math.Atan2(anImArray[i], aReArray[i]) * FactorRadianToAngle);
            }
            return phases;
        }

        private static float[] PhasesAsRadians(float[] aReArray, float[] anImArray)
        {
            float[] phases = new float[aReArray.Length];
            for (int i = 0; i < aReArray.Length; i++)
            {
                phases[i] = (float)Math.Atan2(anImArray[i], aReArray[i]);
            }
            return phases;
        }

        private static float[] PhasesNotComplex(int aLength)
        {
            return new float[aLength];
        }

        private const double FactorAngleToRadian = Math.PI / 180;
        private const double FactorRadianToAngle = 180 / Math.PI;

        public static Tuple<float, float> NewReIm(float anAmplitude, float aPhase, bool phaseInAngles)
        {
            // Example: amplitude 2 and phase 90 in degrees give about (0, 2), with a tiny float
            // rounding in the real part.
            double lPhase = phaseInAngles ? (aPhase * FactorAngleToRadian) : aPhase;
            double lReAfterConversion = anAmplitude * Math.Cos(lPhase);
            double lImAfterConversion = anAmplitude * Math.Sin(lPhase);
            return new Tuple<float, float>((float)lReAfterConversion, (float)lImAfterConversion);
        }
        #endregion Measurement Calculations

        #region private methods
        private CNetMeasurement CreateResultCNetMeasurement(INetMeasurement inmN)
        {
            CNetMeasurement target = (CNetMeasurement)this.Clone();
            // This promotes the result to complex with a zeroed imaginary part, and trims
            // FileSamples to the shorter input while the arrays keep their length.
            if (inmN.Complex && target.Complex == false)
            {
                target.Complex = true;
                target.YImagArray = new float[target.YRealArray.Length];
                target.FileSamples = MinimumFileSamples(this, inmN);
            }

            return target;
        }

        private CNetMeasurement CreateResultCNetMeasurement()
        {
            return (CNetMeasurement)this.DeepClone();
        }

        private CNetMeasurement CreateResultCNetMeasurement(CNetMeasurement inmN)
        {
            CNetMeasurement target = (CNetMeasurement)this.DeepClone();
            // The result is complex if either input is, and it takes the shorter sample count.
            // Missing arrays are created with that count.
            target.Complex = IsComplex(this, inmN);
            target.FileSamples = MinimumFileSamples(this, inmN);
            if (target.YRealArray == null)
            {
                target.YRealArray = new float[target.FileSamples];
            }
            if (target.YImagArray == null)
            {
                target.YImagArray = new float[target.FileSamples];
            }
            return target;
        }

        private CNetMeasurement CreateComplexResultCNetMeasurement()
        {
            CNetMeasurement target = (CNetMeasurement)this.DeepClone();
            target.Complex = true;
            if (target.YImagArray == null)
            {
                target.YImagArray = new float[target.FileSamples];
            }
            return target;
        }
        #endregion private static functions

        public UnitTableService UnitTableService
        {
            get
            {
                // The service is created lazily on first use, unless a setter has provided one.
                if (unitTableService == null) unitTableService = new UnitTableService();
                return unitTableService;
            }
            set
            {
                unitTableService = value;
            }
        }
    }
}
