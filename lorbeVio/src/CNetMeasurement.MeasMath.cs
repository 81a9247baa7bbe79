/*
 * Provides arithmetic and signal-processing operations on measurement curves. Each curve is stored
 * as parallel real and imaginary float arrays, with an x axis given either by a start and an
 * increment or by an explicit x array. The Divide overloads combine a measurement with scalars,
 * complex values, arrays or another measurement. The static ones write into a new result
 * measurement, the instance one works in place, and the "/" operators forward to them. The FFT
 * path validates the x axis, clones the measurement, transforms it forward or inverse, and then
 * rewrites the arrays and the increment through SetComplexResult. Histogram, frequency response,
 * integration and differentiation change the receiver or a clone, then call the shared AdaptHeader
 * and AdaptDimension helpers so that the header and units follow the new data.
 */
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using zalteNia;
using lorbeVio.DSP;
using lorbeVio.Enums;
using System;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;

namespace lorbeVio
{
    public partial class CNetMeasurement
    {
        #region SI-Einheiten

        /// <summary>
        ///  Divide by Eval
        /// </summary>
        /// <param name="aRealScalar"></param>
        /// <param name="anImagScalar"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public static INetMeasurement Divide(float aRealScalar, float anImagScalar, INetMeasurement inmN)
        {
            // Returns the scalar divided by each sample of inmN. The quotients go into a
            // measurement from CreateComplexResultCNetMeasurement, whose real and imaginary arrays
            // are written for the first FileSamples indices.
            CNetMeasurement cnmQ = ((CNetMeasurement)inmN).CreateComplexResultCNetMeasurement();
            Complex aComplex = new Complex(aRealScalar, anImagScalar);
            // A real input has no usable imaginary array, so each sample is treated as x + 0j.
            // Example: (2+0j)/(1+1j) gives 1 - 1j, stored as real 1 and imaginary -1.
            if (!inmN.Complex)
            {
                for (int i = 0; i < cnmQ.FileSamples; i++)
                {
                    Complex r = System.Numerics.Complex.Divide(aComplex, new Complex(inmN.YRealArray[i], 0.0));
                    cnmQ.YRealArray[i] = (float)r.Real;
                    cnmQ.YImagArray[i] = (float)r.Imaginary;
                }
            }
            else
            {
                for (int i = 0; i < cnmQ.FileSamples; i++)
                {
                    Complex r = System.Numerics.Complex.Divide(aComplex, new Complex(inmN.YRealArray[i], inmN.YImagArray[i]));
                    cnmQ.YRealArray[i] = (float)r.Real;
                    cnmQ.YImagArray[i] = (float)r.Imaginary;
                }
            }
            // Header and dimension are adapted after the data loop, with Computation.Invert
            // because the measurement is the divisor here.
            cnmQ.AdaptHeaderCommon(FunctionType.FTYPE_CUSTOM);
            cnmQ.AdaptDimension(Computation.Invert, null, SumOrDifference.None);
            return cnmQ;
        }


        /// <summary>
        /// Instance methode 
        /// </summary>
        /// <param name="aRealScalar"></param>
        /// <param name="anImagScalar"></param>
        /// <returns></returns>
        public INetMeasurement Divide(float aRealScalar, float anImagScalar)
        {
            // Divides this measurement by the scalar in place and returns this, so the caller's
            // own object holds the quotient afterwards.
            Complex aComplexScalar = new Complex(aRealScalar, anImagScalar);
            if (!this.Complex)
            {
                // A real measurement is promoted to complex first. A zero-filled imaginary array
                // of the real array's length is allocated and Complex is set, so the loop can
                // store the imaginary part of each quotient. Example: 3 / (0+1j) gives 0 - 3j.
                this.YImagArray = new float[this.YRealArray.Length];
                this.Complex = true;
                for (int i = 0; i < FileSamples; i++)
                {
                    Complex result = System.Numerics.Complex.Divide(new Complex(this.YRealArray[i], 0.0), aComplexScalar);
                    this.YRealArray[i] = (float)result.Real;
                    this.YImagArray[i] = (float)result.Imaginary;
                }
            }
            else
            {
                for (int i = 0; i < FileSamples; i++)
                {
                    Complex result = System.Numerics.Complex.Divide(new Complex(YRealArray[i], YImagArray[i]), aComplexScalar);
                    YRealArray[i] = (float)result.Real;
                    YImagArray[i] = (float)result.Imaginary;
                }
            }
            return this;
        }

        /// <summary>
        /// Divide by Real
        /// </summary>
        /// <param name="inmN"></param>
        /// <param name="aRealScalar"></param>
        /// <param name="anImagScalar"></param>
        /// <returns></returns>
        public static INetMeasurement Divide(INetMeasurement inmN, float aRealScalar, float anImagScalar)
        {
            // Mirror of the scalar-by-measurement overload, with each sample as the numerator.
            // Example: (4+2j)/(2+0j) gives 2+1j, stored in a new complex measurement.
            CNetMeasurement cnmQ = ((CNetMeasurement)inmN).CreateComplexResultCNetMeasurement();
            Complex aComplex = new Complex(aRealScalar, anImagScalar);
            if (!inmN.Complex)
            {
                for (int i = 0; i < cnmQ.FileSamples; i++)
                {
                    Complex r = System.Numerics.Complex.Divide(new Complex(inmN.YRealArray[i], 0.0), aComplex);
                    cnmQ.YRealArray[i] = (float)r.Real;
                    cnmQ.YImagArray[i] = (float)r.Imaginary;
                }
            }
            else
            {
                for (int i = 0; i < cnmQ.FileSamples; i++)
                {
                    Complex r = System.Numerics.Complex.Divide(new Complex(inmN.YRealArray[i], inmN.YImagArray[i]), aComplex);
                    cnmQ.YRealArray[i] = (float)r.Real;
                    cnmQ.YImagArray[i] = (float)r.Imaginary;
                }
            }
            return cnmQ;
        }


        public static INetMeasurement Divide(INetMeasurement inmA, INetMeasurement inmB)
        {
            // Element-wise A / B over the result's FileSamples. Both inputs are indexed up to that
            // count and must have at least that many samples.
            CNetMeasurement cnmQ = ((CNetMeasurement)inmA).CreateResultCNetMeasurement((CNetMeasurement)inmB);
            // When either side is real, only the real parts are divided and any imaginary parts
            // are ignored. A zero divisor yields 0 rather than infinity; for example 6/3 gives 2
            // and 6/0 gives 0.
            if (!inmA.Complex || !inmB.Complex)
            {
                for (int i = 0; i < cnmQ.FileSamples; i++)
                    cnmQ.YRealArray[i] = inmB.YRealArray[i] == 0.0 ? 0f : inmA.YRealArray[i] / inmB.YRealArray[i];
            }
            else
            {
                // With both sides complex, each sample gets the full complex quotient. Example:
                // (1+1j)/(1-1j) gives 0+1j.
                for (int i = 0; i < cnmQ.FileSamples; i++)
                {
                    Complex r = System.Numerics.Complex.Divide(new Complex(inmA.YRealArray[i], inmA.YImagArray[i]), new Complex(inmB.YRealArray[i], inmB.YImagArray[i]));
                    cnmQ.YRealArray[i] = (float)r.Real;
                    cnmQ.YImagArray[i] = (float)r.Imaginary;
                }
            }
            cnmQ.AdaptHeaderCommon(FunctionType.FTYPE_CUSTOM);
            cnmQ.AdaptDimension(Computation.Divide, inmB, SumOrDifference.None);
            return cnmQ;
        }


        /// <summary>
        ///  Divide by Complex
        /// </summary>
        /// <param name="aComplex"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public static INetMeasurement Divide(Complex aComplex, INetMeasurement inmN)
        {
            // Splits the complex scalar into float parts and delegates to the float overload, so
            // the double precision of the Complex is narrowed to float.
            return CNetMeasurement.Divide((float)aComplex.Real, (float)aComplex.Imaginary, inmN);
        }

        public static INetMeasurement Divide(INetMeasurement inmN, Complex aComplex)
        {
            return CNetMeasurement.Divide(inmN, (float)aComplex.Real, (float)aComplex.Imaginary);
        }

        /// <summary>
        ///  Divide by Array
        /// </summary>
        /// <param name="aRealArray"></param>
        /// <param name="anImagArray"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public static INetMeasurement Divide(float[] aRealArray, float[] anImagArray, INetMeasurement inmN)
        {
            // Divides the array pair by the measurement element-wise. Both arrays are indexed up
            // to the result's FileSamples, and the imaginary part of inmN is read only when it is
            // complex; otherwise it is taken as zero.
            CNetMeasurement cnmQ = ((CNetMeasurement)inmN).CreateComplexResultCNetMeasurement();
            for (int i = 0; i < cnmQ.FileSamples; i++)
            {
                Complex r = System.Numerics.Complex.Divide(new Complex(aRealArray[i], anImagArray[i]), new Complex(inmN.YRealArray[i], inmN.Complex ? inmN.YImagArray[i] : 0.0));
                cnmQ.YRealArray[i] = (float)r.Real;
                cnmQ.YImagArray[i] = (float)r.Imaginary;
            }
            cnmQ.AdaptHeaderCommon(FunctionType.FTYPE_CUSTOM);
            cnmQ.AdaptDimension(Computation.Invert, null, SumOrDifference.None);
            return cnmQ;
        }

        /// <summary>
        /// Reverse of the overload above: each measurement sample is divided by the matching array
        /// element, and the output is complex.
        /// </summary>
        public static INetMeasurement Divide(INetMeasurement inmN, float[] aRealArray, float[] anImagArray)
        {
            CNetMeasurement cnmQ = ((CNetMeasurement)inmN).CreateComplexResultCNetMeasurement();
            for (int i = 0; i < cnmQ.FileSamples; i++)
            {
                Complex r = System.Numerics.Complex.Divide(new Complex(inmN.YRealArray[i], inmN.Complex ? inmN.YImagArray[i] : 0.0), new Complex(aRealArray[i], anImagArray[i]));
                cnmQ.YRealArray[i] = (float)r.Real;
                cnmQ.YImagArray[i] = (float)r.Imaginary;
            }
            return cnmQ;
        }



        #region Mathematical Operator "/"

        /// <summary>
        /// The operators only forward to Divide overloads. Double scalars are narrowed to float
        /// before dividing.
        /// </summary>
        public static INetMeasurement operator /(CNetMeasurement cnmA, CNetMeasurement cnmB)
        {
            return CNetMeasurement.Divide(cnmA, cnmB);
        }

        public static INetMeasurement operator /(float aScalar, CNetMeasurement cnmN)
        {
            return CNetMeasurement.Divide(aScalar, cnmN);
        }

        public static INetMeasurement operator /(CNetMeasurement cnmN, float aScalar)
        {
            return CNetMeasurement.Divide(cnmN, aScalar);
        }

        public static INetMeasurement operator /(CNetMeasurement cnmN, double aScalar)
        {
            return CNetMeasurement.Divide(cnmN, (float)aScalar);
        }

        public static INetMeasurement operator /(double aScalar, CNetMeasurement cnmN)
        {
            return CNetMeasurement.Divide((float)aScalar, cnmN);
        }

        /// <summary>
        /// Casting to INetMeasurement selects the Divide overloads that take a Complex, and those
        /// split the scalar into float parts.
        /// </summary>
        public static INetMeasurement operator /(CNetMeasurement cnmN, Complex aComplexScalar)
        {
            return CNetMeasurement.Divide((INetMeasurement)cnmN, aComplexScalar);
        }

        public static INetMeasurement operator /(Complex aComplexScalar, CNetMeasurement cnmN)
        {
            return CNetMeasurement.Divide(aComplexScalar, (INetMeasurement)cnmN);
        }
        #endregion Mathematical Operator "/"
        #endregion
        #region FFT
        public INetMeasurement FFT()
        {
            // Returns a transformed clone. It returns null for fewer than two samples, an
            // unsuitable x axis, a non-positive increment, or any exception thrown inside.
            try
            {
                // mathematical checks
                if (this.FileSamples < 2 || !IsXAxisEquidistantOrArbitrary(this))
                    return null;

                // A null result means the axis is not arbitrary, so the header start and increment
                // are used. True means the explicit x values are nearly uniform, and their start
                // and mean step are used instead. False means the values are too uneven for an
                // FFT, which is reported with a message box.
                var startAndIncrement = IsXAxisArbitraryAndDataValid(out Tuple<double, double> arbitraryStartAndIncrement);
                double xStart = 0.0;
                double xIncrement = 0.0;
                if(startAndIncrement.HasValue)
                {
                    if (startAndIncrement.Value)
                    {
                        xStart = arbitraryStartAndIncrement.Item1;
                        xIncrement = arbitraryStartAndIncrement.Item2;
                    }
                    else
                    {
                        MessageBox.Show("Cannot calculate FFT for arbitrary x-axis", "FFT", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        return null;
                    }
                } 
                else
                {
                    xStart = this.XStart;
                    xIncrement = this.XIncrement;
                }
                // The increment is later turned into its reciprocal in SetComplexResult, so only a
                // positive step is accepted.
                if(xIncrement <= 0d)
                    return null;

                // The work is done on a clone, so the receiver keeps its data.
                var inmResult = Clone();

                // After validation the explicit x values are no longer needed. Marking the axis
                // equidistant lets start and increment describe the result axis.
                if (IsXAxisArbitrary(inmResult))
                    inmResult.XAxisType = AxisType.AXIS_EQUIDISTANT;

                // The current function type decides the direction of the transform and the type
                // assigned to the result afterwards.
                var directionAndTargetType = GetFFTDirectionAndResultType(this.FunctionType);
                var fftDirection = directionAndTargetType.Item1;
                var resultFunctionType = directionAndTargetType.Item2;

                // Impulse responses are placed at an x start of 0 whatever their stored start.
                if (this.FunctionType == FunctionType.FTYPE_IMPULSE_RESP)
                    inmResult.XStart = 0f;

                //calculate fft
                inmResult.FunctionType = this.FunctionType;
				if (fftDirection == FFTs.Forward)
                {
                    // The time step is written before the forward transform because
                    // SetComplexResult derives the frequency step from it.
                    inmResult.XIncrement = (float)xIncrement;
					inmResult = ForwardFFT(inmResult);
                }
				else if (fftDirection == FFTs.Inverse)
				{
                    // For the inverse both increment and start are set, since InverseFFT derives a
                    // start index from their ratio.
                    inmResult.XIncrement = (float)xIncrement;
                    inmResult.XStart = (float)xStart;
					inmResult = InverseFFT(inmResult);
				}
                // If ForwardFFT or InverseFFT returned null, this property access throws, and the
                // catch below logs it and returns null.
                inmResult.FunctionType = resultFunctionType;
                ((CNetMeasurement)inmResult).AdaptDimension(Computation.FFT, null, SumOrDifference.None);
                return inmResult;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 114, "FFT");
                return null;
            }
        }

        private static INetMeasurement ForwardFFT(INetMeasurement inmN)
        {
            try
            {
                // Wraps the real and imaginary arrays for the FFT class. A failed transform
                // returns null, while an exception is logged and inmN is returned in whatever
                // state it had reached.
                var inputData = new Data(inmN.YRealArray, inmN.YImagArray);
                if (!new FFT().Forward(inputData, out IData outputData))
                    return null;

                SetComplexResult(inmN, outputData);
            }
            catch (Exception ex)
            {
                Logger.Error("Fourier.Forward()", ex);
            }
            return inmN;
        }

       private INetMeasurement InverseFFT(INetMeasurement inmN)
       {
           try
           {
               float xIncrement = inmN.XIncrement;
               float xStart = inmN.XStart;
               // Start index of the spectrum: XStart over XIncrement, rounded to nearest by adding
               // 0.5 before truncation. Example: a start of 100 Hz with a 10 Hz step gives 10, and
               // a start of 0 or below gives 0.
               int startExponent = xStart <= 0 ? 0 : (int)(xStart / xIncrement + 0.5);
               if(startExponent < 1)
                {
                    var inputData = new Data(inmN.YRealArray, inmN.YImagArray);
                    if (!new FFT().Inverse(inputData, out IData outputData))
                        return null;

                    SetComplexResult(inmN, outputData);
                }
                else
                {
                    // A positive start index is passed to Data as its third argument, and after
                    // the transform the result begins at x 0.
                    var inputData = new Data(inmN.YRealArray, inmN.YImagArray, startExponent);
                    if (!new FFT().Inverse(inputData, out IData outputData))
                        return null;

                    SetComplexResult(inmN, outputData);
                    inmN.XStart = 0f;
                }
           }
           catch (Exception ex)
           {
               Logger.Error("Fourier.Inverse()", ex);
           }
           return inmN;
       }

        private Nullable<bool> IsXAxisArbitraryAndDataValid(out Tuple<double, double> tupleWithStartAndIncrement)
        {
            // The out tuple stays null unless the axis is arbitrary.
            tupleWithStartAndIncrement = null;
            if (!IsXAxisArbitrary(this))
                return null;
            // The mean step runs from the first to the last x over FileSamples-1 gaps, and each
            // actual gap must lie within 1 % of it. Example: x 0, 1, 2.005, 3 gives mean 1 and
            // tolerance 0.01; the gaps 1, 1.005 and 0.995 pass, so the result is true with start 0
            // and step 1.
            double deltaX = (XArray[this.FileSamples - 1] -  XArray[0])/(this.FileSamples - 1);
            var eps = deltaX * 1E-2;
            tupleWithStartAndIncrement = new Tuple<double, double>(XArray[0], deltaX);
            for (var i = 1; i < FileSamples; i++)
            {
                var increment = XArray[i] - XArray[i - 1];
                if (Math.Abs(increment - deltaX) > eps)
                    return new Nullable<bool>(false);
            }
            return new Nullable<bool>(true);
        }

        private static void SetComplexResult(INetMeasurement inmN, IData aComplexResult)
        {
            // N is the larger of the old sample count and the transform's point count.
            int timeSamples = Math.Max(inmN.YRealArray.Length, aComplexResult.Points);
            // The arrays are replaced by those of the transform result. Size and FileSamples
            // follow its point count, so the measurement can change length.
            inmN.YRealArray = aComplexResult.YReal;
            inmN.YImagArray = aComplexResult.YImag;
            inmN.Complex = true;
            inmN.Size = aComplexResult.Points;
            inmN.FileSamples = aComplexResult.Points;
            // The new increment is 1/(N·dx) with N the number of time samples (the input of a
            // forward, the output of an inverse), and it serves both directions. For example, 1024
            // samples at 0.001 s give 1/1.024 ≈ 0.977 Hz. An inverse turns a frequency step back
            // into a time step the same way. A non-positive increment or count falls back to 1.
            inmN.XIncrement =(inmN.XIncrement > 0 && inmN.FileSamples > 0
                                ? (float)(1f/ (timeSamples * inmN.XIncrement))
                                : 1f);
        }
        #endregion
        #region mathematical functiontypes

        public INetMeasurement FRF(INetMeasurement anAutoPSDINetMeasurement, FrfMode aFRFMode)
        {
            // Requires an auto power measurement and returns null otherwise. The computation runs
            // on a clone of this.
            if (anAutoPSDINetMeasurement == null || anAutoPSDINetMeasurement.FunctionType != FunctionType.FTYPE_AUTOPOWER)
                return null;
            // Divisors below 1e-30 count as zero.
            const float eps = 1e-30f;
            CNetMeasurement inmFRF = (CNetMeasurement)Clone();
            // FileSamples is taken from MinimumFileSamples over both measurements before the loop,
            // which indexes both arrays up to FileSamples.
            inmFRF.FileSamples = MinimumFileSamples(inmFRF, anAutoPSDINetMeasurement);
            inmFRF.CalcFrequencyResponseFunction(anAutoPSDINetMeasurement, aFRFMode, eps);
            inmFRF.AdaptHeaderCommon(FunctionType.FTYPE_FRF);
            inmFRF.AdaptDimension(Computation.FrequencyResponseFunction, anAutoPSDINetMeasurement, SumOrDifference.None);
            return inmFRF;
        }

        private void CalcFrequencyResponseFunction(INetMeasurement anAutoPSDINetMeasurement, ELSAVIO.Common.Enums.FrfMode aFRFMode, float anEpsilon)
        {
            // In FRF_HV mode the result is auto power divided by this; other modes give this
            // divided by auto power. The HV form is computed as auto·conj(this)/|this|². Example:
            // this 1+1j with auto 4 gives r = 2 and a result of 2-2j.
            bool v1 = aFRFMode == FrfMode.FRF_HV;

            for (int i = 0; i < FileSamples; i++)
            {
                // r is the real divisor: |this|² in HV mode, the auto power otherwise. Non-HV
                // example: this 2+4j with auto 2 gives 1+2j.
                float r = v1
                    ? YRealArray[i] * YRealArray[i] + YImagArray[i] * YImagArray[i]
                    : anAutoPSDINetMeasurement.YRealArray[i];
                // A divisor below epsilon would blow up the value. Instead the previous result is
                // held, or 1+0j at index 0, and a run of small divisors keeps repeating the last
                // valid value.
                if (r < anEpsilon)
                {
                    if (i != 0)
                    {
                        YRealArray[i] = YRealArray[i - 1];
                        YImagArray[i] = YImagArray[i - 1];
                    }
                    else
                    {
                        YRealArray[i] = 1.0f;
                        YImagArray[i] = 0.0f;
                    }
                }
                else
                {
                    if (v1)
                    {
                        YRealArray[i] = anAutoPSDINetMeasurement.YRealArray[i] * YRealArray[i] / r;
                        YImagArray[i] = anAutoPSDINetMeasurement.YRealArray[i] * -YImagArray[i] / r;
                    }
                    else
                    {
                        YRealArray[i] /= r;
                        YImagArray[i] /= r;
                    }
                }
            }
        }
        #endregion

        #region Histogram

        public INetMeasurement Histogram(int numberOfClasses, float minimumValue, float maximumValue)
        {
            // Both limits at zero request an automatic range; otherwise minimum must be below
            // maximum. Fewer than two classes returns null.
            if (numberOfClasses < 2 || (minimumValue >= maximumValue && !(minimumValue == 0.0f && maximumValue == 0.0f)))
                return null;
            // The automatic range below is taken from cnmQ's amplitudes, so it has to come before
            // Array.Clear zeroes cnmQ's real array.
            CNetMeasurement cnmQ = CreateResultCNetMeasurement();

            // get minimum and maximum values as a border for values
            if (minimumValue == 0.0f && maximumValue == 0.0f)
                GetMinimumMaximumValues(cnmQ, ref minimumValue, ref maximumValue);

            // calculate histogram
            Array.Clear(cnmQ.YRealArray, 0, cnmQ.YRealArray.Length);
            // With overLoadsToEdge set to true, values outside the range are counted in the first
            // or last class.
            cnmQ.CalcHistogram(this, numberOfClasses, minimumValue, maximumValue, true);
            cnmQ.AdaptHeader4Histogram(numberOfClasses, minimumValue, maximumValue);
            cnmQ.AdaptDimensions4Histogram();
            return cnmQ;
        }

        private void GetMinimumMaximumValues(CNetMeasurement cnmN, ref float minimumValue, ref float maximumValue)
        {
            // The range is symmetric: ±1.5 times the largest magnitude. Example: a peak magnitude
            // of 2 gives -3 to 3.
            var maxAmplitude = cnmN.CalcMaxAmplitude(cnmN);
            minimumValue = -1.5f * maxAmplitude.Item2;
            maximumValue = +1.5f * maxAmplitude.Item2;
        }

        private void CalcHistogram(INetMeasurement inmN, int numberOfClasses, float minimimValue, float maximumValue, bool overLoadsToEdge)
        {
            // The array is reallocated only on a length mismatch. When the length already matches,
            // new counts are added to the existing ones, which HistogramAdd relies on.
            if (this.YRealArray.Length != numberOfClasses)
            {
                YRealArray = new float[numberOfClasses];
                this.FileSamples = numberOfClasses;
                this.Size = numberOfClasses;
            }
            // Maps the range onto class indices 0 to n-1. Example with n = 11 over -1..1: the
            // factor is 5. Then 0.33 maps to 6.65 and class 6, and 1.0 maps to class 10. A value
            // of 1.2 maps to 11, which is above 10, so it lands in class 10 when clamped and is
            // skipped as -1 otherwise.
            float factor = (numberOfClasses - 1) / (maximumValue - minimimValue);
            for (int i = 0; i < inmN.FileSamples; i++)
            {
                var factoredValue = factor * (inmN.YRealArray[i] - minimimValue);
                // Because of truncation to int, class n-1 receives only values at the maximum,
                // plus overloads when clamped.
                int index = factoredValue < 0.0 ? (overLoadsToEdge ? 0 : -1) :
                    factoredValue > numberOfClasses - 1 ? (overLoadsToEdge ? numberOfClasses - 1 : -1) : (int)factoredValue;

                if (index >= 0)
                    this.YRealArray[index]++;
            }
        }

        /// <summary>
        /// Returns index -1 and amplitude 0 when there are no samples or all are zero. The
        /// imaginary array is read only for complex data.
        /// </summary>
        private Tuple<int, float> CalcMaxAmplitude(INetMeasurement inmN)
        {
            double maxAmplitude = 0.0f;
            int firstIndex = -1;
            for (int i = 0; i < inmN.FileSamples; i++)
            {
                // The magnitude includes the imaginary part only for complex data.
                var amp = Math.Sqrt(inmN.YRealArray[i] * inmN.YRealArray[i] + (inmN.Complex ? inmN.YImagArray[i] * inmN.YImagArray[i] : 0));
                // Strict greater-than keeps the earliest index among equal maxima.
                if (amp > maxAmplitude)
                {
                    firstIndex = i;
                    maxAmplitude = amp;
                }
            }
            return new Tuple<int, float>(firstIndex, (float)maxAmplitude);
        }

        private void AdaptHeader4Histogram(int numberOfClasses, float minimimValue, float maximumValue)
        {
            // A histogram is real with an equidistant x axis. Class i sits at min + i·step,
            // matching the factor in CalcHistogram. Example: -1..1 with 11 classes gives a step of
            // 0.2.
            Complex = false;
            YImagArray = null;
            XAxisType = AxisType.AXIS_EQUIDISTANT;
            FunctionType = FunctionType.FTYPE_HISTOGRAM;
            // X
            XStart = minimimValue;
            XIncrement = (maximumValue - minimimValue) / (numberOfClasses - 1);
        }

        private void AdaptDimensions4Histogram()
        {
            // no changes an Y-Table anf X-Text
        }
        #endregion
        #region Historgram + HistogramAdd

        public INetMeasurement HistogramAdd(INetMeasurement inmN)
        {
            // Accumulates inmN's values into this histogram and returns this. A null input returns
            // null.
            if (inmN == null)
                return null;
            float minimimValue = 0.0f;
            float maximumValue = 0.0f;
            int numberOfClasses = 101;
            if (this.FunctionType == FunctionType.FTYPE_HISTOGRAM)
            {
                // for the Add we take the information of the previously calculated histogram
                minimimValue = this.XStart;
                // The range is recovered from this measurement's own x axis: the last class lies
                // at XStart + (n-1)·XIncrement, the reverse of AdaptHeader4Histogram. The class
                // count is at least 2.
                maximumValue = this.XStart + (this.FileSamples - 1) * this.XIncrement;
                numberOfClasses = (this.FileSamples < 2 ? 2 : this.FileSamples);
                // The class count equals the current length, so CalcHistogram adds to the existing
                // counts.
                CalcHistogram(inmN, numberOfClasses, minimimValue, maximumValue, true);
            }
            else
            {
                // first histogram we have to do
                // we don't modify numberOfClasses now == 101 first proposal
                // get minimum and maximum values as a border for values
                GetMinimumMaximumValues((CNetMeasurement)inmN, ref minimimValue, ref maximumValue);
                // First call: 101 classes over ±1.5 times inmN's peak magnitude. The own values
                // are cleared, and CalcHistogram reallocates the array when its length differs
                // from 101.
                Array.Clear(YRealArray, 0, YRealArray.Length);
                CalcHistogram(inmN, numberOfClasses, minimimValue, maximumValue, true);
            }
            // Marks this as a histogram, so the next call takes the accumulating branch with the
            // same range.
            AdaptHeader4Histogram(numberOfClasses, minimimValue, maximumValue);
            AdaptDimensions4HistogramAdd();
            return this;
        }

        private void AdaptDimensions4HistogramAdd()
        {
            // no changes an Y-Table anf X-Text
        }
        #endregion
        #region Integration
        public INetMeasurement Integrate()
        {
            // Spectrum and FRF types are integrated in the frequency domain through CalcJWN(-1);
            // every other type is summed cumulatively. This instance is changed in place.
            if (((this.FunctionType == FunctionType.FTYPE_SPECTRUM) ||
                (this.FunctionType == FunctionType.FTYPE_FRF) ||
                (this.FunctionType == FunctionType.FTYPE_FRF) ||
                (this.FunctionType == FunctionType.FTYPE_FRF)) ||
                (this.FunctionType == FunctionType.FTYPE_FRF))
                CalcJWN(-1);
            else
                CalcSumIntegrateDifferentiate(SumOrDifference.Sum);
            return this;
        }

        public static INetMeasurement Integrate(INetMeasurement inM)
        {
            // The static variant works on a clone, so the input measurement is left as it was.
            CNetMeasurement iNM = (CNetMeasurement)inM.Clone();

            if (((iNM.FunctionType == FunctionType.FTYPE_SPECTRUM) ||
                (iNM.FunctionType == FunctionType.FTYPE_FRF) ||
                (iNM.FunctionType == FunctionType.FTYPE_FRF) ||
                (iNM.FunctionType == FunctionType.FTYPE_FRF)) ||
                (iNM.FunctionType == FunctionType.FTYPE_FRF))
                iNM.CalcJWN(-1);
            else
                iNM.CalcSumIntegrateDifferentiate(SumOrDifference.Sum);
            return iNM;
        }

        private void CalcSumIntegrateDifferentiate(SumOrDifference aSumOrDifference)
        {
            // With neither the Sum nor the Difference flag set, the method returns without
            // touching data or dimension.
            if ((aSumOrDifference & (SumOrDifference.Sum | SumOrDifference.Difference)) == 0)
                return;

            // Histograms and probability distributions get a plain running sum or difference of
            // their counts, without x scaling.
            if ((this.FunctionType == FunctionType.FTYPE_HISTOGRAM) || (this.FunctionType == FunctionType.FTYPE_PROB_DIST))
            {
                if (aSumOrDifference == SumOrDifference.Sum)
                {
                    CalcSum();
                }
                else if (aSumOrDifference == SumOrDifference.Difference)
                {
                    CalcDifference();
                }
            }
            else if (this.XAxisType == AxisType.AXIS_EQUIDISTANT)
            {
                if (aSumOrDifference == SumOrDifference.Sum)
                {
                    // Equidistant axes use a rectangle rule: the running sum times the step.
                    // Example: Y 1, 2, 3 with dx 0.5 sums to 1, 3, 6, then scales to 0.5, 1.5, 3.
                    float aFileIncrement = this.XIncrement;
                    CalcSum();
                    CalcMultiply(aFileIncrement);
                }
                else if (aSumOrDifference == SumOrDifference.Difference)
                {
                    // Differences are divided by the step. A zero step uses factor 1, so the
                    // values stay plain differences.
                    float aFileIncrement = (float)(this.XIncrement == 0.0f ? 1.0f : 1.0f / this.XIncrement);
                    CalcDifference();
                    CalcMultiply(aFileIncrement);
                }
            }
            else
            {
                if (aSumOrDifference == SumOrDifference.Sum)
                {
                    // The clone keeps the original values while the loop overwrites this. Output i
                    // is the sum of earlier samples times their following x gap, starting at 0.
                    // Example: x 0, 1, 3 with Y 2, 4, 6 gives 0, 2, 10.
                    CNetMeasurement sourceNetMeasurementN = (CNetMeasurement)this.Clone();
                    double sumN_ix = 0.0f;
                    double sumN_ax = 0.0f;
                    float f0 = this.GetX(0);
                    float f1 = f0;
                    float delta = f0 - f1;
                    this.YRealArray[0] = 0f;
                    if (Complex)
                        this.YImagArray[0] = 0f;
                    for (int i = 1; i < FileSamples; i++)
                    {
                        var temp = this.GetX(i);
                        delta = temp - f1;
                        f1 = temp;
                        sumN_ix += delta * sourceNetMeasurementN.YRealArray[i - 1];
                        this.YRealArray[i] = (float)(sumN_ix);
                        if (Complex)
                        {
                            sumN_ax += delta * sourceNetMeasurementN.YImagArray[i - 1];
                            this.YImagArray[i] = (float)(sumN_ax);
                        }
                    }
                }
                else
                {
                    // Forward difference quotient written in place from the low index up, which
                    // works because index i+1 still holds its original value when i is computed.
                    // The last sample copies the one before it, so at least two samples are
                    // needed.
                    for (int i = 0; i < this.FileSamples - 1; i++)
                    {
                        var f0p = this.GetX(i);
                        var f1p = this.GetX(i + 1);
                        var delta = f1p - f0p;
                        this.YRealArray[i] = (this.YRealArray[i + 1] - this.YRealArray[i]) / delta;
                        if (this.Complex)
                            this.YImagArray[i] = (this.YImagArray[i + 1] - this.YImagArray[i]) / delta;
                    }
                    this.YRealArray[this.FileSamples - 1] = this.YRealArray[this.FileSamples - 2];
                    if (this.Complex)
                        this.YImagArray[this.FileSamples - 1] = this.YImagArray[this.FileSamples - 2];
                }
            }

            AdaptDimension(lorbeVio.Enums.Computation.SumIntegrateDifferentiate, this, aSumOrDifference);
        }

        /// <summary>
        /// Returns x value at given index.
        /// </summary>
        /// <param name="anIndex">Index in array of x values.</param>
        /// <returns>Depending on x axis type: value in x array or computed start value plus index times step value.</returns>
        public float GetX(int anIndex)
        {
            // Indices outside 0..FileSamples-1 return 0.
            float fX = 0.0f;
            if ((anIndex < 0) || (anIndex >= this.FileSamples))
                return fX;
            switch (this.XAxisType)
            {
                case AxisType.AXIS_EQUIDISTANT:
                    fX = this.XStart + this.XIncrement * anIndex;
                    break;

                case AxisType.AXIS_LOGARITHMIC:
                    // Logarithmic axis: XStart·XIncrement^index. Example: start 10, factor 2,
                    // index 3 gives 80.
                    fX = this.XStart * (float)System.Math.Pow(this.XIncrement, anIndex);
                    break;

                case AxisType.AXIS_ARBITRARY:
                case AxisType.AXIS_CATEGORIES:
                case AxisType.AXIS_OCTAVES:
                    // Explicit x values are used when the array is long enough. Otherwise a value
                    // is computed, geometric for octaves and linear for the other types.
                    if ((this.XArray != null) && (this.XArray.Length >= anIndex + 1))
                        fX = this.XArray[anIndex];
                    else
                    {
                        if (this.XAxisType == AxisType.AXIS_OCTAVES)
                            fX = (float)(this.XStart * (float)System.Math.Pow(this.XIncrement, anIndex));
                        else
                            fX = this.XStart + this.XIncrement * anIndex;
                    }
                    break;
            }
            return (fX);
        }

        private void CalcSum()
        {
            // Ascending order makes each element add its already accumulated predecessor, giving a
            // running total. Example: 1, 2, 3 becomes 1, 3, 6.
            for (int i = 1; i < this.FileSamples; i++)
                this.YRealArray[i] += this.YRealArray[i - 1];
            if (this.Complex)
            {
                for (int i = 1; i < this.FileSamples; i++)
                    this.YImagArray[i] += this.YImagArray[i - 1];
            }
        }

        private void CalcMultiply(float aFileIncrement)
        {
            for (int i = 0; i < this.FileSamples; i++)
                this.YRealArray[i] *= aFileIncrement;
            if (this.Complex)
            {
                for (int i = 0; i < this.FileSamples; i++)
                    this.YImagArray[i] *= aFileIncrement;
            }
        }

        private void CalcDifference()
        {
            // Descending order keeps i-1 at its original value when it is subtracted, undoing
            // CalcSum. Example: 1, 3, 6 becomes 1, 2, 3.
            for (int i = this.FileSamples - 1; i > 0; i--)
                this.YRealArray[i] -= this.YRealArray[i - 1];
            if (this.Complex)
            {
                for (int i = this.FileSamples - 1; i > 0; i--)
                    this.YImagArray[i] -= this.YImagArray[i - 1];
            }
        }

        private void CalcJWN(int anExponent)
        {
            if (anExponent == 0)
                return;

            // The clone's real array is reused as a frequency vector scaled by GetFactor2Hz, while
            // this keeps its data until the transform below.
            INetMeasurement inmTemp = this.Clone();
            float fHzFactor = this.GetFactor2Hz();
            // Frequencies come from the axis type: linear, geometric, the explicit x array, or the
            // plain index when none applies.
            if (this.XAxisType == AxisType.AXIS_EQUIDISTANT)
            {
                for (int i = 0; i < this.FileSamples; i++)
                    inmTemp.YRealArray[i] = fHzFactor * (this.XStart + i * this.XIncrement);
            }
            else if (this.XAxisType == AxisType.AXIS_LOGARITHMIC)
            {
                for (int i = 0; i < this.FileSamples; i++)
                    inmTemp.YRealArray[i] = (float)
                        ((double)fHzFactor * this.XStart * System.Math.Pow(this.XIncrement, i));
            }
            else if (XArray != null)
            {
                for (int i = 0; i < this.FileSamples; i++)
                    inmTemp.YRealArray[i] = fHzFactor * this.XArray[i];
            }
            else
            {
                for (int i = 0; i < this.FileSamples; i++)
                    inmTemp.YRealArray[i] = fHzFactor * i;
            }
            // Unit string for AdaptYDimension. An exponent of 1 gives "1/s" and 2 gives "1/s2"; -1
            // gives "s" and -2 gives "s2"; zero never gets here.
            string aNewUnitString = "1";
            if (anExponent > 0)
            {
                this.CalcDifferentiationFreqDomain(inmTemp, anExponent);
                if (anExponent == 1)
                    aNewUnitString = "1/s";
                else
                    aNewUnitString = "1/s" + anExponent.ToString();
            }
            else if (anExponent < 0)
            {
                CalcIntegrationFreqDomain(inmTemp, -anExponent);
                if (anExponent == -1)
                    aNewUnitString = "s";
                else
                    aNewUnitString = "s" + System.Math.Abs(anExponent).ToString();
            }

            AdaptHeaderCommon(FunctionType.FTYPE_CUSTOM);
            AdaptYDimension(lorbeVio.Enums.Computation.Multiply, aNewUnitString, SumOrDifference.None);
        }

        private void CalcDifferentiationFreqDomain(INetMeasurement aFrequencyINetMeasurement, int anExponent)
        {
            // Multiplies by (2πf)^n and by j^n. Since j^n repeats every 4, n mod 4 picks the
            // rotation: 1 turns a+jb into -b+ja, 2 negates both parts, and 3 gives b-ja.
            int aModFac = anExponent % 4;
            for (int i = 0; i < this.FileSamples; i++)
            {
                float fFactorN = (float)GetFactor(aFrequencyINetMeasurement.YRealArray[i], anExponent);
                float aRealPart = this.YRealArray[i] * fFactorN;
                float anImagPart = this.Complex ? this.YImagArray[i] * fFactorN : 0.0f;
                switch (aModFac)
                {
                    case 0:
                        this.YRealArray[i] = aRealPart;
                        this.YImagArray[i] = anImagPart;
                        break;
                    case 1:
                        this.YRealArray[i] = -anImagPart;
                        this.YImagArray[i] = aRealPart;
                        break;
                    case 2:
                        this.YRealArray[i] = -aRealPart;
                        this.YImagArray[i] = -anImagPart;
                        break;
                    case 3:
                        this.YRealArray[i] = anImagPart;
                        this.YImagArray[i] = -aRealPart;
                        break;
                    default:
                        break;
                }
            }
        }

        private static double GetFactor(float aRealValue, int anExponent)
        {
            // A non-positive frequency returns 1, so DC and negative bins are left unscaled rather
            // than zeroed.
            double dN = (2.0 * System.Math.PI * aRealValue);
            if (dN > 0)
                return System.Math.Pow(dN, anExponent);
            else
                return 1.0;
        }
        #endregion


    }
}
